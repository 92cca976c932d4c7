#!/usr/bin/env bash
# Starts one program of the suite under Mono: ./run.sh <program>
#   elnedor     the suite (main window with the modules' menus)
#   restoredb   installs the databases tm and tmdb (run it once first)
#   rtftohtml   the RTF to HTML converter
#   startpage   the start page: recent documents and assignments, reminders, How do I
#   spreadsheet the spreadsheet with charts
# Builds first, and brings up MariaDB and the SQL Server stand-in (stubs/servers.sh).
# Without a display, run it inside xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  elnedor) exe=005_ElneDor/bin/Debug/ElneDor.exe ;;
  restoredb) exe=003_RestoreDB/bin/Debug/RestoreDB.exe ;;
  rtftohtml) exe=004_RTFToHTML/bin/Debug/RTFToHTML.exe ;;
  startpage) exe=015_RenleDor/bin/Debug/RenleDor.exe ;;
  spreadsheet) exe=014_ZentaLor/bin/Debug/ZentaLor.exe ;;
  *) echo "usage: $0 elnedor|restoredb|rtftohtml|startpage|spreadsheet" >&2; exit 2 ;;
esac
dotnet build Enterprise.slnx -v q -nologo >/dev/null
stubs/servers.sh start
shift
exec mono "$exe" "$@"
