/*
 * Manages PPK data for payroll: it opens the PPK dialogs, loads institution and per-employee event
 * rows into a DSPPK dataset, and works out each employee's PPK status from those events. It also
 * builds monthly contribution and correction rows from payroll components, merges them for export,
 * qualifies employees for enrolment by days worked and age, and assembles PIT report rows. The
 * only shared state is the permission object from the constructor. It is passed to the forms and
 * to the payroll and employment controllers, and its Login stamps the written rows. Every
 * multi-step write runs in an ITransakcjaBD and calls ZatwierdzPrzyDispose as the last step inside
 * the using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;


using Infra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;
using Infra.Formy;
using Infra.Typy;
using Infra.Obliczenia;

namespace Infra.KP.PPK
{
    [InfraExecutable("PPK", "PPK")]
    public class CntrlPPK
    {
        /// <summary>
        /// Permission object set once in the constructor; it is handed to the forms and to other
        /// controllers, and its Login is recorded as the operator on contribution and correction
        /// rows.
        /// </summary>
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;

        public CntrlPPK(Infra.Bezpieczenstwo.Uprawnienia pUpr)
        {
            upr = pUpr;
        }

        /// <summary>
        /// Static factory that builds a new controller on every call, with no caching.
        /// </summary>
        public static CntrlPPK DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia pUpr)
        {
            return new CntrlPPK(pUpr);
        }

        [InfraExecutable("PPK", "PPK: Uczestnicy PPK")]
        public void PokazUczestnicyPPK()
        {
            // The form receives this controller so it can call back into it; the using block
            // disposes the form once the modal dialog closes.
            using (FrmUczestnicyPPK wUczestnicyPPK = new FrmUczestnicyPPK(upr, this))
                wUczestnicyPPK.ShowDialog();
        }


        [InfraExecutable("PPK", "PPK: Słownik instytucji PPK")]
        public void PokazSlownik()
        {
            using (FrmPPK wfrmPPK = new FrmPPK(upr, this))
                wfrmPPK.ShowDialog();
        }

        /// <summary>
        /// Clearing first means the table holds only this load's rows; the same dataset instance
        /// that was passed in is returned.
        /// </summary>
        public DSPPK GetDataXFirmaCechyPPK(DSPPK dsPPK)
        {
            dsPPK.XFirmaCechyPPK.Clear();
            XFirmaCechyPPK.DajWszystkoDoGrida(dsPPK);
            return dsPPK;
        }

        public void UsunPPK(XFirmaCechyPPK xFirmaCechyPPK)
        {
            // Event rows that reference the institution's id are deleted before the institution
            // itself, inside one transaction; the commit call is reached only when both deletes
            // return without throwing.
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                KPKOP_PPK.UsunDlaIdPPK(xFirmaCechyPPK.idPPK);
                xFirmaCechyPPK.Usun();
                tbd.ZatwierdzPrzyDispose();
            }
        }

        public void DajAktualnyKPKOP_PPKOsobyNaDzien(string idPPK, int nrEwid, DateTime data, out KPKOP_PPK ostatniWpis, out KPKOP_PPK ostatniZgloszonyWpis)
        {
            // Both outputs start as null, so a caller gets null/null when the employee has no
            // summary row or no events.
            ostatniWpis = null;
            ostatniZgloszonyWpis = null;
            // 1. Załaduj wpisy o pracownikach:
            var ds = new DSPPK();
            // The summary rows are built only from events dated on or before data, so an employee
            // whose first event is later than data is not found below.
            DajKPKOP_PPK_OSOBYIZdarzenia(idPPK, data, ds);
            // 2. Wybierz wszystkie wpisy dot. pracownika i posortuj je po dacie malejąco
            var osoba = ds.KPKOP_PPK_OSOBY.FindByNrEwidIdPPK(nrEwid, idPPK);
            if (osoba != null)
            {
                // The employee's event rows are child rows of the summary row and are ordered
                // newest first, so index 0 is the latest change.
                var zdarzenia = osoba.GetKPKOP_PPKRows().OrderByDescending(r => r.DataPrzystapieniaZmiany).ToArray();
                if (zdarzenia.Length > 0)
                {
                    ostatniWpis = KPKOP_PPK.DataRow2KPKOP_PPK(zdarzenia[0]);
                    // When the newest row is not reported, the loop scans in descending date
                    // order, so the first reported row it meets is the most recent reported one.
                    if (ostatniWpis.zgloszono.Value)
                        ostatniZgloszonyWpis = ostatniWpis;
                    else
                    {
                        for (int i = 0; i < zdarzenia.Length; i++)
                        {
                            if (zdarzenia[i].Zgloszono)
                            {
                                ostatniZgloszonyWpis = KPKOP_PPK.DataRow2KPKOP_PPK(zdarzenia[i]);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the PPK contribution and correction rows for one institution, register and
        /// month. It validates the payroll key parameter and collects the S3PPK component totals
        /// per employee from that month's payroll lists. It then deletes earlier rows for the same
        /// institution, year, month and register, and writes new rows in one transaction. Each
        /// employee with at least one S3PPK component is checked against their event summary as of
        /// month end.
        /// </summary>
        internal void TworzSkladki(string idPPK, char rejestrLP, RokMiesiac rokMiesiac, DateTime dataPrzekazania, string parJakWplaty)
        {
            // Sprawdz wpis w  ParGlob (Kadry-Płace) -// 	wartość "Klucz podstawy składki chorobowej i wypadkowej"
            var klZala = KPParGlob.DajWartosc(0, "GFKZUSCW");
            // Fails before any reading or writing when the key is empty or is not found in the key
            // dictionary.
            if (string.IsNullOrEmpty(klZala)
                    || !XInfra.XKPSlowniki.KPSlKlZal.CzyIstnieje(klZala))
                throw new InvalidOperationException("W parametrach modułu Kadry-Płacę nie określono klucza \"Klucz podstawy składki chorobowej i wypadkowej\", lub wpisany klucz nie istnieje. Proszę uzupełnić wartość.");

            var wCntrlListaPlac = new KP.ListaPlac.CntrlListaPlac(upr);
            // Pobierz daty ostatnich list płac pracowników, którzy mieli wypłatę w wybranym rejestrze i miesiącu, inne niż dodatek kwartalny:
            var dsWarunki = new KP.ListaPlac.Wydruki.DSWarunkiWydrukuListyPlac();
            // Fills dsWarunki.KPWyplatyRejestr with the payroll lists of this register and month;
            // each row names one list whose components are read below.
            Dziedzinowa.KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0(rejestrLP, rokMiesiac, dsWarunki.KPWyplatyRejestr);

            var lstSkladnikiPPK = new List<Dziedzinowa.KPWyplatySkladniki>();

            // Dla każdego wpisu obliczeniowego:
            foreach (var wRejestr in dsWarunki.KPWyplatyRejestr)
            {
                // Loads all components of one payroll list, identified by period, year, month,
                // first character of the register and list number, and converts the rows to
                // objects.
                var rej = Bazy.Narzedzia.DataTable2Obiekt(Dziedzinowa.KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListy(new DataSet(), wRejestr.OkresO, wRejestr.RokObrach, wRejestr.McObrach, wRejestr.RejestrLP[0], wRejestr.NrListy),
                    Dziedzinowa.KPWyplatySkladniki.DataRow2KPWyplatySkladniki);
                lstSkladnikiPPK.AddRange(rej);
            }

            // The prefix match ignores case, and amounts are summed per employee and stored code.
            // For example, two S3PPK1 rows of 50 and 30 for one employee give a single entry of
            // 80. The query reads nrEwid.Value and wartoscBilansowa.Value, so both must be set.
            var sumPPKiNrEwod = from s in lstSkladnikiPPK
                                where s.kodSkPl.StartsWith("S3PPK", StringComparison.CurrentCultureIgnoreCase)
                                group s by new { NrEwid = s.nrEwid.Value, KodSkPl = s.kodSkPl } into grupa
                                select new
                                {
                                    NrEwid = grupa.Key.NrEwid,
                                    KodSkPl = grupa.Key.KodSkPl,
                                    Kwota = grupa.Sum(g => g.wartoscBilansowa.Value)
                                };

            // The lookup gives each employee's code totals, and nrPrac lists every employee who
            // has at least one S3PPK component in the month.
            var sumPPKiNrEwodLookUp = sumPPKiNrEwod.ToLookup(w => w.NrEwid, w => w);
            var nrPrac = sumPPKiNrEwod.Select(w => w.NrEwid).Distinct().ToArray();

            // Zdarzenia 
            var dsZdarzeniaPPK = new DSPPK();
            // Statuses are taken as of the last day of the month, so events later in the following
            // months do not affect this run.
            DajKPKOP_PPK_OSOBYIZdarzenia(idPPK, rokMiesiac.KoniecMiesiaca, dsZdarzeniaPPK);

            // All deletes and inserts share one transaction; an exception thrown for any employee
            // happens before the commit at the end.
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                // Ponowne naliczenie miesiąca zastępuje wcześniejsze wiersze (jak zmiana wpisu PPK: usunięcie i dopisanie).
                PPKSkladki.UsunDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, rejestrLP);
                PPKKorekty.UsunDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, rejestrLP);
                // Dla każdej osoby: z umową w miesiącu powstawania wpisu - policz podstawę z ostatniej płacy
                foreach (var nrEwid in nrPrac)
                {
                    // This is the summary row copied from the employee's latest event on or before
                    // month end.
                    var zdarzenia = dsZdarzeniaPPK.KPKOP_PPK_OSOBY.FindByNrEwidIdPPK(nrEwid, idPPK);
                    // Any employee with a PPK component but whose latest event is unreported stops
                    // the whole run before anything is written; FindBy returns null for an
                    // employee without events, who is skipped as not active.
                    if (zdarzenia == null)
                        continue;
                    if (!zdarzenia.Zgloszono)
                        throw new InvalidOperationException(string.Format("Osoba {0} {1} ma nieprzekazane zdarzenie do PPK. Zdarzenie: {2}, data zdarzenia {3}",
                            zdarzenia.NrEwid, zdarzenia.IsNazwiskoImieNull() ? "" : zdarzenia.NazwiskoImie, zdarzenia.Zdarzenie, zdarzenia.DataPrzystapieniaZmiany.ToShortDateString()));

                    // Sprawdź czy osoba jest aktywna PPK
                    var statusPPK = DajStatusWgZdarzenia(zdarzenia.Zdarzenie, zdarzenia.Zgloszono);
                    // Because Zgloszono is already true here, a REJESTRACJA event maps to Aktywny;
                    // refusal, resignation, end of employment and unknown events skip the
                    // employee.
                    if (statusPPK != StatusPPKEnum.Aktywny)
                        continue;
                    // Sprawdź czy indywidualna wpłata obniżona
                    bool obnizonaWP = false;
                    // The reduced flag is set only for an individual rate below 2, for example 1.5
                    // with CzyIndywWplata true; the flag is written as '1' or '0'.
                    if (zdarzenia.CzyIndywWplata && zdarzenia.IndywWplataProcent < 2)
                        obnizonaWP = true;

                    // Keys are upper-cased so TryGetValue finds codes stored in any case; a code
                    // the employee did not have leaves its variable at 0.
                    var slownikPPK = sumPPKiNrEwodLookUp[nrEwid].ToDictionary(s => s.KodSkPl.ToUpper(), s => s.Kwota);
                    decimal s1, s2, s3, s4;
                    slownikPPK.TryGetValue("S3PPK1", out s1);
                    slownikPPK.TryGetValue("S3PPK2", out s2);
                    slownikPPK.TryGetValue("S3PPK3", out s3);
                    slownikPPK.TryGetValue("S3PPK4", out s4);

                    // The contribution base comes from the payroll controller, using the key
                    // parameter checked at the start and the 'B' argument.
                    decimal podstawaPPK = wCntrlListaPlac.SK_MK(nrEwid, rejestrLP, rokMiesiac, klZala, 'B');

                    // Sprawdź czy nie jest zwrotem skladek
                    if (s1 > 0 || s2 > 0 || s3 > 0 || s4 > 0 || (s1 == 0 && s2 == 0 && s3 == 0 && s4 == 0))
                    {
                        // A contribution row is written when any amount is positive or all four
                        // are zero. Negative amounts are clamped to 0 here. For example, s1 = 100
                        // and s2 = -20 give a row with 100 and 0.
                        var skladka = new PPKSkladki();
                        skladka.idPPK = idPPK;

                        skladka.rok = rokMiesiac.Rok;
                        skladka.mies = rokMiesiac.Miesiac;
                        skladka.nrEwid = nrEwid;
                        skladka.skladkaPodZak = Math.Max(0, s1);
                        skladka.skladkaPodUcz = Math.Max(0, s2);
                        skladka.skladkaDodZak = Math.Max(0, s3);
                        skladka.skladkaDodUcz = Math.Max(0, s4);
                        skladka.podstawaSkladek = podstawaPPK;
                        // The tax computation date is set only when the parameter is "1"; the
                        // transfer date is always set.
                        if (parJakWplaty == "1")
                            skladka.dataObliczeniaPodatku = dataPrzekazania;
                        skladka.dataPrzekazaniaPliku = dataPrzekazania;
                        skladka.podstSkladkaObnizona = obnizonaWP ? '1' : '0';
                        skladka.rejestrLP = rejestrLP;
                        skladka.oper = upr.Login;
                        skladka.dataCzas = DateTime.Now;
                        skladka.Dopisz();
                    }
                    // A correction row is written when any amount is negative, keeping only the
                    // negative parts. With s1 = 100 and s2 = -20 it holds 0 and -20, so mixed
                    // signs produce both a contribution row and a correction row with the same
                    // base.
                    if (s1 < 0 || s2 < 0 || s3 < 0 || s4 < 0)
                    {
                        var korekta = new PPKKorekty();
                        korekta.idPPK = idPPK;
                        korekta.nrEwid = nrEwid;
                        korekta.rok = rokMiesiac.Rok;
                        korekta.mies = rokMiesiac.Miesiac;
                        korekta.skladkaPodZak = Math.Min(0, s1);
                        korekta.skladkaPodUcz = Math.Min(0, s2);
                        korekta.skladkaDodZak = Math.Min(0, s3);
                        korekta.skladkaDodUcz = Math.Min(0, s4);
                        korekta.podstawaSkladek = podstawaPPK;
                        if (parJakWplaty == "1")
                            korekta.dataObliczeniaPodatku = dataPrzekazania;
                        korekta.dataPrzekazaniaPliku = dataPrzekazania;
                        korekta.podstSkladkaObnizona = obnizonaWP ? '1' : '0';
                        korekta.rejestrLP = rejestrLP;
                        korekta.oper = upr.Login;
                        korekta.dataCzas = DateTime.Now;
                        korekta.Dopisz();
                    }
                }

                // Commits the deletes and all rows written for the month together.
                tbd.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// For register 'W', contribution and correction rows from registers 'P' and 'C' are merged
        /// into one row per employee. For any other register, the rows are loaded into ds directly.
        /// The target tables are not cleared here, so the caller decides whether ds starts empty.
        /// </summary>
        public void DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(string idPPK, RokMiesiac rokMiesiac, char rejestrLP, DSPPK ds)
        {
            if (rejestrLP == 'W')
            {
                // Pobierz dane wypłat w rejestrach i nieobliczonych
                var dsRoboczy = new DSPPK();
                // 'P' rows are loaded before 'C' rows into a separate working dataset, so ds
                // receives only merged rows.
                PPKSkladki.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, 'P', dsRoboczy);
                PPKKorekty.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, 'P', dsRoboczy);
                PPKSkladki.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, 'C', dsRoboczy);
                PPKKorekty.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, 'C', dsRoboczy);

                // Grouping by employee collects that employee's rows from both registers.
                var skladkiGrupowane = from r in dsRoboczy.PPKSkladki
                                       group r by r.NrEwid into grupa
                                       select new { NrEwid = grupa.Key, Dane = grupa.ToArray() };

                foreach (var s in skladkiGrupowane)
                {
                    var nowyWiersz = ds.PPKSkladki.NewPPKSkladkiRow();
                    var skladka = s.Dane[0];
                    // The first row supplies every copied field, including non-amount columns.
                    // When a second row exists, its four amounts and its base are added on top.
                    // For example, bases of 4000 and 1000 become 5000.
                    Bazy.Narzedzia.KopiujWiersz(skladka, nowyWiersz);
                    if (s.Dane.Length > 1)
                    {
                        var skladkaDopelnieniaWP = s.Dane[1];
                        nowyWiersz.SkladkaPodZak += skladkaDopelnieniaWP.SkladkaPodZak;
                        nowyWiersz.SkladkaPodUcz += skladkaDopelnieniaWP.SkladkaPodUcz;
                        nowyWiersz.SkladkaDodZak += skladkaDopelnieniaWP.SkladkaDodZak;
                        nowyWiersz.SkladkaDodUcz += skladkaDopelnieniaWP.SkladkaDodUcz;
                        nowyWiersz.PodstawaSkladek += skladkaDopelnieniaWP.PodstawaSkladek;
                    }
                    ds.PPKSkladki.AddPPKSkladkiRow(nowyWiersz);
                }

                // Corrections are merged the same way as contributions, one row per employee.
                var korektyGrupowane = from r in dsRoboczy.PPKKorekty
                                       group r by r.NrEwid into grupa
                                       select new { NrEwid = grupa.Key, Dane = grupa.ToArray() };

                foreach (var s in korektyGrupowane)
                {
                    var nowyWiersz = ds.PPKKorekty.NewPPKKorektyRow();
                    var skladka = s.Dane[0];
                    Bazy.Narzedzia.KopiujWiersz(skladka, nowyWiersz);
                    if (s.Dane.Length > 1)
                    {
                        var skladkaDopelnieniaWP = s.Dane[1];
                        nowyWiersz.SkladkaPodZak += skladkaDopelnieniaWP.SkladkaPodZak;
                        nowyWiersz.SkladkaPodUcz += skladkaDopelnieniaWP.SkladkaPodUcz;
                        nowyWiersz.SkladkaDodZak += skladkaDopelnieniaWP.SkladkaDodZak;
                        nowyWiersz.SkladkaDodUcz += skladkaDopelnieniaWP.SkladkaDodUcz;
                        nowyWiersz.PodstawaSkladek += skladkaDopelnieniaWP.PodstawaSkladek;
                    }
                    ds.PPKKorekty.AddPPKKorektyRow(nowyWiersz);
                }

            }
            else
            {
                // Pobierz dane wypłat na podsatwia zgłoszenia
                PPKSkladki.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, rejestrLP, ds);
                // No merging applies to 'P' or 'C' themselves; their stored rows go straight into
                // ds.
                PPKKorekty.DajWszystkoDlaIdPPKRokMiesiacRejestrLp(idPPK, rokMiesiac.Rok, rokMiesiac.Miesiac, rejestrLP, ds);
            }
        }


        public bool CzySaPracownicy(string idPPK)
        {
            var ds = new DataSet();
            // Loads into a plain DataSet and reads the table by the name "KPKOP_PPK"; the result
            // is true when at least one latest-entry row exists.
            KPKOP_PPK.DajOstatnieWpisyDlaIdPPK(idPPK, ds);
            return ds.Tables["KPKOP_PPK"].Rows.Count > 0;
        }

        public XFirmaCechyPPK DajDomyslnaInstytucjePPK()
        {
            // Returns the institution object marked active.
            return XFirmaCechyPPK.DajObiektAktywny();
        }

        public string DajDomyslneIdPPK()
        {
            var xFirmyCechyPPK = DajDomyslnaInstytucjePPK();
            // Gives null rather than throwing when no active institution exists.
            return xFirmyCechyPPK == null ? null : xFirmyCechyPPK.idPPK;
        }


        public DSPPK DajXFirmaCechyPPK(DSPPK ds)
        {
            ds.XFirmaCechyPPK.Clear();
            XFirmaCechyPPK.DajWszystko(ds);
            // Each name is prefixed with its id and a hyphen, so id A1 with name Fund shows as
            // A1-Fund. Because the table is cleared and reloaded first, repeated calls do not
            // stack prefixes.
            for (int i = 0; i < ds.XFirmaCechyPPK.Rows.Count; i++)
            {
                // Dopisz IdPPK przed nazwę instytucji
                ds.XFirmaCechyPPK.Rows[i]["NazwaPPK"] = ds.XFirmaCechyPPK.Rows[i]["IdPPK"].ToString() + "-" + ds.XFirmaCechyPPK.Rows[i]["NazwaPPK"].ToString();
            }

            return ds;
        }

        public DSPPK DajKPKopPPK(string pIdPPK, DSPPK ds)
        {
            // Clears first so the table holds only the latest entries for this institution.
            ds.KPKOP_PPK.Clear();
            KPKOP_PPK.DajOstatnieWpisyDlaIdPPK(pIdPPK, ds);
            return ds;
        }

        /// <summary>
        /// Builds one KPKOP_PPK_OSOBY summary row per employee from that employee's events up to
        /// dataStanuPPK; a null date means all events. The summary copies the latest event, and it
        /// takes IdEPPK and the account from the latest REJESTRACJA event. The status text comes
        /// from the latest event, or from the latest reported event when the newest event is still
        /// unreported.
        /// </summary>
        public DSPPK DajKPKOP_PPK_OSOBYIZdarzenia(string pIdPPK, DateTime? dataStanuPPK, DSPPK ds)
        {
            // DateTime? dataStanuPPK - data stanu na dzien dataStanuPPK lub do ostatniego zdarzenia jeżeli 
            if (!dataStanuPPK.HasValue)
                dataStanuPPK = DateTime.MaxValue;

            // Both tables are cleared, and all events are reloaded after that, so KPKOP_PPK holds
            // every event while the summaries use only the dated subset.
            ds.KPKOP_PPK_OSOBY.Clear();
            ds.KPKOP_PPK.Clear();

            KPKOP_PPK.DajWszystkoDlaIdPPK(pIdPPK, ds);
            if (ds.KPKOP_PPK.Count > 0)
            {
                // Sorting by employee first keeps each employee's events contiguous. On equal
                // dates, reported rows sort before unreported ones. The query is deferred, so each
                // Count() and ElementAt below re-runs the filter and sort.
                var osoby = from r in ds.KPKOP_PPK
                            where r.DataPrzystapieniaZmiany <= dataStanuPPK.Value
                            orderby r.NrEwid, r.IdPPK, r.DataPrzystapieniaZmiany, (r.Zgloszono ? 0 : 1), r.Zdarzenie
                            select r;

                if (osoby.Any())
                {
                    // nrEwid set to -1 marks that no employee has been started yet.
                    // ostatniaRejestracja holds the latest reported event of any kind, not only
                    // registrations.
                    int nrEwid = -1;
                    DSPPK.KPKOP_PPKRow ostatniaRejestracja = null;
                    DSPPK.KPKOP_PPKRow ostatni = null;
                    DSPPK.KPKOP_PPKRow wpisZeZdarzeniemRejestracja = null;
                    // The loop runs one extra pass with o null, past the last row, so the final
                    // employee's summary is written.
                    for (int i = 0; i <= osoby.Count(); i++)
                    {
                        DSPPK.KPKOP_PPKRow o = null;
                        if (i < osoby.Count())
                            o = osoby.ElementAt(i);

                        // The first row seeds the running state; the block at the bottom then
                        // applies the same row again and leaves the same values.
                        if (nrEwid == -1)
                        {
                            nrEwid = o.NrEwid;
                            if (o.Zgloszono)
                                ostatniaRejestracja = o;
                            if (o.Zdarzenie == "REJESTRACJA")
                                wpisZeZdarzeniemRejestracja = o;
                            ostatni = o;
                        }

                        // A summary is written when the employee changes or the rows run out,
                        // always from the previous employee's accumulated rows.
                        if (o == null || o.NrEwid != nrEwid)
                        {
                            // dopisz
                            var w = ds.KPKOP_PPK_OSOBY.NewKPKOP_PPK_OSOBYRow();
                            bool zgloszono = ostatni != null && ostatni.Zgloszono;
                            Bazy.Narzedzia.KopiujWiersz(ostatni, w);
                            if (wpisZeZdarzeniemRejestracja != null)
                            {
                                w.IdEPPK = wpisZeZdarzeniemRejestracja.IdEPPK;
                                w.RachunekPPK = wpisZeZdarzeniemRejestracja.RachunekPPK;
                            }
                            else
                            {
                                // Without any REJESTRACJA event, both fields carry a visible
                                // warning text instead of copied values.
                                w.IdEPPK = "! UWAGA: BRAK ZDARZENIA REJESTRACJA !";
                                w.RachunekPPK = "! UWAGA: BRAK ZDARZENIA REJESTRACJA !";
                            }
                            var status = DajStatusWgZdarzenia(ostatni.Zdarzenie, zgloszono);
                            // For example, a reported REJESTRACJA followed by an unreported ZMIANA
                            // gives "Aktywny -> ZMIANA". A fully reported history shows just the
                            // status of the latest event.
                            if (!zgloszono && ostatniaRejestracja != null)
                            {
                                var statusRej = DajStatusWgZdarzenia(ostatniaRejestracja.Zdarzenie, true);
                                w.StatusPPKOpis = statusRej.ToString() + " -> " + ostatni.Zdarzenie;
                            }
                            else
                                w.StatusPPKOpis = status.ToString();
                            ds.KPKOP_PPK_OSOBY.AddKPKOP_PPK_OSOBYRow(w);

                            // The state is reset for the new employee, and the bottom block then
                            // folds in that employee's first row.
                            if (o != null)
                            {
                                nrEwid = o.NrEwid;
                                ostatniaRejestracja = null;
                                wpisZeZdarzeniemRejestracja = null;
                                ostatni = null;
                            }
                        }

                        if (o != null)
                        {
                            if (o.Zgloszono)
                                ostatniaRejestracja = o;
                            if (o.Zdarzenie == "REJESTRACJA")
                                wpisZeZdarzeniemRejestracja = o;
                            ostatni = o;
                        }
                    }
                }
            }
            return ds;
        }


        public DSPPK DajKPKOP_PPK_Wplaty(string pIdPPK, char? rejestrLP, RokMiesiac? rokMiesiac, DSPPK ds)
        {
            // Clears the payments table, then loads contributions and corrections as payments,
            // passing the optional register and month filters through.
            ds.PPKWplaty.Clear();
            PPKSkladki.DajSkladkiIKorektyJakoWplatyDlaIdPPK(pIdPPK, rejestrLP, rokMiesiac, ds);
            return ds;
        }

        /// <summary>
        /// Pobierz z KPKOP_PPK dane do wygenerowania pliku PPK
        /// </summary>
        internal void DajZdarzeniaDlaEksportu(string idPPK, int? nrEksportu, DateTime? dataEksportuOd, DateTime? dataEksportuDo, DSPPK ds)
        {
            // Clears first, then loads events matching the optional export number and export date
            // range.
            ds.KPKOP_PPK.Clear();
            KPKOP_PPK.DajWszystkoDlaIdPPKNrEksportuDataEksportu(idPPK, nrEksportu, dataEksportuOd, dataEksportuDo, ds);
        }

        public StatusPPKPracownika DajStatusPPK(string idPPK, int nrEwid, DateTime dataStatusuPPK)
        {
            // Loads only this employee's events, so the dictionary has at most one entry; the
            // result is null when the employee has no events.
            return DajStatusPPKWew(idPPK, dataStatusuPPK, nrEwid).Values.FirstOrDefault();
        }

        public Dictionary<int, StatusPPKPracownika> DajStatusPPK(string idPPK, DateTime dataStatusuPPK)
        {
            return DajStatusPPKWew(idPPK, dataStatusuPPK);
        }

        /// <summary>
        /// Walks each employee's sorted events. posegOsoba is the last event dated on or before
        /// dataStatusuPPK, and ostOsoba is the last event overall. Example: a reported REJESTRACJA
        /// in January and a reported REZYGNACJA in June, asked for March, give StatusPPK Aktywny
        /// and OstStatusPPK Rezygnacja.
        /// </summary>
        private Dictionary<int, StatusPPKPracownika> DajStatusPPKWew(string idPPK, DateTime dataStatusuPPK, int? nrEwid = null)
        {
            var slownik = new Dictionary<int, StatusPPKPracownika>();
            var ds = new DSPPK();
            if (nrEwid == null)
                KPKOP_PPK.DajWszystkoDlaIdPPK(idPPK, ds);
            else
                KPKOP_PPK.DajWszystkoDlaIdPPK(idPPK, nrEwid.Value, ds);
            if (ds.KPKOP_PPK.Count > 0)
            {
                // Unlike the summary builder, there is no date filter here, so ostOsoba can be an
                // event after the status date.
                var osoby = from r in ds.KPKOP_PPK
                            orderby r.NrEwid, r.IdPPK, r.DataPrzystapieniaZmiany, (r.Zgloszono ? 0 : 1), r.Zdarzenie
                            select r;

                int nrEwidDane = -1;
                StatusPPKPracownika statusPPK = new StatusPPKPracownika();
                DSPPK.KPKOP_PPKRow posegOsoba = null;
                DSPPK.KPKOP_PPKRow ostOsoba = null;
                // The extra pass with o null flushes the last employee, and a new
                // StatusPPKPracownika is created after each flush so entries stay distinct.
                for (int i = 0; i <= osoby.Count(); i++)
                {
                    DSPPK.KPKOP_PPKRow o = null;
                    if (i < osoby.Count())
                        o = osoby.ElementAt(i);

                    if (nrEwidDane == -1)
                    {
                        nrEwidDane = o.NrEwid;
                        if (o.DataPrzystapieniaZmiany <= dataStatusuPPK)
                            posegOsoba = o;
                        ostOsoba = o;
                    }

                    if (o == null || o.NrEwid != nrEwidDane)
                    {
                        // dopisz
                        var zgloszono = posegOsoba != null && posegOsoba.Zgloszono;
                        statusPPK.NrEwid = nrEwidDane;
                        // When every event is later than the status date, posegOsoba is null.
                        // DataStatusu is then null, and the status is Nieokreslony because a null
                        // event name matches no case.
                        statusPPK.DataStatusu = posegOsoba?.DataPrzystapieniaZmiany;
                        statusPPK.StatusPPK = DajStatusWgZdarzenia(posegOsoba?.Zdarzenie, zgloszono);
                        statusPPK.CzyWyslane = zgloszono;
                        var ostZgloszono = ostOsoba != null && ostOsoba.Zgloszono;
                        statusPPK.OstDataStatusu = ostOsoba.DataPrzystapieniaZmiany;
                        statusPPK.OstStatusPPK = DajStatusWgZdarzenia(ostOsoba.Zdarzenie, ostZgloszono);
                        statusPPK.OstCzyWyslane = ostZgloszono;
                        // Sorting by employee makes each employee flush exactly once, so Add never
                        // sees a duplicate key.
                        slownik.Add(nrEwidDane, statusPPK);

                        if (o != null)
                        {
                            nrEwidDane = o.NrEwid;
                            statusPPK = new StatusPPKPracownika();
                            posegOsoba = null;
                            ostOsoba = null;
                        }
                    }

                    if (o != null)
                    {
                        if (o.DataPrzystapieniaZmiany <= dataStatusuPPK)
                            posegOsoba = o;
                        ostOsoba = o;
                    }
                }
            }
            return slownik;
        }

        public StatusPPKEnum DajStatusWgZdarzenia(string zdarzenie, bool czyWyslane)
        {
            // Upper-casing makes the match case-insensitive. Only REJESTRACJA depends on the
            // reported flag; unknown and null names fall through to Nieokreslony.
            string zda = zdarzenie?.ToUpper();
            switch (zda)
            {
                case "REJESTRACJA":
                    return czyWyslane ? StatusPPKEnum.Aktywny : StatusPPKEnum.OczekujeNaRejestracje;
                case "ZMIANA":
                case "ZMIANAKONTAKTU":
                case "WZNOWIENIE":
                    return StatusPPKEnum.Aktywny;
                case "ODMOWA":
                    return StatusPPKEnum.Odmowa;
                case "REZYGNACJA":
                    return StatusPPKEnum.Rezygnacja;
                case "KONIECZATRUDNIENIA":
                    return StatusPPKEnum.KoniecZatrudnienia;
            }
            return StatusPPKEnum.Nieokreslony;
        }


        public PrzedzialCzasu DajOkresStazuDoPPK(DateTime dataZmianyPPK)
        {
            // The period starts on the first day of the month twelve months earlier and ends on
            // the given date. A date on day 15 of month M in year Y gives day 1 of month M in year
            // Y-1 through that date.
            var dataOd = new DateTime(dataZmianyPPK.Year, dataZmianyPPK.Month, 1).AddMonths(-12);
            var dataDo = dataZmianyPPK;
            return new PrzedzialCzasu(dataOd, dataDo);
        }


        public void DajPracownikowDoPPK(string idPPK, DateTime dataZmianyPPK,
            DSPPK dsPPK)
        {
            // Pobierz zakres danych
            var oko = DajOkresStazuDoPPK(dataZmianyPPK);
            // The change date also serves as the contract and age date, and the status date
            // defaults to DateTime.MaxValue through the overload below, meaning the latest event.
            DajPracownikowDoPPK(idPPK, oko.DataOd.Value, oko.DataDo.Value, dataZmianyPPK,
                dsPPK);
        }

        public void DajPracownikowDoPPK(string idPPK, DateTime dataZmianyPPK, DateTime dataStatusuPPK,
            DSPPK dsPPK)
        {
            // Pobierz zakres danych
            var oko = DajOkresStazuDoPPK(dataZmianyPPK);
            // Same as the previous overload, but with an explicit date at which PPK statuses are
            // read.
            DajPracownikowDoPPK(idPPK, oko.DataOd.Value, oko.DataDo.Value, dataZmianyPPK, dataStatusuPPK,
                dsPPK);
        }


        public void DajPracownikowDoPPK(string idPPK, DateTime dataStazuOd, DateTime dataStazuDo, DateTime dataUmowyIWieku,
            DSPPK dsPPK)
        {
            // DateTime.MaxValue as status date makes DajStatusPPK take each employee's latest
            // event on or before it, that is, every event.
            DajPracownikowDoPPK(idPPK, dataStazuOd, dataStazuDo, dataUmowyIWieku, DateTime.MaxValue, dsPPK);
        }

        public void DajPracownikowDoPPK(string idPPK, DateTime dataStazuOd, DateTime dataStazuDo, DateTime dataUmowyIWieku, DateTime dataStanuPPK,
            DSPPK dsPPK)
        {
            var umowy = new KP.Kadry.KPZATR.Logika.CntrlZatrudnienie(upr);
            // The range is a single day, so only employees with a default contract valid on
            // dataUmowyIWieku are considered.
            var pr = umowy.DajDomyslneUmowy(null, null, new PrzedzialCzasu(dataUmowyIWieku, dataUmowyIWieku));
            var osoby = pr.Select(u => u.NrEwid).Distinct().ToArray();

            DajPracownikowDoPPK(idPPK, osoby, dataStazuOd, dataStazuDo, dataUmowyIWieku, dataStanuPPK, dsPPK);
        }

        /// <summary>
        /// Fills PracDoAkcjiZbiorczej with one row per listed employee not skipped by status. Each
        /// row has days worked in the period, age, whether pension contributions are paid, PPK
        /// status and qualification group. It also holds the qualification date and the required
        /// reporting date.
        /// </summary>
        public void DajPracownikowDoPPK(string idPPK, int[] osoby, DateTime dataStazuOd, DateTime dataStazuDo, DateTime dataUmowyIWieku, DateTime dataStanuPPK,
            DSPPK dsPPK)
        {
            dsPPK.PracDoAkcjiZbiorczej.Clear();

            string symX = XKPConst.SymbolXNagObEw;

            var baza = new DSXKOP();
            // Loads the personal records once for the symbol; each employee is then looked up by
            // symbol and number.
            XKOP.DajWszystko(baza, symX);

            var umowy = new KP.Kadry.KPZATR.Logika.CntrlZatrudnienie(upr);

            // Osoby opłacające składki
            var ums = umowy.DajUmowyOplacajaceSkladkiEmerytalne(new PrzedzialCzasu(dataUmowyIWieku, dataUmowyIWieku));
            var numOsosbySkUm = ums.Select(u => u.NrEwid).ToArray();
            // Zapewnij posortowanie tablicy dla szybkiego poszukiwania Array.BinarySearch
            Array.Sort(numOsosbySkUm);

            // The institution is loaded at most once, and only when a reporting date is computed.
            var xIdPPK = new Lazy<XFirmaCechyPPK>(() => XFirmaCechyPPK.DajObiekt(idPPK));

            var statusyPPK = DajStatusPPK(idPPK, dataStanuPPK);

            // Days worked in the period are keyed by employee number; entries are overwritten
            // below for employees who turn 18 during the period.
            var stazOkrLiczDniWostatnichDniachPracy = umowy.DajLiczbeDniPracyWOkresie(dataStazuOd, dataStazuDo);

            foreach (int p in osoby)
            {
                StatusPPKPracownika statusPPK = null;
                statusyPPK.TryGetValue(p, out statusPPK);
                var dane = baza.XKOP.FindBySySlowNrEwid(symX, p);
                // Employees whose status starts with "A" in either case get no row.
                if (dane.Status.StartsWith("A", StringComparison.CurrentCultureIgnoreCase))
                    continue;
                // A missing birth date or one before 1900 is replaced with 1 January 1900 in the
                // loaded row, so the age arithmetic always has a value.
                if (dane.IsDataUrodzNull() || dane.DataUrodz < new DateTime(1900, 1, 1))
                    dane.DataUrodz = new DateTime(1900, 1, 1);

                // Jeżeli osoba osiąga 18 lat w okresie stażu, dni pracy liczymy od dnia ukończenia 18 lat
                var data18lat = dane.DataUrodz.AddYears(18);
                // If the 18th birthday falls after the period, the days are 0. If it falls inside,
                // days are recounted from the birthday to the period end.
                if (data18lat > dataStazuOd)
                {
                    if (data18lat > dataStazuDo)
                        stazOkrLiczDniWostatnichDniachPracy[p] = 0;
                    else
                    {
                        var stazOkrLiczDniWostatnichDniachPracy18lat = umowy.DajLiczbeDniPracyWOkresie(data18lat, dataStazuDo);
                        int dni_18lat = 0;
                        stazOkrLiczDniWostatnichDniachPracy18lat.TryGetValue(p, out dni_18lat);
                        stazOkrLiczDniWostatnichDniachPracy[p] = dni_18lat;
                    }

                }

                int dni = 0;
                stazOkrLiczDniWostatnichDniachPracy.TryGetValue(p, out dni);

                // Zamiana liczby dni na liczby mies, dni
                var mies = dni / 30;
                var dniPozostale = dni % 30;
                var lata = mies / 12;
                mies = mies % 12;

                string slownieDni = "";
                if (lata > 0)
                    slownieDni += lata + " " + Konwersje.Strings.OdmienSlowoWgLiczebnika(lata, "", "rok", "lata", "lat");
                if (mies > 0)
                    slownieDni += (slownieDni.Length > 0 ? " " : "") + mies + " " +
                            Konwersje.Strings.OdmienSlowoWgLiczebnika(mies,
                            "miesi", "ąc", "ące", "ęcy");
                if (dniPozostale > 0)
                    slownieDni += (slownieDni.Length > 0 ? " " : "") + dniPozostale + " " +
                            Konwersje.Strings.OdmienSlowoWgLiczebnika(dniPozostale,
                            "d", "zień", "ni", "ni");
                // Zero days gives "brak".
                if (slownieDni.Length == 0)
                    slownieDni = "brak";

                var wiek = new WymiarCzasuLMD(dane.DataUrodz, dataUmowyIWieku);

                var statusPPKOsoby = statusPPK == null ? StatusPPKEnum.Nieokreslony : statusPPK.StatusPPK;
                string przynaleznoscNaKonieckMca = statusPPKOsoby.ToString();

                bool czyOplacaSkladki = Array.BinarySearch(numOsosbySkUm, p) >= 0;

                // czy kwalifikuje się na 90 dni i ma mniej niż 70 (obowiazek przynależności do PPK)
                bool czyKwalifikujeSie = dni >= 90 && wiek.Lata < 70 && czyOplacaSkladki;
                // czy kwalifikuje się  i ma mniej niż 55.
                bool czyKwalifikujeSielt55 = czyKwalifikujeSie && wiek.Lata < 55;
                // czy osoba nie przynależy do PPK
                bool czyObowiazujacyLecz = statusPPK == null || statusPPK.StatusPPK == StatusPPKEnum.Nieokreslony;
                // czy <55 a nie przynależny do PPK, zmienna szczególnie przydatna do wygenerowania pliku w15
                bool czyObowiazujacyNieprzynalezny = czyKwalifikujeSielt55 && czyObowiazujacyLecz;

                // Dla PPK - Osoby najpierw ktore mają obowiązek. Natomiast Osoby, które mogą. Z dwie grupy można
                // odpowideno zablokować lub zezwolić pracownikom na rezygnację z PPK
                DateTime? dataKwalifikacjiDo = null;
                // The date is computed whenever age and contributions qualify, even with fewer
                // than 90 days. dni = 120 moves 30 days back from dataStazuDo, while dni = 60
                // moves 30 days forward. The later of that date and the 18th birthday is used.
                if (wiek.Lata < 70 && czyOplacaSkladki)
                {
                    // wylicz datę od której trzeba sprawdzić wiek (licz wstecz dni)
                    int dniDoCofania = dni - 90;
                    var data90SM = dataStazuDo.AddDays(-dniDoCofania);
                    dataKwalifikacjiDo = Math2.Max(data18lat, data90SM);

                    // Sprawdź czy pracownik nadal ma mniej niż 70 lat
                    var wiekNaPoczatekPPK = new WymiarCzasuLMD(dane.DataUrodz, dataKwalifikacjiDo.Value);
                    // The date is dropped when the employee is 70 or older on it.
                    if (!(wiekNaPoczatekPPK.Lata < 70))
                        dataKwalifikacjiDo = null;
                }

                DateTime? dataWymaganegoZgloszenia = null;
                // A reporting deadline is computed only for non-members with a qualification date
                // who are under 55 on that date.
                if (czyObowiazujacyLecz && dataKwalifikacjiDo.HasValue)
                {
                    var wiekNaPoczatekPPK = new WymiarCzasuLMD(dane.DataUrodz, dataKwalifikacjiDo.Value);
                    // Ustalam ostatni dzień miesiąca + 10 dni. Ostatni dzień miesiąca Pracodawca był zwolniony z obowiązku 
                    // pobrania wpłaty.
                    if (wiekNaPoczatekPPK.Lata < 55)
                    {
                        var dataStazuDataOd = new RokMiesiac(dataKwalifikacjiDo.Value);
                        // The deadline is 10 days after the end of the qualification month,
                        // adjusted by XSwieta.DajDateBezSwiatSobotNiedzielWstecz. It is never
                        // earlier than the institution's dataUruchomienia.
                        dataWymaganegoZgloszenia = dataStazuDataOd.KoniecMiesiaca.AddDays(10);
                        dataWymaganegoZgloszenia = XInfra.XSwieta.DajDateBezSwiatSobotNiedzielWstecz(dataWymaganegoZgloszenia.Value);
                        dataWymaganegoZgloszenia = Math2.Max(xIdPPK.Value.dataUruchomienia.Value, dataWymaganegoZgloszenia.Value);
                    }
                }

                string kwalifikacjaGrupa;
                int sortGrup;
                // Groups 0 to 2 apply only to employees with an undetermined status, ordered from
                // required to ineligible; anyone with a status goes to group 3.
                if (statusPPKOsoby == StatusPPKEnum.Nieokreslony)
                {
                    if (czyKwalifikujeSielt55)
                    {
                        kwalifikacjaGrupa = "Osoby, które powinny być zapisane do PPK o ile nie złożą pisemnej rezygnacji";
                        sortGrup = 0;
                    }
                    else if (czyKwalifikujeSie)
                    {
                        kwalifikacjaGrupa = "Osoby, które mogą zapisać się do PPK o ile złożą pisemną deklaracje";
                        sortGrup = 1;
                    }
                    else
                    {
                        kwalifikacjaGrupa = "Osoby nieuprawnione do przystąpienia do PPK";
                        sortGrup = 2;
                    }
                }
                else
                {
                    kwalifikacjaGrupa = "Inne osoby";
                    sortGrup = 3;
                }

                // The membership column receives !czyObowiazujacyLecz. Missing dates are first
                // written as DateTime.MaxValue and then set to null on the added row.
                var os = dsPPK.PracDoAkcjiZbiorczej.AddPracDoAkcjiZbiorczejRow(p,
                   dane.Nazwisko + " " + dane.Imie1 + " " + dane.Imie2, dane.DataUrodz, wiek.Lata, dane.Status,
                   dni, slownieDni,
                   przynaleznoscNaKonieckMca, czyOplacaSkladki, czyKwalifikujeSielt55, czyKwalifikujeSie, czyKwalifikujeSie && !czyKwalifikujeSielt55,
                   !czyObowiazujacyLecz,
                   dataKwalifikacjiDo ?? DateTime.MaxValue,
                   dataWymaganegoZgloszenia ?? DateTime.MaxValue, czyObowiazujacyNieprzynalezny,
                   kwalifikacjaGrupa, sortGrup
                   );
                if (dataKwalifikacjiDo == null)
                    os.SetDataOtrzymaniaUprawnienDoPPKNull();
                if (dataWymaganegoZgloszenia == null)
                    os.SetDataWymaganegoZgloszeniaNull();
            }
        }

        /// <summary>
        /// Dodaje odmowę przystąpienia do PPK,
        /// </summary>
        internal void DopiszOdmowe(int nrEwid, string idPPK, DateTime dataOdmowy)
        {
            // Sprawdź ostatni wpis czy nie jest np Odmowa
            var danePoprz = KPKOP_PPK.DajOstatniaZmiane(nrEwid, idPPK);
            // A refusal is accepted only when the latest event is an unreported REJESTRACJA;
            // otherwise it throws.
            if (danePoprz.zdarzenie != "REJESTRACJA" || danePoprz.zgloszono.Value)
                throw new ApplicationException("Nie można wprowadzić odmowy, ponieważ pracownik został już zarejestrowany w PPK. Zarejestruj rezygnacje.");
            // The clone keeps the registration's data but becomes a reported ODMOWA with export
            // number 0 and no export date.
            var danePoOpc = (KPKOP_PPK)danePoprz.Clone();

            danePoOpc.dataPrzystapieniaZmiany = dataOdmowy;
            danePoOpc.zdarzenie = "ODMOWA";
            danePoOpc.zgloszono = true;
            danePoOpc.nrEksportu = 0;
            danePoOpc.dataEksportu = null;

            // The refusal replaces the unreported registration instead of following it: delete and
            // insert share one transaction.
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                danePoprz.Usun();
                danePoOpc.Dopisz();
                tbd.ZatwierdzPrzyDispose();
            }
        }

        public string DajParametrJakWplaty()
        {
            // Reads the global parameter "JakWplaty"; when the entry is absent, "1" is returned.
            var parJakWplaty = KPParGlob.DajObiekt(0, "JakWplaty");
            if (parJakWplaty != null)
                return parJakWplaty.tekstParam;
            return "1";
        }


        internal void DopiszWpisPPK(KPKOP_PPK dane)
        {
            // A single insert, committed in its own transaction.
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                dane.Dopisz();
                tbd.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// A change is stored as a delete of the old row and an insert of the new one, committed
        /// together so neither happens alone.
        /// </summary>
        internal void ModyfikujWpisPPK(KPKOP_PPK danePrzedZmiana, KPKOP_PPK danePoZmianie)
        {
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                danePrzedZmiana.Usun();
                danePoZmianie.Dopisz();
                tbd.ZatwierdzPrzyDispose();
            }
        }
        internal void UsunWpisPPK(KPKOP_PPK wpisPPK)
        {
            // Deletes directly, without opening a transaction here.
            wpisPPK.Usun();
        }

        public DateTime DajDomyslnaDate1Wplaty(DateTime dataZmiany, bool czyRejestracja)
        {
            // A registration gets the next day. Any other change gets the first day of the
            // following month, so a late-December date rolls to 1 January of the next year.
            if (czyRejestracja)
                return dataZmiany.AddDays(1);
            return new DateTime(dataZmiany.Year, dataZmiany.Month, 1).AddMonths(1);
        }

        public DateTime DajDomyslnaDateWznowienia(DateTime dataZmiany)
        {
            int dzielnikOkres = 4;
            int poczOkres = 2019;
            // k counts whole four-year steps since year 2019, never below 0. The result is 1 April
            // of 2019 + 4(k+1): year 2022 gives 2023, and year 2023 gives 2027.
            int k = Math.Max(0, (dataZmiany.Year - poczOkres) / dzielnikOkres);
            return new DateTime(poczOkres + (k + 1) * dzielnikOkres, 4, 1);
        }

        public KPKOP_PPK StworzKPKOP_PPKRejestracja(int nrEwid, string idPPK, DateTime dataPrzystapienia, DateTime? data1Wplaty = null)
        {
            // Builds an unsaved, unreported REJESTRACJA row with no individual rate. Without
            // data1Wplaty, the first payment date is the day after joining.
            var wpis = new KPKOP_PPK()
            {
                aktywny = true,
                czyIndywWplata = false,
                dataPrzystapieniaZmiany = dataPrzystapienia,
                data1Naliczenia = data1Wplaty ?? DajDomyslnaDate1Wplaty(dataPrzystapienia, true),
                idPPK = idPPK,
                indywWplataDodatProcent = 0,
                indywWplataProcent = 0,
                nrEwid = nrEwid,
                przyczynaWystapienia = ' ',
                zdarzenie = "REJESTRACJA",
                zgloszono = false,
            };
            return wpis;
        }


        /// <summary>
        /// Dopisuje osoby do PPK, wpisują datę przystąpienia
        /// </summary>
        public void DopiszDoPPKPoPrzystapieniu(string idPPK, int[] nrEwidDoDodania, DateTime dataPrzystapienia, DateTime data1Wplaty,
            Standardy.IRaportPostepu reporter = null)
        {
            // The progress count is the number of employees. All inserts share one transaction
            // with a step per insert, and the end report comes after the transaction closes; a
            // failing insert skips both the commit and the end report.
            Standardy.RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, nrEwidDoDodania.Length);
            using (ITransakcjaBD tbd = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                foreach (int nrEwid in nrEwidDoDodania)
                {
                    var wpis = StworzKPKOP_PPKRejestracja(nrEwid, idPPK, dataPrzystapienia, data1Wplaty);
                    wpis.Dopisz();
                    Standardy.RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
                }
                tbd.ZatwierdzPrzyDispose();
            }
            Standardy.RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);
        }

        /// <summary>
        /// Builds PitPPK rows per employee and register. The summed SkladkaPodZak and SkladkaDodZak
        /// amounts, less the S5PPK ('P') or S7PPK ('C') amounts paid, give a difference. That
        /// difference is compared against taxed income under the same income code.
        /// </summary>
        public void DajDaneDoWydrukuPitPPK(string idPPK, int rok, DSRptPitPPK dsPit, Standardy.IRaportPostepu reporter)
        {
            var dsDane = new DSPPK();
            // pobieram dane osob z danego roku, aby mieć ostatnie w pełni statusu
            DajKPKOP_PPK_OSOBYIZdarzenia(idPPK, new DateTime(rok, 12, 31), dsDane);
            // pobiera wpłaty (składki i korekty) przekazane w danym roku
            PPKSkladki.DajSkladkiIKorektyJakoWplatyDlaIdPPKRokDatyPrzekazania(idPPK, null, rok, dsDane);

            var sp5ppk = XInfra.XSlSkPl.DajObiekt("S5PPK");
            var sp7ppk = XInfra.XSlSkPl.DajObiekt("S7PPK");

            Standardy.RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, dsDane.KPKOP_PPK_OSOBY.Count);
            foreach (var pracownik in dsDane.KPKOP_PPK_OSOBY)
            {
                if (pracownik.IsDataWystapieniaNull() || pracownik.DataWystapienia.Year == rok) // jeżeli nie wystapił w danym roku, nie obliczy dodatnich składek
                {
                    var skladkiDlaPracownika = pracownik.GetPPKWplatyRows();
                    decimal skladkiSumPPracOblwBiez = 0;
                    decimal skladkiSumPPracOblwPozniej = 0;
                    foreach (var skladkaKorekta in skladkiDlaPracownika)
                    {
                        // Register "P" goes to the current bucket, and every other register goes
                        // to the later bucket.
                        if (skladkaKorekta.RejestrLP == "P")
                            skladkiSumPPracOblwBiez += skladkaKorekta.SkladkaPodZak + skladkaKorekta.SkladkaDodZak;
                        else
                            skladkiSumPPracOblwPozniej += skladkaKorekta.SkladkaPodZak + skladkaKorekta.SkladkaDodZak;
                    }
                    var skladkaPPKpracWyplaconeBiez = Dziedzinowa.KPWyplatySkladniki.SumujSkladnikZRokuKal_SS_RK(pracownik.NrEwid, 'P', rok, "S5PPK", 'B');
                    var skladkaPPKpracWyplaconePozniej = Dziedzinowa.KPWyplatySkladniki.SumujSkladnikZRokuKal_SS_RK(pracownik.NrEwid, 'C', rok, "S7PPK", 'B');
                    var skladkiWBiez = skladkiSumPPracOblwBiez - skladkaPPKpracWyplaconeBiez;
                    var skladkiPoz = skladkiSumPPracOblwPozniej - skladkaPPKpracWyplaconePozniej;
                    // Tax data is fetched only when some unpaid difference exists in either
                    // register.
                    if (skladkiWBiez != 0 || skladkiPoz != 0)
                    {
                        var podatkiSums = Dziedzinowa.KPPodatki.DajSumyDlaPracownikaIRokuIKoduPrzychoduIJestNrListy(pracownik.NrEwid, rok, sp5ppk.kodPrzych);
                        var podatkiSumk = Dziedzinowa.KPPodatki.DajSumyDlaPracownikaIRokuIKoduPrzychoduIJestNrListy(pracownik.NrEwid, rok, sp7ppk.kodPrzych);

                        var przychODBiez = Dziedzinowa.KPWyplatySkladniki.SumujSkladnikKodPrzychZRokuKal_SP_RK(pracownik.NrEwid, 'P', rok, sp5ppk.kodPrzych);
                        var przychODPoz = Dziedzinowa.KPWyplatySkladniki.SumujSkladnikKodPrzychZRokuKal_SP_RK(pracownik.NrEwid, 'C', rok, sp7ppk.kodPrzych);

                        var sumaBiez = podatkiSums.SKwotaPrzych - przychODBiez;
                        var sumaPoz = podatkiSumk.SKwotaPrzych - przychODPoz;

                        // For example, income 250, a difference of 50 and taxed income 280 give
                        // 250 + 50 - 280 = 20. A nonzero value adds a row, with sumaBiez = 280 -
                        // 250 = 30.
                        var przychMinGratyf = przychODBiez + skladkiWBiez - podatkiSums.SKwotaPrzych;
                        var przychMinGratyfPoz = przychODPoz + skladkiPoz - podatkiSumk.SKwotaPrzych;
                        if (przychMinGratyf != 0)
                            dsPit.PitPPK.AddPitPPKRow(pracownik.NrEwid, "P", pracownik.NazwiskoImie,
                               skladkiSumPPracOblwBiez, skladkaPPKpracWyplaconeBiez, skladkiWBiez,
                               przychODBiez, podatkiSums.SKwotaPrzych, sumaBiez, przychMinGratyf
                               );
                        if (przychMinGratyfPoz != 0)
                            dsPit.PitPPK.AddPitPPKRow(pracownik.NrEwid, "C", pracownik.NazwiskoImie,
                               skladkiSumPPracOblwPozniej, skladkaPPKpracWyplaconePozniej, skladkiPoz,
                               przychODPoz, podatkiSumk.SKwotaPrzych, sumaPoz, przychMinGratyfPoz
                               );
                    }
                }
                // Progress advances once per employee, including skipped ones, so the steps match
                // the count reported at the start.
                Standardy.RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
            }
        }
    }
}
