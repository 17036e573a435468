// Okno seryjnego wydruku dokumentów o stażu pracy (CntrlPrzetwarzanieSeryjneUmowyStaz.PokazWydrukSeryjnyStaz): grupa umów
// o pracę, typ dokumentu, okres, opcja (nowe dokumenty progów stażu albo istniejące), symbol dziennika, wzorzec, rodzaj
// stażu (lista słownika albo okno słownika) i drukarka; "Drukuj" jak w FrmPrzetwarzanieSeryjneUmowy. Brakowało
// w częściach; z wywołań konstruktora i metod kontrolera, które okno woła.
namespace Infra.KP.PrzetwarzanieSeryjne.Widok
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Infra.KP.PrzetwarzanieSeryjne.Logika;
    using Infra.KP.PrzetwarzanieSeryjne.Model;
    using Infra.Standardy;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.XInfra.XKPSlowniki;
    using ObInfDOK;

    /// <summary>
    /// Collects batch-print settings for seniority documents into one shared
    /// ParametryWydrukuUmowyStaz object and passes it to the controller. OnLoad gets that object,
    /// the option lists and both data sets from DajDanePoczatkowe, then fills the controls from it.
    /// Czytaj writes every control back into the same object, so each button handler calls it
    /// before going to the controller. Changing the document type reloads the templates. Drukuj
    /// fetches the documents, through a preview or directly, and prints them with the
    /// FrmPrzetwarzanieSeryjneUmowy.Drukuj helper.
    /// </summary>
    public class FrmPrzetwarzanieSeryjneUmowyStaz : Form
    {
        private readonly CntrlPrzetwarzanieSeryjneUmowyStaz cntrl;
        /// <summary>
        /// Holds the templates of the current document type. cmbWzorzec is bound to its Wzorce
        /// table, and Czytaj reads the chosen symbol from that table by row index.
        /// </summary>
        private readonly DSWzorce dsWzorce = new DSWzorce();
        private readonly KPSLSTAZDataSet dsStaz = new KPSLSTAZDataSet();
        /// <summary>
        /// Null until OnLoad gets it from DajDanePoczatkowe. Czytaj dereferences it, so Czytaj,
        /// WczytajWzorce and Drukuj need a successful load first.
        /// </summary>
        private ParametryWydrukuUmowyStaz parametry;
        private readonly ComboBox cmbPodstDodat = FrmPrzetwarzanieSeryjneUmowy.Lista("cmbPodstDodat", 12);
        private readonly ComboBox cmbTypDokumentu = FrmPrzetwarzanieSeryjneUmowy.Lista("cmbTypDokumentu", 40);
        private readonly ComboBox cmbRodzajStazu = FrmPrzetwarzanieSeryjneUmowy.Lista("cmbRodzajStazu", 68);
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Left = 150, Top = 96, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Left = 290, Top = 96, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly ComboBox cmbOpcja = FrmPrzetwarzanieSeryjneUmowy.Lista("cmbOpcja", 124);
        private readonly TextBox txtSymbolDziennika = new TextBox { Name = "txtSymbolDziennika", Left = 150, Top = 152, Width = 110 };
        private readonly ComboBox cmbWzorzec = FrmPrzetwarzanieSeryjneUmowy.Lista("cmbWzorzec", 180);
        private readonly TextBox txtDrukarka = new TextBox { Name = "txtDrukarka", Left = 150, Top = 208, Width = 250 };
        /// <summary>
        /// Checked by default, so Drukuj goes through the controller's preview; when unchecked, it
        /// fetches the documents directly.
        /// </summary>
        private readonly CheckBox chkWybor = new CheckBox { Name = "chkWybor", Text = "Wybór dokumentów przed wydrukiem", Left = 150, Top = 234, Width = 250, Checked = true };

        public FrmPrzetwarzanieSeryjneUmowyStaz(CntrlPrzetwarzanieSeryjneUmowyStaz cntrl)
        {
            this.cntrl = cntrl;
            Name = "FrmPrzetwarzanieSeryjneUmowyStaz";
            Text = "Wydruk seryjny dokumentów o stażu pracy";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(470, 300);
            Button btnRodzajStazu = new Button { Name = "btnRodzajStazu", Text = "...", Left = 410, Top = 67, Width = 30 };
            btnRodzajStazu.Click += (s, e) =>
            {
                // The short result is cast to int, the type Czytaj expects when it reads the value
                // back with as int?. A null result keeps the current choice.
                short? r = cntrl.WczytajRodzajStazu(Czytaj(), this);
                if (r.HasValue) cmbRodzajStazu.SelectedValue = (int)r.Value;
            };
            Button btnWzorzec = new Button { Name = "btnWzorzec", Text = "...", Left = 410, Top = 179, Width = 30 };
            // A non-empty symbol reloads the templates of the current type and selects that
            // symbol. A null or empty result leaves the list as it is.
            btnWzorzec.Click += (s, e) => { string w = cntrl.WczytajWzorzecDokumentu(Czytaj(), this); if (!string.IsNullOrEmpty(w)) WczytajWzorce(w); };
            Button btnDrukuj = new Button { Name = "btnDrukuj", Text = "Drukuj", Left = 284, Top = 265 };
            btnDrukuj.Click += (s, e) => Drukuj();
            Button btnZamknij = new Button { Name = "btnZamknij", Text = "Zamknij", DialogResult = DialogResult.Cancel, Left = 365, Top = 265 };
            Controls.AddRange(new Control[] { FrmPrzetwarzanieSeryjneUmowy.Etykieta("Umowy:", 15), cmbPodstDodat,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Typ dokumentu:", 43), cmbTypDokumentu,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Rodzaj stażu:", 71), cmbRodzajStazu, btnRodzajStazu,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Okres od / do:", 99), dtpOd, dtpDo, FrmPrzetwarzanieSeryjneUmowy.Etykieta("Dokumenty:", 127), cmbOpcja,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Symbol dziennika:", 155), txtSymbolDziennika,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Wzorzec:", 183), cmbWzorzec, btnWzorzec,
                FrmPrzetwarzanieSeryjneUmowy.Etykieta("Drukarka:", 211), txtDrukarka, chkWybor, btnDrukuj, btnZamknij });
            CancelButton = btnZamknij;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                TypZmianyHistoriaPracyEnum[] typyDokumentu;
                TypUmowyOPraceEnum[] podstDodat;
                // Fills parametry, both enum arrays and both data sets in one call. Everything
                // below depends on it, and any exception goes to the catch, which closes the
                // window.
                cntrl.DajDanePoczatkowe(out parametry, out typyDokumentu, out podstDodat, dsWzorce, dsStaz);
                // DisplayMember and ValueMember are set before DataSource so that the
                // SelectedValue assignments below match on the Key of the anonymous items.
                cmbPodstDodat.DisplayMember = cmbTypDokumentu.DisplayMember = "Value";
                cmbPodstDodat.ValueMember = cmbTypDokumentu.ValueMember = "Key";
                cmbPodstDodat.DataSource = podstDodat.Select(t => new { Key = t, Value = t.DajOpis() }).ToList();
                cmbTypDokumentu.DataSource = typyDokumentu.Select(t => new { Key = t, Value = FrmPrzetwarzanieSeryjneUmowy.Opis(t) }).ToList();
                cmbRodzajStazu.DisplayMember = "NazwaSkr";
                cmbRodzajStazu.ValueMember = "RodzStazu";
                cmbRodzajStazu.DataSource = dsStaz.KPStazNaglowki;
                cmbOpcja.DisplayMember = "Value";
                cmbOpcja.ValueMember = "Key";
                cmbOpcja.DataSource = Enum.GetValues(typeof(OpcjaDrukuUmowyEnum)).Cast<OpcjaDrukuUmowyEnum>().Select(o => new { Key = o, Value = FrmPrzetwarzanieSeryjneUmowy.Opis(o) }).ToList();
                // Selections are applied only after every list is bound, because SelectedValue can
                // match only items already present.
                cmbPodstDodat.SelectedValue = parametry.PodstDodat;
                cmbTypDokumentu.SelectedValue = parametry.TypDokumentu;
                if (parametry.RodzajStazu.HasValue) cmbRodzajStazu.SelectedValue = parametry.RodzajStazu.Value;
                cmbOpcja.SelectedValue = parametry.OpcjaDruku;
                dtpOd.Value = parametry.OkresOd;
                dtpDo.Value = parametry.OkresDo;
                txtSymbolDziennika.Text = parametry.SymbolDziennika;
                // There is no ValueMember here: Czytaj identifies the template by its index in
                // dsWzorce.Wzorce.
                cmbWzorzec.DisplayMember = "symbol";
                cmbWzorzec.DataSource = dsWzorce.Wzorce;
                // When no template is stored, the list keeps whatever DajDanePoczatkowe put into
                // dsWzorce.
                if (parametry.WzorDokumentu != null) WczytajWzorce(parametry.WzorDokumentu);
                // Fires only on a change made by the user, so the assignments above do not trigger
                // it. Passing null selects the first template of the new type.
                cmbTypDokumentu.SelectionChangeCommitted += (s, a) => WczytajWzorce(null);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorWLoad(ex);
                Close();
            }
        }

        /// <summary>Wzorce wybranego typu dokumentu; wybiera podany albo pierwszy.</summary>
        private void WczytajWzorce(string wybrany)
        {
            // Czytaj runs first so that parametry.TypDokumentu holds the type now shown before
            // templates are fetched for it.
            Czytaj();
            cntrl.DajWzorceDokumentow(dsWzorce, parametry.TypDokumentu);
            // Example: wybrany "X" with rows A, X, B gives index 1. A symbol that is not found
            // gives 0 when rows exist, or -1 when the table is empty; Czytaj then turns -1 into a
            // null WzorDokumentu.
            DataRow w = dsWzorce.Wzorce.Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["symbol"] == wybrany);
            cmbWzorzec.SelectedIndex = w != null ? dsWzorce.Wzorce.Rows.IndexOf(w) : (dsWzorce.Wzorce.Count > 0 ? 0 : -1);
        }

        /// <summary>Parametry z kontrolek okna.</summary>
        private ParametryWydrukuUmowyStaz Czytaj()
        {
            // Fills and returns the shared parametry object. These direct casts need an item
            // selected in cmbPodstDodat, cmbTypDokumentu and cmbOpcja.
            parametry.PodstDodat = (TypUmowyOPraceEnum)cmbPodstDodat.SelectedValue;
            parametry.TypDokumentu = (TypZmianyHistoriaPracyEnum)cmbTypDokumentu.SelectedValue;
            // as int? gives null when nothing is selected, so RodzajStazu becomes null instead of
            // the cast throwing.
            parametry.RodzajStazu = cmbRodzajStazu.SelectedValue as int?;
            parametry.OpcjaDruku = (OpcjaDrukuUmowyEnum)cmbOpcja.SelectedValue;
            parametry.OkresOd = dtpOd.Value.Date;
            parametry.OkresDo = dtpDo.Value.Date;
            parametry.SymbolDziennika = txtSymbolDziennika.Text.Trim();
            // The index reads the typed table, relying on the combo listing the Wzorce rows in
            // table order.
            parametry.WzorDokumentu = cmbWzorzec.SelectedIndex >= 0 ? dsWzorce.Wzorce[cmbWzorzec.SelectedIndex].symbol : null;
            parametry.WybranaDrukarka = txtDrukarka.Text.Trim();
            return parametry;
        }

        private void Drukuj()
        {
            DataSet dane;
            try
            {
                Czytaj();
                dane = chkWybor.Checked ? cntrl.DajDokumentyDoDrukuPodglad(parametry, this) : cntrl.DajDokumentyDoDruku(parametry);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(this, ex);
                return;
            }
            // A null set prints nothing, and the window stays open.
            if (dane == null) return;
            // The helper supplies r, which is passed on to WydrukujDokumentyPostep with the
            // settings and the fetched data.
            FrmPrzetwarzanieSeryjneUmowy.Drukuj(this, r => cntrl.WydrukujDokumentyPostep(parametry, dane, r));
        }
    }
}
