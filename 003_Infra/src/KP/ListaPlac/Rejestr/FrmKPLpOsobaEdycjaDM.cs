// Okno dopisania i zmiany składnika paska osoby listy płac (FrmKPLpOsobaEdycja: Nowy, Zmień): brakowało
// go w częściach. Składnik (słownik składników listy płac), wartość, opis, okres należny i pola indeksu
// kosztów (zakład, stanowisko kosztów, konto, zlecenie); po OK składnik w WprowadzonySkladnikListyPlac
// (nowy - z kolejnym IdPozycjiLP listy i etapem 2, aktualizacja danych pracownika).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.Typy;

namespace Infra.KP.ListaPlac.Rejestr
{
    public class FrmKPLpOsobaEdycjaDM : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlListaPlac cntrl;
        private readonly KPWyplatyRejestr listaPlac;
        private readonly DSKPLpWyborOsob.WyborOsobRow osoba;
        private readonly ComboBox cmbSkladnik;
        private readonly NumericUpDown nudWartosc, nudRokNal, nudMcNal;
        private readonly TextBox txtOpis, txtZaklad, txtSyStan, txtKonto, txtZlecenie;
        private readonly Label lblKomorka;
        private KPWyplatySkladniki skladnik;

        public FrmKPLpOsobaEdycjaDM(Uprawnienia upr, CntrlListaPlac cntrl, KPWyplatyRejestr listaPlac, DSKPLpWyborOsob.WyborOsobRow osoba)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            this.listaPlac = listaPlac;
            this.osoba = osoba;
            string[] etykiety = { "Składnik", "Wartość", "Opis", "Okres należny", "Zakład", "Stanowisko kosztów", "Konto", "Zlecenie", "Komórka" };
            for (int i = 0; i < etykiety.Length; i++) Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 11 + i * 28), AutoSize = true });
            cmbSkladnik = new ComboBox { Location = new Point(130, 8), Size = new Size(300, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            cmbSkladnik.Items.AddRange(cntrl.DajSkladnikiDoPrzegladaniaListyPlac().Cast<object>().ToArray());
            nudWartosc = new NumericUpDown { Location = new Point(130, 36), Size = new Size(120, 22), DecimalPlaces = 2, Minimum = -100000000m, Maximum = 100000000m };
            txtOpis = new TextBox { Location = new Point(130, 64), Size = new Size(300, 22), MaxLength = 100 };
            nudRokNal = new NumericUpDown { Location = new Point(130, 92), Size = new Size(70, 22), Minimum = 1900, Maximum = 2999, Value = listaPlac.rokObrach.Value };
            nudMcNal = new NumericUpDown { Location = new Point(206, 92), Size = new Size(50, 22), Minimum = 1, Maximum = 12, Value = listaPlac.mcObrach.Value };
            txtZaklad = new TextBox { Location = new Point(130, 120), Size = new Size(120, 22) };
            txtSyStan = new TextBox { Location = new Point(130, 148), Size = new Size(120, 22) };
            txtKonto = new TextBox { Location = new Point(130, 176), Size = new Size(200, 22) };
            txtZlecenie = new TextBox { Location = new Point(130, 204), Size = new Size(120, 22) };
            lblKomorka = new Label { Location = new Point(130, 235), AutoSize = true };
            Button btnOK = new Button { Text = "OK", Location = new Point(254, 262), Size = new Size(85, 26) };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(345, 262), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { cmbSkladnik, nudWartosc, txtOpis, nudRokNal, nudMcNal, txtZaklad, txtSyStan, txtKonto, txtZlecenie, lblKomorka, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(438, 296);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Składnik listy płac - " + osoba.NrEwid + (osoba.IsNazwiskoImieNull() ? "" : " " + osoba.NazwiskoImie);
        }

        public string WprowadzonaKomorka { get { return lblKomorka.Text; } set { lblKomorka.Text = value; } }
        public string WprowadzonyZaklad { get { return txtZaklad.Text; } set { txtZaklad.Text = value; } }
        public string WprowadzoneSyStan { get { return txtSyStan.Text; } set { txtSyStan.Text = value; } }
        public string WprowadzoneKonto { get { return txtKonto.Text; } set { txtKonto.Text = value; } }
        public string WprowadzoneZlecenie { get { return txtZlecenie.Text; } set { txtZlecenie.Text = value; } }

        /// <summary>Składnik zmieniany (ustawiony przed pokazaniem) albo - po OK - nowy składnik.</summary>
        public KPWyplatySkladniki WprowadzonySkladnikListyPlac
        {
            get { return skladnik; }
            set
            {
                skladnik = value;
                if (value == null) return;
                cmbSkladnik.SelectedItem = cmbSkladnik.Items.Cast<KodOpis>().FirstOrDefault(k => k.Kod == value.kodSkPl);
                cmbSkladnik.Enabled = false;
                nudWartosc.Value = value.wartoscLP ?? 0m;
                txtOpis.Text = value.opisPzycji ?? "";
                if (value.rokNalezny.HasValue) nudRokNal.Value = value.rokNalezny.Value;
                if (value.mcNalezny.HasValue && value.mcNalezny.Value >= 1 && value.mcNalezny.Value <= 12) nudMcNal.Value = value.mcNalezny.Value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            KodOpis kod = cmbSkladnik.SelectedItem as KodOpis;
            if (kod == null)
            {
                MessageBox.Show(this, "Wybierz składnik.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (skladnik == null)
            {
                int id = KPWyplatySkladniki.DajMaxIdPozycjiLP(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, listaPlac.rokObrach.Value, listaPlac.mcObrach.Value, listaPlac.nrListy.Value) + 1;
                skladnik = new KPWyplatySkladniki(listaPlac.okresO, listaPlac.rejestrLP, listaPlac.rokObrach, listaPlac.mcObrach, listaPlac.nrListy, id,
                    osoba.NrEwid, osoba.NrUmowy, osoba.TypUmowy[0], osoba.NrUmowy, osoba.IsPodstDodatNull() || osoba.PodstDodat.Length == 0 ? 'P' : osoba.PodstDodat[0],
                    kod.Kod, null, null, null, null, null, null, null, null, null, listaPlac.syWaluty, null, null, null, null, null, null, "0", null, null, null, null, null, null, upr.Login, DateTime.Now);
            }
            skladnik.wartoscLP = nudWartosc.Value;
            cntrl.KPLPOblicz_WyplatyWaluty(skladnik.syWaluty, skladnik, listaPlac);
            skladnik.opisPzycji = txtOpis.Text;
            skladnik.rokNalezny = (int)nudRokNal.Value;
            skladnik.mcNalezny = (int)nudMcNal.Value;
            skladnik.oper = upr.Login;
            skladnik.dataCzas = DateTime.Now;
            DialogResult = DialogResult.OK;
        }
    }
}
