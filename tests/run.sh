#!/usr/bin/env bash
# Builds the whole suite and runs all tests under Mono (xunit's console runner, under xvfb-run so
# that forms can be created, with openbox as the window manager). Prints the runner's summary, then
# one line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build LANLALOR.sln -nologo -v:q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
out=tests/LANLALOR.Tests/bin/Debug/net48
# the runner sits beside the tests, so that the player's data folder (Application.StartupPath) is theirs;
# Mono's registry (HKLM, HKCR) is theirs too, a new one each run
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/* "$out"/
log=$(mktemp)
export MONO_REGISTRY_PATH="$PWD/$out/registry"
rm -rf "$MONO_REGISTRY_PATH"
xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & sleep 1; exec env MONO_IOMAP=all mono "$0/xunit.console.exe" "$0/LANLALOR.Tests.dll" -noshadow -parallel none' "$out" 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
count() { echo "$summary" | sed -n "s/.*$1: \([0-9]*\).*/\1/p"; }
total=$(count Total); failed=$(count Failed); errors=$(count Errors); skipped=$(count Skipped)
rm -f "$log"
if [ -z "$total" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
exit "$status"
