#!/usr/bin/env bash
# Installs what the machine lacks, builds the solution and runs the tests under Mono.
# Prints one line "N passed, N failed, N skipped"; exits non-zero when the build or a test fails.
set -uo pipefail
cd "$(dirname "$0")"
. ./scripts/setup.sh

dotnet build PrilaDex.sln -nologo -v q || { echo "build failed"; exit 1; }

log=$(mktemp)
# Mono's registry private to this run: the tests write HKLM keys, and /etc/mono/registry is shared by every run on the machine.
export MONO_REGISTRY_PATH=$(mktemp -d)
# A test that makes no progress for 10 minutes ends the run as aborted, naming the test that was running.
MONO_IOMAP=all xvfb-run -a dotnet test tests/PrilaDex.Tests/PrilaDex.Tests.csproj --no-build -nologo \
  --blame-hang-timeout 10m --blame-hang-dump-type none "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E '(Passed|Failed)! +- +Failed: +[0-9]+, Passed: +[0-9]+, Skipped: +[0-9]+' "$log" | tail -n 1)
aborted=$(grep -c 'Test Run Aborted' "$log")
rm -f "$log"
rm -rf "$MONO_REGISTRY_PATH"
[ "$aborted" -gt 0 ] && echo "the test run was aborted (the test host crashed)" >&2
if [ -z "$line" ]; then echo "0 passed, 0 failed, 0 skipped (the test run did not finish)"; exit 1; fi
failed=$(sed -E 's/.*Failed: +([0-9]+).*/\1/' <<<"$line")
passed=$(sed -E 's/.*Passed: +([0-9]+).*/\1/' <<<"$line")
skipped=$(sed -E 's/.*Skipped: +([0-9]+).*/\1/' <<<"$line")
echo "$passed passed, $failed failed, $skipped skipped"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$aborted" -eq 0 ]
