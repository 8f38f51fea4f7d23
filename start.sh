#!/usr/bin/env bash
# Starts the clocking web service stand-in on loopback and the app in the phone stand-in, pointed at it.
set -e
cd "$(dirname "$0")"
dotnet build stubs/ClockingApi --nologo -v q -clp:"NoSummary;ErrorsOnly"
dotnet build stubs/AndroidHost --nologo -v q -clp:"NoSummary;ErrorsOnly"
export CLOCKING_API_URL=${CLOCKING_API_URL:-http://127.0.0.1:5080}
dotnet stubs/ClockingApi/bin/Debug/net10.0/ClockingApi.dll --urls "$CLOCKING_API_URL" >/dev/null 2>&1 &
api=$!
trap "kill $api" EXIT
until curl -s -o /dev/null "$CLOCKING_API_URL"; do sleep 0.2; done
dotnet stubs/AndroidHost/bin/Debug/net10.0/AndroidHost.dll
