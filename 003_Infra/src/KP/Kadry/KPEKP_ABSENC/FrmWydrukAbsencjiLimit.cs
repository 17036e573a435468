// Okno zestawienia stanu absencji z limitem za rok kalendarzowy (zadanie CntrlMenu.HR_WYDRUKI_ABSLIM):
// brakowało w częściach. Warunki wybrane w oknie, dane z CntrlMenu.HR_WYDRUKI_ABSLIMGEN, numeracja
// wierszy z CntrlMenu.WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska, wydruk RptWydrukAbsencjiLimit.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPEKP_ABSENC
{
    public class FrmWydrukAbsencjiLimit : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlMenu cntrlMenu;
        private readonly DateTimePicker dtpOd = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 130, Top = 12, Width = 110 };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 130, Top = 40, Width = 110 };
        private readonly ComboBox cmbTypUmowy = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 68, Width = 220 };
        private readonly ComboBox cmbPodstDodat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 96, Width = 220 };
        private readonly ComboBox cmbKodAbs = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 124, Width = 220 };
        private readonly CheckBox chkWDniach = new CheckBox { Text = "Rozliczenie w dniach", Left = 12, Top = 156, Width = 200, Checked = true };
        private readonly CheckBox chkKomorkami = new CheckBox { Text = "Komórkami", Left = 12, Top = 180, Width = 200 };
        private readonly CheckBox chkZbiorczo = new CheckBox { Text = "Zbiorczo", Left = 12, Top = 204, Width = 200 };
        private readonly BindingSource bdsLimity = new BindingSource();

        public FrmWydrukAbsencjiLimit(Uprawnienia upr, CntrlMenu cntrlMenu)
        {
            this.upr = upr;
            this.cntrlMenu = cntrlMenu;
            Text = "Zestawienie stanu absencji z limitem za rok kalendarzowy";
            Width = 400;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
            int rok = DateTime.Today.Year;
            dtpOd.Value = new DateTime(rok, 1, 1);
            dtpDo.Value = new DateTime(rok, 12, 31);
            cmbTypUmowy.Items.AddRange(new object[] { "1 - umowy o pracę", "2 - umowy cywilnoprawne" });
            cmbTypUmowy.SelectedIndex = 0;
            cmbPodstDodat.Items.AddRange(new object[] { "P - podstawowe", "D - dodatkowe" });
            cmbPodstDodat.SelectedIndex = 0;
            DataSet dsSkl = XSlSkPl.DajObszarSlownika("A", new DataSet());
            foreach (DataRow r in dsSkl.Tables["XSlSkPl"].Rows)
                cmbKodAbs.Items.Add(Convert.ToString(r["KodSkl"]).Trim() + " - " + Convert.ToString(r["NazwaSkr"]).Trim());
            if (cmbKodAbs.Items.Count > 0)
                cmbKodAbs.SelectedIndex = 0;
            Button btnDrukuj = new Button { Text = "Drukuj", Left = 270, Top = 156, Width = 90 };
            Button btnZamknij = new Button { Text = "Zamknij", Left = 270, Top = 186, Width = 90, DialogResult = DialogResult.Cancel };
            btnDrukuj.Click += (s, e) => Drukuj();
            Controls.AddRange(new Control[] {
                new Label { Text = "Od dnia", Left = 12, Top = 15, Width = 110 }, dtpOd,
                new Label { Text = "Do dnia", Left = 12, Top = 43, Width = 110 }, dtpDo,
                new Label { Text = "Typ umowy", Left = 12, Top = 71, Width = 110 }, cmbTypUmowy,
                new Label { Text = "Grupa umów", Left = 12, Top = 99, Width = 110 }, cmbPodstDodat,
                new Label { Text = "Absencja", Left = 12, Top = 127, Width = 110 }, cmbKodAbs,
                chkWDniach, chkKomorkami, chkZbiorczo, btnDrukuj, btnZamknij });
            CancelButton = btnZamknij;
        }

        /// <summary>Wiersze zestawienia po ostatnim wyliczeniu, w kolejności wydruku.</summary>
        public BindingSource Wiersze { get { return bdsLimity; } }

        /// <summary>Otwiera okno warunków zestawienia (modalnie).</summary>
        public void PokazWydrukAbsencji(IWin32Window oknoRodzica)
        {
            ShowDialog(oknoRodzica);
        }

        private string Kod(ComboBox c) { return c.Text.Split('-')[0].Trim(); }

        /// <summary>Wylicza stan limitów osób wg warunków okna i ustala kolejność oraz numerację wierszy.</summary>
        public void Wylicz()
        {
            cntrlMenu.HR_WYDRUKI_ABSLIMGEN(dtpOd.Value.Date, dtpDo.Value.Date, Kod(cmbTypUmowy), Kod(cmbPodstDodat), Kod(cmbKodAbs));
            bdsLimity.DataSource = cntrlMenu.ds;
            bdsLimity.DataMember = cntrlMenu.ds.ROBAbsencjeLimit.TableName;
            bdsLimity.Sort = chkKomorkami.Checked ? "Komorka, NazwiskoImiona" : "NazwiskoImiona";
            cntrlMenu.WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska(bdsLimity, cntrlMenu.ds);
        }

        private void Drukuj()
        {
            if (cmbKodAbs.Text == "")
            {
                OknaDialogowe.ErrorSzablon("Wybierz absencję.", Text);
                return;
            }
            Wylicz();
            new RptWydrukAbsencjiLimit(upr).DrukujZPodgladem(bdsLimity,
                "Okres: " + dtpOd.Value.ToShortDateString() + " - " + dtpDo.Value.ToShortDateString(),
                "Typ umowy: " + cmbTypUmowy.Text, "Grupa umów: " + cmbPodstDodat.Text, "Absencja: " + cmbKodAbs.Text, "",
                chkWDniach.Checked, chkKomorkami.Checked, chkZbiorczo.Checked, this);
        }
    }
}
