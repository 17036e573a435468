/*
 * Opens the dictionary-entry window in one of two modes and handles the form's callbacks.
 * PokazSlownik shows it for editing and ignores how it closes. PokazSlownikZWyborem shows it for
 * picking and returns the form's WybranyObiekt only when the dialog ends with OK. Each form
 * receives this controller, and the internal methods pass the form's requests to the shared
 * CntrlKPSlRozne, except DajNazweSlownika, which looks the dictionary up through
 * KPSlowniki.DajObiekt.
 */
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

    public class CntrlFrmKPSlRozne
    {
        
        #region Zakres zmiennych
        /// <summary>
        /// Both fields are set once in the constructor and reused for every form this controller
        /// opens.
        /// </summary>
        Uprawnienia upr = null;
        CntrlKPSlRozne logika = null;
        #endregion

        public CntrlFrmKPSlRozne(Uprawnienia upr, CntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
        }

        /// <summary>
        /// Obsługa formy.
        /// </summary>
        /// <param name="symbSlow">Informacja o pokazywanym słowniku</param>
        /// <param name="oknoRodzica">Okno wywołujące</param>
        public void PokazSlownik(string symbSlow, IWin32Window oknoRodzica)
        {
            // A new form is built on every call and given this controller, which serves the
            // internal methods below.
            FrmKPSlRozne frm = new FrmKPSlRozne(upr, this, symbSlow);
            frm.TrybPracySlownika=TrybPracySlownikaEnum.Modyf;
            frm.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Pokazuje okno słownika i ewentualnie zwraca wybrany obiekt.
        /// </summary>
        /// <param name="symbSlow">Symbol słownika</param>
        /// <param name="oknoRodzica">Okno rodzica</param>
        /// <returns>Wybrany obiekt lub null jeśli nie został wybrany.</returns>
        public KPSlRozne PokazSlownikZWyborem(string symbSlow, IWin32Window oknoRodzica)
        {
            // A null code means nothing is preselected, because the overload below skips the
            // lookup for a null or empty code.
            return PokazSlownikZWyborem(symbSlow, null, oknoRodzica);
        }

        /// <summary>
        /// Pokazuje okno słownika i ewentualnie zwraca wybrany obiekt.
        /// </summary>
        /// <param name="symbSlow">Symbol słownika</param>
        /// <param name="oknoRodzica">Okno rodzica</param>
        /// <returns>Wybrany obiekt lub null jeśli nie został wybrany.</returns>
        public KPSlRozne PokazSlownikZWyborem(string symbSlow, string kod, IWin32Window oknoRodzica)
        {
            FrmKPSlRozne frm = new FrmKPSlRozne(upr, this, symbSlow);
            frm.TrybPracySlownika = TrybPracySlownikaEnum.Wybor;
            // When a code is given, the matching entry is looked up and set as the form's
            // selection before the form is shown.
            if (!string.IsNullOrEmpty(kod))
            {
                KPSlRozne slRozne1 = KPSlRozne.DajObiekt(symbSlow, kod);
                frm.WybranyObiekt = slRozne1;
            }
            // Any result other than OK leaves wynik null, so a dialog ending with
            // DialogResult.Cancel returns null even when a code was preselected.
            KPSlRozne wynik = null;
            DialogResult res = frm.ShowDialog(oknoRodzica);
            if (res == DialogResult.OK)
            {
                wynik = frm.WybranyObiekt;
            }
            return wynik;
        }

        internal void DajDaneSlownika(string symbSlow, DSKPSlRozne dskpSlRozne)
        {
            logika.DajKPSlRozne(symbSlow, dskpSlRozne);
        }

        internal string DajNazweSlownika(string symbSlow)
        {
            // Returns null when no dictionary is found for the symbol.
            KPSlowniki slown=KPSlowniki.DajObiekt(symbSlow);
            string nazwa = null;
            if (slown != null)
            {
                nazwa = slown.nazwa;
            }
            return nazwa;
        }

        internal KPSlowniki DajSlownik(string symbSlow)
        {
            return logika.DajObiektKPSlowniki(symbSlow);
        }

        internal bool CzyMoznaUsunac(KPSlRozne kpSlRozne)
        {
            // The entry is dereferenced here, so kpSlRozne must not be null, and only its symbSlow
            // and kod are passed on.
            return logika.CzyMoznaUsunacKPSlRozne(kpSlRozne.symbSlow, kpSlRozne.kod);
        }

        internal KPSlRozne Dopisz(string symbSlow, IWin32Window oknoRodzica)
        {
            // The add view starts with an empty name, unlike the DopiszKPSlRozneSzybkoLubWidok
            // path used by the tree window.
            return logika.DopiszKPSlRozneWidok(symbSlow, string.Empty, oknoRodzica);
        }

        internal KPSlRozne Modyfikuj(string symbSlow, KPSlRozne modyfikowany, IWin32Window oknoRodzica)
        {
            return logika.ModyfikujKPSlRozneWidok(symbSlow, modyfikowany, oknoRodzica);
        }

        internal void Usun(KPSlRozne kpSlRozne)
        {
            logika.UsunObiektKPSlRozne(kpSlRozne);
        }
    }
}
