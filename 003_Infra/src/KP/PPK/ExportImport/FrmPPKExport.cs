// Okna eksportu i importu PPK (brakowały w części; otwiera je FrmUczestnicyPPK z menu Import/Eksport):
// eksport niezgłoszonych zdarzeń do plików XML (FrmPPKExportZdarzen), wykaz zdarzeń wyeksportowanych
// w okresie (FrmPPKExportWykaz), naliczenie i eksport wpłat za miesiąc (FrmPPKExportSkladek) i dane
// identyfikacyjne uczestników (FrmKPKOP_PPKInfo). Pliki tworzą klasy PlikiWymiany.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.KP.PPK.PlikiWymiany;
using Infra.Typy;

namespace Infra.KP.PPK.ExportImport
{
    /// <summary>Wspólna część okien: siatka danych, pasek przycisków i wybór folderu.</summary>
    public class FrmPPKExportBaza : Form
    {
        /// <summary>
        /// These fields are shared by every derived window; upr and cntrl are passed on to the
        /// PlikiWymiany classes and to data calls.
        /// </summary>
        protected readonly Uprawnienia upr;
        protected readonly CntrlPPK cntrl;
        /// <summary>
        /// Read-only with no new-row line, because the grid only displays data that the subclasses
        /// load.
        /// </summary>
        protected readonly DataGridView dgDane = new DataGridView { Name = "dgDane", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        protected readonly FlowLayoutPanel pnlPrzyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
        protected readonly TextBox tbxFolder = new TextBox { Name = "tbxFolder", Width = 300 };

        /// <summary>
        /// The derived constructors add their own controls to pnlPrzyciski after this runs, and the
        /// flow panel shows them in the order they were added.
        /// </summary>
        protected FrmPPKExportBaza(Uprawnienia upr, CntrlPPK cntrl, string tytul)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = tytul;
            Width = 880;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(dgDane);
            Controls.Add(pnlPrzyciski);
            // nagłówki kolumn z podpisów okna uczestników PPK (FrmUczestnicyPPK)
            dgDane.DataBindingComplete += (s, e) =>
            {
                // This runs after each DataSource change, so headers are renamed again for every
                // refresh. Columns whose DataPropertyName is not in Naglowki keep their default
                // header.
                foreach (DataGridViewColumn k in dgDane.Columns)
                    if (Naglowki.ContainsKey(k.DataPropertyName)) k.HeaderText = Naglowki[k.DataPropertyName];
            };
        }

        /// <summary>
        /// Maps data column names to display headers; a missing key just means the raw name is
        /// shown.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, string> Naglowki = new System.Collections.Generic.Dictionary<string, string>
        {
            { "NrEwid", "Nr ewid." }, { "NazwiskoImie", "Nazwisko i imiona" }, { "DataPrzystapieniaZmiany", "Data zmiany" },
            { "Zdarzenie", "Zdarzenie" }, { "Wiek", "Wiek" }, { "Zgloszono", "Zgłoszono" }, { "DataWystapienia", "Data wystąpienia" },
            { "DataAutoWznowienia", "Data autowznowienia" }, { "PrzyczynaWystapienia", "Przyczyna wystąpienia" },
            { "KontaktTelefon", "Telefon" }, { "KontaktEMail", "E-Mail" }, { "Data1Naliczenia", "Data 1-go naliczenia" },
            { "CzyIndywWplata", "Indyw. wpłata" }, { "IndywWplataProcent", "% indyw. wpł. podst" }, { "IndywWplataDodatProcent", "% wpł. dodat." },
            { "FirmaDodProcent", "% wpł. dodat. firmy" }, { "FirmaDodProcOpis", "Opis wpłaty dodatkowej firmy" },
            { "Rok", "Rok" }, { "mies", "Miesiąc" }, { "RejestrLP", "Rejestr" }, { "DataPrzekazaniaPliku", "Data przekazania" },
            { "SkladkaPodZak", "Podstawowa zakład" }, { "SkladkaDodZak", "Dodatkowa zakład" }, { "SkladkaPodUcz", "Podstawowa uczestnik" },
            { "SkladkaDodUcz", "Dodatkowa uczestnik" },
        };

        /// <summary>
        /// Wraps the action so any exception raised by a click is shown through
        /// OknaDialogowe.ErrorSzablon instead of leaving the handler.
        /// </summary>
        protected Button Przycisk(string nazwa, string tekst, EventHandler akcja)
        {
            Button b = new Button { Name = nazwa, Text = tekst, AutoSize = true };
            b.Click += (s, e) =>
            {
                try { akcja(s, e); }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
            };
            // Buttons appear after the controls added to the panel before this call, so the call
            // order in a constructor sets the layout.
            pnlPrzyciski.Controls.Add(b);
            return b;
        }

        protected void PoleFolderu()
        {
            // The default target folder is the user's temp path; the user can edit it before
            // exporting.
            tbxFolder.Text = System.IO.Path.GetTempPath();
            pnlPrzyciski.Controls.Add(new Label { Text = "Folder:", AutoSize = true });
            pnlPrzyciski.Controls.Add(tbxFolder);
        }

        /// <summary>Pokazuje wynik tworzenia plików: nazwy plików i uwagi.</summary>
        protected void PokazWynik(WynikiKonstrukcjiPlikow w)
        {
            // Lists the full file paths, or states that nothing was created; any remarks are added
            // below in both cases.
            string tekst = (w.CzyUtworzono ? "Utworzono pliki:" + Environment.NewLine + string.Join(Environment.NewLine, w.NazwaPlikow) : "Nie utworzono plików (brak danych).")
                + (w.BledyIUwagiKonstrukcji.Length > 0 ? Environment.NewLine + "Uwagi:" + Environment.NewLine + string.Join(Environment.NewLine, w.BledyIUwagiKonstrukcji) : "");
            // The Information icon is used even when no file was created.
            MessageBox.Show(this, tekst, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>Niezgłoszone zdarzenia instytucji; Eksportuj zapisuje pliki XML i oznacza zdarzenia jako zgłoszone.</summary>
    public class FrmPPKExportZdarzen : FrmPPKExportBaza
    {
        /// <summary>
        /// This is the institution whose unreported events are listed and exported; it is fixed for
        /// the life of the window.
        /// </summary>
        private readonly string idPPK;
        private readonly PlikiWymiany.GrupaPPK_XML.PlikWymiany wymiana;

        public FrmPPKExportZdarzen(Uprawnienia upr, CntrlPPK cntrl, string idPPK)
            : base(upr, cntrl, "Eksport zdarzeń PPK do pliku")
        {
            this.idPPK = idPPK;
            wymiana = new PlikiWymiany.GrupaPPK_XML.PlikWymiany(upr, cntrl);
            PoleFolderu();
            // After writing, the list is read again, so the grid reflects the data as it stands
            // after the export.
            Przycisk("btnEksportuj", "Eksportuj", (s, e) => { PokazWynik(Eksportuj(tbxFolder.Text)); Odswiez(); });
            // Data loads in the constructor, unlike the other windows, which load on Shown.
            Odswiez();
        }

        private void Odswiez()
        {
            // A fresh DSPPK is used for each refresh, so earlier rows never accumulate in the
            // grid.
            dgDane.DataSource = wymiana.DajZdarzeniaNiezgloszone(idPPK, new DSPPK()).KPKOP_PPK;
        }

        /// <summary>Zapisuje pliki zdarzeń w folderze.</summary>
        public WynikiKonstrukcjiPlikow Eksportuj(string folder)
        {
            return wymiana.UtworzPlikiZdarzen(folder, idPPK);
        }
    }

    /// <summary>Zdarzenia wyeksportowane w okresie dat eksportu (instytucja domyślna).</summary>
    public class FrmPPKExportWykaz : FrmPPKExportBaza
    {
        /// <summary>
        /// The pickers sit on the button panel; their values are read only when Odswiez runs.
        /// </summary>
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Format = DateTimePickerFormat.Short, Width = 100 };

        /// <summary>
        /// Returns only the date part, dropping the time of day from the picker.
        /// </summary>
        public DateTime DaneWprowadzoneDataEksportuOd { get { return dtpOd.Value.Date; } set { dtpOd.Value = value; } }
        public DateTime DaneWprowadzoneDataEksportuDo { get { return dtpDo.Value.Date; } set { dtpDo.Value = value; } }

        public FrmPPKExportWykaz(Uprawnienia upr, CntrlPPK cntrl)
            : base(upr, cntrl, "Wykaz wyeksportowanych zdarzeń PPK")
        {
            pnlPrzyciski.Controls.Add(new Label { Text = "Eksport od", AutoSize = true });
            pnlPrzyciski.Controls.Add(dtpOd);
            pnlPrzyciski.Controls.Add(new Label { Text = "do", AutoSize = true });
            pnlPrzyciski.Controls.Add(dtpDo);
            Przycisk("btnPokaz", "Pokaż", (s, e) => Odswiez());
            // The first load happens once the window is shown, using the pickers' initial values.
            Shown += (s, e) => Odswiez();
        }

        private void Odswiez()
        {
            DSPPK ds = new DSPPK();
            // The upper bound is the end of the chosen day: "do" = 31st becomes the 31st plus 1
            // day minus 1 tick, i.e. 23:59:59.9999999. This way events exported at any time on
            // that day are included. The second argument is passed as null.
            cntrl.DajZdarzeniaDlaEksportu(cntrl.DajDomyslneIdPPK(), null, DaneWprowadzoneDataEksportuOd, DaneWprowadzoneDataEksportuDo.AddDays(1).AddTicks(-1), ds);
            dgDane.DataSource = ds.KPKOP_PPK;
        }
    }

    /// <summary>
    /// Naliczenie wpłat instytucji domyślnej za miesiąc z list płac rejestru (W - oba rejestry) i zapis plików wpłat
    /// i korekt CSV w wybranym formacie.
    /// </summary>
    public class FrmPPKExportSkladek : FrmPPKExportBaza
    {
        /// <summary>
        /// The year is limited to 2019 to 2099; the month is limited to 1 to 12.
        /// </summary>
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 2019, Maximum = 2099, Width = 60 };
        private readonly NumericUpDown nudMiesiac = new NumericUpDown { Name = "nudMiesiac", Minimum = 1, Maximum = 12, Width = 40 };
        private readonly ComboBox cbxRejestr = new ComboBox { Name = "cbxRejestr", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        private readonly ComboBox cbxFormat = new ComboBox { Name = "cbxFormat", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };

        public FrmPPKExportSkladek(Uprawnienia upr, CntrlPPK cntrl)
            : base(upr, cntrl, "Eksport składek PPK do pliku")
        {
            // Math.Max lifts the value to Minimum, so the starting year is never below 2019.
            nudRok.Value = Math.Max(nudRok.Minimum, DateTime.Today.Year);
            nudMiesiac.Value = DateTime.Today.Month;
            // W is first and selected by default; Nalicz expands it into registers P and C.
            cbxRejestr.Items.AddRange(new object[] { "W", "P", "C" });
            cbxRejestr.SelectedIndex = 0;
            // The item order matters: Eksportuj picks iPKO for index 1 and Pekao otherwise.
            cbxFormat.Items.AddRange(new object[] { "Pekao CSV", "iPKO CSV" });
            cbxFormat.SelectedIndex = 0;
            pnlPrzyciski.Controls.AddRange(new Control[] { nudRok, nudMiesiac, cbxRejestr, cbxFormat });
            PoleFolderu();
            Przycisk("btnNalicz", "Nalicz", (s, e) => { Nalicz(); Odswiez(); });
            Przycisk("btnEksportuj", "Eksportuj", (s, e) => PokazWynik(Eksportuj(tbxFolder.Text)));
            Shown += (s, e) => Odswiez();
        }

        /// <summary>
        /// Read from the spinners on every access, so each action uses the current selection.
        /// </summary>
        private RokMiesiac Miesiac { get { return new RokMiesiac((int)nudRok.Value, (int)nudMiesiac.Value); } }
        /// <summary>
        /// Takes the first letter of the selected item. SelectedIndex is set to 0 in the
        /// constructor, so SelectedItem is not null here.
        /// </summary>
        private char Rejestr { get { return ((string)cbxRejestr.SelectedItem)[0]; } }

        private void Odswiez()
        {
            DSPPK ds = new DSPPK();
            // The grid shows only the PPKSkladki table of the loaded set, even though the call
            // also receives corrections.
            cntrl.DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(cntrl.DajDomyslneIdPPK(), Miesiac, Rejestr, ds);
            dgDane.DataSource = ds.PPKSkladki;
        }

        /// <summary>Nalicza wpłaty z list płac miesiąca (dla W - z obu rejestrów).</summary>
        public void Nalicz()
        {
            // W is split into two separate runs: for example, W gives TworzSkladki for 'P', then
            // for 'C'. Any other register runs once. Each run uses today's date and the parameter
            // from DajParametrJakWplaty.
            foreach (char r in Rejestr == 'W' ? new[] { 'P', 'C' } : new[] { Rejestr })
                cntrl.TworzSkladki(cntrl.DajDomyslneIdPPK(), r, Miesiac, DateTime.Today, cntrl.DajParametrJakWplaty());
        }

        /// <summary>Zapisuje pliki wpłat i korekt w folderze.</summary>
        public WynikiKonstrukcjiPlikow Eksportuj(string folder)
        {
            // Index 1 gives iPKO CSV; every other index falls through to Pekao CSV.
            if (cbxFormat.SelectedIndex == 1)
                return new PlikiWymiany.iPKOiPPK_CSV.PlikWymiany(upr, cntrl).UtworzPlikiSkladek(folder, cntrl.DajDomyslneIdPPK(), Rejestr, Miesiac);
            return new PlikiWymiany.PekaoEPPK_CSV.PlikWymiany(upr, cntrl).UtworzPlikiSkladek(folder, cntrl.DajDomyslneIdPPK(), Rejestr, Miesiac);
        }
    }

    /// <summary>Dane identyfikacyjne uczestników instytucji (KPKOP_PPKInfo); brakujące wyznacza się z kartoteki osobowej.</summary>
    public class FrmKPKOP_PPKInfo : FrmPPKExportBaza
    {
        /// <summary>
        /// The institution whose participants Uzupelnij works through.
        /// </summary>
        private readonly string idPPK;

        public FrmKPKOP_PPKInfo(Uprawnienia upr, CntrlPPK cntrl, string idPPK)
            : base(upr, cntrl, "Dane identyfikacyjne uczestników PPK")
        {
            this.idPPK = idPPK;
            Przycisk("btnUzupelnij", "Uzupełnij z kartoteki", (s, e) => { Uzupelnij(); Odswiez(); });
            // The grid is filled at construction, before the window is shown.
            Odswiez();
        }

        private void Odswiez()
        {
            DSPPK ds = new DSPPK();
            // Loads all KPKOP_PPKInfo rows without filtering by idPPK, so the grid is not limited
            // to this institution.
            KPKOP_PPKInfo.DajWszystko(ds);
            dgDane.DataSource = ds.KPKOP_PPKInfo;
        }

        /// <summary>Dopisuje dane z kartoteki osobowej uczestnikom instytucji, którzy ich nie mają.</summary>
        public void Uzupelnij()
        {
            // A single Dane object for the institution serves every participant in the loop.
            var dane = new PlikiWymiany.Wspolne.Dane(idPPK);
            DSPPK ds = new DSPPK();
            // Participants of the institution are read into a local set, used only to collect
            // their numbers.
            KPKOP_PPK.DajWszystkoDlaIdPPK(idPPK, ds);
            // Distinct makes sure each person is handled once, even when they have several
            // KPKOP_PPK rows. The values DajPPKInfo returns are discarded here, and the grid is
            // reloaded afterwards by Odswiez.
            foreach (int nrEwid in ds.KPKOP_PPK.Select(r => r.NrEwid).Distinct())
                dane.DajPPKInfo(nrEwid);
        }
    }
}
