#!/bin/bash
# Builds the program and starts it against the stand-in lens driver device (stubs/), under Xvfb
# when no display is set. Device options (--name, --type, --version, --lens, --status, --analog,
# --log) go to stubs/lens-driver-device.sh.
set -e
cd "$(dirname "$0")"
dotnet build stubs/LensDriverDevice -nologo -v q
pid=$(stubs/lens-driver-device.sh --detach "$@")
trap 'kill $pid' EXIT
export LD_PRELOAD="$(stubs/lens-driver-device.sh --print-shim)"
program=LensDriverController/bin/Debug/net48/LensDriverController.exe
if [ -n "$DISPLAY" ]; then mono "$program"; else xvfb-run -a -s "-screen 0 1280x1024x24" mono "$program"; fi
