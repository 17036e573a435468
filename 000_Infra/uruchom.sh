#!/bin/bash
# Starts the program (the start exe) or, with the argument GenerSQL, the admin tool, on the
# database stand-in; under Xvfb when there is no display.
set -e
cd "$(dirname "$0")/.."
bash 000_Infra/instaluj.sh
bash 000_Infra/baza.sh
dotnet build Infra.sln
export MONO_IOMAP=all
if [ "$1" = "GenerSQL" ]; then
    # the foreign SQL Server of the Dormenex import: the TDS stand-in over infra_obca, stopped with the shell
    (cd 000_Infra/start/bin/Debug/net48 && exec mono InfraStart.exe SerwerTds 14330) &
    trap 'kill $! 2>/dev/null' EXIT
    export INFRA_DORMENEX=127.0.0.1,14330
    cd 002_InfraGenerSQL/bin/Debug/net48; exe=GenerSQL.exe
else
    cd 000_Infra/start/bin/Debug/net48; exe=InfraStart.exe
fi
if [ -z "$DISPLAY" ]; then
    xvfb-run -a mono "$exe"
else
    mono "$exe"
fi
