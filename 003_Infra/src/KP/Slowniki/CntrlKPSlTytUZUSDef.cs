/*
 * Manages the dictionary of contribution definitions kept per insurance code. Each public action
 * checks a permission, opens a dialog or confirmation, saves through KPSlTytUZUSDef, then reloads
 * the shared data set in OdswiezDS. The static database handle stored by SetBaza is shared by all
 * instances and handed to KPAlgorytmy before the edit dialog opens. KPSlTytUZUSDef_Zapisz sets the
 * zapisano flag, and CntrlDopisz reads it to decide whether follow-up algorithm entries are
 * created. OdswiezDS clears ds directly, so dsKPSLTYTUZUS has to be assigned before any action
 * that refreshes.
 */
using System;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;


using Infra.XInfra.XKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;
using System.Data;

namespace Infra.KP.Slowniki
{
    [Infra.Formy.InitDb]
    public class CntrlKPSlTytUZUSDef
    {
        KPSLTYTUZUSDataSet ds;

        private Uprawnienia upr = null;
        /// <summary>
        /// Reset to false at the start of every save and set to true only after a row was modified
        /// or added.
        /// </summary>
        private bool zapisano = false;
        /// <summary>
        /// Static, so one handle serves every instance created by DajUchwyt.
        /// </summary>
        static DostepBd baza = null;

        /// <summary>
        /// Private, so instances are obtained through DajUchwyt.
        /// </summary>
        CntrlKPSlTytUZUSDef(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlKPSlTytUZUSDef DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPSlTytUZUSDef(upr);
        }

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public KPSLTYTUZUSDataSet dsKPSLTYTUZUS
        {
            get { return ds; }
            set { ds = value; }
        }

        public void CntrlDopisz(string kodUB, KPSLTYTUZUSDataSet.KPSlTytUZUSDefRow row, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUSDEF", "NOWY")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            KPAlgorytmy.SetBaza(baza);
            KPSlTytUZUSDef kpsl = new KPSlTytUZUSDef();
            kpsl.kodUbZUS = kodUB;
            // With no selected row the days code starts empty; otherwise the new entry inherits
            // the selected row's days code.
            kpsl.kodDniUbezp = row == null ? "" : row.KodDniUbezp;
            // The start date is prefilled with the latest date stored for this code.
            kpsl.odDnia = DajMaxDate_Kod(kodUB);
            SLTytUZUSDefDopisz drukiForm1 = new SLTytUZUSDefDopisz(this, StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Dopisz, kpsl, upr);
            drukiForm1.f_Init = false;
            if (drukiForm1.ShowDialog(oknoRodzica) == DialogResult.OK)
            {
                kpsl = drukiForm1.Kpslstytuzusdef;
                string wagaU, wagaP;
                KPSlTytUZUSDef_Zapisz(kpsl, out wagaU, out wagaP, false, oknoRodzica);
                // Stops here, with no algorithm entries and no refresh, when the save was rejected
                // for empty contributions or a cancelled share dialog.
                if (!zapisano) return;
				
                // When the dialog leaves nrAlgUB at 0, an algorithm-14 entry is added for the
                // insured person's contribution with weight wagaU, which stays "50,00" unless the
                // share dialog supplied another value.
                if (drukiForm1.nrAlgUB == 0)
                {
                    CntrlKPAlgorytmy cntrlKPAlgorytmy = new CntrlKPAlgorytmy(upr);
                    cntrlKPAlgorytmy.KPAlgorytm14_Dopisz(kpsl.kodSklUbezp, kpsl.kodProcSklUbezp, kpsl.kodDniUbezp, kpsl.kluczPodstawy, "Współczynnik obliczenia dla ubezpieczonego", wagaU);
                    }
				


                if (drukiForm1.nrAlgPL == 0)
                {
                    CntrlKPAlgorytmy cntrlKPAlgorytmy = new CntrlKPAlgorytmy(upr);
                    cntrlKPAlgorytmy.KPAlgorytm14_Dopisz(kpsl.kodSklPlatnik, kpsl.kodProcSklPlatnik, kpsl.kodDniUbezp, kpsl.kluczPodstawy, "Współczynnik obliczenia dla płatnika", wagaP);
                }
                OdswiezDS();
            }
        }

        public void CntrlZmien(string kodUB, KPSLTYTUZUSDataSet.KPSlTytUZUSDefRow row, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUSDEF", "ZMIANA")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            KPAlgorytmy.SetBaza(baza);
            // Passing modyfikacja as true skips the share dialog, and no algorithm entries are
            // added here; the refresh runs whether or not the save succeeded.
            KPSlTytUZUSDef kpsl = KPSlTytUZUSDef.DataRow2KPSlTytUZUSDef(row);
            SLTytUZUSDefDopisz drukiForm1 = new SLTytUZUSDefDopisz(this, StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Modyfikuj, kpsl, upr);
            if (drukiForm1.ShowDialog(oknoRodzica) == DialogResult.OK)
            {
                kpsl = drukiForm1.Kpslstytuzusdef;
                string wagaU, wagaP;
                KPSlTytUZUSDef_Zapisz(kpsl, out wagaU, out wagaP, true, oknoRodzica);
                OdswiezDS();
            }
        }

        public void CntrlUsun(string kodUB, KPSLTYTUZUSDataSet.KPSlTytUZUSDefRow row)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUSDEF", "USUN")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            KPSlTytUZUSDef kpsl = KPSlTytUZUSDef.DataRow2KPSlTytUZUSDef(row);
            if (OknaDialogowe.Usunac((Form)null) == DialogResult.Yes)
            {
                kpsl.Usun();
                OdswiezDS();
            }
        }

        /// <summary>
        /// Performs no permission check of its own before regenerating the algorithm-14 entries for
        /// the code and date.
        /// </summary>
        internal void CntrlGeneruj(string kodUB, DateTime dataZmiany, IWin32Window oknoRodzica)
        {
            CntrlKPAlgorytmy cntrlKPAlgorytmy = new CntrlKPAlgorytmy(upr);
            cntrlKPAlgorytmy.KPAlgorytm14_Tworz(kodUB, dataZmiany, oknoRodzica);
            OdswiezDS();
        }


        /// <summary>
        /// Saves one definition and returns the two weights. They default to "50,00" with a comma.
        /// A value from the share dialog has each comma turned into a dot, so if upu prints as
        /// "30,5", retWagaU becomes "30.5".
        /// </summary>
        public void KPSlTytUZUSDef_Zapisz(KPSlTytUZUSDef kpsl, out string retWagaU, out string retWagaP, bool modyfikacja, IWin32Window oknoRodzica)
        {
            retWagaU = "50,00";
            retWagaP = "50,00";
            zapisano = false;
			// With both contribution codes empty nothing is saved and zapisano stays false.
			if (kpsl.kodSklPlatnik == "" && kpsl.kodSklUbezp == "")
			{
				OknaDialogowe.AsteriskSzablon("Nie wypełniono składek - zmiany nie zostaną zapisane");
				return;
			}

			// Only new entries whose two percentage codes are equal ask for the split; cancelling
			// aborts the save.
			if (kpsl.kodProcSklUbezp == kpsl.kodProcSklPlatnik && !modyfikacja)
            {
                SLTytUzusDefWczytajUdzial SLTytUzusDefWczytajUdzial1 = new SLTytUzusDefWczytajUdzial();
                if (SLTytUzusDefWczytajUdzial1.ShowDialog(oknoRodzica) == DialogResult.OK)
                {
                    retWagaU = SLTytUzusDefWczytajUdzial1.upu.ToString().Replace(',', '.');
                    retWagaP = SLTytUzusDefWczytajUdzial1.upp.ToString().Replace(',', '.');
                }
                else return;
            }


			
			// Looks up an existing row by code, contribution type and start date; odDnia.Value
			// throws if the date is unset.
			KPSlTytUZUSDef kpsl1 = KPSlTytUZUSDef.DajObiekt(kpsl.kodUbZUS, kpsl.typSkladki, kpsl.odDnia.Value);
            if (kpsl1 != null)
            {
                kpsl1.kluczPodstawy = kpsl.kluczPodstawy;
                kpsl1.kodProcSklUbezp = kpsl.kodProcSklUbezp;
                kpsl1.kodSklUbezp = kpsl.kodSklUbezp;

                kpsl1.kodProcSklPlatnik = kpsl.kodProcSklPlatnik;
                kpsl1.kodSklPlatnik = kpsl.kodSklPlatnik;
                // The days code is copied to every row under the same kodUbZUS, keeping it
                // identical across them.
                foreach (KPSlTytUZUSDef item in KPSlTytUZUSDef.DajObiekty(kpsl.kodUbZUS))
                {
                    item.kodDniUbezp = kpsl.kodDniUbezp;
                    item.Modyfikuj();
                }
                // kpsl1 was loaded before the loop, so it takes the new days code before its own
                // Modyfikuj runs last and stores that value for its row.
                kpsl1.kodDniUbezp = kpsl.kodDniUbezp;
                kpsl1.Modyfikuj();
            }
            else
                kpsl.Dopisz();
            zapisano = true;
        }

        /// <summary>
        /// This overload only checks the permission and changes nothing else.
        /// </summary>
        public void CntrlZmien(KPSlSklZUS kpslsklzus, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUSDEF", "ZMIANA")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
        }

        public void CntrlUsun(KPSlSklZUS kpslsklzus, object sender)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUSDEF", "USUN")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            // sender is passed as the dialog owner only if it is a Form; otherwise null is passed.
            if (OknaDialogowe.Usunac(sender as Form) == DialogResult.Yes)
            {
                kpslsklzus.Usun();
                OdswiezDS();
            }
        }

        public DateTime DajMaxDate_Kod(string kodUB)
        {
            DateTime data = KPSlTytUZUSDef.DajMaxData(kodUB);
            return data;
        }


        public DataTable DajTypyUb(string kodUB, DateTime dtZmiany)
        {
            // The 'U' argument selects the contribution kind whose missing definitions are listed
            // for the code and date.
            DataTable dtt = KPSlTypSkPl.DajTabeleBrakujacychDEF('U', kodUB, dtZmiany);
            return dtt;
        }

        private void OdswiezDS()
        {
            ds.KPSlTytUZUSDef.Clear();
            // The table is emptied first so DajWszystko refills it without duplicates, and ds is
            // replaced with the returned set.
            ds = (KPSLTYTUZUSDataSet)KPSlTytUZUSDef.DajWszystko(ds);
        }
    }
}
