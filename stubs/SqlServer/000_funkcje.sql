-- Stand-in for SQL Server: T-SQL built-in functions that the project's SQL calls and MariaDB
-- lacks, written as stored functions of the database (loaded by 000_Infra/baza.sh, reloadable).
-- ISNULL(a, b) and DATEADD(unit, n, d) are not here: MariaDB has its own ISNULL(a) and the unit
-- is a keyword, so the command rewrite (PrzepisanieTSql.cs) turns them into IFNULL/TIMESTAMPADD.

-- GETDATE(): the server's current date and time.
CREATE OR REPLACE FUNCTION GetDate() RETURNS DATETIME(3) NOT DETERMINISTIC NO SQL
	RETURN NOW(3);

-- LEN(s): number of characters without the trailing spaces.
CREATE OR REPLACE FUNCTION Len(s LONGTEXT) RETURNS INT DETERMINISTIC NO SQL
	RETURN CHAR_LENGTH(TRIM(TRAILING ' ' FROM s));

-- CHARINDEX(szukany, tekst): position (from 1) of the first occurrence, 0 when absent.
CREATE OR REPLACE FUNCTION CharIndex(szukany LONGTEXT, tekst LONGTEXT) RETURNS INT DETERMINISTIC NO SQL
	RETURN LOCATE(szukany, tekst);

-- STR(liczba): the number rounded to a whole and right-aligned in 10 characters; ten '*' when
-- it does not fit.
CREATE OR REPLACE FUNCTION Str(liczba DOUBLE) RETURNS VARCHAR(10) DETERMINISTIC NO SQL
	RETURN IF(CHAR_LENGTH(CAST(ROUND(liczba, 0) AS CHAR)) > 10, '**********',
		LPAD(CAST(ROUND(liczba, 0) AS CHAR), 10, ' '));
