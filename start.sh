#!/usr/bin/env bash
# Starts DetectionApp with the camera board stand-in (stubs/) on a socat pty pair, and stops
# the stand-in and socat when the program exits.
# Usage: ./start.sh [WIDTH HEIGHT]   the stand-in's frame size, 752 480 (the full sensor) by default
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
dotnet build src -nologo -v q
dotnet build stubs/CameraBoard -nologo -v q
line=$(mktemp -d)
trap 'kill ${board:-} ${socat:-} 2>/dev/null; rm -rf "$line"' EXIT
socat pty,raw,echo=0,link="$line/board" pty,raw,echo=0,link="$line/app" &
socat=$!
while [ ! -e "$line/board" ] || [ ! -e "$line/app" ]; do sleep 0.1; done
mono stubs/CameraBoard/bin/Debug/net48/CameraBoard.exe "$line/board" "$@" &
board=$!
echo "Camera board stand-in running: type $line/app into the port box and press Connect."
app="env LD_PRELOAD=$PWD/stubs/libptyioctl.so mono src/bin/Debug/net48/DetectionApp.exe"
if [ -n "${DISPLAY:-}" ]; then $app; else xvfb-run -a -s "-screen 0 1280x1024x24" $app; fi
