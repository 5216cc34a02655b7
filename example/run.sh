#!/usr/bin/env bash
# Starts the SQL Server and host stand-ins, runs the example against them, then ends them.
set -euo pipefail
cd "$(dirname "$0")/.."
source stubs/standins.sh

start_sqlserver
start_host

dotnet build example
mono example/bin/Debug/net48/Example.exe "$TALRARIO_SQLSERVER" 127.0.0.1
