#!/usr/bin/env bash
# Stand-in serial ports for this machine. Usage: stubs/serial.sh COMMAND...
# Starts two socat pseudo-terminal pairs, /dev/ttyS80 <-> /dev/ttyS81 and /dev/ttyS82 <-> the panel
# stand-in (panel.py, logging to $PANEL_LOG, /tmp/panel.log by default), writes the Windows device
# map listing /dev/ttyS80 and /dev/ttyS82 into a temporary MONO_REGISTRY_PATH, preloads the ioctl
# library built from ptyserial.c, runs COMMAND, stops the socat processes it started and returns
# COMMAND's status.
stubs="$(cd "$(dirname "$0")" && pwd)"
library="$stubs/bin/ptyserial.so"
if [ ! -e "$library" ] || [ "$stubs/ptyserial.c" -nt "$library" ]; then
    mkdir -p "$stubs/bin"
    gcc -shared -fPIC -O2 -o "$library" "$stubs/ptyserial.c" -ldl || exit 1
fi

for link in /dev/ttyS80 /dev/ttyS81 /dev/ttyS82; do
    [ -L "$link" ] && rm -f "$link"
done
export PANEL_LOG="${PANEL_LOG:-/tmp/panel.log}"
socat PTY,link=/dev/ttyS80,raw,echo=0 PTY,link=/dev/ttyS81,raw,echo=0 &
pair=$!
socat PTY,link=/dev/ttyS82,raw,echo=0 EXEC:"python3 -u $stubs/panel.py" 2>"$PANEL_LOG" &
panel=$!
export MONO_REGISTRY_PATH="$(mktemp -d)"
trap 'kill $pair $panel 2>/dev/null; rm -rf "$MONO_REGISTRY_PATH"' EXIT

map="$MONO_REGISTRY_PATH/LocalMachine/hardware/devicemap/serialcomm"
mkdir -p "$map"
cat > "$map/values.xml" <<'XML'
<values><value name="\Device\Serial80" type="string">/dev/ttyS80</value><value name="\Device\Serial82" type="string">/dev/ttyS82</value></values>
XML
for try in $(seq 50); do
    [ -e /dev/ttyS80 ] && [ -e /dev/ttyS81 ] && [ -e /dev/ttyS82 ] && break
    sleep 0.1
done

LD_PRELOAD="$library" "$@"
