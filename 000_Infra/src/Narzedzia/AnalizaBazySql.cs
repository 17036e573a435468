// Framework type (missing from the given parts): analysis and restructuring of the database for
// the admin tool - tables, views, routines, triggers, columns, keys and indexes read from the
// database's information_schema, columns and foreign keys changed with ALTER TABLE, the database
// version, and a backup/restore of the whole database to a script file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Infra.Bazy;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Analiza struktury bazy danych i jej zmiany.
    /// </summary>
    public class AnalizaBazySql
    {
        /// <summary>Baza, której dotyczy analiza.</summary>
        public DostepBd baza;

        /// <summary>Tworzy analizę dla bazy.</summary>
        public AnalizaBazySql(DostepBd baza)
        {
            if (baza == null)
                throw new ArgumentNullException("baza");
            this.baza = baza;
        }

        #region Pomocnicze

        /// <summary>
        /// Every read goes through here. Because P returns an object array, passing P(...) binds it
        /// as the params array itself, so PolDajDT_DA gets flat triples of value, type and size,
        /// not one nested element.
        /// </summary>
        private DataTable Dt(string sql, params object[] parametry)
        {
            return baza.PolDajDT_DA(sql, parametry);
        }

        private static object[] P(params string[] wartosci)
        {
            List<object> wynik = new List<object>();
            foreach (string w in wartosci)
            {
                wynik.Add(w ?? "");
                wynik.Add(DbType.String);
                wynik.Add(Math.Max(1, (w ?? "").Length));
            }
            return wynik.ToArray();
        }

        /// <summary>Nazwa w odwrotnych apostrofach (identyfikator SQL).</summary>
        internal static string Id(string nazwa)
        {
            // Trims whitespace, strips any brackets or backticks from both ends, doubles inner
            // backticks and wraps the result in backticks. For example, "[a`b]" becomes `a``b`, so
            // names written in SQL Server style still work in these commands.
            return "`" + (nazwa ?? "").Trim().Trim('[', ']', '`').Replace("`", "``") + "`";
        }

        private static string S(DataRow r, string kolumna)
        {
            // DBNull becomes "", and other values are converted with the invariant culture, so
            // numbers read from information_schema never take a locale decimal separator.
            return r.IsNull(kolumna) ? "" : Convert.ToString(r[kolumna], CultureInfo.InvariantCulture);
        }

        private static int I(DataRow r, string kolumna)
        {
            // Null schema values such as NUMERIC_PRECISION on text columns count as 0.
            if (r.IsNull(kolumna))
                return 0;
            // Converting through decimal accepts integer, unsigned and decimal column types.
            // Values above int.MaxValue are capped, so 4294967295 becomes 2147483647 instead of
            // overflowing.
            decimal d = Convert.ToDecimal(r[kolumna], CultureInfo.InvariantCulture);
            return d > int.MaxValue ? int.MaxValue : (int)d;
        }

        /// <summary>
        /// Keeps the row order of the query, so each ORDER BY in the callers decides the order of
        /// the returned list.
        /// </summary>
        private static ArrayList Kolumna(DataTable dt, string kolumna)
        {
            ArrayList wynik = new ArrayList();
            foreach (DataRow r in dt.Rows)
                wynik.Add(S(r, kolumna));
            return wynik;
        }

        /// <summary>Czy tekst jest poleceniem SELECT, a nie nazwą tabeli.</summary>
        private static bool CzyZapytanie(string tekst)
        {
            string t = (tekst ?? "").TrimStart();
            // The && binds tighter than ||: text counts as a query if it starts with "select" or
            // contains " from ". For example, "Konta" gives false and "select * from Konta" gives
            // true.
            return t.StartsWith("select", StringComparison.OrdinalIgnoreCase) || t.IndexOf(' ') >= 0 && t.IndexOf(" from ", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Nazwa tabeli z polecenia "select ... from tabela ..." (pierwsza po FROM).</summary>
        private static string TabelaZapytania(string zapytanie)
        {
            string t = zapytanie ?? "";
            // Only the first " from " counts. If there is none, the whole trimmed text is taken as
            // the table name.
            int i = t.IndexOf(" from ", StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return t.Trim();
            // Adding 6 skips the six characters of " from ". The name then runs up to whitespace,
            // a comma or a semicolon. For example, "select a from [Konta] where x" yields Konta
            // with the brackets stripped.
            string reszta = t.Substring(i + 6).TrimStart();
            int koniec = 0;
            while (koniec < reszta.Length && !char.IsWhiteSpace(reszta[koniec]) && reszta[koniec] != ',' && reszta[koniec] != ';')
                koniec++;
            return reszta.Substring(0, koniec).Trim('[', ']', '`');
        }

        #endregion

        #region Obiekty bazy

        /// <summary>Nazwa bazy danych.</summary>
        public string DajNazweBazy()
        {
            return baza.DajNazweBazy();
        }

        /// <summary>Nazwy tabel użytkownika (bez widoków), alfabetycznie.</summary>
        public ArrayList DajNazwyTabel()
        {
            // DATABASE() limits the list to the connection's current schema. The sysobjects
            // subquery keeps only the names that are also listed there.
            return Kolumna(Dt("select TABLE_NAME from information_schema.TABLES where TABLE_SCHEMA=DATABASE() and TABLE_TYPE='BASE TABLE' and TABLE_NAME in (select name from sysobjects) order by TABLE_NAME"), "TABLE_NAME");
        }

        /// <summary>Nazwy widoków, alfabetycznie.</summary>
        public ArrayList DajNazwyWidokow()
        {
            return Kolumna(Dt("select TABLE_NAME from information_schema.VIEWS where TABLE_SCHEMA=DATABASE() and TABLE_NAME in (select name from sysobjects) order by TABLE_NAME"), "TABLE_NAME");
        }

        /// <summary>Nazwy procedur składowanych, a przy <paramref name="zFunkcjami"/> także funkcji.</summary>
        public ArrayList DajNazwyProcedur(bool zFunkcjami)
        {
            // Without functions, the ROUTINE_TYPE filter keeps procedures only. With them, no type
            // filter is added, so every routine type is listed.
            string sql = "select ROUTINE_NAME from information_schema.ROUTINES where ROUTINE_SCHEMA=DATABASE() and ROUTINE_NAME in (select name from sysobjects)"
                + (zFunkcjami ? "" : " and ROUTINE_TYPE='PROCEDURE'") + " order by ROUTINE_NAME";
            return Kolumna(Dt(sql), "ROUTINE_NAME");
        }

        /// <summary>Nazwy procedur i funkcji utworzonych lub zmienionych od podanej daty.</summary>
        public ArrayList DajNazwyProcedur(DateTime zmienioneOd)
        {
            // Parameter @0 is used twice but needs only one triple. A routine is listed when it
            // was either created or last altered on or after the date.
            return Kolumna(Dt("select ROUTINE_NAME from information_schema.ROUTINES where ROUTINE_SCHEMA=DATABASE() and ROUTINE_NAME in (select name from sysobjects)"
                + " and (CREATED>=@0 or LAST_ALTERED>=@0) order by ROUTINE_NAME", zmienioneOd, DbType.DateTime, 8), "ROUTINE_NAME");
        }

        /// <summary>Nazwy wyzwalaczy tabeli.</summary>
        public ArrayList DajNazwyTriggerowTablicy(string tabela)
        {
            // Filters on the table the triggers fire on (EVENT_OBJECT_TABLE), not on trigger
            // names.
            return Kolumna(Dt("select TRIGGER_NAME from information_schema.TRIGGERS where TRIGGER_SCHEMA=DATABASE() and EVENT_OBJECT_TABLE=@0 order by TRIGGER_NAME",
                P(tabela)), "TRIGGER_NAME");
        }

        /// <summary>
        /// Tekst definicji procedury, funkcji albo wyzwalacza (polecenie CREATE); pusty, gdy obiektu
        /// nie ma.
        /// </summary>
        public string DajDefProcedury(string nazwa)
        {
            // Routines are searched before triggers, so a routine wins when a routine and a
            // trigger share a name.
            DataTable dt = Dt("select ROUTINE_TYPE from information_schema.ROUTINES where ROUTINE_SCHEMA=DATABASE() and ROUTINE_NAME=@0", P(nazwa));
            string polecenie;
            string kolumna;
            if (dt.Rows.Count > 0)
            {
                // Any ROUTINE_TYPE other than FUNCTION is treated as a procedure.
                string rodzaj = S(dt.Rows[0], "ROUTINE_TYPE").ToUpperInvariant() == "FUNCTION" ? "FUNCTION" : "PROCEDURE";
                polecenie = "show create " + rodzaj.ToLowerInvariant() + " " + Id(nazwa);
                // The column holding the text differs by object kind, so it is chosen together
                // with the SHOW CREATE command.
                kolumna = rodzaj == "FUNCTION" ? "Create Function" : "Create Procedure";
            }
            else if (Dt("select TRIGGER_NAME from information_schema.TRIGGERS where TRIGGER_SCHEMA=DATABASE() and TRIGGER_NAME=@0", P(nazwa)).Rows.Count > 0)
            {
                polecenie = "show create trigger " + Id(nazwa);
                kolumna = "SQL Original Statement";
            }
            else
            {
                return "";
            }
            // Returns "" when the SHOW result has no row or lacks the expected column.
            DataTable def = Dt(polecenie);
            if (def.Rows.Count == 0 || !def.Columns.Contains(kolumna))
                return "";
            return S(def.Rows[0], kolumna);
        }

        #endregion

        #region Kolumny

        /// <summary>
        /// Definicje pól tabeli w kolejności kolumn. Zamiast nazwy tabeli może być polecenie SELECT -
        /// wtedy są to pola wyniku zapytania.
        /// </summary>
        public ArrayList DajDefPolTabeli(string tabelaLubZapytanie)
        {
            // A SELECT text goes to DajDefPolZapytania. Otherwise one definition per column is
            // built in ORDINAL_POSITION order, and the list is empty when the table does not
            // exist.
            if (CzyZapytanie(tabelaLubZapytanie))
                return DajDefPolZapytania(tabelaLubZapytanie);
            ArrayList wynik = new ArrayList();
            foreach (DataRow r in DajKolumny(tabelaLubZapytanie, null).Rows)
                wynik.Add(DefPola(r));
            return wynik;
        }

        /// <summary>Definicja jednej kolumny tabeli albo null, gdy jej nie ma.</summary>
        public DefPolTabeli DajDefKolumnyTabeli(string tabela, string kolumna)
        {
            DataTable dt = DajKolumny(tabela, kolumna);
            // No row means the column or the table does not exist, and the result is null.
            return dt.Rows.Count > 0 ? DefPola(dt.Rows[0]) : null;
        }

        private DataTable DajKolumny(string tabela, string kolumna)
        {
            // The column list is the one DefPola reads. A null kolumna returns all columns of the
            // table.
            string sql = "select COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, COLUMN_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE,"
                + " DATETIME_PRECISION, COLUMN_DEFAULT, IS_NULLABLE, EXTRA, GENERATION_EXPRESSION"
                + " from information_schema.COLUMNS where TABLE_SCHEMA=DATABASE() and TABLE_NAME=@0";
            if (kolumna != null)
                return Dt(sql + " and COLUMN_NAME=@1 order by ORDINAL_POSITION", P(tabela.Trim('[', ']', '`'), kolumna.Trim('[', ']', '`')));
            return Dt(sql + " order by ORDINAL_POSITION", P(tabela.Trim('[', ']', '`')));
        }

        private static DefPolTabeli DefPola(DataRow r)
        {
            // The type is mapped first, because RozmiarTypu needs the mapped name for columns that
            // have no character length.
            string typ = NazwaTypu(S(r, "DATA_TYPE"), S(r, "COLUMN_TYPE"));
            DefPolTabeli d = new DefPolTabeli();
            d.pozycja = I(r, "ORDINAL_POSITION");
            d.nazwa = S(r, "COLUMN_NAME");
            d.typ = typ;
            d.precyzja = I(r, "NUMERIC_PRECISION");
            d.skala = I(r, "NUMERIC_SCALE");
            // Character columns take their length from CHARACTER_MAXIMUM_LENGTH, and other columns
            // get a byte size from RozmiarTypu. For example, int gives 4, and decimal(12,2) has
            // precision 12 and gives 9.
            d.rozmiar = r.IsNull("CHARACTER_MAXIMUM_LENGTH") ? RozmiarTypu(typ, d.precyzja) : I(r, "CHARACTER_MAXIMUM_LENGTH");
            string domyslna = S(r, "COLUMN_DEFAULT");
            // A default stored as the text NULL becomes "", so DefinicjaKolumny writes no default
            // clause for it.
            d.wartoscDomyslna = domyslna.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? "" : domyslna;
            d.nullable = S(r, "IS_NULLABLE").Equals("YES", StringComparison.OrdinalIgnoreCase);
            // isIdentity is 1 when EXTRA contains auto_increment, and 0 otherwise.
            d.isIdentity = S(r, "EXTRA").IndexOf("auto_increment", StringComparison.OrdinalIgnoreCase) >= 0 ? 1 : 0;
            // A non-empty wyrazenie is what DodajPolaDoTabeli runs as the fill expression for a
            // new column.
            d.wyrazenie = r.Table.Columns.Contains("GENERATION_EXPRESSION") ? S(r, "GENERATION_EXPRESSION") : "";
            return d;
        }

        /// <summary>Nazwa typu w postaci używanej przez program (jak w SQL Server).</summary>
        private static string NazwaTypu(string typBazy, string typKolumny)
        {
            // The name is lower-cased, so the cases below match without regard to case, and
            // unlisted types such as varchar, int or decimal pass through unchanged.
            string t = (typBazy ?? "").ToLowerInvariant();
            switch (t)
            {
                case "tinyint":
                    // DATA_TYPE alone does not show the display width, so COLUMN_TYPE is checked:
                    // tinyint(1) maps to bit and any other tinyint stays tinyint.
                    return (typKolumny ?? "").StartsWith("tinyint(1)", StringComparison.OrdinalIgnoreCase) ? "bit" : "tinyint";
                case "double":
                    return "float";
                case "longblob":
                case "mediumblob":
                case "blob":
                    return "image";
                case "longtext":
                case "mediumtext":
                    return "text";
                case "timestamp":
                    return "datetime";
                default:
                    return t;
            }
        }

        /// <summary>
        /// Byte sizes for columns without a character length. Unknown types give 0.
        /// </summary>
        private static int RozmiarTypu(string typ, int precyzja)
        {
            switch (typ)
            {
                case "bit":
                case "tinyint": return 1;
                case "smallint": return 2;
                case "int":
                case "real":
                case "date": return 4;
                case "bigint":
                case "float":
                case "datetime":
                case "money": return 8;
                case "decimal":
                // Decimal size comes in bands. For example, precision 18 gives 9, precision 28
                // gives 13 and precision 30 gives 17.
                case "numeric": return precyzja <= 9 ? 5 : precyzja <= 19 ? 9 : precyzja <= 28 ? 13 : 17;
                default: return 0;
            }
        }

        /// <summary>
        /// Columns of a SELECT are described from the table after FROM when names match, and from
        /// the reader's schema otherwise.
        /// </summary>
        private ArrayList DajDefPolZapytania(string zapytanie)
        {
            ArrayList wynik = new ArrayList();
            string tabela = TabelaZapytania(zapytanie);
            // The dictionary is case-insensitive. If two definitions share a name, the first one
            // is kept.
            Dictionary<string, DefPolTabeli> zTabeli = DajDefPolTabeli(tabela).Cast<DefPolTabeli>()
                .GroupBy(d => d.nazwa, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            // A reader is opened over the query only to read its schema with GetSchemaTable. It is
            // disposed at the end of the using block.
            using (IDataReader rd = baza.PolDajDataReader(zapytanie))
            {
                DataTable schemat = rd.GetSchemaTable();
                int poz = 0;
                foreach (DataRow r in schemat.Rows)
                {
                    poz++;
                    string nazwa = Convert.ToString(r["ColumnName"]);
                    DefPolTabeli d;
                    // A table column found in the result reuses its full definition, and only its
                    // position is replaced by its 1-based place in the result.
                    if (zTabeli.TryGetValue(nazwa, out d))
                    {
                        d.pozycja = poz;
                        wynik.Add(d);
                        continue;
                    }
                    // A result column with no matching table column, such as an expression, gets
                    // its type from TypSqlDla and its size from ColumnSize (0 when absent).
                    // Precision and scale are set to 0.
                    Type typNet = r["DataType"] as Type;
                    string typ = TypSqlDla(typNet);
                    int rozmiar = r.Table.Columns.Contains("ColumnSize") && !r.IsNull("ColumnSize") ? Convert.ToInt32(r["ColumnSize"]) : 0;
                    // A column counts as nullable unless the schema says it does not allow DBNull.
                    bool nullable = !r.Table.Columns.Contains("AllowDBNull") || r.IsNull("AllowDBNull") || Convert.ToBoolean(r["AllowDBNull"]);
                    wynik.Add(new DefPolTabeli(poz, nazwa, typ, rozmiar, 0, 0, "", nullable));
                }
            }
            return wynik;
        }

        /// <summary>
        /// Maps a .NET type to the type names used in this class. A null type or any unlisted type,
        /// such as string or Guid, gives varchar.
        /// </summary>
        private static string TypSqlDla(Type t)
        {
            if (t == typeof(int)) return "int";
            if (t == typeof(short)) return "smallint";
            if (t == typeof(long)) return "bigint";
            if (t == typeof(byte) || t == typeof(sbyte)) return "tinyint";
            if (t == typeof(bool)) return "bit";
            if (t == typeof(decimal)) return "decimal";
            if (t == typeof(double)) return "float";
            if (t == typeof(float)) return "real";
            if (t == typeof(DateTime)) return "datetime";
            if (t == typeof(byte[])) return "image";
            return "varchar";
        }

        /// <summary>Typ parametru polecenia dla typu SQL kolumny.</summary>
        public DbType DBtyp(string typ)
        {
            return TypParametru(typ);
        }

        /// <summary>Typ parametru polecenia dla typu SQL kolumny.</summary>
        internal static DbType TypParametru(string typ)
        {
            // The comparison ignores case. Unlisted names, including varchar and text, fall back
            // to AnsiString. The n-prefixed Unicode types map to String, and char maps to
            // AnsiStringFixedLength.
            switch ((typ ?? "").ToLowerInvariant())
            {
                case "bit": return DbType.Boolean;
                case "tinyint": return DbType.Byte;
                case "smallint": return DbType.Int16;
                case "int": return DbType.Int32;
                case "bigint": return DbType.Int64;
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney": return DbType.Decimal;
                case "float": return DbType.Double;
                case "real": return DbType.Single;
                case "date": return DbType.Date;
                case "datetime":
                case "smalldatetime":
                case "datetime2": return DbType.DateTime;
                case "time": return DbType.Time;
                case "image":
                case "binary":
                case "varbinary": return DbType.Binary;
                case "nchar":
                case "nvarchar":
                case "ntext": return DbType.String;
                case "char": return DbType.AnsiStringFixedLength;
                case "uniqueidentifier": return DbType.Guid;
                default: return DbType.AnsiString;
            }
        }

        /// <summary>Tekst definicji kolumny do polecenia ALTER/CREATE TABLE.</summary>
        internal static string DefinicjaKolumny(DefPolTabeli d, bool wymusNull)
        {
            // Builds the column text as name, type, null or not null, an optional default and an
            // optional auto_increment. For example, Kwota with type decimal, precision 0, scale 2
            // and not nullable gives `Kwota` decimal(18,2) not null.
            string typ = (d.typ ?? "").ToLowerInvariant();
            string t;
            switch (typ)
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    // A size of 0 or less becomes 1, so the type never has an empty length.
                    t = typ + "(" + (d.rozmiar > 0 ? d.rozmiar : 1) + ")";
                    break;
                case "decimal":
                case "numeric":
                    // Precision 0 falls back to 18, and the scale is used as stored.
                    t = typ + "(" + (d.precyzja > 0 ? d.precyzja : 18) + "," + d.skala + ")";
                    break;
                case "image":
                    // Names in SQL Server style are turned back into server types: image becomes
                    // longblob, money becomes decimal(19,4), and an empty type becomes
                    // varchar(255).
                    t = "longblob";
                    break;
                case "money":
                    t = "decimal(19,4)";
                    break;
                case "":
                    t = "varchar(255)";
                    break;
                default:
                    t = typ;
                    break;
            }
            StringBuilder sb = new StringBuilder(Id(d.nazwa) + " " + t);
            // wymusNull makes the column nullable whatever the definition says. DodajPolaDoTabeli
            // uses it while filling a new column.
            sb.Append(d.nullable || wymusNull ? " null" : " not null");
            if (!string.IsNullOrEmpty(d.wartoscDomyslna))
                sb.Append(" default " + d.wartoscDomyslna);
            if (d.isIdentity == 1)
                sb.Append(" auto_increment");
            return sb.ToString();
        }

        #endregion

        #region Klucze i indeksy

        /// <summary>Kolumny klucza głównego tabeli (albo zapytania SELECT - jego tabeli) w kolejności.</summary>
        public ArrayList DajPKTabeli(string tabelaLubZapytanie)
        {
            // For a query, the table after FROM is used. The key columns come from the constraint
            // named PRIMARY, in key order.
            string tabela = CzyZapytanie(tabelaLubZapytanie) ? TabelaZapytania(tabelaLubZapytanie) : tabelaLubZapytanie.Trim('[', ']', '`');
            return Kolumna(Dt("select COLUMN_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_SCHEMA=DATABASE() and TABLE_NAME=@0"
                + " and CONSTRAINT_NAME='PRIMARY' order by ORDINAL_POSITION", P(tabela)), "COLUMN_NAME");
        }

        /// <summary>
        /// Klucze obce tabeli (jej odwołania do innych tabel): po jednym obiekcie na kolumnę, kolumny
        /// klucza kolejno; <see cref="KluczeObce.tabela"/> to tabela wskazywana.
        /// </summary>
        public ArrayList DajFKTabeli(string tabela)
        {
            // The condition is on the table holding the key, so tabela on each result is the
            // referenced table.
            return DajFK("k.TABLE_NAME=@0", tabela, false);
        }

        /// <summary>
        /// Odwołania innych tabel do tej tabeli; <see cref="KluczeObce.tabela"/> to tabela
        /// odwołująca się.
        /// </summary>
        /// <param name="tabela">Tabela wskazywana.</param>
        /// <param name="wszystkieKolumny">true - po jednym obiekcie na kolumnę klucza (kolumny
        /// klucza kolejno); false - po jednym obiekcie na klucz (jego pierwsza kolumna).</param>
        public ArrayList DajFKDoTabeli(string tabela, bool wszystkieKolumny)
        {
            // This relies on DajFK sorting by table, constraint and ordinal, so the first row kept
            // for each key is its first column.
            ArrayList wynik = DajFK("k.REFERENCED_TABLE_NAME=@0", tabela, true);
            if (wszystkieKolumny)
                return wynik;
            ArrayList pierwsze = new ArrayList();
            // Keys are told apart by referencing table plus key name, ignoring case.
            HashSet<string> byly = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (KluczeObce k in wynik)
                if (byly.Add(k.tabelaKlucza + "." + k.nazwaKlucza))
                    pierwsze.Add(k);
            return pierwsze;
        }

        private ArrayList DajFK(string warunek, string tabela, bool doTabeli)
        {
            // The join matches schema, constraint name and table, so each key column row carries
            // its own key's update and delete rules. The warunek text comes only from the two
            // callers, and the table name is passed as a parameter.
            DataTable dt = Dt("select k.CONSTRAINT_NAME, k.TABLE_NAME, k.COLUMN_NAME, k.REFERENCED_TABLE_NAME, k.REFERENCED_COLUMN_NAME,"
                + " r.UPDATE_RULE, r.DELETE_RULE"
                + " from information_schema.KEY_COLUMN_USAGE k join information_schema.REFERENTIAL_CONSTRAINTS r"
                + " on r.CONSTRAINT_SCHEMA=k.CONSTRAINT_SCHEMA and r.CONSTRAINT_NAME=k.CONSTRAINT_NAME and r.TABLE_NAME=k.TABLE_NAME"
                + " where k.TABLE_SCHEMA=DATABASE() and k.REFERENCED_TABLE_NAME is not null and " + warunek
                + " order by k.TABLE_NAME, k.CONSTRAINT_NAME, k.ORDINAL_POSITION", P(tabela.Trim('[', ']', '`')));
            // The ORDER BY keeps the columns of one key next to each other and in key order.
            // DodajFK and DajFKDoTabeli both depend on this order.
            ArrayList wynik = new ArrayList();
            foreach (DataRow r in dt.Rows)
            {
                KluczeObce k = new KluczeObce();
                k.nazwaKlucza = S(r, "CONSTRAINT_NAME");
                k.tabelaKlucza = S(r, "TABLE_NAME");
                k.pole = S(r, "COLUMN_NAME");
                k.tabelaWskazywana = S(r, "REFERENCED_TABLE_NAME");
                k.poleWskazywane = S(r, "REFERENCED_COLUMN_NAME");
                // tabela is always the other side of the relation: the referencing table when
                // looking at references to this table, the referenced table otherwise.
                k.tabela = doTabeli ? k.tabelaKlucza : k.tabelaWskazywana;
                k.updateRule = S(r, "UPDATE_RULE");
                k.deleteRule = S(r, "DELETE_RULE");
                wynik.Add(k);
            }
            return wynik;
        }

        /// <summary>
        /// Usuwa klucze obce tabeli podrzędnej wskazujące tabelę nadrzędną i zwraca ich definicje
        /// (do odtworzenia przez <see cref="DodajFK"/>).
        /// </summary>
        public ArrayList UsunFKMiedzyTabelami(string tabelaNadrzedna, string tabelaPodrzedna)
        {
            // The returned rows hold every column of each dropped key. Passing them to DodajFK
            // with the same child table recreates the keys after the structure has changed.
            ArrayList klucze = new ArrayList();
            foreach (KluczeObce k in DajFKTabeli(tabelaPodrzedna))
                if (string.Equals(k.tabelaWskazywana, tabelaNadrzedna.Trim('[', ']', '`'), StringComparison.OrdinalIgnoreCase))
                    klucze.Add(k);
            // A key with several columns has several rows, so Distinct drops each key once. A
            // failing drop throws, and keys dropped before it stay dropped.
            foreach (string nazwa in klucze.Cast<KluczeObce>().Select(k => k.nazwaKlucza).Distinct().ToList())
                baza.PolBezW("alter table " + Id(tabelaPodrzedna) + " drop foreign key " + Id(nazwa));
            return klucze;
        }

        /// <summary>
        /// Dodaje do tabeli klucze obce z definicji (kolumny jednego klucza kolejno, jak daje
        /// <see cref="DajFKTabeli"/>). Zwraca false, gdy któregoś klucza nie udało się dodać.
        /// </summary>
        public bool DodajFK(string tabela, ArrayList klucze)
        {
            if (klucze == null)
                return true;
            bool ok = true;
            // GroupBy keeps the first-seen order of keys and the order of rows inside each key, so
            // the column lists stay paired in key order.
            foreach (IGrouping<string, KluczeObce> klucz in klucze.Cast<KluczeObce>().GroupBy(k => k.nazwaKlucza))
            {
                List<KluczeObce> kolumny = klucz.ToList();
                // The referenced table and the rules are taken from the key's first column row.
                string wskazywana = kolumny[0].tabelaWskazywana;
                string sql = "alter table " + Id(tabela) + " add constraint " + Id(klucz.Key)
                    + " foreign key (" + string.Join(", ", kolumny.Select(k => Id(k.pole))) + ")"
                    + " references " + Id(wskazywana) + " (" + string.Join(", ", kolumny.Select(k => Id(k.poleWskazywane))) + ")"
                    + Regula(" on delete ", kolumny[0].deleteRule) + Regula(" on update ", kolumny[0].updateRule);
                // Each key is added in its own try. One failure sets the result to false, but the
                // remaining keys are still attempted.
                try
                {
                    baza.PolBezW(sql);
                }
                catch (Exception)
                {
                    ok = false;
                }
            }
            return ok;
        }

        private static string Regula(string przedrostek, string regula)
        {
            // Only the five listed rules produce a clause; anything else, including an empty
            // value, adds nothing. For example, "cascade" gives " on delete cascade".
            string r = (regula ?? "").Trim().ToUpperInvariant();
            if (r == "CASCADE" || r == "SET NULL" || r == "NO ACTION" || r == "RESTRICT" || r == "SET DEFAULT")
                return przedrostek + r.ToLowerInvariant();
            return "";
        }

        /// <summary>Czy tabela ma indeksy inne niż klucz główny.</summary>
        public bool CzyTabelaMaIndeks(string tabela)
        {
            return DajNazwyIndeksowTabeli(tabela).Count > 0;
        }

        /// <summary>Nazwy indeksów tabeli bez klucza głównego.</summary>
        public ArrayList DajNazwyIndeksowTabeli(string tabela)
        {
            // STATISTICS has one row per index column, so distinct leaves one name per index.
            return Kolumna(Dt("select distinct INDEX_NAME from information_schema.STATISTICS where TABLE_SCHEMA=DATABASE() and TABLE_NAME=@0"
                + " and INDEX_NAME<>'PRIMARY' order by INDEX_NAME", P(tabela.Trim('[', ']', '`'))), "INDEX_NAME");
        }

        /// <summary>Nazwy indeksów unikalnych tabeli; klucz główny (PRIMARY) pierwszy.</summary>
        public ArrayList DajNazwyUnikalnychIndeksow(string tabela)
        {
            // KOLEJNOSC puts PRIMARY first, and the other unique indexes follow in alphabetical
            // order.
            return Kolumna(Dt("select distinct INDEX_NAME, case when INDEX_NAME='PRIMARY' then 0 else 1 end KOLEJNOSC from information_schema.STATISTICS"
                + " where TABLE_SCHEMA=DATABASE() and TABLE_NAME=@0 and NON_UNIQUE=0 order by KOLEJNOSC, INDEX_NAME", P(tabela.Trim('[', ']', '`'))), "INDEX_NAME");
        }

        /// <summary>Kolumny indeksu w kolejności.</summary>
        public ArrayList DajNazwyCzlonowIndeksuTabeli(string tabela, string indeks)
        {
            // Only the table name is trimmed of brackets and backticks; the index name is used as
            // given. Columns come in SEQ_IN_INDEX order.
            return Kolumna(Dt("select COLUMN_NAME from information_schema.STATISTICS where TABLE_SCHEMA=DATABASE() and TABLE_NAME=@0 and INDEX_NAME=@1"
                + " order by SEQ_IN_INDEX", P(tabela.Trim('[', ']', '`'), indeks)), "COLUMN_NAME");
        }

        #endregion

        #region Zmiany struktury

        /// <summary>Zmienia nazwę kolumny; false, gdy się nie udało.</summary>
        public bool ZmienNazweKolumny(string tabela, string staraNazwa, string nowaNazwa)
        {
            // Any error from the server is swallowed and reported only as false.
            try
            {
                baza.PolBezW("alter table " + Id(tabela) + " rename column " + Id(staraNazwa) + " to " + Id(nowaNazwa));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Dodaje kolumny. Pozycja 1 stawia kolumnę na początku, większa - za kolumną o pozycji
        /// mniejszej o 1, 0 - na końcu. Gdy definicja ma wyrażenie, kolumna jest nim wypełniana
        /// (i dopiero potem dostaje NOT NULL). false - błąd.
        /// </summary>
        public bool DodajPolaDoTabeli(string tabela, ArrayList pola)
        {
            // A null list counts as success and changes nothing.
            if (pola == null)
                return true;
            try
            {
                // Positive positions are handled in ascending order, and 0 or negative ones go
                // last. The sort is stable, so columns for the end keep their input order.
                foreach (DefPolTabeli d in pola.Cast<DefPolTabeli>().OrderBy(d => d.pozycja <= 0 ? int.MaxValue : d.pozycja))
                {
                    // A column with an expression is first added as nullable, so existing rows
                    // accept it. It is then filled and only afterwards made NOT NULL, if the
                    // definition requires that.
                    bool wypelnij = !string.IsNullOrEmpty(d.wyrazenie);
                    string miejsce = "";
                    if (d.pozycja == 1)
                    {
                        miejsce = " first";
                    }
                    else if (d.pozycja > 1)
                    {
                        // The current layout is read again for each column, because earlier
                        // additions shift positions. For example, position 3 places the column
                        // after the current second column.
                        ArrayList istniejace = DajDefPolTabeli(tabela);
                        // When the table has too few columns for the wanted place, no placement
                        // clause is added and the column goes at the end.
                        if (d.pozycja - 2 < istniejace.Count)
                            miejsce = " after " + Id(((DefPolTabeli)istniejace[d.pozycja - 2]).nazwa);
                    }
                    baza.PolBezW("alter table " + Id(tabela) + " add column " + DefinicjaKolumny(d, wypelnij) + miejsce);
                    if (wypelnij)
                    {
                        // The expression is run as raw SQL against every row of the table.
                        baza.PolBezW("update " + Id(tabela) + " set " + Id(d.nazwa) + " = " + d.wyrazenie);
                        if (!d.nullable)
                            baza.PolBezW("alter table " + Id(tabela) + " modify column " + DefinicjaKolumny(d, false) + miejsce);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Columns added before the failing step stay in the table; the method only reports
                // false.
                return false;
            }
        }

        /// <summary>Usuwa kolumny o nazwach z definicji; false - błąd.</summary>
        public bool UsunPolaTabeli(string tabela, ArrayList pola)
        {
            if (pola == null)
                return true;
            try
            {
                // Columns are dropped one at a time, so a failure stops the loop and the earlier
                // drops remain.
                foreach (DefPolTabeli d in pola)
                    baza.PolBezW("alter table " + Id(tabela) + " drop column " + Id(d.nazwa));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Zmienia definicje kolumn (typ, rozmiar, NULL, wartość domyślna); false - błąd.</summary>
        public bool ZmienDefPol(string tabela, ArrayList pola)
        {
            if (pola == null)
                return true;
            try
            {
                // wymusNull is false here, so nullability follows each definition exactly. No
                // placement clause is given, so no column is moved.
                foreach (DefPolTabeli d in pola)
                    baza.PolBezW("alter table " + Id(tabela) + " modify column " + DefinicjaKolumny(d, false));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Zakłada dziennik zmian tabeli: tabelę &lt;tabela&gt;_LOG z kolumnami tabeli i kolumnami
        /// LogAkcja, LogOper, LogDataCzas oraz wyzwalacze, które przy zmianie i usunięciu wiersza
        /// zapisują w niej jego poprzednią postać. Wcześniejszy dziennik tabeli jest zastępowany.
        /// </summary>
        public void GenerujLog(string tabela)
        {
            // The commands come from DajStringSQL, which gets this analysis object, and they run
            // in the order returned.
            DajStringSQL generator = new DajStringSQL(this);
            foreach (string polecenie in generator.DajPoleceniaLogu(tabela))
                baza.PolBezW(polecenie);
        }

        #endregion

        #region Wersja, kopia i odtworzenie

        /// <summary>Tabela z wersją struktury bazy (wiersz: Wersja1, Wersja2, DataWersji).</summary>
        public const string TabelaWersji = "WersjaBazy";

        /// <summary>
        /// Wersja struktury bazy z tabeli <see cref="TabelaWersji"/> (najwyższa); gdy tabeli nie ma -
        /// wersja 0.0.
        /// </summary>
        public void DajWersjeBazy(ref int wersja1, ref int wersja2, out DateTime dataWersji)
        {
            // The out date must be set on every path. The ref versions keep whatever the caller
            // passed when the table is missing or empty.
            dataWersji = DateTime.MinValue;
            // The table list is checked first, so a database without the version table does not
            // raise an SQL error.
            if (!DajNazwyTabel().Cast<string>().Any(t => string.Equals(t, TabelaWersji, StringComparison.OrdinalIgnoreCase)))
                return;
            // Only the first row is used: the highest Wersja1, then the highest Wersja2 within it.
            DataTable dt = Dt("select Wersja1, Wersja2, DataWersji from " + Id(TabelaWersji) + " order by Wersja1 desc, Wersja2 desc");
            if (dt.Rows.Count == 0)
                return;
            wersja1 = I(dt.Rows[0], "Wersja1");
            wersja2 = I(dt.Rows[0], "Wersja2");
            if (!dt.Rows[0].IsNull("DataWersji"))
                dataWersji = Convert.ToDateTime(dt.Rows[0]["DataWersji"]);
        }

        /// <summary>
        /// Kopia bazy do pliku skryptu SQL: polecenia CREATE tabel, ich wyzwalaczy i widoków oraz INSERT ich danych.
        /// </summary>
        /// <param name="nazwaBazy">Nazwa bazy (musi być bazą połączenia).</param>
        /// <param name="plik">Plik kopii.</param>
        /// <param name="nadpisz">true - istniejący plik jest zastępowany; false - błąd, gdy plik jest.</param>
        /// <param name="plikNaSerwerze">true - ścieżka dotyczy komputera serwera bazy (tu: ten sam
        /// komputer co program); false - komputera programu.</param>
        public void BackupDataBase(string nazwaBazy, string plik, bool nadpisz, bool plikNaSerwerze)
        {
            // Throws unless nazwaBazy names the connection's current database.
            SprawdzBaze(nazwaBazy);
            if (File.Exists(plik) && !nadpisz)
                throw new IOException("Plik kopii " + plik + " już istnieje.");
            // UTF-8 without a byte-order mark. RestoreDataBase reads the file with the same
            // encoding.
            using (StreamWriter w = new StreamWriter(plik, false, new UTF8Encoding(false)))
            {
                w.WriteLine("-- Kopia bazy " + nazwaBazy + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                // With foreign key checks off, tables can be created and filled in alphabetical
                // order whatever their references.
                w.WriteLine("set foreign_key_checks=0;");
                foreach (string tabela in DajNazwyTabel())
                {
                    DataTable def = Dt("show create table " + Id(tabela));
                    w.WriteLine("drop table if exists " + Id(tabela) + ";");
                    // Line breaks in the CREATE text become spaces, because RestoreDataBase runs
                    // one statement per line.
                    w.WriteLine(S(def.Rows[0], "Create Table").Replace("\n", " ") + ";");
                    DataTable dane = Dt("select * from " + Id(tabela));
                    foreach (DataRow r in dane.Rows)
                        w.WriteLine("insert into " + Id(tabela) + " (" + string.Join(", ", dane.Columns.Cast<DataColumn>().Select(c => Id(c.ColumnName)))
                            + ") values (" + string.Join(", ", dane.Columns.Cast<DataColumn>().Select(c => Literal(r[c]))) + ");");
                    // Wyzwalacze tabeli (drop table usuwa je z tabelą), po jej danych.
                    foreach (DataRow t in Dt("select TRIGGER_NAME, ACTION_TIMING, EVENT_MANIPULATION, ACTION_STATEMENT from information_schema.TRIGGERS"
                        + " where TRIGGER_SCHEMA=DATABASE() and EVENT_OBJECT_TABLE=@0 order by ACTION_ORDER", P(tabela)).Rows)
                        w.WriteLine("create trigger " + Id(S(t, "TRIGGER_NAME")) + " " + S(t, "ACTION_TIMING") + " " + S(t, "EVENT_MANIPULATION") + " on " + Id(tabela)
                            + " for each row " + S(t, "ACTION_STATEMENT").Replace("\r", " ").Replace("\n", " ") + ";");
                }
                // Views come after all tables, so the tables a view reads from already exist when
                // it is created.
                foreach (string widok in DajNazwyWidokow())
                {
                    DataTable def = Dt("show create view " + Id(widok));
                    w.WriteLine("drop view if exists " + Id(widok) + ";");
                    w.WriteLine(S(def.Rows[0], "Create View").Replace("\n", " ") + ";");
                }
                // The script turns foreign key checks back on as its last statement.
                w.WriteLine("set foreign_key_checks=1;");
            }
        }

        /// <summary>
        /// Odtwarza bazę z pliku kopii zrobionej przez <see cref="BackupDataBase"/> (polecenie po
        /// poleceniu, jedno w wierszu).
        /// </summary>
        /// <param name="nazwaBazy">Nazwa bazy (musi być bazą połączenia).</param>
        /// <param name="plik">Plik kopii.</param>
        /// <param name="zastap">true - tabele z kopii zastępują istniejące (kopia zawiera drop table).</param>
        public void RestoreDataBase(string nazwaBazy, string plik, bool zastap)
        {
            SprawdzBaze(nazwaBazy);
            // Every line that is neither empty nor a -- comment is run as one statement, with its
            // trailing semicolon removed first.
            foreach (string wiersz in File.ReadLines(plik, Encoding.UTF8))
            {
                string polecenie = wiersz.Trim();
                if (polecenie.Length == 0 || polecenie.StartsWith("--"))
                    continue;
                // Without zastap, DROP lines are skipped, so existing tables and views are not
                // removed.
                if (!zastap && polecenie.StartsWith("drop ", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (polecenie.EndsWith(";"))
                    polecenie = polecenie.Substring(0, polecenie.Length - 1);
                baza.PolBezW(polecenie);
            }
        }

        private void SprawdzBaze(string nazwaBazy)
        {
            // Names are compared ignoring case. Backup and restore throw on any other database.
            if (!string.Equals(nazwaBazy, baza.DajNazweBazy(), StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Kopia i odtworzenie dotyczą tylko bazy połączenia (" + baza.DajNazweBazy() + ").");
        }

        /// <summary>Wartość jako literał SQL.</summary>
        internal static string Literal(object v)
        {
            // Null and DBNull both become the keyword null.
            if (v == null || v is DBNull)
                return "null";
            if (v is bool)
                return (bool)v ? "1" : "0";
            if (v is DateTime)
                return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (v is byte[])
            {
                byte[] b = (byte[])v;
                // Bytes become a 0x hex literal; for example, bytes 0A and FF give 0x0AFF. An
                // empty array gives ''.
                return b.Length == 0 ? "''" : "0x" + BitConverter.ToString(b).Replace("-", "");
            }
            // Numbers are written with the invariant culture, so 12.5m gives 12.5 in any locale.
            // Strings, chars and TimeSpans are excluded here and quoted below.
            if (v is IFormattable && !(v is string) && !(v is char) && !(v is TimeSpan))
                return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            // Backslashes and apostrophes are doubled, and CR and LF are written as \r and \n, so
            // the literal stays on one line. For example, a'b becomes 'a''b'.
            return "'" + Convert.ToString(v, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("'", "''")
                .Replace("\r", "\\r").Replace("\n", "\\n") + "'";
        }

        #endregion
    }
}
