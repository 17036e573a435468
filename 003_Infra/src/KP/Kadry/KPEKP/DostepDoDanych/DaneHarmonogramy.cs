// Dostęp do danych harmonogramów (KPHarmCzP), ewidencji czasu pracy (KPCzPEwid), odbioru wolnego
// (KPCzPOdbiorWolnego), bilansów czasu pracy (KPCzPBilans), kalendarzy (KPKalenDaty, KPKalenNorOkres,
// XSwieta) i słowników składników (XSlSkPl). Brakował w częściach; metody z wywołań w CntrlHarmonogramy
// i CntrlAbsencje, zapytania w układzie klas dziedzinowych KP (parametry @0, @1, ...), wiersze przez
// DataRow2... tych klas. Godziny w bazie: postać godziny.minuty (WymiarCzasuHMS.InfraSqlHM).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Kadry.KPEKP.DostepDoDanych
{
    /// <summary>
    /// Dane harmonogramów i ewidencji czasu pracy.
    /// </summary>
    public class DaneHarmonogramy : IDaneHarmonogramy
    {
        /// <summary>
        /// Database access object supplied by the caller. Every statement and transaction call of
        /// the class runs through it.
        /// </summary>
        private DostepBd baza = null;

        public DaneHarmonogramy(DostepBd baza)
        {
            this.baza = baza;
        }

        #region Parametry

        private static object[] P(params object[] p) { return p; }
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c.ToString(), DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        private static char Kod(TypUmowyEnum typ) { return typ.DajKod()[0]; }
        private static char Kod(TypUmowyOPraceEnum grupa) { return grupa.DajKod()[0]; }
        /// <summary>
        /// Null or empty gives a space; otherwise it gives the first character after trimming.
        /// </summary>
        private static char Pierwszy(string s) { return string.IsNullOrEmpty(s) ? ' ' : s.Trim()[0]; }
        private static object[] Umowa(UmowaIdentyfikator u) { return Razem(Liczba(u.NrEwid), Znak(Kod(u.TypUmowy)), Tekst(u.NrUmowy)); }
        private const string WarunekUmowy = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2";
        /// <summary>
        /// Open period bounds become the minimum or maximum date.
        /// </summary>
        private static DateTime Od(PrzedzialCzasu p) { return p.DataOd ?? XKPConst.DataMinimalna; }
        private static DateTime Do(PrzedzialCzasu p) { return p.DataDo ?? XKPConst.DataMaksymalna; }

        /// <summary>
        /// A table outside any DataSet is put into a new one so the fill can find it by name.
        /// Result columns are matched to the typed columns by name, so aliases must match them.
        /// </summary>
        private void Wypelnij(DataTable dt, string sql, params object[] parametry)
        {
            DataSet ds = dt.DataSet;
            if (ds == null) { ds = new DataSet(); ds.Tables.Add(dt); }
            baza.PolDajDS_DA(sql, dt.TableName, ds, parametry);
        }

        /// <summary>
        /// Runs the query and converts each row with the given converter; an empty result gives an
        /// empty array.
        /// </summary>
        private T[] Wiersze<T>(string sql, object[] parametry, Func<DataRow, T> naObiekt)
        {
            return baza.PolDajDT_DA(sql, parametry).Rows.Cast<DataRow>().Select(naObiekt).ToArray();
        }

        /// <summary>
        /// Adds the first column of each row as a time read from hours.minutes, skipping nulls; an
        /// empty table gives zero. Example: 1.45 and 0.30 give 2 h 15 min.
        /// </summary>
        private static WymiarCzasuHMS Suma(DataTable dt)
        {
            WymiarCzasuHMS w = WymiarCzasuHMS.Zero;
            foreach (DataRow r in dt.Rows) if (!r.IsNull(0)) w += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(r[0]));
            return w;
        }

        #endregion

        public bool OtworzTransakcje() { return baza.OtworzTransakcje(); }

        public void ZamknijTransakcje(bool zatwierdz) { baza.ZamknijTransakcje(zatwierdz); }

        #region Harmonogramy

        public void DajKPKalenDaty(DSHarmonogramy.KPKalenDatyDataTable dt, int nrKal, DateTime dzien, string typUmowy, string nrUmowy, int nrEwid)
        {
            // Returns the calendar day, the norm period containing it (columns empty when there is
            // none), and each non-cancelled absence of the contract covering the day. Two such
            // absences give two rows for the day; none gives one row with empty absence columns.
            // The person and contract are @3–@5, after the calendar and the date.
            Wypelnij(dt, "select k.NrKal, k.DataDD, k.OkresR, k.RodzajDnia, k.GodzNom, n.GRoz1Zm KPKalenNorOkresGRoz1Zm, n.IlGodzPrzerw KPKalenNorOkresIlGodzPrzerw,"
                + " a.NrAbsencji KPAbsencNrAbsencji, a.Godzinowa KPAbsencGodzinowa, a.GodzRozpocz KPAbsencGodzRozpocz, a.GodzZakoncz KPAbsencGodzZakoncz"
                + " from KPKalenDaty k left join KPKalenNorOkres n on n.NrKal=k.NrKal AND k.DataDD between n.OkresNOd AND n.OkresNDo"
                + " left join KPAbsenc a on a.NrEwid=@3 AND a.TypUmowy=@4 AND a.NrUmowy=@5 AND a.DataOd<=k.DataDD AND a.DataDo>=k.DataDD AND (a.Anulowanie is null OR a.Anulowanie=0)"
                + " where k.NrKal=@0 AND k.DataDD=@1",
                Razem(Liczba(nrKal), Data(dzien.Date), Liczba(0), Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy)));
        }

        public void DopiszHarmonogram(KPHarmCzP harmonogram) { harmonogram.Dopisz(); }

        public void ZmienWierszHarmonogramu(KPHarmCzP harmonogram) { harmonogram.Modyfikuj(); }

        private KPHarmCzP[] Harmonogramy(string warunek, object[] parametry)
        {
            // Schedule rows by condition, sorted by day.
            return Wiersze("select " + KPHarmCzP.Kolumny + " from KPHarmCzP where " + warunek + " order by DataDD", parametry, KPHarmCzP.DataRow2KPHarmCzP);
        }

        public KPHarmCzP DajWierszHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD)
        {
            // Null when the contract has no schedule row for the date; the time part of dataDD is
            // dropped.
            return Harmonogramy(WarunekUmowy + " AND DataDD=@3", Razem(Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy), Data(dataDD.Date))).FirstOrDefault();
        }

        public KPHarmCzP[] DajWierszeHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            return Harmonogramy(WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4", Razem(Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy), Data(dataOd.Date), Data(dataDo.Date)));
        }

        public KPHarmCzP DajHarmonogramDlaDnia(UmowaIdentyfikator umowaId, DateTime dzien)
        {
            return Harmonogramy(WarunekUmowy + " AND DataDD=@3", Razem(Umowa(umowaId), Data(dzien.Date))).FirstOrDefault();
        }

        public void DajDaneHarCzPOtworzZamknijMC(DSHarmonogramy.HarCzPOtwZamkMCDataTable dt, int? nrKal, int rok, int miesiac, string[] komorki, TypUmowyOPraceEnum grupaUmow)
        {
            // kon is the last day of the month, for example 29 Feb for February 2024.
            DateTime pocz = new DateTime(rok, miesiac, 1), kon = pocz.AddMonths(1).AddDays(-1);
            // One row per type '1' contract of the group active in the month: started by month end
            // and ending on or after the month start (DataZakoncz, else DataUmowyDo, else open).
            // Name and cell come from the history in force at month end. KPHarmCzPZamkniety is 1
            // only when every schedule day of the month is closed, 0 when any is open, and null
            // when the month has no schedule rows.
            string sql = "select u.NrEwid, u.TypUmowy, u.NrUmowy, x.Nazwisko, x.Imie1, h.Komorka,"
                + " (select min(case when z.Zamkniety=1 then 1 else 0 end) from KPHarmCzP z where z.NrEwid=u.NrEwid AND z.TypUmowy=u.TypUmowy AND z.NrUmowy=u.NrUmowy AND z.DataDD>=@0 AND z.DataDD<=@1) KPHarmCzPZamkniety"
                + " from KPKUPiC u left join XKOP x on x.SySlow='XKP' AND x.NrEwid=u.NrEwid"
                + " left join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=u.NrEwid AND h2.TypUmowy=u.TypUmowy AND h2.NrUmowy=u.NrUmowy AND h2.DataZmiany<=@1)"
                + " where u.TypUmowy='1' AND u.PodstDodat=@2 AND u.DataUmowyOd<=@1 AND coalesce(u.DataZakoncz, u.DataUmowyDo, '9999-12-31')>=@0";
            // @3 is always sent (0 when nrKal is null), which keeps the cell placeholders at @4
            // onward. Conditions on h in WHERE drop contracts without a history record whenever
            // either filter is used.
            if (nrKal.HasValue) sql += " AND h.Kalendarz=@3";
            List<object> p = new List<object>(Razem(Data(pocz), Data(kon), Znak(Kod(grupaUmow)), Liczba(nrKal ?? 0)));
            if (komorki != null && komorki.Length > 0)
            {
                // Adds one placeholder per cell, starting at @4: ["A", "B"] gives "in (@4, @5)",
                // and their triples are appended in the same order.
                sql += " AND h.Komorka in (" + string.Join(", ", komorki.Select((k, i) => "@" + (4 + i))) + ")";
                foreach (string k in komorki) p.AddRange(Tekst(k));
            }
            Wypelnij(dt, sql + " order by x.Nazwisko, x.Imie1, u.NrEwid", p.ToArray());
        }

        private void UstawZamkniecie(char typUmowy, int nrEwid, string nrUmowy, int rok, int miesiac, bool zamkniety)
        {
            // Sets the closed flag on every schedule day of the contract from the first to the
            // last day of the calendar month.
            DateTime pocz = new DateTime(rok, miesiac, 1);
            baza.PolBezW("update KPHarmCzP set Zamkniety=@5 where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(pocz), Data(pocz.AddMonths(1).AddDays(-1)), P(zamkniety, DbType.Boolean, 1)));
        }

        /// <summary>
        /// The type string is reduced to its first character before the update.
        /// </summary>
        public void OtworzHarmonogram(string typUmowy, int nrEwid, string nrUmowy, int rok, int miesiac) { UstawZamkniecie(Pierwszy(typUmowy), nrEwid, nrUmowy, rok, miesiac, false); }

        public void ZamknijHarmonogram(string typUmowy, int nrEwid, string nrUmowy, int rok, int miesiac) { UstawZamkniecie(Pierwszy(typUmowy), nrEwid, nrUmowy, rok, miesiac, true); }

        public void DajHarmonogramyUmowyZData(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // Fills the typed table with the month's schedule days, sorted by date.
            Wypelnij(dt, "select " + KPHarmCzP.Kolumny + " from KPHarmCzP where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 order by DataDD",
                Razem(Umowa(umowaId), Data(rokMiesiac.PoczatekMiesiaca), Data(rokMiesiac.KoniecMiesiaca)));
        }

        /// <summary>
        /// Walks the month day by day. For each day, it takes the calendar from the history record
        /// in force that day and counts the day when its nominal hours are above zero. Days with no
        /// history or no calendar entry add nothing.
        /// </summary>
        public void DajDaneNormyDlaUmowy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, out int dni, out decimal godziny)
        {
            dni = 0;
            WymiarCzasuHMS suma = WymiarCzasuHMS.Zero;
            for (DateTime d = rokMiesiac.PoczatekMiesiaca; d <= rokMiesiac.KoniecMiesiaca; d = d.AddDays(1))
            {
                // Replace turns WarunekUmowy into conditions on the h alias (h.NrEwid, h.TypUmowy,
                // h.NrUmowy); @3 is the day.
                DataTable dt = baza.PolDajDT_DA("select k.GodzNom from KPKHP h join KPKalenDaty k on k.NrKal=h.Kalendarz AND k.DataDD=@3 where h." + WarunekUmowy.Replace("AND ", "AND h.")
                    + " AND h.DataZmiany=(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=h.NrEwid AND h2.TypUmowy=h.TypUmowy AND h2.NrUmowy=h.NrUmowy AND h2.DataZmiany<=@3)",
                    Razem(Umowa(umowaId), Data(d)));
                if (dt.Rows.Count > 0 && !dt.Rows[0].IsNull(0) && Convert.ToDecimal(dt.Rows[0][0]) > 0)
                {
                    dni++;
                    // Hours are summed as time, not as decimals, so 7.30 and 8.30 give 16 h rather
                    // than 15.60.
                    suma += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(dt.Rows[0][0]));
                }
            }
            // Converts the summed time back to the hours.minutes decimal, so the example above
            // returns 16.00.
            godziny = suma.InfraSqlHM;
        }

        public bool CzyIstniejeHarmonogramDlaKal(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int? nrKal)
        {
            string sql = "select count(*) from KPHarmCzP where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4";
            // @5 is always sent; the NrKal condition uses it only when nrKal has a value.
            if (nrKal.HasValue) sql += " AND NrKal=@5";
            return baza.PolDajInt(sql, Razem(Umowa(umowaId), Data(rokMiesiac.PoczatekMiesiaca), Data(rokMiesiac.KoniecMiesiaca), Liczba(nrKal ?? 0))) > 0;
        }

        public bool CzyPracownikPracujeZKalendarzem(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int nrKal)
        {
            // True when any history record of the contract with this calendar takes effect on or
            // before the month's last day, including records replaced before the month begins.
            return baza.PolDajInt("select count(*) from KPKHP where " + WarunekUmowy + " AND Kalendarz=@3 AND DataZmiany<=@4",
                Razem(Umowa(umowaId), Liczba(nrKal), Data(rokMiesiac.KoniecMiesiaca))) > 0;
        }

        /// <summary>Zdejmuje absencję z harmonogramu i usuwa wpisy jej dni w ewidencji (KPEKP_CZEWID_Generuj, wołane po
        /// usunięciu absencji, tworzy je na nowo z harmonogramu).</summary>
        public void UsunAbsencjeZHarmonogramu(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji)
        {
            // Resets only the schedule days tied to this absence number for the person and
            // contract type, then deletes the evidence entries with that number. Neither statement
            // opens a transaction of its own; OtworzTransakcje and ZamknijTransakcje are there for
            // grouping them.
            baza.PolBezW("update KPHarmCzP set NrAbsencji=null, GodzAbs=0 where NrEwid=@0 AND TypUmowy=@1 AND NrAbsencji=@2",
                Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Liczba(nrAbsencji)));
            baza.PolBezW("delete from KPCzPEwid where NrEwid=@0 AND TypUmowy=@1 AND NrAbsencji=@2", Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Liczba(nrAbsencji)));
        }

        #endregion

        #region Kalendarze i słowniki

        public XSwieta DajSwietoDlaDaty(DateTime dzien) { return XSwieta.DajObiekt(dzien.Date); }

        public int DajLiczbeSwiatObnizajacychWymiar(DateTime dataOd, DateTime dataDo)
        {
            // Counts holidays in the inclusive range that have ObnizaWymCZP set to 1.
            return baza.PolDajInt("select count(*) from XSwieta where DataDD>=@0 AND DataDD<=@1 AND ObnizaWymCZP=1", Razem(Data(dataOd.Date), Data(dataDo.Date)));
        }

        public KPKalenNorOkres DajKPKalenNorOkresNaDzien(int nrKal, DateTime dzien) { return KPKalenNorOkres.DajObiekt(nrKal, dzien); }

        public PrzedzialCzasu DajPoczatekIKoniecOkresuR(int rok, int nrKal, int okresR)
        {
            // Searches from 1 Feb of the previous year to 30 Nov of the next (1 Jan minus 11
            // months, 31 Dec plus 11 months), so an OkresR period crossing the year boundary is
            // found whole. Returns its first and last calendar date, or a period with both ends
            // null when the calendar has no such days.
            DataTable dt = baza.PolDajDT_DA("select min(DataDD), max(DataDD) from KPKalenDaty where NrKal=@0 AND OkresR=@1 AND DataDD>=@2 AND DataDD<=@3",
                Razem(Liczba(nrKal), Liczba(okresR), Data(new DateTime(rok, 1, 1).AddMonths(-11)), Data(new DateTime(rok, 12, 31).AddMonths(11))));
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull(0))
                return new PrzedzialCzasu(null, null);
            return new PrzedzialCzasu(Convert.ToDateTime(dt.Rows[0][0]), Convert.ToDateTime(dt.Rows[0][1]));
        }

        public short DajOkresRDlaDaty(DateTime dzien, int nrKal)
        {
            // Returns 0 when the calendar has no entry for the day.
            return (short)baza.PolDajInt("select coalesce(max(OkresR), 0) from KPKalenDaty where NrKal=@0 AND DataDD=@1", Razem(Liczba(nrKal), Data(dzien.Date)));
        }

        public XSlSkPl DajSkladnikPlac(string kodSkl) { return XSlSkPl.DajObiekt(kodSkl); }

        public SymbolOpis DajSkladnikPlacSkrot(string kodSkl)
        {
            // The name is empty when the code is missing or its name is null.
            return new SymbolOpis(kodSkl, (baza.PolDajStr("select NazwaSkr from XSlSkPl where KodSkl=@0", Tekst(kodSkl)) ?? "").Trim());
        }

        public SymbolOpis[] DajSkladnikiPlac(TypSkladnikaPlacy typSkladnika)
        {
            string sql = "select KodSkl, NazwaSkr from XSlSkPl where SySlowSkPl=@0";
            // The mask is always sent as @1, but it is applied only when non-empty. An empty mask
            // lists the whole dictionary by code, and null names become "".
            if (typSkladnika.MaskaTypu != "") sql += " AND TypSkPl=@1";
            return Wiersze(sql + " order by KodSkl", Razem(Tekst(typSkladnika.SymbolSlSkPl), Tekst(typSkladnika.MaskaTypu)),
                r => new SymbolOpis(Convert.ToString(r[0]).Trim(), r.IsNull(1) ? "" : Convert.ToString(r[1]).Trim()));
        }

        private SymbolOpis Historia(UmowaIdentyfikator umowaId, DateTime dzien, string kolumna, string nazwa)
        {
            // Takes the latest history record of the contract on or before the day among changes
            // of type U or A, so later changes of other types are ignored. kolumna and nazwa are
            // written into the SQL text as column names.
            DataTable dt = baza.PolDajDT_DA("select " + kolumna + ", " + nazwa + " from KPKHP where " + WarunekUmowy + " AND DataZmiany<=@3 AND TypZmiany in ('U','A') order by DataZmiany desc",
                Razem(Umowa(umowaId), Data(dzien.Date)));
            // No record gives two empty strings.
            if (dt.Rows.Count == 0) return new SymbolOpis("", "");
            DataRow r = dt.Rows[0];
            // Null columns become empty strings; values are trimmed.
            return new SymbolOpis(r.IsNull(0) ? "" : Convert.ToString(r[0]).Trim(), r.IsNull(1) ? "" : Convert.ToString(r[1]).Trim());
        }

        public SymbolOpis DajKomorkePracownikaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien) { return Historia(umowaId, dzien, "Komorka", "NzKomorka"); }

        public SymbolOpis DajStanowikoPracyPracNaDzien(UmowaIdentyfikator umowaId, DateTime dzien) { return Historia(umowaId, dzien, "StanowPr", "NzStanowPr"); }

        /// <summary>
        /// Plany urlopów przecinające okres z nazwiskiem osoby i komórką umowy (wg historii pracy na początek planu);
        /// komórka pusta - wszystkie komórki.
        /// </summary>
        public DataTable DajPlanyUrlopowWOkresie(DateTime dataOd, DateTime dataDo, string komorka)
        {
            // Returns plans overlapping the range, with the person from XKOP (an inner join, so
            // plans without a person row are left out) and the cell from the history in force on
            // the plan's first day. @2 = '' turns the cell filter off; a null komorka is sent as
            // ''.
            return baza.PolDajDT_DA("select p.NrEwid, x.Nazwisko, x.Imie1, h.Komorka, p.KodAbsencji, p.OkresOd, p.OkresDo, p.NrAbsencji from KPPlanUrlopu p"
                + " join XKOP x on x.SySlow='XKP' AND x.NrEwid=p.NrEwid"
                + " left join KPKHP h on h.NrEwid=p.NrEwid AND h.TypUmowy=p.TypUmowy AND h.NrUmowy=p.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=p.NrEwid AND h2.TypUmowy=p.TypUmowy AND h2.NrUmowy=p.NrUmowy AND h2.DataZmiany<=p.OkresOd)"
                + " where p.OkresOd<=@1 AND p.OkresDo>=@0 AND (@2='' OR h.Komorka=@2) order by x.Nazwisko, x.Imie1, p.OkresOd",
                Razem(Data(dataOd.Date), Data(dataDo.Date), Tekst(komorka ?? "")));
        }

        public void ZmienWierszPlanUrlopu(KPPlanUrlopu plan) { plan.Modyfikuj(); }

        #endregion

        #region Ewidencja czasu pracy

        public KPCzPEwid DajWierszKPCzPEwid(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            // Null when no entry has this number.
            return Wiersze("select " + KPCzPEwid.Kolumny + " from KPCzPEwid where " + WarunekUmowy + " AND LpZapisu=@3", Razem(Umowa(umowaId), Liczba(lpZapisu)), KPCzPEwid.DataRow2KPCzPEwid).FirstOrDefault();
        }

        public void ZmienWierszEwidencjiCzasuPracy(KPCzPEwid w)
        {
            // Triples bind by position. The first four (person, type, contract, record number)
            // feed the WHERE key, and @4–@21 feed the SET list. DataCzas comes from the server's
            // GetDate. Nullable characters are sent as their string or null, and a null Oper is
            // stored as a single space.
            baza.PolBezW("update KPCzPEwid set TypZapisu=@4, RodzajGodzin=@5, DataDD=@6, NrKal=@7, RodzajDnia=@8, CzasPracy=@9, DataRozpPracy=@10, DataZakPracy=@11,"
                + " NrZmiany=@12, GodzRozpPracy=@13, GodzZakPracy=@14, KodSklGodzin=@15, LiczycDodZmianowy=@16, GodzNocne=@17, GodzSwiatNiedz=@18,"
                + " PrzelicznikCzasuWolnego=@19, NrAbsencji=@20, Oper=@21, DataCzas=GetDate() where " + WarunekUmowy + " AND LpZapisu=@3",
                w.nrEwid, DbType.Int32, 4, w.typUmowy?.ToString(), DbType.StringFixedLength, 1, w.nrUmowy, DbType.AnsiString, 20, w.lpZapisu, DbType.Int32, 4,
                w.typZapisu?.ToString(), DbType.StringFixedLength, 1, w.rodzajGodzin?.ToString(), DbType.StringFixedLength, 1, w.dataDD, DbType.DateTime, 8,
                w.nrKal, DbType.Int32, 4, w.rodzajDnia, DbType.AnsiString, 2, w.czasPracy, DbType.Decimal, 9, w.dataRozpPracy, DbType.DateTime, 8,
                w.dataZakPracy, DbType.DateTime, 8, w.nrZmiany?.ToString(), DbType.StringFixedLength, 1, w.godzRozpPracy, DbType.Decimal, 9,
                w.godzZakPracy, DbType.Decimal, 9, w.kodSklGodzin, DbType.AnsiString, 10, w.liczycDodZmianowy, DbType.Boolean, 1, w.godzNocne, DbType.Decimal, 9,
                w.godzSwiatNiedz, DbType.Decimal, 9, w.przelicznikCzasuWolnego, DbType.Decimal, 9, w.nrAbsencji, DbType.Int32, 4, w.oper ?? " ", DbType.AnsiString, 30);
        }

        public KPCzPEwid[] DajEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo)
        {
            // Entries of the contract between the dates inclusive, ordered by day and record
            // number.
            return Wiersze("select " + KPCzPEwid.Kolumny + " from KPCzPEwid where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 order by DataDD, LpZapisu",
                Razem(Umowa(umowaId), Data(dataOd.Date), Data(dataDo.Date)), KPCzPEwid.DataRow2KPCzPEwid);
        }

        /// <summary>Dopisuje wpis z kolejnym numerem zapisu umowy (nadanym tu, gdy wpis go nie ma).</summary>
        public void DopiszEwidencjeCzasuPracy(KPCzPEwid w)
        {
            // nrEwid and typUmowy must have values; .Value on an empty nullable throws
            // InvalidOperationException.
            UmowaIdentyfikator u = new UmowaIdentyfikator(w.nrEwid.Value, KPEnumParser.DajTypUmowy(w.typUmowy.Value), w.nrUmowy);
            // Record numbers run per contract, and the first gets 1. A number already set on w is
            // kept.
            if (!w.lpZapisu.HasValue)
                w.lpZapisu = baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPCzPEwid where " + WarunekUmowy, Umowa(u));
            // Uses the same 22 triples in the same order as the update, all as INSERT values, with
            // DataCzas from GetDate.
            baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, TypZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, DataZakPracy,"
                + " NrZmiany, GodzRozpPracy, GodzZakPracy, KodSklGodzin, LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz, PrzelicznikCzasuWolnego, NrAbsencji, Oper, DataCzas)"
                + " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, GetDate())",
                w.nrEwid, DbType.Int32, 4, w.typUmowy?.ToString(), DbType.StringFixedLength, 1, w.nrUmowy, DbType.AnsiString, 20, w.lpZapisu, DbType.Int32, 4,
                w.typZapisu?.ToString(), DbType.StringFixedLength, 1, w.rodzajGodzin?.ToString(), DbType.StringFixedLength, 1, w.dataDD, DbType.DateTime, 8,
                w.nrKal, DbType.Int32, 4, w.rodzajDnia, DbType.AnsiString, 2, w.czasPracy, DbType.Decimal, 9, w.dataRozpPracy, DbType.DateTime, 8,
                w.dataZakPracy, DbType.DateTime, 8, w.nrZmiany?.ToString(), DbType.StringFixedLength, 1, w.godzRozpPracy, DbType.Decimal, 9,
                w.godzZakPracy, DbType.Decimal, 9, w.kodSklGodzin, DbType.AnsiString, 10, w.liczycDodZmianowy, DbType.Boolean, 1, w.godzNocne, DbType.Decimal, 9,
                w.godzSwiatNiedz, DbType.Decimal, 9, w.przelicznikCzasuWolnego, DbType.Decimal, 9, w.nrAbsencji, DbType.Int32, 4, w.oper ?? " ", DbType.AnsiString, 30);
        }

        public void UsunEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            // Deletes one entry by contract and record number.
            baza.PolBezW("delete from KPCzPEwid where " + WarunekUmowy + " AND LpZapisu=@3", Razem(Umowa(umowaId), Liczba(lpZapisu)));
        }

        /// <summary>
        /// Finds an existing entry of the contract whose exact work interval overlaps okresPracy.
        /// Entry lpZapisuDoPominiecia is skipped; when it is null, -1 is sent, which matches no
        /// number assigned by DopiszEwidencjeCzasuPracy. The SQL narrows the search by whole dates,
        /// and the exact check follows in code.
        /// </summary>
        public PrzedzialCzasu DajOkresNakladajasySieEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy, int? lpZapisuDoPominiecia)
        {
            DataTable dt = baza.PolDajDT_DA("select DataRozpPracy, GodzRozpPracy, DataZakPracy, GodzZakPracy from KPCzPEwid where " + WarunekUmowy
                + " AND LpZapisu<>@3 AND DataRozpPracy<=@5 AND DataZakPracy>=@4",
                Razem(Umowa(umowaId), Liczba(lpZapisuDoPominiecia ?? -1), Data(Od(okresPracy).Date), Data(Do(okresPracy).Date)));
            foreach (DataRow r in dt.Rows)
            {
                // Entries without a start or end date cannot be placed and are skipped.
                if (r.IsNull(0) || r.IsNull(2)) continue;
                // Start and end are the date plus the stored hours.minutes as time, and a null
                // hour means midnight. Example: 2024-05-06 with 8.00 and 16.30 gives 08:00–16:30.
                PrzedzialCzasu p = new PrzedzialCzasu(
                    Convert.ToDateTime(r[0]).Date.Add(WymiarCzasuHMS.FromInfraSqlHM(r.IsNull(1) ? 0m : Convert.ToDecimal(r[1]))),
                    Convert.ToDateTime(r[2]).Date.Add(WymiarCzasuHMS.FromInfraSqlHM(r.IsNull(3) ? 0m : Convert.ToDecimal(r[3]))));
                // The comparison is strict, so intervals that only touch (one ends at 14:00, the
                // other starts then) do not overlap. The first overlapping interval found is
                // returned; otherwise the result is null.
                if (p.DataOd < Do(okresPracy) && p.DataDo > Od(okresPracy)) return p;
            }
            return null;
        }

        private WymiarCzasuHMS SumaCzasu(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzaj, string warunek, string wyrazenie = "CzasPracy")
        {
            // Sums the expression over entries of the contract in the period whose RodzajGodzin
            // equals the code of rodzaj. warunek is appended to the WHERE text and may be empty.
            return Suma(baza.PolDajDT_DA("select " + wyrazenie + " from KPCzPEwid where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 AND RodzajGodzin=@5" + warunek,
                Razem(Umowa(umowaId), Data(Od(okres).Date), Data(Do(okres).Date), Tekst(rodzaj.DajKod()))));
        }

        public WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodz(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin)
        {
            return SumaCzasu(umowaId, okres, rodzajGodzin, "");
        }

        public WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzel1(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin)
        {
            // A null ratio counts as 1, so entries without a ratio go into this sum and never into
            // the "other ratio" sum below.
            return SumaCzasu(umowaId, okres, rodzajGodzin, " AND coalesce(PrzelicznikCzasuWolnego, 1)=1");
        }

        public WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzelNie1(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin)
        {
            return SumaCzasu(umowaId, okres, rodzajGodzin, " AND coalesce(PrzelicznikCzasuWolnego, 1)<>1");
        }

        /// <summary>Suma czasu pracy pomnożonego przez przelicznik czasu wolnego (przeliczone na godziny.minuty po stronie programu).</summary>
        public WymiarCzasuHMS DajSumeIloczynCzasPracyPrzelZEwidencjiDlaRodzGodz(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin)
        {
            // Each CzasPracy is converted from hours.minutes to WymiarCzasuHMS and then to
            // DecimalHM before it is multiplied by its ratio (null counts as 1). The total goes
            // back through FromDecimalHM, so the raw hours.minutes value is never multiplied.
            DataTable dt = baza.PolDajDT_DA("select CzasPracy, coalesce(PrzelicznikCzasuWolnego, 1) from KPCzPEwid where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 AND RodzajGodzin=@5",
                Razem(Umowa(umowaId), Data(Od(okres).Date), Data(Do(okres).Date), Tekst(rodzajGodzin.DajKod())));
            decimal suma = 0m;
            foreach (DataRow r in dt.Rows)
                if (!r.IsNull(0)) suma += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(r[0])).DecimalHM * Convert.ToDecimal(r[1]);
            return WymiarCzasuHMS.FromDecimalHM(suma);
        }

        private void AbsencjeWOkresie(DSHarmonogramy.AbsencjeDataTable dt, UmowaIdentyfikator umowaId, PrzedzialCzasu okres, string warunekTypu)
        {
            // Returns non-cancelled absences of the contract overlapping the period. warunekTypu
            // is SQL on the XSlSkPl alias s, appended after AND. The left join keeps absences
            // whose code is not in XSlSkPl, with s.TypSkPl null.
            Wypelnij(dt, "select a.TypUmowy, a.NrEwid, a.NrUmowy, a.NrAbsencji, a.KodAbsencji, a.DataOd, a.DataDo, a.Godzinowa, a.GodzRozpocz, a.GodzZakoncz"
                + " from KPAbsenc a left join XSlSkPl s on s.KodSkl=a.KodAbsencji where a.NrEwid=@0 AND a.TypUmowy=@1 AND a.NrUmowy=@2"
                + " AND a.DataOd<=@4 AND a.DataDo>=@3 AND (a.Anulowanie is null OR a.Anulowanie=0) AND " + warunekTypu + " order by a.DataOd",
                Razem(Umowa(umowaId), Data(Od(okres).Date), Data(Do(okres).Date)));
        }

        /// <summary>Absencje umowy w okresie poza godzinami nieusprawiedliwionymi (N) i wolnym za nadgodziny (GW).</summary>
        public void DajAbsencjeWOkresieOTypieNieNiNieGW(DSHarmonogramy.AbsencjeDataTable dt, UmowaIdentyfikator umowaId, PrzedzialCzasu okres)
        {
            // coalesce makes absences of unknown code count as type '', so they are included here.
            AbsencjeWOkresie(dt, umowaId, okres, "coalesce(s.TypSkPl, '') not in ('N', 'GW')");
        }

        /// <summary>Absencje umowy w okresie typu wolne za nadgodziny (GW).</summary>
        public void DajAbsencjeWOkresieOTypieGW(DSHarmonogramy.AbsencjeDataTable dt, UmowaIdentyfikator umowaId, PrzedzialCzasu okres)
        {
            // Absences of unknown code have a null type and are not returned.
            AbsencjeWOkresie(dt, umowaId, okres, "s.TypSkPl='GW'");
        }

        #endregion

        #region Bilanse

        private const string WarunekBilansu = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND PodstDodat=@3";

        public void DajSumeGodzinPracyOkresBilansCzP(UmowaIdentyfikator umowaId, int rok, TypUmowyOPraceEnum podstDodat, int okresR, int nrKal, out WymiarCzasuHMS nt, out WymiarCzasuHMS odbCzasGraf, out WymiarCzasuHMS bzor)
        {
            // Reads every balance row of the contract's OkresR in that year and calendar, one per
            // month.
            DataTable dt = baza.PolDajDT_DA("select GodzPracyH, GodzNadlPlatne, GodzNadlZaWolneWnPrac, GodzNadlZaWolneWnZak, OdbCzasGraf, GodzBZOR from KPCzPBilans where " + WarunekBilansu
                + " AND Rok=@4 AND OkresR=@5 AND NrKal=@6", Razem(Umowa(umowaId), Znak(Kod(podstDodat)), Liczba(rok), Liczba(okresR), Liczba(nrKal)));
            nt = WymiarCzasuHMS.Zero; odbCzasGraf = WymiarCzasuHMS.Zero; bzor = WymiarCzasuHMS.Zero;
            foreach (DataRow r in dt.Rows)
            {
                // Columns 0–3 of the select list (GodzPracyH and the three overtime columns) go
                // into nt, so reordering the select changes the sums. Nulls are skipped, and no
                // rows leave all three results at zero.
                for (int i = 0; i < 4; i++) if (!r.IsNull(i)) nt += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(r[i]));
                if (!r.IsNull(4)) odbCzasGraf += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(r[4]));
                if (!r.IsNull(5)) bzor += WymiarCzasuHMS.FromInfraSqlHM(Convert.ToDecimal(r[5]));
            }
        }

        public KPCzPBilans DajWierszKPCzPBilans(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, TypUmowyOPraceEnum podstDodat, int okresR, int nrKal)
        {
            // One balance row for the month, OkresR and calendar; null when absent.
            return Wiersze("select " + KPCzPBilans.Kolumny + " from KPCzPBilans where " + WarunekBilansu + " AND Rok=@4 AND Miesiac=@5 AND OkresR=@6 AND NrKal=@7",
                Razem(Umowa(umowaId), Znak(Kod(podstDodat)), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac), Liczba(okresR), Liczba(nrKal)), KPCzPBilans.DataRow2KPCzPBilans).FirstOrDefault();
        }

        public void DopiszBilansCzasuPracy(KPCzPBilans bilans) { bilans.Dopisz(); }

        public void ZmienWierszKPCzPBilans(KPCzPBilans bilans) { bilans.Modyfikuj(); }

        public void UsunWierszeKPCzPBilansNiezamkniete(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, TypUmowyOPraceEnum podstDodat)
        {
            // Closed rows (Zamkniety=1) stay; only rows of that month and group with an open or
            // null flag are deleted.
            baza.PolBezW("delete from KPCzPBilans where " + WarunekBilansu + " AND Rok=@4 AND Miesiac=@5 AND (Zamkniety is null OR Zamkniety=0)",
                Razem(Umowa(umowaId), Znak(Kod(podstDodat)), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac)));
        }

        public void OtworzBilansEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // Reopens every balance row of the contract for the month, whatever its group, OkresR
            // or calendar.
            baza.PolBezW("update KPCzPBilans set Zamkniety=0 where " + WarunekUmowy + " AND Rok=@3 AND Miesiac=@4",
                Razem(Umowa(umowaId), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac)));
        }

        public string DajOperatoraTworzacegoKPCzPBilans(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // With several rows, the largest operator value in string order is returned; no rows
            // give "".
            return (baza.PolDajStr("select max(Oper) from KPCzPBilans where " + WarunekUmowy + " AND Rok=@3 AND Miesiac=@4",
                Razem(Umowa(umowaId), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac))) ?? "").Trim();
        }

        public void DajOsobeDoZamknieciaKartyPracy(DSHarmonogramy.KPCzEwidZamknijDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // Inner join on the history in force at month end, so there is no row when the
            // contract has no history record by then. The calendar is aliased as NrKal.
            Wypelnij(dt, "select u.TypUmowy, u.NrEwid, u.NrUmowy, u.PodstDodat, u.DataUmowyOd, u.DataZakoncz, h.Kalendarz NrKal from KPKUPiC u"
                + " join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=u.NrEwid AND h2.TypUmowy=u.TypUmowy AND h2.NrUmowy=u.NrUmowy AND h2.DataZmiany<=@3)"
                + " where u.NrEwid=@0 AND u.TypUmowy=@1 AND u.NrUmowy=@2", Razem(Umowa(umowaId), Data(rokMiesiac.KoniecMiesiaca)));
        }

        /// <summary>Umowy o pracę grupy trwające w miesiącu z otwartą kartą pracy (otwarty harmonogram miesiąca, bilans miesiąca niezamknięty).</summary>
        public UmowaIdentyfikator[] DajUmowyZOtwartaKartaPracy(RokMiesiac rokMiesiac, TypUmowyOPraceEnum grupaUmow)
        {
            // Only type '1' contracts active in the month are considered. @1 and @2 are the month
            // bounds; @3 and @4 are the year and month for the balance check. A null Zamkniety
            // counts as open.
            return Wiersze("select u.NrEwid, u.TypUmowy, u.NrUmowy from KPKUPiC u where u.TypUmowy='1' AND u.PodstDodat=@0 AND u.DataUmowyOd<=@2"
                + " AND coalesce(u.DataZakoncz, u.DataUmowyDo, '9999-12-31')>=@1 AND exists (select 1 from KPHarmCzP k where k.NrEwid=u.NrEwid AND k.TypUmowy=u.TypUmowy"
                + " AND k.NrUmowy=u.NrUmowy AND k.DataDD>=@1 AND k.DataDD<=@2 AND (k.Zamkniety is null OR k.Zamkniety=0))"
                + " AND not exists (select 1 from KPCzPBilans b where b.NrEwid=u.NrEwid AND b.TypUmowy=u.TypUmowy"
                + " AND b.NrUmowy=u.NrUmowy AND b.Rok=@3 AND b.Miesiac=@4 AND b.Zamkniety=1) order by u.NrEwid",
                Razem(Znak(Kod(grupaUmow)), Data(rokMiesiac.PoczatekMiesiaca), Data(rokMiesiac.KoniecMiesiaca), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac)),
                r => new UmowaIdentyfikator(Convert.ToInt32(r[0]), Convert.ToString(r[1]), Convert.ToString(r[2]).Trim()));
        }

        public void DajDaneBilansuCzasuPracyZOkresu(DSHarmonogramy.KPCzPBilansDataTable dt, PrzedzialCzasu okres, TypUmowyOPraceEnum grupaUmow)
        {
            // Returns balances of the group whose work period overlaps the range, with name,
            // employment status and the cell in force at the balance's OkresPracyDo. Left joins
            // keep balances that lack any of these.
            Wypelnij(dt, "select b.TypUmowy, b.NrEwid, b.NrUmowy, b.NrKal, b.Rok, b.Miesiac, b.OkresR, b.Zamkniety, b.OkresPracyOd, b.OkresPracyDo, b.GodzNomMC, b.GodzPracyH,"
                + " b.GodzAbsencji, b.GodzBZOR, b.GodzBZORNT, b.GodzNadlPlatne, b.GodzNadlZaWolneWnPrac, b.GodzNadlZaWolneWnZak, b.GodzNadlZaWolnePrzel, b.GodzWolneZaNadl,"
                + " x.Nazwisko XKOPNazwisko, x.Imie1 XKOPImie1, x.Imie2 XKOPImie2, u.StatusZatrudn KPKUPiCStatusZatrudn, h.Komorka KPKHPKomorka"
                + " from KPCzPBilans b left join XKOP x on x.SySlow='XKP' AND x.NrEwid=b.NrEwid"
                + " left join KPKUPiC u on u.NrEwid=b.NrEwid AND u.TypUmowy=b.TypUmowy AND u.NrUmowy=b.NrUmowy"
                + " left join KPKHP h on h.NrEwid=b.NrEwid AND h.TypUmowy=b.TypUmowy AND h.NrUmowy=b.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=b.NrEwid AND h2.TypUmowy=b.TypUmowy AND h2.NrUmowy=b.NrUmowy AND h2.DataZmiany<=b.OkresPracyDo)"
                + " where b.PodstDodat=@0 AND b.OkresPracyOd<=@2 AND b.OkresPracyDo>=@1 order by b.NrEwid, b.Rok, b.Miesiac, b.OkresR",
                Razem(Znak(Kod(grupaUmow)), Data(Od(okres).Date), Data(Do(okres).Date)));
        }

        #endregion

        #region Odbiór wolnego

        public WymiarCzasuHMS DajSumeOddanegoCzasuWolnego(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            // Sum of hours already taken from one evidence entry; none gives zero.
            return Suma(baza.PolDajDT_DA("select GodzWybrane from KPCzPOdbiorWolnego where " + WarunekUmowy + " AND LpZapisu=@3", Razem(Umowa(umowaId), Liczba(lpZapisu))));
        }

        public WymiarCzasuHMS DajSumeRozliczonegoCzasuWolnego(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji)
        {
            // Sum of hours tied to one absence, across all contracts of that type for the person.
            return Suma(baza.PolDajDT_DA("select GodzWybrane from KPCzPOdbiorWolnego where NrEwid=@0 AND TypUmowy=@1 AND NrAbsencji=@2",
                Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Liczba(nrAbsencji))));
        }

        public int DajKolejnyLPPozOdbiorWolnego(int nrEwid)
        {
            // Positions run per person across all contracts, and the first gets 1.
            return baza.PolDajInt("select coalesce(max(LpPoz), 0) + 1 from KPCzPOdbiorWolnego where NrEwid=@0", Liczba(nrEwid));
        }

        public void DopiszOdbiorWolnego(KPCzPOdbiorWolnego w)
        {
            // The VALUES list assumes KPCzPOdbiorWolnego.Kolumny lists these 16 columns in this
            // triple order, followed by the timestamp column filled by GetDate. A null Oper is
            // stored as a space.
            baza.PolBezW("insert into KPCzPOdbiorWolnego (" + KPCzPOdbiorWolnego.Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, GetDate())",
                w.nrEwid, DbType.Int32, 4, w.lpPoz, DbType.Int32, 4, w.typZapisu?.ToString(), DbType.StringFixedLength, 1, w.typUmowy?.ToString(), DbType.StringFixedLength, 1,
                w.nrUmowy, DbType.AnsiString, 20, w.lpZapisu, DbType.Int32, 4, w.nrUmowyAbs, DbType.AnsiString, 20, w.nrAbsencji, DbType.Int32, 4,
                w.dataOdbioru, DbType.DateTime, 8, w.godzWybrane, DbType.Decimal, 9, w.decyzjaPracodawcy, DbType.Boolean, 1, w.rozliczone, DbType.Boolean, 1,
                w.dataRozliczenia, DbType.DateTime, 8, w.godzRozliczone, DbType.Decimal, 9, w.godzPozostale, DbType.Decimal, 9, w.oper ?? " ", DbType.AnsiString, 30);
        }

        public KPCzPOdbiorWolnego DajWierszKPCzPOdbiorWolnego(int nrEwid, int lpPoz)
        {
            // Null when there is no row.
            return Wiersze("select " + KPCzPOdbiorWolnego.Kolumny + " from KPCzPOdbiorWolnego where NrEwid=@0 AND LpPoz=@1", Razem(Liczba(nrEwid), Liczba(lpPoz)),
                KPCzPOdbiorWolnego.DataRow2KPCzPOdbiorWolnego).FirstOrDefault();
        }

        public void UsunWierszOdbioruWolnego(KPCzPOdbiorWolnego w)
        {
            // Null key parts are sent as 0.
            baza.PolBezW("delete from KPCzPOdbiorWolnego where NrEwid=@0 AND LpPoz=@1", Razem(Liczba(w.nrEwid ?? 0), Liczba(w.lpPoz ?? 0)));
        }

        public void UsunOdbiorWolnegoZwiazanyZAbsencja(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji)
        {
            baza.PolBezW("delete from KPCzPOdbiorWolnego where NrEwid=@0 AND TypUmowy=@1 AND NrAbsencji=@2", Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Liczba(nrAbsencji)));
        }

        public bool CzyAbsencjaPowiazanaWOdbiorzeWolnego(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji)
        {
            return baza.PolDajInt("select count(*) from KPCzPOdbiorWolnego where NrEwid=@0 AND TypUmowy=@1 AND NrAbsencji=@2", Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Liczba(nrAbsencji))) > 0;
        }

        public bool CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            return baza.PolDajInt("select count(*) from KPCzPOdbiorWolnego where " + WarunekUmowy + " AND LpZapisu=@3", Razem(Umowa(umowaId), Liczba(lpZapisu))) > 0;
        }

        /// <summary>Czy w roku są nadgodziny do odebrania jako wolne (zapisy ewidencji z przelicznikiem).</summary>
        public bool CzyDostepyOdbiorWolnego(UmowaIdentyfikator umowaId, int rok)
        {
            // Covers 1 Jan to 31 Dec by day. An entry counts when its ratio is set and above zero,
            // whether or not its hours were already taken.
            return baza.PolDajInt("select count(*) from KPCzPEwid where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 AND PrzelicznikCzasuWolnego is not null AND PrzelicznikCzasuWolnego>0",
                Razem(Umowa(umowaId), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok, 12, 31)))) > 0;
        }

        public bool CzyDostepeOdwolanieWolnego(UmowaIdentyfikator umowaId, int rok)
        {
            // True for any pickup dated in the year.
            return baza.PolDajInt("select count(*) from KPCzPOdbiorWolnego where " + WarunekUmowy + " AND DataOdbioru>=@3 AND DataOdbioru<=@4",
                Razem(Umowa(umowaId), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok, 12, 31)))) > 0;
        }

        public void DajDaneCzPEwidDoOdbioruWolnego(DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt, UmowaIdentyfikator umowaId, int rok)
        {
            // Returns entries of the year with a ratio above zero, with OkresR from the calendar
            // day (null when missing). A subquery sums the hours already taken from each entry,
            // giving 0 when none.
            Wypelnij(dt, "select e.TypUmowy, e.NrEwid, e.NrUmowy, e.DataDD, e.LpZapisu, e.NrKal, k.OkresR, e.CzasPracy, e.PrzelicznikCzasuWolnego,"
                + " coalesce((select sum(o.GodzWybrane) from KPCzPOdbiorWolnego o where o.NrEwid=e.NrEwid AND o.TypUmowy=e.TypUmowy AND o.NrUmowy=e.NrUmowy AND o.LpZapisu=e.LpZapisu), 0) GodzWybrane"
                + " from KPCzPEwid e left join KPKalenDaty k on k.NrKal=e.NrKal AND k.DataDD=e.DataDD"
                + " where e.NrEwid=@0 AND e.TypUmowy=@1 AND e.NrUmowy=@2 AND e.DataDD>=@3 AND e.DataDD<=@4 AND e.PrzelicznikCzasuWolnego>0 order by e.DataDD, e.LpZapisu",
                Razem(Umowa(umowaId), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok, 12, 31))));
        }

        /// <summary>Ewidencja czasu pracy umowy za miesiąc (okno karty czasu pracy FrmKPCzPEwid), wg dni i zapisów.</summary>
        public void DajEwidencjeCzasuPracyWMiesiacu(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // select * relies on the typed table's column names matching the table's.
            Wypelnij(dt, "select * from KPCzPEwid where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 order by DataDD, LpZapisu",
                Razem(Umowa(umowaId), Data(rokMiesiac.PoczatekMiesiaca), Data(rokMiesiac.KoniecMiesiaca)));
        }

        /// <summary>Czy bilans czasu pracy umowy za miesiąc jest zamknięty (karta pracy miesiąca zamknięta).</summary>
        public bool CzyZamknietyBilansEwidencjiWMiesiacu(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            // True when any balance row of the month for the contract is closed.
            return baza.PolDajInt("select count(*) from KPCzPBilans where " + WarunekUmowy + " AND Rok=@3 AND Miesiac=@4 AND Zamkniety=1",
                Razem(Umowa(umowaId), Liczba(rokMiesiac.Rok), Liczba(rokMiesiac.Miesiac))) > 0;
        }

        /// <summary>Czy w okresie jest dzień harmonogramu umowy, który nie jest zamknięty.</summary>
        public bool CzyHarmonogramOtwartyWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo)
        {
            // A null Zamkniety counts as open, and one open day is enough.
            return baza.PolDajInt("select count(*) from KPHarmCzP where " + WarunekUmowy + " AND DataDD>=@3 AND DataDD<=@4 AND (Zamkniety is null OR Zamkniety=0)",
                Razem(Umowa(umowaId), Data(dataOd.Date), Data(dataDo.Date))) > 0;
        }

        public void DajDaneCzPOdwolajWolne(DSHarmonogramy.KPCzPOdwolajWolneDataTable dt, UmowaIdentyfikator umowaId, int rok)
        {
            // Pickups of the year, ordered by date and position.
            Wypelnij(dt, "select NrEwid, LpPoz, TypUmowy, NrUmowy, NrAbsencji, LpZapisu from KPCzPOdbiorWolnego where " + WarunekUmowy
                + " AND DataOdbioru>=@3 AND DataOdbioru<=@4 order by DataOdbioru, LpPoz",
                Razem(Umowa(umowaId), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok, 12, 31))));
        }

        #endregion
    }
}
