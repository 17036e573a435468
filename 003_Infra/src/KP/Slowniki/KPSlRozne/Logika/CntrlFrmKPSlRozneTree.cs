/*
 * Runs a picker that shows dictionaries and their entries, filtered by a mask, as a tree, and lets
 * the user add a new entry by name before choosing. PokazDrzewo stores the mask, the optional name
 * and the form in fields, then shows the form modally. InicjalizujWidok, OdswiezDane and the
 * ObsluzZadanie handlers all work through those fields, so they depend on PokazDrzewo having set
 * them. The chosen name comes back from WybranaNazwa only when the dialog ends with OK.
 */
using System;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;
using System.Windows.Forms;


namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

    public class CntrlFrmKPSlRozneTree
    {
        private Uprawnienia upr;
        private CntrlKPSlRozne logika;

        private string maska = null;
        private string nazwa = null;
        private FrmKPSlRozneTree widok = null;

        public CntrlFrmKPSlRozneTree(Uprawnienia upr, CntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
        }

        /// <summary>
        /// Pokazuje drzewo.
        /// </summary>
        /// <param name="maska">Maska szukanego kodu.</param>
        /// <param name="nazwa">Opcjonalna nazwa szukanego kodu.</param>
        /// <param name="oknoRodzica">Okno rodzica</param>
        /// <returns>Wybrana nazwa kodu lub pusta wartość, jeśli nie wybrano.</returns>
        public string PokazDrzewo(string maska, string nazwa, IWin32Window oknoRodzica)
        {
            widok = new FrmKPSlRozneTree(this);
            // maska and nazwa are assigned before ShowDialog because everything that runs while
            // the dialog is open reads them.
            this.maska = maska;
            this.nazwa = nazwa;
            string result = null;
            DialogResult res = widok.ShowDialog(oknoRodzica);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                result = widok.WybranaNazwa;
            }
            return result;
        }

        internal void InicjalizujWidok()
        {
            OdswiezDane();
            // After the data is loaded, the name given to PokazDrzewo both fills the add box and
            // sets the first selection.
            widok.TekstDoDopisania = nazwa;
            widok.ZaznaczWierszONazwie(nazwa);
        }

        internal void OdswiezDane()
        {
            DSKPSlowniki ds = widok.DSKPSlowniki;
            // Both tables are filled into the form's dataset using the same mask, and the tree is
            // then rebuilt from that dataset.
            logika.DajKPSlownikiMaska(ds, maska);
            logika.DajKPSlRozneMaska(ds, maska);
            widok.OdswiezDrzewoSlownikow();
        }

        internal void ObsluzZadanieZmianaWiersza()
        {
            string symbSlow = widok.WybranySymbSlow;
            DSKPSlowniki ds = widok.DSKPSlowniki;
            // OK is enabled only when a dictionary symbol and a code are both selected; if
            // WybranySymbSlow is set but WybranyKod is null, OK stays off.
            if (symbSlow != null)
            {
                string nazwaSlownika = ds.KPSlowniki.FindBySymbSlow(symbSlow).Nazwa;
                widok.NazwaWybranegoSlownika = nazwaSlownika;
                if (widok.WybranyKod != null)
                {
                    widok.WlaczonyPrzyciskOk = true;
                }
                else
                {
                    widok.WlaczonyPrzyciskOk = false;
                }
            }
            else
            {
                widok.WlaczonyPrzyciskOk = false;
            }
        }

        internal void ObsluzZadanieDopisz(IWin32Window oknoRodzica)
        {
            try
            {
                if (widok.WybranySymbSlow != null)
                {
                    // The typed text is trimmed, so input made only of spaces adds nothing.
                    string nazwa = widok.TekstDoDopisania.Trim();
                    if (!string.IsNullOrEmpty(nazwa))
                    {
                        bool dalej = true;
                        // A null code means no entry with this name exists under the mask yet, so
                        // it is added. When one already exists, adding is skipped and that name's
                        // row is selected.
                        if (logika.DajKodDlaNazwyIMaskiKPSlRozne(maska, nazwa) == null)
                        {
                            KPSlRozne obiekt = null;
                            obiekt = logika.DopiszKPSlRozneSzybkoLubWidok(widok.WybranySymbSlow, nazwa, oknoRodzica);
                            if (obiekt != null)
                            {
                                OdswiezDane();
                            }
                            else
                            {
                                // A null result from the add call leaves the typed text and the
                                // selection as they were.
                                dalej = false;
                            }
                        }
                        if (dalej)
                        {
                            widok.ZaznaczWierszONazwie(nazwa);
                            widok.TekstDoDopisania = string.Empty;
                        }
                    }
                }
                else
                {
                    widok.PokazOstrzezenie("Nie wybrano słownika docelowego", "Dopisywanie");
                }
            }
            catch (Exception ex)
            {
                // Any failure while adding is shown by the form instead of leaving the handler.
                widok.PokazBladDodawania(ex);
            }
        }

        internal void ObsluzZadanieOK()
        {
            widok.DialogResult = DialogResult.OK;
            widok.Close();
        }
    }
}
