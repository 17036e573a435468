-- Schema of the framework itself (loaded by 000_Infra/baza.sh, files of this folder in name order;
-- every statement can be loaded again). The framework keeps no tables of its own beyond those of
-- the permissions (010_uprawnienia.sql) and its tool parameters below; the jobs' tables follow in
-- further files.


-- Parametry narzędziowe (Infra.Automaty.UtilParams): wartość pod symbolem i kodem.
CREATE TABLE IF NOT EXISTS UtilParams (
    Symbol varchar(30) NOT NULL,
    Kod varchar(50) NOT NULL,
    Wartosc varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Symbol, Kod)
);
