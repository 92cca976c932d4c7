#!/usr/bin/env bash
# Starts (or stops) what the programs' database needs on this machine: a private MariaDB on
# 127.0.0.1:3307 (data under $ELNEDOR_DATA, default /tmp/elnedor) and the SQL Server stand-in
# (stubs/SqlServer) for the instance ELNEDOR on 127.0.0.1:14330, SQL Browser on UDP 1434; and the
# web services stand-in (stubs/WebServices) on 127.0.0.1:18080, which the programs reach as their
# http_proxy (run.sh and .ci/run set it).
#   stubs/servers.sh start | stop
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
data=${ELNEDOR_DATA:-/tmp/elnedor}
mkdir -p "$data"
case "${1:-start}" in
start)
  if ! mariadb-admin --socket="$data/mysql.sock" -uroot ping >/dev/null 2>&1; then
    if [ ! -d "$data/db/mysql" ]; then
      mariadb-install-db --user="$(id -un)" --datadir="$data/db" --auth-root-authentication-method=normal >"$data/install.log" 2>&1
    fi
    mariadbd --no-defaults --user="$(id -un)" --datadir="$data/db" --socket="$data/mysql.sock" \
      --port=3307 --bind-address=127.0.0.1 --lower-case-table-names=1 --skip-name-resolve \
      --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci \
      --pid-file="$data/mysql.pid" --log-error="$data/mysql.err" >"$data/mysql.out" 2>&1 &
    for i in $(seq 60); do mariadb-admin --socket="$data/mysql.sock" -uroot ping >/dev/null 2>&1 && break; sleep 0.5; done
  fi
  # The backups where RestoreDB's RESTORE statements look for them (C: is $data/C).
  mkdir -p "$data/C/Program Files/Common Files/temp"
  cp "$here/../RestoreDB/TMBACKUP" "$here/../RestoreDB/TMDBBACKUP" "$data/C/Program Files/Common Files/temp/"
  if ! kill -0 "$(cat "$data/sqlserver.pid" 2>/dev/null)" 2>/dev/null; then
    dotnet build "$here/SqlServer/SqlServer.csproj" -c Release -v q -nologo >/dev/null
    dotnet "$here/SqlServer/bin/Release/net10.0/SqlServer.dll" --port 14330 --browser-port 1434 --instance ELNEDOR \
      --mariadb "Server=127.0.0.1;Port=3307;User ID=root;Password=" --c-drive "$data/C" >"$data/sqlserver.log" 2>&1 &
    echo $! >"$data/sqlserver.pid"
    for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.5; done
  fi
  if ! kill -0 "$(cat "$data/webservices.pid" 2>/dev/null)" 2>/dev/null; then
    dotnet build "$here/WebServices/WebServices.csproj" -c Release -v q -nologo >/dev/null
    dotnet "$here/WebServices/bin/Release/net10.0/WebServices.dll" --port 18080 --repo "$here/.." --data "$data" \
      >"$data/webservices.log" 2>&1 &
    echo $! >"$data/webservices.pid"
    for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/18080) 2>/dev/null && break; sleep 0.5; done
  fi
  ;;
stop)
  [ -f "$data/sqlserver.pid" ] && kill "$(cat "$data/sqlserver.pid")" 2>/dev/null || true
  rm -f "$data/sqlserver.pid"
  [ -f "$data/webservices.pid" ] && kill "$(cat "$data/webservices.pid")" 2>/dev/null || true
  rm -f "$data/webservices.pid"
  mariadb-admin --socket="$data/mysql.sock" -uroot shutdown >/dev/null 2>&1 || true
  ;;
esac
