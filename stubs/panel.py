#!/usr/bin/env python3
"""Stand-in for the LED panel, a device on the serial line.

socat runs it on the far end of /dev/ttyS82 (stubs/serial.sh): it reads the line on stdin, answers
on stdout and logs each message to stderr. A pause of about 100 ms ends a message.
- a startup header (18 bytes, alone or after the FE x5 FF x5 preamble): answers 'T';
- a frame (253, data, checksum, 254 or 255): 'D' when the checksum is the sum of the data mod 256,
  else 'E'; the data of accepted frames is kept;
- a config request (254 254 254, panel number, 14 bytes, 255): answers in ASCII the panel number
  and the data last kept;
- anything else is only logged.
"""
import os
import select
import sys

PREAMBLE = bytes([0xFE] * 5 + [0xFF] * 5)


def answer(message, kept):
    """Returns the reply to one message, or None, and updates the kept data."""
    if message.startswith(PREAMBLE) and len(message) == 28:
        message = message[10:]
    if len(message) == 18:
        kept.clear()
        return b"T"
    if len(message) > 3 and message[0] == 253 and message[-1] in (254, 255):
        data, checksum = message[1:-2], message[-2]
        if sum(data) % 256 != checksum:
            return b"E"
        kept.extend(data)
        return b"D"
    if len(message) == 19 and message[:3] == b"\xfe\xfe\xfe" and message[-1] == 255:
        return ("%d:%s" % (message[3], bytes(kept).rstrip(b"\xfc").decode("ascii", "replace"))).encode("ascii", "replace")
    return None


def main():
    kept = bytearray()
    message = b""
    while True:
        ready, _, _ = select.select([0], [], [], 0.1)
        if ready:
            chunk = os.read(0, 4096)
            if not chunk:
                return
            message += chunk
            continue
        if not message:
            continue
        reply = answer(message, kept)
        sys.stderr.write("panel: %d bytes %s -> %s\n" % (len(message), message.hex(" "), reply))
        sys.stderr.flush()
        if reply:
            os.write(1, reply)
        message = b""


main()
