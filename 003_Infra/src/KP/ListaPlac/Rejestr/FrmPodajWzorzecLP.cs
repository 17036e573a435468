// Okno wyboru wzorca listy płac do generowania składników osoby (FrmKPLpOsobaEdycja, Generuj):
// brakowało go w częściach. Lista wzorców rejestru (KPWyplatyWzorce), na starcie wzorzec listy;
// po OK symbol w wybranyWzorzec (anulowanie - pusty).
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac.Rejestr
{
    public class FrmPodajWzorzecLP : Form
    {
        private readonly ComboBox cmbWzorzec;

        /// <summary>Symbol wzorca wybranego przyciskiem OK; pusty - anulowano.</summary>
        public string wybranyWzorzec = "";

        public FrmPodajWzorzecLP(char rejestrLP, string wzorzecListy)
        {
            DSKPWzorce ds = new DSKPWzorce();
            KPWyplatyWzorce.DajWszystko(ds);
            Controls.Add(new Label { Text = "Wzorzec listy płac", Location = new Point(8, 12), AutoSize = true });
            cmbWzorzec = new ComboBox { Location = new Point(120, 8), Size = new Size(260, 22), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Opis", ValueMember = "Kod" };
            cmbWzorzec.DataSource = ds.KPWyplatyWzorce.Where(w => !w.IsRejestrLPNull() && w.RejestrLP == rejestrLP.ToString())
                .Select(w => new Infra.Typy.KodOpis(w.WzorzecLP, w.WzorzecLP + (w.IsOpisNull() ? "" : " - " + w.Opis))).ToList();
            // wzorzec listy wybierany po związaniu listy z oknem (przed nim wybór przepada)
            Load += (s, e) => { if (!string.IsNullOrEmpty(wzorzecListy)) cmbWzorzec.SelectedValue = wzorzecListy; };
            Button btnOK = new Button { Text = "OK", Location = new Point(204, 40), Size = new Size(85, 26), DialogResult = DialogResult.OK };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(295, 40), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) => wybranyWzorzec = cmbWzorzec.SelectedValue as string ?? "";
            Controls.AddRange(new Control[] { cmbWzorzec, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(388, 74);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Generowanie wg wzorca";
        }
    }
}
