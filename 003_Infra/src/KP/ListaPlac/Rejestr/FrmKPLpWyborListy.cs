// Okno wyboru listy płac docelowej miesiąca (FrmKPLpOsobaEdycja, przenoszenie składników): brakowało
// go w częściach. Listy rejestru miesiąca (CntrlListaPlac.DajDaneKPWyplatyRejestrDoSiatki); lista
// o numerze NumerListyDoOdrzucenia i (przy OdrzucZamknieteListy) listy zamknięte nie są przyjmowane;
// po OK numer w WprowadzonyNumerListyPlac.
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Typy;
using Infra.XInfra;

namespace Infra.KP.ListaPlac.Rejestr
{
    public class FrmKPLpWyborListy : Form
    {
        private readonly DSKPLpRejestr ds = new DSKPLpRejestr();
        private readonly Label lblKomentarz, lblEtykieta;
        private readonly ComboBox cmbLista;

        public FrmKPLpWyborListy(Uprawnienia upr, CntrlListaPlac cntrl, char rejestrLP, RokMiesiac rokMiesiac)
        {
            cntrl.DajDaneKPWyplatyRejestrDoSiatki(CntrlXOkresy.okresFirmy.okresO, rejestrLP, rokMiesiac, ds);
            lblKomentarz = new Label { Location = new Point(8, 8), Size = new Size(372, 44) };
            lblEtykieta = new Label { Text = "Lista płac:", Location = new Point(8, 62), AutoSize = true };
            cmbLista = new ComboBox { Location = new Point(140, 58), Size = new Size(240, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (DSKPLpRejestr.KPWyplatyRejestrRow r in ds.KPWyplatyRejestr)
                cmbLista.Items.Add(new KodOpis(r.NrListy.ToString(), r.IsTytulListyNull() ? "" : r.TytulListy));
            Button btnOK = new Button { Text = "OK", Location = new Point(204, 92), Size = new Size(85, 26) };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(295, 92), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) =>
            {
                KodOpis wybrana = cmbLista.SelectedItem as KodOpis;
                if (wybrana == null) return;
                int nr = int.Parse(wybrana.Kod);
                if (nr == NumerListyDoOdrzucenia)
                {
                    MessageBox.Show(this, KomentarzGdyNumerDoOdrzucenia ?? "Wybierz inną listę płac.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DSKPLpRejestr.KPWyplatyRejestrRow lista = ds.KPWyplatyRejestr.FindByOkresORejestrLPRokObrachMcObrachNrListy(
                    CntrlXOkresy.okresFirmy.okresO, rejestrLP.ToString(), rokMiesiac.Rok, rokMiesiac.Miesiac, nr);
                if (OdrzucZamknieteListy && lista != null && !lista.IsDataZamknieciaNull())
                {
                    MessageBox.Show(this, "Lista płac jest zamknięta.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                WprowadzonyNumerListyPlac = nr;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lblKomentarz, lblEtykieta, cmbLista, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(388, 126);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wybór listy płac";
        }

        public string Komentarz { get { return lblKomentarz.Text; } set { lblKomentarz.Text = value; } }

        public string TrescEtykiety { get { return lblEtykieta.Text; } set { lblEtykieta.Text = value; } }

        /// <summary>Numer listy, której nie można wybrać (np. lista źródłowa).</summary>
        public int? NumerListyDoOdrzucenia { get; set; }

        public string KomentarzGdyNumerDoOdrzucenia { get; set; }

        /// <summary>Nie przyjmuje list zamkniętych.</summary>
        public bool OdrzucZamknieteListy { get; set; }

        /// <summary>Numer listy wybranej przyciskiem OK.</summary>
        public int? WprowadzonyNumerListyPlac { get; private set; }
    }
}
