#!/usr/bin/env bash
# Builds everything, starts the servers with fresh data, runs the tests one at a time, stops the servers.
set -e
cd "$(dirname "$0")"
dotnet build CloudStorage.slnx -nologo -v q
stubs/servers.sh start
trap 'stubs/servers.sh stop' EXIT
dotnet test tests/Tests.csproj --no-build -nologo --logger "console;verbosity=normal" "$@"
