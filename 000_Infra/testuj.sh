#!/bin/bash
# On a clean checkout: installs what is needed, starts the database stand-in, builds everything
# and runs the tests (under Xvfb when there is no display).
set -e
cd "$(dirname "$0")/.."
bash 000_Infra/instaluj.sh
bash 000_Infra/baza.sh
export MONO_IOMAP=all
dotnet build Infra.sln
if [ -z "$DISPLAY" ]; then
    xvfb-run -a dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
else
    dotnet test tests/Tests.csproj --no-build --blame-hang-timeout 5m
fi
