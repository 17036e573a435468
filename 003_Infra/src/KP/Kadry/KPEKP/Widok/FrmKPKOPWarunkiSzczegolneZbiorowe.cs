// Okno ustalenia uprawnień do pracy w warunkach szczególnych na podstawie stanowiska służbowego (akcja
// zbiorowa za miesiąc): brakowało w częściach; wołane przez KPEKP_HARCZP.Widok.CntrlMenu. Naliczenie
// robi CntrlHarmonogramy.KPKOPWarunkiSzcezgolne_WyliczS (rok, miesiąc, klucz absencji odliczanych).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Standardy;
using Infra.Testy;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    /// <summary>
    /// Collects a year, a month and a key code, and on Wylicz passes them to the ICntrlHarmonogramy
    /// resolved through IoC, keeping the returned count in Wstawione and reporting it; the window
    /// stays open, so the calculation can be run again for another month.
    /// </summary>
    public class FrmKPKOPWarunkiSzczegolneZbiorowe : Form
    {
        private readonly Uprawnienia upr;
        /// <summary>
        /// NumericUpDown clamps its value to Minimum and Maximum, so the year is always within 1990
        /// to 2100 and the month within 1 to 12.
        /// </summary>
        private readonly NumericUpDown nudRok = new NumericUpDown { Left = 170, Top = 12, Width = 70, Minimum = 1990, Maximum = 2100 };
        private readonly NumericUpDown nudMiesiac = new NumericUpDown { Left = 250, Top = 12, Width = 50, Minimum = 1, Maximum = 12 };
        private readonly ComboBox cmbKlucz = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 170, Top = 40, Width = 220 };

        /// <summary>Liczba zapisów dopisanych przy ostatnim naliczeniu.</summary>
        public int Wstawione { get; private set; }

        public FrmKPKOPWarunkiSzczegolneZbiorowe(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Ustalenie uprawnień do pracy w warunkach szczególnych";
            Width = 420;
            Height = 150;
            StartPosition = FormStartPosition.CenterScreen;
            // Year and month are both taken from one DateTime one month back, so the year rolls
            // over correctly: in January the defaults become December of the previous year.
            DateTime mc = DateTime.Today.AddMonths(-1);
            nudRok.Value = mc.Year;
            nudMiesiac.Value = mc.Month;
            // The list holds each row's KodKlucza trimmed, in table order; with no rows nothing is
            // selected and cmbKlucz.Text, passed as the key, is empty.
            foreach (DataRow r in KPSlKlZal.DajWszystko(new DataSet()).Tables[0].Rows)
                cmbKlucz.Items.Add(Convert.ToString(r["KodKlucza"]).Trim());
            if (cmbKlucz.Items.Count > 0)
                cmbKlucz.SelectedIndex = 0;
            Button btnWylicz = new Button { Text = "Wylicz", Left = 220, Top = 75, Width = 80 };
            // Only Zamknij carries a DialogResult, so Wylicz never closes the form.
            Button btnZamknij = new Button { Text = "Zamknij", Left = 310, Top = 75, Width = 80, DialogResult = DialogResult.Cancel };
            btnWylicz.Click += (s, e) => Wylicz();
            Controls.AddRange(new Control[] {
                new Label { Text = "Rok / miesiąc", Left = 12, Top = 15, Width = 150 }, nudRok, nudMiesiac,
                new Label { Text = "Klucz absencji odliczanych", Left = 12, Top = 43, Width = 150 }, cmbKlucz, btnWylicz, btnZamknij });
            CancelButton = btnZamknij;
        }

        /// <summary>Nalicza okresy pracy w warunkach szczególnych za miesiąc wg stanowisk.</summary>
        public void Wylicz()
        {
            try
            {
                // The decimal casts are exact because both controls hold whole numbers. Wstawione
                // changes only when the call returns; after an exception it keeps the count from
                // the previous run.
                Wstawione = IoC.DajObiekt<ICntrlHarmonogramy>().KPKOPWarunkiSzcezgolne_WyliczS((int)nudRok.Value, (int)nudMiesiac.Value, cmbKlucz.Text);
                OknaDialogowe.AsteriskSzablon("Dopisano okresów pracy w warunkach szczególnych: " + Wstawione, Text);
            }
            catch (Exception e)
            {
                // The exception is shown and not rethrown, so the form stays usable.
                OknaDialogowe.ErrorSzablon("Nie można ustalić uprawnień do pracy w warunkach szczególnych.", Text, e);
            }
        }
    }
}
