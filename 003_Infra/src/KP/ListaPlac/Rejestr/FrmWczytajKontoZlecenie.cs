// Okno podania indeksu kosztów (zakład, stanowisko kosztów, zlecenie, konto) do zamiany we wszystkich
// składnikach paska (FrmKPLpOsobaEdycja): brakowało go w częściach. Na starcie wartości bieżące i
// komórka osoby; po OK indeks kosztów (XIndeksKosztow) w DaneWczytaneXIndeksKosztow, brak indeksu - komunikat.
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.KP.ListaPlac.Rejestr
{
    public class FrmWczytajKontoZlecenie : Form
    {
        private readonly TextBox txtZaklad, txtSyStan, txtZlecenie, txtKonto;

        public FrmWczytajKontoZlecenie(Uprawnienia upr, string tytul, string syZak, string syStan, string syZlec, string kontoKosztow, int okresO, string komorka)
        {
            string[] etykiety = { "Zakład", "Stanowisko kosztów", "Zlecenie", "Konto", "Komórka" };
            for (int i = 0; i < etykiety.Length; i++) Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 11 + i * 28), AutoSize = true });
            txtZaklad = new TextBox { Location = new Point(130, 8), Size = new Size(120, 22), Text = syZak ?? "" };
            txtSyStan = new TextBox { Location = new Point(130, 36), Size = new Size(120, 22), Text = syStan ?? "" };
            txtZlecenie = new TextBox { Location = new Point(130, 64), Size = new Size(120, 22), Text = syZlec ?? "" };
            txtKonto = new TextBox { Location = new Point(130, 92), Size = new Size(200, 22), Text = kontoKosztow ?? "" };
            Label lblKomorka = new Label { Location = new Point(130, 123), AutoSize = true, Text = komorka ?? "" };
            Button btnOK = new Button { Text = "OK", Location = new Point(154, 150), Size = new Size(85, 26) };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(245, 150), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) =>
            {
                XIndeksKosztow ik = XIndeksKosztow.DajObiekt(txtZaklad.Text, txtSyStan.Text, txtKonto.Text, txtZlecenie.Text);
                if (ik == null)
                {
                    MessageBox.Show(this, "Brak indeksu kosztów o podanych wartościach.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DaneWczytaneXIndeksKosztow = ik;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { txtZaklad, txtSyStan, txtZlecenie, txtKonto, lblKomorka, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(338, 184);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = tytul;
        }

        /// <summary>Indeks kosztów podany przyciskiem OK; null - anulowano.</summary>
        public XIndeksKosztow DaneWczytaneXIndeksKosztow { get; private set; }
    }
}
