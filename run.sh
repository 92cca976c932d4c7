#!/usr/bin/env bash
# Starts one program of the suite under Mono: ./run.sh <program>
#   restoredb   installs the databases tm and tmdb (run it once first)
#   rtftohtml   the RTF to HTML converter
# Builds first, and brings up MariaDB and the SQL Server stand-in (stubs/servers.sh).
# Without a display, run it inside xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  restoredb) exe=003_RestoreDB/bin/Debug/RestoreDB.exe ;;
  rtftohtml) exe=004_RTFToHTML/bin/Debug/RTFToHTML.exe ;;
  *) echo "usage: $0 restoredb|rtftohtml" >&2; exit 2 ;;
esac
dotnet build Enterprise.slnx -v q -nologo >/dev/null
stubs/servers.sh start
shift
exec mono "$exe" "$@"
