/*
 * Lets the user tick people in a grid and open or close their schedule for the month held in the
 * conditions object. The constructor adds an in-memory boolean selection column to the dataset
 * table, and the Load handler fills that table through the control logic and puts the month and
 * year into the {0}/{1} placeholders of the caption and label. Each button reads the ticked rows
 * through WybraneWiersze and asks for confirmation. It then runs the logic call inside a marquee
 * progress dialog and, on success, reloads the table while keeping the binding position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public partial class FrmHarCzPOtwZamkMc : Form
    {
        /// <summary>
        /// Must match both the DataColumn created in the constructor and the grid cell reads and
        /// writes below.
        /// </summary>
        const string KolumnaWybor = "Wybor";

        Infra.Bezpieczenstwo.Uprawnienia upr = null;
        KPEKP.Logika.CntrlHarmonogramy logika = null;
        KPEKP.Model.WarunkiAkcjiGrupowej warunki = null;

        public FrmHarCzPOtwZamkMc(Infra.Bezpieczenstwo.Uprawnienia upr,
            KPEKP.Model.WarunkiAkcjiGrupowej warunki)
        {
            InitializeComponent();
            infraFormExtender1.ExtendForm();

            this.upr = upr;
            this.logika = new KPEKP.Logika.CntrlHarmonogramy(upr);
            this.warunki = warunki;

            // Robimy kolumnę do zaznaczania.
            DataColumn kol = new DataColumn(KolumnaWybor, typeof(bool));
            // A false default with nulls disallowed means every loaded row starts unticked and
            // never holds DBNull, so the (bool) cast in WybraneWiersze does not fail on untouched
            // rows.
            kol.DefaultValue = false;
            kol.AllowDBNull = false;
            this.ds.HarCzPOtwZamkMC.Columns.Add(kol);
        }

        public KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow[] WybraneWiersze
        {
            get
            {
                List<KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow> rows = new List<Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow>();

                // Walks the grid rows after the Fixed header rows (two in the designer), so the
                // result follows the grid's row order; each ticked row is mapped back to its typed
                // dataset row through its DataRowView, and nothing ticked gives an empty array.
                for (int i = this.dgOsoby.Rows.Fixed; i < this.dgOsoby.Rows.Count; i++)
                {
                    Row wiersz = this.dgOsoby.Rows[i];
                    if ((bool)wiersz[KolumnaWybor])
                    {
                        rows.Add((KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow)((DataRowView)wiersz.DataSource).Row);
                    }
                }

                return rows.ToArray();
            }
        }

        private void OdswiezDane()
        {
            // Clearing first makes a reload replace the rows instead of appending to them, and it
            // resets every tick to the column default.
            ds.HarCzPOtwZamkMC.Clear();
            logika.DajOsobyDoOtwarciaZamknieciaHarmonogramu(ds.HarCzPOtwZamkMC, this.warunki);
        }

        private void FrmHarCzPGenerujMc_Load(object sender, EventArgs e)
        {
            OdswiezDane();

            // The month goes into {0} and the year into {1}, the same order as in the label text.
            Text = string.Format(Text, warunki.RokMiesiac.Miesiac, warunki.RokMiesiac.Rok);
            lblInformacja.Text = string.Format(lblInformacja.Text, warunki.RokMiesiac.Miesiac, warunki.RokMiesiac.Rok);
        }

        private void btnZaznaczWszystko_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Ticks every data row; there is no matching action to untick them all.
            for (int i = this.dgOsoby.Rows.Fixed; i < this.dgOsoby.Rows.Count; i++)
            {
                Row wiersz = this.dgOsoby.Rows[i];
                wiersz[KolumnaWybor] = true;
            }
        }

        private void btnOtworzHarmonogram_Click(object sender, EventArgs e)
        {
            KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow[] wiersze = WybraneWiersze;
            // Record numbers are taken before the reload replaces the table contents, and Distinct
            // keeps one entry for a person who appears on several rows.
            int[] nrEwidArr = wiersze.Select(r => r.NrEwid).Distinct().ToArray();

            if (wiersze.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano żadnej osoby.", "Otwarcie harmonogramu", this);
                return;
            }

            DialogResult result = MessageBox.Show("Czy otworzyć harmonogram dla wybranych osób?",
                "Otwieranie harmonogramu", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            // Only Yes proceeds; No and Cancel both leave without any change.
            if (result == DialogResult.Yes)
            {
                Formy.RaportPostepuDialog raport = new Infra.Formy.RaportPostepuDialog();
                raport.InformacjaFormat = "Otwieranie harmonogramów, proszę czekać...";
                raport.InformacjaPoczatkowa = raport.InformacjaFormat;
                raport.Text = "Otwieranie harmonogramów";
                raport.StylPaskaPostepu = ProgressBarStyle.Marquee;
                raport.MoznaAnulowac = false;
                // The logic call runs as the dialog's work, and any error is read afterwards from
                // raport.Blad, so the null return carries no result.
                raport.Logika = (reporter) =>
                {
                    logika.OtworzHarmonogramDlaOsob(wiersze, warunki.RokMiesiac);
                    return null;
                };

                this.UseWaitCursor = true;
                raport.ShowDialog(this);
                this.UseWaitCursor = false;
                if (raport.Blad != null)
                {
                    OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas otwierania harmonogramu. Zmiany nie zostały wprowadzone.",
                        "Błąd", this, raport.Blad);
                }
                else
                {
                    // The position is restored by index, not by row, so if the reloaded set
                    // differs, the cursor may land on another person.
                    int pos = bds.Position;
                    OdswiezDane();
                    bds.Position = pos;

                    result = MessageBox.Show(this,
                        "Harmonogramy zostały założone dla wybranych osób. Czy chcesz je teraz poprawić?",
                        "Otwarcie harmonogramów", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        // The personnel controller is narrowed to the collected record numbers
                        // before the schedule controller, built with the same permissions and
                        // conditions, opens the edit window owned by this form.
                        Infra.KP.Kadry.KPZATR.CtrlKPZATR ctrl =
                            Infra.KP.Kadry.KPZATR.CtrlKPZATR.DajUchwyt(this.upr);

                        ctrl.WybierzOsoby(nrEwidArr);

                        CntrlFrmHarCzP harmonogram =
                            new CntrlFrmHarCzP(ctrl, this.upr, this.warunki);

                        harmonogram.OtwarcieOknaDoEdycji(this);
                    }
                }
                raport.Dispose();
            }
        }

        private void btnZamknijHarmonogram_Click(object sender, EventArgs e)
        {
            KPEKP.Model.DSHarmonogramy.HarCzPOtwZamkMCRow[] wiersze = WybraneWiersze;
            if (wiersze.Length == 0)
            {
                OknaDialogowe.AsteriskSzablon("Nie wybrano żadnej osoby.", "Zamknięcie harmonogramu", this);
                return;
            }

            DialogResult result = MessageBox.Show("Czy zamknąć harmonogram dla wybranych osób?", "Zamykanie harmonogramu",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // Only rows with a non-null false closed flag are passed on; for ticked rows whose
                // flags are false, true and null, only the first is sent, as NrEwid, parsed
                // contract type and contract number. If none qualify, the logic still runs with an
                // empty array.
                UmowaIdentyfikator[] wierszeDoZamkniecia = wiersze.
                    Where(wiersz => !wiersz.IsKPHarmCzPZamknietyNull() && !wiersz.KPHarmCzPZamkniety).
                    Select(wiersz => new UmowaIdentyfikator(wiersz.NrEwid, XInfra.XKP.KPEnumParser.DajTypUmowy(wiersz.TypUmowy), wiersz.NrUmowy)).
                    ToArray();

                Formy.RaportPostepuDialog raport = new Infra.Formy.RaportPostepuDialog();
                raport.InformacjaFormat = "Zamykanie harmonogramów, proszę czekać...";
                raport.InformacjaPoczatkowa = raport.InformacjaFormat;
                raport.Text = "Zamykanie harmonogramów";
                raport.StylPaskaPostepu = ProgressBarStyle.Marquee;
                raport.MoznaAnulowac = false;
                raport.Logika = (reporter) =>
                {
                    logika.ZamknijHarmonogramDlaOsob(wierszeDoZamkniecia, warunki.RokMiesiac);
                    return null;
                };

                this.UseWaitCursor = true;
                raport.ShowDialog(this);
                this.UseWaitCursor = false;
                if (raport.Blad != null)
                {
                    OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas zamykania harmonogramu. Zmiany nie zostały wprowadzone.",
                        "Błąd", this, raport.Blad);
                }
                else
                {
                    int pos = bds.Position;
                    OdswiezDane();
                    bds.Position = pos;
                }
                // Disposed on both the error and success paths, but not if a call above throws.
                raport.Dispose();
            }
        }
    }
}
