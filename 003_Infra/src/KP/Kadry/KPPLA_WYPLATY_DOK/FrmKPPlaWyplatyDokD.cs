// Okno nowego zaświadczenia o wypłatach (CntrlKPPLAWYPLATYDOK.NowyDok, po wyborze raportu płacowego i wczytaniu wypłat):
// wzorzec kategorii i typu dokumentu, data, symbol dziennika, cel zaświadczenia, kwoty średnie albo łączne, podgląd i druk;
// tworzy dokument ze wzorca: znaczniki osoby, firmy i różne (CntrlKPDOKPRAC), wypłaty (KPZnaczniki_Zaswiadczenie),
// zapis pliku i wpisu KPDokPrac. Brakowało w części; z wywołań konstruktora i Pokaz(okno), które zwraca utworzony
// dokument (null po rezygnacji).
namespace Infra.KP.Kadry.KPPLA_WYPLATY_DOK
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;
    using Infra.KP.Kadry.KPDOKPRAC;
    using ObInfDOK;

    /// <summary>
    /// Laid out in code with fixed positions and filled from the controller. Pokaz writes the date,
    /// purpose and average flag back to the controller and then builds, saves and registers the
    /// document.
    /// </summary>
    public class FrmKPPlaWyplatyDokD : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPPLAWYPLATYDOK cntrl;
        /// <summary>
        /// DropDownList limits the choice to template symbols loaded in the constructor.
        /// </summary>
        private readonly ComboBox cmbWzorzec = new ComboBox { Name = "cmbWzorzec", DropDownStyle = ComboBoxStyle.DropDownList, Left = 140, Top = 12, Width = 220 };
        private readonly DateTimePicker dtpData = new DateTimePicker { Name = "dtpData", Left = 140, Top = 40, Width = 120, Format = DateTimePickerFormat.Short };
        private readonly TextBox txtDziennik = new TextBox { Name = "txtDziennik", Left = 140, Top = 68, Width = 120 };
        private readonly TextBox txtCel = new TextBox { Name = "txtCel", Left = 140, Top = 96, Width = 220 };
        private readonly CheckBox chkSrednie = new CheckBox { Name = "chkSrednie", Text = "Wynagrodzenie średnie (miesięczne)", Left = 140, Top = 124, Width = 220 };
        /// <summary>
        /// Preview is on by default; when it is off, Drukuj decides whether the document is printed
        /// as well as saved.
        /// </summary>
        private readonly CheckBox chkPodglad = new CheckBox { Name = "chkPodglad", Text = "Podgląd", Left = 140, Top = 150, Checked = true };
        private readonly CheckBox chkDrukuj = new CheckBox { Name = "chkDrukuj", Text = "Drukuj", Left = 250, Top = 150 };

        public FrmKPPlaWyplatyDokD(Uprawnienia upr, CntrlKPPLAWYPLATYDOK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Name = "FrmKPPlaWyplatyDokD";
            Text = "Nowe zaświadczenie o wypłatach pracownika " + cntrl.nrEwid;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(380, 215);
            DataSet ds = new DataSet();
            // Only templates of the controller's category and document type are listed, each by
            // its symbol.
            Wzorce.DajWszystkoKategoriaTyp(ds, cntrl.DajKategorie(), cntrl.typDok);
            foreach (DataRow r in ds.Tables["Wzorce"].Rows) cmbWzorzec.Items.Add(Convert.ToString(r["symbol"]));
            // The first template is preselected; with no templates, Pokaz returns null even after
            // Utwórz.
            if (cmbWzorzec.Items.Count > 0) cmbWzorzec.SelectedIndex = 0;
            // A null dataDok on the controller falls back to today.
            dtpData.Value = cntrl.dataDok ?? DateTime.Today;
            txtCel.Text = cntrl.celZaswiadczenia;
            chkSrednie.Checked = cntrl.obliczSrednieWynagrodzenie;
            Button ok = new Button { Text = "Utwórz", DialogResult = DialogResult.OK, Left = 204, Top = 182 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 285, Top = 182 };
            Controls.AddRange(new Control[] { new Label { Text = "Wzorzec:", Left = 12, Top = 15, Width = 120 }, cmbWzorzec,
                new Label { Text = "Data:", Left = 12, Top = 43, Width = 120 }, dtpData,
                new Label { Text = "Dziennik:", Left = 12, Top = 71, Width = 120 }, txtDziennik,
                new Label { Text = "Cel zaświadczenia:", Left = 12, Top = 99, Width = 120 }, txtCel, chkSrednie, chkPodglad, chkDrukuj, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        /// <summary>Pokazuje okno; po zatwierdzeniu tworzy zaświadczenie ze wzorca (null po rezygnacji albo bez wzorca).</summary>
        public KPDokPrac Pokaz(IWin32Window oknoRodzica)
        {
            // Returns before any write when the dialog was not confirmed or no template is
            // selected, so nothing changes on the controller either.
            if (ShowDialog(oknoRodzica) != DialogResult.OK || cmbWzorzec.SelectedItem == null) return null;
            DateTime data = dtpData.Value.Date;
            // These are stored back on the controller, so a later dialog built on the same
            // controller starts with them, and KPZnaczniki_Zaswiadczenie below reads
            // celZaswiadczenia from it.
            cntrl.dataDok = data;
            cntrl.celZaswiadczenia = txtCel.Text.Trim();
            cntrl.obliczSrednieWynagrodzenie = chkSrednie.Checked;
            string kategoria = cntrl.DajKategorie();
            string wzor = (string)cmbWzorzec.SelectedItem;
            string dziennik = txtDziennik.Text.Trim();
            // The number is the next one for the journal and date; it is only taken into use when
            // ent.Dopisz runs at the end.
            int lp = KPDokPrac.DajNastepnyNumer(dziennik, data);
            // The name is journal, year and number padded to ten digits, joined by underscores;
            // for example, number 7 gives the suffix "0000000007", and an empty journal makes the
            // name start with "_".
            string nazwaDok = dziennik + "_" + data.Year.ToString() + "_" + lp.ToString().PadLeft(10, '0');
            // The template object may be null, and then the entry gets an empty description.
            Wzorce wzo = Wzorce.DajObiekt(kategoria, cntrl.typDok, wzor);
            // Zaświadczenie dotyczy wypłat osoby ze wszystkich umów: zapisane przy umowie o pracę (kategoria NKPDOK), bez numeru umowy.
            KPDokPrac ent = new KPDokPrac(cntrl.typDok, wzor, nazwaDok, '1', cntrl.nrEwid, "", data.Year, dziennik, lp, data, DateTime.Now,
                                          null, null, null, null, null, false, "", "", wzo == null ? "" : wzo.opis, upr.Login, DateTime.Now);
            // The file behind the chosen template, used both as the print source and as input to
            // the misc markers.
            string nazwaPliku = Wzorce.DajDokument(kategoria, cntrl.typDok, wzor);
            Druk obDruk = new Druk(nazwaPliku);
            // Built with the same person, the marker '1' and the empty contract number as the
            // entry, so markers and record describe the same document.
            CntrlKPDOKPRAC znaczniki = new CntrlKPDOKPRAC(upr, cntrl.nrEwid, '1', "", cntrl.typDok, data, kategoria, cntrl.sySlow, cntrl.RejestrLP);
            // Markers are filled in turn: person, company, misc, then the certificate payments
            // with the purpose.
            znaczniki.KPZnaczniki_XOSOB(obDruk, data);
            znaczniki.KPZnaczniki_XFC(obDruk);
            znaczniki.KPZnaczniki_ROZNE(obDruk, data, cntrl.typDok, nazwaPliku, nazwaDok);
            cntrl.KPZnaczniki_Zaswiadczenie(obDruk, cntrl.celZaswiadczenia);

            // These settings are set on the Druk type, not on obDruk, so they stay in force for
            // documents opened later until changed.
            Druk.PokazDokument = chkPodglad.Checked;
            Druk.Zapamietaj = true;
            Druk.TylkoOdczyt = false;
            Druk.PozwolNaWyjscieBezZapamietania = true;
            Druk.ZapamietajDokumentJako = nazwaDok;
            Druk.PokazacSplash = chkPodglad.Checked;
            Druk.WyborDrukarki = true;
            // Category and type must be set on Dokumenty before ZapiszDokument at the end.
            Dokumenty.SetKategoria(kategoria);
            Dokumenty.SetTyp(cntrl.typDok);
            // Without preview, the document is saved without editing and is printed too only when
            // Drukuj is ticked.
            if (!chkPodglad.Checked)
            {
                if (chkDrukuj.Checked) obDruk.DrukujIZapiszBezEdycji();
                else obDruk.ZapiszBezEdycji();
            }
            else if (obDruk.ShowDialog(oknoRodzica) == DialogResult.Ignore)
                return null;
            // The KPDokPrac entry is added only after the file has been saved; a failed save
            // returns null and adds no entry.
            if (!Dokumenty.ZapiszDokument(nazwaDok, obDruk.NazwaDokumentyDoZapisuNaDysk))
                return null;
            ent.Dopisz();
            return ent;
        }
    }
}
