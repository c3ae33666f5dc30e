#!/usr/bin/env bash
# The start: serves the stand-in web files of stubs/web on 127.0.0.1, points the game at them
# (STUB_WEB), keeps PlayerPrefs in a file (PLAYER_PREFS) and runs the example with typed commands.
cd "$(dirname "$0")/.."
PORT=${PORT:-8765}
python3 -m http.server "$PORT" --bind 127.0.0.1 --directory stubs/web >/dev/null 2>&1 &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 0.5
STUB_WEB=http://127.0.0.1:$PORT PLAYER_PREFS=${PLAYER_PREFS:-$PWD/player-prefs.json} dotnet run --project example
