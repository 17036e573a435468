#!/bin/bash
# Starts the database that stands in for SQL Server: MariaDB on 127.0.0.1:3307, data in <repo>/.db
# (ignored by git). Creates the database "infra" and its user (infra/infra), then loads the
# stand-in's stored functions (stubs/SqlServer/*.sql) and the schema (000_Infra/sql/*.sql, in name
# order). Safe to run again: a running server is reused and every script is written to be reloaded.
# A second database, infra_obca (same user, the stand-in's functions only), stands for a foreign database of GenerSQL.
#   baza.sh        start (or reuse) and load
#   baza.sh stop   stop the server started here
set -euo pipefail

KATALOG="$(cd "$(dirname "$0")" && pwd)"
REPO="$(cd "$KATALOG/.." && pwd)"
DANE="$REPO/.db"
PORT=3307
GNIAZDO="$DANE/mariadb.sock"
PID="$DANE/mariadb.pid"

klient() { mariadb --protocol=socket --socket="$GNIAZDO" -uroot "$@"; }
dziala() { mariadb-admin --protocol=socket --socket="$GNIAZDO" -uroot ping >/dev/null 2>&1; }

if [ "${1:-}" = "stop" ]; then
	if dziala; then
		mariadb-admin --protocol=socket --socket="$GNIAZDO" -uroot shutdown
		echo "baza: zatrzymana"
	else
		echo "baza: nie działa"
	fi
	exit 0
fi

mkdir -p "$DANE"
if [ ! -d "$DANE/data/mysql" ]; then
	mariadb-install-db --user=root --datadir="$DANE/data" --auth-root-authentication-method=socket \
		--skip-test-db >"$DANE/install.log" 2>&1
fi

if ! dziala; then
	mariadbd --no-defaults --user=root --datadir="$DANE/data" --bind-address=127.0.0.1 --port=$PORT \
		--socket="$GNIAZDO" --pid-file="$PID" --lower-case-table-names=1 --sql-mode=MSSQL \
		--character-set-server=utf8mb4 --collation-server=utf8mb4_polish_ci \
		--log-error="$DANE/mariadb.err" >/dev/null 2>&1 &
	for _ in $(seq 1 60); do
		dziala && break
		sleep 0.5
	done
	dziala || { echo "baza: serwer nie odpowiada, zob. $DANE/mariadb.err" >&2; exit 1; }
fi

klient <<'SQL'
CREATE DATABASE IF NOT EXISTS infra CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
ALTER DATABASE infra CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
CREATE USER IF NOT EXISTS 'infra'@'127.0.0.1' IDENTIFIED BY 'infra';
CREATE USER IF NOT EXISTS 'infra'@'localhost' IDENTIFIED BY 'infra';
GRANT ALL PRIVILEGES ON infra.* TO 'infra'@'127.0.0.1';
GRANT ALL PRIVILEGES ON infra.* TO 'infra'@'localhost';
CREATE DATABASE IF NOT EXISTS infra_obca CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
GRANT ALL PRIVILEGES ON infra_obca.* TO 'infra'@'127.0.0.1';
GRANT ALL PRIVILEGES ON infra_obca.* TO 'infra'@'localhost';
FLUSH PRIVILEGES;
SQL

for plik in "$REPO"/stubs/SqlServer/*.sql "$KATALOG"/sql/*.sql; do
	[ -f "$plik" ] || continue
	klient infra <"$plik" >/dev/null || { echo "baza: błąd w $plik" >&2; exit 1; }
done
for plik in "$REPO"/stubs/SqlServer/*.sql; do
	klient infra_obca <"$plik" >/dev/null || { echo "baza: błąd w $plik (infra_obca)" >&2; exit 1; }
done
echo "baza: działa na 127.0.0.1:$PORT (baza infra, użytkownik infra)"
