#!/usr/bin/env bash
# Starts the stand-in gauge engine and the program (HTTPS on port ${1:-3000}, plain HTTP on localhost port+1).
# The content root is src/: appsettings.json and server.pfx live there and every run-time folder is
# under src/run/ (git-ignored).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${1:-3000}
SRC=$ROOT/src

# Run-time folders named in src/appsettings.json
for d in db db/backup db/restore printer update tmp scripts log user usb cmd atg; do
    mkdir -p "$SRC/run/$d"
done

# Self-signed certificate with an empty password (Program.cs opens server.pfx with it)
if [ ! -f "$SRC/server.pfx" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=localhost" \
        -keyout "$SRC/run/tmp/server.key" -out "$SRC/run/tmp/server.crt" 2>/dev/null
    openssl pkcs12 -export -inkey "$SRC/run/tmp/server.key" -in "$SRC/run/tmp/server.crt" \
        -out "$SRC/server.pfx" -passout pass:
    rm -f "$SRC/run/tmp/server.key" "$SRC/run/tmp/server.crt"
fi

# Stand-in gauge engine on 127.0.0.1:3901
ENGINE_PID=
if ls "$ROOT"/stubs/GaugeEngine/*.csproj >/dev/null 2>&1; then
    STATE=
    [ -f "$ROOT/stubs/GaugeEngine/state.json" ] && STATE="$ROOT/stubs/GaugeEngine/state.json"
    dotnet run --project "$ROOT/stubs/GaugeEngine" -- $STATE &
    ENGINE_PID=$!
    # dotnet run starts the engine as its child: stop both on exit
    trap 'pkill -P "$ENGINE_PID" 2>/dev/null; kill "$ENGINE_PID" 2>/dev/null; true' EXIT
else
    echo "stubs/GaugeEngine not found: starting without the gauge engine stand-in"
fi

cd "$SRC"
dotnet run -- "$PORT"
