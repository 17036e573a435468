// Klasy dziedzinowe definicji raportów (brakowały w części; woła je CntrlRaportyPlacowe i wydruk
// RptRaportyPlacoweWydruk): tytuły raportów (KPRaportyTytuly), ich kolumny (KPRaportyKolumny) i rodzaje
// kolumn dozwolone dla symbolu raportu (KPRaportyDefKolumny). Tabele w 000_Infra/sql/066_kp_place_inne.sql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Formy;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Trójki parametrów (wartość, DbType, rozmiar) zapytań klas raportów.</summary>
    internal static class PolaRaportow
    {
        /// <summary>
        /// Converts a char to a one-letter string first so it gets the string size rule; strings
        /// get their length with at least 1, every other value gets 8. For example "AB" gives
        /// {"AB", AnsiString, 2}, "" gives size 1, and 5 or a null string gives size 8.
        /// </summary>
        public static object[] P(object w, DbType t)
        {
            if (w is char) w = w.ToString();
            return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }

        public static object[] Razem(params object[][] czesci)
        {
            return czesci.SelectMany(c => c).ToArray();
        }
    }

    /// <summary>Definicja (tytuł) raportu; klucz: SyRaportu, NrRaportu.</summary>
    [InitDb]
    public class KPRaportyTytuly
    {
        /// <summary>
        /// One shared connection for every instance and static method of the class; SetBaza has to
        /// run before the first query, or each call fails with a NullReferenceException.
        /// </summary>
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        private const string Kolumny = "SyRaportu, NrRaportu, TytulRaportu, Blokada, Prywatny, Oper, DataCzas";

        public string syRaportu;
        public int nrRaportu;
        public string tytulRaportu;
        /// <summary>
        /// Nullable only on the read side: a NULL column stays null here, but Wartosci writes null
        /// as false.
        /// </summary>
        public bool? blokada;
        public bool prywatny;
        public string oper;
        public DateTime? dataCzas;

        public KPRaportyTytuly() { }

        /// <summary>
        /// Unlike a row read from the database, an object built here always has blokada and
        /// dataCzas set.
        /// </summary>
        public KPRaportyTytuly(string syRaportu, int nrRaportu, string tytulRaportu, bool blokada, bool prywatny, string oper, DateTime dataCzas)
        {
            this.syRaportu = syRaportu;
            this.nrRaportu = nrRaportu;
            this.tytulRaportu = tytulRaportu;
            this.blokada = blokada;
            this.prywatny = prywatny;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// SyRaportu and NrRaportu are expected to be filled; a NULL in TytulRaportu, Oper or
        /// DataCzas becomes null, and a NULL in Prywatny becomes false.
        /// </summary>
        public static KPRaportyTytuly DataRow2KPRaportyTytuly(DataRow dr)
        {
            return new KPRaportyTytuly
            {
                syRaportu = Convert.ToString(dr["SyRaportu"]), nrRaportu = Convert.ToInt32(dr["NrRaportu"]),
                tytulRaportu = dr.IsNull("TytulRaportu") ? null : Convert.ToString(dr["TytulRaportu"]),
                blokada = dr.IsNull("Blokada") ? (bool?)null : Convert.ToBoolean(dr["Blokada"]),
                prywatny = !dr.IsNull("Prywatny") && Convert.ToBoolean(dr["Prywatny"]),
                oper = dr.IsNull("Oper") ? null : Convert.ToString(dr["Oper"]),
                dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]),
            };
        }

        /// <summary>Następny wolny numer raportu symbolu (1 dla pierwszego).</summary>
        public static int DajNastepnyNrRaportu(string syRaportu)
        {
            // With no report for the symbol, max gives NULL and coalesce turns it into 0, so the
            // result is 1; with numbers 1, 2 and 5 it is 6, because gaps are not reused.
            return baza.PolDajInt("select coalesce(max(NrRaportu), 0) + 1 from KPRaportyTytuly where SyRaportu=@0", PolaRaportow.P(syRaportu, DbType.AnsiString));
        }

        /// <summary>Raport o kluczu; brak - null.</summary>
        public static KPRaportyTytuly DajObiekt(string syRaportu, int nrRaportu)
        {
            DataTable t = baza.PolDajDT_DA("select " + Kolumny + " from KPRaportyTytuly where SyRaportu=@0 AND NrRaportu=@1",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32)));
            // The key is unique, so only the first row is read.
            return t.Rows.Count > 0 ? DataRow2KPRaportyTytuly(t.Rows[0]) : null;
        }

        /// <summary>Tytuł raportu o kluczu; brak raportu - pusty.</summary>
        public static string DajTytulRaportu(string syRaportu, int nrRaportu)
        {
            KPRaportyTytuly t = DajObiekt(syRaportu, nrRaportu);
            // Both a missing report and a NULL title give "", so callers never receive null.
            return t == null ? "" : t.tytulRaportu ?? "";
        }

        /// <summary>Raporty symbolu wg numerów do tabeli KPRaportyTytuly zbioru.</summary>
        public static DataSet DajWszystkoDlaSyRaportu(string syRaportu, DataSet ds)
        {
            // The rows go into the table named KPRaportyTytuly of the given set, and that same set
            // is returned, sorted by number.
            baza.PolDajDS_DA("select " + Kolumny + " from KPRaportyTytuly where SyRaportu=@0 order by NrRaportu", "KPRaportyTytuly", ds, PolaRaportow.P(syRaportu, DbType.AnsiString));
            return ds;
        }

        /// <summary>
        /// Seven triples in the order of Kolumny, shared by Dopisz and Modyfikuj; a null blokada is
        /// sent as false, and a null title or date is sent with size 8.
        /// </summary>
        private object[] Wartosci()
        {
            return PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32), PolaRaportow.P(tytulRaportu, DbType.String),
                PolaRaportow.P(blokada ?? false, DbType.Boolean), PolaRaportow.P(prywatny, DbType.Boolean), PolaRaportow.P(oper, DbType.AnsiString), PolaRaportow.P(dataCzas, DbType.DateTime));
        }

        public bool Dopisz()
        {
            // The key comes from the fields, so nrRaportu has to be set before the call, for
            // example from DajNastepnyNrRaportu.
            baza.PolBezW("insert into KPRaportyTytuly (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6)", Wartosci());
            // Returns true whenever PolBezW returns; the number of affected rows is not checked.
            return true;
        }

        public bool Modyfikuj()
        {
            // Gets all seven parameters but uses @0 and @1 only in the WHERE clause, so the key
            // cannot change here; when no row matches, nothing is updated and the result is still
            // true.
            baza.PolBezW("update KPRaportyTytuly set TytulRaportu=@2, Blokada=@3, Prywatny=@4, Oper=@5, DataCzas=@6 where SyRaportu=@0 AND NrRaportu=@1", Wartosci());
            return true;
        }

        public void Usun()
        {
            // Removes only the title row; the columns of the report are deleted through
            // KPRaportyKolumny.UsunWszystkoDlaRaportu.
            baza.PolBezW("delete from KPRaportyTytuly where SyRaportu=@0 AND NrRaportu=@1",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32)));
        }
    }

    /// <summary>Kolumna raportu; klucz: SyRaportu, NrRaportu, LpKolumny.</summary>
    [InitDb]
    public class KPRaportyKolumny
    {
        /// <summary>
        /// Same pattern as in KPRaportyTytuly: SetBaza has to be called before any query.
        /// </summary>
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        private const string Kolumny = "SyRaportu, NrRaportu, LpKolumny, SyKolumny, OpisKolumny, OpisNaglowek";

        public string syRaportu;
        public int nrRaportu;
        public short lpKolumny;
        public string syKolumny;
        public string opisKolumny;
        public string opisNaglowek;

        /// <summary>Obiekt z wiersza o kolumnach LpKolumny, SyKolumny, OpisKolumny, OpisNaglowek (symbol i numer - gdy są).</summary>
        public static KPRaportyKolumny DataRow2KPRaportyKolumny(DataRow dr)
        {
            // Gives null both when the row's table has no column of that name and when the value
            // is NULL. A row from a table without NrRaportu gets nrRaportu 0, while LpKolumny is
            // always required.
            Func<string, string> t = k => !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? null : Convert.ToString(dr[k]);
            return new KPRaportyKolumny
            {
                syRaportu = t("SyRaportu"), nrRaportu = t("NrRaportu") == null ? 0 : Convert.ToInt32(dr["NrRaportu"]),
                lpKolumny = Convert.ToInt16(dr["LpKolumny"]), syKolumny = t("SyKolumny"), opisKolumny = t("OpisKolumny"), opisNaglowek = t("OpisNaglowek"),
            };
        }

        /// <summary>Kolumna raportu o kluczu; brak - null.</summary>
        public static KPRaportyKolumny DajObiekt(string syRaportu, int nrRaportu, short lpKolumny)
        {
            DataTable t = baza.PolDajDT_DA("select " + Kolumny + " from KPRaportyKolumny where SyRaportu=@0 AND NrRaportu=@1 AND LpKolumny=@2",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32), PolaRaportow.P(lpKolumny, DbType.Int16)));
            // The three-part key is unique, so only the first row is read.
            return t.Rows.Count == 0 ? null : DataRow2KPRaportyKolumny(t.Rows[0]);
        }

        /// <summary>Kolumny raportu wg numerów kolumn do tabeli tab (kolumny tabeli o nazwach jak w KPRaportyKolumny).</summary>
        public static DataTable DajKolumnyDlaWydrukuPlacowego(string syRaportu, int nrRaportu, DataTable tab)
        {
            // Rows are sorted by LpKolumny, so the tab receives columns in print order.
            DataTable t = baza.PolDajDT_DA("select " + Kolumny + " from KPRaportyKolumny where SyRaportu=@0 AND NrRaportu=@1 order by LpKolumny",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32)));
            // Only same-named columns are copied, and the other columns of tab keep their
            // defaults. Rows already in tab stay there, so a caller that wants only this report
            // has to clear tab first, as WczytajWybrany does.
            foreach (DataRow w in t.Rows)
            {
                DataRow n = tab.NewRow();
                foreach (DataColumn k in tab.Columns)
                    if (t.Columns.Contains(k.ColumnName))
                        n[k] = w[k.ColumnName];
                tab.Rows.Add(n);
            }
            // Marks every pending change in tab as accepted, so the copied rows count as unchanged
            // and not as newly added.
            tab.AcceptChanges();
            return tab;
        }

        public bool Dopisz()
        {
            // Parameters follow the order of Kolumny; the text columns use DbType.String, while
            // the symbols use AnsiString.
            baza.PolBezW("insert into KPRaportyKolumny (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5)",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32), PolaRaportow.P(lpKolumny, DbType.Int16),
                PolaRaportow.P(syKolumny, DbType.AnsiString), PolaRaportow.P(opisKolumny, DbType.String), PolaRaportow.P(opisNaglowek, DbType.String)));
            return true;
        }

        public static void UsunWszystkoDlaRaportu(string syRaportu, int nrRaportu)
        {
            // Removes every column row of the report; when there are none, nothing is deleted.
            baza.PolBezW("delete from KPRaportyKolumny where SyRaportu=@0 AND NrRaportu=@1",
                PolaRaportow.Razem(PolaRaportow.P(syRaportu, DbType.AnsiString), PolaRaportow.P(nrRaportu, DbType.Int32)));
        }
    }

    /// <summary>Rodzaj kolumny dozwolony dla symbolu raportu.</summary>
    [InitDb]
    public class KPRaportyDefKolumny
    {
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Rodzaje kolumn symbolu raportu: kod - SyKolumny, opis - OpisKolumny.</summary>
        public static KodOpis[] DajSyKolumnyOpisKolumnyDlaSyRaportu(string syRaportu)
        {
            // Sorted by code, so the list order does not depend on the order in which rows were
            // stored.
            DataTable t = baza.PolDajDT_DA("select SyKolumny, OpisKolumny from KPRaportyDefKolumny where SyRaportu=@0 order by SyKolumny", PolaRaportow.P(syRaportu, DbType.AnsiString));
            // A NULL description becomes "", so every KodOpis has a non-null description.
            return t.Rows.Cast<DataRow>().Select(r => new KodOpis(Convert.ToString(r[0]), r.IsNull(1) ? "" : Convert.ToString(r[1]))).ToArray();
        }
    }
}
