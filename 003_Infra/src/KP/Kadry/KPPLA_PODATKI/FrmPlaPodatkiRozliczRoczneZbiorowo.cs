// Zbiorowe rozliczenie roczne podatku wg oświadczeń (FrmWyborOsobKPPLA; okno brakowało w częściach): rok podatkowy
// i lista osób, które złożyły oświadczenie o rozliczeniu przez zakład (CntrlKPPla.DajListeOsobDoRozliczeniaPodatku);
// OK rozlicza zaznaczone osoby (CntrlKPPla.RozliczPodatek).
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Wspolne.Model;

namespace Infra.KP.Kadry.KPPLA_PODATKI
{
    public class FrmPlaPodatkiRozliczRoczneZbiorowo : OknoParametrowKPPLA
    {
        private readonly CntrlKPPla cntrl;
        private readonly DSListaOsob ds = new DSListaOsob();
        /// <summary>
        /// The tax year starts at last year.
        /// </summary>
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year - 1 };
        private readonly CheckedListBox lstOsoby = new CheckedListBox { Name = "lstOsoby", Height = 200, CheckOnClick = true };

        public FrmPlaPodatkiRozliczRoczneZbiorowo(Uprawnienia upr, CntrlKPPla cntrl) : base("Rozliczenie roczne podatku - zbiorowe wg oświadczeń")
        {
            this.cntrl = cntrl;
            // Dodaj returns the control it was given, so the reload hooks onto the spinner itself
            // and every change of year refills the list.
            Dodaj("Rok podatkowy", nudRok).ValueChanged += delegate { WczytajOsoby(); };
            Dodaj("Osoby z oświadczeniem", lstOsoby);
            // Dodaj moves each row down by 28 pixels only, so the 200-pixel list would cover the
            // buttons; the window grows by 180 and both buttons move down by the same amount.
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + 180);
            btnOK.Top += 180; btnAnuluj.Top += 180;
            Load += delegate { WczytajOsoby(); };
            btnOK.Click += delegate
            {
                // Each checked person is settled by a separate call for the year shown, and
                // unchecked people are skipped; the OK button's DialogResult closes the form after
                // the loop.
                foreach (DSListaOsob.XKOPRow r in lstOsoby.CheckedItems.Cast<PozycjaOsoby>().Select(p => p.Osoba))
                    cntrl.RozliczPodatek(r.NrEwid, (int)nudRok.Value);
            };
        }

        private void WczytajOsoby()
        {
            cntrl.DajListeOsobDoRozliczeniaPodatku((int)nudRok.Value, ds.XKOP);
            lstOsoby.Items.Clear();
            foreach (DSListaOsob.XKOPRow r in ds.XKOP)
                lstOsoby.Items.Add(new PozycjaOsoby(r), true);
        }

        private class PozycjaOsoby
        {
            public readonly DSListaOsob.XKOPRow Osoba;
            public PozycjaOsoby(DSListaOsob.XKOPRow osoba) { Osoba = osoba; }
            /// <summary>
            /// Shows NrEwid, surname and first name separated by spaces, with a null name part
            /// turned into an empty string; NrEwid 7 with both names null gives "7  ".
            /// </summary>
            public override string ToString() { return Osoba.NrEwid + " " + (Osoba.IsNazwiskoNull() ? "" : Osoba.Nazwisko) + " " + (Osoba.IsImie1Null() ? "" : Osoba.Imie1); }
        }
    }
}
