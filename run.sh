#!/usr/bin/env bash
# Builds Fenvivan and starts it (./run.sh [files or ytb:links]) or runs its tests (./run.sh test),
# under Mono, on a virtual display when there is none.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all

display() {
  if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi
}

if [ "${1:-}" = test ]; then
  display dotnet test tests
else
  dotnet build src -nologo -v q
  cd src/bin/Debug/net48
  display mono Fenvivan.exe "$@"
fi
