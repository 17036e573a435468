// Dostęp do danych absencji (KPAbsenc), kalendarzy umów z historii pracy (KPKHP, KPKalenDaty)
// i limitów absencji (KPLimityAbsPrac, KPLimityRok, słowniki XSlSkPl, KPSlTypSkPl). Brakował
// w częściach; metody z wywołań w CntrlAbsencje i CntrlHarmonogramy, zapytania w układzie klas
// dziedzinowych KP (parametry @0, @1, ...), wiersze przez DataRow2... tych klas.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Kadry.KPEKP.DostepDoDanych
{
    /// <summary>
    /// Dane absencji osób i ich limitów.
    /// </summary>
    public class DaneAbsencje : IDaneAbsencje
    {
        /// <summary>
        /// Database access object supplied by the caller. Every query, update and transaction call
        /// in the class goes through it, and the class keeps no other state.
        /// </summary>
        private DostepBd baza = null;

        public DaneAbsencje(DostepBd baza)
        {
            this.baza = baza;
        }

        #region Parametry

        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// Null becomes an empty string, and the size is never below 1. So Tekst(null) sends ""
        /// with size 1, and Tekst("UZ") sends size 2.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c.ToString(), DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>
        /// Both overloads take the first character of the enum's code, because the tables hold
        /// contract type and contract group in one-character columns.
        /// </summary>
        private static char Kod(TypUmowyEnum typ) { return typ.DajKod()[0]; }
        private static char Kod(TypUmowyOPraceEnum grupa) { return grupa.DajKod()[0]; }
        /// <summary>
        /// Null or empty gives a space; otherwise it gives the first character after trimming, so "
        /// 1 " gives '1'. It turns string forms of the contract type or group into the
        /// one-character parameter.
        /// </summary>
        private static char Pierwszy(string s) { return string.IsNullOrEmpty(s) ? ' ' : s.Trim()[0]; }

        /// <summary>Wypełnia tabelę typowanego zbioru wynikiem zapytania (po nazwach kolumn).</summary>
        private void Wypelnij(DataTable dt, string sql, params object[] parametry)
        {
            // Filling through a DataSet lets the adapter map result columns to the typed table by
            // name, so column aliases in the queries below must match the typed column names.
            DataSet ds = dt.DataSet;
            // A table that is not yet in any DataSet is placed in a new one here, so the fill can
            // find it by dt.TableName.
            if (ds == null) { ds = new DataSet(); ds.Tables.Add(dt); }
            baza.PolDajDS_DA(sql, dt.TableName, ds, parametry);
        }

        /// <summary>
        /// Shared reader for KPAbsenc rows. The caller gives the WHERE text with its placeholders
        /// and the matching triples. The default order is start date, then absence number, so
        /// FirstOrDefault returns the earliest match unless another order is passed.
        /// </summary>
        private KPAbsenc[] Absencje(string warunek, object[] parametry, string porzadek = " order by DataOd, NrAbsencji")
        {
            DataTable dt = baza.PolDajDT_DA("select " + KPAbsenc.Kolumny + " from KPAbsenc where " + warunek + porzadek, parametry);
            return dt.Rows.Cast<DataRow>().Select(KPAbsenc.DataRow2KPAbsenc).ToArray();
        }

        /// <summary>
        /// Same pattern for entitlement limits, ordered by year, entitlement date and record
        /// number.
        /// </summary>
        private KPLimityAbsPrac[] Limity(string warunek, object[] parametry)
        {
            DataTable dt = baza.PolDajDT_DA("select " + KPLimityAbsPrac.Kolumny + " from KPLimityAbsPrac where " + warunek + " order by Rok, DataUprawn, LpZapisu", parametry);
            return dt.Rows.Cast<DataRow>().Select(KPLimityAbsPrac.DataRow2KPLimityAbsPrac).ToArray();
        }

        /// <summary>
        /// A null Anulowanie counts as not cancelled, the same as 0.
        /// </summary>
        private const string BezAnulowanych = " AND (Anulowanie is null OR Anulowanie=0)";

        #endregion

        public bool OtworzTransakcje() { return baza.OtworzTransakcje(); }

        public void ZamknijTransakcje(bool zatwierdz) { baza.ZamknijTransakcje(zatwierdz); }

        #region Kalendarze i harmonogram

        public void DajDaneZKPHarmCzP(DSAbsencje.KPHarmCzPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime odDnia, DateTime doDnia)
        {
            Wypelnij(dt, "select DataDD, GodzNomin from KPHarmCzP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataDD>=@3 AND DataDD<=@4 order by DataDD",
                Razem(Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy), Data(odDnia.Date), Data(doDnia.Date)));
        }

        /// <summary>Zapytanie kalendarza umowy w dniu: historia pracy obowiązująca w dniu i dzień jej kalendarza (dzień
        /// zapytania także wtedy, gdy kalendarz nie ma go rozpisanego; rodzaj dnia i godziny wtedy puste).</summary>
        private const string KalendarzUmowy = "select h.NrEwid, h.TypUmowy, h.NrUmowy, h.DataZmiany, h.Kalendarz, h.Etat, coalesce(k.DataDD, @3) KPKalenDatyDataDD, k.RodzajDnia KPKalenDatyRodzajDnia, k.GodzNom KPKalenDatyGodzNom"
            + " from KPKHP h left join KPKalenDaty k on k.NrKal=h.Kalendarz AND k.DataDD=@3"
            + " where h.NrEwid=@0 AND h.TypUmowy=@1 AND h.NrUmowy=@2 AND h.DataZmiany=(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=h.NrEwid AND h2.TypUmowy=h.TypUmowy AND h2.NrUmowy=h.NrUmowy AND h2.DataZmiany<=@3)";

        /// <summary>
        /// Adds the contract's calendar row for one day: the employment-history record with the
        /// latest DataZmiany on or before the day, joined to its calendar entry for that day. If
        /// the calendar has no entry, the left join still gives the row, with the queried date and
        /// empty kind of day and hours. If no history record starts by that day, nothing is added.
        /// </summary>
        public void DajKalendarzZKPKHP(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataKal)
        {
            Wypelnij(dt, KalendarzUmowy, Razem(Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy), Data(dataKal.Date)));
        }

        /// <summary>
        /// Runs one query per day from dataOd to dataDo inclusive, each appending to dt. A dataDo
        /// before dataOd adds nothing.
        /// </summary>
        public void DajKalendarzZKPKHP(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            for (DateTime d = dataOd.Date; d <= dataDo.Date; d = d.AddDays(1))
                DajKalendarzZKPKHP(dt, nrEwid, typUmowy, nrUmowy, d);
        }

        /// <summary>
        /// Works like the day-by-day overload, except that days before the first history record are
        /// read as if they were that record's first day. Example: history starts 1 March and the
        /// range is 27 Feb–2 Mar. The February days query 1 March, so they get its kind of day and
        /// hours, and then their own date is written over KPKalenDatyDataDD.
        /// </summary>
        public void DajKalendarzZKPKHPDodajDniPoprzedzajaceUmowe(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            DataTable pierwsza = baza.PolDajDT_DA("select min(DataZmiany) from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(Liczba(nrEwid), Znak(Pierwszy(typUmowy)), Tekst(nrUmowy)));
            // With no history at all (no row, or a null minimum), poczatek stays empty. Every day
            // is then queried as itself and adds no rows.
            DateTime? poczatek = pierwsza.Rows.Count == 0 || pierwsza.Rows[0].IsNull(0) ? (DateTime?)null : Convert.ToDateTime(pierwsza.Rows[0][0]);
            for (DateTime d = dataOd.Date; d <= dataDo.Date; d = d.AddDays(1))
            {
                // Dni przed umową biorą kalendarz z pierwszego zapisu historii pracy.
                DateTime zapis = poczatek.HasValue && d < poczatek.Value ? poczatek.Value : d;
                // Relies on each fill appending its rows at the end of dt. Rows from index przed
                // onward belong to this day, and only they get the date rewritten. Without the
                // rewrite, every early day would carry the first record's date.
                int przed = dt.Count;
                DajKalendarzZKPKHP(dt, nrEwid, typUmowy, nrUmowy, zapis);
                if (zapis != d)
                    for (int i = przed; i < dt.Count; i++) dt[i].KPKalenDatyDataDD = d;
            }
        }

        #endregion

        #region Limity

        /// <summary>
        /// Limits of one year for a person, contract group and absence component, in the order set
        /// by Limity.
        /// </summary>
        public KPLimityAbsPrac[] DajLimityAbsencjiRokDlaUmowySkaldnika(int nrEwid, int rok, TypUmowyOPraceEnum podstDodat, string kodAbs)
        {
            return Limity("NrEwid=@0 AND Rok=@1 AND PodstDodat=@2 AND KodSkl=@3", Razem(Liczba(nrEwid), Liczba(rok), Znak(Kod(podstDodat)), Tekst(kodAbs)));
        }

        /// <summary>
        /// Only the year of data is used, together with the action code in Akcja3.
        /// </summary>
        public KPLimityAbsPrac[] DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(int nrEwid, DateTime data, TypUmowyOPraceEnum podstDodat, string kodAbs, string akcja)
        {
            return Limity("NrEwid=@0 AND Rok=@1 AND PodstDodat=@2 AND KodSkl=@3 AND Akcja3=@4",
                Razem(Liczba(nrEwid), Liczba(data.Year), Znak(Kod(podstDodat)), Tekst(kodAbs), Tekst(akcja)));
        }

        /// <summary>
        /// Limits of all years, ordered by year first.
        /// </summary>
        public KPLimityAbsPrac[] DajLimityAbsencjiDlaUmowySkaldnika(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs)
        {
            return Limity("NrEwid=@0 AND PodstDodat=@1 AND KodSkl=@2", Razem(Liczba(nrEwid), Znak(Kod(podstDodat)), Tekst(kodAbs)));
        }

        /// <summary>
        /// Record numbers run separately for each person, year, group, component and entitlement
        /// date. The first record for a date gets 1; with records 1 and 2 present, the next is 3.
        /// </summary>
        public int DajLimityAbsPracNastepnyLpZapisu(int nrEwid, int rok, string podstDodat, string kodAbs, DateTime data)
        {
            return baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND PodstDodat=@2 AND KodSkl=@3 AND DataUprawn=@4",
                Razem(Liczba(nrEwid), Liczba(rok), Znak(Pierwszy(podstDodat)), Tekst(kodAbs), Data(data)));
        }

        public void DopiszKPLimityAbsPrac(KPLimityAbsPrac limit) { limit.Dopisz(); }

        public void ModyfikujKPLimityAbsPrac(KPLimityAbsPrac limit) { limit.Modyfikuj(); }

        /// <summary>
        /// The group arrives as a string and is reduced to its first character. Rows are ordered by
        /// entitlement date and record number.
        /// </summary>
        public void DajLimityAbsencjiPrac(DSAbsencje.KPLimityAbsPracDataTable dt, int nrEwid, int rok, string kodAbs, string podstDodat)
        {
            Wypelnij(dt, "select " + KPLimityAbsPrac.Kolumny + " from KPLimityAbsPrac where NrEwid=@0 AND Rok=@1 AND KodSkl=@2 AND PodstDodat=@3 order by DataUprawn, LpZapisu",
                Razem(Liczba(nrEwid), Liczba(rok), Tekst(kodAbs), Znak(Pierwszy(podstDodat))));
        }

        public bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok)
        {
            return baza.PolDajInt("select count(*) from KPLimityAbsPrac where NrEwid=@0 AND PodstDodat=@1 AND KodSkl=@2 AND Rok=@3",
                Razem(Liczba(nrEwid), Znak(Kod(podstDodat)), Tekst(kodAbs), Liczba(rok))) > 0;
        }

        /// <summary>
        /// Same check, limited to limits whose entitlement date equals dataZmiany exactly,
        /// including its time part.
        /// </summary>
        public bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, DateTime dataZmiany)
        {
            return baza.PolDajInt("select count(*) from KPLimityAbsPrac where NrEwid=@0 AND PodstDodat=@1 AND KodSkl=@2 AND Rok=@3 AND DataUprawn=@4",
                Razem(Liczba(nrEwid), Znak(Kod(podstDodat)), Tekst(kodAbs), Liczba(rok), Data(dataZmiany))) > 0;
        }

        /// <summary>
        /// Adds up days, on-demand days and hours over the rows. Hours are stored as hours.minutes
        /// and are converted to WymiarCzasuHMS before adding, so 7.30 and 8.45 give 16 h 15 min
        /// rather than the decimal 16.75. No rows give a zero-valued KPLimitAbsencji.
        /// </summary>
        private static KPLimitAbsencji Suma(IEnumerable<KPLimityAbsPrac> limity)
        {
            KPLimitAbsencji w = new KPLimitAbsencji();
            foreach (KPLimityAbsPrac l in limity)
            {
                w.LimitDni += l.limitDni;
                w.LimitGodzin += WymiarCzasuHMS.FromInfraSqlHM(l.limitGodz);
                w.LimitDniNZ += l.limitNaZadanie;
            }
            return w;
        }

        public KPLimitAbsencji DajSumeLimitowAbsencjiPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok)
        {
            return Suma(DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, podstDodat, kodAbs));
        }

        public KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, string[] akcjeWylaczone)
        {
            // Drops rows whose action code appears in akcjeWylaczone; Contains needs a non-null
            // array.
            return Suma(DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, podstDodat, kodAbs).Where(l => !akcjeWylaczone.Contains(l.akcja3)));
        }

        public KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime doDaty, int? lpZapisu, string[] akcjeWylaczone)
        {
            // Uses the year of doDaty and keeps rows with an entitlement date up to doDaty. It
            // leaves out rows numbered lpZapisu (of any entitlement date) and rows with excluded
            // actions. A null lpZapisu excludes no row by number.
            return Suma(DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, doDaty.Year, podstDodat, kodAbs)
                .Where(l => l.dataUprawn <= doDaty && (!lpZapisu.HasValue || l.lpZapisu != lpZapisu) && !akcjeWylaczone.Contains(l.akcja3)));
        }

        public void DajKPLimityRok(DSAbsencje.KPLimityRokDataTable dt, int rok, string kodAbs)
        {
            // For each year-limit table linked to the component's type, picks the version in force
            // on 31 Dec of rok. The component code leads through XSlSkPl to its dictionary and
            // type, then through KPSlTypSkPl to the table numbers. @0 is the date and @1 the code,
            // matching the argument order.
            Wypelnij(dt, "select r.NrTablicyKP, r.DataZmiany, r.MinRok, r.MaxRok from KPLimityRok r"
                + " join XSlSkPl s on s.KodSkl=@1 join KPSlTypSkPl t on t.SySlowSkPl=s.SySlowSkPl AND t.TypSkPl=s.TypSkPl AND t.NrTablicyKP=r.NrTablicyKP"
                + " where r.DataZmiany=(select max(r2.DataZmiany) from KPLimityRok r2 where r2.NrTablicyKP=r.NrTablicyKP AND r2.DataZmiany<=@0)",
                Razem(Data(new DateTime(rok, 12, 31)), Tekst(kodAbs)));
        }

        public void DajKPLimityRok(DSAbsencje.KPLimityRokDataTable dt, int rok, int nrTablicyKP)
        {
            // Same version choice for one table given by number.
            Wypelnij(dt, "select NrTablicyKP, DataZmiany, MinRok, MaxRok from KPLimityRok r where NrTablicyKP=@1"
                + " AND DataZmiany=(select max(r2.DataZmiany) from KPLimityRok r2 where r2.NrTablicyKP=r.NrTablicyKP AND r2.DataZmiany<=@0)",
                Razem(Data(new DateTime(rok, 12, 31)), Liczba(nrTablicyKP)));
        }

        #endregion

        #region Słowniki składników

        public string DajTypAbsencji(string kodAbs)
        {
            // A missing code or a null value gives an empty string; the result is trimmed.
            return (baza.PolDajStr("select TypSkPl from XSlSkPl where KodSkl=@0", Tekst(kodAbs)) ?? "").Trim();
        }

        public string DajNazweAbsencji(string kodAbs)
        {
            return (baza.PolDajStr("select NazwaSkr from XSlSkPl where KodSkl=@0", Tekst(kodAbs)) ?? "").Trim();
        }

        public bool CzyZaliczacSwietaDlaAbsencji(string kodAbs)
        {
            // True only when the component row has ZaliczacSwieta set to 1.
            return baza.PolDajInt("select count(*) from XSlSkPl where KodSkl=@0 AND ZaliczacSwieta=1", Tekst(kodAbs)) > 0;
        }

        public KPSlTypSkPl DajTypSkladnikaWiersz(TypSkladnikaPlacy typSkladnika)
        {
            // Typ bez wiersza w słowniku typów nie ma tablicy limitów rocznych (nrTablicyKP 0).
            return KPSlTypSkPl.DajObiekt(Pierwszy(typSkladnika.SymbolSlSkPl), typSkladnika.MaskaTypu) ?? new KPSlTypSkPl();
        }

        public string[] DajSkladnikiODanymTypie(TypSkladnikaPlacy typSkladnika)
        {
            string sql = "select KodSkl from XSlSkPl where SySlowSkPl=@0";
            // The mask is always passed as @1, but the TypSkPl condition is added only for a
            // non-empty mask. An empty mask therefore returns every component of the dictionary,
            // sorted by code and trimmed.
            if (typSkladnika.MaskaTypu != "") sql += " AND TypSkPl=@1";
            DataTable dt = baza.PolDajDT_DA(sql + " order by KodSkl", Razem(Tekst(typSkladnika.SymbolSlSkPl), Tekst(typSkladnika.MaskaTypu)));
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0]).Trim()).ToArray();
        }

        #endregion

        #region Absencje

        public void DajKPAbsenc(DSAbsencje.KPAbsencDataTable dt, int nrEwid, int rok, string kodAbs, string podstDodat)
        {
            // Non-cancelled absences of one person, component and group that overlap the calendar
            // year rok, sorted by start date. The fifth and sixth triples carry 1 Jan and 31 Dec
            // for @4 and @5.
            Wypelnij(dt, "select TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, WyPrywatne, DniKalend, DniRobocze, GodzRobocze, WniosekAkceptacja, TrybUdzielenia"
                + " from KPAbsenc where NrEwid=@0 AND KodAbsencji=@2 AND PodstDodat=@3 AND DataOd<=@5 AND DataDo>=@4" + BezAnulowanych + " order by DataOd",
                Razem(Liczba(nrEwid), Liczba(rok), Tekst(kodAbs), Znak(Pierwszy(podstDodat)), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok, 12, 31))));
        }

        public void DajKPEKPAbsValid(DSAbsencje.KPEKPAbsValidDataTable dt, UmowaIdentyfikator umowaId, string kodAbs)
        {
            // Returns the contract row with dates aliased to the typed column names, plus the
            // component's type. The left join keeps the contract row even when kodAbs is not in
            // XSlSkPl, with the type null.
            Wypelnij(dt, "select u.TypUmowy, u.NrEwid, u.NrUmowy, u.PodstDodat, u.DataUmowyOd KPKUPICDataUmowyOd, u.DataUmowyDo KPKUPICDataUmowyDo, u.DataZakoncz KPKUPICDataZakoncz, s.TypSkPl XSlSkPlTypSkPl"
                + " from KPKUPiC u left join XSlSkPl s on s.KodSkl=@3 where u.NrEwid=@0 AND u.TypUmowy=@1 AND u.NrUmowy=@2",
                Razem(Liczba(umowaId.NrEwid), Znak(Kod(umowaId.TypUmowy)), Tekst(umowaId.NrUmowy), Tekst(kodAbs)));
        }

        public KPAbsenc DajAbsencje(char typUmowy, int nrEwid, int nrAbsencji)
        {
            // Null when no absence has this key.
            return Absencje("TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2", Razem(Znak(typUmowy), Liczba(nrEwid), Liczba(nrAbsencji))).FirstOrDefault();
        }

        public KPAbsenc DajWierszAbsencji(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji) { return DajAbsencje(Kod(typUmowy), nrEwid, nrAbsencji); }

        public void DopiszAbsencje(KPAbsenc absencja) { absencja.Dopisz(); }

        public void ModyfikujAbsencje(KPAbsenc absencja) { absencja.Modyfikuj(); }

        public void UsunWierszAbsencji(KPAbsenc absencja) { absencja.Usun(); }

        public int DajKolejnyNumerAbsencji(char typUmowy, int nrEwid)
        {
            // Absence numbers run per contract type and person, not per contract; when there are
            // none yet, the result is 1.
            return baza.PolDajInt("select coalesce(max(NrAbsencji), 0) + 1 from KPAbsenc where TypUmowy=@0 AND NrEwid=@1", Razem(Znak(typUmowy), Liczba(nrEwid)));
        }

        /// <summary>Numery dokumentów symbolu w roku mają postać "kolejny/rok".</summary>
        public string DajKolejnyNrDokumentu(string syDokumentu, int rok)
        {
            // Reads every number of the symbol ending in "/rok" and keeps the largest integer
            // before the first slash; prefixes that do not parse are skipped. Example: "7/2024"
            // and "12/2024" give "13/2024", and no rows give "1/2024".
            DataTable dt = baza.PolDajDT_DA("select NrDokumentu from KPAbsenc where SyDokumentu=@0 AND NrDokumentu like @1",
                Razem(Tekst(syDokumentu), Tekst("%/" + rok)));
            int nr = 0;
            foreach (DataRow r in dt.Rows)
            {
                int n;
                string s = Convert.ToString(r[0]);
                if (int.TryParse(s.Substring(0, s.IndexOf('/')), out n) && n > nr) nr = n;
            }
            return (nr + 1).ToString() + "/" + rok;
        }

        private const string WOkresie = " AND DataOd<=@4 AND DataDo>=@3";

        public KPAbsenc[] DajAbsencjeWOkresie(int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            // The period bounds are @3 and @4, so the three key triples must come first.
            return Absencje("NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2" + WOkresie + (bezAnulowanych ? BezAnulowanych : ""),
                Razem(Liczba(nrEwid), Znak(typUmowy), Znak(podstDodat), Data(dataOd), Data(dataDo)));
        }

        public KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            return Absencje("NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2" + WOkresie + (bezAnulowanych ? BezAnulowanych : ""),
                Razem(Liczba(umowaId.NrEwid), Znak(Kod(umowaId.TypUmowy)), Tekst(umowaId.NrUmowy), Data(dataOd), Data(dataDo)));
        }

        public KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, bool bezAnulowanych)
        {
            // An open start or end is replaced by the minimum or maximum date, so a period with no
            // bounds returns every absence of the contract.
            return DajAbsencjeWOkresie(umowaId, okres.DataOd ?? XKPConst.DataMinimalna, okres.DataDo ?? XKPConst.DataMaksymalna, bezAnulowanych);
        }

        public KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            // The code filter runs in memory after the query, using exact ordinal string
            // comparison.
            return DajAbsencjeWOkresie(umowaId, dataOd, dataDo, bezAnulowanych).Where(a => a.kodAbsencji == kodAbs).ToArray();
        }

        public KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo, bool bezAnulowanych)
        {
            return DajAbsencjeWOkresie(nrEwid, typUmowy, podstDodat, dataOd, dataDo, bezAnulowanych).Where(a => a.kodAbsencji == kodAbs).ToArray();
        }

        public KPAbsenc[] DajAbsencjeWOkresie(PrzedzialCzasu okres, bool bezAnulowanych)
        {
            // Covers all persons, sorted by person and start date.
            return Absencje("DataOd<=@1 AND DataDo>=@0" + (bezAnulowanych ? BezAnulowanych : ""),
                Razem(Data(okres.DataOd ?? XKPConst.DataMinimalna), Data(okres.DataDo ?? XKPConst.DataMaksymalna)), " order by NrEwid, DataOd");
        }

        public KPAbsenc[] DajAbsencjeWOkresieOTypie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, string typSkPl)
        {
            // Only absences from dictionary 'A' whose component type equals typSkPl; cancelled
            // ones are always excluded.
            return Absencje("NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2" + WOkresie + BezAnulowanych + " AND KodAbsencji in (select KodSkl from XSlSkPl where SySlowSkPl='A' AND TypSkPl=@5)",
                Razem(Liczba(umowaId.NrEwid), Znak(Kod(umowaId.TypUmowy)), Tekst(umowaId.NrUmowy), Data(okres.DataOd ?? XKPConst.DataMinimalna),
                    Data(okres.DataDo ?? XKPConst.DataMaksymalna), Tekst(typSkPl)));
        }

        public KPAbsenc[] DajAbsencjeNaDzien(UmowaIdentyfikator umowaId, DateTime dzien)
        {
            // The day is both bounds, so every non-cancelled absence covering that date is
            // returned, hourly ones included.
            return DajAbsencjeWOkresie(umowaId, dzien.Date, dzien.Date, true);
        }

        public KPAbsenc[] DajAbsencjeNaDzienOKodzie(UmowaIdentyfikator umowaId, DateTime dzien, string kodAbs)
        {
            return DajAbsencjeNaDzien(umowaId, dzien).Where(a => a.kodAbsencji == kodAbs).ToArray();
        }

        public bool CzyIstniejeAbsencjaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien) { return DajAbsencjeNaDzien(umowaId, dzien).Length > 0; }

        public bool CzyIstniejeAbsencjaDziennaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien)
        {
            // A null Godzinowa counts as a day absence.
            return DajAbsencjeNaDzien(umowaId, dzien).Any(a => a.godzinowa != true);
        }

        /// <summary>Przedziały od-do absencji godzinowych w dniu.</summary>
        public PrzedzialCzasu[] DajCzasAbsencjiGodzinowychWDniu(UmowaIdentyfikator umowaId, DateTime dzien)
        {
            // Only hourly absences with both times set are used. Each time-of-day is placed on the
            // given day, so an hourly absence spanning several days yields the same hours on each
            // of them.
            return DajAbsencjeNaDzien(umowaId, dzien).Where(a => a.godzinowa == true && a.godzRozpocz.HasValue && a.godzZakoncz.HasValue)
                .Select(a => new PrzedzialCzasu(dzien.Date.Add(a.godzRozpocz.Value.TimeOfDay), dzien.Date.Add(a.godzZakoncz.Value.TimeOfDay))).ToArray();
        }

        /// <summary>Absencje chorobowe (typ C) osoby trwające w miesiącu.</summary>
        public KPAbsenc[] DajAbsencjeDoWyliczeniaPodstawyZasilku(int nrEwid, char typUmowy, char podstDodat, RokMiesiac rokMiesiac)
        {
            // Month bounds come from RokMiesiac; only type C components of dictionary 'A' are
            // included.
            return Absencje("NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2" + WOkresie + BezAnulowanych + " AND KodAbsencji in (select KodSkl from XSlSkPl where SySlowSkPl='A' AND TypSkPl='C')",
                Razem(Liczba(nrEwid), Znak(typUmowy), Znak(podstDodat), Data(rokMiesiac.PoczatekMiesiaca), Data(rokMiesiac.KoniecMiesiaca)));
        }

        /// <summary>Absencje osoby w okresie o składnikach klucza (XSlSkPl.KodSkl w kluczu składników KPSlKlZal).</summary>
        public KPAbsenc[] DajAbsencjeDlaKlucza(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, string kluczAbs, PrzedzialCzasu okres)
        {
            // Component codes come from the KPOpisKlZal rows of the key. @5 is the key, after the
            // period bounds at @3 and @4.
            return Absencje("NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2" + WOkresie + BezAnulowanych + " AND KodAbsencji in (select KodSkl from KPOpisKlZal where KodKlucza=@5)",
                Razem(Liczba(nrEwid), Znak(Kod(typUmowy)), Znak(Kod(grupaUmow)), Data(okres.DataOd ?? XKPConst.DataMinimalna), Data(okres.DataDo ?? XKPConst.DataMaksymalna), Tekst(kluczAbs)));
        }

        private KPAbsenc Poprzednia(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string warunek, object[] dodatkowe, DateTime dataOdAbsencji)
        {
            // Returns the latest non-cancelled absence that starts strictly before dataOdAbsencji.
            // warunek refers to @4 onward, and dodatkowe holds those triples in the same order.
            // The descending order makes FirstOrDefault return the latest start, or null when
            // there is none.
            return Absencje("TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataOd<@3" + BezAnulowanych + warunek,
                Razem(Znak(Kod(typUmowy)), Liczba(nrEwid), Znak(Kod(podstDodat)), Data(dataOdAbsencji), dodatkowe), " order by DataOd desc").FirstOrDefault();
        }

        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime dataOdAbsencji)
        {
            return Poprzednia(typUmowy, nrEwid, podstDodat, " AND KodAbsencji=@4", Tekst(kodAbs), dataOdAbsencji);
        }

        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            // Leaving out nrAbsencjiPomijany keeps the absence being edited from being found as
            // its own predecessor.
            return Poprzednia(typUmowy, nrEwid, podstDodat, " AND KodAbsencji=@4 AND NrAbsencji<>@5", Razem(Tekst(kodAbs), Liczba(nrAbsencjiPomijany)), dataOdAbsencji);
        }

        private const string OTypie = " AND KodAbsencji in (select KodSkl from XSlSkPl where SySlowSkPl='A' AND TypSkPl=@4)";

        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypu(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji)
        {
            return Poprzednia(typUmowy, nrEwid, podstDodat, OTypie, Tekst(typAbsencji), dataOdAbsencji);
        }

        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            return Poprzednia(typUmowy, nrEwid, podstDodat, OTypie + " AND NrAbsencji<>@5", Razem(Tekst(typAbsencji), Liczba(nrAbsencjiPomijany)), dataOdAbsencji);
        }

        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string[] typyAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            // Runs one query per type; among the hits, the latest start wins. On equal starts, the
            // earlier entry of typyAbsencji wins, because OrderByDescending keeps input order for
            // ties. An empty array gives null.
            return typyAbsencji.Select(t => DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, nrEwid, podstDodat, t, dataOdAbsencji, nrAbsencjiPomijany))
                .Where(a => a != null).OrderByDescending(a => a.dataOd).FirstOrDefault();
        }

        public KPAbsenc DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, string typAbsencji, DateTime dataDoAbsencji)
        {
            // Returns the first absence (earliest start, by the default order) that starts
            // strictly after dataDoAbsencji and whose code is kodAbs or whose type is typAbsencji.
            return Absencje("TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataOd>@3" + BezAnulowanych
                + " AND (KodAbsencji=@4 OR KodAbsencji in (select KodSkl from XSlSkPl where SySlowSkPl='A' AND TypSkPl=@5))",
                Razem(Znak(Kod(typUmowy)), Liczba(nrEwid), Znak(Kod(podstDodat)), Data(dataDoAbsencji), Tekst(kodAbs), Tekst(typAbsencji))).FirstOrDefault();
        }

        #endregion

        #region Zestawienia

        public void DajDaneZestawienieAbsencjiWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, DateTime dataOd, DateTime dataDo)
        {
            // The alias LiczbaDniKal matches the report table's column name.
            Wypelnij(dt, "select TypUmowy, NrEwid, NrUmowy, NrAbsencji, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, TrybUdzielenia, DniKalend LiczbaDniKal"
                + " from KPAbsenc where DataOd<=@1 AND DataDo>=@0" + BezAnulowanych + " order by NrEwid, DataOd",
                Razem(Data(dataOd.Date), Data(dataDo.Date)));
        }

        public void DajAbsencjeONiepoprawnymNrUmowyWgDatyAbs(DateTime? dataOd, DateTime? dataDo, DSAbsencjeZlyNrUmowyWgDaty ds)
        {
            // Subquery for the contract number that should hold on a given date. It looks for the
            // same person, type and group, started on or before the date and ending on or after it
            // (DataZakoncz, else DataUmowyDo, else 9999-12-31). With several matches, the largest
            // number is taken. {0} is filled with the absence's start or end column.
            const string UmowaWDniu = "(select max(u2.NrUmowy) from KPKUPiC u2 where u2.NrEwid=a.NrEwid AND u2.TypUmowy=a.TypUmowy AND u2.PodstDodat=a.PodstDodat"
                + " AND u2.DataUmowyOd<={0} AND coalesce(u2.DataZakoncz, u2.DataUmowyDo, '9999-12-31')>={0})";
            // Lists absences overlapping the period whose stored contract number differs from the
            // expected one on their first or last day, or for which no contract is found then
            // (null becomes ''). Example: an absence from 28 Jan to 3 Feb, stored under a contract
            // ending 31 Jan, with the next contract from 1 Feb, is listed because of its end date.
            baza.PolDajDS_DA("select * from (select a.TypUmowy, a.NrEwid, a.NrAbsencji, a.NrUmowy, a.KodAbsencji, a.DataOd, a.DataDo, s.TypSkPl TypAbsencji,"
                + " u.DataUmowyOd, u.DataUmowyDo, u.DataZakoncz, " + string.Format(UmowaWDniu, "a.DataOd") + " NrUmowyWinienBycPoczAbs, "
                + string.Format(UmowaWDniu, "a.DataDo") + " NrUmowyWinienBycKoniecAbs"
                + " from KPAbsenc a left join KPKUPiC u on u.NrEwid=a.NrEwid AND u.TypUmowy=a.TypUmowy AND u.NrUmowy=a.NrUmowy left join XSlSkPl s on s.KodSkl=a.KodAbsencji"
                + " where a.DataDo>=@0 AND a.DataOd<=@1) x where coalesce(NrUmowyWinienBycPoczAbs, '')<>NrUmowy OR coalesce(NrUmowyWinienBycKoniecAbs, '')<>NrUmowy order by NrEwid, DataOd",
                ds.KPAbsenc.TableName, ds, Razem(Data(dataOd ?? XKPConst.DataMinimalna), Data(dataDo ?? XKPConst.DataMaksymalna)));
        }

        #endregion
    }
}
