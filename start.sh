#!/usr/bin/env bash
# Starts the app on the stand-in device with its servers: ./start.sh [--large] [--fresh] [< commands]
set -e
cd "$(dirname "$0")"
dotnet build CloudStorage.slnx -nologo -v q >/dev/null
stubs/servers.sh start
trap 'stubs/servers.sh stop' EXIT
dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
