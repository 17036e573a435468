/*
 * Shows the days of one calendar in one year in a FlexGrid that a BindingSource ties to the
 * KPKalenDaty table of the controller's data set. Rows are grouped into subtotal nodes by period
 * and month, and the yearly totals appear in the read-only text boxes below. Setting NrKal or Rok
 * rebuilds the row filter, and each grid data refresh re-hides the summed cells, recomputes the
 * totals and the period list, and adds the subtotal nodes. FilteringFlag is raised while a combo
 * or checkbox applies a filter, which stops the period list and totals from being rebuilt from the
 * narrowed rows. Editing a day and generating cycles or the schedule go to the CtrlKPKalendarze
 * controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    /// <summary>
    /// Widok rozkladu dni kalendarza w wybranym roku - sumy w okresach i miesiacach oraz razem w roku
    /// </summary>
    public class KPKalenRozkladView : UserControl
    {
        /// <summary>
        /// Styles for Saturday, Sunday and holiday rows. The constructor copies each from the
        /// grid's Normal style and changes only ForeColor.
        /// </summary>
        private CellStyle stylWierszaSobota;
        private CellStyle stylWierszaNiedziela;
        private CellStyle stylWierszaSwieta;
        private SplitContainer splitContainer;
        private GroupBox groupboxRozklad;
        private InfraBindingNavigator bindingNavigator;
        private ToolStripButton toolStripButtonZmien;
        private ToolStripSeparator toolStripSeparator1;
        private BindingSource bindingSource;
        private ToolStripButton toolStripButtonUsun;
        private ToolStripButton toolStripButtonDopisz;
        private Panel panelRazemWRoku;
        private Panel panelBottom;
        private CheckBox checkboxFiltr;
        private Panel panelFiltr;
        private ComboBox miesiacComboBox;
        private ComboBox okresComboBox;
        private InfraFlexGrid gridRozklad;
        private ComboBox comboBox2;
        private Label label1;
        private TextBox textBox1;
        private Panel panelRazem;
        private TextBox RazemGRN;
        private TextBox RazemDRN;
        private TextBox RazemWG;
        private TextBox RazemWD;
        private Label labelRazemWRoku;
        private Label labelGRN;
        private Label labelDRN;
        private Label labelWG;
        private Label labelWD;
        private Button buttonRefresh;

        /// <summary>
        /// Raised by UstawTrybEdycjaNorm only when trybEDYCJANORM actually changes value.
        /// </summary>
        public event EventHandler TrybEdycjaNormChanged;

        public bool TrybEDYCJANORM
        {
            get { return trybEDYCJANORM; }
        }

        /// <summary>
        /// Setting the year rebuilds and applies the filter at once. A year of 1900 or less,
        /// including the default 0, gives a filter with no date range.
        /// </summary>
        public int Rok
        {
            get { return rok; }
            set
            {
                rok = value;
                WarunkiFiltrowania();
            }
        }

        /// <summary>
        /// Setting the calendar number also reapplies the filter. The filter always contains the
        /// NrKal condition, so the default 0 selects rows whose calendar number is 0.
        /// </summary>
        public int NrKal
        {
            get { return nrkal; }
            set
            {
                nrkal = value;
                WarunkiFiltrowania();
            }
        }

        private readonly string obiektwykazu_Nazwa = "ROZKŁAD DNI KALENDARZA";
        private readonly string obiektedycji_Nazwa = "DZIEŃ KALENDARZA";
        private bool trybEDYCJANORM = false;
        private int rok = 0;
        private int nrkal = 0;
        /// <summary>
        /// Supplies the data set and opens the edit and generate windows. Only the constructor
        /// taking a controller sets it, and filtering, setup and commands all read it.
        /// </summary>
        public readonly CtrlKPKalendarze RefCtrlKPKalendarze = null;
        private readonly StrukturyDanychKP.MiesiacePLSlownik RefMiesiaceSlownik = null;
        private readonly StrukturyDanychKP.DniTygodniaPLSlownikSymboli RefDniTygodniaSlownik = null;
        private CellStyle NormalBlankCellStyle = null;
        private CellStyle HighlightBlankCellStyle = null;
        /// <summary>
        /// Maps period number to display name. Because it is sorted, the combo lists periods in
        /// ascending order, and any key below 1 is named "wszystkie okresy" and comes first.
        /// </summary>
        private SortedDictionary<decimal, string> okresyDictionary = null;
        /// <summary>
        /// okresyNr and okresyNazwy hold the dictionary's keys and values in the same order, so an
        /// okresComboBox index selects the period number at the same index of okresyNr.
        /// </summary>
        private ArrayList okresyNr = null;
        private ArrayList okresyNazwy = null;
        /// <summary>
        /// Columns WymiarDniCol through GodzRobNormaCol (7 to 10) are summed in subtotals and
        /// yearly totals. Columns 6, 8 and 10 hold hour values that are drawn as time text.
        /// </summary>
        private readonly int GodzNomCol = 6;
        private readonly int WymiarDniCol = 7;
        private readonly int WymiarGodzCol = 8;
        private readonly int DniRobNormaCol = 9;
        private readonly int GodzRobNormaCol = 10;
        /// <summary>
        /// The constructor sets these to 7 and 10. UstawStylAgregowanychKolumn styles StartSumCol
        /// through EndSumCol inclusive, which is four columns.
        /// </summary>
        private readonly int StartSumCol = 0;
        private readonly int EndSumCol = 0;
        /// <summary>
        /// Set while a filter is applied from the combos or the checkbox. ObliczElementowRocznych
        /// returns at once while it is true, so the period list and yearly totals keep their
        /// earlier values.
        /// </summary>
        private bool FilteringFlag = false;
        /// <summary>
        /// The last row given the highlighted blank style. The value -1 means none, and
        /// UstawStylAgregowanychKolumn ignores it.
        /// </summary>
        private int poprzedniWiersz = -1;
        /// <summary>
        /// Scratch values reused by every OwnerDrawCell call instead of locals.
        /// </summary>
        private decimal tmp_d = default(decimal);
        private object tmp_v = null;
        private IContainer components = null;

        public KPKalenRozkladView()
        {
            InitializeComponent();
        }

        public KPKalenRozkladView(CtrlKPKalendarze ctrl)
        {
            InitializeComponent();
            okresyDictionary = new SortedDictionary<decimal, string>();
            okresyNr = new ArrayList();
            okresyNazwy = new ArrayList();
            RefCtrlKPKalendarze = ctrl;
            RefMiesiaceSlownik = new StrukturyDanychKP.MiesiacePLSlownik();
            RefDniTygodniaSlownik = new StrukturyDanychKP.DniTygodniaPLSlownikSymboli();
            // These readonly fields can only be set in a constructor, and they must hold 7 and 10
            // before any styling method runs.
            StartSumCol = WymiarDniCol;
            EndSumCol = GodzRobNormaCol;
            // Controls and binding are set up before the handlers below are attached, so neither
            // setup step runs those handlers.
            InitControls();
            InitDataBinding();
            toolStripButtonDopisz.Visible = false;
            toolStripButtonUsun.Visible = false;
            toolStripSeparator1.Visible = false;
            toolStripButtonZmien.Click += new EventHandler(toolStripButtonZmien_Click);
            gridRozklad.AfterDataRefresh += new ListChangedEventHandler(gridRozklad_AfterDataRefresh);
            // OwnerDrawCell fires only in owner-draw mode, and that mode is what lets the hour
            // columns show as time text.
            gridRozklad.DrawMode = DrawModeEnum.OwnerDraw;
            gridRozklad.OwnerDrawCell += new OwnerDrawCellEventHandler(gridRozklad_OwnerDrawCell);
            gridRozklad.RowColChange += new EventHandler(gridRozklad_RowColChange);
            miesiacComboBox.SelectedIndexChanged += new EventHandler(miesiacComboBox_SelectedIndexChanged);
            okresComboBox.SelectedIndexChanged += new EventHandler(okresComboBox_SelectedIndexChanged);
            checkboxFiltr.CheckedChanged += new EventHandler(checkboxFiltr_CheckedChanged);
            bindingSource.ListChanged += new ListChangedEventHandler(BindingSource_ListChanged);
            // Styles.Add with a base style copies Normal, so only ForeColor differs between these
            // three styles. Holidays use the same red as Sundays.
            stylWierszaSobota = gridRozklad.Styles.Add("sobota", gridRozklad.Styles.Normal);
            stylWierszaSobota.ForeColor = Color.Blue;
            stylWierszaNiedziela = gridRozklad.Styles.Add("niedziela", gridRozklad.Styles.Normal);
            stylWierszaNiedziela.ForeColor = Color.Red;
            stylWierszaSwieta = gridRozklad.Styles.Add("swieta", gridRozklad.Styles.Normal);
            stylWierszaSwieta.ForeColor = Color.Red;
        }

        /// <summary>
        /// Kolorowanie wierszy sobot, niedziel i swiat
        /// </summary>
        private void UstalStylWierszy()
        {
            // Starts below the fixed header rows. Subtotal node rows have no DataRowView and are
            // skipped by the null check.
            for (int nrWiersza = gridRozklad.Rows.Fixed; nrWiersza < gridRozklad.Rows.Count; nrWiersza++)
            {
                Row wiersz = gridRozklad.Rows[nrWiersza];
                DataRowView widokWiersza = wiersz.DataSource as DataRowView;
                if (widokWiersza != null)
                {
                    KPKALENDDataSet.KPKalenDatyRow dzien = (KPKALENDDataSet.KPKalenDatyRow)widokWiersza.Row;
                    // The order of tests matters: a holiday on a Saturday or Sunday keeps the
                    // weekday colour, because the holiday test on RodzajDnia's first letter runs
                    // only for other days.
                    if (dzien.DataDD.DayOfWeek == DayOfWeek.Saturday)
                    {
                        wiersz.Style = stylWierszaSobota;
                    }
                    else if (dzien.DataDD.DayOfWeek == DayOfWeek.Sunday)
                    {
                        wiersz.Style = stylWierszaNiedziela;
                    }
                    else if (dzien.RodzajDnia.StartsWith("S") || dzien.RodzajDnia.StartsWith("s"))
                    {
                        wiersz.Style = stylWierszaSwieta;
                    }
                    else
                    {
                        wiersz.Style = gridRozklad.Styles.Normal;
                    }
                }
            }
        }

        private void BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only a Reset, which a Filter, Sort or ResetBindings change raises, recolours the
            // rows. Single-item changes keep their current styles.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                UstalStylWierszy();
            }
        }

        private void checkboxFiltr_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box only shows the panel; the current period and month choices stay in
            // force. Unchecking hides the panel and resets both combos to index 0.
            if (checkboxFiltr.Checked)
            {
                panelFiltr.Visible = true;
            }
            else
            {
                this.SuspendLayout();
                panelFiltr.Visible = false;
                // Keeps the refresh caused by the new filter from rebuilding the period list and
                // totals.
                FilteringFlag = true;
                // The handlers are detached so that setting the two indexes does not filter twice;
                // WarunkiFiltrowania then runs once. The period condition is dropped only if
                // okresyNr[0] is 0 or less.
                miesiacComboBox.SelectedIndexChanged -= new EventHandler(miesiacComboBox_SelectedIndexChanged);
                okresComboBox.SelectedIndexChanged -= new EventHandler(okresComboBox_SelectedIndexChanged);
                okresComboBox.SelectedIndex = 0;
                miesiacComboBox.SelectedIndex = 0;
                miesiacComboBox.SelectedIndexChanged += new EventHandler(miesiacComboBox_SelectedIndexChanged);
                okresComboBox.SelectedIndexChanged += new EventHandler(okresComboBox_SelectedIndexChanged);
                WarunkiFiltrowania();
                FilteringFlag = false;
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Returns the previous row's summed cells to the normal blank style and gives the new
        /// current row the highlighted one, so hidden cells match each row's background.
        /// </summary>
        private void gridRozklad_RowColChange(object sender, EventArgs e)
        {
            UstawStylAgregowanychKolumn(poprzedniWiersz, poprzedniWiersz, NormalBlankCellStyle);
            poprzedniWiersz = gridRozklad.Row;
            UstawStylAgregowanychKolumn(gridRozklad.Row, gridRozklad.Row, HighlightBlankCellStyle);
        }

        private void gridRozklad_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Only the hour columns 6, 8 and 10 are drawn as time; all other cells keep default
            // drawing. Fixed rows and cells hidden by a blank style are left alone.
            if (e.Col == GodzNomCol || e.Col == GodzRobNormaCol || e.Col == WymiarGodzCol)
            {
                if (e.Row < gridRozklad.Rows.Fixed || e.Style.Display == DisplayEnum.None)
                    return;
            }
            else
            {
                return;
            }
            tmp_v = gridRozklad[e.Row, e.Col];
            if (tmp_v == null)
                return;
            tmp_d = default(decimal);
            // A value that does not parse leaves tmp_d at 0, so the cell is drawn as zero time.
            decimal.TryParse(tmp_v.ToString(), out tmp_d);
            // Columns 8 and 10 go through DecimalValueInTimeString and column 6 through
            // DecimalTimeInTimeString. RazemWG and RazemGRN use the former for the same two
            // columns.
            if (GodzNomCol < e.Col)
                e.Text = Pomocnicze.PrzeksztalceniaXKPTime.DecimalValueInTimeString(tmp_d);
            else
                e.Text = Pomocnicze.PrzeksztalceniaXKPTime.DecimalTimeInTimeString(tmp_d);
        }

        /// <summary>
        /// Ustawia styl kolumn sumowanych w wierszach danych (poza wierszami sum)
        /// </summary>
        private void UstawStylAgregowanychKolumn(int startrow, int endrow, CellStyle style)
        {
            // Negative bounds do nothing, for example poprzedniWiersz at -1 on the first row
            // change.
            if (startrow < 0 || endrow < 0)
                return;
            // Detached so that style changes made here do not come back through
            // gridRozklad_GridChanged, which calls this method.
            gridRozklad.GridChanged -= new GridChangedEventHandler(gridRozklad_GridChanged);
            int kolumnaOd = StartSumCol;
            int kolumnaDo = EndSumCol + 1;
            for (int nrWiersza = startrow; nrWiersza <= endrow; nrWiersza++)
            {
                // Rows past the end and subtotal node rows are skipped. Node rows therefore keep
                // their sums visible, while the same columns in data rows are hidden by Display
                // None.
                if (gridRozklad.Rows.Count <= nrWiersza || gridRozklad.Rows[nrWiersza].IsNode)
                    continue;
                for (int nrKolumny = kolumnaOd; nrKolumny < kolumnaDo; nrKolumny++)
                    gridRozklad.SetCellStyle(nrWiersza, nrKolumny, style);
            }
            // This line also first subscribes the handler, since no other code attaches it.
            // Removing and re-adding it keeps exactly one subscription.
            gridRozklad.GridChanged += new GridChangedEventHandler(gridRozklad_GridChanged);
        }

        private void gridRozklad_GridChanged(object sender, GridChangedEventArgs e)
        {
            // r1 and r2 bound the changed rows. If the range starts at the current row, the whole
            // range gets the highlight; for example, a change in rows 5 to 7 with current row 5
            // highlights all three.
            if (e.r1 < 0)
                return;
            try
            {
                if (e.r1 == gridRozklad.Row)
                    UstawStylAgregowanychKolumn(e.r1, e.r2, HighlightBlankCellStyle);
                else
                    UstawStylAgregowanychKolumn(e.r1, e.r2, NormalBlankCellStyle);
            }
            catch
            {
            }
        }

        private void toolStripButtonZmien_Click(object sender, EventArgs e)
        {
            // Passing false lets the conversion show its message when there is no current row or
            // the row cannot be converted.
            KPKalenDaty dzien = PrzeksztalcenieDoKPKalenDaty(false);
            if (dzien == null)
                return;
            RefCtrlKPKalendarze.OtworzOknoRodzajDniaEdycja(dzien, this.FindForm());
        }

        private void gridRozklad_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Cleared first so that periods no longer in the data disappear. If FilteringFlag
                // is set, it stays empty while okresyNr and the combo keep their old entries.
                okresyDictionary.Clear();
                gridRozklad.Redraw = false;
                // Hides the summed columns in the rows that exist before Subtotal inserts its node
                // rows. The node rows added below are not touched here.
                UstawStylAgregowanychKolumn(1, gridRozklad.Rows.Count - 1, NormalBlankCellStyle);
                gridRozklad.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols | TreeStyleFlags.ButtonBar;
                gridRozklad.Tree.Column = 0;
                gridRozklad.AllowMerging = AllowMergingEnum.Nodes;
                ObliczElementowRocznych();
                // Level 0 groups on column 1 with the caption "okres {0}", and level 1 groups on
                // columns 1 to 2. Each summed column needs its own call, four per level, and the
                // binding sort keeps every group contiguous.
                gridRozklad.Subtotal(AggregateEnum.Sum, 0, 1, 1, WymiarDniCol, "okres {0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 0, 1, 1, WymiarGodzCol, "okres {0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 0, 1, 1, DniRobNormaCol, "okres {0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 0, 1, 1, GodzRobNormaCol, "okres {0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 1, 1, 2, WymiarDniCol, "{0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 1, 1, 2, WymiarGodzCol, "{0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 1, 1, 2, DniRobNormaCol, "{0}");
                gridRozklad.Subtotal(AggregateEnum.Sum, 1, 1, 2, GodzRobNormaCol, "{0}");
                gridRozklad.Redraw = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Zbiera okresy rozliczeniowe do filtra i liczy sumy roczne wymiarow i norm
        /// </summary>
        private void ObliczElementowRocznych()
        {
            // Skipped while filtering, so the period combo keeps offering the periods found before
            // the filter narrowed the rows.
            if (FilteringFlag)
                return;
            okresComboBox.SuspendLayout();
            object wartosc = null;
            decimal liczba = default(decimal);
            decimal sumaWD = default(decimal);
            decimal sumaWG = default(decimal);
            decimal sumaDRN = default(decimal);
            decimal sumaGRN = default(decimal);
            foreach (Row wiersz in gridRozklad.Rows)
            {
                // Node rows are skipped so that subtotals are not counted twice. Fixed rows are
                // not skipped: any non-null text in them that does not parse counts as 0.
                if (wiersz.IsNode)
                    continue;
                wartosc = wiersz[1];
                if (wartosc != null)
                {
                    // A failed TryParse sets liczba to 0, so no value carries over from the
                    // previous column. For example, a period value of 2 adds key 2 named "okres
                    // 2", and 0 or unparsable text adds key 0.
                    decimal.TryParse(wartosc.ToString(), out liczba);
                    if (!okresyDictionary.ContainsKey(liczba))
                        okresyDictionary.Add(liczba, liczba < decimal.One ? "wszystkie okresy" : "okres " + liczba.ToString("0"));
                }
                wartosc = wiersz[WymiarDniCol];
                if (wartosc != null)
                {
                    decimal.TryParse(wartosc.ToString(), out liczba);
                    sumaWD += liczba;
                }
                wartosc = wiersz[WymiarGodzCol];
                if (wartosc != null)
                {
                    decimal.TryParse(wartosc.ToString(), out liczba);
                    sumaWG += liczba;
                }
                wartosc = wiersz[DniRobNormaCol];
                if (wartosc != null)
                {
                    decimal.TryParse(wartosc.ToString(), out liczba);
                    sumaDRN += liczba;
                }
                wartosc = wiersz[GodzRobNormaCol];
                if (wartosc != null)
                {
                    decimal.TryParse(wartosc.ToString(), out liczba);
                    sumaGRN += liczba;
                }
            }
            // WD and DRN are shown as numbers with two decimals, and WG and GRN as time text.
            RazemWD.Text = sumaWD.ToString("0.00");
            RazemWG.Text = Pomocnicze.PrzeksztalceniaXKPTime.DecimalValueInTimeString(sumaWG);
            RazemDRN.Text = sumaDRN.ToString("0.00");
            RazemGRN.Text = Pomocnicze.PrzeksztalceniaXKPTime.DecimalValueInTimeString(sumaGRN);
            // DataSource is cleared before the lists are refilled, then a new ObjectBindingList
            // wraps the names. Any SelectedIndexChanged raised here filters with FilteringFlag
            // set.
            okresComboBox.DataSource = null;
            okresyNazwy.Clear();
            okresyNr.Clear();
            okresyNazwy.AddRange(okresyDictionary.Values);
            okresyNr.AddRange(okresyDictionary.Keys);
            okresComboBox.DataSource = new ObjectBindingList<string>(okresyNazwy.Cast<string>());
            okresComboBox.ResumeLayout();
        }

        /// <summary>
        /// Buduje filtr rozkladu dla kalendarza, roku oraz wybranego okresu i miesiaca
        /// </summary>
        private void WarunkiFiltrowania()
        {
            // A value of 0 for either means that no period or month condition is added.
            int okres = 0;
            int miesiac = 0;
            // The index is checked against okresyNr because the combo and the list can be out of
            // step, for example when the list is empty.
            if (-1 < okresComboBox.SelectedIndex && okresComboBox.SelectedIndex < okresyNr.Count)
            {
                if (okresyNr[okresComboBox.SelectedIndex] != null)
                    int.TryParse(okresyNr[okresComboBox.SelectedIndex].ToString(), out okres);
            }
            if (miesiacComboBox.SelectedValue != null)
                int.TryParse(miesiacComboBox.SelectedValue.ToString(), out miesiac);
            KPKALENDDataSet.KPKalenDatyDataTable tabela = RefCtrlKPKalendarze.RefKPKALENDDataSet.KPKalenDaty;
            // The range is strictly after the previous year's last day and strictly before the
            // next year's first day, which covers all of Rok. Period 2 and month 5 would add "=2"
            // and "=5" conditions on the OkresR and _miesiac columns.
            string filtr = tabela.NrKalColumn.ColumnName + "=" + NrKal.ToString();
            if (Rok > 1900)
                filtr = filtr + " and " + tabela.DataDDColumn.ColumnName + ">#" + Pomocnicze.XKPCustomFormat.ShortDate4Expression(new DateTime(Rok - 1, 12, 31))
                    + "# and " + tabela.DataDDColumn.ColumnName + "<#" + Pomocnicze.XKPCustomFormat.ShortDate4Expression(new DateTime(Rok + 1, 1, 1)) + "#";
            if (okres > 0)
                filtr = filtr + " and " + tabela.OkresRColumn.ColumnName + "=" + okres.ToString("0");
            if (miesiac > 0)
                filtr = filtr + " and " + tabela._miesiacColumn.ColumnName + "=" + miesiac.ToString("0");
            // The grid's OriginalFilter and the binding source receive the same string.
            gridRozklad.OriginalFilter = filtr;
            bindingSource.Filter = filtr;
        }

        private void InitControls()
        {
            buttonRefresh.Visible = false;
            checkboxFiltr.Checked = false;
            panelFiltr.Visible = false;
            splitContainer.IsSplitterFixed = true;
            KPKALENDDataSet.KPKalenDatyDataTable tabela = RefCtrlKPKalendarze.RefKPKALENDDataSet.KPKalenDaty;
            gridRozklad.AllowDragging = AllowDraggingEnum.None;
            gridRozklad.AllowFreezing = AllowFreezingEnum.None;
            gridRozklad.AllowMerging = AllowMergingEnum.None;
            gridRozklad.AllowResizing = AllowResizingEnum.None;
            gridRozklad.AllowSorting = AllowSortingEnum.None;
            gridRozklad.Cols[0].Width = 100;
            // The period and month columns stay bound for filtering and sorting but are not shown.
            gridRozklad.Cols[tabela.OkresRColumn.ColumnName].Visible = false;
            gridRozklad.Cols[tabela._miesiacColumn.ColumnName].Visible = false;
            // DataMaps show month and weekday values as their dictionary texts.
            gridRozklad.Cols["_miesiac"].DataMap = RefMiesiaceSlownik;
            gridRozklad.Cols["_dzientyg"].DataMap = RefDniTygodniaSlownik;
            // Keeps the first four columns in view while scrolling sideways.
            gridRozklad.Cols.Frozen = 4;
            NormalBlankCellStyle = gridRozklad.Styles.Add("NormalBlankCellStyle");
            NormalBlankCellStyle.MergeWith(gridRozklad.Styles.Normal);
            // Display None hides cell content, and ForeColor set to BackColor keeps any drawn text
            // invisible too. OwnerDrawCell also skips cells whose style has Display None.
            NormalBlankCellStyle.Display = DisplayEnum.None;
            NormalBlankCellStyle.ForeColor = NormalBlankCellStyle.BackColor;
            HighlightBlankCellStyle = gridRozklad.Styles.Add("HighlightBlankCellStyle");
            HighlightBlankCellStyle.MergeWith(gridRozklad.Styles.Highlight);
            HighlightBlankCellStyle.Display = DisplayEnum.None;
            HighlightBlankCellStyle.ForeColor = HighlightBlankCellStyle.BackColor;
            StrukturyDanychKP.MiesiacePLList miesiace = new StrukturyDanychKP.MiesiacePLList();
            // WszystkieMiesiace at index 0 is the entry that unchecking the filter resets to. The
            // month condition is dropped only when its SymbolIndex is 0 or less or does not parse.
            miesiace.Insert(0, StrukturyDanychKP.MiesiacePL.WszystkieMiesiace);
            miesiacComboBox.DataSource = new ObjectBindingList<StrukturyDanychKP.MiesiacePL>(miesiace.Cast<StrukturyDanychKP.MiesiacePL>());
            // WarunkiFiltrowania and Polecenie_GenerujRozklad parse SelectedValue, taken from
            // SymbolIndex, as the month number.
            miesiacComboBox.ValueMember = "SymbolIndex";
            miesiacComboBox.DisplayMember = "Opis";
        }

        private void okresComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 appears while the combo's list is replaced; it is ignored.
            if (okresComboBox.SelectedIndex < 0)
                return;
            FilteringFlag = true;
            WarunkiFiltrowania();
            FilteringFlag = false;
        }

        private void miesiacComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (miesiacComboBox.SelectedIndex < 0)
                return;
            FilteringFlag = true;
            WarunkiFiltrowania();
            FilteringFlag = false;
        }

        private void InitDataBinding()
        {
            // DataMember is cleared before DataSource is switched so that the old member name is
            // not resolved against the new source. It is then set to the table name.
            bindingSource.DataMember = "";
            bindingSource.DataSource = RefCtrlKPKalendarze.RefKPKALENDDataSet;
            bindingSource.DataMember = RefCtrlKPKalendarze.RefKPKALENDDataSet.KPKalenDaty.TableName;
            // Orders rows by period, then month, then date, which Subtotal needs so that its
            // groups are contiguous.
            bindingSource.Sort = "OkresR, _miesiac, DataDD";
        }

        private void UstawTrybEdycjaNorm(bool tryb)
        {
            if (trybEDYCJANORM != tryb)
            {
                trybEDYCJANORM = tryb;
                if (TrybEdycjaNormChanged != null)
                    TrybEdycjaNormChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Przeksztalca biezacy wiersz rozkladu w obiekt dnia kalendarza
        /// </summary>
        private KPKalenDaty PrzeksztalcenieDoKPKalenDaty(bool wylaczkomunikaty)
        {
            DataRow wiersz = null;
            try
            {
                // A missing or non-DataRowView current item throws inside the try, leaving wiersz
                // null.
                wiersz = ((DataRowView)bindingSource.Current).Row;
            }
            catch
            {
            }
            if (wiersz == null)
            {
                if (!wylaczkomunikaty)
                    OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(obiektwykazu_Nazwa));
                return null;
            }
            KPKalenDaty dzien = KPKalenDaty.DataRow2KPKalenDaty(wiersz);
            // With messages off, a null conversion result falls through and is still returned as
            // null.
            if (!wylaczkomunikaty && dzien == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008(obiektedycji_Nazwa));
                return null;
            }
            return dzien;
        }

        public void Polecenie_GenerujCykle()
        {
            // Passes the current NrKal and Rok to the controller.
            RefCtrlKPKalendarze.OtworzOknoCykleGeneruj(NrKal, Rok, this.FindForm());
        }

        public void Polecenie_GenerujRozklad(KPKalenNorRok kpkalennorrok)
        {
            // Without a yearly characteristic, only a message is shown and nothing is generated.
            if (kpkalennorrok == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP030("GENEROWANIE ROZKŁADU DNI KALENDARZA - niezdefinowana charakterystyka kalendarza w wybranym roku"));
                return;
            }
            int miesiac = 0;
            // The month counts only while the filter checkbox is checked. The "0" prefix makes an
            // empty value parse to 0, while "5" becomes "05" and parses to 5.
            if (checkboxFiltr.Checked && miesiacComboBox.SelectedValue != null)
                miesiac = int.Parse("0" + miesiacComboBox.SelectedValue.ToString());
            DateTime dataOd = new DateTime(Rok, 1, 1);
            DateTime dataDo = new DateTime(Rok, 12, 31);
            // By default the whole year is used. A chosen month runs from its first day to the day
            // before the next month starts; for example, month 2 gives 29 days in a leap year.
            if (miesiac > 0)
            {
                dataOd = new DateTime(Rok, miesiac, 1);
                dataDo = dataOd.AddMonths(1).AddDays(-1d);
            }
            // Cycle calendars first get a question about recomputing norms only (false, true). The
            // second question is asked in every case, so answering yes to both calls generation
            // twice.
            if (kpkalennorrok.wolnyDT == 0 && kpkalennorrok.cyklDniRob > 0 && kpkalennorrok.cyklDniWolne > 0)
            {
                if (OknaDialogowe.TakNie("Kalendarz przewiduje cykle. Generowanie nie zmieni rozkładu dni roboczych w cyklach, ale przeliczy normy dobowe. Kontynuujesz ?") == DialogResult.Yes)
                {
                    RefCtrlKPKalendarze.KPKalenRozkladGeneruj(Rok, NrKal, dataOd, dataDo, false, true);
                }
            }
            if (OknaDialogowe.TakNie("Czy ignorować wprowadzone zmiany i ponowić generowanie rozkładu dni w okresie od " + dataOd.ToShortDateString() + " do " + dataDo.ToShortDateString() + " ?") == DialogResult.Yes)
            {
                RefCtrlKPKalendarze.KPKalenRozkladGeneruj(Rok, NrKal, dataOd, dataDo, true, true);
            }
        }

        public void Polecenie_PrzeliczRozklad()
        {
            // Raises a Reset list change, which recolours rows through BindingSource_ListChanged,
            // and then reports the recalculation.
            bindingSource.ResetBindings(false);
            OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP035("PRZELICZENIE SUM ROZKŁADU DNI KALENDARZA"));
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the BindingSource created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid, filter panel and toolbar in the upper split panel, and the totals and
        /// filter checkbox in the lower one. The grid's columns and styles are read from resource
        /// strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPKalenRozkladView));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.groupboxRozklad = new System.Windows.Forms.GroupBox();
            this.gridRozklad = new Infra.Formy.InfraFlexGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelFiltr = new System.Windows.Forms.Panel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.miesiacComboBox = new System.Windows.Forms.ComboBox();
            this.okresComboBox = new System.Windows.Forms.ComboBox();
            this.bindingNavigator = new Infra.Formy.InfraBindingNavigator();
            this.toolStripButtonDopisz = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZmien = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUsun = new System.Windows.Forms.ToolStripButton();
            this.panelRazemWRoku = new System.Windows.Forms.Panel();
            this.panelRazem = new System.Windows.Forms.Panel();
            this.RazemGRN = new System.Windows.Forms.TextBox();
            this.RazemDRN = new System.Windows.Forms.TextBox();
            this.RazemWG = new System.Windows.Forms.TextBox();
            this.RazemWD = new System.Windows.Forms.TextBox();
            this.labelRazemWRoku = new System.Windows.Forms.Label();
            this.labelGRN = new System.Windows.Forms.Label();
            this.labelDRN = new System.Windows.Forms.Label();
            this.labelWG = new System.Windows.Forms.Label();
            this.labelWD = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.checkboxFiltr = new System.Windows.Forms.CheckBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupboxRozklad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRozklad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelFiltr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.bindingNavigator.SuspendLayout();
            this.panelRazemWRoku.SuspendLayout();
            this.panelRazem.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(10, 10);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.groupboxRozklad);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelRazemWRoku);
            this.splitContainer.Panel2.Controls.Add(this.panelBottom);
            this.splitContainer.Size = new System.Drawing.Size(451, 517);
            this.splitContainer.SplitterDistance = 411;
            this.splitContainer.SplitterWidth = 10;
            this.splitContainer.TabIndex = 0;
            // 
            // groupboxRozklad
            // 
            this.groupboxRozklad.Controls.Add(this.gridRozklad);
            this.groupboxRozklad.Controls.Add(this.panelFiltr);
            this.groupboxRozklad.Controls.Add(this.bindingNavigator);
            this.groupboxRozklad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxRozklad.Location = new System.Drawing.Point(0, 0);
            this.groupboxRozklad.Name = "groupboxRozklad";
            this.groupboxRozklad.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupboxRozklad.Size = new System.Drawing.Size(451, 411);
            this.groupboxRozklad.TabIndex = 0;
            this.groupboxRozklad.TabStop = false;
            this.groupboxRozklad.Text = "Rozkład dni kalendarza";
            // 
            // gridRozklad
            // 
            this.gridRozklad.AutoSearchDelay = 5D;
            this.gridRozklad.ColumnInfo = resources.GetString("gridRozklad.ColumnInfo");
            this.gridRozklad.DataSource = this.bindingSource;
            this.gridRozklad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRozklad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridRozklad.Location = new System.Drawing.Point(3, 76);
            this.gridRozklad.Name = "gridRozklad";
            this.gridRozklad.OriginalFilter = "";
            this.gridRozklad.Rows.Count = 2;
            this.gridRozklad.Rows.DefaultSize = 17;
            this.gridRozklad.Rows.Fixed = 2;
            this.gridRozklad.Size = new System.Drawing.Size(445, 332);
            this.gridRozklad.StyleInfo = resources.GetString("gridRozklad.StyleInfo");
            this.gridRozklad.TabIndex = 5;
            // 
            // bindingSource
            // 
            this.bindingSource.Filter = "";
            // 
            // panelFiltr
            // 
            this.panelFiltr.BackColor = System.Drawing.SystemColors.Info;
            this.panelFiltr.Controls.Add(this.buttonRefresh);
            this.panelFiltr.Controls.Add(this.miesiacComboBox);
            this.panelFiltr.Controls.Add(this.okresComboBox);
            this.panelFiltr.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltr.Location = new System.Drawing.Point(3, 46);
            this.panelFiltr.Name = "panelFiltr";
            this.panelFiltr.Size = new System.Drawing.Size(445, 30);
            this.panelFiltr.TabIndex = 4;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = global::Infra.XInfra.Properties.Resources.refresh;
            this.buttonRefresh.Location = new System.Drawing.Point(262, 5);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(23, 23);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            // 
            // miesiacComboBox
            // 
            this.miesiacComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.miesiacComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miesiacComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.miesiacComboBox.FormattingEnabled = true;
            this.miesiacComboBox.Location = new System.Drawing.Point(135, 6);
            this.miesiacComboBox.Name = "miesiacComboBox";
            this.miesiacComboBox.Size = new System.Drawing.Size(121, 21);
            this.miesiacComboBox.TabIndex = 1;
            // 
            // okresComboBox
            // 
            this.okresComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okresComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.okresComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okresComboBox.FormattingEnabled = true;
            this.okresComboBox.Location = new System.Drawing.Point(8, 6);
            this.okresComboBox.Name = "okresComboBox";
            this.okresComboBox.Size = new System.Drawing.Size(121, 21);
            this.okresComboBox.TabIndex = 0;
            // 
            // bindingNavigator
            // 
            this.bindingNavigator.AddNewItem = null;
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.bindingNavigator.CountItem = null;
            this.bindingNavigator.DeleteItem = null;
            this.bindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDopisz,
            this.toolStripButtonZmien,
            this.toolStripSeparator1,
            this.toolStripButtonUsun});
            this.bindingNavigator.Location = new System.Drawing.Point(3, 21);
            this.bindingNavigator.MoveFirstItem = null;
            this.bindingNavigator.MoveLastItem = null;
            this.bindingNavigator.MoveNextItem = null;
            this.bindingNavigator.MovePreviousItem = null;
            this.bindingNavigator.Name = "bindingNavigator";
            this.bindingNavigator.PositionItem = null;
            this.bindingNavigator.Size = new System.Drawing.Size(445, 25);
            this.bindingNavigator.TabIndex = 2;
            this.bindingNavigator.Text = "infraBindingNavigator";
            // 
            // toolStripButtonDopisz
            // 
            this.toolStripButtonDopisz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDopisz.Image = global::Infra.XInfra.Properties.Resources.Add;
            this.toolStripButtonDopisz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDopisz.Name = "toolStripButtonDopisz";
            this.toolStripButtonDopisz.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDopisz.Text = "Dopisz";
            // 
            // toolStripButtonZmien
            // 
            this.toolStripButtonZmien.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZmien.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZmien.Image")));
            this.toolStripButtonZmien.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZmien.Name = "toolStripButtonZmien";
            this.toolStripButtonZmien.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonZmien.Text = "Zmień";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUsun
            // 
            this.toolStripButtonUsun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUsun.Image = global::Infra.XInfra.Properties.Resources.Delete;
            this.toolStripButtonUsun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUsun.Name = "toolStripButtonUsun";
            this.toolStripButtonUsun.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUsun.Text = "Usuń";
            // 
            // panelRazemWRoku
            // 
            this.panelRazemWRoku.Controls.Add(this.panelRazem);
            this.panelRazemWRoku.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRazemWRoku.Location = new System.Drawing.Point(0, 0);
            this.panelRazemWRoku.Name = "panelRazemWRoku";
            this.panelRazemWRoku.Size = new System.Drawing.Size(451, 58);
            this.panelRazemWRoku.TabIndex = 3;
            // 
            // panelRazem
            // 
            this.panelRazem.Controls.Add(this.RazemGRN);
            this.panelRazem.Controls.Add(this.RazemDRN);
            this.panelRazem.Controls.Add(this.RazemWG);
            this.panelRazem.Controls.Add(this.RazemWD);
            this.panelRazem.Controls.Add(this.labelRazemWRoku);
            this.panelRazem.Controls.Add(this.labelGRN);
            this.panelRazem.Controls.Add(this.labelDRN);
            this.panelRazem.Controls.Add(this.labelWG);
            this.panelRazem.Controls.Add(this.labelWD);
            this.panelRazem.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRazem.Location = new System.Drawing.Point(106, 0);
            this.panelRazem.Name = "panelRazem";
            this.panelRazem.Size = new System.Drawing.Size(345, 58);
            this.panelRazem.TabIndex = 0;
            // 
            // RazemGRN
            // 
            this.RazemGRN.Location = new System.Drawing.Point(281, 20);
            this.RazemGRN.Name = "RazemGRN";
            this.RazemGRN.ReadOnly = true;
            this.RazemGRN.Size = new System.Drawing.Size(60, 20);
            this.RazemGRN.TabIndex = 16;
            this.RazemGRN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RazemDRN
            // 
            this.RazemDRN.Location = new System.Drawing.Point(216, 20);
            this.RazemDRN.Name = "RazemDRN";
            this.RazemDRN.ReadOnly = true;
            this.RazemDRN.Size = new System.Drawing.Size(60, 20);
            this.RazemDRN.TabIndex = 14;
            this.RazemDRN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RazemWG
            // 
            this.RazemWG.Location = new System.Drawing.Point(152, 20);
            this.RazemWG.Name = "RazemWG";
            this.RazemWG.ReadOnly = true;
            this.RazemWG.Size = new System.Drawing.Size(60, 20);
            this.RazemWG.TabIndex = 12;
            this.RazemWG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RazemWD
            // 
            this.RazemWD.Location = new System.Drawing.Point(87, 20);
            this.RazemWD.Name = "RazemWD";
            this.RazemWD.ReadOnly = true;
            this.RazemWD.Size = new System.Drawing.Size(60, 20);
            this.RazemWD.TabIndex = 10;
            this.RazemWD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelRazemWRoku
            // 
            this.labelRazemWRoku.AutoSize = true;
            this.labelRazemWRoku.Location = new System.Drawing.Point(6, 24);
            this.labelRazemWRoku.Name = "labelRazemWRoku";
            this.labelRazemWRoku.Size = new System.Drawing.Size(75, 13);
            this.labelRazemWRoku.TabIndex = 9;
            this.labelRazemWRoku.Text = "Razem w roku";
            // 
            // labelGRN
            // 
            this.labelGRN.AutoSize = true;
            this.labelGRN.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelGRN.Location = new System.Drawing.Point(294, 6);
            this.labelGRN.Name = "labelGRN";
            this.labelGRN.Size = new System.Drawing.Size(31, 13);
            this.labelGRN.TabIndex = 17;
            this.labelGRN.Text = "GR/n";
            // 
            // labelDRN
            // 
            this.labelDRN.AutoSize = true;
            this.labelDRN.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelDRN.Location = new System.Drawing.Point(229, 6);
            this.labelDRN.Name = "labelDRN";
            this.labelDRN.Size = new System.Drawing.Size(31, 13);
            this.labelDRN.TabIndex = 15;
            this.labelDRN.Text = "DR/n";
            // 
            // labelWG
            // 
            this.labelWG.AutoSize = true;
            this.labelWG.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelWG.Location = new System.Drawing.Point(169, 6);
            this.labelWG.Name = "labelWG";
            this.labelWG.Size = new System.Drawing.Size(24, 13);
            this.labelWG.TabIndex = 13;
            this.labelWG.Text = "WG";
            // 
            // labelWD
            // 
            this.labelWD.AutoSize = true;
            this.labelWD.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelWD.Location = new System.Drawing.Point(104, 6);
            this.labelWD.Name = "labelWD";
            this.labelWD.Size = new System.Drawing.Size(24, 13);
            this.labelWD.TabIndex = 11;
            this.labelWD.Text = "WD";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.checkboxFiltr);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 58);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(451, 38);
            this.panelBottom.TabIndex = 2;
            // 
            // checkboxFiltr
            // 
            this.checkboxFiltr.AutoSize = true;
            this.checkboxFiltr.Location = new System.Drawing.Point(11, 11);
            this.checkboxFiltr.Name = "checkboxFiltr";
            this.checkboxFiltr.Size = new System.Drawing.Size(258, 17);
            this.checkboxFiltr.TabIndex = 0;
            this.checkboxFiltr.Text = "filtrowanie wg okresu, miesiąca obrachunkowego";
            this.checkboxFiltr.UseVisualStyleBackColor = true;
            // 
            // comboBox2
            // 
            this.comboBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(145, 21);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(121, 21);
            this.comboBox2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(265, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "WG";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(268, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(60, 20);
            this.textBox1.TabIndex = 3;
            // 
            // KPKalenRozkladView
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "KPKalenRozkladView";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(471, 537);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.groupboxRozklad.ResumeLayout(false);
            this.groupboxRozklad.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRozklad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.panelFiltr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            this.bindingNavigator.ResumeLayout(false);
            this.bindingNavigator.PerformLayout();
            this.panelRazemWRoku.ResumeLayout(false);
            this.panelRazem.ResumeLayout(false);
            this.panelRazem.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
