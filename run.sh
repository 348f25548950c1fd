#!/usr/bin/env bash
# Builds Fenvivan and starts it (./run.sh [files or ytb:links]) or runs its tests (./run.sh test),
# under Mono, on a virtual display when there is none, against the stand-ins in stubs/.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all

display() {
  if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi
}

# The site's and the update service's host names lead to the stand-in server on this machine.
for host in gdata.youtube.com youtube.com www.youtube.com i2.ytimg.com updates.example; do
  awk -v h="$host" '$1 == "127.0.0.1" { for (i = 2; i <= NF; i++) if ($i == h) f = 1 } END { exit !f }' /etc/hosts \
    || echo "127.0.0.1 $host" >> /etc/hosts
done

# The iTunes stand-in counts as installed once Mono's registry holds iTunes' key (Mono keeps key
# names in lower case).
mkdir -p "/etc/mono/registry/LocalMachine/software/wow6432node/apple computer, inc./itunes"

server_up() { (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null; }

# Starts the stand-in server, stopped again when this script ends.
start_server() {
  python3 stubs/site/server.py "$@" &
  server=$!
  trap 'kill $server 2>/dev/null' EXIT
  for _ in $(seq 50); do server_up && return; sleep 0.2; done
  echo "the stand-in server did not start" >&2; exit 1
}

if [ "${1:-}" = test ]; then
  server_up && { echo "port 80 is taken: stop the running stand-in server first" >&2; exit 1; }
  # The tests switch the update service's release file between their own build and another file.
  export FENVIVAN_RELEASE="$(mktemp)"
  start_server --release "$FENVIVAN_RELEASE"
  PATH="$PWD/stubs/bin:$PATH" display dotnet test tests
else
  dotnet build src -nologo -v q
  server_up || start_server
  # The default save path is the user's Music folder, which a desktop session has.
  mkdir -p "$HOME/Music"
  # The shell's "open" is the stand-in in stubs/bin; the program runs from beside its files.
  export PATH="$PWD/stubs/bin:$PATH"
  cd src/bin/Debug/net48
  display mono Fenvivan.exe "$@"
fi
