#!/usr/bin/env bash
# Points updates.example and reports.example at this machine (/etc/hosts) and starts the stand-ins
# that the program and its tests talk to, each only when its port is free:
# the SQL Server stand-in (1433), the shop panel and update server (80) and FTP (21).
# Their logs and state go to ${LANVEREN_STATE:-/tmp/lanveren-stubs}.
set -euo pipefail
cd "$(dirname "$0")"
state=${LANVEREN_STATE:-/tmp/lanveren-stubs}
grep -q "updates.example" /etc/hosts || echo "127.0.0.1 updates.example reports.example" >> /etc/hosts
mkdir -p "$state"

listening() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
wait_port() {
  for _ in $(seq 1 120); do listening "$1" && return 0; sleep 0.5; done
  echo "stand-in on port $1 did not start, see $state" >&2; return 1
}

if [ -d SqlServer ] && ! listening 1433; then
  dotnet build SqlServer -c Release -v q -nologo >"$state/sqlserver-build.log"
  cp SqlServer/subiekt.sql "$state/subiekt.sql"
  rm -f "$state/subiekt.db"
  nohup dotnet SqlServer/bin/Release/net10.0/SqlServer.dll "$state/subiekt.db" "$state/subiekt.sql" >"$state/sqlserver.log" 2>&1 &
  wait_port 1433
fi

if [ -d Shop ] && ! listening 80; then
  dotnet build Shop -c Release -v q -nologo >"$state/shop-build.log"
  mkdir -p "$state/downloads"
  nohup dotnet Shop/bin/Release/net10.0/Shop.dll "$state" >"$state/shop.log" 2>&1 &
  wait_port 80
fi

if ! listening 21; then
  nohup /usr/bin/python3 ftp.py "$state/ftp" >"$state/ftp.log" 2>&1 &
  wait_port 21
fi
