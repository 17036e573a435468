#!/bin/bash
# Installs from Debian what building, testing and running need (Mono, GDI+, Xvfb, MariaDB).
set -e
brak=""
for p in mono-devel libgdiplus xvfb xauth mariadb-server; do
    dpkg -s "$p" >/dev/null 2>&1 || brak="$brak $p"
done
if [ -n "$brak" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $brak
fi
