#!/bin/bash
# Starts the program (the start exe) or, with the argument GenerSQL, the admin tool, on the
# database stand-in; under Xvfb when there is no display. Further arguments go to the program: the start,
# given "<menu caption>" [arg1 [arg2 [arg3]]], runs that entry after login with those arguments (the
# "Interfejs zewnętrzny" entries), writes its answer on standard output and ends.
set -e
cd "$(dirname "$0")/.."
bash 000_Infra/instaluj.sh
bash 000_Infra/baza.sh
dotnet build Infra.sln
export MONO_IOMAP=all
# the Polish culture of the program's users (Mono reads LANG)
unset LC_ALL
export LANG=pl_PL.UTF-8
if [ "$1" = "GenerSQL" ]; then
    # the foreign SQL Server of the Dormenex import: the TDS stand-in over infra_obca, stopped with the shell
    (cd 000_Infra/start/bin/Debug/net48 && exec mono InfraStart.exe SerwerTds 14330) &
    trap 'kill $! 2>/dev/null' EXIT
    export INFRA_DORMENEX=127.0.0.1,14330
    cd 002_InfraGenerSQL/bin/Debug/net48; exe=GenerSQL.exe; shift
else
    cd 000_Infra/start/bin/Debug/net48; exe=InfraStart.exe
fi
if [ -z "$DISPLAY" ]; then
    xvfb-run -a -s "-screen 0 1600x1000x24" mono "$exe" "$@"
else
    mono "$exe" "$@"
fi
