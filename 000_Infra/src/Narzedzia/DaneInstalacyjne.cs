// Framework type (missing from the given parts): loads the program's installation data (rows of
// dictionaries and parameters every database needs) into the database - only the rows whose
// primary key is not there yet, so loading again does not change data the users edited.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Infra.Bazy;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Dane instalacyjne: pliki XML zbioru danych (DataSet) w katalogu
    /// <see cref="Katalog"/>; każda tabela pliku to tabela bazy o tej samej nazwie.
    /// </summary>
    public static class DaneInstalacyjne
    {
        /// <summary>Nazwa katalogu danych instalacyjnych (w katalogu programu).</summary>
        public const string NazwaKatalogu = "DaneInstalacyjne";

        /// <summary>Katalog z plikami danych instalacyjnych.</summary>
        public static string Katalog
        {
            // Computed again on each access, so it always points at the folder named by
            // NazwaKatalogu under the running program's base directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NazwaKatalogu); }
        }

        /// <summary>
        /// Dopisuje do bazy brakujące wiersze danych instalacyjnych (wiersz, którego klucz główny
        /// już jest w tabeli, zostaje bez zmian). Zwraca liczbę dopisanych wierszy.
        /// </summary>
        public static int DopiszDane(DostepBd baza)
        {
            // With false, each file row is inserted at most once, with the OkresO value read from
            // the file.
            return Wczytaj(baza, false);
        }

        /// <summary>
        /// Jak <see cref="DopiszDane"/>, ale wiersze tabel z kolumną OkresO dopisuje w każdym okresie
        /// firmy (tabela XOkresy), niezależnie od okresu zapisanego w pliku.
        /// </summary>
        public static int WpiszDaneInstalacyjneWszyskieOkresy(DostepBd baza)
        {
            return Wczytaj(baza, true);
        }

        /// <summary>
        /// Reads every XML file in Katalog and checks each file table against the database schema.
        /// It then hands each row to Dopisz and sums how many rows were really inserted. Rows whose
        /// key already exists add 0.
        /// </summary>
        private static int Wczytaj(DostepBd baza, bool wszystkieOkresy)
        {
            if (baza == null)
                throw new ArgumentNullException("baza");
            // A missing folder is an error rather than an empty load.
            if (!Directory.Exists(Katalog))
                throw new DirectoryNotFoundException("Brak katalogu danych instalacyjnych: " + Katalog);
            AnalizaBazySql analiza = new AnalizaBazySql(baza);
            // Table names are compared ignoring case, so a file table named "xokresy" matches the
            // database table XOkresy.
            HashSet<string> tabeleBazy = new HashSet<string>(analiza.DajNazwyTabel().Cast<string>(), StringComparer.OrdinalIgnoreCase);
            // Stays null until the first table with OkresO is met. The XOkresy query then runs
            // once and its list is reused for all later tables and files.
            List<object> okresy = null;
            int dopisane = 0;
            // Files are loaded in ascending name order, ignoring case, so the load order is the
            // same on every machine.
            foreach (string plik in Directory.GetFiles(Katalog, "*.xml").OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(plik);
                foreach (DataTable dane in ds.Tables)
                {
                    // Rows inserted from earlier tables or files before this throw are not undone
                    // by this method.
                    if (!tabeleBazy.Contains(dane.TableName))
                        throw new InvalidOperationException("Tabeli " + dane.TableName + " z pliku " + Path.GetFileName(plik) + " nie ma w bazie.");
                    // Definitions are keyed by column name, ignoring case, so file column names
                    // may differ in case from the database.
                    Dictionary<string, DefPolTabeli> kolumny = analiza.DajDefPolTabeli(dane.TableName).Cast<DefPolTabeli>()
                        .ToDictionary(d => d.nazwa, StringComparer.OrdinalIgnoreCase);
                    List<string> pk = analiza.DajPKTabeli(dane.TableName).Cast<string>().ToList();
                    // Only tables that have an OkresO column are expanded over all periods; other
                    // tables load as in DopiszDane.
                    bool okresowa = wszystkieOkresy && kolumny.ContainsKey("OkresO");
                    if (okresowa && okresy == null)
                        okresy = baza.PolDajDT_DA("select OkresO from XOkresy").Rows.Cast<DataRow>().Select(r => r[0]).ToList();
                    foreach (DataRow wiersz in dane.Rows)
                    {
                        if (okresowa)
                        {
                            // Each row is tried once per period. With 3 periods and 2 rows, up to
                            // 6 inserts are attempted; only the missing ones are counted.
                            foreach (object okres in okresy)
                                dopisane += Dopisz(baza, analiza, dane.TableName, kolumny, pk, wiersz, okres);
                        }
                        else
                        {
                            dopisane += Dopisz(baza, analiza, dane.TableName, kolumny, pk, wiersz, null);
                        }
                    }
                }
            }
            return dopisane;
        }

        /// <summary>
        /// Returns 1 when the row was inserted and 0 when it was skipped because its key exists or
        /// it has no usable columns.
        /// </summary>
        private static int Dopisz(DostepBd baza, AnalizaBazySql analiza, string tabela, Dictionary<string, DefPolTabeli> kolumny,
            List<string> pk, DataRow wiersz, object okres)
        {
            List<KeyValuePair<DefPolTabeli, object>> wartosci = new List<KeyValuePair<DefPolTabeli, object>>();
            foreach (DataColumn c in wiersz.Table.Columns)
            {
                DefPolTabeli d;
                // File columns the table lacks are ignored. Identity columns are left out so the
                // database numbers them itself.
                if (!kolumny.TryGetValue(c.ColumnName, out d) || d.isIdentity == 1)
                    continue;
                // A non-null okres replaces the file's OkresO value. Every other value is
                // converted to the column's type by Wartosc.
                object v = okres != null && string.Equals(d.nazwa, "OkresO", StringComparison.OrdinalIgnoreCase) ? okres : Wartosc(wiersz[c], d);
                wartosci.Add(new KeyValuePair<DefPolTabeli, object>(d, v));
            }
            if (wartosci.Count == 0)
                return 0;

            List<object> parametry = new List<object>();
            // A table with no primary key gets no existence check, so each call inserts the row
            // again.
            if (pk.Count > 0)
            {
                List<string> warunek = new List<string>();
                foreach (string k in pk)
                {
                    KeyValuePair<DefPolTabeli, object> w = wartosci.FirstOrDefault(x => string.Equals(x.Key.nazwa, k, StringComparison.OrdinalIgnoreCase));
                    // FirstOrDefault on a KeyValuePair returns a default pair whose Key is null
                    // when the key column is missing.
                    if (w.Key == null)
                        throw new InvalidOperationException("Wiersz danych instalacyjnych tabeli " + tabela + " nie ma kolumny klucza " + k + ".");
                    // The list holds one triple (value, DbType, size) per parameter, so Count/3 is
                    // the next index. The first key column gets @0, the second @1.
                    warunek.Add(AnalizaBazySql.Id(k) + "=@" + (parametry.Count / 3));
                    Dodaj(parametry, analiza, w.Key, w.Value);
                }
                int jest = baza.PolDajInt("select count(*) from " + AnalizaBazySql.Id(tabela) + " where " + string.Join(" and ", warunek), parametry.ToArray());
                if (jest > 0)
                    return 0;
            }
            // Cleared so the insert's parameters are numbered from @0 again.
            parametry.Clear();
            List<string> miejsca = new List<string>();
            foreach (KeyValuePair<DefPolTabeli, object> w in wartosci)
            {
                miejsca.Add("@" + (parametry.Count / 3));
                Dodaj(parametry, analiza, w.Key, w.Value);
            }
            baza.PolBezW("insert into " + AnalizaBazySql.Id(tabela) + " (" + string.Join(", ", wartosci.Select(w => AnalizaBazySql.Id(w.Key.nazwa)))
                + ") values (" + string.Join(", ", miejsca) + ")", parametry.ToArray());
            return 1;
        }

        private static void Dodaj(List<object> parametry, AnalizaBazySql analiza, DefPolTabeli d, object v)
        {
            parametry.Add(v);
            parametry.Add(AnalizaBazySql.TypParametru(d.typ));
            // Strings get their own length, at least 1: "" gives 1 and "abc" gives 3. Other values
            // get the column size, also at least 1.
            parametry.Add(v is string ? Math.Max(1, ((string)v).Length) : Math.Max(1, d.rozmiar));
        }

        /// <summary>Wartość z pliku w typie kolumny (teksty z pliku bez schematu są zamieniane).</summary>
        private static object Wartosc(object v, DefPolTabeli d)
        {
            // Empty file values become DBNull, which is stored as NULL.
            if (v == null || v is DBNull)
                return DBNull.Value;
            string s = v as string;
            // Values the XML schema already typed are passed through unchanged. Only untyped text
            // is converted below.
            if (s == null)
                return v;
            DbType typ = AnalizaBazySql.TypParametru(d.typ);
            switch (typ)
            {
                // "1", "T" and "true" in any case give true; any other text, such as "0" or "N",
                // gives false.
                case DbType.Boolean: return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "T";
                // The invariant culture means "1.5" parses with a dot whatever the system locale.
                // Text that does not parse throws and stops the load.
                case DbType.Byte: return byte.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Int16: return short.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Int32: return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Int64: return long.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Decimal: return decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Double: return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Single: return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                case DbType.Date:
                case DbType.DateTime: return DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                default: return s;
            }
        }
    }
}
