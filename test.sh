#!/usr/bin/env bash
# Starts the stand-ins the tests need, builds the library and runs its tests under Mono, then ends
# the stand-ins by their pids.
set -euo pipefail
cd "$(dirname "$0")"
source stubs/standins.sh

start_sqlserver
start_host
start_smtp
start_s3

dotnet test tests/TalraRio.Tests
