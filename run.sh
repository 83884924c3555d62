#!/usr/bin/env bash
# Starts the stand-in game server in the background, then the host (commands on stdin). Args go to the host.
set -euo pipefail
cd "$(dirname "$0")"
export NURIE_SERVER="${NURIE_SERVER:-http://127.0.0.1:8765}"
mkdir -p .nurie
# Build output goes to .nurie/build.log; shown when a build fails.
dotnet build stubs/GameServer -nologo -v q >.nurie/build.log || { cat .nurie/build.log; exit 1; }
dotnet build host -nologo -v q >.nurie/build.log || { cat .nurie/build.log; exit 1; }
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >.nurie/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
# Wait until the server listens (a connection while it starts can stop it).
for _ in $(seq 100); do grep -q serving .nurie/server.log && break; sleep 0.2; done
dotnet host/bin/Debug/net10.0/Host.dll "$@"
