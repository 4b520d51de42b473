#!/usr/bin/env bash
# The README's test command: starts the sshd that the SSH tests use, builds the whole solution
# (every program and example) and runs the xunit tests under Mono; the sshd is stopped at the end.
set -euo pipefail
cd "$(dirname "$0")/.."
eval "$(bash tests/sshd.sh)"
trap 'kill "$(cat /tmp/ssh-test/sshd.pid)" 2>/dev/null || true' EXIT
dotnet build SystemsAndNetworking.sln
dotnet test SystemsAndNetworking.sln --no-build
