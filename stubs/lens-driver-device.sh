#!/bin/bash
# Starts the stand-in lens driver device (stubs/LensDriverDevice) behind a pty
# at /dev/serial/by-id/usb-<name>-if00 (name = hardware ID, spaces as underscores), building the
# device and the pty shim (stubs/build/ptyshim.so) first if needed.
#
#   stubs/lens-driver-device.sh [--name "hardware ID"] [--log FILE] [--detach] [device options]
#   stubs/lens-driver-device.sh --print-shim
#
# Device options: --type B --version 1.0.0.0 --lens AF000001 --status 0 --analog FILE
# Runs in the foreground until killed (it execs socat, so `... &` gives socat's pid in $!; wait for
# the link with: until [ -e /dev/serial/by-id/usb-<name>-if00 ]; do sleep 0.1; done).
# --detach starts it in the background, returns once the link exists and prints socat's pid.
# The device logs each command and reply to FILE (default stubs/build/usb-<name>-if00.log).
# Programs that open the pty with Mono's SerialPort need LD_PRELOAD=<the path --print-shim prints>.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
build="$here/build"
shim="$build/ptyshim.so"
exe="$here/LensDriverDevice/bin/Debug/net48/LensDriverDevice.exe"
name="Velrolio Lens Driver powered by atmel"
log= detach= args=()
while [ $# -gt 0 ]; do
    case "$1" in
        --name) name="$2"; shift 2 ;;
        --log) log="$2"; shift 2 ;;
        --detach) detach=1; shift ;;
        --print-shim) print=1; shift ;;
        *) args+=("$1"); shift ;;
    esac
done

mkdir -p "$build"
# One build at a time when several devices start together
exec 9>"$build/.lock"
flock 9
if [ ! -f "$shim" ] || [ "$here/ptyshim.c" -nt "$shim" ]; then
    gcc -shared -fPIC -O2 -o "$shim.tmp" "$here/ptyshim.c" -ldl && mv "$shim.tmp" "$shim"
fi
if [ -n "$print" ]; then echo "$shim"; exit 0; fi
if [ ! -f "$exe" ] || [ -n "$(find "$here/LensDriverDevice" -newer "$exe" \( -name '*.cs' -o -name '*.csproj' \))" ]; then
    dotnet build "$here/LensDriverDevice" -nologo -v q >&2
fi
exec 9>&-

link="/dev/serial/by-id/usb-${name// /_}-if00"
log="${log:-$build/$(basename "$link").log}"
mkdir -p /dev/serial/by-id
rm -f "$link"
export LENS_DRIVER_DEVICE="exec mono $(printf '%q ' "$exe" "${args[@]}")"
socat=(socat pty,link="$link",raw,echo=0 SYSTEM:'eval "$LENS_DRIVER_DEVICE"',pipes)
echo "lens driver device at $link, log $log, shim $shim" >&2

if [ -z "$detach" ]; then exec "${socat[@]}" 2>>"$log"; fi
"${socat[@]}" </dev/null >/dev/null 2>>"$log" &
pid=$!
for i in $(seq 100); do
    if [ -e "$link" ]; then echo "$pid"; exit 0; fi
    kill -0 "$pid" 2>/dev/null || break
    sleep 0.1
done
echo "device did not start, see $log" >&2
exit 1
