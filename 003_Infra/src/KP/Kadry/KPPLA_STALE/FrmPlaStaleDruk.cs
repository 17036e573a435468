// Okno warunków wykazu składników stałych (CntrlKPPla.KPPLA_STALE_DRUK; brakowało w częściach): zakład (gdy
// firma ma ich kilka), grupa umów, data wartości, składnik, kategoria i wartość. Po OK dla wybranego składnika
// z tablicą KP wczytuje do Ds limity tej tablicy z daty wartości (roczne dla cyklu 'R', inaczej miesięczne),
// z których wykaz bierze kwoty kategorii.
using System;
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    /// <summary>
    /// Dialog for the conditions of the fixed-component listing. Its values are read back through
    /// the properties below, and Ds holds the limits loaded by Zamykanie when the dialog was last
    /// confirmed.
    /// </summary>
    public class FrmPlaStaleDruk : OknoParametrowKPPLA
    {
        private readonly CntrlKPPla cntrl;
        /// <summary>
        /// Only KPLimityRok and KPLimityMc are touched here. Both are cleared on every confirmed
        /// close before any reload, so they stay empty when the component field is blank or the
        /// component has no KP table.
        /// </summary>
        private readonly DSPlaStale ds = new DSPlaStale();
        private readonly TextBox txtZaklad = new TextBox { Name = "txtZaklad" };
        private readonly ComboBox cmbGrupaUmow = Lista(TypUmowyOPraceEnum.PODSTAWOWE, "Podstawowe", TypUmowyOPraceEnum.DODATKOWE, "Dodatkowe");
        private readonly DateTimePicker dtpDataWartosci = new DateTimePicker { Name = "dtpDataWartosci", Format = DateTimePickerFormat.Short };
        private readonly TextBox txtSkladnik = new TextBox { Name = "txtSkladnik" };
        private readonly TextBox txtKategoria = new TextBox { Name = "txtKategoria" };
        /// <summary>
        /// The limit of 99999999 with two decimals caps the value filter; per the label, 0 means no
        /// filtering by value.
        /// </summary>
        private readonly NumericUpDown nudWartosc = new NumericUpDown { Name = "nudWartosc", DecimalPlaces = 2, Maximum = 99999999 };
        /// <summary>
        /// Starts as the plant given through Zaklad and may be replaced in Zamykanie by the plant
        /// whose code was typed into txtZaklad.
        /// </summary>
        private XZaklady zaklad;

        public FrmPlaStaleDruk(CntrlKPPla cntrl) : base("Wykaz składników stałych")
        {
            this.cntrl = cntrl;
            // The plant box starts disabled, and Zamykanie looks up a typed plant only while
            // WczytujZaklad has enabled it.
            Dodaj("Zakład", txtZaklad).Enabled = false;
            Dodaj("Grupa umów", cmbGrupaUmow);
            Dodaj("Data wartości", dtpDataWartosci).Value = DateTime.Today;
            Dodaj("Składnik (puste - wszystkie)", txtSkladnik);
            Dodaj("Kategoria", txtKategoria);
            Dodaj("Wartość (0 - wszystkie)", nudWartosc);
            // Checks run on FormClosing so that an unknown plant or component can cancel the close
            // and keep the entered values on screen.
            FormClosing += Zamykanie;
        }

        /// <summary>
        /// There is no separate field; the flag is the Enabled state of the plant box.
        /// </summary>
        public bool WczytujZaklad { get { return txtZaklad.Enabled; } set { txtZaklad.Enabled = value; } }
        public XZaklady Zaklad
        {
            get { return zaklad; }
            // Setting the plant also shows its syZak code, and null clears the box.
            set { zaklad = value; txtZaklad.Text = value == null ? "" : value.syZak; }
        }
        public TypUmowyOPraceEnum GrupaUmow { get { return (TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow); } set { Ustaw(cmbGrupaUmow, value); } }
        /// <summary>
        /// Blank or whitespace-only input gives null, which Zamykanie reads as all components and
        /// then loads no limits; for example "  " returns null and " A1 " returns "A1".
        /// </summary>
        public string WybranySkladnik { get { return txtSkladnik.Text.Trim() == "" ? null : txtSkladnik.Text.Trim(); } set { txtSkladnik.Text = value; } }
        /// <summary>
        /// Only the date part is returned, so a time of day never reaches the limit lookup.
        /// </summary>
        public DateTime DataWartosci { get { return dtpDataWartosci.Value.Date; } set { dtpDataWartosci.Value = value; } }
        public decimal Wartosc { get { return nudWartosc.Value; } set { nudWartosc.Value = value; } }
        public string Kategoria { get { return txtKategoria.Text.Trim(); } set { txtKategoria.Text = value; } }
        public DSPlaStale Ds { get { return ds; } }

        /// <summary>
        /// Runs on every close attempt and does the plant check, the component check and the limit
        /// load.
        /// </summary>
        private void Zamykanie(object sender, FormClosingEventArgs e)
        {
            // Any close other than OK skips the checks and leaves Ds exactly as it was.
            if (DialogResult != DialogResult.OK) return;
            // The lookup runs only when the plant is editable, a starting plant exists and the
            // typed code differs from its syZak; with current "01" and typed "02", "02" is
            // searched in the same okresO.
            if (WczytujZaklad && zaklad != null && txtZaklad.Text.Trim() != zaklad.syZak)
            {
                XZaklady wybrany = XZaklady.DajObiekt(zaklad.okresO, txtZaklad.Text.Trim());
                if (wybrany == null)
                {
                    MessageBox.Show(this, "Nie ma zakładu " + txtZaklad.Text.Trim(), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Cancelling the close keeps the dialog open with the wrong code still in the
                    // box so it can be corrected.
                    e.Cancel = true;
                    return;
                }
                zaklad = wybrany;
            }
            // Both tables are cleared before the component checks, so a blank component or a
            // cancelled close leaves no stale limits from an earlier confirmation.
            ds.KPLimityRok.Clear();
            ds.KPLimityMc.Clear();
            if (WybranySkladnik == null) return;
            XSlSkPl skladnik = XSlSkPl.DajObiekt(WybranySkladnik);
            // An unknown symbol shows a warning and cancels the close; Ds is already empty at this
            // point.
            if (skladnik == null)
            {
                MessageBox.Show(this, "Nie ma składnika " + WybranySkladnik, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            // Only a table number above zero leads to a limit load.
            if (skladnik.nrTablicyKP > 0)
            {
                // Only cycle 'R' loads yearly limits, and any other cycle character, for example
                // 'M', loads monthly ones; both are taken for the table and the date of value.
                if (skladnik.cykl == 'R') cntrl.DajKPLimityRokDlaTabeliIDaty(skladnik.nrTablicyKP, DataWartosci, ds);
                else cntrl.DajKPLimityMcDlaTabeliIDaty(skladnik.nrTablicyKP, DataWartosci, ds);
            }
        }
    }
}
