#!/bin/bash
# On a clean checkout: installs what is needed, starts the database stand-in, builds everything
# and runs the tests (under Xvfb when there is no display).
set -e -o pipefail
cd "$(dirname "$0")/.."
bash 000_Infra/instaluj.sh
bash 000_Infra/baza.sh
export MONO_IOMAP=all
# The tests run under the Polish culture of the program's users (Mono reads LANG); dotnet's own messages stay English.
unset LC_ALL
export LANG=pl_PL.UTF-8 DOTNET_CLI_UI_LANGUAGE=en
dotnet build Infra.sln
# The databases as they stand before the tests: a run again after a crash starts from them, not from the data
# that the crashed test left behind.
BAZA=(--protocol=socket --socket=.db/mariadb.sock -uroot)
STAN=$(mktemp)
mariadb-dump "${BAZA[@]}" --routines --add-drop-database --databases infra infra_obca infraSQL_Belrevel DBF_Belrevel_KPUmZl >"$STAN"
testy() {
    if [ -z "$DISPLAY" ]; then
        xvfb-run -a -s "-screen 0 1600x1000x24" dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
    else
        dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
    fi
}
# Under Mono the test host now and then dies natively (X11 or libgdiplus: "Test host process crashed"
# with no test failed); then the tests run again, three runs at most. A failing test fails the run at once,
# and so does a test that hangs (the host killed after the inactivity time): the run names it.
LOG=$(mktemp)
for RUN in 1 2 3; do
    if testy 2>&1 | tee "$LOG"; then exit 0; fi
    # The host died (or hung while dying) only after every test had run and passed: nothing to run again.
    grep -q "All tests finished running" "$LOG" && grep -qE "Passed!.*Failed: +0," "$LOG" && exit 0
    # A host that crashed natively (and then hung) with no test failed: the tests run again.
    if grep -q "Test host process crashed" "$LOG"; then grep -qE "Failed: +[1-9]" "$LOG" && exit 1; mariadb "${BAZA[@]}" <"$STAN"; continue; fi
    if grep -q "inactivity time" "$LOG"; then
        echo "A test hung (killed after the inactivity time):" >&2
        grep -hE -A1 "inactivity time|running when|did not complete" "$LOG" >&2 || true
        grep -h 'Completed="False"' TestResults/*/Sequence*.xml tests/TestResults/*/Sequence*.xml 2>/dev/null >&2 || true
        exit 1
    fi
    exit 1
done
exit 1
