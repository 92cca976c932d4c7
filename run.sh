#!/usr/bin/env bash
# Starts one program of the suite under Mono: ./run.sh <program>
#   elnedor     the suite (main window with the modules' menus)
#   restoredb   installs the databases tm and tmdb (run it once first)
#   rtftohtml   the RTF to HTML converter
#   startpage   the start page: recent documents and assignments, reminders, How do I
#   spreadsheet the spreadsheet with charts
#   pen         the pen notes program (the pen stand-in's memory: $ELNEDOR_DATA/pen/COM<port>)
# Builds first, and brings up MariaDB, the SQL Server stand-in and the web services stand-in
# (stubs/servers.sh).
# Without a display, run it inside xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Mono's file dialogs fall back to the Desktop folder when the folder they last showed is gone.
mkdir -p "$HOME/Desktop"
case "${1:-}" in
  elnedor) exe=ElneDor/bin/Debug/ElneDor.exe ;;
  restoredb) exe=RestoreDB/bin/Debug/RestoreDB.exe ;;
  rtftohtml) exe=RTFToHTML/bin/Debug/RTFToHTML.exe ;;
  startpage) exe=RenleDor/bin/Debug/RenleDor.exe ;;
  spreadsheet) exe=ZentaLor/bin/Debug/ZentaLor.exe ;;
  pen) exe=peltaLia/bin/Debug/peltaLia.exe ;;
  *) echo "usage: $0 elnedor|restoredb|rtftohtml|startpage|spreadsheet|pen" >&2; exit 2 ;;
esac
dotnet build Enterprise.slnx -v q -nologo >/dev/null
stubs/servers.sh start
# The programs' web service calls (Amazon, Library of Congress, style updates) go to the stand-in
# stubs/WebServices that servers.sh starts; local traffic stays direct.
export http_proxy=http://127.0.0.1:18080 no_proxy=127.0.0.1,localhost
shift
exec mono "$exe" "$@"
