#!/bin/bash
# Starts the database that stands in for SQL Server: MariaDB on 127.0.0.1:3307, data in <repo>/.db
# (ignored by git). Creates the database "infra" and its user (infra/infra), then loads the
# stand-in's stored functions (stubs/SqlServer/*.sql) and the schema (000_Infra/sql/*.sql, in name
# order). Safe to run again: a running server is reused and every script is written to be reloaded.
# A second database, infra_obca (same user, the stand-in's functions only), stands for a foreign database of GenerSQL.
# Two more stand for the customer's databases of GenerSQL's DBF contract import (Infra: Pobierz z DBF - umowy
# zlecenia): infraSQL_Belrevel (the program's database, the schema) and DBF_Belrevel_KPUmZl (the DBF tables
# ZLECENIE and PESEL as that import reads them, empty).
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
		--socket="$GNIAZDO" --pid-file="$PID" --lower-case-table-names=1 --sql-mode=MSSQL,PAD_CHAR_TO_FULL_LENGTH \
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
-- as the owner of the database on SQL Server, the login reads the text of every procedure (GenerSQL: Definicje procedur)
GRANT SELECT ON mysql.proc TO 'infra'@'127.0.0.1';
GRANT SELECT ON mysql.proc TO 'infra'@'localhost';
CREATE DATABASE IF NOT EXISTS infra_obca CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
GRANT ALL PRIVILEGES ON infra_obca.* TO 'infra'@'127.0.0.1';
GRANT ALL PRIVILEGES ON infra_obca.* TO 'infra'@'localhost';
CREATE DATABASE IF NOT EXISTS infraSQL_Belrevel CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
GRANT ALL PRIVILEGES ON infraSQL_Belrevel.* TO 'infra'@'127.0.0.1';
GRANT ALL PRIVILEGES ON infraSQL_Belrevel.* TO 'infra'@'localhost';
CREATE DATABASE IF NOT EXISTS DBF_Belrevel_KPUmZl CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
GRANT ALL PRIVILEGES ON DBF_Belrevel_KPUmZl.* TO 'infra'@'127.0.0.1';
GRANT ALL PRIVILEGES ON DBF_Belrevel_KPUmZl.* TO 'infra'@'localhost';
FLUSH PRIVILEGES;
SQL

for plik in "$REPO"/stubs/SqlServer/*.sql "$KATALOG"/sql/*.sql; do
	[ -f "$plik" ] || continue
	klient infra <"$plik" >/dev/null || { echo "baza: błąd w $plik" >&2; exit 1; }
done
for plik in "$REPO"/stubs/SqlServer/*.sql; do
	klient infra_obca <"$plik" >/dev/null || { echo "baza: błąd w $plik (infra_obca)" >&2; exit 1; }
done
for plik in "$REPO"/stubs/SqlServer/*.sql "$KATALOG"/sql/*.sql; do
	[ -f "$plik" ] || continue
	klient infraSQL_Belrevel <"$plik" >/dev/null || { echo "baza: błąd w $plik (infraSQL_Belrevel)" >&2; exit 1; }
done
# the columns that GenerSQLMain.ObslugaBazy.cs (PobierzDBFUZlec) and GenerSQLMain.PobieranieDBF.cs (DopiszZPesel) read
klient DBF_Belrevel_KPUmZl <<'SQL'
CREATE TABLE IF NOT EXISTS ZLECENIE (ROK int, PESEL varchar(11), RODZAJ char(1), TERWYKOD date, TERWYKDO date,
	DATAZ date, TRESC varchar(60), TRESC2 varchar(60), TRESC3 varchar(60), KODUB varchar(6), PRZYCHOD decimal(12,2),
	KOSZTY decimal(12,2), DOCHOD decimal(12,2), WPLPOD decimal(12,2), FEMER decimal(12,2), FRENT decimal(12,2),
	FCHOR decimal(12,2), KASACH decimal(12,2), KASACHP decimal(12,2));
CREATE TABLE IF NOT EXISTS PESEL (PESEL varchar(11), NAZWISKO varchar(40), IMIE1 varchar(20), IMIE2 varchar(20),
	DATAUR date, WOJ varchar(30), POWIAT varchar(30), GMINA varchar(30), MIEJSCE varchar(30), POCZTA varchar(30),
	KOD varchar(6), ULICA varchar(30), NUMER varchar(10), MIESZ varchar(10), NIP varchar(13), NRURZAD varchar(10),
	NREW varchar(10));
SQL
echo "baza: działa na 127.0.0.1:$PORT (baza infra, użytkownik infra)"
