#!/bin/bash
# Installs from Debian what building, testing and running need (Mono, GDI+, Xvfb, MariaDB, and xdg-utils:
# the opener to which Mono hands a document that the program opens with Process.Start, as Windows does),
# and the Polish locale of the program's users (without it in the C library Mono writes text files as ASCII).
set -e
brak=""
for p in mono-devel libgdiplus xvfb xauth mariadb-server xdg-utils locales; do
    dpkg -s "$p" >/dev/null 2>&1 || brak="$brak $p"
done
if [ -n "$brak" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $brak
fi
if ! locale -a 2>/dev/null | grep -qi '^pl_PL\.utf-\?8$'; then
    sed -i 's/^# *pl_PL.UTF-8 UTF-8/pl_PL.UTF-8 UTF-8/' /etc/locale.gen
    grep -q '^pl_PL.UTF-8 UTF-8' /etc/locale.gen || echo 'pl_PL.UTF-8 UTF-8' >> /etc/locale.gen
    locale-gen >/dev/null
fi
