#!/usr/bin/env bash
# Builds LanveRen, starts the stand-ins from stubs/ and runs the program under Mono
# (under xvfb-run when there is no display). Its working folder is src/bin/Debug/net48.
set -euo pipefail
cd "$(dirname "$0")"
grep -q "updates.example" /etc/hosts || echo "127.0.0.1 updates.example reports.example" >> /etc/hosts
[ -f /lanveren.ini ] || cp stubs/lanveren.ini /lanveren.ini
dotnet build LanveRen.sln -v q -nologo
bash stubs/start.sh
export PATH="$PWD/stubs:$PATH" MONO_IOMAP=all LANG=pl_PL.UTF-8
cd src/bin/Debug/net48
mkdir -p _log _error_log _pic _opis _downloads
touch _log/_log.log _log/_trace_log.log
if [ -n "${DISPLAY:-}" ]; then exec mono LanveRen.exe; else exec xvfb-run -a mono LanveRen.exe; fi
