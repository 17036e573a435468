// Okno warunków wydruku planu urlopów wielu osób (okres i komórka organizacyjna): brakowało w częściach;
// wołane przez KPEKP_HARCZP.Widok.CntrlMenu.KPEKP_PlanUrlopu_ALL_Druk, które czyta DaneWprowadzone... po OK.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.Standardy;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    /// <summary>
    /// Lets the user choose a date range and one organisational unit or all units; the caller reads
    /// the DaneWprowadzone properties once the form closes with OK.
    /// </summary>
    public class FrmPlanUrlopuWieluParametry : Form
    {
        private readonly Uprawnienia upr;
        private readonly DateTimePicker dtpOd = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 130, Top = 12, Width = 110 };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 130, Top = 40, Width = 110 };
        private readonly ComboBox cmbKomorka = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 68, Width = 250 };

        /// <summary>
        /// Date drops the time of day, so the range compares and reports as whole days.
        /// </summary>
        public DateTime DaneWprowadzoneOkresOd { get { return dtpOd.Value.Date; } }
        public DateTime DaneWprowadzoneOkresDo { get { return dtpDo.Value.Date; } }
        /// <summary>Kod komórki organizacyjnej (pusty - wszystkie komórki).</summary>
        public string DaneWprowadzoneKomorka { get { return cmbKomorka.SelectedIndex <= 0 ? "" : cmbKomorka.Text.Split('-')[0].Trim(); } }

        public FrmPlanUrlopuWieluParametry(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Wydruk planu urlopów w okresie";
            Width = 410;
            Height = 170;
            StartPosition = FormStartPosition.CenterScreen;
            int rok = DateTime.Today.Year;
            // The defaults cover the whole current year, from January 1 to December 31.
            dtpOd.Value = new DateTime(rok, 1, 1);
            dtpDo.Value = new DateTime(rok, 12, 31);
            // The all-units entry sits at index 0, so DaneWprowadzoneKomorka returns an empty
            // string for it.
            cmbKomorka.Items.Add("(wszystkie)");
            // Each entry reads "Symbol - Opis"; DaneWprowadzoneKomorka recovers the code as the
            // trimmed text before the first '-'.
            foreach (SymbolOpisKomorki k in Komorki())
                cmbKomorka.Items.Add(k.Tekst);
            cmbKomorka.SelectedIndex = 0;
            Button btnOK = new Button { Text = "OK", Left = 210, Top = 100, Width = 80 };
            Button btnAnuluj = new Button { Text = "Anuluj", Left = 300, Top = 100, Width = 80, DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so this handler checks the range first. For
            // example, from the 10th to the 5th shows the error and returns with the form still
            // open; equal dates pass and set OK, which closes the modal form.
            btnOK.Click += (s, e) =>
            {
                if (dtpDo.Value.Date < dtpOd.Value.Date)
                {
                    OknaDialogowe.ErrorSzablon("Data końca okresu jest wcześniejsza od daty początku.", Text);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] {
                new Label { Text = "Od dnia", Left = 12, Top = 15, Width = 110 }, dtpOd,
                new Label { Text = "Do dnia", Left = 12, Top = 43, Width = 110 }, dtpDo,
                new Label { Text = "Komórka", Left = 12, Top = 71, Width = 110 }, cmbKomorka, btnOK, btnAnuluj });
            // Enter runs the same click handler, so the range check applies to it as well.
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
        }

        /// <summary>
        /// A one-field wrapper carrying the display text built in Komorki.
        /// </summary>
        private struct SymbolOpisKomorki { public string Tekst; }

        private static System.Collections.Generic.IEnumerable<SymbolOpisKomorki> Komorki()
        {
            foreach (var k in KPSlKOrg.DajObszarSlownikaSkrot("XSK"))
                yield return new SymbolOpisKomorki { Tekst = k.Symbol + " - " + k.Opis };
        }
    }
}
