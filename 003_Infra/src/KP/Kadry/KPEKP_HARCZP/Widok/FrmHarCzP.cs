// Okno harmonogramu czasu pracy osoby za miesiąc (CntrlFrmHarCzP; brakowało w częściach): okno wybranej osoby
// z miesiącem, umową zaproponowaną przez kontroler (do wyboru z umów osoby w okresie i grupie wyboru umów od kontrolera),
// siatką dni harmonogramu (DSHarmonogramy.KPHarmCzP), wskaźnikami miesiąca i przyciskami edycji, zapisu, otwarcia
// miesiąca, przywrócenia z kalendarza i cykli. Zmiany w oknie zgłasza kontrolerowi, a kontroler ustawia okno przez jego
// właściwości i metody.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class FrmHarCzP : OknoWybranaOsobaXKOP
    {
        private readonly CntrlFrmHarCzP cntrl;
        private readonly Uprawnienia upr;
        private readonly DSHarmonogramy ds = new DSHarmonogramy();
        private readonly BindingSource bds = new BindingSource();
        private readonly DataGridView grid = new DataGridView { Name = "gridHarmonogram", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true };
        private readonly DateTimePicker dtpMiesiac = new DateTimePicker { Name = "dtpMiesiac", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", Width = 90 };
        private readonly ComboBox cmbUmowa = new ComboBox { Name = "cmbUmowa", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly Label lblKomunikat = new Label { Name = "lblKomunikat", AutoSize = true, ForeColor = Color.Firebrick, Visible = false };
        private readonly Label lblWskazniki = new Label { Name = "lblWskazniki", AutoSize = true };
        private readonly Button btnEdytuj = new Button { Name = "btnEdytuj", Text = "Edytuj" };
        private readonly Button btnZapisz = new Button { Name = "btnZapisz", Text = "Zapisz", Enabled = false };
        private readonly Button btnAnuluj = new Button { Name = "btnAnulujEdycje", Text = "Anuluj", Enabled = false };
        private readonly Button btnOtworz = new Button { Name = "btnOtworzMc", Text = "Otwórz miesiąc", AutoSize = true };
        private readonly Button btnKalendarz = new Button { Name = "btnZKalendarza", Text = "Z kalendarza", AutoSize = true, Enabled = false };
        private readonly Button btnCykle = new Button { Name = "btnCykle", Text = "Cykle", Enabled = false };
        private bool ustawianie, ustawianieUmowy;
        private bool trybEdycji;
        private KrotkieDaneUmowy wybranaUmowa;

        public FrmHarCzP(CntrlFrmHarCzP cntrl, Uprawnienia upr) : base(cntrl)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            Text = "Harmonogram czasu pracy";
            FlowLayoutPanel pasek = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, WrapContents = false };
            pasek.Controls.AddRange(new Control[] { new Label { Text = "Miesiąc", AutoSize = true, Margin = new Padding(3, 8, 3, 3) }, dtpMiesiac, cmbUmowa,
                btnEdytuj, btnZapisz, btnAnuluj, btnOtworz, btnKalendarz, btnCykle });
            FlowLayoutPanel dol = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 26 };
            dol.Controls.AddRange(new Control[] { lblWskazniki, lblKomunikat });
            panelFormularz.Controls.Add(grid);
            panelFormularz.Controls.Add(pasek);
            panelFormularz.Controls.Add(dol);
            // okno na szerokość paska: przyciski paska (bez zawijania) nie wychodzą za prawą krawędź
            ClientSize = new Size(Math.Max(ClientSize.Width, pasek.PreferredSize.Width + 16), ClientSize.Height);
            bds.DataSource = ds;
            bds.DataMember = ds.KPHarmCzP.TableName;
            grid.AutoGenerateColumns = false;
            string[,] kolumny = { { "DataDD", "Dzień", "dd.MM.yyyy ddd" }, { "RodzajDnia", "Rodzaj dnia", "" }, { "GodzNomin", "Godziny", "" }, { "PlanNrZmiany", "Zmiana", "" },
                { "PlanRozpPracy", "Rozpoczęcie", "HH:mm" }, { "CustGodzZakoncz", "Zakończenie", "HH:mm" }, { "PlanGodzPrzerwy", "Przerwa", "" }, { "GodzAbs", "Godziny absencji", "" } };
            for (int i = 0; i < kolumny.GetLength(0); i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = kolumny[i, 0], DataPropertyName = kolumny[i, 0], HeaderText = kolumny[i, 1], DefaultCellStyle = { Format = kolumny[i, 2] } });
            grid.DataSource = bds;

            dtpMiesiac.ValueChanged += delegate { if (!ustawianie) cntrl.ZmianaRokMiesiac(); };
            bds.CurrentChanged += delegate { if (!ustawianie) cntrl.WyborWierszaHarmonogramu(); };
            grid.CellEndEdit += Grid_CellEndEdit;
            btnEdytuj.Click += delegate { cntrl.ZmianaTrybuPracy(TrybPracyDopiszModyfikujEnum.modyfikuj); };
            btnZapisz.Click += delegate { cntrl.ZapisZmianEdycji(); };
            btnAnuluj.Click += delegate { cntrl.AnulowanieEdycji(); };
            btnOtworz.Click += delegate { cntrl.OtworzHarmonogram(); };
            btnKalendarz.Click += delegate { cntrl.PrzywrocKalendarz(); };
            btnCykle.Click += delegate { cntrl.GenerujCykle(this); };
            // Umowa wybrana przez użytkownika: kontroler wczytuje jej harmonogram (ZmianaUmowy).
            cmbUmowa.SelectedIndexChanged += delegate
            {
                if (ustawianieUmowy || cmbUmowa.SelectedIndex < 0) return;
                wybranaUmowa = (KrotkieDaneUmowy)((DataRowView)cmbUmowa.SelectedItem)["Umowa"];
                lblKomunikat.Visible = false;
                cntrl.ZmianaUmowy();
            };
        }

        /// <summary>Umowy osoby w okresie i grupie wyboru umów (od kontrolera) na liście umów okna (też okna karty czasu
        /// pracy); zaznaczona wybrana umowa.</summary>
        internal static void WypelnijUmowy(ComboBox lista, IWybranaOsobaXKOP osoba, PrzedzialCzasu okres, TypUmowyOPraceEnum grupa, KrotkieDaneUmowy wybrana)
        {
            DataTable umowy = new DataTable();
            umowy.Columns.Add("Umowa", typeof(KrotkieDaneUmowy));
            umowy.Columns.Add("Opis");
            if (osoba != null)
                foreach (KrotkieDaneUmowy u in Infra.Testy.IoC.DajObiekt<Infra.KP.Kadry.KPZATR.Logika.ICntrlZatrudnienie>().DajWykazUmowKrotkieDane(osoba.NrEwid, okres, grupa, null))
                    umowy.Rows.Add(u);
            if (wybrana != null && !umowy.Rows.Cast<DataRow>().Any(r => wybrana.Equals(r["Umowa"])))
                umowy.Rows.Add(wybrana);
            foreach (DataRow r in umowy.Rows)
            {
                KrotkieDaneUmowy u = (KrotkieDaneUmowy)r["Umowa"];
                r["Opis"] = "Umowa " + u.NrUmowy + " (" + u.KodUmowy + ") od " + u.DataUmowyOd.ToShortDateString();
            }
            lista.DisplayMember = "Opis";
            lista.DataSource = umowy.DefaultView;
            lista.SelectedIndex = umowy.Rows.IndexOf(umowy.Rows.Cast<DataRow>().FirstOrDefault(r => wybrana != null && wybrana.Equals(r["Umowa"])));
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string kolumna = grid.Columns[e.ColumnIndex].DataPropertyName;
            bds.EndEdit();
            if (kolumna == ds.KPHarmCzP.GodzNominColumn.ColumnName) cntrl.EdycjaGodzNomin();
            else if (kolumna == ds.KPHarmCzP.PlanNrZmianyColumn.ColumnName) cntrl.EdycjaPlanNrZmiany();
            else if (kolumna == ds.KPHarmCzP.PlanRozpPracyColumn.ColumnName) cntrl.EdycjaPlanRozpPracy();
            else if (kolumna == ds.KPHarmCzP.PlanGodzPrzerwyColumn.ColumnName) cntrl.EdycjaPlanGodzPrzerwy();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            cntrl.InicjalizujWidok();
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate();
            else Show(oknowywolujace);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            cntrl.WczytanieDanychWybranejOsobyDataSet();
        }

        public DSHarmonogramy DSHarmonogramy { get { return ds; } }

        public RokMiesiac? WybranyRokMiesiac
        {
            get { return new RokMiesiac(dtpMiesiac.Value); }
            set
            {
                ustawianie = true;
                if (value.HasValue) dtpMiesiac.Value = value.Value.PoczatekMiesiaca;
                ustawianie = false;
            }
        }

        public PrzedzialCzasu OkresWyboruUmow { get; set; }
        public TypUmowyOPraceEnum TypUmowyOPRaceWyboruUmow { get; set; }

        public KrotkieDaneUmowy WybranaUmowa
        {
            get { return wybranaUmowa; }
            set
            {
                wybranaUmowa = value;
                ustawianieUmowy = true;
                WypelnijUmowy(cmbUmowa, WybranaOsoba, OkresWyboruUmow, TypUmowyOPRaceWyboruUmow, value);
                ustawianieUmowy = false;
                lblKomunikat.Visible = false;
            }
        }

        public bool TrybEdycji
        {
            get { return trybEdycji; }
            set
            {
                trybEdycji = value;
                grid.ReadOnly = !value;
                btnZapisz.Enabled = btnAnuluj.Enabled = btnKalendarz.Enabled = btnCykle.Enabled = value;
                btnEdytuj.Enabled = !value && MozliwaEdycja;
                dtpMiesiac.Enabled = !value;
            }
        }

        private bool mozliwaEdycja;
        public bool MozliwaEdycja
        {
            get { return mozliwaEdycja; }
            set { mozliwaEdycja = value; btnEdytuj.Enabled = value && !trybEdycji; }
        }

        public bool MozliwaEdycjaRodzajDnia
        {
            set
            {
                DataGridViewColumn k = grid.Columns[ds.KPHarmCzP.RodzajDniaColumn.ColumnName];
                if (k != null) k.ReadOnly = !value;
            }
        }

        public bool PrzyciskOtworzMcWidoczny { get { return btnOtworz.Visible; } set { btnOtworz.Visible = value; } }

        public DSHarmonogramy.KPHarmCzPRow WybranyWierszHarmonogramu
        {
            get
            {
                System.Data.DataRowView v = bds.Current as System.Data.DataRowView;
                return v == null ? null : (DSHarmonogramy.KPHarmCzPRow)v.Row;
            }
        }

        /// <summary>Wybiera wiersz dnia (brak dnia - bez zmiany).</summary>
        public void WybierzWiersz(DateTime dzien)
        {
            for (int i = 0; i < bds.Count; i++)
            {
                DSHarmonogramy.KPHarmCzPRow r = (DSHarmonogramy.KPHarmCzPRow)((System.Data.DataRowView)bds[i]).Row;
                if (!r.IsDataDDNull() && r.DataDD.Date == dzien.Date) { bds.Position = i; return; }
            }
        }

        public void ZaznaczWiersz(DSHarmonogramy.KPHarmCzPRow wiersz)
        {
            if (wiersz != null && !wiersz.IsDataDDNull()) WybierzWiersz(wiersz.DataDD);
        }

        public void UstawOsobe()
        {
            WybranaUmowa = null;
        }

        public void UstawWskazniki(WskaznikiHarmonogramu wsk)
        {
            lblWskazniki.Text = wsk == null ? "" : string.Format("Dni robocze {0} (norma {1}), godziny {2:0.00} (norma {3:0.00}), absencje {4:0.00} h",
                wsk.DniRobocze, wsk.DniRobNorma, wsk.GodzRobocze, wsk.GodzRobNorma, wsk.GodzAbsencji);
        }

        private void Komunikat(string tekst)
        {
            lblKomunikat.Text = tekst;
            lblKomunikat.Visible = true;
        }

        public void UstawKomunikatBrakUmowKryteria() { Komunikat("Osoba nie ma umowy o pracę spełniającej kryteria w wybranym miesiącu."); }
        public void UstawKomunikatBrakUmow() { Komunikat("Osoba nie ma umowy o pracę."); }
        public void PokazKomunikatBrakHarmonogramu(RokMiesiac rm) { Komunikat("Brak harmonogramu za " + rm.Miesiac.ToString("00") + "." + rm.Rok + "."); }
        public void PokazKomunikatBrakHarmonogramuIInnyKalendarz(RokMiesiac rm) { Komunikat("Brak harmonogramu za " + rm.Miesiac.ToString("00") + "." + rm.Rok + "; umowa ma w miesiącu więcej niż jeden kalendarz."); }
        public void UkryjKomunikatBrakHarmonogramu() { lblKomunikat.Visible = false; }
        public void OdswiezSiatke() { grid.Refresh(); }

        public void PokazBlad(string tytul, string tresc) { MessageBox.Show(this, tresc, tytul, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public void PokazInformacje(string tytul, string tresc) { MessageBox.Show(this, tresc, tytul, MessageBoxButtons.OK, MessageBoxIcon.Information); }

        /// <summary>Pytanie Tak / Nie / Anuluj: true, false, null.</summary>
        public bool? PokazPytanie(string tytul, string tresc)
        {
            DialogResult w = MessageBox.Show(this, tresc, tytul, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            return w == DialogResult.Yes ? true : w == DialogResult.No ? (bool?)false : null;
        }
    }
}
