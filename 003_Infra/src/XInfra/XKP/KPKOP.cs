// Klasa dziedzinowa tabeli KPKOP (dane kadrowe osoby z kartoteki osobowej). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP
{
    /// <summary>Dane kadrowe osoby z kartoteki osobowej (tabela KPKOP); klucz: SySlow, NrEwid.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPKOP
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every static query below reads this shared field, so it has to be set before the first
        /// query. One connection serves all KPKOP objects.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Stores the operator's permissions in a static field shared by the whole class.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKOP w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, NrEwid, StatusUm, ImieOjca, ImieMatki, NazRodMatki, NazRodowe, MiejsceUrodz, Plec, KodWykszt, TytulNauk, EmRen, DataEmRen, DataAtual, OperAkual, OperKadr, OperPlac, StanCyw, Narodowosc, ObywKraj, KodZawoduWyucz, KodZawoduWykon, Oper, DataCzas";

        /// <summary>
        /// The fields follow the order of Kolumny. Dopisz, Wartosci and DoWiersza depend on that
        /// order. These defaults stay in place wherever DataRow2KPKOP finds a column missing or
        /// NULL.
        /// </summary>
        public string sySlow = "";
        public int nrEwid = 0;
        /// <summary>
        /// Single-character codes are kept as char. P turns them into one-character strings before
        /// they reach the database.
        /// </summary>
        public char statusUm = ' ';
        public string imieOjca = "";
        public string imieMatki = "";
        public string nazRodMatki = "";
        public string nazRodowe = "";
        public string miejsceUrodz = "";
        public char plec = ' ';
        public string kodWykszt = "";
        public string tytulNauk = "";
        public char emRen = ' ';
        public DateTime dataEmRen = XKPConst.DataMinimalna;
        /// <summary>
        /// The only nullable field. A null here goes to P with size 8 and becomes DBNull in
        /// DoWiersza.
        /// </summary>
        public DateTime? dataAtual = null;
        public string operAkual = "";
        public string operKadr = "";
        public string operPlac = "";
        public string stanCyw = "";
        public string narodowosc = "";
        public string obywKraj = "";
        public string kodZawoduWyucz = "";
        public string kodZawoduWykon = "";
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOP() { }

        public KPKOP(string sySlow, int nrEwid) { this.sySlow = sySlow; this.nrEwid = nrEwid; }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Gives the first character of the value's text, or a space when the text is empty. For
        /// example "K" gives 'K' and "" gives ' '.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, int nrEwid)
        {
            // True when at least one row has this key. Both values are sent as parameters; sySlow
            // is sized by its length (at least 1) and nrEwid with size 8.
            return baza.PolDajInt("select count(*) from KPKOP where SySlow=@0 AND NrEwid=@1", Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPKOP DajObiekt(string sySlow, int nrEwid)
        {
            // Loads every column in Kolumny order for the key.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKOP where SySlow=@0 AND NrEwid=@1", Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32)));
            // Only the first row is read. No row gives null instead of an object with defaults.
            return dt.Rows.Count == 0 ? null : DataRow2KPKOP(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKOP).</summary>
        public static KPKOP DataRow2KPKOP(DataRow dr)
        {
            // Starts from the field defaults. Because each column is copied only when present and
            // not NULL, tables holding just some of the KPKOP columns can be converted too.
            KPKOP o = new KPKOP();
            DataColumnCollection c = dr.Table.Columns;
            // Text columns are trimmed, so padding from fixed-width columns does not reach the
            // fields.
            if (c.Contains("SySlow") && !dr.IsNull("SySlow")) o.sySlow = Convert.ToString(dr["SySlow"]).Trim();
            if (c.Contains("NrEwid") && !dr.IsNull("NrEwid")) o.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            // Character codes go through Znak; an empty string gives a space.
            if (c.Contains("StatusUm") && !dr.IsNull("StatusUm")) o.statusUm = Znak(dr["StatusUm"]);
            if (c.Contains("ImieOjca") && !dr.IsNull("ImieOjca")) o.imieOjca = Convert.ToString(dr["ImieOjca"]).Trim();
            if (c.Contains("ImieMatki") && !dr.IsNull("ImieMatki")) o.imieMatki = Convert.ToString(dr["ImieMatki"]).Trim();
            if (c.Contains("NazRodMatki") && !dr.IsNull("NazRodMatki")) o.nazRodMatki = Convert.ToString(dr["NazRodMatki"]).Trim();
            if (c.Contains("NazRodowe") && !dr.IsNull("NazRodowe")) o.nazRodowe = Convert.ToString(dr["NazRodowe"]).Trim();
            if (c.Contains("MiejsceUrodz") && !dr.IsNull("MiejsceUrodz")) o.miejsceUrodz = Convert.ToString(dr["MiejsceUrodz"]).Trim();
            if (c.Contains("Plec") && !dr.IsNull("Plec")) o.plec = Znak(dr["Plec"]);
            if (c.Contains("KodWykszt") && !dr.IsNull("KodWykszt")) o.kodWykszt = Convert.ToString(dr["KodWykszt"]).Trim();
            if (c.Contains("TytulNauk") && !dr.IsNull("TytulNauk")) o.tytulNauk = Convert.ToString(dr["TytulNauk"]).Trim();
            if (c.Contains("EmRen") && !dr.IsNull("EmRen")) o.emRen = Znak(dr["EmRen"]);
            // Date columns are converted with Convert.ToDateTime. A NULL keeps
            // XKPConst.DataMinimalna for dataEmRen, null for dataAtual and 1900-01-01 for
            // dataCzas.
            if (c.Contains("DataEmRen") && !dr.IsNull("DataEmRen")) o.dataEmRen = Convert.ToDateTime(dr["DataEmRen"]);
            if (c.Contains("DataAtual") && !dr.IsNull("DataAtual")) o.dataAtual = Convert.ToDateTime(dr["DataAtual"]);
            if (c.Contains("OperAkual") && !dr.IsNull("OperAkual")) o.operAkual = Convert.ToString(dr["OperAkual"]).Trim();
            if (c.Contains("OperKadr") && !dr.IsNull("OperKadr")) o.operKadr = Convert.ToString(dr["OperKadr"]).Trim();
            if (c.Contains("OperPlac") && !dr.IsNull("OperPlac")) o.operPlac = Convert.ToString(dr["OperPlac"]).Trim();
            if (c.Contains("StanCyw") && !dr.IsNull("StanCyw")) o.stanCyw = Convert.ToString(dr["StanCyw"]).Trim();
            if (c.Contains("Narodowosc") && !dr.IsNull("Narodowosc")) o.narodowosc = Convert.ToString(dr["Narodowosc"]).Trim();
            if (c.Contains("ObywKraj") && !dr.IsNull("ObywKraj")) o.obywKraj = Convert.ToString(dr["ObywKraj"]).Trim();
            if (c.Contains("KodZawoduWyucz") && !dr.IsNull("KodZawoduWyucz")) o.kodZawoduWyucz = Convert.ToString(dr["KodZawoduWyucz"]).Trim();
            if (c.Contains("KodZawoduWykon") && !dr.IsNull("KodZawoduWykon")) o.kodZawoduWykon = Convert.ToString(dr["KodZawoduWykon"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOP.</summary>
        public static bool CzyIstniejeKodNarodowosci(string kod)
        {
            // Counts rows that use the code as nationality. Any count above zero means the code is
            // in use.
            return baza.PolDajInt("select count(*) from KPKOP where Narodowosc=@0", P(kod, DbType.AnsiString)) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOP.</summary>
        public static bool CzyIstniejeKodZawodu(string kod)
        {
            // One parameter @0 is checked against both occupation columns, so a code counts as
            // used when it is either the learned or the performed occupation.
            return baza.PolDajInt("select count(*) from KPKOP where KodZawoduWyucz=@0 OR KodZawoduWykon=@0", P(kod, DbType.AnsiString)) > 0;
        }

        /// <summary>Czy kod słownika różnych (KPSlRozne) jest użyty w tabeli KPKOP.</summary>
        public static bool CzyIstniejeKodWykszt(string kod)
        {
            // Counts rows that use the code as the education code.
            return baza.PolDajInt("select count(*) from KPKOP where KodWykszt=@0", P(kod, DbType.AnsiString)) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Placeholders @0..@23 are matched by position to the parameter triples. The triples
            // therefore have to follow the Kolumny order, from sySlow (@0) to dataCzas (@23).
            baza.PolBezW("insert into KPKOP (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23)",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(statusUm, DbType.AnsiStringFixedLength), P(imieOjca, DbType.AnsiString), P(imieMatki, DbType.AnsiString), P(nazRodMatki, DbType.AnsiString), P(nazRodowe, DbType.AnsiString), P(miejsceUrodz, DbType.AnsiString), P(plec, DbType.AnsiStringFixedLength), P(kodWykszt, DbType.AnsiString), P(tytulNauk, DbType.AnsiString), P(emRen, DbType.AnsiStringFixedLength), P(dataEmRen, DbType.DateTime), P(dataAtual, DbType.DateTime), P(operAkual, DbType.AnsiString), P(operKadr, DbType.AnsiString), P(operPlac, DbType.AnsiString), P(stanCyw, DbType.AnsiString), P(narodowosc, DbType.AnsiString), P(obywKraj, DbType.AnsiString), P(kodZawoduWyucz, DbType.AnsiString), P(kodZawoduWykon, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // The result is always true.
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS) i przydział kartotek operatorom (OPERWOS)

        /// <summary>Dopisuje do tabeli wiersz z danymi obiektu (kolumny KPKOP; brakujące są dodawane).</summary>
        public static DataRow DoWiersza(KPKOP k, DataTable t)
        {
            // Removes the spaces and splits on commas, giving the 24 column names in the order
            // Wartosci uses.
            string[] nazwy = Kolumny.Replace(" ", "").Split(',');
            foreach (string n in nazwy)
                if (!t.Columns.Contains(n)) t.Columns.Add(n, typeof(object));
            // The result is flat triples of (value, DbType, size), so the value of column i sits
            // at index 3*i.
            object[] p = k.Wartosci();
            DataRow r = t.NewRow();
            // For example i=2 (StatusUm) reads p[6], the statusUm char already turned into a
            // string by P. A null value, such as dataAtual, is stored as DBNull.
            for (int i = 0; i < nazwy.Length; i++) r[nazwy[i]] = p[3 * i] ?? DBNull.Value;
            // The row is added to the table and returned, so the caller can keep working with it.
            t.Rows.Add(r);
            return r;
        }

        /// <summary>Wartości kolumn w kolejności Kolumny (trójki parametrów).</summary>
        private object[] Wartosci()
        {
            // The same argument list as in Dopisz, in Kolumny order. DoWiersza and Modyfikuj rely
            // on these positions: index 3*i holds the value, and placeholder @i refers to triple
            // i.
            return Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(statusUm, DbType.AnsiStringFixedLength), P(imieOjca, DbType.AnsiString), P(imieMatki, DbType.AnsiString), P(nazRodMatki, DbType.AnsiString), P(nazRodowe, DbType.AnsiString), P(miejsceUrodz, DbType.AnsiString), P(plec, DbType.AnsiStringFixedLength), P(kodWykszt, DbType.AnsiString), P(tytulNauk, DbType.AnsiString), P(emRen, DbType.AnsiStringFixedLength), P(dataEmRen, DbType.DateTime), P(dataAtual, DbType.DateTime), P(operAkual, DbType.AnsiString), P(operKadr, DbType.AnsiString), P(operPlac, DbType.AnsiString), P(stanCyw, DbType.AnsiString), P(narodowosc, DbType.AnsiString), P(obywKraj, DbType.AnsiString), P(kodZawoduWyucz, DbType.AnsiString), P(kodZawoduWykon, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Uses the same 24 names as DoWiersza, so each position lines up with a triple in
            // Wartosci.
            string[] nazwy = Kolumny.Replace(" ", "").Split(',');
            List<string> przypisania = new List<string>();
            // Starts at 2 so the key columns SySlow (@0) and NrEwid (@1) are not in the SET list.
            // This builds "StatusUm=@2" up to "DataCzas=@23".
            for (int i = 2; i < nazwy.Length; i++) przypisania.Add(nazwy[i] + "=@" + i);
            // Sends all 24 triples. The first two fill the WHERE key, and the rest fill the SET
            // list by position.
            baza.PolBezW("update KPKOP set " + string.Join(", ", przypisania.ToArray()) + " where SySlow=@0 AND NrEwid=@1", Wartosci());
            return true;
        }

        /// <summary>Dane kadrowe osób rejestru (z operatorami kadr i płac) do tabeli KPKOP zbioru.</summary>
        public static DataSet DajObszarSySlow(DataSet ds, string sySlow)
        {
            // Loads all KPKOP rows of the register sySlow into table "KPKOP" of the given set and
            // returns that same set.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKOP where SySlow=@0", "KPKOP", ds, P(sySlow, DbType.AnsiString));
            return ds;
        }

        /// <summary>Przydziela kartoteki osób (numery ewidencyjne) operatorowi kadr.</summary>
        public static void PrzydzielOperatoraKadr(List<int> nrEwid, string login) { UstawOperatora("OperKadr", nrEwid, login); }

        /// <summary>Odbiera operatorowi kadr kartoteki osób.</summary>
        public static void OdbierzOperatoraKadr(List<int> nrEwid) { UstawOperatora("OperKadr", nrEwid, null); }

        /// <summary>Przydziela kartoteki osób (numery ewidencyjne) referentowi płac.</summary>
        public static void PrzydzielOperatoraPlac(List<int> nrEwid, string login) { UstawOperatora("OperPlac", nrEwid, login); }

        /// <summary>Odbiera referentowi płac kartoteki osób.</summary>
        public static void OdbierzOperatoraPlac(List<int> nrEwid) { UstawOperatora("OperPlac", nrEwid, null); }

        /// <summary>Wpisuje login (null - pusty) w kolumnę operatora kartotek osób rejestru osób KP.</summary>
        private static void UstawOperatora(string kolumna, List<int> nrEwid, string login)
        {
            // Runs one UPDATE per number; an empty list runs none. The register is always
            // XKPConst.SymbolXNagObEw, and a null login is written as an empty string. The column
            // name is put into the SQL text instead of being sent as a parameter; the four public
            // wrappers pass only OperKadr or OperPlac.
            foreach (int nr in nrEwid)
                baza.PolBezW("update KPKOP set " + kolumna + "=@0 where SySlow=@1 AND NrEwid=@2",
                    Razem(P(login ?? "", DbType.AnsiString), P(Infra.XInfra.XKP.XKPConst.SymbolXNagObEw, DbType.AnsiString), P(nr, DbType.Int32)));
        }

        #endregion
    }
}
