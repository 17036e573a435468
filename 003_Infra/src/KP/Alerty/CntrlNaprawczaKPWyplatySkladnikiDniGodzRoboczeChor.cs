/*
 * A one-time repair that recomputes the working days and hours of sickness absences on the current
 * year's payroll components. Alert reads a flag stored under the module login. Unless the flag
 * already holds a true-like value, it recalculates every affected component through CntrlAbsencje
 * and saves only the rows whose figures changed. The flag becomes "T" only after a run with no row
 * errors, so a failed run repeats on the next call. The static upr must be set, by SetUprawnienia
 * or the constructor, before Alert runs.
 */
using System;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Narzedzia;
using Infra.Formy;
using Infra.XInfra.XKP;
using System.Data;
using Automaty = Infra.Automaty;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Alerty
{
    [InitDb]
    [InitUpr]
    [InfraAlert]
    public class CntrlNaprawczaKPWyplatySkladnikiDniGodzRoboczeChor
    {
        #region atrybuty klasy

        private static Bazy.DostepBd baza = null;
        private static Uprawnienia upr = null;

        #endregion

        #region statyczne init

        private const string LoginModulNPK = "MODUL_NKP";
        private const string KodParamCzyWykonano = "NAPR_DNIGODZCHOR_1";

        #endregion

        #region ustawienie uprawnień zewnętrzne, metoda DajUchwyt
        
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Returns a new CntrlKPKUPICKontrola, not an instance of this class.
        /// </summary>
        public static CntrlKPKUPICKontrola DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPKUPICKontrola(upr);
        }
        public CntrlNaprawczaKPWyplatySkladnikiDniGodzRoboczeChor(Uprawnienia upr)
        {
            // Writes the shared static field, so the most recently constructed instance decides
            // the rights for every static call.
            CntrlNaprawczaKPWyplatySkladnikiDniGodzRoboczeChor.upr = upr;
        }

        #endregion

        public static void Alert()
        {
            Automaty.UtilParams uparam = Automaty.UtilParams.DajObiekt(LoginModulNPK, KodParamCzyWykonano);
            // Any non-empty value other than F, FALSE or N (case-insensitive) counts as done, and
            // the repair is skipped.
            if (uparam != null && !String.IsNullOrEmpty(uparam.wartosc) && uparam.wartosc.ToUpper() != "F" && uparam.wartosc.ToUpper() != "FALSE" && uparam.wartosc.ToUpper() != "N") {
                return;
            }
            // pokaż okienko prezentujące zaawansowanie operacji
            SplashDialog sd = new SplashDialog("Proszę czekać", "Trwa jednorazowa weryfikacja składników listy płac");
            sd.Show();
            bool bledy = false;
            try {
                KPWyplatySkladniki[] odczytane = Bazy.Narzedzia.DataTable2Obiekt<KPWyplatySkladniki>(
                    KPWyplatySkladniki.DajDaneProceduraNaprawczaDniGodzRoboczeAbsencjiChor(DateTime.Today.Year, new DataSet()),
                    KPWyplatySkladniki.DataRow2KPWyplatySkladniki);
                CntrlAbsencje ctrlAbsencje = new CntrlAbsencje(upr);

                foreach (KPWyplatySkladniki o in odczytane) {
                    try {
                        StrukturyDanychKP.DniGodzRobocze dg;
                        // If the calendar cannot be computed, the absence is set to zero days and
                        // zero hours, overwriting any stored figures.
                        if (!ctrlAbsencje.KPKalCzasRob(o.okresAbsOd.Value, o.okresAbsDo.Value, o.nrEwid.Value, o.typUmowy.Value.ToString(), o.nrUmowy, out dg)) {
                            dg = new StrukturyDanychKP.DniGodzRobocze() {
                                DniRobocze = 0,
                                GodzinyRobocze = StrukturyDanychKP.WymiarCzasuHMS.Zero
                            };
                        }
                        // Rows are saved only when the days or hours differ, so a rerun over
                        // correct data writes nothing.
                        if (o.dniRobAbsencji != dg.DniRobocze || o.godzRobAbsencji != dg.GodzinyRobocze.DecimalHM) {
                            o.dniRobAbsencji = dg.DniRobocze;
                            o.godzRobAbsencji = dg.GodzinyRobocze.DecimalHM;
                            o.Modyfikuj();
                        }
                    }
                    catch { bledy = true; }
                }
            }
            finally {
                // Closing the splash in finally keeps it from staying open when loading the data
                // throws; that exception still escapes and the flag stays unset.
                sd.Close();
            }

            // A failure on any single row leaves the flag unset, so the whole repair runs again
            // next time.
            if (bledy) {
                return;
            }
            if (uparam == null) {
                uparam = new Automaty.UtilParams(LoginModulNPK, KodParamCzyWykonano, "T", upr.Login, DateTime.Now);
                uparam.Dopisz();
            }
            else {
                uparam.wartosc = "T";
                uparam.Modyfikuj();
            }
        }
    }
}
