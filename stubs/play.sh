#!/usr/bin/env bash
# The start: builds the game, starts the GameServer stand-in (unless one already answers at
# GAME_SERVER_URL, so a Player restart keeps the server's state), then the Player, which reads
# typed commands from standard input. The server it started ends when the Player quits.
set -e
cd "$(dirname "$0")/.."
export GAME_SERVER_URL="${GAME_SERVER_URL:-http://127.0.0.1:5080}"
export GAME_OUTSIDE_HOSTS="${GAME_OUTSIDE_HOSTS:-$GAME_SERVER_URL}"
dotnet build stubs/Player/Player.csproj -v q -nologo >&2
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
server_pid=""
if ! curl -s -o /dev/null "$GAME_SERVER_URL/__log"; then
  dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --urls "$GAME_SERVER_URL" >&2 &
  server_pid=$!
  trap 'kill $server_pid 2>/dev/null || true' EXIT
  for _ in $(seq 1 50); do curl -s -o /dev/null "$GAME_SERVER_URL/__log" && break; sleep 0.2; done
fi
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
