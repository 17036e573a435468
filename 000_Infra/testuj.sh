#!/bin/bash
# On a clean checkout: installs what is needed, starts the database stand-in, builds everything
# and runs the tests (under Xvfb when there is no display).
set -e -o pipefail
cd "$(dirname "$0")/.."
bash 000_Infra/instaluj.sh
bash 000_Infra/baza.sh
export MONO_IOMAP=all
dotnet build Infra.sln
testy() {
    if [ -z "$DISPLAY" ]; then
        xvfb-run -a dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
    else
        dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
    fi
}
# Under Mono the test host now and then dies natively (X11 or libgdiplus: "Test host process crashed"
# with no test failed); then the tests run again, three runs at most. A failing test fails the run at once.
LOG=$(mktemp)
for RUN in 1 2 3; do
    if testy 2>&1 | tee "$LOG"; then exit 0; fi
    grep -q "Test host process crashed" "$LOG" && ! grep -qE "Failed: +[1-9]" "$LOG" || exit 1
    # The host died only after every test had run and passed: nothing to run again.
    grep -q "All tests finished running" "$LOG" && grep -qE "Passed!" "$LOG" && exit 0
done
exit 1
