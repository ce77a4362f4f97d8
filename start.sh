#!/usr/bin/env bash
# Builds the program, starts the replacement server of stubs/services, and runs the program under
# Mono on the current display (or on a virtual one from xvfb-run when there is none).
# Usage: ./start.sh [BASE_FOLDER]    (default ./run; the program keeps its data in BASE_FOLDER/DATA)
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
base="$(realpath -m "${1:-$root/run}")"
mkdir -p "$base"
dotnet build "$root/EliteDangerousJournalProcessor" -nologo -v q

port="${EDJP_SERVICES_PORT:-8765}"
python3 "$root/stubs/services/server.py" --port "$port" &
server=$!
trap 'kill $server' EXIT
export EDJP_SERVICES_URL="http://127.0.0.1:$port"
export MONO_CONFIG="$root/stubs/windows/mono-config"

exe="$root/EliteDangerousJournalProcessor/bin/Debug/net48/EliteDangerousJournalProcessor.exe"
if [ -n "${DISPLAY:-}" ]; then
    mono "$exe" -b "$base"
else
    xvfb-run -a mono "$exe" -b "$base"
fi
