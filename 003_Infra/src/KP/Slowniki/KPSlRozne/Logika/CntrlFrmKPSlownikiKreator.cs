/*
 * Opens the window where users create their own dictionaries, rename them and start reorganizing
 * them. PokazSlownik checks the KREATOR permission and shows a message when it is missing.
 * PokazKreator checks the same permission itself and throws BrakUprawnienException instead. The
 * window is kept in widok, and the handlers reload its list through OdswiezDane, which loads
 * dictionaries by a fixed mask. Reorganizing is handed to a new CntrlFrmKPSlownikiReorganizuj that
 * shares this controller's upr and logika.
 */
using System;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.XInfra.XKP;
using Infra.XInfra;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    [InfraExecutable("Infra", "KP słowniki różne")]
    [DbVersion(1, 43)]
    public class CntrlFrmKPSlownikiKreator
    {
        #region Zakres zmiennych
        private Uprawnienia upr;
        private CntrlKPSlRozne logika;
        FrmKPSlownikiKreator widok = null;
       #endregion

        #region Konstruktory i klasowe uchwyty
      
        /// <summary>
        /// When no CntrlKPSlRozne is supplied, a new one is built from the same upr.
        /// </summary>
        public CntrlFrmKPSlownikiKreator(Uprawnienia upr)
            : this(upr, new CntrlKPSlRozne(upr))
        {

        }

        public CntrlFrmKPSlownikiKreator(Uprawnienia upr, CntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
        }

        /// <summary> 
        /// Klasowy uchwyt używany przez bibliotekę 
        /// infrastruktury celem wywoływania okna.
        /// </summary>
        /// <param name="upr">Uprawnienia z okna wywołującego</param>
        public static CntrlFrmKPSlownikiKreator DajUchwyt(Uprawnienia upr)
        {
            // Each call returns a new controller with its own CntrlKPSlRozne.
            return new CntrlFrmKPSlownikiKreator(upr);
        }
        #endregion

        #region Obsługa chmurki

        [InfraExecutable("NKP", "Kreator słowników użytkownika")]
        [InfraPerm("KP", "SLOWNIKI", "ROZNE")]
        public void PokazSlownik()
        {
            // The method returns after the message, so without the permission no window is
            // created.
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "ROZNE", "KREATOR"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            else
                PokazKreator();
        }
        #endregion

        #region Obsługa okna
        public void PokazKreator()
        {
            // SPRAWDZIĆ UPRAWNIENIA. !!! NIE MODYFIKOWAĆ !!!
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "ROZNE", "KREATOR"))
            {
                throw new BrakUprawnienException();
            }

            // widok is replaced on every call, and the handlers below all act on it, so they rely
            // on PokazKreator having set it.
            widok = new FrmKPSlownikiKreator(this);
            widok.ShowDialog();
        }

        internal void InicjalizujWidok()
        {
            OdswiezDane();
        }

        internal void ObsluzZadanieZmianaWiersza()
        {
            bool reorganizujWlaczony=false;
            bool zmienNazweWlaczony=false;
            if (widok.WybranyWiersz != null)
            {
                reorganizujWlaczony = true;
                // Any selected row enables Reorganizuj, but renaming stays off for the dictionary
                // whose symbol is XKPConst.KPSlRozneSymbSlowTekstyUzytkownika.
                if (widok.WybranyWiersz.symbSlow != XKPConst.KPSlRozneSymbSlowTekstyUzytkownika)
                {
                    zmienNazweWlaczony = true;
                }
            }
            widok.PrzyciskReorganizujWlaczony = reorganizujWlaczony;
            widok.PrzyciskZmienNazweWlaczony = zmienNazweWlaczony;
        }

        internal void ObsluzZadanieTworzNowy(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            FrmKPSlownikiD dialog = new FrmKPSlownikiD();
            System.Windows.Forms.DialogResult res=dialog.ShowDialog(oknoRodzica);
            // The name is read before Dispose because the dialog is not touched after that. On
            // anything but OK, nazwa stays null and nothing is added.
            string nazwa = res == System.Windows.Forms.DialogResult.OK ? dialog.WpisanaNazwa : null;
            dialog.Dispose();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    KPSlowniki slownik = logika.DopiszKPSlownikiUzytkownika(nazwa);
                    OdswiezDane();
                    // The list is reloaded first so that the new dictionary's row exists when it
                    // is selected by symbSlow.
                    widok.WybierzWiersz(slownik.symbSlow);
                    widok.PokazKomunikat("Możesz przenieść do nowego słownika teksty z innych własnych słowników wykonując akcję \"Reorganizuj\". Pozwoli Ci to uporządkować swój skorowidz.", "Dodawanie słownika");
                }
                catch (Exception ex)
                {
                    widok.PokazBladDodawania(ex);
                }

            }
        }

        internal void ObsluzZadanieReorganizuj(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (widok.WybranyWiersz != null)
            {
                CntrlFrmKPSlownikiReorganizuj kom= new CntrlFrmKPSlownikiReorganizuj(upr, logika);
                kom.PokazOkno(widok.WybranyWiersz.symbSlow, oknoRodzica);
            }
            else
            {
                widok.PokazOstrzezenie("Uwaga", "Nie znaznaczono pozycji.");
            }
        }

        private void OdswiezDane()
        {
            // This fixed mask decides which dictionaries the window lists.
            logika.DajKPSlownikiMaska(widok.DSKPSlowniki, "5%[^?]");
        }

        internal void ObsluzZadanieZmienNazwe()
        {
            if (widok.WybranyWiersz != null)
            {
                string nazwa = widok.PokazWidokZmianyNazwy();
                // A null or empty name from the rename view leaves the dictionary unchanged.
                if (!string.IsNullOrEmpty(nazwa))
                {
                    // The symbol is read before the reload, so reselecting does not depend on
                    // which row the refilled grid selects.
                    string symbSlow = widok.WybranyWiersz.symbSlow;
                    logika.ZmienNazweSlownika(symbSlow, nazwa);
                    // As after adding: the reloaded grid selects the renamed dictionary again.
                    OdswiezDane();
                    widok.WybierzWiersz(symbSlow);
                }
            }
            else
            {
                widok.PokazOstrzezenie("Uwaga", "Nie znaznaczono pozycji.");
            }
        }
        #endregion

    }
}
