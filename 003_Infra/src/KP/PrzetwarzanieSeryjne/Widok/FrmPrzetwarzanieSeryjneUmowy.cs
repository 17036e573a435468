// Okno seryjnego wydruku dokumentów do umów (CntrlPrzetwarzanieSeryjneUmowy.PokazWydrukSeryjny): typ umowy i dokumentu,
// okres dat zmian, opcja (nowe dokumenty, istniejące niezaakceptowane lub zaakceptowane), symbol dziennika, wzorzec
// i drukarka; "Drukuj" bierze dokumenty od kontrolera (z oknem wyboru, gdy zaznaczono "Wybór dokumentów") i drukuje je
// w oknie postępu. Brakowało w częściach; z wywołań konstruktora i metod kontrolera, które okno woła.
namespace Infra.KP.PrzetwarzanieSeryjne.Widok
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Infra.Formy;
    using Infra.KP.PrzetwarzanieSeryjne.Logika;
    using Infra.KP.PrzetwarzanieSeryjne.Model;
    using Infra.Standardy;
    using Infra.XInfra;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using ObInfDOK;

    /// <summary>
    /// The dialog builds its controls in code. OnLoad gets the initial parameters, type lists and
    /// templates from the controller. Czytaj copies the controls back into that same parametry
    /// object, and Drukuj hands it to the controller for selecting and printing documents.
    /// </summary>
    public class FrmPrzetwarzanieSeryjneUmowy : Form
    {
        private readonly CntrlPrzetwarzanieSeryjneUmowy cntrl;
        private readonly TypUmowyEnum typUmowy;
        /// <summary>
        /// Filled by the controller in OnLoad and refilled in WczytajWzorce. cmbWzorzec is bound to
        /// its Wzorce table, and Czytaj indexes that table by SelectedIndex, so list order and row
        /// order must stay the same.
        /// </summary>
        private readonly DSWzorce dsWzorce = new DSWzorce();
        /// <summary>
        /// Null until OnLoad gets it from the controller. Czytaj updates this one object in place,
        /// so the controller always receives the instance it supplied.
        /// </summary>
        private ParametryWydrukuUmowy parametry;
        private readonly ComboBox cmbTypUmowy = Lista("cmbTypUmowy", 12);
        private readonly ComboBox cmbTypDokumentu = Lista("cmbTypDokumentu", 40);
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Left = 150, Top = 68, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Left = 290, Top = 68, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly ComboBox cmbOpcja = Lista("cmbOpcja", 96);
        private readonly TextBox txtSymbolDziennika = new TextBox { Name = "txtSymbolDziennika", Left = 150, Top = 124, Width = 110 };
        private readonly ComboBox cmbWzorzec = Lista("cmbWzorzec", 152);
        private readonly TextBox txtDrukarka = new TextBox { Name = "txtDrukarka", Left = 150, Top = 180, Width = 250 };
        private readonly CheckBox chkWybor = new CheckBox { Name = "chkWybor", Text = "Wybór dokumentów przed wydrukiem", Left = 150, Top = 206, Width = 250, Checked = true };

        /// <summary>
        /// okres is used only for the window title.
        /// </summary>
        public FrmPrzetwarzanieSeryjneUmowy(CntrlPrzetwarzanieSeryjneUmowy cntrl, TypUmowyEnum typUmowy, XOkresy okres)
        {
            this.cntrl = cntrl;
            this.typUmowy = typUmowy;
            Name = "FrmPrzetwarzanieSeryjneUmowy";
            Text = "Wydruk seryjny dokumentów do " + (typUmowy == TypUmowyEnum.UmowaOPrace ? "umowy o pracę" : "umów cywilnoprawnych")
                + " (okres " + okres.dataOd.ToShortDateString() + " - " + okres.dataDo.ToShortDateString() + ")";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(470, 275);
            Button btnWzorzec = new Button { Name = "btnWzorzec", Text = "...", Left = 410, Top = 151, Width = 30 };
            // Sends the current parameters to the controller's template loader. Only a non-empty
            // returned symbol reloads the template list with that symbol selected.
            btnWzorzec.Click += (s, e) => { string w = cntrl.WczytajWzorzecDokumentu(Czytaj(), this); if (!string.IsNullOrEmpty(w)) WczytajWzorce(w); };
            Button btnDrukuj = new Button { Name = "btnDrukuj", Text = "Drukuj", Left = 284, Top = 238 };
            btnDrukuj.Click += (s, e) => Drukuj();
            // DialogResult Cancel closes the modal dialog. CancelButton lets Esc do the same.
            Button btnZamknij = new Button { Name = "btnZamknij", Text = "Zamknij", DialogResult = DialogResult.Cancel, Left = 365, Top = 238 };
            Controls.AddRange(new Control[] { Etykieta("Typ umowy:", 15), cmbTypUmowy, Etykieta("Typ dokumentu:", 43), cmbTypDokumentu,
                Etykieta("Okres od / do:", 71), dtpOd, dtpDo, Etykieta("Dokumenty:", 99), cmbOpcja, Etykieta("Symbol dziennika:", 127), txtSymbolDziennika,
                Etykieta("Wzorzec:", 155), cmbWzorzec, btnWzorzec, Etykieta("Drukarka:", 183), txtDrukarka, chkWybor, btnDrukuj, btnZamknij });
            CancelButton = btnZamknij;
        }

        /// <summary>
        /// DropDownList lets the user only pick existing items. Czytaj casts each SelectedValue, so
        /// it needs a selection in each list.
        /// </summary>
        internal static ComboBox Lista(string nazwa, int top)
        {
            return new ComboBox { Name = nazwa, DropDownStyle = ComboBoxStyle.DropDownList, Left = 150, Top = top, Width = 250 };
        }

        /// <summary>Nazwa typu dokumentu (zmiany historii pracy) na liście okna.</summary>
        internal static string Opis(TypZmianyHistoriaPracyEnum typ)
        {
            // Any member not listed here, not only a staż kind, is shown as "staż".
            switch (typ)
            {
                case TypZmianyHistoriaPracyEnum.Dodanie: return "nowa umowa";
                case TypZmianyHistoriaPracyEnum.Zmiana: return "aneks";
                case TypZmianyHistoriaPracyEnum.zawieszenie: return "zawieszenie";
                case TypZmianyHistoriaPracyEnum.ZakonczenieUmowy: return "zakończenie umowy";
                case TypZmianyHistoriaPracyEnum.Rachunek: return "rachunek";
                case TypZmianyHistoriaPracyEnum.Wydanie: return "wydanie";
                default: return "staż";
            }
        }

        /// <summary>Opcja wydruku (nowe dokumenty albo istniejące) na liście okna.</summary>
        internal static string Opis(OpcjaDrukuUmowyEnum opcja)
        {
            // Anything other than the first two options falls to "istniejące zaakceptowane".
            return opcja == OpcjaDrukuUmowyEnum.TylkoNowe ? "nowe dokumenty"
                : opcja == OpcjaDrukuUmowyEnum.Niezaakceptowane ? "istniejące niezaakceptowane" : "istniejące zaakceptowane";
        }

        internal static Label Etykieta(string tekst, int top)
        {
            return new Label { Text = tekst, Left = 12, Top = top, Width = 135 };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                TypZmianyHistoriaPracyEnum[] typyDokumentu;
                TypUmowyEnum[] typyUmowy;
                // One call fills parametry, both type lists and dsWzorce. Any exception in this
                // block shows the load error and closes the window.
                cntrl.DajDanePoczatkowe(typUmowy, out parametry, out typyDokumentu, out typyUmowy, dsWzorce);
                cmbTypUmowy.DisplayMember = cmbTypDokumentu.DisplayMember = "Value";
                cmbTypUmowy.ValueMember = cmbTypDokumentu.ValueMember = "Key";
                // Distinct shows each type once. The anonymous Key/Value items bind through
                // DisplayMember and ValueMember, so SelectedValue below is matched against Key.
                cmbTypUmowy.DataSource = typyUmowy.Distinct().Select(t => new { Key = t, Value = t.DajOpis() }).ToList();
                cmbTypDokumentu.DataSource = typyDokumentu.Distinct().Select(t => new { Key = t, Value = Opis(t) }).ToList();
                cmbOpcja.DisplayMember = "Value";
                cmbOpcja.ValueMember = "Key";
                cmbOpcja.DataSource = Enum.GetValues(typeof(OpcjaDrukuUmowyEnum)).Cast<OpcjaDrukuUmowyEnum>().Select(o => new { Key = o, Value = Opis(o) }).ToList();
                // DataSource is set first, so these assignments can find matching Key values in
                // the bound lists.
                cmbTypUmowy.SelectedValue = parametry.TypUmowy;
                cmbTypDokumentu.SelectedValue = parametry.TypDokumentu;
                cmbOpcja.SelectedValue = parametry.OpcjaDruku;
                dtpOd.Value = parametry.OkresOd;
                dtpDo.Value = parametry.OkresDo;
                txtSymbolDziennika.Text = parametry.SymbolDziennika;
                cmbWzorzec.DisplayMember = "symbol";
                cmbWzorzec.DataSource = dsWzorce.Wzorce;
                // A saved template triggers a reload for the stored types with that template
                // selected. Otherwise the list keeps the templates from DajDanePoczatkowe.
                if (parametry.WzorDokumentu != null) WczytajWzorce(parametry.WzorDokumentu);
                // SelectionChangeCommitted fires only on a user's pick. Passing null then reloads
                // templates for the new type and selects the first one.
                cmbTypUmowy.SelectionChangeCommitted += (s, a) => WczytajWzorce(null);
                cmbTypDokumentu.SelectionChangeCommitted += (s, a) => WczytajWzorce(null);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorWLoad(ex);
                Close();
            }
        }

        /// <summary>Wzorce wybranego typu umowy i dokumentu; wybiera podany albo pierwszy.</summary>
        private void WczytajWzorce(string wybrany)
        {
            // Czytaj runs first so the query uses the types currently chosen in the lists. It also
            // overwrites WzorDokumentu with the current selection.
            Czytaj();
            cntrl.DajWzorceDokumentow(dsWzorce, parametry.TypUmowy, parametry.TypDokumentu);
            DataRow w = dsWzorce.Wzorce.Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["symbol"] == wybrany);
            // When wybrany is not found, as with null, the first template is selected. An empty
            // table gives -1, which clears the list.
            cmbWzorzec.SelectedIndex = w != null ? dsWzorce.Wzorce.Rows.IndexOf(w) : (dsWzorce.Wzorce.Count > 0 ? 0 : -1);
        }

        /// <summary>Parametry z kontrolek okna.</summary>
        private ParametryWydrukuUmowy Czytaj()
        {
            parametry.TypUmowy = (TypUmowyEnum)cmbTypUmowy.SelectedValue;
            parametry.TypDokumentu = (TypZmianyHistoriaPracyEnum)cmbTypDokumentu.SelectedValue;
            parametry.OpcjaDruku = (OpcjaDrukuUmowyEnum)cmbOpcja.SelectedValue;
            // Date drops the time of day that DateTimePicker.Value carries, so the range compares
            // whole days.
            parametry.OkresOd = dtpOd.Value.Date;
            parametry.OkresDo = dtpDo.Value.Date;
            parametry.SymbolDziennika = txtSymbolDziennika.Text.Trim();
            // Null means no template is chosen.
            parametry.WzorDokumentu = cmbWzorzec.SelectedIndex >= 0 ? dsWzorce.Wzorce[cmbWzorzec.SelectedIndex].symbol : null;
            // Empty text is stored as an empty string, which ParametryWydrukuUmowy treats as
            // choosing the printer at print time.
            parametry.WybranaDrukarka = txtDrukarka.Text.Trim();
            return parametry;
        }

        private void Drukuj()
        {
            DataSet dane;
            try
            {
                Czytaj();
                // With the box checked, the controller gets documents with a selection step and
                // may return null, which ends Drukuj without printing. Errors at this stage are
                // shown and stop the print.
                dane = chkWybor.Checked ? cntrl.DajDokumentyDoDrukuPodglad(parametry, this) : cntrl.DajDokumentyDoDruku(parametry);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(this, ex);
                return;
            }
            if (dane == null) return;
            // The lambda captures parametry and dane, and printing runs inside the progress
            // dialog.
            Drukuj(this, r => cntrl.WydrukujDokumentyPostep(parametry, dane, r));
        }

        /// <summary>Wydruk w oknie postępu; błąd pracy pokazuje.</summary>
        internal static void Drukuj(IWin32Window okno, Action<IRaportPostepu> praca)
        {
            using (RaportPostepuDialog dlg = new RaportPostepuDialog { Text = "Wydruk seryjny dokumentów" })
            {
                // The work returns null as its result. A failure is read from Blad after the modal
                // dialog closes and is shown over the calling window.
                dlg.Logika = r => { praca(r); return null; };
                dlg.ShowDialog(okno);
                if (dlg.Blad != null) OknaDialogowe.ErrorSzablon(okno, dlg.Blad);
            }
        }
    }
}
