/*
 * Builds a per-employee report of HR data problems and approaching deadlines, and lets the
 * operator act on it. KPKUPIC_Kontrola loads dictionary and employment tables into the shared
 * DSKPAlerty dataset `ds` and deletes all stored KPKUPiCKontrola records. It then runs
 * KPKUPIC_Kontrola_NrEwid for every person in XKOP, once for basis 'P' and once for 'D'. Each
 * finding is written as one record tagged with a procedure number. A KPALERT marker in XWersjaDb
 * stores the last run date, so an unforced run happens only once a day. The static `upr` and
 * `baza` must be set first; the view form then filters, prints, emails and acts on the stored
 * records.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.EInfra.Uzytkowe;
using Infra.XInfra.DaneFirmy;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.KP;
using Infra.KP.Slowniki;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEWOS;
using Infra.KP.Kadry.KPZATR;

using Infra.Formy;
using Infra.KP.Alerty.Widok;

namespace Infra.KP.Alerty
{
    [InfraExecutable("Infra", "Alerty KP")]
    [InitDb]
    [InitUpr]
    [InfraAlert]
    public class CntrlKPKUPICKontrola
    {
        /// <summary>
        /// Shared by every instance and by the static Alert. The constructor and DajUchwyt
        /// overwrite it, so the most recently created instance decides the permissions used
        /// everywhere.
        /// </summary>
        private static Uprawnienia upr = null;

        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        /// <summary>
        /// Stores the permissions in the static field rather than per instance, which also changes
        /// them for any existing instance.
        /// </summary>
        public CntrlKPKUPICKontrola(Uprawnienia upr)
        {
            CntrlKPKUPICKontrola.upr = upr;
        }

        /// <summary>
        /// Each call returns a new controller with an empty dataset, but also resets the shared
        /// static permissions.
        /// </summary>
        public static CntrlKPKUPICKontrola DajUchwyt(Uprawnienia upr)
        {
            return (new CntrlKPKUPICKontrola(upr));
        }

        /// <summary>
        /// Working dataset read by all checks. OdswiezDS and DopiszKHPDlaKPKUPlace reassign it to
        /// whatever the loaders return, so references to its tables taken before those calls may go
        /// stale.
        /// </summary>
        private DSKPAlerty ds = new DSKPAlerty();
        /// <summary>
        /// Handed to XWersjaDb before the last-run marker is read, so SetBaza has to be called
        /// before KPKUPIC_Kontrola.
        /// </summary>
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Startup alert entry point. It needs both the ADMIN and the ZATR alert rights, while the
        /// view itself accepts either one; a null `upr` here throws.
        /// </summary>
        public static void Alert()
        {
            if (upr.CzyUprawniony("KP", "ADMIN", "ALERT") && upr.CzyUprawniony("KP", "ZATR", "ALERT"))
            {
                // The alert fires only when both the global parameter and the operator's own
                // parameter equal "T", compared case-insensitively; a missing or different value
                // on either side suppresses it.
                string str = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("START_ALERT_KP_ALERT");
                string str1 = KPParOper.DajWartoscParametru("START_ALERT_KP_ALERT", upr.Login);
                bool flag = string.Equals(str, "T", StringComparison.CurrentCultureIgnoreCase) && string.Equals(str1, "T", StringComparison.CurrentCultureIgnoreCase);
                if (flag)
                {
                    CntrlKPKUPICKontrola cntrlKPKUPICKontrola = CntrlKPKUPICKontrola.DajUchwyt(upr);
                    // The `true` argument means modal display. The check itself is always forced
                    // inside KPKUPIC_Kontrola_View, so this rebuilds the report regardless of the
                    // daily marker.
                    cntrlKPKUPICKontrola.KPKUPIC_Kontrola_View(true, null);
                }
            }
        }

        /// <summary>
        /// Menu entry that wraps the modal view. Any exception shows only its message to the user,
        /// writes the full text to debug output and breaks into an attached debugger.
        /// </summary>
        [InfraExecutable("NKP", "Raport błędów")]
        [InfraPerm("KP", "ADMIN", "ALERT")]
        public void KPKUPIC_Kontrola_View()
        {

            try
            {
                KPKUPIC_Kontrola_View(true, null);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("BŁĄD W ALERTACH KP: " + ex.ToString());
                OknaDialogowe.WarningSzablon("Utworzenie raportu weryfikacji danych kadrowych nie powiodło się - " + ex.Message);
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
        }

        private void KPKUPIC_Kontrola_View(bool modal, IWin32Window oknoRodzica)
        {
            // Access is refused only when the operator lacks both alert rights; either one is
            // enough here.
            if (!upr.CzyUprawniony("KP", "ADMIN", "ALERT") && !upr.CzyUprawniony("KP", "ZATR", "ALERT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            else if (KPKUPIC_Kontrola(true) && ds.KPKUPiCKontrola.Count > 0 && OknaDialogowe.QuestionSzablon("Raport weryfikacji danych kadrowych utworzony. Chcesz przeglądać teraz?") == System.Windows.Forms.DialogResult.Yes)
            {
                // A modal form is disposed right after it closes; a non-modal form is shown and
                // left to manage its own lifetime.
                FrmKPKUPiCKontrola frm = new FrmKPKUPiCKontrola(this, 0, upr);
                if (modal)
                {
                    frm.ShowDialog(oknoRodzica);
                    frm.Dispose();
                }
                else
                {
                    frm.Show(oknoRodzica);
                }
            }
        }

        /// <summary>
        /// Tables are cleared in the reverse of the order they are loaded. KPKUPiCKontrola and
        /// KPKUPlaceBezKHP are not touched here, so stored findings loaded earlier stay in `ds`.
        /// </summary>
        public void OdswiezDS()
        {
            ds.KPStazTWymiary.Clear();
            ds.KPUPStaz.Clear();
            ds.KPKOPUprZawod.Clear();
            ds.KPSlUmowy.Clear();
            ds.KPKOPKursBHP.Clear();
            ds.KPKOPBadania.Clear();
            ds.KPLimityAbsPrac.Clear();
            ds.XSlSkPl.Clear();
            ds.KPKHP.Clear();
            ds.KPKUPiC.Clear();
            ds.XKOP.Clear();

            ds = (DSKPAlerty)XKOPBase.DajWszystko(ds);
            ds = (DSKPAlerty)KPKUPiC.DajWszystko(ds);
            ds = (DSKPAlerty)KPKHP.DajWszystko(ds);
            ds = (DSKPAlerty)XSlSkPl.DajWszystko(ds);
            ds = (DSKPAlerty)KPLimityAbsPrac.DajWszystko(ds);
            ds = (DSKPAlerty)KPKOPBadania.DajWszystko(ds);
            ds = (DSKPAlerty)KPKOPKursBHP.DajWszystko(ds);
            ds = (DSKPAlerty)KPSlUmowy.DajWszystko(ds);
            ds = (DSKPAlerty)KPKOPUprZawod.DajWszystko(ds);
            ds = (DSKPAlerty)KPUPStaz.DajWszystko(ds);
            ds = (DSKPAlerty)KPStazTWymiary.DajWszystko(ds);
        }

        /// <summary>
        /// Returns true only when a full check actually ran. It returns false when an unforced call
        /// finds the marker already dated today. Exceptions from the checks propagate to the caller
        /// after the splash closes.
        /// </summary>
        public bool KPKUPIC_Kontrola(bool wymus)
        {
            bool flag = false;
            XWersjaDb.SetBaza(baza);
            XWersjaDb.SetUprawnienia(upr);
            XWersjaDb wersjaDB = XWersjaDb.DajObiekt("KPALERT");
            // The horizon is the parameter plus one day. For example, "14" gives 15. An unparsable
            // or missing value leaves the default of 7, and that default gets no extra day.
            string strDzienAlerty = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "SPRUMOWY_ILEDNI");
            int intDzienAlerty = 7;
            try
            {
                intDzienAlerty = Int32.Parse(strDzienAlerty) + 1;
            }
            catch
            {

            }
            // Runs when forced, when no KPALERT marker exists yet, or when the marker's date is
            // before today.
            if (wymus || wersjaDB == null || wersjaDB.dataAktual < DateTime.Today)
            {
                SplashDialog spl = new SplashDialog("Proszę czekać", "Trwa weryfikacja danych kadrowych");
                spl.Show();
                try
                {
                    // KHP rows are added before OdswiezDS, so the rows just written are part of
                    // the KPKHP table the checks read.
                    DopiszKHPDlaKPKUPlace();
                    OdswiezDS();
                    // All stored findings are deleted before the loop. The report therefore
                    // reflects only this run, and a failure midway leaves a partial report.
                    KPKUPiCKontrola.UsunWszystkieZapisy();
                    flag = true;

                    foreach (DSKPAlerty.XKOPRow KopRow in ds.XKOP)
                    {
                        // Each person is checked under both bases. A person without an open
                        // employment contract on a basis returns early from that pass.
                        KPKUPIC_Kontrola_NrEwid(upr.Login, KopRow.NrEwid, 'P', intDzienAlerty);
                        KPKUPIC_Kontrola_NrEwid(upr.Login, KopRow.NrEwid, 'D', intDzienAlerty);
                    }
                    // The marker is created or advanced to today only after all people were
                    // checked. A run that throws leaves the old date, so the next unforced call
                    // retries.
                    if (wersjaDB == null)
                    {
                        wersjaDB = new XWersjaDb("KPALERT", 0, 0, upr.Login, DateTime.Today);
                        wersjaDB.Dopisz();
                    }
                    else
                    {
                        wersjaDB.dataAktual = DateTime.Today;
                        wersjaDB.oper = upr.Login;
                        wersjaDB.Modyfikuj();
                    }
                    //uruchom inne alerty
                    AlertPPKNoweOsoby alert = new AlertPPKNoweOsoby(upr, ds);
                    // The PPK alert receives the same freshly loaded dataset, so it runs on the
                    // data just checked.
                    alert.Uruchom();

                    // Reloads the findings into `ds` so the caller's count of ds.KPKUPiCKontrola
                    // reflects this run.
                    ds = (DSKPAlerty)KPKUPiCKontrola.DajWszystko(ds);
                }
                finally
                {
                    spl.Close();
                }
            }
            return flag;
        }


        /// <summary>
        /// Checks one person for one basis using only the `ds` tables, so OdswiezDS must have run
        /// first. Each finding becomes a record with a procedure number: 1–8, 10, or 90 plus the
        /// seniority kind. WykonajAkcjeDlaProcedury switches on that number. Insert failures are
        /// swallowed so that one failing write does not stop the remaining checks.
        /// </summary>
        public void KPKUPIC_Kontrola_NrEwid(string oper, int nrEwid, char podsDodat, int ileDniAlert)
        {
            KPKUPiCKontrola rw = null;

            //1. umowy o pracę - rokpocz w roku dok
            string str;
            str = string.Format("NrEwid = {0} AND PodstDodat = '{1}' AND TypUmowy='1'  AND DataZakoncz IS NULL",
                                      nrEwid.ToString(), podsDodat.ToString());

            // Only open contracts of type '1' (no DataZakoncz) are considered. They are sorted by
            // start date so the last element is the most recent one.
            DataRow[] drCKHP = ds.KPKUPiC.Select(str, "DataUmowyOd");

            DSKPAlerty.KPKUPiCRow drKUPIC = null;
            // Without such a contract nothing is written for this basis, including the age and
            // qualification findings that do not depend on the contract.
            if (drCKHP.Length == 0)
                return;
            drKUPIC = (DSKPAlerty.KPKUPiCRow)drCKHP[drCKHP.Length - 1];
            string nrUmowy = drKUPIC.NrUmowy;

            #region sprawdzenie umowy o pracę
            double dblIle = 0.0;
            bool bKomplet = false;
            bool bKalendarz = false;
            str = string.Format("NrEwid = {0} AND NrUmowy = '{1}' AND TypUmowy = '1' AND TypZmiany IN('U','A')", nrEwid.ToString(), nrUmowy);

            DataRow[] drKHP = ds.KPKHP.Select(str);
            DSKPAlerty.KPKHPRow rwKPKHP;

            if (drKHP.Length > 0)
            {
                // Each iteration overwrites both flags, so only the last row in the returned array
                // decides them. With no U/A rows both stay false and findings 1 and 2 are both
                // written.
                for (int i = 0; i < drKHP.Length; i++)
                {
                    rwKPKHP = (DSKPAlerty.KPKHPRow)drKHP[i];
                    bKomplet = rwKPKHP.KodUmowy != "" && rwKPKHP.Zaklad != "" &&
                               rwKPKHP.Komorka != "" && rwKPKHP.StanowPr != "" &&
                               rwKPKHP.SysWynagr != "" && rwKPKHP.MiejscePracy != "" &&
                               rwKPKHP.Kalendarz != 0 && rwKPKHP.Etat != "";
                    bKalendarz = rwKPKHP.Kalendarz != 0 && rwKPKHP.Etat != "";
                }
            }

            // The two findings are independent: a row with calendar 0 fails both tests and yields
            // both records.
            if (!bKomplet)
            {
                rw = new KPKUPiCKontrola(
                    DateTime.Today, nrEwid, '1', nrUmowy, 1,
                    podsDodat, "Niekompletne dane w umowie", 0, oper, oper, oper, DateTime.Today);
                try { rw.Dopisz(); }
                catch { }
            }

            if (!bKalendarz)
            {
                rw = new KPKUPiCKontrola(
                    DateTime.Today, nrEwid, '1', nrUmowy, 2,
                    podsDodat, "Brak wskazania kalendarza lub etatu w umowie o pracę", 0, oper, oper, oper, DateTime.Today);
                try { rw.Dopisz(); }
                catch { }
            }
            #endregion
            #region sprawdzenie limitu urlopu
            // Only the year of this date is used later. A contract started in an earlier year is
            // measured against the current year's start, so the limit must be granted for this
            // year.
            DateTime dt = drKUPIC.DataUmowyOd;
            DateTime dtBOY = Infra.XInfra.XKP.XKPConst.DataBOY(DateTime.Today.Year);
            if (dt.Year < dtBOY.Year)
                dt = dtBOY;

            str = "SySlowSkPl = 'A' AND TypSkPl = 'W'";

            DataRow[] drSlSkPl = ds.XSlSkPl.Select(str);
            bool bLimAsb = false;
            string kod;
            // When no dictionary component matches, the whole leave-limit check is skipped and no
            // finding 3 can appear. When several match, only the first one's code is used.
            if (drSlSkPl.Length > 0)
            {
                kod = ((DSKPAlerty.XSlSkPlRow)drSlSkPl[0]).KodSkl;
                //1.1. sprawdzenie limitu urlopu na okres umowy (rok kalendarzowy aktualny)
                str = string.Format("NrEwid = {0} AND NrUmowy = '{1}' AND TypUmowy = '1' AND KodSkl = '{2}'", nrEwid.ToString(), nrUmowy, kod);

                DataRow[] drLimityAbsPrac = ds.KPLimityAbsPrac.Select(str, "DataUprawn");
                if (drLimityAbsPrac.Length > 0)
                {
                    DSKPAlerty.KPLimityAbsPracRow rwLimityAbsPrac = (DSKPAlerty.KPLimityAbsPracRow)drLimityAbsPrac[drLimityAbsPrac.Length - 1];
                    // The newest limit by DataUprawn must fall in the reference year or later. No
                    // limit row at all also produces finding 3.
                    bLimAsb = rwLimityAbsPrac.DataUprawn.Year >= dt.Year;
                }

                if (!bLimAsb)
                {
                    rw = new KPKUPiCKontrola(
                        DateTime.Today, nrEwid, '1', nrUmowy, 3,
                        podsDodat, "Brak limitu urlopu do umowy o pracę w roku " + dt.Year.ToString(), 0, oper, oper, oper, DateTime.Today);
                    try { rw.Dopisz(); }
                    catch { }
                }
            }
            #endregion
            #region sprawdzenie daty umowy
            // Alert horizon: today plus the day count. For example, with 8 the horizon is today+8,
            // and anything due before it is reported.
            DateTime dt2 = DateTime.Today.AddDays(ileDniAlert);
            bool bKUPICKoniec = (drKUPIC.IsDataUmowyDoNull() || drKUPIC.DataUmowyDo >= dt2);

            if (!bKUPICKoniec)
            {
                // dblIle counts the days between the end date and the horizon. With 8 days and an
                // end at today+3: dblIle=5, so the text reads "upływa za 3 dni". With an end date
                // of today: dblIle=8, which is not below 8, so the "upłynął" text is used.
                dblIle = (dt2 - drKUPIC.DataUmowyDo).TotalDays;
                double dblIleDni = (drKUPIC.DataUmowyDo - DateTime.Today).TotalDays;
                string opis = (dblIle>0 && dblIle<ileDniAlert ? "Termin umowy upływa za " + dblIleDni.ToString() + " dni" :
                    "Termin umowy upłynął w dniu " + drKUPIC.DataUmowyDo.ToShortDateString());
                rw = new KPKUPiCKontrola(
                    DateTime.Today, nrEwid, '1', nrUmowy, 4,
                    podsDodat,
                    opis,
                    (int)dblIle, oper, oper, oper, DateTime.Today);
                try { rw.Dopisz(); }
                catch { }
            }
            #endregion
            #region sprawdzenie badań
            bool bKBad = false;
            // Exams of every contract type for this person that have a next-exam date, oldest
            // first. The loop below walks them from newest to oldest.
            DSKPAlerty.KPKOPBadaniaRow[] tab = (from rw1 in ds.KPKOPBadania where rw1.NrEwid == nrEwid && !rw1.IsDataNastBadNull() select rw1).OrderBy(r => r.DataBadania).ToArray();

            if (tab.Length > 0)
            {
                List<string> rListaKodNastBad = new List<string>();
                List<string> strListaBadan = new List<string>();

                // Going backwards means the first row seen for each KodNastBad is the newest one;
                // older rows with the same code are skipped.
                for (int i = tab.Length - 1; i >= 0; i--)
                {
                    var rw1 = tab[i];
                    //Miał być filtr po kodzie w [KPKOPBadania], ale nie działa, stąd to rozwiązanie
                    if (rListaKodNastBad.Contains(rw1.KodNastBad))
                    {
                        continue;
                    }

                    rListaKodNastBad.Add(rw1.KodNastBad);
                    dblIle = (dt2 - rw1.DataNastBad).TotalDays;
                    double dblIleDni = (rw1.DataNastBad - DateTime.Today).TotalDays;
                    // An exam is fine when its next date is on or after the horizon. The
                    // KodBadania of fine exams is collected, and a later overdue row whose
                    // KodNastBad matches one of those codes produces no finding.
                    bKBad = dblIle <= 0.0;
                    if (!bKBad)
                    {
                        if (strListaBadan.Contains(rw1.KodNastBad))
                            continue;
                        string opis = (dblIle > 0 && dblIle < ileDniAlert ? "Termin badania " + rw1.KodBadania + " upływa za " + dblIleDni.ToString() + " dni" :
                            "Termin badania " + rw1.KodBadania + " upłynął w dniu " + rw1.DataNastBad.ToShortDateString());


                        // The record takes its contract type from the exam row. For type "1" it
                        // uses the current contract number, otherwise the exam row's own contract
                        // number.
                        rw = new KPKUPiCKontrola(
                                DateTime.Today, nrEwid, tab[i].TypUmowy[0],
                                tab[i].TypUmowy == "1" ? nrUmowy : tab[i].NrUmowy, 5,
                                podsDodat,
                                opis,
                                (int)dblIle, oper, oper, oper, DateTime.Today);
                        // The existence check ignores the basis character. An exam already
                        // recorded under the same date, person, type, contract and procedure is
                        // not written again by the second pass or by another exam code on the same
                        // contract.
                        if (!KPKUPiCKontrola.CzyIstnieje(rw.dataZapisu, rw.nrEwid, rw.typUmowy, rw.nrUmowy, rw.nrProcedury))
                        {
                            try { rw.Dopisz(); }
                            catch { }
                        }
                    }
                    else
                    {
                        if (!strListaBadan.Contains(rw1.KodBadania))
                            strListaBadan.Add(rw1.KodBadania);
                    }
                }
            }
            #endregion
            #region sprawdzenie kursów BHP
            bool bKKurs = false;
            // BHP courses are matched by person and type '1' only, not by contract number. Only
            // the newest course by DataKursu is evaluated, with the same horizon and wording rules
            // as the contract end date.
            str = string.Format("NrEwid = {0} AND TypUmowy = '1' AND DataNastKursu IS NOT NULL", nrEwid.ToString());
            DataRow[] drKKursBHP = ds.KPKOPKursBHP.Select(str, "DataKursu");
            if (drKKursBHP.Length > 0)
            {
                DSKPAlerty.KPKOPKursBHPRow rwKKursBHP = (DSKPAlerty.KPKOPKursBHPRow)drKKursBHP[drKKursBHP.Length - 1];
                dblIle = (dt2 - rwKKursBHP.DataNastKursu).TotalDays;
                double dblIleDni = (rwKKursBHP.DataNastKursu - DateTime.Today).TotalDays;
                bKKurs = dblIle <= 0.0;
                if (!bKKurs)
                {
                    string opis = (dblIle > 0 && dblIle < ileDniAlert ? "Termin kursu bhp/ppoz " + rwKKursBHP.KodKursu + " upływa za " + dblIleDni.ToString() + " dni" :
                        "Termin kursu bhp/ppoz " + rwKKursBHP.KodKursu + " upłynął w dniu " + rwKKursBHP.DataNastKursu.ToShortDateString());
                    rw = new KPKUPiCKontrola(
                        DateTime.Today, nrEwid, '1', nrUmowy, 6,
                        podsDodat,
                        opis,
                        (int)dblIle, oper, oper, oper, DateTime.Today);
                    try { rw.Dopisz(); }
                    catch { }
                }
            }
            #endregion
            #region Sprawdzenie umów na czas określony
            bool bKoniecUmowy = false;
            dblIle = 0.0;

            int ileDotychczas = 0, ileRazem = 0;
            DateTime dataKoniec = DateTime.Today;

            // A contract without an end date keeps dblIle at 0, which counts as finished, so the
            // fixed-term check is skipped. Only end dates before the horizon continue.
            if (!drKUPIC.IsDataUmowyDoNull())
            {
                dataKoniec = drKUPIC.DataUmowyDo;
                dblIle = (dt2 - drKUPIC.DataUmowyDo).TotalDays;
            }

            bKoniecUmowy = dblIle <= 0.0;
            if (!bKoniecUmowy)
            {
                KPSlUmowy slUmowa = KPSlUmowy.DajObiekt('1', drKUPIC.KodUmowy);
                // A contract kind with a limit of 0 or less sets the flag and leaves the count at
                // 0, so no finding 7 is written for it.
                if (slUmowa.limitIlosc > 0)
                {
                    ileDotychczas = 1;
                    dataKoniec = drKUPIC.DataUmowyDo;
                    DateTime dataOd = drKUPIC.DataUmowyOd, tmpData = dataOd.AddDays(-1);
                    string tmpDataString = tmpData.ToShortDateString();
                    DateTime tmpData2;
                    // The day before the start date is formatted and parsed back. If parsing
                    // fails, a message box is shown, no chain is counted, and the flag stays
                    // false, so finding 7 is still written with a count of 1.
                    if (DateTime.TryParse(tmpDataString, out tmpData2))
                    {
                        DataTable poprzUmowy
                            = KPKUPiC.DajWykazUmowOPraceWOkresie(podsDodat, nrEwid, '1', dataKoniec);
                        // Walks the listed contracts from last to first and counts how many have
                        // some contract ending exactly the day before they start; the first one
                        // without a predecessor stops the count. Example, if the list holds A, B,
                        // C back to back with C last: C finds B (2), B finds A (3), and A has
                        // none, so the loop stops with 3.
                        for (int i = poprzUmowy.Rows.Count - 1; i >= 0 && !bKoniecUmowy; i--)
                        {
                            dataOd = (DateTime) poprzUmowy.Rows[i]["DataUmowyOd"];
                            tmpData = dataOd.AddDays(-1);

                            // The predecessor can be any listed row with a matching end date, not
                            // only the adjacent one.
                            DataRow prevUmowa = poprzUmowy
                                .Rows
                                .Cast<DataRow>()
                                .FirstOrDefault(row => !row.IsNull("DataUmowyDo") && (DateTime)row["DataUmowyDo"] == tmpData);


                            if (prevUmowa != null)
                            {
                                ileDotychczas++;
                            }
                            else
                            {
                                bKoniecUmowy = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(" Problem z datą - " + tmpDataString);
                    }
                }
                else
                    bKoniecUmowy = true;
                // Reported when the walk never hit a gap, or when the chain length reached the
                // contract kind's limit. In the example above, a limit of 3 reports "3 umowa",
                // while a limit of 4 reports nothing.
                if (!bKoniecUmowy || (ileDotychczas > 0 && ileDotychczas >= slUmowa.limitIlosc))
                {
                    // As in the other checks, the number of days shown here is the days left
                    // from today.
                    string sOpis = dblIle > 0 && dblIle < ileDniAlert
                        ? "Kończy się" + ileDotychczas.ToString() + " umowa na czas określony za " +
                          (dataKoniec - DateTime.Today).TotalDays.ToString() + " dni"
                        : "Skończyła się " + ileDotychczas.ToString() + " umowa  na czas określony w dniu " +
                          dataKoniec.ToShortDateString();
                    rw = new KPKUPiCKontrola(
                        DateTime.Today, nrEwid, '1', nrUmowy, 7,
                        podsDodat, sOpis,
                        (int)dblIle, oper, oper, oper, DateTime.Today);
                    try { rw.Dopisz(); }
                    catch { }
                }
            }
            #endregion
            #region sprawdzenie uprawnień
            bool bKUprZawod = false;

            str = string.Format("NrEwid = {0}", nrEwid.ToString());

            // Qualifications are taken per person regardless of contract. They are grouped by
            // code, and only the newest row by DataNabycia per code is evaluated.
            DSKPAlerty.KPKOPUprZawodRow[] drKOPUprZawod = (DSKPAlerty.KPKOPUprZawodRow[])ds.KPKOPUprZawod.Select(str, "DataNabycia");
            if (drKOPUprZawod.Length > 0)
            {
                var rwGrupa = (from rw1 in drKOPUprZawod group rw1 by ((DSKPAlerty.KPKOPUprZawodRow)rw1).KodUprZawod into grupa select new { KodUpr = grupa.Key, OstatniWiersz = (grupa.OrderByDescending(g => g.DataNabycia)).First() });

                foreach (var rw1 in rwGrupa)
                {
                    // A newest row without a validity date never expires and is skipped. Each
                    // expired code gets its own finding 8 under the same contract and procedure
                    // number.
                    if (!rw1.OstatniWiersz.IsDataWaznosciNull())
                    {
                        dblIle = (dt2 - rw1.OstatniWiersz.DataWaznosci).TotalDays;
                        double dblIleDni = (rw1.OstatniWiersz.DataWaznosci - DateTime.Today).TotalDays;
                        bKUprZawod = dblIle <= 0.0;
                        if (!bKUprZawod)
                        {
                            string opis = (dblIle > 0 && dblIle < ileDniAlert ? "Ważność uprawnienia " + rw1.KodUpr + " kończy się za " + dblIleDni.ToString() + " dni" :
                                "Ważność uprawnienia " + rw1.KodUpr + " skończyła się w dniu " + rw1.OstatniWiersz.DataWaznosci.ToShortDateString());
                            rw = new KPKUPiCKontrola(
                                    DateTime.Today, nrEwid, '1', nrUmowy, 8,
                                    podsDodat,
                                    opis,
                                    (int)dblIle, oper, oper, oper, DateTime.Today);
                            try { rw.Dopisz(); }
                            catch { }
                        }
                    }
                }
            }
            #endregion

            #region sprawdzenie zmiany tab.st.
            // Seniority rows of the current contract that reference a table and have a continuity
            // date; each one is checked against its kind's table.
            str = string.Format("NrEwid = {0} AND TypUmowy = '1' AND NrUmowy = '{1}' AND NrTablicySt > 0 AND DataCiagl IS NOT NULL", nrEwid.ToString(), nrUmowy);
            DSKPAlerty.KPUPStazRow[] arrPomimo = (DSKPAlerty.KPUPStazRow[])ds.KPUPStaz.Select(str);
            if (arrPomimo.Length > 0)
            {
                foreach (DSKPAlerty.KPUPStazRow rwStaz in arrPomimo)
                {
                    str = string.Format("RodzStazu = {0} AND NrTablicySt = {1}", rwStaz.RodzStazu, rwStaz.NrTablicySt);

                    DSKPAlerty.KPStazTWymiaryRow[] arrWymiaryZTabeli = (DSKPAlerty.KPStazTWymiaryRow[])ds.KPStazTWymiary.Select(str);
                    if (arrWymiaryZTabeli.Length > 0)
                    {
                        // Picks the latest table version whose change date is not after today.
                        // DateTime.MinValue marks "no version in force", and such a seniority row
                        // is skipped.
                        var obowiazujacaDataZmianyTabeli = arrWymiaryZTabeli.Where(rWymiar => rWymiar.DataZmiany <= DateTime.Today)
                            .Select(rWymiar => rWymiar.DataZmiany).DefaultIfEmpty(DateTime.MinValue).Max();

                        if (obowiazujacaDataZmianyTabeli != DateTime.MinValue)
                        {
                            DateTime dtCiagl = rwStaz.DataCiagl;
                            var lista = (from wiersz in arrWymiaryZTabeli where wiersz.DataZmiany == obowiazujacaDataZmianyTabeli orderby wiersz.StazMin select wiersz).ToArray();
                            for (int i = 0; i < lista.Length; i++)
                            {
                                DSKPAlerty.KPStazTWymiaryRow rwWymiar = lista[i];
                                // StazMin stores years in its integer part and months in its first
                                // two decimals. For example, 5.06 gives 5 years and 6 months added
                                // to the continuity date.
                                int IleLat = (int)Math.Floor(rwWymiar.StazMin);
                                int IleMies = (int)((rwWymiar.StazMin - IleLat) * 100.0M);
                                DateTime dtWymStazu = dtCiagl.AddYears(IleLat).AddMonths(IleMies);
                                DateTime dtPocz = DateTime.Today.AddDays(-ileDniAlert);
                                DateTime dtKon = DateTime.Today.AddDays(ileDniAlert);
                                // A threshold date within the alert day count before or after
                                // today is reported, once per matching threshold. It gets
                                // procedure 90 plus the seniority kind, so kind 2 gives 92.
                                if (dtPocz <= dtWymStazu && dtWymStazu <= dtKon)
                                {
                                    string tresc = "Zmiana stażu numer " + rwStaz.RodzStazu.ToString() + " w dniu " + dtWymStazu.ToShortDateString();
                                    rw = new KPKUPiCKontrola(DateTime.Today, nrEwid, '1', nrUmowy, 90 + rwStaz.RodzStazu, podsDodat, tresc, 0, oper, oper, oper, DateTime.Today);
                                    try { rw.Dopisz(); }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region "Sprawdzenie wieku pracownika" 
            DSKPAlerty.XKOPRow rwKOP = ds.XKOP.FindBySySlowNrEwid("XKP", nrEwid);
            if(!rwKOP.IsDataUrodzNull())
            {
                int ileLat = 0;
                DateTime dt1 = rwKOP.DataUrodz;

                // The else-if chain means only the first matching age is reported. 26 applies to
                // anyone; 55 applies only when Plec is "K" and 60 only when it is "M", each within
                // the alert day count around the birthday anniversary.
                if(dt1.AddYears(26).AddDays(-ileDniAlert) <= DateTime.Today &&  DateTime.Today <= dt1.AddYears(26).AddDays(ileDniAlert))
                {
                    ileLat = 26;
                }
                else if(ileLat==0 && rwKOP.Plec=="K" && dt1.AddYears(55).AddDays(-ileDniAlert) <= DateTime.Today &&  DateTime.Today <= dt1.AddYears(55).AddDays(ileDniAlert))
                {
                    ileLat = 55;
                }
                else if(ileLat==0 && rwKOP.Plec=="M" && dt1.AddYears(60).AddDays(-ileDniAlert) <= DateTime.Today &&  DateTime.Today <= dt1.AddYears(60).AddDays(ileDniAlert))
                {
                    ileLat = 60;
                }
                if(ileLat>0)
                {
                    string opis = "Osiągnięcie wieku " + ileLat.ToString().PadLeft(2,'0') + " w dniu " + dt1.AddYears(ileLat).ToShortDateString() + ".";
                    if(ileLat==26)
                    {
                        opis += " Wygasa zwolnienie z PIT";
                    }
                    // Both 55 and 60 get the fund-contribution note, and only 26 gets the PIT
                    // note.
                    if(ileLat>50)
                    {
                        opis += " Wprowadź zwolnienie ze skłądek na FP i FGSP";
                    }
                    // Unlike the other findings, this record is stamped with DateTime.Now, so its
                    // date fields carry the current time as well.
                    rw = new KPKUPiCKontrola(DateTime.Now, nrEwid, '1', nrUmowy, 10, podsDodat, opis, 0, oper, oper, oper, DateTime.Now);
                    try { rw.Dopisz(); }
                    catch { }
                }
            }
            #endregion
        }

        /// <summary>
        /// dopisuje do tabeli KHP rekordy zgodne z danymi z tabeli KPKUPlace (potrzebne jeżeli klient nie korzysta z modułu generującego stosunki prawne
        /// </summary>
        private void DopiszKHPDlaKPKUPlace()
        {
            // Runs before OdswiezDS in KPKUPIC_Kontrola so the KHP rows it writes are included in
            // the reload. The dataset is reassigned to what the loader returns for this table.
            ds.KPKUPlaceBezKHP.Clear();
            ds = (DSKPAlerty)KPKUPlace.DajKPKUPlaceBezKPKHP(ds.KPKUPlaceBezKHP);

            foreach (DSKPAlerty.KPKUPlaceBezKHPRow rw in ds.KPKUPlaceBezKHP)
            {
                // Rows with no earlier KHP entry are skipped. For the others, a new 'P' entry
                // dated at the pay change copies the four pay fields from that earlier entry.
                KPKHP rwKPKHP = KPKHP.DajObiektOstatniPrzedDataTylkoPUA(rw.NrEwid, rw.TypUmowy[0], rw.NrUmowy, rw.DataZmiany);
                if (rwKPKHP != null)
                {
                    KPKHP k = new KPKHP(rw.NrEwid, rw.TypUmowy[0], rw.NrUmowy, rw.DataZmiany);
                    k.typZmiany = 'P';
                    k.sysWynagr = rwKPKHP.sysWynagr;
                    k.miejsceWypl = rwKPKHP.miejsceWypl;
                    k.nzSysWynagr = rwKPKHP.nzSysWynagr;
                    k.nzMiejsceWypl = rwKPKHP.nzMiejsceWypl;
                    k.oper = upr.Login;
                    k.dataCzas = DateTime.Now;
                    k.Dopisz();
                }
            }
        }

        /// <summary>
        /// A positive number loads one person's findings, and zero or less loads all of them. The
        /// dataset must be a DSKPAlerty because the permission filter casts it.
        /// </summary>
        public DataSet PobierzDaneView(DataSet ds, int nr)
        {
            if (nr > 0)
            {
                ds = KPKUPiCKontrola.DajNrEwidView(ds, nr);
            }
            else
            {
                ds = KPKUPiCKontrola.DajWszystkoView(ds);
            }

            ds = SprawdzUprawnienia(ds);

            return ds;
        }

        /// <summary>
        /// Removes from the view every finding for a person the operator may not edit.
        /// </summary>
        private DataSet SprawdzUprawnienia(DataSet ds)
        {
            CntrlXSlowOperator cntrlXSlowOperator = new CntrlXSlowOperator(upr);
            DateTime dt = DateTime.Today;
            // Rights are checked on today, capped at the last date returned by XOkresy when today
            // lies beyond it.
            DateTime dt2 = XOkresy.DajOstatniaDate();
            if (DateTime.Compare(dt, dt2) > 0)
                dt = dt2;
            DSKPAlerty dsKPAlerty = (DSKPAlerty)ds;
            DataTable tab = KPKUPiCKontrola.DajUnikalneNrEwid(false);
            bool bDost;
            foreach (DataRow rw in tab.Rows)
            {

                DSKPAlerty.KPKUPiCKontrolaViewRow[] drKUPIC = (DSKPAlerty.KPKUPiCKontrolaViewRow[])dsKPAlerty.KPKUPiCKontrolaView.Select("NrEwid = " + rw[0].ToString());
                if (drKUPIC.Length < 1)
                    continue;
                // Access comes from the Edycja right on that person's XKOP record. As a fallback,
                // being recorded as the person's operKadr or operPlac also grants it.
                bDost = cntrlXSlowOperator.CzyUprawniony("XKOP", "XKP", upr.Login, "Edycja", rw[0].ToString(), dt);
                if (!bDost)
                {
                    var x = KPKOP.DajObiekt("XKP", (int)rw[0]);
                    if (x.operKadr == upr.Login || x.operPlac == upr.Login) bDost = true;
                }
                if (!bDost)
                {
                    foreach (DSKPAlerty.KPKUPiCKontrolaViewRow rwData in drKUPIC)
                    {
                        rwData.Delete();
                    }
                }
            }
            // Commits the deletions so the hidden rows leave the table instead of remaining as
            // pending Deleted rows.
            dsKPAlerty.AcceptChanges();
            return dsKPAlerty;
        }

        /// <summary>
        /// Opens the editor matching the finding's procedure number and then re-runs both checks
        /// for that person. The person is selected in both controllers, and the finding's contract
        /// is set as an employment contract whatever the finding's own type.
        /// </summary>
        public void WykonajAkcjeDlaProcedury(DSKPAlerty.KPKUPiCKontrolaViewRow drKPKKV, Form frm)
        {
            Uprawnienia auk = upr;
            CtrlKPZATR cKPZATR = CtrlKPZATR.DajUchwyt(upr);
            cKPZATR.WybierzOsoby(new int[] {drKPKKV.NrEwid});
            Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator klucz = new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator();
            klucz.NrEwid = drKPKKV.NrEwid;
            klucz.NrUmowy = drKPKKV.NrUmowy;
            klucz.TypUmowy = Infra.XInfra.XKP.StrukturyDanychKP.TypUmowyEnum.UmowaOPrace;
            CtrlKPEWOS cKPEWOS = CtrlKPEWOS.DajUchwyt(upr);
            cKPEWOS.WybierzOsoby(new int[] { drKPKKV.NrEwid });
            cKPZATR.UstawWybranaUmowe(klucz);
            // Procedures 1, 2 and 4 open the contract editor; 3 opens leave limits, 5 exams, 6 BHP
            // courses, 8 qualifications, and 9 or 90+ seniority. 7 only checks a right and opens
            // nothing; 10 and other numbers do nothing. A missing right returns before the
            // refresh.
            switch (drKPKKV.NrProcedury)
            {
                case 1:
                    if (!upr.CzyUprawniony("KP", "ZATR", "UP", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_UP(frm, false, true, true);
                        break;
                case 2:
                    if (!upr.CzyUprawniony("KP", "ZATR", "UP", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_UP(frm, false, true, true);
                        break;
                case 3:
                    if (!upr.CzyUprawniony("KP", "ZATR", "URLOP", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_LIMITYABS(frm, false, true, true);
                        break;
                case 4:
                    if (!upr.CzyUprawniony("KP", "ZATR","UP", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_UP(frm, false, true, true);
                        break;
                case 5:
                    if (!upr.CzyUprawniony("KP", "ZATR", "BADANIA", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_BADANIA(frm, false, true, true);
                        break;
                case 6:
                    if (!upr.CzyUprawniony("KP", "ZATR", "BHP", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPZATR.WywolanieKPZATR_KURSYBHP(frm, false, true, true);
                        break;
                case 7:
                   if (!upr.CzyUprawniony("KP", "EKP","CZAS", "ZMIANA"))
                   {
                       OknaDialogowe.BrakUprawnieniaDoFunkcji();
                       return;
                   }
                break;
                case 8:
                    if (!upr.CzyUprawniony("KP", "EWOSOB","UPRZAW", "ZMIANA"))
                    {
                        OknaDialogowe.BrakUprawnieniaDoFunkcji();
                        return;
                    }
                        cKPEWOS.WywolanieXKOPEWOS_UPRZAWOD(frm);
                        break;
                default:
                    if (drKPKKV.NrProcedury == 9 || drKPKKV.NrProcedury >= 90)
                    {
                        if (!upr.CzyUprawniony("KP","ZATR","STAZ", "ZMIANA"))
                        {
                            OknaDialogowe.BrakUprawnieniaDoFunkcji();
                            return;
                        }
                    cKPZATR.WywolanieKPZATR_STAZ(frm);
                    }
                    break;
            }

            // Puts back the permissions captured on entry, because the shared static field could
            // have been reassigned while the editor ran.
            upr = auk;

            OdswiezDS();

            // The person's stored findings are deleted and rebuilt from the reloaded data. The
            // horizon uses the same parameter-plus-one rule as the full run.
            KPKUPiCKontrola.UsunNrEwidencyjny(drKPKKV.NrEwid);

            string strDzienAlert = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "SPRUMOWY_ILEDNI");
            int intDzienAlert = 7;
            try
            {
                intDzienAlert = Int32.Parse(strDzienAlert) + 1;
            }
            catch
            {

            }


            KPKUPIC_Kontrola_NrEwid(upr.Login, drKPKKV.NrEwid, 'P', intDzienAlert);
            KPKUPIC_Kontrola_NrEwid(upr.Login, drKPKKV.NrEwid, 'D', intDzienAlert);
        }

        /// <summary>
        /// Requires the print right. The company short name is left null when no default company
        /// features are found.
        /// </summary>
        public void Drukuj(InfraFlexGrid grid, System.Windows.Forms.BindingSource dane, string tytul, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "ADMIN", "ALERT", "DRUK"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            XFirmaCechy xfc = CntrlDaneFirmy.DajDomyslneXFirmaCechy();

            DrukowanieGrida dr = new DrukowanieGrida(grid, dane);
            dr.Tytul = tytul;
            dr.Podtytul = "Raport zgodny z uprawnieniami operatora";
            dr.NazwaFirmy = (xfc != null ? xfc.naSkrFirmy : null);
            dr.PokazPodgladWydruku(oknoRodzica);
        }

        /// <summary>
        /// Emails every person who has a view row with the given procedure number, so rows removed
        /// by the permission filter are not emailed. The first failure stops the remaining sends
        /// and shows the full exception text.
        /// </summary>
        public void WyslijEmail(DataSet ds, int nrProcedury)
        {
            string strWhere;
            strWhere = "NrProcedury = " + nrProcedury.ToString();
            DSKPAlerty dsKPAlerty = (DSKPAlerty)ds;
            DSKPAlerty.KPKUPiCKontrolaViewRow[] drKUPIC = (DSKPAlerty.KPKUPiCKontrolaViewRow[])dsKPAlerty.KPKUPiCKontrolaView.Select(strWhere);
            try
            {
                CntrlEInfraUzytkowe cntrlEInfraUzytkowe = new CntrlEInfraUzytkowe();
                int nrEwidencyjny;
                string str1;
                foreach (DSKPAlerty.KPKUPiCKontrolaViewRow r in drKUPIC)
                {
                    nrEwidencyjny = r.NrEwid;
                    str1 = "Sprawdzenie z dnia " + r.DataZapisu.ToShortDateString() + " : " + r.Komentarz256 + ". Proszę o pilny kontakt z działem kadr";
                    cntrlEInfraUzytkowe.KPWyslijEMail(nrEwidencyjny, "Należy skontaktować się z działem kadr", str1);
                } 
            }
            catch (Exception e)
            {
                OknaDialogowe.WarningSzablon("Wysłanie poczty nie powiodło się - " + e.ToString());
            }
        }

        /// <summary>
        /// Reads KHP rows from the database rather than from `ds`. It returns true when every U/A
        /// row is complete, and also when there are no such rows.
        /// </summary>
        public bool KPKUPIC_Kontrola_Umowa(string oper, int nrEwid, string nrUmowy)
        {
            bool bWynik;
            DataTable tab = KPKHP.DajUmowyDlaNrEwidTypUmowyNrUmowy(nrEwid, "1", nrUmowy);

            bWynik = true;
            foreach (DataRow row in tab.Rows)
            {
                var rw = KPKHP.DataRow2KPKHP(row);
                // Only U and A rows are checked. The contract code is required only on U rows, and
                // unlike the dataset check, miejsceWypl is required as well.
                if (!"UA".Contains(rw.typZmiany))
                    continue;
                if (rw.typZmiany == 'U')
                {
                    bWynik &= !(String.IsNullOrEmpty(rw.kodUmowy));
                }
                bWynik &= !(String.IsNullOrEmpty(rw.zaklad));
                bWynik &= !(String.IsNullOrEmpty(rw.komorka));
                bWynik &= !(String.IsNullOrEmpty(rw.stanowPr));
                bWynik &= !(String.IsNullOrEmpty(rw.sysWynagr));
                bWynik &= !(String.IsNullOrEmpty(rw.miejsceWypl));
                bWynik &= !(String.IsNullOrEmpty(rw.miejscePracy));
                bWynik &= !(String.IsNullOrEmpty(rw.etat));
                bWynik &= (rw.kalendarz > 0);
                // Stops at the first incomplete row because the result can no longer become true.
                if (!bWynik)
                {
                    break;
                }
            }
            return bWynik;

        }

    }
}
