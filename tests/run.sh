#!/usr/bin/env bash
# The README's test command: starts the sshd that the SSH tests use, builds the solution and runs
# the xunit tests under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
eval "$(bash tests/sshd.sh)"
dotnet test SystemsAndNetworking.sln
