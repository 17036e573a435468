// Okno importu Magic (ImportMagic): wybór okresu obrachunkowego, zakresu kont syntetycznych i
// najgłębszego poziomu planu kont przed wczytaniem planu kont (GenTPK) i dekretów. Brakowało go w
// części; członkowie z wywołań (Pokaz, Okres, KontoOd, KontoDo, Poziom).
using System;
using System.Windows.Forms;
using Infra.XInfra;

namespace Infra.GenerSQL
{
    /// <summary>Wybór okresu, zakresu kont (od - do) i poziomu planu kont do importu.</summary>
    public class WyborDlaTPK : Form
    {
        private CntrlXOkresy cntrlOkresy;
        private Label labelOkres = new Label { Name = "labelOkres", Left = 12, Top = 15, Width = 250 };
        private Button btnOkres = new Button { Name = "btnOkres", Text = "Okres...", Left = 270, Top = 10, Width = 90 };
        private TextBox txtKontoOd = new TextBox { Name = "txtKontoOd", Left = 120, Top = 45, Width = 80 };
        private TextBox txtKontoDo = new TextBox { Name = "txtKontoDo", Left = 120, Top = 75, Width = 80 };
        private NumericUpDown numPoziom = new NumericUpDown { Name = "numPoziom", Left = 120, Top = 105, Width = 80, Minimum = 1, Maximum = 3, Value = 1 };
        private Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 190, Top = 145, Width = 80 };
        private Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", Left = 280, Top = 145, Width = 80, DialogResult = DialogResult.Cancel };

        /// <summary>Wybrany okres obrachunkowy.</summary>
        public XOkresy Okres { get; private set; }
        /// <summary>Pierwsze konto syntetyczne zakresu.</summary>
        public string KontoOd { get { return txtKontoOd.Text.Trim(); } }
        /// <summary>Ostatnie konto syntetyczne zakresu.</summary>
        public string KontoDo { get { return txtKontoDo.Text.Trim(); } }
        /// <summary>Najgłębszy importowany poziom planu kont (1-3).</summary>
        public int Poziom { get { return (int)numPoziom.Value; } }

        public WyborDlaTPK()
        {
            Text = "Import planu kont";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(375, 180);
            txtKontoOd.Text = "000";
            txtKontoDo.Text = "999";
            Controls.AddRange(new Control[] { labelOkres, btnOkres,
                new Label { Text = "Konto od", Left = 12, Top = 48, Width = 100 }, txtKontoOd,
                new Label { Text = "Konto do", Left = 12, Top = 78, Width = 100 }, txtKontoDo,
                new Label { Text = "Poziom", Left = 12, Top = 108, Width = 100 }, numPoziom, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            btnOkres.Click += (s, e) => UstawOkres(cntrlOkresy.Szukaj(this, "import Magic") ?? Okres);
            btnOK.Click += (s, e) =>
            {
                if (Okres == null)
                    MessageBox.Show(this, "Wybierz okres obrachunkowy", Text);
                else
                    DialogResult = DialogResult.OK;
            };
        }

        private void UstawOkres(XOkresy okres)
        {
            Okres = okres;
            labelOkres.Text = okres == null ? "Okres: (nie wybrano)" : "Okres: " + okres.okresO + "  " + okres.dataOd.ToShortDateString() + " - " + okres.dataDo.ToShortDateString();
        }

        /// <summary>Pokazuje okno z podpowiedzianym okresem; OK tylko po wyborze okresu.</summary>
        public DialogResult Pokaz(XOkresy okres, CntrlXOkresy cntrl)
        {
            cntrlOkresy = cntrl;
            UstawOkres(okres);
            return ShowDialog();
        }
    }
}
