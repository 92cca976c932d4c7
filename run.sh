#!/usr/bin/env bash
# Starts one program of the suite under Mono: ./run.sh <program>   (programs: rtftohtml)
# Builds first. Without a display, run it inside xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  rtftohtml) exe=004_RTFToHTML/bin/Debug/RTFToHTML.exe ;;
  *) echo "usage: $0 rtftohtml" >&2; exit 2 ;;
esac
dotnet build Enterprise.slnx -v q -nologo >/dev/null
shift
exec mono "$exe" "$@"
