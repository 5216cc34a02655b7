#!/usr/bin/env bash
# Builds the library and runs its tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"

dotnet test tests/TalraRio.Tests
