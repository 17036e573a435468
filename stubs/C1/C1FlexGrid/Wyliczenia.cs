// Stand-in for ComponentOne FlexGrid (not served by any registry): the enumerations, delegates
// and event argument classes that the code names in C1.Win.C1FlexGrid.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>What the Enter and Tab keys do in the grid.</summary>
	public enum KeyActionEnum { None, MoveDown, MoveAcross, MoveAcrossOut, CycleOut, Cycle }

	/// <summary>Normal drawing, or an OwnerDrawCell event for every cell.</summary>
	public enum DrawModeEnum { Normal, OwnerDraw }

	/// <summary>How the selection grows.</summary>
	public enum SelectionModeEnum { Default, Cell, CellRange, Row, RowRange, Column, ColumnRange, ListBox, MultiRange }

	public enum AllowResizingEnum { None, Columns, Rows, Both, ColumnsUniform, RowsUniform, BothUniform }

	public enum AllowSortingEnum { None, Free, SingleColumn, MultiColumn, RestrictedColumns }

	public enum AllowMergingEnum { None, Free, RestrictRows, RestrictCols, RestrictAll, FixedOnly, Spill, Nodes, Custom }

	public enum AllowDraggingEnum { None, Columns, Rows, Both }

	public enum AllowFreezingEnum { None, Columns, Rows, Both }

	/// <summary>The aggregate that Subtotal computes.</summary>
	public enum AggregateEnum { None, Clear, Sum, Percent, Count, Average, Max, Min, Std, Var, StdPop, VarPop }

	public enum AutoSearchEnum { None, FromTop, FromCursor }

	public enum AutoSizeModeEnum { Default, CellContents, HeaderOnly }

	/// <summary>What a cell shows: text, image, both or nothing.</summary>
	public enum DisplayEnum { TextOnly, ImageOnly, Overlay, Stack, None }

	public enum TextAlignEnum
	{
		LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom,
		RightTop, RightCenter, RightBottom, GeneralTop, GeneralCenter, GeneralBottom
	}

	public enum ImageAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, Scale, Stretch, Tile, Hide }

	public enum ShowThemedHeadersEnum { None, Rows, Columns, Both }

	public enum HitTestTypeEnum { None, Cell, ColumnHeader, RowHeader, ColumnResize, RowResize, EditorButton, Checkbox, OutlineBar, OutlineTree, ColumnFreeze, RowFreeze }

	public enum GridChangedTypeEnum { None, GridChanged, LayoutChanged, StyleChanged, CellChanged, RowAdded, RowRemoved, RowMoved, ColAdded, ColRemoved, ColMoved, RowSelected, ColSelected, RepaintGrid }

	public enum CellStyleEnum
	{
		Normal, Alternate, Fixed, Highlight, Focus, Editor, Search, Frozen, NewRow, EmptyArea, SelectedColumnHeader, SelectedRowHeader,
		GrandTotal, Subtotal0, Subtotal1, Subtotal2, Subtotal3, Subtotal4, Subtotal5
	}

	[Flags]
	public enum SortFlags { None = 0, Ascending = 1, Descending = 2, AsDisplayed = 4, IgnoreCase = 8, UseColSort = 16 }

	[Flags]
	public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, ButtonBar = 4, Leaf = 8, Simple = 3, Complete = 7 }

	[Flags]
	public enum EditFlags { None = 0, AutoSearch = 1, CycleOnDoubleClick = 2, MultiCheck = 4, UseNumericEditor = 8, DelayedCommit = 16, ExitOnLeftRightKeys = 32, All = 63 }

	[Flags]
	public enum DrawCellFlags { Background = 1, Border = 2, Content = 4, All = 7 }

	[Flags]
	public enum ClearFlags { Content = 1, Style = 2, UserData = 4, All = 7 }

	public delegate void RowColEventHandler(object sender, RowColEventArgs e);
	public delegate void RangeEventHandler(object sender, RangeEventArgs e);
	public delegate void SortColEventHandler(object sender, SortColEventArgs e);
	public delegate void GridChangedEventHandler(object sender, GridChangedEventArgs e);
	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
	public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
	public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);
	public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);

	/// <summary>A cell (row and column) that an event concerns; Cancel stops the action.</summary>
	public class RowColEventArgs : EventArgs
	{
		public RowColEventArgs(int row, int col) { Row = row; Col = col; }
		public int Row { get; private set; }
		public int Col { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>The cell range before and after a change of the cursor or selection.</summary>
	public class RangeEventArgs : EventArgs
	{
		public RangeEventArgs(CellRange oldRange, CellRange newRange) { OldRange = oldRange; NewRange = newRange; }
		public CellRange OldRange { get; private set; }
		public CellRange NewRange { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>The column that a sort concerns and its order.</summary>
	public class SortColEventArgs : EventArgs
	{
		public SortColEventArgs(int col, SortFlags order) { Col = col; Order = order; }
		public int Col { get; private set; }
		public SortFlags Order { get; set; }
		public bool Cancel { get; set; }
		public bool Handled { get; set; }
	}

	/// <summary>The kind of change in the grid and the range it touched.</summary>
	public class GridChangedEventArgs : EventArgs
	{
		public GridChangedEventArgs(GridChangedTypeEnum typ, int r1, int c1, int r2, int c2)
		{
			GridChangedType = typ; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
		}
		public GridChangedTypeEnum GridChangedType { get; private set; }
		public int r1, c1, r2, c2;
	}

	/// <summary>A cell edit about to be committed; Cancel keeps the editor open.</summary>
	public class ValidateEditEventArgs : RowColEventArgs
	{
		public ValidateEditEventArgs(int row, int col, string tekst) : base(row, col) { EditText = tekst; }
		/// <summary>The text in the editor.</summary>
		public string EditText { get; private set; }
	}

	/// <summary>A key pressed in the cell editor.</summary>
	public class KeyEditEventArgs : KeyEventArgs
	{
		public KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData) { Row = row; Col = col; }
		public int Row { get; private set; }
		public int Col { get; private set; }
	}

	/// <summary>A character typed in the cell editor.</summary>
	public class KeyPressEditEventArgs : KeyPressEventArgs
	{
		public KeyPressEditEventArgs(int row, int col, char keyChar) : base(keyChar) { Row = row; Col = col; }
		public int Row { get; private set; }
		public int Col { get; private set; }
	}

	/// <summary>
	/// A cell about to be drawn: the handler may change Style, Text and Image, draw parts of the
	/// cell with DrawCell, or draw all of it itself and set Handled.
	/// </summary>
	public class OwnerDrawCellEventArgs : EventArgs
	{
		readonly C1FlexGrid siatka;

		internal OwnerDrawCellEventArgs(C1FlexGrid siatka, Graphics g, int row, int col, Rectangle bounds, CellStyle style, string text, Image image)
		{
			this.siatka = siatka; Graphics = g; Row = row; Col = col; Bounds = bounds; Style = style; Text = text; Image = image;
		}
		public Graphics Graphics { get; private set; }
		public int Row { get; private set; }
		public int Col { get; private set; }
		public Rectangle Bounds { get; private set; }
		public CellStyle Style { get; set; }
		public string Text { get; set; }
		public Image Image { get; set; }
		public bool Handled { get; set; }
		/// <summary>True once DrawCell has painted the cell's parts.</summary>
		internal bool Narysowano;

		/// <summary>Draws the whole cell with the current Style, Text and Image.</summary>
		public void DrawCell() { DrawCell(DrawCellFlags.All); }

		/// <summary>Draws the chosen parts of the cell with the current Style, Text and Image.</summary>
		public void DrawCell(DrawCellFlags flags)
		{
			siatka.RysujKomorke(Graphics, Row, Col, Bounds, Style, Text, Image, flags);
			Narysowano = true;
			if (flags == DrawCellFlags.All)
				Handled = true;
		}
	}

	/// <summary>What lies under a point of the grid.</summary>
	public class HitTestInfo
	{
		internal HitTestInfo(HitTestTypeEnum typ, int row, int column, Point p) { Type = typ; Row = row; Column = column; Point = p; X = p.X; Y = p.Y; }
		public HitTestTypeEnum Type { get; private set; }
		public int Row { get; private set; }
		public int Column { get; private set; }
		public Point Point { get; private set; }
		public int X { get; private set; }
		public int Y { get; private set; }
	}
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
	/// <summary>The border drawn around the grid.</summary>
	public enum BorderStyleEnum { None, FixedSingle, Fixed3D, Light3D, XpThemes }
}
