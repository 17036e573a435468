// Okno parametrów generowania przelewów listy płac (CntrlListaPlac.KPLP_Przelew_Generuj): brakowało go
// w częściach. Rachunek płatnika (aktywne konta XKontaBankowe w walucie wypłaty, na starcie XKontab),
// tytuł (TytulPrzel, do 60 znaków), data (DataPrzel) i kod klasyfikacji budżetowej (KodKB).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.KP.ListaPlac.Przelewy
{
    /// <summary>
    /// The caller can prefill the title, date, budget code and account through the properties
    /// before showing the window. After OK it reads them back.
    /// </summary>
    public class FrmGenerowaniePrzelewow : Form
    {
        private readonly ComboBox cmbKonto;
        private readonly TextBox txtTytul, txtKodKB;
        private readonly DateTimePicker dtpData;
        /// <summary>
        /// Index i in the combo box always matches konta[i]. Both the XKontab getter and its setter
        /// depend on this parallel order.
        /// </summary>
        private readonly DataRow[] konta;

        public FrmGenerowaniePrzelewow(Uprawnienia upr, CntrlListaPlac cntrl, string syWaluty)
        {
            DataSet ds = XKontaBankowe.DajWszystko(new DataSet());
            // Keeps an account when its active flag is empty or true and its currency is empty or
            // equal to syWaluty. An empty syWaluty keeps every currency. For example, with "EUR" a
            // "USD" account is dropped, but one with no currency stays.
            konta = ds.Tables["XKontaBankowe"].AsEnumerable()
                .Where(r => (r.IsNull("Aktywny") || Convert.ToBoolean(r["Aktywny"])) && (r.IsNull("SyWaluty") || Convert.ToString(r["SyWaluty"]) == syWaluty || string.IsNullOrEmpty(syWaluty)))
                .ToArray();
            cmbKonto = new ComboBox { Location = new Point(120, 8), Size = new Size(300, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            // Each item shows the account number and its currency separated by two spaces.
            foreach (DataRow r in konta) cmbKonto.Items.Add(Convert.ToString(r["NrKonta"]) + "  " + Convert.ToString(r["SyWaluty"]));
            txtTytul = new TextBox { Location = new Point(120, 36), Size = new Size(300, 22), MaxLength = 60 };
            dtpData = new DateTimePicker { Location = new Point(120, 64), Size = new Size(120, 22), Format = DateTimePickerFormat.Short, Value = DateTime.Today };
            txtKodKB = new TextBox { Location = new Point(120, 92), Size = new Size(120, 22) };
            string[] etykiety = { "Rachunek płatnika", "Tytuł przelewu", "Data przelewu", "Klasyfikacja budż." };
            for (int i = 0; i < etykiety.Length; i++) Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 11 + i * 28), AutoSize = true });
            Button btnOK = new Button { Text = "OK", Location = new Point(244, 124), Size = new Size(85, 26) };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(335, 124), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) =>
            {
                // Only the account is required. Title, date and budget code are not validated
                // here.
                if (cmbKonto.SelectedIndex < 0)
                {
                    MessageBox.Show(this, "Wybierz rachunek płatnika.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { cmbKonto, txtTytul, dtpData, txtKodKB, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(428, 158);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Generowanie przelewów";
        }

        public string TytulPrzel { get { return txtTytul.Text; } set { txtTytul.Text = value; } }

        /// <summary>
        /// The time of day is dropped from the date.
        /// </summary>
        public DateTime DataPrzel { get { return dtpData.Value.Date; } set { dtpData.Value = value; } }

        public string KodKB { get { return txtKodKB.Text; } set { txtKodKB.Text = value; } }

        /// <summary>Rachunek płatnika: na starcie zaznaczany, po OK - wybrany.</summary>
        public XKontaBankowe XKontab
        {
            get
            {
                // Returns null until an account is chosen.
                if (cmbKonto.SelectedIndex < 0) return null;
                DataRow r = konta[cmbKonto.SelectedIndex];
                // Builds the account object again from the key columns of the selected row.
                return XKontaBankowe.DajObiekt(Convert.ToString(r["SySlow"]), Convert.ToString(r["SyKlucz"]), Convert.ToString(r["SyKraj"]), Convert.ToString(r["NrBanku"]), Convert.ToString(r["NrKonta"]));
            }
            set
            {
                if (value == null) return;
                // Matching uses only the account number, and the first match wins. If no filtered
                // account matches, the selection stays empty and OK asks the user to pick one.
                int i = Array.FindIndex(konta, r => Convert.ToString(r["NrKonta"]) == value.nrKonta);
                if (i >= 0) cmbKonto.SelectedIndex = i;
            }
        }
    }
}
