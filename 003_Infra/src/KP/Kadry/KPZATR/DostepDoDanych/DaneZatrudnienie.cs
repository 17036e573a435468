// Dostęp do danych zatrudnienia (umowy KPKUPiC, historia pracy KPKHP, tytuły ubezpieczeń
// KPKUPiCUZUS z zasadami składek KPSlSklZUS). Brakował w częściach; metody z wywołań w
// CntrlZatrudnienie, zapytania w układzie klas dziedzinowych KP (parametry @0, @1, ...).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Kadry.KPZATR.DostepDoDanych
{
    /// <summary>
    /// Dane umów osób i historii ich warunków zatrudnienia.
    /// </summary>
    public class DaneZatrudnienie : IDaneZatrudnienie
    {
        /// <summary>
        /// Database access used only by the raw SQL queries in this class (DajUmowy,
        /// DajNastepnaUmowe, DajUmowyOplacajaceSkladkiEmerytalne); the other methods go through
        /// static methods or instance methods of KPKUPiC and KPKHP.
        /// </summary>
        private DostepBd baza = null;

        public DaneZatrudnienie(DostepBd baza)
        {
            this.baza = baza;
        }

        #region Parametry

        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// A null text is bound as an empty string, and the size is never below 1: "" gives size 1
        /// and "abc" gives size 3.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c, DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>Kod grupy umów ('P'/'D'); grupa pusta lub "wszystkie" - null (bez warunku).</summary>
        private static char? KodGrupy(TypUmowyOPraceEnum? grupa)
        {
            if (!grupa.HasValue) return null;
            int w = (int)grupa.Value;
            // Maps the enum's integer value: 0 or 10–19 give 'P', 1 or 20–29 give 'D', and
            // anything else, such as 5 or 30, gives null, so no group condition is applied.
            if (w == 0 || (w >= 10 && w < 20)) return 'P';
            if (w == 1 || (w >= 20 && w < 30)) return 'D';
            return null;
        }

        /// <summary>Kod typu umowy; typ pusty lub "oba" - null (bez warunku).</summary>
        private static char? KodTypu(TypUmowyEnum? typ)
        {
            if (!typ.HasValue || typ.Value == TypUmowyEnum.Oba) return null;
            // Only the first character of the type's code is used as the TypUmowy column value.
            return typ.Value.DajKod()[0];
        }

        /// <summary>
        /// Umowy KPKUPiC wg filtrów (null - bez warunku), obowiązujące choć jeden dzień okresu
        /// (okres null - wszystkie; brak granicy - bez ograniczenia z tej strony), wg osoby i daty rozpoczęcia.
        /// </summary>
        private KPKUPiC[] DajUmowy(int? nrEwid, char? typUmowy, char? podstDodat, PrzedzialCzasu okres)
        {
            // An open lower or upper bound becomes XKPConst.DataMinimalna or DataMaksymalna, and
            // .Date drops any time of day, so both bounds compare whole days.
            DateTime od = okres != null && okres.DataOd.HasValue ? okres.DataOd.Value.Date : XKPConst.DataMinimalna;
            DateTime @do = okres != null && okres.DataDo.HasValue ? okres.DataDo.Value.Date : XKPConst.DataMaksymalna;
            // The overlap test takes the contract's end as DataZakoncz, then DataUmowyDo, then
            // open-ended. For a period of 2023-03-01..2023-03-31, a contract starting 2023-03-15
            // with no end dates matches, but one ending 2023-02-28 does not.
            string sql = "select " + KPKUPiC.Kolumny + " from KPKUPiC where DataUmowyOd<=@4 AND coalesce(DataZakoncz, DataUmowyDo, '9999-12-31')>=@3";
            if (nrEwid.HasValue) sql += " AND NrEwid=@0";
            if (typUmowy.HasValue) sql += " AND TypUmowy=@1";
            if (podstDodat.HasValue) sql += " AND PodstDodat=@2";
            // All five parameters are always bound in fixed positions, so the @0..@4 indexes stay
            // valid whichever optional conditions were appended. Rows are ordered by person, then
            // by start date.
            DataTable dt = baza.PolDajDT_DA(sql + " order by NrEwid, DataUmowyOd",
                Razem(Liczba(nrEwid ?? 0), Znak(typUmowy ?? '1'), Znak(podstDodat ?? 'P'), Data(od), Data(@do)));
            List<KPKUPiC> w = new List<KPKUPiC>();
            foreach (DataRow r in dt.Rows) w.Add(KPKUPiC.DataRow2KPKUPiC(r));
            return w.ToArray();
        }

        private static KrotkieDaneUmowy[] Krotkie(KPKUPiC[] umowy)
        {
            List<KrotkieDaneUmowy> w = new List<KrotkieDaneUmowy>();
            foreach (KPKUPiC u in umowy) w.Add(KPKUPiC.DajKrotkieDaneUmowy(u));
            return w.ToArray();
        }

        #endregion

        /// <summary>
        /// dzien.Date strips the time, so a call at 14:30 finds the entry whose change date is that
        /// day.
        /// </summary>
        public KPKHP DajWierszHistoriaPracy(UmowaIdentyfikator umowaId, DateTime dzien)
        {
            return KPKHP.DajObiekt(umowaId.NrEwid, umowaId.TypUmowyKod, umowaId.NrUmowy, dzien.Date);
        }

        public void ZmienHistoriePracy(KPKHP kphp)
        {
            // Persistence is done by the entity's own Modyfikuj; baza is not involved.
            kphp.Modyfikuj();
        }

        public void DopiszHistoriePracy(KPKHP kphp)
        {
            // Inserts through the entity's own Dopisz, as opposed to Modyfikuj above, which
            // changes an existing entry.
            kphp.Dopisz();
        }

        public KPKUPiC DajUmowe(UmowaIdentyfikator umowaId)
        {
            // KPKUPiC.DajObiekt takes type first, then person, then number, which is not the order
            // of the identifier's properties.
            return KPKUPiC.DajObiekt(umowaId.TypUmowyKod, umowaId.NrEwid, umowaId.NrUmowy);
        }

        public KrotkieDaneUmowy DajUmoweKrotkieDane(UmowaIdentyfikator umowaId)
        {
            return KPKUPiC.DajKrotkieDaneUmowy(umowaId);
        }

        public UmowaIdentyfikator DajUmoweWaznaNaDzien(UmowaIdentyfikator umowaZrodlowa, DateTime dzien)
        {
            KPKUPiC zrodlowa = DajUmowe(umowaZrodlowa);
            if (zrodlowa == null) return null;
            // Looks up a contract of the same person, type and group as the source that is valid
            // on the given day, so the result may be the source itself or another contract.
            KPKUPiC u = KPKUPiC.DajObiekt(zrodlowa.typUmowy, zrodlowa.nrEwid, zrodlowa.podstDodat, dzien.Date);
            return u == null ? null : u.DajIdentyfikator();
        }

        public UmowaIdentyfikator DajUmoweWaznaNaDzien(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, DateTime dzien)
        {
            // A one-day period sets both bounds to dzien.Date, so the overlap test reduces to
            // start <= day <= end.
            KPKUPiC[] umowy = DajUmowy(nrEwid, KodTypu(typUmowy), KodGrupy(podstDodat), new PrzedzialCzasu(dzien.Date, dzien.Date));
            // Przy kilku umowach ważnych w dniu - najpóźniej rozpoczęta (lista jest wg daty rozpoczęcia).
            return umowy.Length == 0 ? null : umowy[umowy.Length - 1].DajIdentyfikator();
        }

        public UmowaIdentyfikator DajPoprzedniaUmowe(UmowaIdentyfikator umowaWzorcowa)
        {
            return KPKUPiC.DajPoprzedniaUmowe(umowaWzorcowa);
        }

        public UmowaIdentyfikator DajNastepnaUmowe(UmowaIdentyfikator umowaWzorcowa)
        {
            KPKUPiC u = DajUmowe(umowaWzorcowa);
            if (u == null) return null;
            // The comparison is strictly later, so a contract starting on the same day as the
            // pattern is not returned. The ascending order makes the first row the nearest later
            // one.
            DataTable dt = baza.PolDajDT_DA("select " + KPKUPiC.Kolumny + " from KPKUPiC where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@2 AND DataUmowyOd>@3 order by DataUmowyOd",
                Razem(Znak(u.typUmowy), Liczba(u.nrEwid), Znak(u.podstDodat), Data(u.dataUmowyOd)));
            return dt.Rows.Count == 0 ? null : KPKUPiC.DataRow2KPKUPiC(dt.Rows[0]).DajIdentyfikator();
        }

        public UmowaIdentyfikator DajPierwszaUmoweWCiaglosci(UmowaIdentyfikator umowaWzorcowa)
        {
            return KPKUPiC.DajPierwszaUmoweWCiaglosci(umowaWzorcowa);
        }

        public UmowaIdentyfikator DajOstatniaUmoweWRoku(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, int rok)
        {
            // A contract that started in an earlier year and runs into rok still overlaps the
            // year, so it can be returned.
            KPKUPiC[] umowy = DajUmowy(nrEwid, KodTypu(typUmowy), KodGrupy(podstDodat), new PrzedzialCzasu(new DateTime(rok, 1, 1), new DateTime(rok, 12, 31)));
            return umowy.Length == 0 ? null : umowy[umowy.Length - 1].DajIdentyfikator();
        }

        public KrotkieDaneUmowy DajPropozycjeUmowy(WarunkiPropozycjiUmowy warunki)
        {
            // A null contract type is widened to Oba, meaning no type restriction.
            return KPKUPiC.DajDomyslnaUmowe(warunki.NrEwid, warunki.TypUmowy ?? TypUmowyEnum.Oba, warunki.TypUmowyOPrace, warunki.PrzedzialCzasu);
        }

        public KrotkieDaneUmowy[] DajDomyslneUmowy(TypUmowyEnum? typUmowyFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, PrzedzialCzasu przedzialCzasuFiltr)
        {
            List<KrotkieDaneUmowy> w = new List<KrotkieDaneUmowy>();
            List<int> osoby = new List<int>();
            // Collects each person once, in ascending NrEwid order, because DajUmowy sorts by
            // person first.
            foreach (KPKUPiC u in DajUmowy(null, KodTypu(typUmowyFiltr), KodGrupy(typUmowyOPraceFiltr), przedzialCzasuFiltr))
                if (!osoby.Contains(u.nrEwid)) osoby.Add(u.nrEwid);
            foreach (int nrEwid in osoby)
            {
                KrotkieDaneUmowy k = KPKUPiC.DajDomyslnaUmowe(nrEwid, typUmowyFiltr ?? TypUmowyEnum.Oba,
                    KodGrupy(typUmowyOPraceFiltr).HasValue ? typUmowyOPraceFiltr : null, przedzialCzasuFiltr);
                // People for whom no default contract is found are skipped, so the result can be
                // shorter than the list of people.
                if (k != null) w.Add(k);
            }
            return w.ToArray();
        }

        public UmowaIdentyfikator[] DajUmowyOplacajaceSkladkiEmerytalne(PrzedzialCzasu okresWaznosciUmow)
        {
            // Open bounds are widened to the XKPConst limits, in the same way as in DajUmowy.
            DateTime od = okresWaznosciUmow != null && okresWaznosciUmow.DataOd.HasValue ? okresWaznosciUmow.DataOd.Value.Date : XKPConst.DataMinimalna;
            DateTime @do = okresWaznosciUmow != null && okresWaznosciUmow.DataDo.HasValue ? okresWaznosciUmow.DataDo.Value.Date : XKPConst.DataMaksymalna;
            // Umowa obowiązująca w okresie, z tytułem ubezpieczenia ważnym w okresie, dla którego
            // zasady składek (ostatnia zmiana nie późniejsza niż koniec okresu) każą opłacać
            // składkę emerytalną ('OE') płatnikowi lub ubezpieczonemu.
            DataTable dt = baza.PolDajDT_DA("select distinct u.TypUmowy, u.NrEwid, u.NrUmowy from KPKUPiC u"
                + " inner join KPKUPiCUZUS z on z.TypUmowy=u.TypUmowy AND z.NrEwid=u.NrEwid AND z.NrUmowy=u.NrUmowy"
                + " where u.DataUmowyOd<=@1 AND coalesce(u.DataZakoncz, u.DataUmowyDo, '9999-12-31')>=@0"
                + " AND z.OkresOd<=@1 AND coalesce(z.OkresDo, '9999-12-31')>=@0"
                + " AND exists (select 1 from KPSlSklZUS s where s.KodUbZUS=z.KodUbZUS AND s.StatusUb=z.StatusUb AND s.TypSkladki='OE'"
                + " AND (coalesce(s.ObowPlatnik, 'N')<>'N' OR coalesce(s.ObowUbezp, 'N')<>'N')"
                + " AND s.DataZmiany=(select max(s2.DataZmiany) from KPSlSklZUS s2 where s2.KodUbZUS=s.KodUbZUS AND s2.StatusUb=s.StatusUb AND s2.TypSkladki='OE' AND s2.DataZmiany<=@1))"
                + " order by u.NrEwid, u.TypUmowy, u.NrUmowy",
                Razem(Data(od), Data(@do)));
            List<UmowaIdentyfikator> w = new List<UmowaIdentyfikator>();
            foreach (DataRow r in dt.Rows)
                w.Add(new UmowaIdentyfikator(Convert.ToInt32(r["NrEwid"]), Convert.ToString(r["TypUmowy"]).Trim(), Convert.ToString(r["NrUmowy"]).Trim()));
            return w.ToArray();
        }

        public KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(int nrEwid, PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr)
        {
            // Both overloads run the same query and return contracts ordered by person, then by
            // start date. This one fixes the person, the next covers everyone.
            return Krotkie(DajUmowy(nrEwid, KodTypu(typUmowyFiltr), KodGrupy(typUmowyOPraceFiltr), przedzialCzasuFiltr));
        }

        public KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr)
        {
            return Krotkie(DajUmowy(null, KodTypu(typUmowyFiltr), KodGrupy(typUmowyOPraceFiltr), przedzialCzasuFiltr));
        }

        public bool CzyOsobaMaUmowe(int nrEwid)
        {
            // Delegates to KPKUPiC without any date or type filter.
            return KPKUPiC.CzyJestUmowa(nrEwid);
        }
    }
}
