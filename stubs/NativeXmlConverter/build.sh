#!/bin/sh
# Builds the record converter stand-in and the kernel32 stand-in into the common output folder:
# bin/libkernel32.so, and bin/Xml/<file version>/NativeXmlConverter64.dll for each file version
# given (default: the versions the sample records and the tests use).
set -e
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/../../bin"
mkdir -p "$bin"
gcc -shared -fPIC -O2 -o "$bin/libkernel32.so" "$here/kernel32.c" -ldl
for version in ${*:-312}; do
  mkdir -p "$bin/Xml/$version"
  gcc -shared -fPIC -O2 -o "$bin/Xml/$version/NativeXmlConverter64.dll" "$here/NativeXmlConverter.c"
done
