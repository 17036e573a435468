/*
 * Shows the add and modify dialogs for one dictionary entry and answers the form's questions about
 * which code fields apply. PokazDopisz and PokazModyfikuj each build a new FrmKPSlRozneDM and
 * return its Wynik only when the dialog ends with OK, otherwise null. The internal checks either
 * read flags on the KPSlowniki passed in or ask the shared CntrlKPSlRozne about existing codes and
 * names.
 */
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;
using System.Windows.Forms;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

    public class CntrlFrmKPSlRozneDM
    {
        #region Zakres zmiennych
        private Uprawnienia upr;
        private CntrlKPSlRozne logika;
        #endregion

        #region Konstruktory i klasowe uchwyty
        public CntrlFrmKPSlRozneDM(Uprawnienia upr, CntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
        }
        #endregion

 
        #region Obsługa okien
        public KPSlRozne PokazDopisz(KPSlowniki slownik, string nazwa, IWin32Window oknoRodzica)
        {
            KPSlRozne wynik = null;

            FrmKPSlRozneDM frm = new FrmKPSlRozneDM(upr, this);
            // The form runs the dialog itself, and Wynik is read only after it returns OK.
            DialogResult rezultat= frm.Dopisz(slownik, nazwa, oknoRodzica);
            if (rezultat == DialogResult.OK)
            {
                wynik = frm.Wynik;
            }
            return wynik;
        }

        public KPSlRozne PokazModyfikuj(KPSlowniki slownik, KPSlRozne modyfikowany, IWin32Window oknoRodzica)
        {
            KPSlRozne wynik = null;

            FrmKPSlRozneDM frm = new FrmKPSlRozneDM(upr, this);
            DialogResult rezultat = frm.Modyfikuj(slownik, modyfikowany, oknoRodzica);
            if (rezultat == DialogResult.OK)
            {
                wynik = frm.Wynik;
            }
            return wynik;
        }

        #endregion


        internal bool CzyWczytacKodGUS(KPSlowniki slownik)
        {
            // Reads the Value of klasyfGus, so the flag must be set on the dictionary passed in.
            return slownik.klasyfGus.Value;
        }

        internal bool CzyWczytacKodZUS(KPSlowniki slownik)
        {
            return slownik.klasyfZus.Value;
        }

        internal bool CzyWczytacKod(KPSlowniki slownik)
        {
            // True only when the dictionary's typKoduDostepu equals the code of
            // TypKoduDostepuEnum.KodUzytkownika.
            return slownik.typKoduDostepu == TypKoduDostepuEnum.KodUzytkownika.DajKod();
        }

        internal bool CzyIstniejeKod(string symbSlow, string kod)
        {
           return logika.CzyIstniejeKodKPSlRozne(symbSlow, kod);
        }

        internal string DajKodDlaNazwy(string symbSlow, string nazwa)
        {
            return logika.DajKodDlaNazwyKPSlRozne(symbSlow, nazwa);
        }
    }
}
