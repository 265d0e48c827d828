/*
 * LD_PRELOAD shim for the stand-in lens driver device (stubs/lens-driver-device.sh).
 * The stand-in device sits behind a Linux pty. A pty has no modem lines, so the ioctls
 * that get or set them (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) fail with ENOTTY, and
 * Mono's SerialPort.Open, which reads and sets DTR/RTS, then throws. On a pty this shim
 * answers those requests itself: it keeps the line bits the caller sets and reports
 * them back with CTS, DSR and CD raised. Every other call goes to the real ioctl.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

static int is_pty(int fd)
{
    struct stat st;
    return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    int *arg = va_arg(ap, int *);
    va_end(ap);

    if ((request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) && is_pty(fd)) {
        if (request == TIOCMGET) *arg = lines;
        else if (request == TIOCMSET) lines = *arg;
        else if (request == TIOCMBIS) lines |= *arg;
        else lines &= ~*arg;
        return 0;
    }
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
