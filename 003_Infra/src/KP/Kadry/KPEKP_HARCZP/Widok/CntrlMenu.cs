/*
 * Menu entry points for the working-time module. Each action first checks one right through the
 * shared Uprawnienia object and shows the no-permission dialog when it is missing. Otherwise it
 * opens the matching dialog or printout. The open/close action runs in a fixed order: conditions
 * dialog, then a status check of the reporting period, then the open/close form, and any failure
 * or cancel stops it at that step.
 */
using System;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;
using C1.Win.C1Report;
using System.Windows.Forms;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP.Widok;
using Infra.KP.Kadry.KPEKP.Logika;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Kontroler menu funkcji 
    /// </summary>
    [InfraExecutable("Infra", "Harmonogramy czasu pracy")]
    [DbVersion(1, 64)]
    public class CntrlMenu
    {
        /// <summary>
        /// Obiekt uprawnien
        /// </summary>
        Uprawnienia upr = null;

        /// <summary>
        /// Konstruktor - przekazanie uprawnień
        /// </summary>
        public CntrlMenu(Uprawnienia upr)
        {
            // Every action method reads this object to check rights, so a non-null value must be
            // passed in here.
            this.upr = upr;
        }

        /// <summary>
        /// Tworzenie obiektu kontrolera
        /// </summary>
        public static CntrlMenu DajUchwyt(Uprawnienia upr)
        {
            // Returns a new controller on each call, and no instance is cached.
            return new CntrlMenu(upr);
        }
           

        /// <summary>
        /// Otwarcie / zamknięcie harmonogramów pracy
        /// </summary>
        [InfraExecutable("NKP", "Otwarcie / zamknięcie harmonogramów czasu pracy za miesiąc")]
        [InfraPerm("KP", "EKP", "HARCZP")]
        public void KPEKP_HARCZP_OtwZamk_Mc()
        {
            // The "NOWY" right within KP/EKP/HARCZP gates both opening and closing, since one
            // action serves both.
            if (upr.CzyUprawniony("KP", "EKP", "HARCZP", "NOWY"))
            {
                // Stays null unless the dialog ends with OK, which is how a cancel skips the
                // period check and the open/close form.
                WarunkiAkcjiGrupowej wybraneWarunki = null;

                //ustalenie osob do otwarcia / zamknięcia
                try
                {
                    FrmWarunkiAkcjiGrupowej f = new FrmWarunkiAkcjiGrupowej(upr);
                    f.WymaganyKalendarz = true;
                    f.Text = "Wybór osób do otwarcia / zamknięcia harmonogramów";
                    // Offers months in either state, so the same selection can be used for opening
                    // or for closing.
                    f.StatusMiesiecy = XInfra.XKP.StrukturyDanychKP.StatusMiesiacaEnum.ZamknietyLubOtwarty;

                    DialogResult res = f.ShowDialog();
                    if (res == DialogResult.OK)
                        wybraneWarunki = f.WybraneWarunki;
                }
                catch (Exception e)
                {
                    // Any exception while building or showing the conditions dialog ends the
                    // action here, before the reporting period is read.
                    OknaDialogowe.ErrorSzablon("Błąd poczas wczytywania warunków do " +
                        "otwarcia / zamknięcia harmonogramów.", "Błąd", e);
                    return;
                }

                if (wybraneWarunki != null)
                {
                    //określenie statusu miesiąca
                    OkresyObrachunkowe.Dziedzinowa.KPOkresySprawozdawcze okresSpr = null;
                    try
                    {
                        // Finds the reporting period from the company's okresO and the year and
                        // month chosen in the dialog; a lookup exception is reported and ends the
                        // action.
                        okresSpr = OkresyObrachunkowe.Dziedzinowa.KPOkresySprawozdawcze.DajObiekt(
                            CntrlXOkresy.okresFirmy.okresO, (int)wybraneWarunki.RokMiesiac.Rok,
                            (int)wybraneWarunki.RokMiesiac.Miesiac);
                    }
                    catch (Exception e)
                    {
                        OknaDialogowe.ErrorSzablon("Nie można sprawdzić statusu wybranego miesiąca", "Błąd", e);
                        return;
                    }

                    // Only statuses "O" and "OZ" let the action continue; any other value, for
                    // example "Z" or an empty string, stops it with a message.
                    if (okresSpr.status != "O" && okresSpr.status != "OZ")
                    {
                        OknaDialogowe.ErrorSzablon("Nie można otworzyć / zamknąć harmonogramów dla zamkniętego okresu sprawozdawczego",
                            "Otwarcie / zamknięcie harmonogramów");

                        return;
                    }

                    // Receives the same conditions chosen above, so the form works on the selected
                    // people and month.
                    FrmHarCzPOtwZamkMc f = new FrmHarCzPOtwZamkMc(upr, wybraneWarunki);
                    f.ShowDialog();                    
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Bilans czasu pracy w godzinach 
        /// </summary>
        [InfraExecutable("NKP", "Wydruk bilansu czasu pracy w godzinach")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]        
        public void HR_WYDRUKI_CZB()
        {            
            // Both balance printouts require the same POKAZ right in HR/PULPITM/WYDRUKI; they
            // differ only in the FrmWydrukBilansu method they call.
            if (upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI", "POKAZ"))
            {
                FrmWydrukBilansu frm = new FrmWydrukBilansu(upr);
                frm.PokazWydrukBilansuCzasuPracy();                
            }
            else
            {
                Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        /// <summary>
        /// Bilans godzin nadliczbowych za czas wolny
        /// </summary>
        [InfraExecutable("Infra", "Wydruk bilansu godzin nadliczbowych za wolne")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]
        public void HR_WYDRUKI_CZBGN()
        {
            if (upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI", "POKAZ"))
            {
                FrmWydrukBilansu frm = new FrmWydrukBilansu(upr);
                frm.PokazWydrukBilansuGodzNadlZaWolne();
            }
            else
            {
                Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        /// <summary>
        /// Plan urlopów w okresie
        /// </summary>
        [InfraExecutable("NKP", "Wydruk planu urlopów w okresie")]
        [InfraPerm("KP", "EKP", "PLAN")]
        public void KPEKP_PlanUrlopu_ALL_Druk()
        {
            // The right checked is in the KP group declared by the attribute.
            if (upr.CzyUprawniony("KP", "EKP","PLAN","DRUK"))
            {
                // The parameters dialog runs first; DaneWprowadzoneOkresOd, DaneWprowadzoneOkresDo
                // and DaneWprowadzoneKomorka are read from it only after OK.
                FrmPlanUrlopuWieluParametry f = new FrmPlanUrlopuWieluParametry(upr);
                DialogResult res=f.ShowDialog();
                if (res== DialogResult.OK)
                {
                    RptPlanUrlopuWielu r = new RptPlanUrlopuWielu(upr);
                    // The report has its own parameter step. When PokazWyborParamtrow returns
                    // false, no printout appears even though the first dialog was confirmed.
                    if (r.PokazWyborParamtrow())
                    {
                        r.PokazWydruk(f.DaneWprowadzoneOkresOd,f.DaneWprowadzoneOkresDo,f.DaneWprowadzoneKomorka);
                    }
                }
            }
            else
            {
                Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
       

        /// <summary>
        /// Ustalenie uprawnien do pracy w warunkach szczególnych na podstawie stanowiska służbowego
        /// </summary>
        [InfraExecutable("NKP", "Ustalenie uprawnień do pracy w warunkach szczególnych na podstawie stanowiska służbowego")]
        [InfraPerm("KP", "ZUS", "OKSZCZ")]
        public void KPKOP_WarunkiSzczegolne_Zbiorowe_Start()
        {
            // The EDYCJA right in KP/ZUS/OKSZCZ is required before the group-settings window
            // opens.
            if (upr.CzyUprawniony("KP", "ZUS", "OKSZCZ","EDYCJA"))
            {
                FrmKPKOPWarunkiSzczegolneZbiorowe okno = new FrmKPKOPWarunkiSzczegolneZbiorowe(upr);
                // Opens the window modally, and nothing else is done after it closes, whatever the
                // result.
                DialogResult dr = okno.ShowDialog();
            }
            else
            {
                Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }

        }

        #region Funkcje testowe

        /// <summary>
        /// This entry has no InfraPerm attribute and checks no right before opening the test
        /// window.
        /// </summary>
        [InfraExecutable("Infra", "Test lekkiego kontekstu")]
        public void TestKontekst()
        {
            Wspolne.Widok.FrmWyborOsobTest f = new Wspolne.Widok.FrmWyborOsobTest(upr);
            f.ShowDialog();
        }
  
        #endregion
    }
}
