// Stand-in for ComponentOne C1TrueDBGrid (not served by any registry): a bound data grid built on
// a DataGridView. It binds to a DataTable, DataView, DataSet member or BindingSource (sharing the
// form's currency, so Row follows the BindingSource), names its columns after the data fields,
// keeps the selected rows, sorts on grouped columns, and raises RowColChange and FilterChange
// when the DataGridView's matching events fire. The filter bar (FilterBar) is a row of text
// boxes above the columns: typed text filters the bound rows by that column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
	public enum MultiSelectEnum { None, Simple, Extended }
	public enum MarqueeEnum { DottedCellBorder, SolidCellBorder, HighlightCell, HighlightRow, HighlightRowRaiseCell, NoMarquee, FloatingEditor, DottedRowBorder }
	public enum OperationResultEnum { None, Error }
	public enum DataViewEnum { Normal, Inverted, Form, GroupBy, MultipleLines, Hierarchical, MultipleLinesFixed }
	public enum OutlineModeEnum { StartExpanded, StartCollapsed }

	public delegate void RowColChangeEventHandler(object sender, RowColChangeEventArgs e);
	public delegate void GroupTextEventHandler(object sender, GroupTextEventArgs e);

	/// <summary>The row and column the cursor left.</summary>
	public class RowColChangeEventArgs : EventArgs
	{
		public RowColChangeEventArgs(int lastRow, int lastCol) { LastRow = lastRow; LastCol = lastCol; }
		public int LastRow { get; private set; }
		public int LastCol { get; private set; }
	}

	/// <summary>The text of a group header row: GroupText is the group's value, Text what is shown.</summary>
	public class GroupTextEventArgs : EventArgs
	{
		public GroupTextEventArgs(C1DataColumn col, string groupText) { Col = col; GroupText = groupText; Text = groupText; }
		public C1DataColumn Col { get; private set; }
		public string GroupText { get; private set; }
		public string Text { get; set; }
	}

	/// <summary>Settings of a grouped column's header rows.</summary>
	public class GroupInfo
	{
		public string HeaderText { get; set; }
		public OutlineModeEnum OutlineMode { get; set; }
	}

	/// <summary>A column of the grid bound to a data field.</summary>
	public class C1DataColumn
	{
		readonly C1TrueDBGrid siatka;
		internal DataGridViewColumn Kolumna;
		readonly GroupInfo groupInfo = new GroupInfo();
		internal C1DataColumn(C1TrueDBGrid siatka, DataGridViewColumn kolumna) { this.siatka = siatka; Kolumna = kolumna; }

		public string DataField { get { return Kolumna.DataPropertyName; } set { Kolumna.DataPropertyName = value; } }
		public string Caption { get { return Kolumna.HeaderText; } set { Kolumna.HeaderText = value; } }
		public string NumberFormat { get { return Kolumna.DefaultCellStyle.Format; } set { Kolumna.DefaultCellStyle.Format = value; } }
		public GroupInfo GroupInfo { get { return groupInfo; } }

		/// <summary>The value in the current row.</summary>
		public object Value
		{
			get { DataGridViewRow r = siatka.Widok.CurrentRow; return r == null ? null : r.Cells[Kolumna.Index].Value; }
			set { DataGridViewRow r = siatka.Widok.CurrentRow; if (r != null) r.Cells[Kolumna.Index].Value = value; }
		}

		public string Text { get { object v = Value; return v == null ? "" : Convert.ToString(v); } }
	}

	/// <summary>The grid's columns, by index or data field name.</summary>
	public class C1DataColumnCollection : IEnumerable<C1DataColumn>
	{
		readonly C1TrueDBGrid siatka;
		internal C1DataColumnCollection(C1TrueDBGrid siatka) { this.siatka = siatka; }
		IEnumerable<C1DataColumn> Kolumny { get { return siatka.Widok.Columns.Cast<DataGridViewColumn>().Select(k => siatka.Kolumna(k)); } }
		public int Count { get { return siatka.Widok.Columns.Count; } }
		public C1DataColumn this[int index] { get { return siatka.Kolumna(siatka.Widok.Columns[index]); } }
		public C1DataColumn this[string name]
		{
			get { return Kolumny.FirstOrDefault(k => string.Equals(k.DataField, name, StringComparison.OrdinalIgnoreCase) || string.Equals(k.Kolumna.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}
		public IEnumerator<C1DataColumn> GetEnumerator() { return Kolumny.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>The columns the rows are grouped by (GroupBy view): the rows are kept sorted on them.</summary>
	public class GroupedColumnCollection : IEnumerable<C1DataColumn>
	{
		readonly C1TrueDBGrid siatka;
		readonly List<C1DataColumn> kolumny = new List<C1DataColumn>();
		internal GroupedColumnCollection(C1TrueDBGrid siatka) { this.siatka = siatka; }
		public int Count { get { return kolumny.Count; } }
		public C1DataColumn this[int index] { get { return kolumny[index]; } }
		public int Add(C1DataColumn col) { if (col != null && !kolumny.Contains(col)) kolumny.Add(col); siatka.Grupuj(); return kolumny.IndexOf(col); }
		public void RemoveAt(int index) { kolumny.RemoveAt(index); siatka.Grupuj(); }
		public void Clear() { kolumny.Clear(); siatka.Grupuj(); }
		public IEnumerator<C1DataColumn> GetEnumerator() { return kolumny.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>A row as seen from a RowsCollection: its data item.</summary>
	public class ViewRow
	{
		internal ViewRow(object bookmark) { RowBookmark = bookmark; }
		public object RowBookmark { get; private set; }
	}

	/// <summary>
	/// A list of grid rows (the selected rows, or all rows of a split). GoTo moves its cursor to the
	/// n-th row of the list; the indexer counts from that cursor.
	/// </summary>
	public class RowsCollection : IEnumerable<ViewRow>
	{
		readonly Func<IList<int>> wiersze;
		readonly C1TrueDBGrid siatka;
		int kursor;
		internal RowsCollection(C1TrueDBGrid siatka, Func<IList<int>> wiersze) { this.siatka = siatka; this.wiersze = wiersze; }
		public int Count { get { return wiersze().Count; } }

		public OperationResultEnum GoTo(int index)
		{
			if (index < 0 || index >= Count) return OperationResultEnum.Error;
			kursor = index;
			return OperationResultEnum.None;
		}

		public ViewRow this[int index]
		{
			get
			{
				IList<int> w = wiersze();
				int i = kursor + index;
				if (i < 0 || i >= w.Count) throw new ArgumentOutOfRangeException("index");
				DataGridViewRow r = siatka.Widok.Rows[w[i]];
				return new ViewRow(r.DataBoundItem);
			}
		}

		public IEnumerator<ViewRow> GetEnumerator()
		{
			foreach (int i in wiersze()) yield return new ViewRow(siatka.Widok.Rows[i].DataBoundItem);
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>A split (a scrolling part) of the grid; the stand-in has one showing all rows.</summary>
	public class Split
	{
		readonly RowsCollection rows;
		internal Split(C1TrueDBGrid siatka) { rows = new RowsCollection(siatka, () => Enumerable.Range(0, siatka.Widok.RowCount).ToList()); }
		public RowsCollection Rows { get { return rows; } }
	}

	public class SplitCollection : IEnumerable<Split>
	{
		readonly Split split;
		internal SplitCollection(C1TrueDBGrid siatka) { split = new Split(siatka); }
		public int Count { get { return 1; } }
		public Split this[int index] { get { if (index != 0) throw new ArgumentOutOfRangeException("index"); return split; } }
		public Split this[int row, int col] { get { return this[row + col]; } }
		public IEnumerator<Split> GetEnumerator() { yield return split; }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class PreviewInfo
	{
		public PreviewInfo() { ZoomFactor = 75; }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public double ZoomFactor { get; set; }
	}

	public class PrintInfo
	{
		public PrintInfo() { PageSettings = new PageSettings(); }
		public PageSettings PageSettings { get; set; }
	}

	/// <summary>A bound grid.</summary>
	public class C1TrueDBGrid : Control, ISupportInitialize
	{
		readonly DataGridView dgv;
		readonly Dictionary<DataGridViewColumn, C1DataColumn> kolumny = new Dictionary<DataGridViewColumn, C1DataColumn>();
		readonly C1DataColumnCollection columns;
		readonly GroupedColumnCollection groupedColumns;
		readonly SplitCollection splits;
		readonly RowsCollection selectedRows;
		readonly List<Image> images = new List<Image>();
		readonly PreviewInfo previewInfo = new PreviewInfo();
		readonly PrintInfo printInfo = new PrintInfo();
		object dataSource;
		string dataMember = "";
		int inicjalizacja;
		int ostatniWiersz = -1, ostatniaKolumna = -1;
		MultiSelectEnum multiSelect = MultiSelectEnum.Simple;
		readonly Panel panelFiltra;
		readonly Dictionary<DataGridViewColumn, TextBox> polaFiltra = new Dictionary<DataGridViewColumn, TextBox>();
		bool filterBar;
		C1TrueDBGrid childGrid;
		string relacjaDziecka;

		public C1TrueDBGrid()
		{
			dgv = new DataGridView
			{
				Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				AutoGenerateColumns = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 22,
			};
			dgv.CurrentCellChanged += Dgv_CurrentCellChanged;
			dgv.DataError += delegate (object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
			dgv.DataBindingComplete += delegate { if (groupedColumns != null && groupedColumns.Count > 0) Grupuj(); };
			dgv.Click += delegate { OnClick(EventArgs.Empty); };
			dgv.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
			dgv.MouseClick += delegate (object s, MouseEventArgs e) { OnMouseClick(e); };
			dgv.MouseDown += delegate (object s, MouseEventArgs e) { C1.Pomocnicze.Listy.WierszNaglowka(dgv, e); };
			dgv.KeyDown += delegate (object s, KeyEventArgs e) { OnKeyDown(e); };
			dgv.KeyPress += delegate (object s, KeyPressEventArgs e) { OnKeyPress(e); };
			Controls.Add(dgv);
			panelFiltra = new Panel { Dock = DockStyle.Top, Height = 21, Visible = false };
			Controls.Add(panelFiltra);
			dgv.ColumnWidthChanged += delegate { UlozPolaFiltra(); };
			dgv.Scroll += delegate { UlozPolaFiltra(); };
			dgv.DataBindingComplete += delegate { if (filterBar) UtworzPolaFiltra(); };
			columns = new C1DataColumnCollection(this);
			groupedColumns = new GroupedColumnCollection(this);
			splits = new SplitCollection(this);
			selectedRows = new RowsCollection(this, () => dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToList());
			Size = new Size(240, 150);
		}

		internal DataGridView Widok { get { return dgv; } }

		internal C1DataColumn Kolumna(DataGridViewColumn k)
		{
			C1DataColumn c;
			if (!kolumny.TryGetValue(k, out c)) { c = new C1DataColumn(this, k); kolumny[k] = c; }
			return c;
		}

		public event RowColChangeEventHandler RowColChange;
		public event EventHandler FilterChange;
		public event GroupTextEventHandler GroupText;

		protected virtual void OnRowColChange(RowColChangeEventArgs e) { if (RowColChange != null) RowColChange(this, e); }
		protected virtual void OnFilterChange(EventArgs e) { if (FilterChange != null) FilterChange(this, e); }
		protected virtual void OnGroupText(GroupTextEventArgs e) { if (GroupText != null) GroupText(this, e); }

		public object DataSource { get { return dataSource; } set { SetDataBinding(value, dataMember, false); } }
		public string DataMember { get { return dataMember; } set { SetDataBinding(dataSource, value, false); } }

		public void SetDataBinding(object dataSource, string dataMember) { SetDataBinding(dataSource, dataMember, false); }

		/// <summary>Binds the grid (holdFields keeps the columns already defined).</summary>
		public void SetDataBinding(object dataSource, string dataMember, bool holdFields)
		{
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? "";
			if (inicjalizacja > 0) return;
			dgv.AutoGenerateColumns = !holdFields || dgv.Columns.Count == 0;
			dgv.DataSource = dataSource;
			dgv.DataMember = this.dataMember;
		}

		public void Rebind() { Rebind(false); }

		/// <summary>Binds again to the same data (holdFields keeps the columns).</summary>
		public void Rebind(bool holdFields)
		{
			object zrodlo = dataSource;
			SetDataBinding(null, dataMember, holdFields);
			SetDataBinding(zrodlo, dataMember, holdFields);
		}

		public void BeginInit() { inicjalizacja++; }
		// The columns of the designer's layout (PropBag) are the grid's columns: no others are generated.
		public void EndInit() { if (inicjalizacja > 0 && --inicjalizacja == 0) SetDataBinding(dataSource, dataMember, dgv.Columns.Count > 0); }

		/// <summary>In GroupBy view, sorts the rows on the grouped columns (the first one first).</summary>
		internal void Grupuj()
		{
			if (DataView != DataViewEnum.GroupBy || groupedColumns == null || groupedColumns.Count == 0) return;
			string sort = string.Join(", ", groupedColumns.Where(c => !string.IsNullOrEmpty(c.DataField)).Select(c => "[" + c.DataField + "]"));
			IList lista = C1.Pomocnicze.Listy.DajListe(dataSource, dataMember);
			System.Data.DataView dv = lista as System.Data.DataView;
			BindingSource bs = dataSource as BindingSource;
			if (bs != null && bs.SupportsSorting) { sort = sort.Replace("[", "").Replace("]", ""); if (bs.Sort != sort) bs.Sort = sort; }
			else if (dv != null && dv.Sort != sort) dv.Sort = sort;
		}

		/// <summary>Index of the current row (-1 when none); setting it moves the cursor and the bound currency.</summary>
		public int Row
		{
			get { return dgv.CurrentCell == null ? -1 : dgv.CurrentCell.RowIndex; }
			set
			{
				if (value < 0 || value >= dgv.RowCount) { dgv.ClearSelection(); return; }
				int c = dgv.CurrentCell != null ? dgv.CurrentCell.ColumnIndex : dgv.Columns.Cast<DataGridViewColumn>().Where(k => k.Visible).Select(k => k.Index).DefaultIfEmpty(-1).First();
				if (c >= 0) dgv.CurrentCell = dgv.Rows[value].Cells[c];
			}
		}

		public int Col
		{
			get { return dgv.CurrentCell == null ? -1 : dgv.CurrentCell.ColumnIndex; }
			set { if (Row >= 0 && value >= 0 && value < dgv.ColumnCount) dgv.CurrentCell = dgv.Rows[Row].Cells[value]; }
		}

		public int RowCount { get { return dgv.RowCount; } }

		/// <summary>The bookmark of a row: its position in the bound list (-1 for no row).</summary>
		public int RowBookmark(int row) { return row >= 0 && row < dgv.RowCount ? row : -1; }

		public object this[int row, int col]
		{
			get { return dgv.Rows[row].Cells[col].Value; }
			set { dgv.Rows[row].Cells[col].Value = value; }
		}

		public object this[int row, string col]
		{
			get { C1DataColumn c = columns[col]; return c == null ? null : dgv.Rows[row].Cells[c.Kolumna.Index].Value; }
			set { C1DataColumn c = columns[col]; if (c != null) dgv.Rows[row].Cells[c.Kolumna.Index].Value = value; }
		}

		public C1DataColumnCollection Columns { get { return columns; } }
		public GroupedColumnCollection GroupedColumns { get { return groupedColumns; } }
		public SplitCollection Splits { get { return splits; } }
		public RowsCollection SelectedRows { get { return selectedRows; } }
		public IList<Image> Images { get { return images; } }
		public PreviewInfo PreviewInfo { get { return previewInfo; } }
		public PrintInfo PrintInfo { get { return printInfo; } }
		string propBag;
		/// <summary>The designer's layout: its data columns (DataCols: field, caption, number format, check box) become the grid's columns,
		/// which a binding with holdFields keeps.</summary>
		public string PropBag
		{
			get { return propBag; }
			set
			{
				propBag = value;
				if (string.IsNullOrEmpty(value) || value.IndexOf("<DataCols>", StringComparison.Ordinal) < 0) return;
				System.Xml.XmlDocument x = new System.Xml.XmlDocument();
				x.LoadXml(value);
				dgv.Columns.Clear();
				foreach (System.Xml.XmlElement k in x.GetElementsByTagName("C1DataColumn"))
				{
					// A column whose value items are presented as a check box shows one.
					DataGridViewColumn kolumna = k["ValueItems"] != null && k["ValueItems"].GetAttribute("Presentation") == "CheckBox" ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					kolumna.Name = kolumna.DataPropertyName = k.GetAttribute("DataField");
					kolumna.HeaderText = k.GetAttribute("Caption");
					kolumna.DefaultCellStyle.Format = k.GetAttribute("NumberFormat");
					dgv.Columns.Add(kolumna);
				}
			}
		}
		public DataViewEnum DataView { get; set; }
		public MarqueeEnum MarqueeStyle { get; set; }

		/// <summary>The grid of a row's related rows: hidden, dropped down under a row by a click on the row's header
		/// (again: closed), closed when the current row changes.</summary>
		public C1TrueDBGrid ChildGrid
		{
			get { return childGrid; }
			set
			{
				childGrid = value;
				if (value == null) return;
				value.Visible = false;
				BindingSource bs = value.DataSource as BindingSource;
				relacjaDziecka = bs != null ? bs.DataMember : null;
				dgv.CurrentCellChanged += delegate { if (childGrid != null) childGrid.Visible = false; };
				dgv.MouseClick += delegate (object s, MouseEventArgs e)
				{
					DataGridView.HitTestInfo h = dgv.HitTest(e.X, e.Y);
					if (childGrid == null || childGrid.Parent == null || h.Type != DataGridViewHitTestType.RowHeader) return;
					if (childGrid.Visible) { childGrid.Visible = false; return; }
					// The related rows of the clicked row: through the relation that the child's BindingSource names, or the
					// row's table's only child relation (Mono drops a relation named before the BindingSource's source is
					// bound, and the BindingSource then lists the parent's rows).
					System.Data.DataRowView w = dgv.Rows[h.RowIndex].DataBoundItem as System.Data.DataRowView;
					if (w == null) return;
					string relacja = !string.IsNullOrEmpty(relacjaDziecka) ? relacjaDziecka : w.Row.Table.ChildRelations.Count == 1 ? w.Row.Table.ChildRelations[0].RelationName : null;
					if (relacja == null) return;
					childGrid.SetDataBinding(w.CreateChildView(relacja), "", true);
					Rectangle r = dgv.GetRowDisplayRectangle(h.RowIndex, true);
					Point p = childGrid.Parent.PointToClient(dgv.PointToScreen(new Point(r.Left + dgv.RowHeadersWidth, r.Bottom)));
					childGrid.Location = new Point(Math.Max(0, Math.Min(p.X, childGrid.Parent.ClientSize.Width - childGrid.Width)), p.Y);
					childGrid.Visible = true;
					childGrid.BringToFront();
				};
			}
		}
		public bool GroupByAreaVisible { get; set; }
		public string GroupByCaption { get; set; }
		public bool MaintainRowCurrency { get; set; }
		public bool AllowColSelect { get; set; }
		public bool AllowRowSelect { get; set; }
		public bool AllowUpdateOnBlur { get; set; }
		public bool EmptyRows { get; set; }
		public int CaptionHeight { get; set; }

		public MultiSelectEnum MultiSelect
		{
			get { return multiSelect; }
			set { multiSelect = value; dgv.MultiSelect = value != MultiSelectEnum.None; }
		}

		public bool AllowUpdate
		{
			get { return !dgv.ReadOnly; }
			set { dgv.ReadOnly = !value; }
		}

		public bool AllowAddNew { get { return dgv.AllowUserToAddRows; } set { dgv.AllowUserToAddRows = value; } }
		public bool AllowDelete { get { return dgv.AllowUserToDeleteRows; } set { dgv.AllowUserToDeleteRows = value; } }

		public bool ExtendRightColumn
		{
			get { return dgv.Columns.Count > 0 && dgv.Columns[dgv.Columns.Count - 1].AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill; }
			set { if (dgv.Columns.Count > 0) dgv.Columns[dgv.Columns.Count - 1].AutoSizeMode = value ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet; }
		}

		public int RowHeight
		{
			get { return dgv.RowTemplate.Height; }
			set { dgv.RowTemplate.Height = Math.Max(value, dgv.Font.Height + 5); foreach (DataGridViewRow r in dgv.Rows) r.Height = dgv.RowTemplate.Height; }
		}

		public BorderStyle BorderStyle { get { return dgv.BorderStyle; } set { dgv.BorderStyle = value; } }

		/// <summary>Shows the filter bar above the columns; hiding it clears the filter.</summary>
		public bool FilterBar
		{
			get { return filterBar; }
			set
			{
				if (filterBar == value) return;
				filterBar = value;
				if (value) UtworzPolaFiltra();
				else
				{
					foreach (TextBox t in polaFiltra.Values) t.Text = "";
					UstawFiltr("");
				}
				panelFiltra.Visible = value;
			}
		}

		void UtworzPolaFiltra()
		{
			panelFiltra.SuspendLayout();
			foreach (TextBox t in polaFiltra.Values) { panelFiltra.Controls.Remove(t); t.Dispose(); }
			polaFiltra.Clear();
			foreach (DataGridViewColumn k in dgv.Columns)
			{
				if (string.IsNullOrEmpty(k.DataPropertyName)) continue;
				TextBox t = new TextBox { BorderStyle = BorderStyle.FixedSingle };
				t.TextChanged += delegate { ZastosujFiltr(); };
				polaFiltra.Add(k, t);
				panelFiltra.Controls.Add(t);
			}
			panelFiltra.ResumeLayout(false);
			UlozPolaFiltra();
		}

		void UlozPolaFiltra()
		{
			if (!filterBar) return;
			foreach (KeyValuePair<DataGridViewColumn, TextBox> p in polaFiltra)
			{
				Rectangle r = p.Key.Index >= 0 && p.Key.Visible ? dgv.GetColumnDisplayRectangle(p.Key.Index, true) : Rectangle.Empty;
				p.Value.Visible = !r.IsEmpty && r.Width > 4;
				if (p.Value.Visible) p.Value.SetBounds(r.Left, 0, r.Width, panelFiltra.Height);
			}
		}

		/// <summary>Filters the rows: each filled box keeps rows whose field holds its text.</summary>
		void ZastosujFiltr()
		{
			System.Data.DataView dv = C1.Pomocnicze.Listy.DajListe(dataSource, dataMember) as System.Data.DataView;
			List<string> warunki = new List<string>();
			foreach (KeyValuePair<DataGridViewColumn, TextBox> p in polaFiltra)
			{
				string tekst = p.Value.Text.Trim();
				string pole = p.Key.DataPropertyName;
				if (tekst.Length == 0 || dv == null || !dv.Table.Columns.Contains(pole)) continue;
				string wzorzec = tekst.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
				string nazwa = "[" + pole.Replace("]", "\\]") + "]";
				warunki.Add(dv.Table.Columns[pole].DataType == typeof(string)
					? nazwa + " LIKE '%" + wzorzec + "%'"
					: "CONVERT(" + nazwa + ", 'System.String') LIKE '" + wzorzec + "%'");
			}
			UstawFiltr(string.Join(" AND ", warunki));
		}

		void UstawFiltr(string filtr)
		{
			try
			{
				BindingSource bs = dataSource as BindingSource;
				System.Data.DataView dv = C1.Pomocnicze.Listy.DajListe(dataSource, dataMember) as System.Data.DataView;
				if (bs != null && bs.SupportsFiltering) bs.Filter = filtr;
				else if (dv != null) dv.RowFilter = filtr;
				else return;
			}
			catch (System.Data.EvaluateException) { return; }
			catch (System.Data.SyntaxErrorException) { return; }
			OnFilterChange(EventArgs.Empty);
		}

		void Dgv_CurrentCellChanged(object sender, EventArgs e)
		{
			int r = Row, c = Col;
			if (r == ostatniWiersz && c == ostatniaKolumna) return;
			RowColChangeEventArgs a = new RowColChangeEventArgs(ostatniWiersz, ostatniaKolumna);
			ostatniWiersz = r;
			ostatniaKolumna = c;
			OnRowColChange(a);
		}
	}
}
