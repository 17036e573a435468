// Widok okresów norm kalendarza w wybranym roku (zakładka norm dobowych okna KPSlKalendarze): okresy z normami dobowymi
// dni tygodnia; Dopisz/Zmień otwierają okno okresu (CtrlKPKalendarze.OtworzOknoOkresyEdycja), które dopasowuje sąsiednie
// okresy (KorektaZestawuDanychDataSet); edycja norm w siatce zapisuje okresy i przelicza godziny dni rozkładu.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class KPKalenOkresyView : UserControl
    {
        /// <summary>
        /// Name of the list, shown in messages when no period is selected.
        /// </summary>
        private readonly string obiektwykazu_Nazwa = "OKRESY NORM KALENDARZA";
        /// <summary>
        /// Name of a single period, shown in messages when a save or delete fails.
        /// </summary>
        private readonly string obiektedycji_Nazwa = "OKRES NORMY KALENDARZA";
        public readonly CtrlKPKalendarze RefCtrlKPKalendarze = null;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonDopisz;
        private ToolStripButton toolStripButtonZmien;
        private ToolStripButton toolStripButtonUsun;
        private DataGridView gridOkresy;
        private BindingSource bindingSource;
        /// <summary>
        /// True while the norm columns of the grid can be edited; changed only through
        /// UstawTrybEdycjaNorm.
        /// </summary>
        private bool trybEDYCJANORM = false;
        private int rok = 0;
        private int nrkal = 0;

        public event EventHandler TrybEdycjaNormChanged;

        public bool TrybEDYCJANORM
        {
            get { return trybEDYCJANORM; }
        }

        public int Rok
        {
            get { return rok; }
            // Each setter refilters at once, so setting both Rok and NrKal filters twice.
            set { rok = value; WarunkiFiltrowania(); }
        }

        public int NrKal
        {
            get { return nrkal; }
            set { nrkal = value; WarunkiFiltrowania(); }
        }

        public KPKalenOkresyView(CtrlKPKalendarze ctrl)
        {
            RefCtrlKPKalendarze = ctrl;
            InitializeComponent();
            // The grid is bound to the controller's shared dataset table, so changes made through
            // the controller show here, and the rows are sorted by start date.
            bindingSource.DataSource = ctrl.RefKPKALENDDataSet;
            bindingSource.DataMember = ctrl.RefKPKALENDDataSet.KPKalenNorOkres.TableName;
            bindingSource.Sort = "OkresNOd";
            // Dopisz and Zmień share one handler; the flag chooses between adding and changing.
            toolStripButtonDopisz.Click += delegate { EdycjaOkresu(true); };
            toolStripButtonZmien.Click += delegate { EdycjaOkresu(false); };
            toolStripButtonUsun.Click += new EventHandler(toolStripButtonUsun_Click);
            WarunkiFiltrowania();
        }

        private void InitializeComponent()
        {
            this.bindingSource = new BindingSource();
            this.toolStrip = new ToolStrip { Name = "toolStrip" };
            this.toolStripButtonDopisz = new ToolStripButton("Dopisz") { Name = "toolStripButtonDopisz" };
            this.toolStripButtonZmien = new ToolStripButton("Zmień") { Name = "toolStripButtonZmien" };
            this.toolStripButtonUsun = new ToolStripButton("Usuń") { Name = "toolStripButtonUsun" };
            this.toolStrip.Items.AddRange(new ToolStripItem[] { toolStripButtonDopisz, toolStripButtonZmien, toolStripButtonUsun });
            this.gridOkresy = new DataGridView
            {
                Name = "gridOkresy", Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false, RowHeadersWidth = 20
            };
            Kolumna("OkresNormy", "okres", 45, null);
            Kolumna("OkresNOd", "od dnia", 75, "d");
            Kolumna("OkresNDo", "do dnia", 75, "d");
            Kolumna("_rodzajnormy", "norma", 70, null);
            int i = 1;
            foreach (DniTygodniaPL dzien in new DniTygodniaPLList())
                Kolumna("ND" + (i++).ToString(), dzien.Symbol, 40, "0.00").Tag = true;
            Kolumna("IlGodzPrzerw", "przerwy", 55, "0.00").Tag = true;
            this.gridOkresy.DataSource = this.bindingSource;
            this.Controls.Add(this.gridOkresy);
            this.Controls.Add(this.toolStrip);
            this.Name = "KPKalenOkresyView";
            this.Size = new Size(600, 300);
        }

        private DataGridViewTextBoxColumn Kolumna(string pole, string naglowek, int szerokosc, string format)
        {
            DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn { Name = pole, DataPropertyName = pole, HeaderText = naglowek, Width = szerokosc, ReadOnly = true };
            if (format != null)
                k.DefaultCellStyle.Format = format;
            gridOkresy.Columns.Add(k);
            return k;
        }

        /// <summary>Okresy kalendarza NrKal w roku Rok.</summary>
        private void WarunkiFiltrowania()
        {
            // Skips filtering until both the controller and the binding source exist.
            if (RefCtrlKPKalendarze == null || bindingSource == null)
                return;
            bindingSource.Filter = RefCtrlKPKalendarze.RefKPKALENDDataSet.GetFiltrNormyOkresZRoku(NrKal, Rok);
        }

        private void UstawTrybEdycjaNorm(bool tryb)
        {
            // Kolumny norm (oznaczone Tag) są edytowalne tylko w trybie edycji norm.
            gridOkresy.ReadOnly = !tryb;
            // Only columns marked by Tag (the seven daily norms and the breaks) become editable,
            // and only in edit mode; all other columns stay read-only.
            foreach (DataGridViewColumn k in gridOkresy.Columns)
                k.ReadOnly = !(tryb && k.Tag != null);
            // The toolbar is disabled during grid editing, so periods cannot be added, changed or
            // deleted while norm edits are pending.
            toolStrip.Enabled = !tryb;
            // The event fires only when the mode actually changes, not on every call.
            if (trybEDYCJANORM != tryb)
            {
                trybEDYCJANORM = tryb;
                if (TrybEdycjaNormChanged != null)
                    TrybEdycjaNormChanged(this, new EventArgs());
            }
        }

        /// <summary>Bieżący okres siatki; brak - komunikat (bez komunikatu przy wylaczkomunikaty) i null.</summary>
        private KPKalenNorOkres BiezacyOkres(bool wylaczkomunikaty)
        {
            // Current is null when the filtered list has no rows.
            DataRowView wiersz = bindingSource.Current as DataRowView;
            if (wiersz == null)
            {
                if (!wylaczkomunikaty)
                    OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(obiektwykazu_Nazwa));
                return null;
            }
            // Returns an object built from the row's values, not the row itself.
            return KPKalenNorOkres.DataRow2KPKalenNorOkres(wiersz.Row);
        }

        /// <summary>Dopisanie (po bieżącym okresie) albo zmiana bieżącego okresu w oknie okresu; zapis dopasowuje sąsiednie okresy
        /// i przelicza godziny dni rozkładu w okresie.</summary>
        private void EdycjaOkresu(bool dopisywanie)
        {
            // When adding, an empty list is no error, so its message is suppressed. With no
            // current period the number 0 is passed and the new period has no predecessor.
            KPKalenNorOkres biezacy = BiezacyOkres(dopisywanie);
            if (biezacy == null && !dopisywanie)
                return;
            KPKalenNorOkres okres = RefCtrlKPKalendarze.OtworzOknoOkresyEdycja(NrKal, Rok, biezacy == null ? 0 : biezacy.okresNormy, dopisywanie, this.FindForm());
            if (okres == null)
                return;
            // The day hours are recalculated only after the neighbouring periods were adjusted
            // successfully; in either case the filter is applied again.
            if (RefCtrlKPKalendarze.KorektaZestawuDanychDataSet(okres))
                RefCtrlKPKalendarze.PrzeliczGodzNom_KPKalenDaty(okres);
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
            WarunkiFiltrowania();
        }

        private void toolStripButtonUsun_Click(object sender, EventArgs e)
        {
            KPKalenNorOkres okres = BiezacyOkres(false);
            if (okres == null)
                return;
            // Nothing is deleted unless the user answers Yes.
            if (OknaDialogowe.TakNie("Czy usunąć okres normy od " + okres.okresNOd.ToShortDateString() + " do " + okres.okresNDo.ToShortDateString() + " ?") != DialogResult.Yes)
                return;
            // A failed delete only shows a message; the list is not refiltered.
            if (!RefCtrlKPKalendarze.UsunOkresNormy(okres))
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
        }

        /// <summary>Włącza edycję norm dobowych okresów w siatce.</summary>
        public void Polecenie_EdycjaNorm()
        {
            // Edit mode needs at least one period in the filtered list.
            if (bindingSource.Count < 1)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(obiektwykazu_Nazwa));
                return;
            }
            UstawTrybEdycjaNorm(true);
        }

        /// <summary>Zapisuje zmienione normy okresów i przelicza godziny dni rozkładu w tych okresach.</summary>
        public void Polecenie_ZapisNorm()
        {
            // Pending cell edits are committed first, so the rows read below carry the typed
            // values.
            gridOkresy.EndEdit();
            bindingSource.EndEdit();
            bool wynik = true;
            // Only modified rows that match the current filter are saved, each on its own. A saved
            // row is accepted so it no longer counts as modified. A failed row stays modified and
            // the view stays in edit mode, so another save retries only the rows that failed.
            foreach (DataRow wiersz in RefCtrlKPKalendarze.RefKPKALENDDataSet.KPKalenNorOkres.Select(bindingSource.Filter, "", DataViewRowState.ModifiedCurrent))
            {
                KPKalenNorOkres okres = KPKalenNorOkres.DataRow2KPKalenNorOkres(wiersz);
                if (RefCtrlKPKalendarze.ZapisanieDanychDoBazy(okres))
                {
                    wiersz.AcceptChanges();
                    RefCtrlKPKalendarze.PrzeliczGodzNom_KPKalenDaty(okres);
                }
                else
                    wynik = false;
            }
            if (!wynik)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(obiektedycji_Nazwa));
                return;
            }
            UstawTrybEdycjaNorm(false);
        }

        /// <summary>Kończy edycję norm bez zapisu: siatka wraca do zapisanych wartości.</summary>
        public void Polecenie_PrzegladanieNorm()
        {
            gridOkresy.CancelEdit();
            bindingSource.CancelEdit();
            // Rejects unsaved changes in the whole KPKalenNorOkres table, not only in the filtered
            // rows.
            RefCtrlKPKalendarze.RefKPKALENDDataSet.KPKalenNorOkres.RejectChanges();
            UstawTrybEdycjaNorm(false);
        }
    }
}
