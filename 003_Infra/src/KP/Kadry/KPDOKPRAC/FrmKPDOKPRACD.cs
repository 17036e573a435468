// Okno nowego dokumentu kadrowego (CntrlKPDOKPRAC.NowyDok): typ dokumentu (ustalony przez wołającego albo do wyboru),
// wzorzec kategorii i typu, data, symbol dziennika, podgląd i druk; tworzy dokument przez kontroler. Brakowało
// w częściach; z wywołań konstruktora i Pokaz(okno), które zwraca utworzony dokument (null po rezygnacji).
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;
    using Infra.XInfra.XKP.StrukturyDanychKP;

    public class FrmKPDOKPRACD : Form
    {
        /// <summary>
        /// The controller is kept so that Pokaz can create the document through it after the dialog
        /// closes.
        /// </summary>
        private readonly CntrlKPDOKPRAC cntrl;
        /// <summary>
        /// This category is passed unchanged to the template query, together with the chosen type
        /// symbol.
        /// </summary>
        private readonly string kategoria;
        /// <summary>
        /// DisplayMember "Opis" shows each item's description, while Typ reads the item's Symbol.
        /// </summary>
        private readonly ComboBox cmbTyp = new ComboBox { Name = "cmbTyp", DropDownStyle = ComboBoxStyle.DropDownList, Left = 120, Top = 12, Width = 220, DisplayMember = "Opis" };
        private readonly ComboBox cmbWzorzec = new ComboBox { Name = "cmbWzorzec", DropDownStyle = ComboBoxStyle.DropDownList, Left = 120, Top = 40, Width = 220 };
        /// <summary>
        /// This date becomes the document date; Pokaz drops its time part.
        /// </summary>
        private readonly DateTimePicker dtpData = new DateTimePicker { Name = "dtpData", Left = 120, Top = 68, Width = 120, Format = DateTimePickerFormat.Short };
        private readonly TextBox txtDziennik = new TextBox { Name = "txtDziennik", Left = 120, Top = 96, Width = 120 };
        private readonly CheckBox chkPodglad = new CheckBox { Name = "chkPodglad", Text = "Podgląd", Left = 120, Top = 124, Checked = true };
        /// <summary>
        /// Print is off by default and preview is on; both flags are passed to the controller as
        /// they stand.
        /// </summary>
        private readonly CheckBox chkDrukuj = new CheckBox { Name = "chkDrukuj", Text = "Drukuj", Left = 230, Top = 124 };

        /// <summary>
        /// The window has no designer code: its controls are created in the field initialisers and
        /// laid out here.
        /// </summary>
        public FrmKPDOKPRACD(Uprawnienia upr, CntrlKPDOKPRAC cntrl, int nrEwid, string typUmowy, string nrUmowy, string typDok, DateTime? dataDok, string kategoria)
        {
            this.cntrl = cntrl;
            this.kategoria = kategoria;
            Name = "FrmKPDOKPRACD";
            Text = "Nowy dokument pracownika " + nrEwid + " (umowa " + typUmowy + "/" + nrUmowy + ")";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 190);
            // With no fixed type, the user picks from the history-of-work change types plus "W". A
            // fixed type is the only item; its description is "staż" for "S" and otherwise the
            // symbol itself.
            if (string.IsNullOrEmpty(typDok))
                cmbTyp.Items.AddRange(new object[] { TypZmianyHistoriaPracy.Umowa, TypZmianyHistoriaPracy.Aneks, TypZmianyHistoriaPracy.Zawieszona,
                    TypZmianyHistoriaPracy.Kalendarz, TypZmianyHistoriaPracy.Place, TypZmianyHistoriaPracy.ZakonczenieUmowy, new SymbolOpis("W", "wydanie") });
            else
                cmbTyp.Items.Add(new SymbolOpis(typDok, typDok == "S" ? "staż" : typDok));
            // This handler must be attached before SelectedIndex is set below. Setting the index
            // then fires it, so the template list is filled as soon as the window opens.
            cmbTyp.SelectedIndexChanged += (s, e) => WczytajWzorce();
            cmbTyp.SelectedIndex = 0;
            // With no date from the caller, the window starts on today.
            dtpData.Value = dataDok ?? DateTime.Today;
            // The DialogResult on each button closes the modal dialog with that result;
            // AcceptButton and CancelButton map Enter and Esc to them.
            Button ok = new Button { Text = "Utwórz", DialogResult = DialogResult.OK, Left = 184, Top = 156 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 265, Top = 156 };
            Controls.AddRange(new Control[] { new Label { Text = "Typ dokumentu:", Left = 12, Top = 15, Width = 100 }, cmbTyp,
                new Label { Text = "Wzorzec:", Left = 12, Top = 43, Width = 100 }, cmbWzorzec,
                new Label { Text = "Data:", Left = 12, Top = 71, Width = 100 }, dtpData,
                new Label { Text = "Dziennik:", Left = 12, Top = 99, Width = 100 }, txtDziennik, chkPodglad, chkDrukuj, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        /// <summary>
        /// Every item in cmbTyp must be a SymbolOpis, or this cast throws. SelectedIndex is set in
        /// the constructor, so an item is always selected.
        /// </summary>
        private string Typ { get { return ((SymbolOpis)cmbTyp.SelectedItem).Symbol; } }

        /// <summary>
        /// Each call uses a new DataSet and rebuilds the template list for the current category and
        /// type. If no template matches, the list stays empty with no selection.
        /// </summary>
        private void WczytajWzorce()
        {
            DataSet ds = new DataSet();
            ObInfDOK.Wzorce.DajWszystkoKategoriaTyp(ds, kategoria, Typ);
            cmbWzorzec.Items.Clear();
            // Only the "symbol" column of the "Wzorce" table is shown; its text is passed on as
            // the template name.
            foreach (DataRow r in ds.Tables["Wzorce"].Rows) cmbWzorzec.Items.Add(Convert.ToString(r["symbol"]));
            if (cmbWzorzec.Items.Count > 0) cmbWzorzec.SelectedIndex = 0;
        }

        /// <summary>Pokazuje okno; po zatwierdzeniu tworzy dokument ze wzorca (null po rezygnacji albo bez wzorca).</summary>
        public KPDokPrac Pokaz(IWin32Window oknoRodzica)
        {
            // Returns null on cancel, and also on OK when no template is selected, for example
            // when the chosen type has none. No document is created in either case.
            if (ShowDialog(oknoRodzica) != DialogResult.OK || cmbWzorzec.SelectedItem == null) return null;
            // The document date has no time part and the journal symbol is trimmed. Both check
            // boxes are read only after the dialog closes.
            return cntrl.TworzNowyDokumentInternal(dtpData.Value.Date, Typ, (string)cmbWzorzec.SelectedItem, txtDziennik.Text.Trim(),
                                                   null, chkDrukuj.Checked, chkPodglad.Checked, false, oknoRodzica);
        }
    }
}
