// Okna rocznych oświadczeń osoby (CtrlKPZUS_OKUB.KPKOP_OswiadczZus / KPKOP_OSW_View): wybór roku oświadczeń
// (FrmKPKOP_OSW_wczytajRok) i lista oświadczeń roku z opisem, listą wartości i wartością do poprawienia
// (FrmKPKOP_OSW_View; w okresie zamkniętym tylko podgląd). Brakowały w częściach; człony z wywołań kontrolera.
using System;
using System.Windows.Forms;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Modal dialog that asks for a year. The caller sets rokPoczatkowy, calls WczytajRok, and
    /// reads retRok after OK.
    /// </summary>
    public class FrmKPKOP_OSW_wczytajRok : Form
    {
        /// <summary>
        /// The range of 1900–2999 limits the years the dialog can return.
        /// </summary>
        private readonly NumericUpDown rokNumeric = new NumericUpDown { Name = "rokNumeric", Minimum = 1900, Maximum = 2999, Width = 80 };

        /// <summary>Rok podpowiadany w oknie.</summary>
        public int rokPoczatkowy = DateTime.Now.Year;
        /// <summary>Rok wybrany (po OK).</summary>
        public int retRok = 0;

        public FrmKPKOP_OSW_wczytajRok()
        {
            Name = "FrmKPKOP_OSW_wczytajRok";
            Text = "Oświadczenia - rok";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            Button ok = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK };
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel p = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            p.Controls.AddRange(new Control[] { new Label { Text = "Rok:", AutoSize = true }, rokNumeric, ok, anuluj });
            Controls.Add(p);
            // Enter triggers OK and Esc triggers Anuluj. The buttons' DialogResult values close
            // the modal form.
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        public DialogResult WczytajRok(IWin32Window oknoRodzica)
        {
            // NumericUpDown.Value throws outside Minimum..Maximum, so the suggested year is
            // clamped first; for example, 1850 becomes 1900.
            rokNumeric.Value = Math.Max(rokNumeric.Minimum, Math.Min(rokNumeric.Maximum, rokPoczatkowy));
            DialogResult wynik = ShowDialog(oknoRodzica);
            // The year is read only on OK. Cancel leaves retRok unchanged.
            if (wynik == DialogResult.OK) retRok = (int)rokNumeric.Value;
            return wynik;
        }
    }

    /// <summary>
    /// Modal grid of one year's declarations. DataSetOsw, and optionally okresOtwarty, must be set
    /// before PokazOkno.
    /// </summary>
    public class FrmKPKOP_OSW_View : Form
    {
        /// <summary>
        /// AutoGenerateColumns is off, so only the four columns added in the constructor appear.
        /// WartoscRob is the only one not marked read-only.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Name = "gridOswiadczenia", Dock = DockStyle.Fill, AutoGenerateColumns = false,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        /// <summary>
        /// Kept as a field so PokazOkno can disable it for a closed period.
        /// </summary>
        private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK };

        /// <summary>Oświadczenia roku (wiersze KPKOPOswiadczRok z opisem, listą wartości i wartością do edycji WartoscRob).</summary>
        public OswiadczeniaDataSet DataSetOsw = null;
        /// <summary>Okres firmy, w którym leży rok oświadczeń (brak - null).</summary>
        public XOkresy okresO = null;
        /// <summary>Czy okres modułu jest otwarty (zamknięty - tylko podgląd).</summary>
        public bool okresOtwarty = true;

        public FrmKPKOP_OSW_View()
        {
            Name = "FrmKPKOP_OSW_View";
            StartPosition = FormStartPosition.CenterParent;
            Width = 700;
            Height = 400;
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "NrOswiadczenia", DataPropertyName = "NrOswiadczenia", HeaderText = "Nr", ReadOnly = true, FillWeight = 10 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Opis", DataPropertyName = "Opis", HeaderText = "Oświadczenie", ReadOnly = true, FillWeight = 60 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "WartoscRob", DataPropertyName = "WartoscRob", HeaderText = "Wartość", FillWeight = 15 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "ListaWartosci", DataPropertyName = "ListaWartosci", HeaderText = "Dopuszczalne", ReadOnly = true, FillWeight = 15 });
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow, Anuluj, added first, sits at the right edge and OK sits to
            // its left.
            przyciski.Controls.AddRange(new Control[] { anuluj, buttonOK });
            Controls.Add(grid);
            Controls.Add(przyciski);
            CancelButton = anuluj;
        }

        public DialogResult PokazOkno(char kogoDotyczy, int rok, IWin32Window oknoRodzica)
        {
            Text = "Oświadczenia (" + kogoDotyczy + ") na rok " + rok + (okresOtwarty ? "" : " - okres zamknięty");
            grid.DataSource = DataSetOsw;
            // Throws if DataSetOsw was not set, since its table name is read here.
            grid.DataMember = DataSetOsw.KPKOPOswiadczRok.TableName;
            // In a closed period the whole grid becomes read-only and OK is disabled, so only
            // Anuluj can close the window.
            grid.ReadOnly = !okresOtwarty;
            buttonOK.Enabled = okresOtwarty;
            DialogResult wynik = ShowDialog(oknoRodzica);
            // Commits a value still being typed in a WartoscRob cell into DataSetOsw. The method
            // itself writes nothing outside the data set.
            if (wynik == DialogResult.OK) grid.EndEdit();
            return wynik;
        }
    }
}
