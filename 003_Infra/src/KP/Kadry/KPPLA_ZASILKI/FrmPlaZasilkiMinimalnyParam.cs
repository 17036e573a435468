// Parametry wyrównania miesięcznego zasiłku macierzyńskiego do minimum (CntrlKPPla.KPPLA_ZASILKI_AkcjeZbiorowe_
// MinimalnyZASILEKMc; okno brakowało w częściach): miesiąc absencji, składnik wyrównania (z wykazu składników
// powiązanych typu 02), kwota minimum miesięcznego i czy liczyć wypłacone zasiłki bez podatku.
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.Typy;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    public class FrmPlaZasilkiMinimalnyParam : OknoParametrowKPPLA
    {
        /// <summary>
        /// The "yyyy-MM" format shows only year and month, so the user picks a month rather than a
        /// day.
        /// </summary>
        private readonly DateTimePicker dtpMiesiac = new DateTimePicker { Name = "dtpMiesiac", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM" };
        private readonly ComboBox cmbWyrownanie = new ComboBox { Name = "cmbWyrownanie", DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Two decimal places suit an amount of money. Minimum keeps its default of 0, so setting
        /// KwotaLimitu outside 0..99999999 throws ArgumentOutOfRangeException from NumericUpDown.
        /// </summary>
        private readonly NumericUpDown nudKwota = new NumericUpDown { Name = "nudKwota", DecimalPlaces = 2, Maximum = 99999999 };
        private readonly CheckBox chkBezPodatku = new CheckBox { Name = "chkBezPodatku" };

        public FrmPlaZasilkiMinimalnyParam(IWin32Window rodzic, Uprawnienia upr, CntrlKPPla cntrl, DSZasilekMinimalny ds, RokMiesiac miesiacAbsencji)
            : base("Wyrównanie miesięcznego zasiłku macierzyńskiego")
        {
            // A year of 0 or less means no month was passed in, so the picker starts at today;
            // otherwise it starts on day 1 of the given month.
            dtpMiesiac.Value = miesiacAbsencji.Rok > 0 ? new DateTime(miesiacAbsencji.Rok, miesiacAbsencji.Miesiac, 1) : DateTime.Today;
            // Each row adds its code string as one item. Wyrownanie later turns the selected
            // string back into an XSlSkPl through DajObiekt.
            foreach (DSZasilekMinimalny.XSlSkPlPowiazaniaWykazPowiazanychRow r in ds.XSlSkPlPowiazaniaWykazPowiazanych)
                cmbWyrownanie.Items.Add(r.KodSkladnikaPowiazanego);
            // With no linked rows the list stays empty and SelectedItem stays null, which the
            // closing check below rejects.
            if (cmbWyrownanie.Items.Count > 0) cmbWyrownanie.SelectedIndex = 0;
            Dodaj("Miesiąc absencji", dtpMiesiac);
            Dodaj("Składnik wyrównania", cmbWyrownanie);
            Dodaj("Minimum miesięczne", nudKwota);
            Dodaj("Zasiłki bez podatku", chkBezPodatku);
            FormClosing += (s, e) =>
            {
                // Only a close with OK is checked, so Cancel still closes the window without a
                // component.
                if (DialogResult == DialogResult.OK && cmbWyrownanie.SelectedItem == null)
                {
                    MessageBox.Show(this, "Brak składnika wyrównania (zdefiniuj powiązanie).", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Cancelling the close keeps the window open after the warning, so OK cannot
                    // return without a component.
                    e.Cancel = true;
                }
            };
        }

        public RokMiesiac McRok { get { return new RokMiesiac(dtpMiesiac.Value); } }
        /// <summary>
        /// Returns null when nothing is selected, otherwise the object looked up by the selected
        /// code.
        /// </summary>
        public XSlSkPl Wyrownanie { get { return cmbWyrownanie.SelectedItem == null ? null : XSlSkPl.DajObiekt((string)cmbWyrownanie.SelectedItem); } }
        public decimal KwotaLimitu { get { return nudKwota.Value; } set { nudKwota.Value = value; } }
        public bool BezPodatku { get { return chkBezPodatku.Checked; } set { chkBezPodatku.Checked = value; } }
    }
}
