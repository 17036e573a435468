-- Stand-in for SQL Server (part of it): the catalog view sysobjects - the tables, views,
-- triggers, procedures and functions of the current database, each with a number id - and the
-- functions OBJECT_ID(name) and OBJECTPROPERTY(id, 'IsUserTable') with which the project's SQL reads
-- it (GenerSQL: the INFRALog table and the triggers of a foreign database, its Procedury tab). An object's id is the CRC32 of its lower-case name
-- (names are unique among tables, views and triggers); xtype 'U' table, 'V' view, 'TR' trigger,
-- 'P' procedure, 'FN' function. The stand-in's own objects (the routines of 000_funkcje.sql, this view, the routines and
-- table of 020_konfiguracja.sql) are built into SQL Server and listed in no database: not here either.
-- A SQL Server trigger for several events stands here as one trigger an event, named with the
-- suffix _I, _U or _D: sysobjects lists them once, under the name without the suffix.
-- Loaded by 000_Infra/baza.sh, reloadable.

CREATE OR REPLACE VIEW sysobjects AS
	SELECT CRC32(LOWER(table_name)) AS id, table_name AS name, IF(table_type = 'VIEW', 'V', 'U') AS xtype
		FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name NOT IN ('sysobjects', 'configurations')
	UNION ALL
	SELECT DISTINCT CRC32(LOWER(n)), n, 'TR' FROM (
		SELECT IF(trigger_name REGEXP '_[IUD]$', LEFT(trigger_name, CHAR_LENGTH(trigger_name) - 2), trigger_name) AS n
			FROM information_schema.triggers WHERE trigger_schema = DATABASE()) AS w
	UNION ALL
	SELECT CRC32(LOWER(routine_name)), routine_name, IF(routine_type = 'PROCEDURE', 'P', 'FN')
		FROM information_schema.routines WHERE routine_schema = DATABASE()
			AND routine_name NOT IN ('GetDate', 'Len', 'CharIndex', 'Str', 'object_id', 'OBJECTPROPERTY', 'sp_configure');

-- OBJECT_ID(nazwa): id of the table, view, trigger or routine of that name; NULL when there is none.
CREATE OR REPLACE FUNCTION object_id(nazwa VARCHAR(256)) RETURNS BIGINT DETERMINISTIC READS SQL DATA
	RETURN (SELECT id FROM sysobjects WHERE name = nazwa LIMIT 1);

-- OBJECTPROPERTY(id, wlasciwosc): 'IsUserTable' - 1 for a table, 0 for another object; NULL for
-- other properties.
CREATE OR REPLACE FUNCTION OBJECTPROPERTY(obiekt BIGINT, wlasciwosc VARCHAR(60)) RETURNS INT DETERMINISTIC READS SQL DATA
	RETURN IF(wlasciwosc = 'IsUserTable', (SELECT COUNT(*) FROM sysobjects WHERE id = obiekt AND xtype = 'U'), NULL);
