#!/usr/bin/env python3
"""Makes the Win32 .res file that mcs embeds (-win32res:) as the pages' string resource (type and name 101).

Usage: mkres.py SOURCE OUT.res LEN1 [LEN2 ...]
SOURCE holds the parts of the resource separated by lines '<!--#part-->'; each part is padded with
spaces to its length, so the compiled page's offsets (CreateResourceBasedLiteralControl) fall on them.
"""
import struct, sys

src, out, lengths = sys.argv[1], sys.argv[2], [int(n) for n in sys.argv[3:]]
parts = open(src, encoding="ascii").read().split("<!--#part-->\n")
if len(parts) != len(lengths):
    sys.exit("mkres: %d parts for %d lengths" % (len(parts), len(lengths)))
data = b""
for part, length in zip(parts, lengths):
    raw = part.encode("ascii")
    if len(raw) > length:
        sys.exit("mkres: a part of %d bytes is longer than %d" % (len(raw), length))
    data += raw + b" " * (length - len(raw))

def entry(type_id, name_id, payload):
    header = struct.pack("<II", len(payload), 32) + struct.pack("<HHHH", 0xFFFF, type_id, 0xFFFF, name_id)
    header += struct.pack("<IHHII", 0, 0x30, 0, 0, 0)
    return header + payload + b"\0" * (-len(payload) % 4)

with open(out, "wb") as f:
    f.write(struct.pack("<II", 0, 32) + struct.pack("<HHHH", 0xFFFF, 0, 0xFFFF, 0) + struct.pack("<IHHII", 0, 0, 0, 0, 0))
    f.write(entry(101, 101, data))
