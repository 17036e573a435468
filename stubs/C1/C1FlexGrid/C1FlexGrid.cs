// Stand-in for ComponentOne C1FlexGrid (not served by any registry): a grid control built on a
// DataGridView in virtual mode. It keeps its own rows and columns (fixed header rows/columns
// counted in the indexes), binds to a DataTable, DataView, DataSet member or BindingSource,
// gets and sets cells, keeps a selection, sorts, builds subtotal rows, and raises its events
// when the DataGridView's matching events fire.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>A data grid with fixed header rows/columns, cell styles, subtotals and owner drawing.</summary>
	public class C1FlexGrid : Control, ISupportInitialize
	{
		readonly SiatkaWewnetrzna dgv;
		readonly RowCollection rows;
		readonly ColumnCollection cols;
		readonly CellStyleCollection styles;
		readonly GridTree tree;
		object dataSource;
		string dataMember = "";
		IList lista;
		IBindingList listaZmian;
		PropertyDescriptorCollection pola;
		CurrencyManager menedzer;
		bool redraw = true;
		int inicjalizacja;
		bool przebudowa;
		bool wPrzebudowie;
		bool synchronizacja;
		string columnInfo = "";
		string styleInfo = "";
		bool allowEditing = true;
		CellRange poprzedniZakres;
		int zmianyKursora;
		bool zmianaElementu;
		/// <summary>Model row of each DataGridView row (hidden rows are left out).</summary>
		readonly List<int> mapaWierszy = new List<int>();
		/// <summary>Model column of each DataGridView column (the row header column is left out).</summary>
		readonly List<int> mapaKolumn = new List<int>();

		public C1FlexGrid()
		{
			rows = new RowCollection(this);
			cols = new ColumnCollection(this);
			styles = new CellStyleCollection(this);
			tree = new GridTree(this);
			AutoGenerateColumns = true;
			AllowSorting = AllowSortingEnum.SingleColumn;
			AllowResizing = AllowResizingEnum.Columns;
			KeyActionEnter = KeyActionEnum.MoveDown;
			KeyActionTab = KeyActionEnum.None;
			SelectionMode = SelectionModeEnum.Default;
			dgv = new SiatkaWewnetrzna(this);
			dgv.Dock = DockStyle.Fill;
			dgv.VirtualMode = true;
			dgv.AllowUserToAddRows = false;
			dgv.AllowUserToDeleteRows = false;
			dgv.AllowUserToResizeRows = false;
			dgv.AutoGenerateColumns = false;
			dgv.RowHeadersWidth = 22;
			dgv.BackgroundColor = SystemColors.AppWorkspace;
			dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dgv.CellValueNeeded += Dgv_CellValueNeeded;
			dgv.CellValuePushed += Dgv_CellValuePushed;
			dgv.CellFormatting += Dgv_CellFormatting;
			dgv.CellPainting += Dgv_CellPainting;
			dgv.CellBeginEdit += Dgv_CellBeginEdit;
			dgv.CellEndEdit += Dgv_CellEndEdit;
			dgv.CellValidating += Dgv_CellValidating;
			dgv.CurrentCellChanged += Dgv_CurrentCellChanged;
			dgv.SelectionChanged += delegate { if (!wPrzebudowie) OnAfterSelChange(new RangeEventArgs(poprzedniZakres, Selection)); };
			dgv.ColumnHeaderMouseClick += Dgv_ColumnHeaderMouseClick;
			dgv.ColumnWidthChanged += Dgv_ColumnWidthChanged;
			dgv.DataError += delegate (object s, DataGridViewDataErrorEventArgs e)
			{
				e.ThrowException = false;
				// A value that the data refuses (e.g. a repeated key) is not dropped without a word: the grid says why.
				if ((e.Context & DataGridViewDataErrorContexts.Commit) != 0 && e.Exception is DataException)
					BeginInvoke((MethodInvoker)delegate { MessageBox.Show(FindForm(), e.Exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error); });
			};
			dgv.CellMouseEnter += delegate { OnMouseHoverCell(EventArgs.Empty); };
			dgv.Click += delegate { OnClick(EventArgs.Empty); };
			dgv.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
			dgv.MouseClick += delegate (object s, MouseEventArgs e) { OnMouseClick(e); };
			dgv.MouseDoubleClick += delegate (object s, MouseEventArgs e) { OnMouseDoubleClick(e); };
			dgv.MouseDown += delegate (object s, MouseEventArgs e) { OnMouseDown(e); };
			dgv.MouseUp += delegate (object s, MouseEventArgs e) { OnMouseUp(e); };
			dgv.MouseMove += delegate (object s, MouseEventArgs e) { OnMouseMove(e); };
			dgv.KeyDown += delegate (object s, KeyEventArgs e) { OnKeyDown(e); };
			dgv.KeyUp += delegate (object s, KeyEventArgs e) { OnKeyUp(e); };
			dgv.KeyPress += delegate (object s, KeyPressEventArgs e)
			{
				OnKeyPress(e);
				// The key that started the edit waits for the outside editor (shown later, see Dgv_CellBeginEdit).
				if (edytorCzeka && !e.Handled && !char.IsControl(e.KeyChar)) { znakEdytora = e.KeyChar; e.Handled = true; }
			};
			dgv.EditingControlShowing += Dgv_EditingControlShowing;
			dgv.UserAddedRow += Dgv_UserAddedRow;
			dgv.UserDeletingRow += Dgv_UserDeletingRow;
			Controls.Add(dgv);
			AllowResizing = allowResizing;
			SelectionMode = selectionMode;
			Size = new Size(240, 150);
			Przebuduj();
		}

		/// <summary>The DataGridView that shows the grid.</summary>
		protected DataGridView Widok { get { return dgv; } }

		#region Events

		public event ListChangedEventHandler AfterDataRefresh;
		public event RowColEventHandler AfterDeleteRow;
		public event RowColEventHandler AfterAddRow;
		public event RowColEventHandler BeforeEdit;
		public event RowColEventHandler StartEdit;
		public event RowColEventHandler AfterEdit;
		public event RowColEventHandler LeaveEdit;
		public event RowColEventHandler SetupEditor;
		public event RowColEventHandler CellChanged;
		public event RowColEventHandler CellButtonClick;
		public event RowColEventHandler AfterResizeColumn;
		public event ValidateEditEventHandler ValidateEdit;
		public event KeyEditEventHandler KeyDownEdit;
		public event KeyPressEditEventHandler KeyPressEdit;
		public event EventHandler ChangeEdit;
		public event RangeEventHandler BeforeRowColChange;
		public event RangeEventHandler AfterRowColChange;
		public event RangeEventHandler AfterSelChange;
		public event EventHandler RowColChange;
		public event EventHandler SelChange;
		public event SortColEventHandler BeforeSort;
		public event SortColEventHandler AfterSort;
		public event GridChangedEventHandler GridChanged;
		public event OwnerDrawCellEventHandler OwnerDrawCell;
		public event EventHandler MouseHoverCell;

		protected virtual void OnAfterDataRefresh(ListChangedEventArgs e) { if (AfterDataRefresh != null) AfterDataRefresh(this, e); }
		protected virtual void OnAfterDeleteRow(RowColEventArgs e) { if (AfterDeleteRow != null) AfterDeleteRow(this, e); }
		protected virtual void OnAfterAddRow(RowColEventArgs e) { if (AfterAddRow != null) AfterAddRow(this, e); }
		protected virtual void OnBeforeEdit(RowColEventArgs e) { if (BeforeEdit != null) BeforeEdit(this, e); }
		protected virtual void OnStartEdit(RowColEventArgs e) { if (StartEdit != null) StartEdit(this, e); }
		protected virtual void OnAfterEdit(RowColEventArgs e) { if (AfterEdit != null) AfterEdit(this, e); }
		protected virtual void OnLeaveEdit(RowColEventArgs e) { if (LeaveEdit != null) LeaveEdit(this, e); }
		protected virtual void OnSetupEditor(RowColEventArgs e) { if (SetupEditor != null) SetupEditor(this, e); }
		protected virtual void OnCellChanged(RowColEventArgs e) { if (CellChanged != null) CellChanged(this, e); }
		protected virtual void OnValidateEdit(ValidateEditEventArgs e) { if (ValidateEdit != null) ValidateEdit(this, e); }
		protected virtual void OnKeyDownEdit(KeyEditEventArgs e) { if (KeyDownEdit != null) KeyDownEdit(this, e); }
		protected virtual void OnKeyPressEdit(KeyPressEditEventArgs e) { if (KeyPressEdit != null) KeyPressEdit(this, e); }
		protected virtual void OnChangeEdit(EventArgs e) { if (ChangeEdit != null) ChangeEdit(this, e); }
		protected virtual void OnBeforeRowColChange(RangeEventArgs e) { if (BeforeRowColChange != null) BeforeRowColChange(this, e); }
		protected virtual void OnAfterRowColChange(RangeEventArgs e) { if (AfterRowColChange != null) AfterRowColChange(this, e); }
		protected virtual void OnAfterSelChange(RangeEventArgs e) { if (AfterSelChange != null) AfterSelChange(this, e); if (SelChange != null) SelChange(this, EventArgs.Empty); }
		protected virtual void OnRowColChange(EventArgs e) { if (RowColChange != null) RowColChange(this, e); }
		protected virtual void OnBeforeSort(SortColEventArgs e) { if (BeforeSort != null) BeforeSort(this, e); }
		protected virtual void OnAfterSort(SortColEventArgs e) { if (AfterSort != null) AfterSort(this, e); }
		protected virtual void OnGridChanged(GridChangedEventArgs e) { if (GridChanged != null) GridChanged(this, e); }
		protected virtual void OnOwnerDrawCell(OwnerDrawCellEventArgs e) { if (OwnerDrawCell != null) OwnerDrawCell(this, e); }
		protected virtual void OnMouseHoverCell(EventArgs e) { if (MouseHoverCell != null) MouseHoverCell(this, e); }

		#endregion

		#region Settings

		public RowCollection Rows { get { return rows; } }
		public ColumnCollection Cols { get { return cols; } }
		public CellStyleCollection Styles { get { return styles; } }
		public GridTree Tree { get { return tree; } }

		public bool AllowEditing
		{
			get { return allowEditing; }
			set { allowEditing = value; Przebuduj(); }
		}

		/// <summary>When true the user can add rows at the end (an empty row is shown below the last one).</summary>
		public bool AllowAddNew
		{
			get { return allowAddNew; }
			set { allowAddNew = value; Przebuduj(); }
		}
		bool allowAddNew;

		/// <summary>When true the user can delete the selected rows with the Delete key.</summary>
		public bool AllowDelete
		{
			get { return dgv.AllowUserToDeleteRows; }
			set { dgv.AllowUserToDeleteRows = value; }
		}

		/// <summary>A row the user began in the new-row line: a model row (or a new item of the bound list) is made for it.</summary>
		void Dgv_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			// Mono raises it again at each cell of the row begun.
			if (e.Row.Index < mapaWierszy.Count) return;
			Row r = new Row(this);
			IBindingList bl = lista as IBindingList;
			if (bl != null && bl.AllowNew)
			{
				if (listaZmian != null) listaZmian.ListChanged -= Lista_ListChanged;
				// Through the currency manager, when it has the list, as a bound grid adds: its position stays on the new
				// item, so the cursor stays on the new row when the list is read again after the row is committed.
				synchronizacja = true;
				try
				{
					if (menedzer != null && ReferenceEquals(menedzer.List, bl)) { menedzer.AddNew(); r.Element = menedzer.Current; }
					else r.Element = bl.AddNew();
					r.IndeksDanych = bl.IndexOf(r.Element);
				}
				// The list first commits the new row that the cursor left, and the data refuses it: see OdrzucNowyWiersz.
				catch (DataException ex) { OdrzucNowyWiersz(ex); return; }
				finally { synchronizacja = false; if (listaZmian != null) listaZmian.ListChanged += Lista_ListChanged; }
			}
			rows.Lista.Add(r);
			mapaWierszy.Add(rows.Count - 1);
			OnAfterAddRow(new RowColEventArgs(rows.Count - 1, -1));
		}

		void Dgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			int dr = e.Row.Index;
			if (dr < 0 || dr >= mapaWierszy.Count) return;
			int r = mapaWierszy[dr];
			Row w = rows[r];
			if (r < rows.Fixed) { e.Cancel = true; return; }
			if (w.Element != null && lista != null)
			{
				e.Cancel = true;
				int i = lista.IndexOf(w.Element);
				if (i >= 0) lista.RemoveAt(i);
				return;
			}
			rows.Lista.Remove(w);
			mapaWierszy.RemoveAt(dr);
			for (int i = dr; i < mapaWierszy.Count; i++) mapaWierszy[i]--;
			OnAfterDeleteRow(new RowColEventArgs(r, -1));
		}
		/// <summary>
		/// AllowDragging and AllowMerging are only stored in this stub and nothing reads them. No
		/// column or row can be dragged, and no cells are merged. In C1FlexGrid these settings let
		/// the user drag columns or rows to move them, and merge adjacent cells that hold equal
		/// content.
		/// </summary>
		public AllowDraggingEnum AllowDragging { get; set; }
		public AllowFreezingEnum AllowFreezing { get; set; }
		public AllowMergingEnum AllowMerging { get; set; }

		public AllowResizingEnum AllowResizing
		{
			get { return allowResizing; }
			set
			{
				allowResizing = value;
				if (dgv != null)
				{
					dgv.AllowUserToResizeColumns = value != AllowResizingEnum.None && value != AllowResizingEnum.Rows && value != AllowResizingEnum.RowsUniform;
					dgv.AllowUserToResizeRows = value == AllowResizingEnum.Rows || value == AllowResizingEnum.Both || value == AllowResizingEnum.RowsUniform || value == AllowResizingEnum.BothUniform;
				}
			}
		}
		AllowResizingEnum allowResizing;

		public AllowSortingEnum AllowSorting { get; set; }
		public bool AutoGenerateColumns { get; set; }
		/// <summary>
		/// AutoResize and AutoSearch (with AutoSearchDelay) are only stored here and nothing reads
		/// them. Columns are not sized to their data on binding, and typing does not move the
		/// cursor to a matching row. C1FlexGrid does both when these are set.
		/// </summary>
		public bool AutoResize { get; set; }
		public AutoSearchEnum AutoSearch { get; set; }
		public double AutoSearchDelay { get; set; }
		public EditFlags EditOptions { get; set; }
		public KeyActionEnum KeyActionEnter { get; set; }
		public KeyActionEnum KeyActionTab { get; set; }
		public ShowThemedHeadersEnum ShowThemedHeaders { get; set; }
		/// <summary>
		/// ShowCursor and ShowErrors are only stored here and nothing reads them. No current-row
		/// glyph and no IDataErrorInfo error marks are drawn, which C1FlexGrid draws when they are
		/// true.
		/// </summary>
		public bool ShowCursor { get; set; }
		public bool ShowErrors { get; set; }
		public bool ShowButtons { get; set; }

		/// <summary>When true, a cell whose text does not fit shows it whole in a tooltip while the mouse is over it.</summary>
		public bool ShowCellLabels
		{
			get { return showCellLabels; }
			set { showCellLabels = value; if (dgv != null) dgv.ShowCellToolTips = value; }
		}
		bool showCellLabels;

		/// <summary>When true, the sorted column shows the sort direction in its header.</summary>
		public bool ShowSort
		{
			get { return showSort; }
			set { showSort = value; if (dgv != null && !value) foreach (DataGridViewColumn k in dgv.Columns) k.HeaderCell.SortGlyphDirection = SortOrder.None; }
		}
		bool showSort = true;

		/// <summary>The column the grid was last sorted on (null if none).</summary>
		public Column SortColumn { get { return kolumnaSortowania != null && kolumnaSortowania.Siatka == this && cols.IndexOf(kolumnaSortowania) >= 0 ? kolumnaSortowania : null; } }
		Column kolumnaSortowania;

		/// <summary>The row under the mouse (-1 if none).</summary>
		public int MouseRow { get { return HitTest().Row; } }

		/// <summary>The column under the mouse (-1 if none).</summary>
		public int MouseCol { get { return HitTest().Column; } }

		public Util.BaseControls.BorderStyleEnum BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				dgv.BorderStyle = value == Util.BaseControls.BorderStyleEnum.None ? System.Windows.Forms.BorderStyle.None
					: value == Util.BaseControls.BorderStyleEnum.Fixed3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
		Util.BaseControls.BorderStyleEnum borderStyle = Util.BaseControls.BorderStyleEnum.Fixed3D;

		public DrawModeEnum DrawMode
		{
			get { return drawMode; }
			set { drawMode = value; OdswiezWidok(); }
		}
		DrawModeEnum drawMode;

		public SelectionModeEnum SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				if (dgv == null) return;
				bool wiersze = value == SelectionModeEnum.Row || value == SelectionModeEnum.RowRange || value == SelectionModeEnum.ListBox;
				dgv.SelectionMode = wiersze ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
				dgv.MultiSelect = value != SelectionModeEnum.Cell && value != SelectionModeEnum.Row;
			}
		}
		SelectionModeEnum selectionMode;

		/// <summary>When the last column is widened to fill the grid.</summary>
		public bool ExtendLastCol
		{
			get { return extendLastCol; }
			set { extendLastCol = value; Przebuduj(); }
		}
		bool extendLastCol;

		/// <summary>False stops repainting while many changes are made; true shows them.</summary>
		public bool Redraw
		{
			get { return redraw; }
			set
			{
				redraw = value;
				if (value && przebudowa) Przebuduj();
				else if (value) dgv.Invalidate();
				if (value) OdswiezPoZawieszeniu();
			}
		}

		/// <summary>
		/// Mono's BindingSource tells nothing when its suspended binding is resumed, so a list reordered
		/// meanwhile leaves the rows and the bound controls behind: they are read anew, the cursor staying on its item.
		/// </summary>
		void OdswiezPoZawieszeniu()
		{
			BindingSource bs = dataSource as BindingSource;
			if (bs == null || lista == null) return;
			bool zgodne = true;
			for (int i = rows.Fixed; i < rows.Count && zgodne; i++)
				if (!rows[i].IsNode) zgodne = rows[i].IndeksDanych >= 0 && rows[i].IndeksDanych < lista.Count && Equals(lista[rows[i].IndeksDanych], rows[i].Element);
			if (zgodne) return;
			object biezacy = Row >= rows.Fixed && Row < rows.Count ? rows[Row].Element : null;
			bs.ResetBindings(false);
			for (int i = rows.Fixed; i < rows.Count && biezacy != null; i++)
				if (Equals(rows[i].Element, biezacy)) { Row = i; break; }
		}

		/// <summary>Layout of the columns: count, fixed count and each column's settings.</summary>
		public string ColumnInfo
		{
			get { return ZapiszColumnInfo(); }
			set { columnInfo = value ?? ""; CzytajColumnInfo(columnInfo); }
		}

		/// <summary>The styles as text: Name{Key:Value;...} entries separated by tabs.</summary>
		public string StyleInfo
		{
			get { return styleInfo; }
			set { styleInfo = value ?? ""; CzytajStyleInfo(styleInfo); }
		}

		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; if (dgv != null) { dgv.Font = value; OdswiezWidok(); } }
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; if (dgv != null) dgv.BackgroundColor = value; }
		}

		#endregion

		#region Binding

		/// <summary>The data shown: a DataTable, DataView, DataSet (with DataMember), BindingSource or any IList.</summary>
		public object DataSource
		{
			get { return dataSource; }
			set { SetDataBinding(value, dataMember); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { SetDataBinding(dataSource, value); }
		}

		public void SetDataBinding(object dataSource, string dataMember)
		{
			SetDataBinding(dataSource, dataMember, false);
		}

		/// <summary>Binds the grid to the data and rebuilds its columns and rows.</summary>
		public void SetDataBinding(object dataSource, string dataMember, bool holdColumns)
		{
			if (listaZmian != null) listaZmian.ListChanged -= Lista_ListChanged;
			if (menedzer != null) menedzer.PositionChanged -= Menedzer_PositionChanged;
			menedzer = null;
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? "";
			lista = null;
			listaZmian = null;
			pola = null;
			if (dataSource != null && inicjalizacja == 0)
			{
				lista = C1.Pomocnicze.Listy.DajListe(dataSource, this.dataMember);
				listaZmian = lista as IBindingList;
				pola = C1.Pomocnicze.Listy.DajPola(lista);
				if (listaZmian != null) listaZmian.ListChanged += Lista_ListChanged;
				UtworzKolumnyZDanych(holdColumns);
				PodlaczMenedzer();
			}
			else if (dataSource == null)
			{
				foreach (Column c in cols.Lista) c.Wlasciwosc = null;
			}
			WczytajWiersze();
			OnAfterDataRefresh(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			PodlaczMenedzer();
		}

		void PodlaczMenedzer()
		{
			if (menedzer != null) menedzer.PositionChanged -= Menedzer_PositionChanged;
			menedzer = null;
			if (dataSource == null || BindingContext == null) return;
			try { menedzer = (CurrencyManager)BindingContext[dataSource, dataMember]; }
			catch (ArgumentException) { menedzer = null; }
			if (menedzer != null) menedzer.PositionChanged += Menedzer_PositionChanged;
		}

		void Menedzer_PositionChanged(object sender, EventArgs e)
		{
			if (synchronizacja || menedzer == null) return;
			int poz = menedzer.Position;
			for (int i = rows.Fixed; i < rows.Count; i++)
				if (rows[i].IndeksDanych == poz)
				{
					if (Row != i) Row = i;
					break;
				}
		}

		void Lista_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0)
			{
				dgv.Invalidate();
				OnGridChanged(new GridChangedEventArgs(GridChangedTypeEnum.CellChanged, -1, -1, -1, -1));
				return;
			}
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
				|| e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
			{
				pola = C1.Pomocnicze.Listy.DajPola(lista);
				UtworzKolumnyZDanych(false);
			}
			WczytajWiersze();
			if (e.ListChangedType == ListChangedType.ItemDeleted)
				OnAfterDeleteRow(new RowColEventArgs(e.NewIndex + rows.Fixed, -1));
			OnAfterDataRefresh(e);
			OnGridChanged(new GridChangedEventArgs(GridChangedTypeEnum.GridChanged, -1, -1, -1, -1));
		}

		/// <summary>Makes a column for each field of the data source (keeping the columns already named after a field).</summary>
		void UtworzKolumnyZDanych(bool holdColumns)
		{
			if (pola == null) return;
			if (AutoGenerateColumns && !holdColumns)
			{
				List<Column> nowe = new List<Column>();
				// Columns named after a field (ColumnInfo, the designer's) keep their order; fields without one follow.
				for (int i = 0; i < cols.Count; i++)
					if (i < cols.Fixed || (!string.IsNullOrEmpty(cols[i].Name) && pola.Find(cols[i].Name, true) != null))
						nowe.Add(cols[i]);
				foreach (PropertyDescriptor pd in pola)
				{
					if (typeof(IList).IsAssignableFrom(pd.PropertyType) && pd.PropertyType != typeof(byte[]))
						continue;
					int i = cols.IndexOf(pd.Name);
					if (i >= cols.Fixed) continue;
					Column c = i >= cols.Fixed ? cols[i] : new Column(this) { ZDanych = true };
					if (i < cols.Fixed)
					{
						c.Name = pd.Name;
						c.Caption = string.IsNullOrEmpty(pd.DisplayName) ? pd.Name : pd.DisplayName;
						DataTable dt = TabelaDanych();
						if (dt != null && dt.Columns.Contains(pd.Name) && !string.IsNullOrEmpty(dt.Columns[pd.Name].Caption))
							c.Caption = dt.Columns[pd.Name].Caption;
					}
					nowe.Add(c);
				}
				// Columns that no field matches keep their place after the bound ones (those made for a field no longer there go).
				for (int i = cols.Fixed; i < cols.Count; i++)
					if (!nowe.Contains(cols[i]) && !cols[i].ZDanych && !string.IsNullOrEmpty(cols[i].Name) && pola.Find(cols[i].Name, true) == null)
						nowe.Add(cols[i]);
				cols.Lista.Clear();
				cols.Lista.AddRange(nowe);
			}
			foreach (Column c in cols.Lista)
				c.Wlasciwosc = string.IsNullOrEmpty(c.Name) ? null : pola.Find(c.Name, true);
		}

		internal void PowiazKolumne(Column c)
		{
			c.Wlasciwosc = pola == null || string.IsNullOrEmpty(c.Name) ? null : pola.Find(c.Name, true);
			Przebuduj();
		}

		internal int IndeksPolaDanych(PropertyDescriptor pd)
		{
			if (pola == null) return -1;
			for (int i = 0; i < pola.Count; i++)
				if (pola[i] == pd) return i;
			return -1;
		}

		DataTable TabelaDanych()
		{
			if (lista is DataView) return ((DataView)lista).Table;
			if (lista is BindingSource && ((BindingSource)lista).List is DataView) return ((DataView)((BindingSource)lista).List).Table;
			return null;
		}

		/// <summary>Makes one row per item of the bound list after the fixed rows.</summary>
		void WczytajWiersze()
		{
			int staryWiersz = Row, zmiany = zmianyKursora;
			object staryElement = staryWiersz >= rows.Fixed && staryWiersz < rows.Count ? rows[staryWiersz].Element : null;
			rows.Lista.RemoveRange(rows.Fixed, rows.Lista.Count - rows.Fixed);
			if (lista != null)
			{
				for (int i = 0; i < lista.Count; i++)
				{
					Row r = new Row(this);
					r.Element = lista[i];
					r.IndeksDanych = i;
					rows.Lista.Add(r);
				}
			}
			Przebuduj();
			if (menedzer != null && menedzer.Count > 0 && menedzer.Position >= 0)
				Menedzer_PositionChanged(this, EventArgs.Empty);
			else if (staryWiersz >= rows.Fixed && staryWiersz < rows.Count)
				Row = staryWiersz;
			// Data read again under a cursor left on its row (another record there, or none): the cursor's record has changed.
			object nowyElement = Row >= rows.Fixed ? rows[Row].Element : null;
			DataRowView x = staryElement as DataRowView, y = nowyElement as DataRowView;
			if (zmiany == zmianyKursora && !zmianaElementu && poprzedniZakres.Siatka != null && !(x != null && y != null ? x.Row == y.Row : Equals(staryElement, nowyElement)))
			{
				CellRange stary = poprzedniZakres;
				poprzedniZakres = Selection;
				zmianaElementu = true;
				try
				{
					OnAfterRowColChange(new RangeEventArgs(stary, poprzedniZakres));
					OnRowColChange(EventArgs.Empty);
				}
				finally { zmianaElementu = false; }
			}
		}

		#endregion

		#region Cells

		/// <summary>The value of a cell (fixed rows/columns included in the indexes).</summary>
		public object this[int row, int col]
		{
			get { return GetData(row, col); }
			set { SetData(row, col, value); }
		}

		public object this[int row, string colName]
		{
			get { return GetData(row, cols.IndexOf(colName)); }
			set { SetData(row, cols.IndexOf(colName), value); }
		}

		public object GetData(int row, int col)
		{
			if (row < 0 || row >= rows.Count || col < 0 || col >= cols.Count)
				return null;
			Row r = rows[row];
			Column c = cols[col];
			object v;
			if (r.Wartosci.TryGetValue(c, out v))
				return v;
			if (r.Element != null && c.Wlasciwosc != null)
				return c.Wlasciwosc.GetValue(r.Element);
			if (row == 0 && rows.Fixed > 0 && col >= cols.Fixed)
				return c.Caption;
			return null;
		}

		public object GetData(int row, string colName) { return GetData(row, cols.IndexOf(colName)); }

		public bool SetData(int row, int col, object value) { return SetData(row, col, value, true); }

		/// <summary>Sets a cell: a bound cell writes the data item's field, any other keeps the value in the row.</summary>
		public bool SetData(int row, int col, object value, bool coerce)
		{
			if (row < 0 || row >= rows.Count || col < 0 || col >= cols.Count)
				return false;
			Row r = rows[row];
			Column c = cols[col];
			if (row == 0 && rows.Fixed > 0 && col >= cols.Fixed && r.Element == null)
			{
				c.Caption = value == null ? "" : value.ToString();
				return true;
			}
			if (r.Element != null && c.Wlasciwosc != null && !r.IsNode)
			{
				Type typ = Nullable.GetUnderlyingType(c.Wlasciwosc.PropertyType) ?? c.Wlasciwosc.PropertyType;
				object w = coerce ? Konwertuj(value, typ) : value;
				if (w == null && c.Wlasciwosc.ComponentType == typeof(DataRowView)) w = DBNull.Value;
				c.Wlasciwosc.SetValue(r.Element, w);
				IEditableObject edytowany = r.Element as IEditableObject;
				if (edytowany != null && edytorPokazany == null)
					try { edytowany.EndEdit(); }
					// A new row that the data refuses yet (its key may take several cells) stays open till the cursor leaves it:
					// the grid's new-row line becomes its row (Mono moves the cursor to the new-row line after an edit there).
					catch (DataException) when (r.Element is DataRowView { IsNew: true }) { if (dgv.CurrentCell?.RowIndex == dgv.NewRowIndex) Przebuduj(); }
			}
			else
			{
				Type typ = c.DataType;
				r.Wartosci[c] = coerce && typ != null && !r.IsNode && row >= rows.Fixed ? Konwertuj(value, typ) : value;
			}
			OdswiezWidok();
			OnCellChanged(new RowColEventArgs(row, col));
			return true;
		}

		public bool SetData(int row, string colName, object value) { return SetData(row, cols.IndexOf(colName), value); }

		static object Konwertuj(object value, Type typ)
		{
			if (value == null || value == DBNull.Value) return value;
			if (typ == null || typ.IsInstanceOfType(value)) return value;
			string s = value as string;
			if (s != null && s.Trim().Length == 0 && typ != typeof(string)) return null;
			try
			{
				if (typ == typeof(bool) && s != null)
					return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "tak", StringComparison.OrdinalIgnoreCase);
				return Convert.ChangeType(value, typ, CultureInfo.CurrentCulture);
			}
			catch (FormatException) { return value; }
			catch (InvalidCastException) { return value; }
		}

		/// <summary>The text a cell shows: its value through the column's DataMap and Format.</summary>
		public string GetDataDisplay(int row, int col)
		{
			object v = GetData(row, col);
			if (v == null || v == DBNull.Value) return "";
			// A relation's child rows (a list) have no text: a data tree expands them.
			if (v is System.Collections.IList && !(v is byte[])) return "";
			if (row < rows.Fixed || col < 0 || col >= cols.Count) return v.ToString();
			Column c = cols[col];
			if (c.DataMap != null && !rows[row].IsNode)
			{
				if (c.DataMap.Contains(v)) { object t = c.DataMap[v]; return t == null ? "" : t.ToString(); }
				foreach (DictionaryEntry de in c.DataMap)
					if (RowneWartosci(de.Key, v)) return de.Value == null ? "" : de.Value.ToString();
			}
			string format = c.Format;
			CellStyle st = GetCellStyle(row, col);
			if (string.IsNullOrEmpty(format) && st != null) format = st.Format;
			IFormattable f = v as IFormattable;
			if (f != null && !string.IsNullOrEmpty(format))
				return f.ToString(format, CultureInfo.CurrentCulture);
			if (v is DateTime && ((DateTime)v).TimeOfDay == TimeSpan.Zero)
				return ((DateTime)v).ToShortDateString();
			return Convert.ToString(v, CultureInfo.CurrentCulture);
		}

		internal static bool RowneWartosci(object a, object b)
		{
			if (a == null || a == DBNull.Value) return b == null || b == DBNull.Value;
			if (b == null || b == DBNull.Value) return false;
			if (a.Equals(b)) return true;
			try
			{
				if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
					return Convert.ToDecimal(a).Equals(Convert.ToDecimal(b));
			}
			catch (FormatException) { }
			catch (InvalidCastException) { }
			return string.Equals(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		public CellRange GetCellRange(int row, int col) { return new CellRange(this, row, col, row, col); }

		public CellRange GetCellRange(int r1, int c1, int r2, int c2) { return new CellRange(this, r1, c1, r2, c2); }

		/// <summary>The style set on a cell with SetCellStyle (null if none).</summary>
		public CellStyle GetCellStyle(int row, int col)
		{
			if (row < 0 || row >= rows.Count || col < 0 || col >= cols.Count) return null;
			CellStyle s;
			return rows[row].StyleKomorek.TryGetValue(cols[col], out s) ? s : null;
		}

		public void SetCellStyle(int row, int col, CellStyle style)
		{
			if (row < 0 || row >= rows.Count || col < 0 || col >= cols.Count) return;
			if (style == null) rows[row].StyleKomorek.Remove(cols[col]);
			else rows[row].StyleKomorek[cols[col]] = style;
			OdswiezWidok();
		}

		public void SetCellStyle(int row, int col, string styleName) { SetCellStyle(row, col, styles[styleName]); }

		/// <summary>The style a cell is drawn with: the most specific of cell, row, column, node, fixed, alternate and normal.</summary>
		public CellStyle GetCellStyleDisplay(int row, int col)
		{
			CellStyle s = GetCellStyle(row, col);
			if (s != null) return s;
			if (row >= 0 && row < rows.Count)
			{
				Row r = rows[row];
				if (r.Style != null) return r.Style;
				if (r.IsNode) return styles["Subtotal" + Math.Min(Math.Max(r.Node.Level, 0), 5)];
			}
			if (row < rows.Fixed || col < cols.Fixed) return styles.Fixed;
			if (col >= 0 && col < cols.Count && cols[col].Style != null) return cols[col].Style;
			return styles.Normal;
		}

		/// <summary>Clears the content and styles of every cell.</summary>
		public void Clear() { Clear(ClearFlags.All); }

		public void Clear(ClearFlags flags)
		{
			foreach (Row r in rows.Lista) r.Clear(flags);
			OdswiezWidok();
		}

		public void Clear(ClearFlags flags, int row, int col) { Clear(flags, row, col, row, col); }

		public void Clear(ClearFlags flags, int r1, int c1, int r2, int c2)
		{
			for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2) && r < rows.Count; r++)
				for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2) && c < cols.Count; c++)
				{
					if ((flags & ClearFlags.Content) != 0) rows[r].Wartosci.Remove(cols[c]);
					if ((flags & ClearFlags.Style) != 0) rows[r].StyleKomorek.Remove(cols[c]);
				}
			OdswiezWidok();
		}

		#endregion

		#region Cursor and selection

		/// <summary>The row of the cursor (-1 when there is none).</summary>
		public int Row
		{
			get
			{
				DataGridViewCell c = dgv.CurrentCell;
				return c == null || c.RowIndex < 0 || c.RowIndex >= mapaWierszy.Count ? -1 : mapaWierszy[c.RowIndex];
			}
			set { Select(value, Col < 0 ? PierwszaWidocznaKolumna() : Col); }
		}

		/// <summary>The column of the cursor (-1 when there is none).</summary>
		public int Col
		{
			get
			{
				DataGridViewCell c = dgv.CurrentCell;
				return c == null || c.ColumnIndex < 0 || c.ColumnIndex >= mapaKolumn.Count ? -1 : mapaKolumn[c.ColumnIndex];
			}
			set { Select(Row < 0 ? rows.Fixed : Row, value); }
		}

		/// <summary>The last row of the selection.</summary>
		public int RowSel
		{
			get { CellRange z = Selection; return z.r2; }
			set { Select(Row, Col, value, ColSel); }
		}

		public int ColSel
		{
			get { CellRange z = Selection; return z.c2; }
			set { Select(Row, Col, RowSel, value); }
		}

		/// <summary>The selected range, from the cursor cell to the farthest selected cell.</summary>
		public CellRange Selection
		{
			get
			{
				int r = Row, c = Col;
				if (r < 0) return new CellRange(this, -1, -1, -1, -1);
				int r2 = r, c2 = c;
				foreach (DataGridViewCell k in dgv.SelectedCells)
				{
					int mr = k.RowIndex < mapaWierszy.Count ? mapaWierszy[k.RowIndex] : r;
					int mc = k.ColumnIndex < mapaKolumn.Count ? mapaKolumn[k.ColumnIndex] : c;
					if (Math.Abs(mr - r) > Math.Abs(r2 - r)) r2 = mr;
					if (Math.Abs(mc - c) > Math.Abs(c2 - c)) c2 = mc;
				}
				return new CellRange(this, r, c, r2, c2);
			}
		}

		int PierwszaWidocznaKolumna()
		{
			for (int i = cols.Fixed; i < cols.Count; i++)
				if (cols[i].Visible) return i;
			return -1;
		}

		/// <summary>Moves the cursor to the cell and makes it the whole selection.</summary>
		public void Select(int row, int col) { Select(row, col, row, col, true); }

		public void Select(int row, int col, bool show) { Select(row, col, row, col, show); }

		public void Select(int r1, int c1, int r2, int c2) { Select(r1, c1, r2, c2, true); }

		public void Select(CellRange range) { Select(range.r1, range.c1, range.r2, range.c2, true); }

		public void Select(int r1, int c1, int r2, int c2, bool show)
		{
			if (wPrzebudowie) return;
			int dr1 = mapaWierszy.IndexOf(r1), dc1 = mapaKolumn.IndexOf(c1);
			if (r1 < 0 || dr1 < 0)
			{
				dgv.ClearSelection();
				if (r1 < 0) { try { dgv.CurrentCell = null; } catch (InvalidOperationException) { } }
				return;
			}
			if (dc1 < 0) dc1 = mapaKolumn.IndexOf(PierwszaWidocznaKolumna());
			if (dc1 < 0 || !dgv.Columns[dc1].Visible) return;
			try { dgv.CurrentCell = dgv.Rows[dr1].Cells[dc1]; }
			catch (InvalidOperationException) { return; }
			dgv.ClearSelection();
			int dr2 = mapaWierszy.IndexOf(r2), dc2 = mapaKolumn.IndexOf(c2);
			if (dr2 < 0) dr2 = dr1;
			if (dc2 < 0) dc2 = dc1;
			bool wiersze = dgv.SelectionMode == DataGridViewSelectionMode.FullRowSelect;
			for (int r = Math.Min(dr1, dr2); r <= Math.Max(dr1, dr2); r++)
			{
				if (wiersze) dgv.Rows[r].Selected = true;
				else
					for (int c = Math.Min(dc1, dc2); c <= Math.Max(dc1, dc2); c++)
						dgv.Rows[r].Cells[c].Selected = true;
			}
		}

		/// <summary>Scrolls the cell into view.</summary>
		public void ShowCell(int row, int col)
		{
			int dr = mapaWierszy.IndexOf(row), dc = mapaKolumn.IndexOf(col);
			if (dr >= 0 && dr >= dgv.FirstDisplayedScrollingRowIndex + dgv.DisplayedRowCount(false) || dr >= 0 && dr < dgv.FirstDisplayedScrollingRowIndex)
				dgv.FirstDisplayedScrollingRowIndex = dr;
			if (dc >= 0 && !dgv.Columns[dc].Frozen && dgv.Columns[dc].Visible)
				try { dgv.FirstDisplayedScrollingColumnIndex = dc; } catch (InvalidOperationException) { }
		}

		public int TopRow
		{
			get { int i = dgv.FirstDisplayedScrollingRowIndex; return i < 0 || i >= mapaWierszy.Count ? -1 : mapaWierszy[i]; }
			set { int i = mapaWierszy.IndexOf(value); if (i >= 0) dgv.FirstDisplayedScrollingRowIndex = i; }
		}

		public int BottomRow
		{
			get
			{
				int i = dgv.FirstDisplayedScrollingRowIndex;
				if (i < 0) return -1;
				i = Math.Min(i + Math.Max(dgv.DisplayedRowCount(false) - 1, 0), mapaWierszy.Count - 1);
				return mapaWierszy[i];
			}
		}

		public int LeftCol
		{
			get { int i = dgv.FirstDisplayedScrollingColumnIndex; return i < 0 || i >= mapaKolumn.Count ? -1 : mapaKolumn[i]; }
			set { int i = mapaKolumn.IndexOf(value); if (i >= 0) try { dgv.FirstDisplayedScrollingColumnIndex = i; } catch (InvalidOperationException) { } }
		}

		internal bool CzyWierszZaznaczony(Row r)
		{
			int dr = mapaWierszy.IndexOf(r.Index);
			return dr >= 0 && (dgv.Rows[dr].Selected || dgv.SelectedCells.Count > 0 && ZaznaczoneWiersze().Contains(r));
		}

		internal void ZaznaczWiersz(Row r, bool zaznacz)
		{
			int dr = mapaWierszy.IndexOf(r.Index);
			if (dr >= 0) dgv.Rows[dr].Selected = zaznacz;
		}

		internal IList<Row> ZaznaczoneWiersze()
		{
			SortedDictionary<int, Row> w = new SortedDictionary<int, Row>();
			foreach (DataGridViewCell c in dgv.SelectedCells)
				if (c.RowIndex >= 0 && c.RowIndex < mapaWierszy.Count)
					w[mapaWierszy[c.RowIndex]] = rows[mapaWierszy[c.RowIndex]];
			foreach (DataGridViewRow r in dgv.SelectedRows)
				if (r.Index >= 0 && r.Index < mapaWierszy.Count)
					w[mapaWierszy[r.Index]] = rows[mapaWierszy[r.Index]];
			return new List<Row>(w.Values);
		}

		/// <summary>What lies under the point (in client coordinates).</summary>
		public HitTestInfo HitTest(int x, int y)
		{
			DataGridView.HitTestInfo h = dgv.HitTest(x, y);
			int row = h.RowIndex >= 0 && h.RowIndex < mapaWierszy.Count ? mapaWierszy[h.RowIndex] : (h.RowIndex == -1 && rows.Fixed > 0 && h.Type == DataGridViewHitTestType.ColumnHeader ? 0 : -1);
			int col = h.ColumnIndex >= 0 && h.ColumnIndex < mapaKolumn.Count ? mapaKolumn[h.ColumnIndex] : (h.Type == DataGridViewHitTestType.RowHeader && cols.Fixed > 0 ? 0 : -1);
			HitTestTypeEnum typ;
			switch (h.Type)
			{
				case DataGridViewHitTestType.Cell: typ = HitTestTypeEnum.Cell; break;
				case DataGridViewHitTestType.ColumnHeader: typ = HitTestTypeEnum.ColumnHeader; break;
				case DataGridViewHitTestType.RowHeader: typ = HitTestTypeEnum.RowHeader; break;
				default: typ = HitTestTypeEnum.None; break;
			}
			return new HitTestInfo(typ, row, col, new Point(x, y));
		}

		public HitTestInfo HitTest(Point p) { return HitTest(p.X, p.Y); }

		public HitTestInfo HitTest() { Point p = PointToClient(Cursor.Position); return HitTest(p.X, p.Y); }

		/// <summary>The rectangle of a cell in client coordinates (optionally scrolled into view first).</summary>
		public Rectangle GetCellRect(int row, int col, bool show)
		{
			if (show) ShowCell(row, col);
			int dr = row < rows.Fixed && rows.Fixed > 0 && row == 0 ? -1 : mapaWierszy.IndexOf(row);
			int dc = col < cols.Fixed && cols.Fixed > 0 && col == 0 ? -1 : mapaKolumn.IndexOf(col);
			if (dr == -1 && dc == -1 && !(row == 0 && col == 0)) return Rectangle.Empty;
			return dgv.GetCellDisplayRectangle(dc, dr, false);
		}

		public Rectangle GetCellRect(int row, int col) { return GetCellRect(row, col, false); }

		#endregion

		#region Editing

		/// <summary>Commits the edit in progress; false if validation kept it open.</summary>
		public bool FinishEditing() { return FinishEditing(false); }

		public bool FinishEditing(bool cancel)
		{
			if (edytorPokazany != null) return ZakonczEdytor(!cancel);
			if (!dgv.IsCurrentCellInEditMode) return true;
			if (cancel) return dgv.CancelEdit() && dgv.EndEdit();
			return dgv.EndEdit();
		}

		public bool StartEditing() { return dgv.BeginEdit(true); }

		public bool StartEditing(int row, int col)
		{
			Select(row, col);
			return dgv.BeginEdit(true);
		}

		/// <summary>
		/// The control editing the current cell. At the start of an edit it is the column's Editor;
		/// BeforeEdit or StartEdit may set another control (or null for the built-in text editor).
		/// An outside control is placed over the cell, gets the cell's value, and on Enter or when
		/// it loses focus gives its Value (or SelectedValue, or Text) back to the cell.
		/// </summary>
		public Control Editor
		{
			get { return edytorZewnetrzny ?? dgv.EditingControl; }
			set { edytorZewnetrzny = value; }
		}
		Control edytorZewnetrzny;
		bool edytorCzeka;
		char? znakEdytora;
		Control edytorPokazany;
		Control rodzicEdytora;
		Rectangle granicaEdytora;
		int wierszEdycji = -1, kolumnaEdycji = -1;

		void PokazEdytor(Control ed, int r, int c)
		{
			edytorCzeka = false;
			edytorPokazany = ed;
			wierszEdycji = r;
			kolumnaEdycji = c;
			rodzicEdytora = ed.Parent;
			granicaEdytora = ed.Bounds;
			Rectangle k = GetCellRect(r, c, true);
			if (ed.Parent != this) { if (ed.Parent != null) ed.Parent.Controls.Remove(ed); Controls.Add(ed); }
			ed.Bounds = k;
			PropertyDescriptor wartosc = TypeDescriptor.GetProperties(ed)["Value"];
			object v = GetData(r, c);
			if (wartosc != null && !wartosc.IsReadOnly)
			{
				try { wartosc.SetValue(ed, v is IConvertible && wartosc.PropertyType == typeof(decimal) ? Convert.ToDecimal(v) : v ?? DBNull.Value); }
				catch (Exception ex) when (ex is ArgumentException || ex is InvalidCastException || ex is FormatException) { }
			}
			else if (!(ed is ComboBox) || ((ComboBox)ed).DataSource == null)
				ed.Text = GetDataDisplay(r, c);
			OnSetupEditor(new RowColEventArgs(r, c));
			ed.Visible = true;
			ed.BringToFront();
			ed.KeyDown += Edytor_KlawiszZewnetrzny;
			ed.Leave += Edytor_OpuszczonyZewnetrzny;
			ed.Focus();
			// The key typed to start the edit goes into the outside editor's text box.
			TextBoxBase t = ed as TextBoxBase;
			foreach (Control w in ed.Controls) if (t == null) t = w as TextBoxBase;
			if (znakEdytora != null && t != null) { t.Text = znakEdytora.ToString(); t.SelectionStart = t.TextLength; }
			znakEdytora = null;
		}

		void Edytor_KlawiszZewnetrzny(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) { ZakonczEdytor(true); e.Handled = true; e.SuppressKeyPress = true; }
			else if (e.KeyCode == Keys.Escape) { ZakonczEdytor(false); e.Handled = true; e.SuppressKeyPress = true; }
		}

		void Edytor_OpuszczonyZewnetrzny(object sender, EventArgs e) { ZakonczEdytor(true); }

		/// <summary>Ends the outside editor's edit: its value goes to the cell (unless cancelled), it is hidden and given back to its owner.</summary>
		bool ZakonczEdytor(bool zapisz)
		{
			Control ed = edytorPokazany;
			if (ed == null) return true;
			int r = wierszEdycji, c = kolumnaEdycji;
			IEditableObject element = null;
			if (zapisz)
			{
				object v;
				PropertyDescriptor wartosc = TypeDescriptor.GetProperties(ed)["Value"];
				ComboBox cb = ed as ComboBox;
				C1.Win.C1Input.C1TextBox tb = ed as C1.Win.C1Input.C1TextBox;
				if (tb != null) tb.UpdateValueWithCurrentText();
				if (wartosc != null) v = wartosc.GetValue(ed);
				else if (cb != null && cb.DataSource != null && !string.IsNullOrEmpty(cb.ValueMember)) v = cb.SelectedValue;
				else v = ed.Text;
				ValidateEditEventArgs a = new ValidateEditEventArgs(r, c, ed.Text);
				OnValidateEdit(a);
				if (a.Cancel) return false;
				element = rows[r].Element as IEditableObject;
				SetData(r, c, v);
			}
			edytorPokazany = null;
			ed.KeyDown -= Edytor_KlawiszZewnetrzny;
			ed.Leave -= Edytor_OpuszczonyZewnetrzny;
			ed.Visible = false;
			if (rodzicEdytora != this)
			{
				Controls.Remove(ed);
				if (rodzicEdytora != null) rodzicEdytora.Controls.Add(ed);
			}
			ed.Bounds = granicaEdytora;
			if (ContainsFocus || ed.ContainsFocus) dgv.Focus();
			// The row is committed after the editor's own Leave handlers ran: a sorted list may move it.
			if (element != null) element.EndEdit();
			OnLeaveEdit(new RowColEventArgs(r, c));
			if (zapisz) OnAfterEdit(new RowColEventArgs(r, c));
			return true;
		}

		#endregion

		#region Sorting, subtotals, sizing

		/// <summary>Sorts the data rows on one column.</summary>
		public void Sort(SortFlags order, int col) { Sort(order, col, col); }

		/// <summary>
		/// Sorts the data rows on the columns col1..col2 (compared in turn). Bound to a sortable
		/// list, the list itself is sorted; otherwise the rows are reordered.
		/// </summary>
		public void Sort(SortFlags order, int col1, int col2)
		{
			if (col1 < 0 || col2 < 0 || col1 >= cols.Count || col2 >= cols.Count) return;
			bool malejaco = (order & SortFlags.Descending) != 0;
			int od = Math.Min(col1, col2), @do = Math.Max(col1, col2);
			kolumnaSortowania = cols[od];
			kolumnaSortowania.Sort = malejaco ? SortFlags.Descending : SortFlags.Ascending;
			IBindingListView widok = lista as IBindingListView;
			if (lista is IBindingList && AllColumnsBound(od, @do))
			{
				StringBuilder sort = new StringBuilder();
				for (int c = od; c <= @do; c++)
				{
					if (sort.Length > 0) sort.Append(", ");
					sort.Append("[").Append(cols[c].Wlasciwosc.Name).Append("]").Append(malejaco ? " DESC" : " ASC");
				}
				if (lista is DataView) { ((DataView)lista).Sort = sort.ToString(); return; }
				if (lista is BindingSource) { ((BindingSource)lista).Sort = sort.ToString().Replace("[", "").Replace("]", ""); return; }
				if (widok != null && widok.SupportsAdvancedSorting)
				{
					ListSortDescription[] opisy = new ListSortDescription[@do - od + 1];
					for (int c = od; c <= @do; c++)
						opisy[c - od] = new ListSortDescription(cols[c].Wlasciwosc, malejaco ? ListSortDirection.Descending : ListSortDirection.Ascending);
					widok.ApplySort(new ListSortDescriptionCollection(opisy));
					return;
				}
				if (((IBindingList)lista).SupportsSorting)
				{
					((IBindingList)lista).ApplySort(cols[od].Wlasciwosc, malejaco ? ListSortDirection.Descending : ListSortDirection.Ascending);
					return;
				}
			}
			List<Row> dane = rows.Lista.GetRange(rows.Fixed, rows.Count - rows.Fixed);
			List<KeyValuePair<int, Row>> z = new List<KeyValuePair<int, Row>>();
			for (int i = 0; i < dane.Count; i++) z.Add(new KeyValuePair<int, Row>(i, dane[i]));
			z.Sort((a, b) =>
			{
				for (int c = od; c <= @do; c++)
				{
					int w = PorownajWartosci(GetData(a.Value.Index, c), GetData(b.Value.Index, c), (order & SortFlags.IgnoreCase) != 0);
					if (w != 0) return malejaco ? -w : w;
				}
				return a.Key.CompareTo(b.Key);
			});
			rows.Lista.RemoveRange(rows.Fixed, dane.Count);
			foreach (KeyValuePair<int, Row> kv in z) rows.Lista.Add(kv.Value);
			Przebuduj();
		}

		bool AllColumnsBound(int od, int @do)
		{
			for (int c = od; c <= @do; c++)
				if (cols[c].Wlasciwosc == null) return false;
			return true;
		}

		static int PorownajWartosci(object a, object b, bool bezWielkosci)
		{
			bool an = a == null || a == DBNull.Value, bn = b == null || b == DBNull.Value;
			if (an || bn) return an == bn ? 0 : (an ? -1 : 1);
			if (a is string || b is string)
				return string.Compare(a.ToString(), b.ToString(), bezWielkosci, CultureInfo.CurrentCulture);
			IComparable ca = a as IComparable;
			if (ca != null && a.GetType() == b.GetType()) return ca.CompareTo(b);
			try { return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b)); }
			catch (Exception) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
		}

		/// <summary>Removes every subtotal row (AggregateEnum.Clear).</summary>
		public void Subtotal(AggregateEnum function)
		{
			if (function != AggregateEnum.Clear) return;
			rows.Lista.RemoveAll(r => r.IsNode && r.Element == null && rows.Lista.IndexOf(r) >= rows.Fixed);
			Przebuduj();
		}

		public void Subtotal(AggregateEnum function, int level, int groupOn, int totalOn)
		{
			Subtotal(function, level, groupOn, groupOn, totalOn, null);
		}

		public void Subtotal(AggregateEnum function, int level, int groupOn, int totalOn, string caption)
		{
			Subtotal(function, level, groupOn, groupOn, totalOn, caption);
		}

		/// <summary>
		/// Inserts a node row of the given level above each group of adjacent data rows whose values in
		/// columns groupFrom..groupTo are equal, with the group's aggregate of column totalOn. A node
		/// already made for the same group and level (by an earlier call for another column) is reused.
		/// The caption ("{0}" is the group's value) goes into the tree column, or groupTo if none.
		/// </summary>
		public void Subtotal(AggregateEnum function, int level, int groupFrom, int groupTo, int totalOn, string caption)
		{
			if (function == AggregateEnum.Clear) { Subtotal(function); return; }
			if (function == AggregateEnum.None) return;
			int kolOpisu = tree.Column >= 0 ? tree.Column : groupTo;
			int i = rows.Fixed;
			while (i < rows.Count)
			{
				if (rows[i].IsNode && rows[i].Element == null) { i++; continue; }
				int start = i;
				List<int> grupa = new List<int>();
				int j = i;
				while (j < rows.Count)
				{
					Row r = rows[j];
					if (r.IsNode && r.Element == null)
					{
						if (r.Node.Level <= level) break;
						j++;
						continue;
					}
					if (grupa.Count > 0 && !TaSamaGrupa(grupa[0], j, groupFrom, groupTo)) break;
					grupa.Add(j);
					j++;
				}
				if (grupa.Count == 0) { i = j; continue; }
				Row wezel = null;
				if (start - 1 >= rows.Fixed && rows[start - 1].IsNode && rows[start - 1].Element == null && rows[start - 1].Node.Level == level)
					wezel = rows[start - 1];
				if (wezel == null)
				{
					wezel = new Row(this);
					wezel.WezelWiersza = new Node(wezel, level);
					rows.Lista.Insert(start, wezel);
					for (int k = 0; k < grupa.Count; k++) grupa[k]++;
					j++;
					object klucz = groupTo >= 0 && groupTo < cols.Count ? GetData(grupa[0], groupTo) : null;
					wezel.WezelWiersza.Key = klucz;
					if (kolOpisu >= 0 && kolOpisu < cols.Count)
						wezel.Wartosci[cols[kolOpisu]] = string.IsNullOrEmpty(caption) ? Convert.ToString(klucz) : string.Format(caption, klucz == null || klucz == DBNull.Value ? "" : GetDataDisplay(grupa[0], groupTo));
				}
				if (totalOn >= 0 && totalOn < cols.Count)
					wezel.Wartosci[cols[totalOn]] = Agreguj(function, grupa, totalOn);
				i = j;
			}
			Przebuduj();
			OnGridChanged(new GridChangedEventArgs(GridChangedTypeEnum.GridChanged, rows.Fixed, -1, rows.Count - 1, -1));
		}

		bool TaSamaGrupa(int r1, int r2, int groupFrom, int groupTo)
		{
			for (int c = Math.Min(groupFrom, groupTo); c <= Math.Max(groupFrom, groupTo); c++)
				if (c >= 0 && c < cols.Count && !RowneWartosci(GetData(r1, c), GetData(r2, c)))
					return false;
			return true;
		}

		object Agreguj(AggregateEnum function, List<int> grupa, int col)
		{
			List<double> w = new List<double>();
			foreach (int r in grupa)
			{
				object v = GetData(r, col);
				if (v == null || v == DBNull.Value) continue;
				double d;
				if (v is IConvertible && !(v is string) && !(v is DateTime)) w.Add(Convert.ToDouble(v, CultureInfo.InvariantCulture));
				else if (double.TryParse(v.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out d)) w.Add(d);
			}
			switch (function)
			{
				case AggregateEnum.Count: return w.Count;
				// Percent gives the plain sum of the group here. C1FlexGrid gives the group's sum
				// as a percentage of the grand total.
				case AggregateEnum.Sum: case AggregateEnum.Percent: { double s = 0; foreach (double d in w) s += d; return s; }
				case AggregateEnum.Average: { if (w.Count == 0) return null; double s = 0; foreach (double d in w) s += d; return s / w.Count; }
				case AggregateEnum.Max: { if (w.Count == 0) return null; double m = w[0]; foreach (double d in w) m = Math.Max(m, d); return m; }
				case AggregateEnum.Min: { if (w.Count == 0) return null; double m = w[0]; foreach (double d in w) m = Math.Min(m, d); return m; }
				default:
					{
						if (w.Count < 2) return null;
						double s = 0; foreach (double d in w) s += d;
						double sr = s / w.Count, v = 0;
						foreach (double d in w) v += (d - sr) * (d - sr);
						bool pop = function == AggregateEnum.StdPop || function == AggregateEnum.VarPop;
						v /= pop ? w.Count : w.Count - 1;
						return function == AggregateEnum.Std || function == AggregateEnum.StdPop ? Math.Sqrt(v) : v;
					}
			}
		}

		/// <summary>Widens the columns to fit their content.</summary>
		public void AutoSizeCols()
		{
			dgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		public void AutoSizeCol(int col)
		{
			int dc = mapaKolumn.IndexOf(col);
			if (dc >= 0) dgv.AutoResizeColumn(dc, DataGridViewAutoSizeColumnMode.AllCells);
		}

		public void AutoSizeRows()
		{
			dgv.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
			// Mono measures one line: a row with text of several lines gets the height of all its lines, as Mono draws them.
			foreach (DataGridViewRow w in dgv.Rows)
				foreach (DataGridViewCell c in w.Cells)
					w.Height = Math.Max(w.Height, TextRenderer.MeasureText(Convert.ToString(c.FormattedValue), Font).Height + 5);
		}

		#endregion

		#region ColumnInfo and StyleInfo

		/// <summary>
		/// Reads "count,fixed,...,Columns:i{Key:Value;...}\t..." : the column count, the number of
		/// fixed columns, then the settings of each listed column (Name, Caption, Width, Visible,
		/// AllowEditing, DataType, Format, TextAlign).
		/// </summary>
		void CzytajColumnInfo(string info)
		{
			if (string.IsNullOrEmpty(info)) return;
			int poz = info.IndexOf("Columns:", StringComparison.Ordinal);
			string naglowek = poz >= 0 ? info.Substring(0, poz) : info;
			string[] liczby = naglowek.Split(',');
			int n;
			if (liczby.Length > 0 && int.TryParse(liczby[0], out n) && n >= 0) cols.Lista.Clear();
			if (liczby.Length > 0 && int.TryParse(liczby[0], out n) && n >= 0)
				while (cols.Lista.Count < n) cols.Lista.Add(new Column(this));
			int f;
			if (liczby.Length > 1 && int.TryParse(liczby[1], out f)) cols.Fixed = f;
			if (poz < 0) { Przebuduj(); return; }
			string reszta = info.Substring(poz + "Columns:".Length);
			int i = 0;
			while (i < reszta.Length)
			{
				int klamra = reszta.IndexOf('{', i);
				if (klamra < 0) break;
				int idx;
				if (!int.TryParse(reszta.Substring(i, klamra - i).Trim('\t', ' ', '\r', '\n'), out idx)) break;
				int koniec = ZnajdzKoniec(reszta, klamra + 1);
				string wlasc = reszta.Substring(klamra + 1, koniec - klamra - 1);
				while (cols.Lista.Count <= idx) cols.Lista.Add(new Column(this));
				UstawKolumne(cols.Lista[idx], wlasc);
				i = koniec + 1;
			}
			if (pola != null)
				foreach (Column c in cols.Lista)
					c.Wlasciwosc = string.IsNullOrEmpty(c.Name) ? null : pola.Find(c.Name, true);
			Przebuduj();
		}

		static int ZnajdzKoniec(string s, int od)
		{
			bool cudzyslow = false;
			for (int i = od; i < s.Length; i++)
			{
				if (s[i] == '"') cudzyslow = !cudzyslow;
				else if (s[i] == '}' && !cudzyslow) return i;
			}
			return s.Length;
		}

		static IEnumerable<KeyValuePair<string, string>> Pary(string wlasc)
		{
			int i = 0;
			while (i < wlasc.Length)
			{
				int dwukropek = wlasc.IndexOf(':', i);
				if (dwukropek < 0) yield break;
				string klucz = wlasc.Substring(i, dwukropek - i).Trim();
				int j = dwukropek + 1;
				StringBuilder w = new StringBuilder();
				bool cudzyslow = false;
				while (j < wlasc.Length && (cudzyslow || wlasc[j] != ';'))
				{
					if (wlasc[j] == '"') cudzyslow = !cudzyslow;
					else w.Append(wlasc[j]);
					j++;
				}
				yield return new KeyValuePair<string, string>(klucz, w.ToString());
				i = j + 1;
			}
		}

		void UstawKolumne(Column c, string wlasc)
		{
			foreach (KeyValuePair<string, string> p in Pary(wlasc))
			{
				int n;
				switch (p.Key)
				{
					case "Name": c.Name = p.Value; break;
					case "Caption": c.Caption = p.Value; break;
					case "Width": if (int.TryParse(p.Value, out n)) c.Width = n; break;
					case "Visible": c.Visible = !string.Equals(p.Value, "False", StringComparison.OrdinalIgnoreCase); break;
					case "AllowEditing": c.AllowEditing = !string.Equals(p.Value, "False", StringComparison.OrdinalIgnoreCase); break;
					case "Format": c.Format = p.Value; break;
					case "EditMask": c.EditMask = p.Value; break;
					case "ComboList": c.ComboList = p.Value; break;
					case "DataType":
						Type t = Type.GetType(p.Value, false, true);
						if (t != null) c.DataType = t;
						break;
					case "TextAlign":
						TextAlignEnum ta;
						if (Enum.TryParse(p.Value, true, out ta)) c.TextAlign = ta;
						break;
				}
			}
		}

		string ZapiszColumnInfo()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(cols.Count).Append(',').Append(cols.Fixed).Append(",0,0,0,").Append(rows.DefaultSize * 5).Append(",Columns:");
			for (int i = 0; i < cols.Count; i++)
			{
				Column c = cols[i];
				sb.Append(i).Append('{');
				if (c.Width >= 0) sb.Append("Width:").Append(c.Width).Append(';');
				if (!string.IsNullOrEmpty(c.Name)) sb.Append("Name:\"").Append(c.Name).Append("\";");
				if (!string.IsNullOrEmpty(c.Caption)) sb.Append("Caption:\"").Append(c.Caption).Append("\";");
				if (!c.Visible) sb.Append("Visible:False;");
				if (!c.AllowEditing) sb.Append("AllowEditing:False;");
				if (c.DataType != null) sb.Append("DataType:").Append(c.DataType.FullName).Append(';');
				if (!string.IsNullOrEmpty(c.Format)) sb.Append("Format:\"").Append(c.Format).Append("\";");
				sb.Append("TextAlign:").Append(c.TextAlign).Append(";}\t");
			}
			return sb.ToString();
		}

		/// <summary>Reads "Name{Key:Value;...}" entries: each names a style (made if missing) and sets its colours, font, format and alignment.</summary>
		void CzytajStyleInfo(string info)
		{
			if (string.IsNullOrEmpty(info)) return;
			int i = 0;
			while (i < info.Length)
			{
				int klamra = info.IndexOf('{', i);
				if (klamra < 0) break;
				string nazwa = info.Substring(i, klamra - i).Trim('\t', ' ', '\r', '\n');
				int koniec = ZnajdzKoniec(info, klamra + 1);
				string wlasc = info.Substring(klamra + 1, koniec - klamra - 1);
				i = koniec + 1;
				if (nazwa.Length == 0) continue;
				CellStyle s = styles.Add(nazwa);
				foreach (KeyValuePair<string, string> p in Pary(wlasc))
				{
					try
					{
						switch (p.Key)
						{
							case "BackColor": s.BackColor = CzytajKolor(p.Value); break;
							case "ForeColor": s.ForeColor = CzytajKolor(p.Value); break;
							case "Font": s.Font = (Font)new FontConverter().ConvertFromInvariantString(p.Value); break;
							case "Format": s.Format = p.Value; break;
							case "TextAlign": TextAlignEnum ta; if (Enum.TryParse(p.Value, true, out ta)) s.TextAlign = ta; break;
							case "WordWrap": s.WordWrap = string.Equals(p.Value, "True", StringComparison.OrdinalIgnoreCase); break;
						}
					}
					catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException) { }
				}
			}
		}

		static Color CzytajKolor(string s)
		{
			string[] czesci = s.Split(',');
			if (czesci.Length == 3)
				return Color.FromArgb(int.Parse(czesci[0].Trim()), int.Parse(czesci[1].Trim()), int.Parse(czesci[2].Trim()));
			if (czesci.Length == 4)
				return Color.FromArgb(int.Parse(czesci[0].Trim()), int.Parse(czesci[1].Trim()), int.Parse(czesci[2].Trim()), int.Parse(czesci[3].Trim()));
			return Color.FromName(s.Trim());
		}

		#endregion

		#region The DataGridView

		public void BeginInit() { inicjalizacja++; }

		public void EndInit()
		{
			if (inicjalizacja > 0) inicjalizacja--;
			if (inicjalizacja == 0 && dataSource != null && lista == null)
				SetDataBinding(dataSource, dataMember);
			Przebuduj();
		}

		/// <summary>Repaints the cells (values or styles changed, layout kept).</summary>
		internal void OdswiezWidok()
		{
			if (dgv != null && redraw) dgv.Invalidate();
		}

		public override void Refresh()
		{
			Przebuduj();
			base.Refresh();
		}

		/// <summary>Rebuilds the DataGridView's columns and rows from the model.</summary>
		internal void Przebuduj()
		{
			if (dgv == null || rows == null || cols == null || styles == null) return;
			if (!redraw || wPrzebudowie || inicjalizacja > 0) { przebudowa = true; return; }
			przebudowa = false;
			wPrzebudowie = true;
			int staryWiersz = -1, staraKolumna = -1;
			DataGridViewCell biezaca = dgv.CurrentCell;
			if (biezaca != null && biezaca.RowIndex < mapaWierszy.Count && biezaca.ColumnIndex < mapaKolumn.Count)
			{
				staryWiersz = mapaWierszy[biezaca.RowIndex];
				staraKolumna = mapaKolumn[biezaca.ColumnIndex];
			}
			try
			{
				// A cursor on the new-row line leaves it as a cancelled edit (Mono, else, brings no new-row line back).
				if (dgv.IsCurrentCellInEditMode || biezaca != null && biezaca.RowIndex == dgv.NewRowIndex) dgv.CancelEdit();
				dgv.AllowUserToAddRows = false;
				dgv.RowCount = 0;
				mapaKolumn.Clear();
				for (int i = cols.Fixed > 0 ? 1 : 0; i < cols.Count; i++) mapaKolumn.Add(i);
				while (dgv.Columns.Count > mapaKolumn.Count) dgv.Columns.RemoveAt(dgv.Columns.Count - 1);
				for (int i = 0; i < mapaKolumn.Count; i++)
				{
					Column c = cols[mapaKolumn[i]];
					bool lista = c.DataMap != null || !string.IsNullOrEmpty(c.ComboList);
					bool pole = c.DataType == typeof(bool) && !lista;
					DataGridViewColumn dc = i < dgv.Columns.Count ? dgv.Columns[i] : null;
					Type rodzaj = pole ? typeof(DataGridViewCheckBoxColumn) : lista ? typeof(DataGridViewComboBoxColumn) : typeof(DataGridViewTextBoxColumn);
					if (dc == null || dc.GetType() != rodzaj)
					{
						DataGridViewColumn nowa = pole ? new DataGridViewCheckBoxColumn() : lista ? (DataGridViewColumn)new DataGridViewComboBoxColumn() : new DataGridViewTextBoxColumn();
						nowa.SortMode = DataGridViewColumnSortMode.Programmatic;
						if (dc == null) dgv.Columns.Add(nowa);
						else { dgv.Columns.RemoveAt(i); dgv.Columns.Insert(i, nowa); }
						dc = nowa;
					}
					DataGridViewComboBoxColumn combo = dc as DataGridViewComboBoxColumn;
					if (combo != null)
					{
						combo.Items.Clear();
						combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
						if (c.DataMap != null)
							foreach (DictionaryEntry de in c.DataMap) combo.Items.Add(de.Value == null ? "" : de.Value.ToString());
						else
							foreach (string s in c.ComboList.Split('|')) combo.Items.Add(s.TrimStart('.'));
					}
					dc.Name = string.IsNullOrEmpty(c.Name) ? "c" + mapaKolumn[i] : c.Name;
					dc.HeaderText = rows.Fixed > 0 ? Convert.ToString(GetData(0, mapaKolumn[i])) : "";
					dc.Width = Math.Max(c.WidthDisplay, dc.MinimumWidth);
					dc.Visible = c.Visible;
					dc.ReadOnly = !allowEditing || !c.AllowEditing || c.Wlasciwosc != null && c.Wlasciwosc.IsReadOnly;
					dc.Frozen = mapaKolumn[i] < cols.Fixed || mapaKolumn[i] - cols.Fixed < cols.Frozen;
					dc.AutoSizeMode = extendLastCol && i == mapaKolumn.Count - 1 ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
					dc.Resizable = c.AllowResizing || AllowResizing != AllowResizingEnum.None ? DataGridViewTriState.True : DataGridViewTriState.False;
				}
				dgv.ColumnHeadersVisible = rows.Fixed > 0;
				dgv.RowHeadersVisible = cols.Fixed > 0 && cols[0].Visible;
				if (cols.Fixed > 0 && cols[0].Width > 0) dgv.RowHeadersWidth = Math.Max(cols[0].Width, 4);
				if (rows.Fixed > 0 && rows[0].Height > 0) dgv.ColumnHeadersHeight = Math.Max(rows[0].Height, 4);
				else if (rows.Fixed > 0) dgv.ColumnHeadersHeight = Math.Max(rows.DefaultSize + 2, 4);
				// Mono draws no text in a DataGridView row lower than the font's height + 5, and cuts off "_" below + 6.
				dgv.RowTemplate.Height = Math.Max(rows.DefaultSize, Font.Height + 6);
				mapaWierszy.Clear();
				bool ukryte = false;
				int poziomZwiniecia = int.MaxValue;
				for (int i = rows.Fixed > 0 ? 1 : 0; i < rows.Count; i++)
				{
					Row r = rows[i];
					if (r.IsNode && r.Node.Level <= poziomZwiniecia) { ukryte = false; poziomZwiniecia = int.MaxValue; }
					if (!ukryte && r.Visible) mapaWierszy.Add(i);
					if (r.IsNode && r.Node.Collapsed && !ukryte) { ukryte = true; poziomZwiniecia = r.Node.Level; }
				}
				// A DataGridView without columns holds no rows (Mono throws on RowCount > 0 then).
				int wierszy = mapaKolumn.Count > 0 ? mapaWierszy.Count : 0;
				dgv.RowCount = wierszy;
				dgv.AllowUserToAddRows = allowAddNew && mapaKolumn.Count > 0;
				for (int i = 0; i < wierszy; i++)
				{
					Row r = rows[mapaWierszy[i]];
					dgv.Rows[i].Height = r.Height >= 0 ? Math.Max(r.Height, 2) : dgv.RowTemplate.Height;
					if (!r.AllowEditing || mapaWierszy[i] < rows.Fixed) dgv.Rows[i].ReadOnly = true;
					if (mapaWierszy[i] < rows.Fixed || mapaWierszy[i] - rows.Fixed < rows.Frozen) dgv.Rows[i].Frozen = true;
				}
				dgv.ClearSelection();
			}
			finally
			{
				wPrzebudowie = false;
			}
			UstawKursor(staryWiersz, staraKolumna);
			// A cursor the rebuild put on a cell (the first binding puts it on the first row) has moved as well.
			if (dgv.CurrentCell != null) Dgv_CurrentCellChanged(dgv, EventArgs.Empty);
			dgv.Invalidate();
		}

		/// <summary>Puts the cursor back on its row (model indexes) after the DataGridView's rows were made again.</summary>
		internal void UstawKursor(int staryWiersz, int staraKolumna)
		{
			if (staryWiersz >= 0)
			{
				int dr = Math.Min(Math.Max(mapaWierszy.IndexOf(staryWiersz) < 0 ? Math.Min(staryWiersz, mapaWierszy.Count - 1) : mapaWierszy.IndexOf(staryWiersz), 0), mapaWierszy.Count - 1);
				// The cursor rests on no fixed row (fixed rows after the first are DataGridView rows too): from one it
				// goes to the data row of the bound list's position, else to the first data row.
				if (dr >= 0 && mapaWierszy[dr] < rows.Fixed)
				{
					int poz = menedzer != null ? menedzer.Position : -1;
					int d = mapaWierszy.FindIndex(w => w >= rows.Fixed && rows[w].IndeksDanych == poz);
					if (d < 0) d = mapaWierszy.FindIndex(w => w >= rows.Fixed);
					if (d >= 0) dr = d;
				}
				if (dr >= 0 && mapaKolumn.Count > 0)
				{
					int dc = Math.Max(mapaKolumn.IndexOf(staraKolumna), 0);
					if (dgv.Columns[dc].Visible)
					{
						synchronizacja = true;
						try { dgv.CurrentCell = dgv.Rows[dr].Cells[dc]; }
						catch (InvalidOperationException) { }
						catch (ArgumentOutOfRangeException) { }
						finally { synchronizacja = false; }
					}
				}
			}
		}

		void Dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= mapaWierszy.Count || e.ColumnIndex < 0 || e.ColumnIndex >= mapaKolumn.Count) return;
			int r = mapaWierszy[e.RowIndex], c = mapaKolumn[e.ColumnIndex];
			if (dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
			{
				object v = GetData(r, c);
				e.Value = v is bool ? v : (object)false;
			}
			else
				e.Value = GetDataDisplay(r, c);
		}

		void Dgv_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= mapaWierszy.Count || e.ColumnIndex < 0 || e.ColumnIndex >= mapaKolumn.Count) return;
			int r = mapaWierszy[e.RowIndex], c = mapaKolumn[e.ColumnIndex];
			object v = e.Value;
			Column k = cols[c];
			if (k.DataMap != null && v != null)
				foreach (DictionaryEntry de in k.DataMap)
					if (string.Equals(Convert.ToString(de.Value), v.ToString(), StringComparison.CurrentCulture)) { v = de.Key; break; }
			synchronizacja = true;
			try { SetData(r, c, v); }
			finally { synchronizacja = false; }
		}

		void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= mapaWierszy.Count || e.ColumnIndex < 0 || e.ColumnIndex >= mapaKolumn.Count) return;
			int r = mapaWierszy[e.RowIndex], c = mapaKolumn[e.ColumnIndex];
			CellStyle s = StylKomorki(r, c);
			e.CellStyle.BackColor = s.BackColor;
			e.CellStyle.ForeColor = s.ForeColor;
			e.CellStyle.Font = s.Font;
			e.CellStyle.WrapMode = s.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
			e.CellStyle.Alignment = Wyrownanie(s.TextAlign == TextAlignEnum.GeneralCenter ? cols[c].TextAlign : s.TextAlign, GetData(r, c));
			e.CellStyle.SelectionBackColor = styles.Highlight.BackColor;
			e.CellStyle.SelectionForeColor = styles.Highlight.ForeColor;
			if (s.Display == DisplayEnum.None || s.Display == DisplayEnum.ImageOnly)
			{
				if (!(e.Value is bool)) e.Value = "";
				e.FormattingApplied = true;
			}
		}

		/// <summary>The style a cell is drawn with, alternate rows included.</summary>
		CellStyle StylKomorki(int r, int c)
		{
			CellStyle s = GetCellStyleDisplay(r, c);
			if (s == styles.Normal && ((r - rows.Fixed) % 2) == 1 && styles.Alternate != null && styles.Alternate.BackColor != styles.Normal.BackColor)
				s = styles.Alternate;
			return s;
		}

		static DataGridViewContentAlignment Wyrownanie(TextAlignEnum ta, object v)
		{
			switch (ta)
			{
				case TextAlignEnum.LeftTop: return DataGridViewContentAlignment.TopLeft;
				case TextAlignEnum.LeftCenter: return DataGridViewContentAlignment.MiddleLeft;
				case TextAlignEnum.LeftBottom: return DataGridViewContentAlignment.BottomLeft;
				case TextAlignEnum.CenterTop: return DataGridViewContentAlignment.TopCenter;
				case TextAlignEnum.CenterCenter: return DataGridViewContentAlignment.MiddleCenter;
				case TextAlignEnum.CenterBottom: return DataGridViewContentAlignment.BottomCenter;
				case TextAlignEnum.RightTop: return DataGridViewContentAlignment.TopRight;
				case TextAlignEnum.RightCenter: return DataGridViewContentAlignment.MiddleRight;
				case TextAlignEnum.RightBottom: return DataGridViewContentAlignment.BottomRight;
				default:
					bool liczba = v != null && !(v is string) && !(v is bool) && !(v is DateTime) && v is IConvertible;
					if (ta == TextAlignEnum.GeneralTop) return liczba ? DataGridViewContentAlignment.TopRight : DataGridViewContentAlignment.TopLeft;
					if (ta == TextAlignEnum.GeneralBottom) return liczba ? DataGridViewContentAlignment.BottomRight : DataGridViewContentAlignment.BottomLeft;
					return liczba ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
			}
		}

		void Dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (drawMode != DrawModeEnum.OwnerDraw || OwnerDrawCell == null && GetType() == typeof(C1FlexGrid)) return;
			int r = e.RowIndex < 0 ? (rows.Fixed > 0 ? 0 : -1) : (e.RowIndex < mapaWierszy.Count ? mapaWierszy[e.RowIndex] : -1);
			int c = e.ColumnIndex < 0 ? (cols.Fixed > 0 ? 0 : -1) : (e.ColumnIndex < mapaKolumn.Count ? mapaKolumn[e.ColumnIndex] : -1);
			if (r < 0 || c < 0) return;
			CellStyle styl = r < rows.Fixed || c < cols.Fixed ? styles.Fixed : StylKomorki(r, c);
			if ((e.State & DataGridViewElementStates.Selected) != 0 && r >= rows.Fixed && c >= cols.Fixed) styl = styles.Highlight;
			string tekst = GetDataDisplay(r, c);
			OwnerDrawCellEventArgs a = new OwnerDrawCellEventArgs(this, e.Graphics, r, c, e.CellBounds, styl, tekst, null);
			OnOwnerDrawCell(a);
			if (a.Handled)
			{
				e.Handled = true;
				return;
			}
			if (a.Narysowano || a.Style != styl || a.Text != tekst || a.Image != null)
			{
				RysujKomorke(e.Graphics, r, c, e.CellBounds, a.Style ?? styl, a.Text, a.Image, DrawCellFlags.All);
				e.Handled = true;
			}
		}

		/// <summary>Draws a cell's background, border and content (text and image) with the given style.</summary>
		internal void RysujKomorke(Graphics g, int row, int col, Rectangle bounds, CellStyle style, string text, Image image, DrawCellFlags flags)
		{
			if (g == null) return;
			if (style == null) style = styles.Normal;
			if ((flags & DrawCellFlags.Background) != 0)
				using (SolidBrush b = new SolidBrush(style.BackColor))
					g.FillRectangle(b, bounds);
			if ((flags & DrawCellFlags.Border) != 0)
				using (Pen p = new Pen(dgv.GridColor))
				{
					g.DrawLine(p, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
					g.DrawLine(p, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
				}
			if ((flags & DrawCellFlags.Content) == 0 || style.Display == DisplayEnum.None) return;
			Rectangle wnetrze = new Rectangle(bounds.Left + style.Margins.Left, bounds.Top + style.Margins.Top,
				Math.Max(bounds.Width - style.Margins.Left - style.Margins.Right, 0), Math.Max(bounds.Height - style.Margins.Top - style.Margins.Bottom, 0));
			if (image != null && style.Display != DisplayEnum.TextOnly)
			{
				g.DrawImage(image, wnetrze.Left, wnetrze.Top + (wnetrze.Height - image.Height) / 2, image.Width, image.Height);
				if (style.Display != DisplayEnum.Overlay) { wnetrze.X += image.Width + 2; wnetrze.Width = Math.Max(wnetrze.Width - image.Width - 2, 0); }
			}
			object v = row >= rows.Fixed ? GetData(row, col) : null;
			if (v is bool && image == null && col < cols.Count && cols[col].DataType == typeof(bool) && cols[col].DataMap == null && string.IsNullOrEmpty(cols[col].ComboList) && text == GetDataDisplay(row, col))
			{
				// A boolean cell shows its check box, as in the grid's own drawing.
				ControlPaint.DrawCheckBox(g, new Rectangle(wnetrze.Left + (wnetrze.Width - 13) / 2, wnetrze.Top + (wnetrze.Height - 13) / 2, 13, 13),
					(bool)v ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
				return;
			}
			if (!string.IsNullOrEmpty(text) && style.Display != DisplayEnum.ImageOnly)
			{
				TextFormatFlags tf = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | (style.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
				DataGridViewContentAlignment w = Wyrownanie(style.TextAlign == TextAlignEnum.GeneralCenter && col >= 0 && col < cols.Count ? cols[col].TextAlign : style.TextAlign, GetData(row, col));
				string nw = w.ToString();
				tf |= nw.EndsWith("Right") ? TextFormatFlags.Right : nw.EndsWith("Center") ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
				tf |= nw.StartsWith("Top") ? TextFormatFlags.Top : nw.StartsWith("Bottom") ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
				TextRenderer.DrawText(g, text, style.Font, wnetrze, style.ForeColor, tf);
			}
		}

		void Dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex >= mapaWierszy.Count || e.ColumnIndex >= mapaKolumn.Count) return;
			int r = mapaWierszy[e.RowIndex], c = mapaKolumn[e.ColumnIndex];
			// Mono begins the edit again on the same key while the outside editor is pending.
			if (rows[r].IsNode && rows[r].Element == null || edytorCzeka) { e.Cancel = true; return; }
			if (edytorPokazany != null && !ZakonczEdytor(true)) { e.Cancel = true; return; }
			edytorZewnetrzny = cols[c].Editor;
			RowColEventArgs a = new RowColEventArgs(r, c);
			OnBeforeEdit(a);
			if (a.Cancel) { e.Cancel = true; return; }
			a = new RowColEventArgs(r, c);
			OnStartEdit(a);
			if (a.Cancel) { e.Cancel = true; return; }
			if (edytorZewnetrzny != null)
			{
				e.Cancel = true;
				Control ed = edytorZewnetrzny;
				edytorCzeka = true;
				znakEdytora = null;
				BeginInvoke((MethodInvoker)delegate { PokazEdytor(ed, r, c); });
				return;
			}
			OnSetupEditor(new RowColEventArgs(r, c));
		}

		void Dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			e.Control.TextChanged -= Edytor_TextChanged;
			e.Control.TextChanged += Edytor_TextChanged;
			e.Control.KeyDown -= Edytor_KeyDown;
			e.Control.KeyDown += Edytor_KeyDown;
			e.Control.KeyPress -= Edytor_KeyPress;
			e.Control.KeyPress += Edytor_KeyPress;
		}

		void Edytor_TextChanged(object sender, EventArgs e) { if (dgv.IsCurrentCellInEditMode) OnChangeEdit(e); }
		void Edytor_KeyDown(object sender, KeyEventArgs e) { if (dgv.IsCurrentCellInEditMode) { KeyEditEventArgs a = new KeyEditEventArgs(Row, Col, e.KeyData); OnKeyDownEdit(a); e.Handled = a.Handled; } }
		void Edytor_KeyPress(object sender, KeyPressEventArgs e) { if (dgv.IsCurrentCellInEditMode) { KeyPressEditEventArgs a = new KeyPressEditEventArgs(Row, Col, e.KeyChar); OnKeyPressEdit(a); e.Handled = a.Handled; } }

		void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (!dgv.IsCurrentCellInEditMode || e.RowIndex >= mapaWierszy.Count || e.ColumnIndex >= mapaKolumn.Count) return;
			ValidateEditEventArgs a = new ValidateEditEventArgs(mapaWierszy[e.RowIndex], mapaKolumn[e.ColumnIndex], Convert.ToString(e.FormattedValue));
			OnValidateEdit(a);
			if (a.Cancel) e.Cancel = true;
		}

		void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= mapaWierszy.Count || e.ColumnIndex >= mapaKolumn.Count) return;
			int r = mapaWierszy[e.RowIndex], c = mapaKolumn[e.ColumnIndex];
			OnLeaveEdit(new RowColEventArgs(r, c));
			OnAfterEdit(new RowColEventArgs(r, c));
		}

		void Dgv_CurrentCellChanged(object sender, EventArgs e)
		{
			if (wPrzebudowie) return;
			CellRange nowy = Selection;
			if (nowy.r1 == poprzedniZakres.r1 && nowy.c1 == poprzedniZakres.c1 && poprzedniZakres.Siatka != null) return;
			CellRange stary = poprzedniZakres;
			poprzedniZakres = nowy;
			if (!synchronizacja && menedzer != null && nowy.r1 >= rows.Fixed && nowy.r1 < rows.Count)
			{
				int poz = rows[nowy.r1].IndeksDanych;
				if (poz >= 0 && poz < menedzer.Count && menedzer.Position != poz)
				{
					synchronizacja = true;
					try { menedzer.Position = poz; }
					// The new-row line that the cursor only passed (nothing typed: still the grid's new-row line) goes without a word.
					catch (DataException ex) { OdrzucNowyWiersz(dgv.NewRowIndex == mapaWierszy.Count - 1 ? null : ex); }
					finally { synchronizacja = false; }
				}
			}
			zmianyKursora++;
			OnAfterRowColChange(new RangeEventArgs(stary, nowy));
			OnRowColChange(EventArgs.Empty);
		}

		void Dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (AllowSorting == AllowSortingEnum.None || e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= mapaKolumn.Count) return;
			int c = mapaKolumn[e.ColumnIndex];
			DataGridViewColumn dc = dgv.Columns[e.ColumnIndex];
			SortFlags kierunek = dc.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortFlags.Descending : SortFlags.Ascending;
			SortColEventArgs a = new SortColEventArgs(c, kierunek);
			OnBeforeSort(a);
			if (a.Cancel) return;
			if (!a.Handled) Sort(a.Order, c);
			foreach (DataGridViewColumn k in dgv.Columns) k.HeaderCell.SortGlyphDirection = SortOrder.None;
			int dcn = mapaKolumn.IndexOf(c);
			if (dcn >= 0 && showSort) dgv.Columns[dcn].HeaderCell.SortGlyphDirection = (a.Order & SortFlags.Descending) != 0 ? SortOrder.Descending : SortOrder.Ascending;
			OnAfterSort(a);
		}

		void Dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (wPrzebudowie || e.Column.Index >= mapaKolumn.Count) return;
			Column c = cols[mapaKolumn[e.Column.Index]];
			if (c.Width != e.Column.Width && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
			{
				wPrzebudowie = true;
				try { c.Width = e.Column.Width; }
				finally { wPrzebudowie = false; przebudowa = false; }
				OnAfterResizeColumn(new RowColEventArgs(-1, c.Index));
			}
		}

		protected virtual void OnAfterResizeColumn(RowColEventArgs e) { if (AfterResizeColumn != null) AfterResizeColumn(this, e); }

		/// <summary>What Enter and Tab do, as set by KeyActionEnter and KeyActionTab.</summary>
		internal bool KlawiszAkcji(Keys klawisz)
		{
			Keys k = klawisz & Keys.KeyCode;
			if (k != Keys.Enter && k != Keys.Tab || (klawisz & (Keys.Control | Keys.Alt)) != 0) return false;
			bool wstecz = (klawisz & Keys.Shift) != 0;
			if (dgv.IsCurrentCellInEditMode && !dgv.EndEdit()) return true;
			// The action as the window leaves it after the edit (AfterEdit may set it and the column, and start the next
			// editor: one in which nothing was typed yet is left as the cursor moves on).
			KeyActionEnum akcja = k == Keys.Enter ? KeyActionEnter : KeyActionTab;
			if (dgv.IsCurrentCellInEditMode && !dgv.IsCurrentCellDirty) dgv.CancelEdit();
			int dr = dgv.CurrentCell == null ? -1 : dgv.CurrentCell.RowIndex, dc = dgv.CurrentCell == null ? -1 : dgv.CurrentCell.ColumnIndex;
			switch (akcja)
			{
				case KeyActionEnum.None:
					if (k == Keys.Tab) { WyjdzZSiatki(wstecz); return true; }
					Form forma = FindForm();
					if (forma != null && forma.AcceptButton != null) forma.AcceptButton.PerformClick();
					return true;
				case KeyActionEnum.MoveDown:
					if (dr >= 0 && dr + 1 < dgv.RowCount) dgv.CurrentCell = dgv.Rows[dr + 1].Cells[dc];
					return true;
				default:
					if (dr < 0) return false;
					int ndr = dr, ndc = dc;
					do
					{
						ndc += wstecz ? -1 : 1;
						if (ndc >= dgv.ColumnCount) { ndc = 0; ndr++; }
						if (ndc < 0) { ndc = dgv.ColumnCount - 1; ndr--; }
					}
					while (ndr >= 0 && ndr < dgv.RowCount && !dgv.Columns[ndc].Visible);
					if (ndr < 0 || ndr >= dgv.RowCount)
					{
						if (akcja == KeyActionEnum.MoveAcrossOut || akcja == KeyActionEnum.CycleOut)
						{
							WyjdzZSiatki(wstecz);
							return true;
						}
						ndr = ndr < 0 ? dgv.RowCount - 1 : 0;
					}
					dgv.CurrentCell = dgv.Rows[ndr].Cells[ndc];
					return true;
			}
		}

		/// <summary>Moves the focus to the control after (or before) the grid in its window's tab order, past the grid's own parts.</summary>
		void WyjdzZSiatki(bool wstecz)
		{
			Form f = FindForm();
			if (f == null) return;
			Control ostatni = this, c;
			while (!wstecz && (c = f.GetNextControl(ostatni, true)) != null && Contains(c)) ostatni = c;
			f.SelectNextControl(ostatni, !wstecz, true, true, true);
		}

		/// <summary>The DataGridView that shows the grid; it hands Enter and Tab to the grid's key actions.</summary>
		sealed class SiatkaWewnetrzna : DataGridView
		{
			readonly C1FlexGrid wlasciciel;

			public SiatkaWewnetrzna(C1FlexGrid wlasciciel) { this.wlasciciel = wlasciciel; DoubleBuffered = true; }

			/// <summary>Mono's DataGridView puts the cursor on its first row when its handle is made: it goes back to its row.</summary>
			protected override void OnHandleCreated(EventArgs e)
			{
				int wiersz = wlasciciel.Row, kolumna = wlasciciel.Col;
				base.OnHandleCreated(e);
				if (wiersz < 0) { wiersz = wlasciciel.Row; kolumna = wlasciciel.Col; }
				wlasciciel.UstawKursor(wiersz, kolumna);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				C1.Pomocnicze.Listy.WierszNaglowka(this, e);
			}

			protected override bool ProcessDialogKey(Keys keyData)
			{
				if (wlasciciel.KlawiszAkcji(keyData)) return true;
				return base.ProcessDialogKey(keyData);
			}

			protected override bool ProcessDataGridViewKey(KeyEventArgs e)
			{
				if (wlasciciel.KlawiszAkcji(e.KeyData)) return true;
				return base.ProcessDataGridViewKey(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (listaZmian != null) listaZmian.ListChanged -= Lista_ListChanged;
				if (menedzer != null) menedzer.PositionChanged -= Menedzer_PositionChanged;
				listaZmian = null;
				menedzer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>Mono raises Enter again when the focus moves between the grid and its cell editor: Enter comes once, till Leave.</summary>
		bool wejscie;
		protected override void OnEnter(EventArgs e) { if (wejscie) return; wejscie = true; base.OnEnter(e); }
		protected override void OnLeave(EventArgs e)
		{
			wejscie = false;
			// Leaving the grid (e.g. for the window's save button) leaves its new row too: it is committed (not the new-row line).
			DataRowView nowy = Row < rows.Fixed || dgv.CurrentCell.RowIndex == dgv.NewRowIndex ? null : rows[Row].Element as DataRowView;
			if (nowy != null && nowy.IsNew)
				try { nowy.EndEdit(); }
				catch (DataException ex) { OdrzucNowyWiersz(ex); }
			base.OnLeave(e);
		}

		/// <summary>A new row that the data refuses when the cursor leaves it (a repeated or empty key) is dropped with a message (none: without).</summary>
		void OdrzucNowyWiersz(DataException ex)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				foreach (Row w in rows.Lista.ToArray())
					if (w.Element is DataRowView { IsNew: true } nowy) nowy.CancelEdit();
				if (ex != null) MessageBox.Show(FindForm(), ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			});
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (dgv != null && !dgv.Focused) dgv.Focus();
		}

		#endregion
	}
}
