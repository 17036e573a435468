// Stand-in for ComponentOne FlexGrid (not served by any registry): rows, columns, their
// collections, tree nodes and the tree settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
	/// <summary>What rows and columns have in common.</summary>
	public abstract class RowCol
	{
		internal C1FlexGrid Siatka;
		bool visible = true;
		bool allowEditing = true;
		CellStyle style;

		internal RowCol(C1FlexGrid siatka) { Siatka = siatka; }

		public C1FlexGrid Grid { get { return Siatka; } }

		/// <summary>Position in its collection (fixed rows/columns included), -1 once removed.</summary>
		public abstract int Index { get; }
		public int SafeIndex { get { return Index; } }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		public bool AllowEditing
		{
			get { return allowEditing; }
			set { allowEditing = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		public bool AllowMerging { get; set; }
		public bool AllowResizing { get; set; }
		public bool AllowDragging { get; set; }
		public bool AllowSorting { get; set; }
		public object UserData { get; set; }

		/// <summary>The style of the whole row/column (null: the grid's default).</summary>
		public CellStyle Style
		{
			get { return style; }
			set { style = value; if (Siatka != null) Siatka.OdswiezWidok(); }
		}

		/// <summary>A style owned by this row/column, made on first use.</summary>
		public CellStyle StyleNew
		{
			get
			{
				if (style == null && Siatka != null)
					style = Siatka.Styles.Add((this is Row ? "Row" : "Col") + Guid.NewGuid().ToString("N"));
				return style;
			}
		}

		public CellStyle StyleDisplay { get { return style ?? (Siatka != null ? Siatka.Styles.Normal : null); } }
	}

	/// <summary>One row of the grid: bound to a data item, or holding its own values.</summary>
	public class Row : RowCol
	{
		internal object Element;
		internal int IndeksDanych = -1;
		internal readonly Dictionary<Column, object> Wartosci = new Dictionary<Column, object>();
		internal readonly Dictionary<Column, CellStyle> StyleKomorek = new Dictionary<Column, CellStyle>();
		internal Node WezelWiersza;
		int height = -1;

		internal Row(C1FlexGrid siatka) : base(siatka) { }

		public override int Index { get { return Siatka == null ? -1 : Siatka.Rows.IndexOf(this); } }

		/// <summary>The data item shown in this row (a DataRowView for a DataTable); null for nodes and unbound rows.</summary>
		public object DataSource { get { return Element; } }

		/// <summary>Position of the data item in the bound list, -1 for nodes and unbound rows.</summary>
		public int DataIndex { get { return IndeksDanych; } }

		public int Height
		{
			get { return height; }
			set { height = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		public int HeightDisplay { get { return height >= 0 ? height : (Siatka != null ? Siatka.Rows.DefaultSize : 17); } }

		/// <summary>True for rows made by Subtotal or marked as outline nodes.</summary>
		public bool IsNode
		{
			get { return WezelWiersza != null; }
			set
			{
				if (value && WezelWiersza == null) WezelWiersza = new Node(this, 0);
				if (!value) WezelWiersza = null;
				if (Siatka != null) Siatka.Przebuduj();
			}
		}

		/// <summary>The outline node of this row; null unless IsNode.</summary>
		public Node Node { get { return WezelWiersza; } }

		public bool Selected
		{
			get { return Siatka != null && Siatka.CzyWierszZaznaczony(this); }
			set { if (Siatka != null) Siatka.ZaznaczWiersz(this, value); }
		}

		public object this[int col]
		{
			get { return Siatka.GetData(Index, col); }
			set { Siatka.SetData(Index, col, value); }
		}

		public object this[string colName]
		{
			get { return Siatka.GetData(Index, Siatka.Cols.IndexOf(colName)); }
			set { Siatka.SetData(Index, Siatka.Cols.IndexOf(colName), value); }
		}

		public void Clear(ClearFlags flags)
		{
			if ((flags & ClearFlags.Content) != 0) Wartosci.Clear();
			if ((flags & ClearFlags.Style) != 0) { StyleKomorek.Clear(); Style = null; }
			if ((flags & ClearFlags.UserData) != 0) UserData = null;
		}
	}

	/// <summary>One column: bound to a field of the data source by Name, or holding values per row.</summary>
	public class Column : RowCol
	{
		string name = "";
		string caption;
		int width = -1;
		Type dataType;
		string format = "";
		TextAlignEnum textAlign = TextAlignEnum.GeneralCenter;
		IDictionary dataMap;
		string comboList = "";
		internal PropertyDescriptor Wlasciwosc;
		internal bool ZDanych; // made for a field of the data (not by ColumnInfo or the window's code)

		internal Column(C1FlexGrid siatka) : base(siatka) { }

		public override int Index { get { return Siatka == null ? -1 : Siatka.Cols.IndexOf(this); } }

		/// <summary>The column's key; a bound column's Name is the field it shows.</summary>
		public string Name
		{
			get { return name; }
			set { name = value ?? ""; if (Siatka != null) Siatka.PowiazKolumne(this); }
		}

		/// <summary>The text of the column in the first fixed row.</summary>
		public string Caption
		{
			get { return caption ?? name; }
			set { caption = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		/// <summary>Position of the bound field among the data source's fields, -1 if unbound.</summary>
		public int DataIndex { get { return Siatka == null || Wlasciwosc == null ? -1 : Siatka.IndeksPolaDanych(Wlasciwosc); } }

		public int Width
		{
			get { return width; }
			set { width = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		public int WidthDisplay { get { return width >= 0 ? width : (Siatka != null ? Siatka.Cols.DefaultSize : 75); } }

		public Type DataType
		{
			get { return dataType ?? (Wlasciwosc != null ? Nullable.GetUnderlyingType(Wlasciwosc.PropertyType) ?? Wlasciwosc.PropertyType : null); }
			set { dataType = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		public string Format
		{
			get { return format; }
			set { format = value ?? ""; if (Siatka != null) Siatka.OdswiezWidok(); }
		}

		public string EditMask { get; set; }

		public TextAlignEnum TextAlign
		{
			get { return textAlign; }
			set { textAlign = value; if (Siatka != null) Siatka.OdswiezWidok(); }
		}

		public TextAlignEnum TextAlignFixed { get; set; }

		/// <summary>Maps stored values to the texts shown (and back when editing).</summary>
		public IDictionary DataMap
		{
			get { return dataMap; }
			set { dataMap = value; if (Siatka != null) Siatka.Przebuduj(); }
		}

		/// <summary>Maps stored values to the images shown.</summary>
		public IDictionary ImageMap { get; set; }

		public bool ImageAndText { get; set; }

		/// <summary>Choices of the cell editor, separated by '|'.</summary>
		public string ComboList
		{
			get { return comboList; }
			set { comboList = value ?? ""; if (Siatka != null) Siatka.Przebuduj(); }
		}

		/// <summary>A control that edits the column's cells instead of the text editor.</summary>
		public System.Windows.Forms.Control Editor { get; set; }

		public SortFlags Sort { get; set; }

		/// <summary>Moves the column to another position.</summary>
		public void Move(int indexNew)
		{
			if (Siatka != null) Siatka.Cols.Move(Index, indexNew);
		}

		public object this[int row]
		{
			get { return Siatka.GetData(row, Index); }
			set { Siatka.SetData(row, Index, value); }
		}
	}

	/// <summary>An outline node: a row that heads the rows below it up to the next node of its level or above.</summary>
	public class Node
	{
		readonly Row wiersz;
		bool collapsed;

		internal Node(Row wiersz, int level) { this.wiersz = wiersz; Level = level; }

		public Row Row { get { return wiersz; } }
		public int Level { get; set; }
		public object Key { get; set; }
		public object Data
		{
			get { return wiersz.Siatka.GetData(wiersz.Index, Math.Max(wiersz.Siatka.Tree.Column, 0)); }
			set { wiersz.Siatka.SetData(wiersz.Index, Math.Max(wiersz.Siatka.Tree.Column, 0), value); }
		}

		public bool Collapsed
		{
			get { return collapsed; }
			set { collapsed = value; if (wiersz.Siatka != null) wiersz.Siatka.Przebuduj(); }
		}

		public bool Expanded
		{
			get { return !collapsed; }
			set { Collapsed = !value; }
		}

		/// <summary>Rows between this node and the next node of the same or a higher level.</summary>
		public int Children
		{
			get
			{
				RowCollection rows = wiersz.Siatka.Rows;
				int n = 0;
				for (int i = wiersz.Index + 1; i < rows.Count; i++)
				{
					if (rows[i].IsNode && rows[i].Node.Level <= Level) break;
					n++;
				}
				return n;
			}
		}
	}

	/// <summary>Outline (tree) settings of the grid.</summary>
	public class GridTree
	{
		readonly C1FlexGrid siatka;
		int column = -1;

		internal GridTree(C1FlexGrid siatka) { this.siatka = siatka; Indent = 12; }

		/// <summary>The column that shows the outline and the node captions; -1 for none.</summary>
		public int Column
		{
			get { return column; }
			set { column = value; siatka.OdswiezWidok(); }
		}

		public TreeStyleFlags Style { get; set; }
		public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
		public int Indent { get; set; }
		public Color LineColor { get; set; }

		/// <summary>Shows the nodes up to the given level and collapses the deeper ones.</summary>
		public void Show(int level)
		{
			foreach (Row r in siatka.Rows)
				if (r.IsNode)
					r.Node.Collapsed = r.Node.Level >= level;
		}
	}

	/// <summary>The grid's rows; the first Fixed ones are the header rows.</summary>
	public class RowCollection : IEnumerable
	{
		readonly C1FlexGrid siatka;
		internal readonly List<Row> Lista = new List<Row>();
		int fixedCount = 1;
		int defaultSize = 17;

		internal RowCollection(C1FlexGrid siatka) { this.siatka = siatka; Count = 50; }

		public Row this[int index] { get { return Lista[index]; } }

		public int Count
		{
			get { return Lista.Count; }
			set
			{
				if (value < 0) value = 0;
				while (Lista.Count < value) Lista.Add(new Row(siatka));
				while (Lista.Count > value) Lista.RemoveAt(Lista.Count - 1);
				if (fixedCount > Lista.Count) fixedCount = Lista.Count;
				siatka.Przebuduj();
			}
		}

		/// <summary>Number of header rows at the top.</summary>
		public int Fixed
		{
			get { return fixedCount; }
			set
			{
				fixedCount = Math.Max(0, value);
				while (Lista.Count < fixedCount) Lista.Insert(0, new Row(siatka));
				siatka.Przebuduj();
			}
		}

		public int Frozen { get; set; }

		/// <summary>Height of a row whose Height is not set.</summary>
		public int DefaultSize
		{
			get { return defaultSize; }
			set { defaultSize = value; siatka.Przebuduj(); }
		}

		public int MinSize { get; set; }
		public int MaxSize { get; set; }

		public int IndexOf(Row row) { return Lista.IndexOf(row); }

		/// <summary>Adds an unbound row at the end.</summary>
		public Row Add()
		{
			Row r = new Row(siatka);
			Lista.Add(r);
			siatka.Przebuduj();
			return r;
		}

		public Row Insert(int index)
		{
			Row r = new Row(siatka);
			Lista.Insert(index, r);
			siatka.Przebuduj();
			return r;
		}

		public Node InsertNode(int index, int level)
		{
			Row r = Insert(index);
			r.WezelWiersza = new Node(r, level);
			return r.Node;
		}

		public void Remove(int index)
		{
			Lista.RemoveAt(index);
			siatka.Przebuduj();
		}

		public void Remove(Row row) { Remove(IndexOf(row)); }

		public void RemoveRange(int index, int count)
		{
			Lista.RemoveRange(index, count);
			siatka.Przebuduj();
		}

		public void Move(int oldIndex, int newIndex)
		{
			Row r = Lista[oldIndex];
			Lista.RemoveAt(oldIndex);
			Lista.Insert(newIndex, r);
			siatka.Przebuduj();
		}

		/// <summary>The first row from 'start' on whose cell in the column equals the value (-1 if none).</summary>
		public int Find(object value, int col, int start)
		{
			for (int i = Math.Max(start, 0); i < Lista.Count; i++)
				if (C1FlexGrid.RowneWartosci(siatka.GetData(i, col), value))
					return i;
			return -1;
		}

		/// <summary>The first data row from 'start' on whose data item is the given one (-1 if none).</summary>
		public int IndexOf(object dataSource)
		{
			for (int i = 0; i < Lista.Count; i++)
				if (Lista[i].Element != null && Lista[i].Element.Equals(dataSource))
					return i;
			return -1;
		}

		/// <summary>The selected rows (in ListBox mode, or the rows of the selection).</summary>
		public IList<Row> Selected { get { return siatka.ZaznaczoneWiersze(); } }

		public IEnumerator GetEnumerator() { return Lista.GetEnumerator(); }
	}

	/// <summary>The grid's columns; the first Fixed ones are the row header columns.</summary>
	public class ColumnCollection : IEnumerable
	{
		readonly C1FlexGrid siatka;
		internal readonly List<Column> Lista = new List<Column>();
		int fixedCount = 1;
		int frozen;
		int defaultSize = 75;

		internal ColumnCollection(C1FlexGrid siatka) { this.siatka = siatka; Count = 10; }

		public Column this[int index] { get { return Lista[index]; } }

		/// <summary>The column of the given Name (case ignored); null if there is none.</summary>
		public Column this[string name]
		{
			get { int i = IndexOf(name); return i < 0 ? null : Lista[i]; }
		}

		public int Count
		{
			get { return Lista.Count; }
			set
			{
				if (value < 0) value = 0;
				while (Lista.Count < value) Lista.Add(new Column(siatka));
				while (Lista.Count > value) Lista.RemoveAt(Lista.Count - 1);
				if (fixedCount > Lista.Count) fixedCount = Lista.Count;
				siatka.Przebuduj();
			}
		}

		/// <summary>Number of header columns on the left.</summary>
		public int Fixed
		{
			get { return fixedCount; }
			set
			{
				fixedCount = Math.Max(0, value);
				while (Lista.Count < fixedCount) Lista.Insert(0, new Column(siatka));
				siatka.Przebuduj();
			}
		}

		/// <summary>Number of scrollable columns that stay in view when scrolling sideways.</summary>
		public int Frozen
		{
			get { return frozen; }
			set { frozen = value; siatka.Przebuduj(); }
		}

		/// <summary>Width of a column whose Width is not set.</summary>
		public int DefaultSize
		{
			get { return defaultSize; }
			set { defaultSize = value; siatka.Przebuduj(); }
		}

		public int MinSize { get; set; }
		public int MaxSize { get; set; }

		public int IndexOf(Column col) { return Lista.IndexOf(col); }

		public int IndexOf(string name)
		{
			if (name == null) return -1;
			for (int i = 0; i < Lista.Count; i++)
				if (string.Equals(Lista[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public bool Contains(string name) { return IndexOf(name) >= 0; }

		/// <summary>Adds an unbound column at the end.</summary>
		public Column Add()
		{
			Column c = new Column(siatka);
			Lista.Add(c);
			siatka.Przebuduj();
			return c;
		}

		public Column Insert(int index)
		{
			Column c = new Column(siatka);
			Lista.Insert(index, c);
			siatka.Przebuduj();
			return c;
		}

		public void Remove(int index)
		{
			Column c = Lista[index];
			Lista.RemoveAt(index);
			foreach (Row r in siatka.Rows.Lista) { r.Wartosci.Remove(c); r.StyleKomorek.Remove(c); }
			siatka.Przebuduj();
		}

		public void Remove(Column col) { Remove(IndexOf(col)); }

		public void Move(int oldIndex, int newIndex)
		{
			if (oldIndex < 0 || oldIndex == newIndex) return;
			Column c = Lista[oldIndex];
			Lista.RemoveAt(oldIndex);
			Lista.Insert(Math.Min(Math.Max(newIndex, 0), Lista.Count), c);
			siatka.Przebuduj();
		}

		public IEnumerator GetEnumerator() { return Lista.GetEnumerator(); }
	}
}
