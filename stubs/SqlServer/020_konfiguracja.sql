-- Stand-in for SQL Server (part of it): the server's configuration options that the project's SQL
-- sets and reads (GenerSQL: enabling .NET in SQL; the backup window's options for xp_cmdshell) - the
-- table configurations standing for the catalog view sys.configurations (the command rewrite,
-- PrzepisanieTSql.cs, reads sys.configurations as configurations, turns [EXEC] sp_configure 'opcja', n
-- into CALL sp_configure('opcja', n) and RECONFIGURE into a no-op: a value set here holds at once).
-- Only the options that the code names. As on the server, an unknown option is an error, and an
-- advanced option is set only while 'show advanced options' is 1. Loaded by 000_Infra/baza.sh,
-- reloadable.

CREATE TABLE IF NOT EXISTS configurations (
	name varchar(35) NOT NULL PRIMARY KEY,
	value int NOT NULL,
	is_advanced bit NOT NULL
);
INSERT IGNORE INTO configurations (name, value, is_advanced) VALUES
	('clr enabled', 0, 0), ('show advanced options', 0, 0), ('xp_cmdshell', 0, 1);

DELIMITER //
CREATE OR REPLACE PROCEDURE sp_configure(opcja varchar(35), wartosc int)
BEGIN
	DECLARE komunikat varchar(200);
	IF NOT EXISTS (SELECT 1 FROM configurations WHERE name = opcja)
		OR ((SELECT is_advanced FROM configurations WHERE name = opcja) = 1
			AND (SELECT value FROM configurations WHERE name = 'show advanced options') = 0) THEN
		SET komunikat = CONCAT('The configuration option ''', opcja, ''' does not exist, or it may be an advanced option.');
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = komunikat;
	END IF;
	UPDATE configurations SET value = wartosc WHERE name = opcja;
END //
DELIMITER ;
