#!/usr/bin/env bash
# Starts the program with the stand-in drive connected: a socat pty pair as the cable, the
# simulated drive on one end (with a few registers preset), the program on the other, then stops
# both when the program closes.
set -eu
cd "$(dirname "$0")/.."
dir=$(mktemp -d)
socat pty,raw,echo=0,link="$dir/drive" pty,raw,echo=0,link="$dir/port" &
socat_pid=$!
trap 'kill $drive_pid $socat_pid 2>/dev/null; rm -rf "$dir"' EXIT
drive_pid=
for i in $(seq 50); do [ -e "$dir/drive" ] && [ -e "$dir/port" ] && break; sleep 0.1; done
mono stubs/drive/bin/Debug/net48/SimDrive.exe "$dir/drive" --tcp 1502 \
    1=4 3=1 100=1 101=-20 102=500 1526=3 1700=1000 1702=20000 1704=10 1712=100 1800=1 1801=2 1810=5 2400=1 2401=1000 2403=50 &
drive_pid=$!
echo "In the connection dialog type the port name: $dir/port (or Modbus TCP at 127.0.0.1, port 1502)"
LD_PRELOAD="$PWD/stubs/serial-line/libptyshim.so" mono src/bin/Debug/net48/ZenlaLin.exe
