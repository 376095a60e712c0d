#!/usr/bin/env bash
# Starts the stand-in controller (see README): builds the modem-line shim that the tuner is
# started with (stubs/bin/modemlines.so, for LD_PRELOAD) and the stand-in itself, then runs it on
# the port link given as $1 (default /dev/ttyUSB0) until it is stopped.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/bin"
gcc -shared -fPIC -o "$here/bin/modemlines.so" "$here/modemlines.c" -ldl
dotnet build -nologo -v q "$here/Controller/Controller.csproj" -o "$here/bin/controller" >/dev/null
exec mono "$here/bin/controller/Controller.exe" "${1:-/dev/ttyUSB0}"
