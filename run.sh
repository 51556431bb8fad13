#!/usr/bin/env bash
# Builds LanveRen, starts the stand-ins from stubs/ and runs the program under Mono
# (under xvfb-run when there is no display). Its working folder is src/bin/Debug/net48.
set -euo pipefail
cd "$(dirname "$0")"
[ -f /lanveren.ini ] || cp stubs/lanveren.ini /lanveren.ini
dotnet build LanveRen.sln -v q -nologo
bash stubs/start.sh
mkdir -p stubs/bin
cc stubs/qu_monitor.c -o stubs/bin/qu_monitor
export PATH="$PWD/stubs/bin:$PWD/stubs:$PATH" MONO_IOMAP=all LANG=pl_PL.UTF-8
cd src/bin/Debug/net48
mkdir -p _log _error_log _pic _opis _downloads
touch _log/_log.log _log/_trace_log.log
# Mono under the program's own name, so that PROCESS.check("lanveren") sees a second instance
# (copied only when missing: a running instance keeps the file busy)
[ -f lanveren ] || cp "$(readlink -f "$(command -v mono)")" lanveren
if [ -n "${DISPLAY:-}" ]; then exec ./lanveren LanveRen.exe; else exec xvfb-run -a ./lanveren LanveRen.exe; fi
