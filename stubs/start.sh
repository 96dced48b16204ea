#!/bin/bash
# Starts the device stand-in behind a socat pty pair, so the program can run without the device.
# Usage: stubs/start.sh [stand-in options: --address N --name TEXT --dvi --no-monitor ...]
# Type the printed port into the program's Connect dialog (RS232); run the program with
# LD_PRELOAD set to the printed ptyshim.so so that Mono's SerialPort accepts the pty.
set -e
cd "$(dirname "$0")/.."
root=$(pwd)

if [ ! -f stubs/ptyshim/ptyshim.so ]; then
    gcc -shared -fPIC -O2 -o stubs/ptyshim/ptyshim.so stubs/ptyshim/ptyshim.c -ldl
fi
exe=stubs/Device/bin/Debug/net48/DeviceStandIn.exe
if [ ! -f "$exe" ]; then
    dotnet build stubs/Device/Device.csproj -v q
fi

mkdir -p run
# Stop what an earlier run of this script started (only if the pid is still that program).
for name in device socat; do
    if [ -f "run/$name.pid" ]; then
        pid=$(cat "run/$name.pid")
        if cat "/proc/$pid/cmdline" 2>/dev/null | tr '\0' ' ' | grep -q -e socat -e DeviceStandIn; then
            kill "$pid" 2>/dev/null || true
            for i in $(seq 50); do
                kill -0 "$pid" 2>/dev/null || break
                sleep 0.1
            done
        fi
        rm -f "run/$name.pid"
    fi
done
rm -f run/device run/program

socat pty,raw,echo=0,link=run/device pty,raw,echo=0,link=run/program </dev/null >run/socat.log 2>&1 &
echo $! > run/socat.pid
for i in $(seq 50); do
    if [ -e run/device ] && [ -e run/program ]; then
        break
    fi
    sleep 0.1
done
if [ ! -e run/device ] || [ ! -e run/program ]; then
    echo "socat did not make the pty pair, see $root/run/socat.log" >&2
    exit 1
fi

mono "$exe" --port run/device "$@" </dev/null >run/device.log 2>&1 &
echo $! > run/device.pid
for i in $(seq 100); do
    if grep -q "device stand-in on" run/device.log; then
        break
    fi
    if ! kill -0 "$(cat run/device.pid)" 2>/dev/null; then
        cat run/device.log >&2
        echo "the device stand-in stopped, see $root/run/device.log" >&2
        kill "$(cat run/socat.pid)" 2>/dev/null || true
        rm -f run/socat.pid run/device.pid
        exit 1
    fi
    sleep 0.1
done

head -n 1 run/device.log
echo "log:  $root/run/device.log"
echo "port: $root/run/program"
echo "run the program with: LD_PRELOAD=$root/stubs/ptyshim/ptyshim.so mono ObteRa.exe"
