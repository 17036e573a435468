/*
 * Asks how a shared contribution rate is split between the insured and the payer, in percent, with
 * both starting at 50. Changing the insured share sets the payer to the rest. When the form
 * closes, both values are copied to upu and upp, whether it closes by OK or by Anuluj, so the
 * caller must check DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Okno podziału wspólnej stopy składki między ubezpieczonego (upu) i płatnika (upp), w procentach
    /// (CntrlKPSlTytUZUSDef.KPSlTytUZUSDef_Zapisz). Brakowało go w częściach; napisane z wywołania.
    /// </summary>
    public class SLTytUzusDefWczytajUdzial : Form
    {
        public decimal upu = 50;
        public decimal upp = 50;
        /// <summary>
        /// Both ranges run from the default minimum 0 to 100, so 100 minus any insured value stays
        /// in range.
        /// </summary>
        private readonly NumericUpDown numUbezp = new NumericUpDown { Name = "numUbezp", DecimalPlaces = 2, Maximum = 100, Value = 50, Left = 160, Top = 12 };
        private readonly NumericUpDown numPlatnik = new NumericUpDown { Name = "numPlatnik", DecimalPlaces = 2, Maximum = 100, Value = 50, Left = 160, Top = 42 };

        public SLTytUzusDefWczytajUdzial()
        {
            Text = "Udział w składce";
            Width = 320; Height = 150;
            Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Left = 60, Top = 76 };
            Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 150, Top = 76 };
            Controls.AddRange(new Control[] { new Label { Text = "Ubezpieczony (%)", Left = 12, Top = 14, Width = 140 }, numUbezp,
                new Label { Text = "Płatnik (%)", Left = 12, Top = 44, Width = 140 }, numPlatnik, btnOK, btnAnuluj });
            AcceptButton = btnOK; CancelButton = btnAnuluj;
            // Only this direction is linked: typing 30 for the insured sets the payer to 70, but
            // editing the payer does not change the insured, so the sum can differ from 100.
            numUbezp.ValueChanged += (s, e) => numPlatnik.Value = 100 - numUbezp.Value;
            // FormClosing fires on every close, which is why the fields are filled on cancel too.
            FormClosing += (s, e) => { upu = numUbezp.Value; upp = numPlatnik.Value; };
        }
    }
}
