#!/usr/bin/env bash
# Starts the built NorlaLix with both stand-ins: the sign-in stand-in on 127.0.0.1:$AUTH_PORT (8390),
# with the program's settings in its NorlaLix.exe.config pointed at it, and the Firestore stand-in's
# store in $FIRESTORE_STUB_DIR (/tmp/norlalix-store). Under xvfb-run unless DISPLAY is set.
set -eu
cd "$(dirname "$0")/.."
port=${AUTH_PORT:-8390}
out=src/bin/Debug/net48
python3 stubs/auth/auth_server.py "$port" &
auth=$!
trap 'kill $auth' EXIT
sed -i "s#https://[a-z.]*alerthub\.example#http://127.0.0.1:$port#" $out/NorlaLix.exe.config
export FIRESTORE_STUB_DIR=${FIRESTORE_STUB_DIR:-/tmp/norlalix-store}
if [ -n "${DISPLAY:-}" ]; then
  mono $out/NorlaLix.exe
else
  xvfb-run -a mono $out/NorlaLix.exe
fi
