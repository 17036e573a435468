// Stand-in for ComponentOne FlexGrid (not served by any registry): CellStyle, the named
// collection of styles, and CellRange.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// A named set of display attributes. An attribute not set on the style is taken from the style
	/// it is based on (Normal, unless another is given).
	/// </summary>
	public class CellStyle
	{
		internal CellStyle Bazowy;
		internal C1FlexGrid Siatka;
		Color? backColor, foreColor;
		Font font;
		string format;
		DisplayEnum? display;
		TextAlignEnum? textAlign;
		ImageAlignEnum? imageAlign;
		bool? wordWrap;
		Type dataType;
		Margins margins;

		internal CellStyle(string name, CellStyle bazowy, C1FlexGrid siatka)
		{
			Name = name; Bazowy = bazowy; Siatka = siatka;
		}

		public string Name { get; internal set; }

		public Color BackColor
		{
			get { return backColor ?? (Bazowy != null ? Bazowy.BackColor : SystemColors.Window); }
			set { backColor = value; Zmieniono(); }
		}

		public Color ForeColor
		{
			get { return foreColor ?? (Bazowy != null ? Bazowy.ForeColor : SystemColors.WindowText); }
			set { foreColor = value; Zmieniono(); }
		}

		public Font Font
		{
			get { return font ?? (Bazowy != null ? Bazowy.Font : (Siatka != null ? Siatka.Font : Control.DefaultFont)); }
			set { font = value; Zmieniono(); }
		}

		/// <summary>Format string applied to the cell's value (as in String.Format's "{0:...}").</summary>
		public string Format
		{
			get { return format ?? (Bazowy != null ? Bazowy.Format : ""); }
			set { format = value; Zmieniono(); }
		}

		public DisplayEnum Display
		{
			get { return display ?? (Bazowy != null ? Bazowy.Display : DisplayEnum.Overlay); }
			set { display = value; Zmieniono(); }
		}

		public TextAlignEnum TextAlign
		{
			get { return textAlign ?? (Bazowy != null ? Bazowy.TextAlign : TextAlignEnum.GeneralCenter); }
			set { textAlign = value; Zmieniono(); }
		}

		public ImageAlignEnum ImageAlign
		{
			get { return imageAlign ?? (Bazowy != null ? Bazowy.ImageAlign : ImageAlignEnum.LeftCenter); }
			set { imageAlign = value; Zmieniono(); }
		}

		public bool WordWrap
		{
			get { return wordWrap ?? (Bazowy != null && Bazowy.WordWrap); }
			set { wordWrap = value; Zmieniono(); }
		}

		public Type DataType
		{
			get { return dataType ?? (Bazowy != null ? Bazowy.DataType : null); }
			set { dataType = value; }
		}

		/// <summary>The lines drawn at the cell's edges.</summary>
		public CellBorder Border
		{
			get { if (border == null) border = new CellBorder(Bazowy != null ? Bazowy.Border : null); return border; }
		}
		CellBorder border;

		/// <summary>Space between the cell's border and its content.</summary>
		public Margins Margins
		{
			get
			{
				if (margins == null)
					margins = Bazowy != null ? (Margins)Bazowy.Margins.Clone() : new Margins(1, 1, 1, 1);
				return margins;
			}
			set { margins = value; Zmieniono(); }
		}

		/// <summary>Copies into this style every attribute set on the given style.</summary>
		public void MergeWith(CellStyle styl)
		{
			if (styl == null) return;
			if (styl.backColor.HasValue) backColor = styl.backColor;
			if (styl.foreColor.HasValue) foreColor = styl.foreColor;
			if (styl.font != null) font = styl.font;
			if (styl.format != null) format = styl.format;
			if (styl.display.HasValue) display = styl.display;
			if (styl.textAlign.HasValue) textAlign = styl.textAlign;
			if (styl.imageAlign.HasValue) imageAlign = styl.imageAlign;
			if (styl.wordWrap.HasValue) wordWrap = styl.wordWrap;
			if (styl.dataType != null) dataType = styl.dataType;
			if (styl.margins != null) margins = (Margins)styl.margins.Clone();
			Zmieniono();
		}

		/// <summary>A copy holding the effective attributes of this style.</summary>
		internal CellStyle Kopia()
		{
			CellStyle k = new CellStyle(Name, Bazowy, Siatka);
			k.MergeWith(this);
			return k;
		}

		void Zmieniono()
		{
			if (Siatka != null)
				Siatka.OdswiezWidok();
		}

		public override string ToString() { return Name; }
	}

	public enum BorderStyleEnum { None, Flat, Double, Raised, Inset, Groove, Fillet, Dotted }
	public enum BorderDirEnum { Both, Horizontal, Vertical }

	/// <summary>The border of a cell: its line style, colour, width and which edges.</summary>
	public class CellBorder
	{
		internal CellBorder(CellBorder bazowy)
		{
			Style = bazowy != null ? bazowy.Style : BorderStyleEnum.Flat;
			Color = bazowy != null ? bazowy.Color : SystemColors.ControlDark;
			Width = bazowy != null ? bazowy.Width : 1;
			Direction = bazowy != null ? bazowy.Direction : BorderDirEnum.Both;
		}
		public BorderStyleEnum Style { get; set; }
		public Color Color { get; set; }
		public int Width { get; set; }
		public BorderDirEnum Direction { get; set; }
	}

	/// <summary>The grid's styles by name; the built-in ones are always there.</summary>
	public class CellStyleCollection : IEnumerable
	{
		readonly C1FlexGrid siatka;
		readonly List<CellStyle> style = new List<CellStyle>();

		internal CellStyleCollection(C1FlexGrid siatka)
		{
			this.siatka = siatka;
			CellStyle normal = new CellStyle("Normal", null, siatka);
			style.Add(normal);
			foreach (CellStyleEnum e in Enum.GetValues(typeof(CellStyleEnum)))
				if (e != CellStyleEnum.Normal)
					style.Add(new CellStyle(e.ToString(), normal, siatka));
			Fixed.BackColor = SystemColors.Control;
			Fixed.ForeColor = SystemColors.ControlText;
			Highlight.BackColor = SystemColors.Highlight;
			Highlight.ForeColor = SystemColors.HighlightText;
			Focus.BackColor = SystemColors.Highlight;
			Focus.ForeColor = SystemColors.HighlightText;
			EmptyArea.BackColor = SystemColors.AppWorkspace;
			for (int i = 0; i <= 5; i++)
			{
				this["Subtotal" + i].BackColor = SystemColors.ControlDark;
				this["Subtotal" + i].ForeColor = SystemColors.HighlightText;
			}
		}

		public int Count { get { return style.Count; } }

		public CellStyle this[string name]
		{
			get { return style.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}

		public CellStyle this[CellStyleEnum s] { get { return this[s.ToString()]; } }

		public CellStyle this[int index] { get { return style[index]; } }

		public CellStyle Normal { get { return this[CellStyleEnum.Normal]; } }
		public CellStyle Alternate { get { return this[CellStyleEnum.Alternate]; } }
		public CellStyle Fixed { get { return this[CellStyleEnum.Fixed]; } }
		public CellStyle Highlight { get { return this[CellStyleEnum.Highlight]; } }
		public CellStyle Focus { get { return this[CellStyleEnum.Focus]; } }
		public CellStyle Editor { get { return this[CellStyleEnum.Editor]; } }
		public CellStyle Search { get { return this[CellStyleEnum.Search]; } }
		public CellStyle Frozen { get { return this[CellStyleEnum.Frozen]; } }
		public CellStyle NewRow { get { return this[CellStyleEnum.NewRow]; } }
		public CellStyle EmptyArea { get { return this[CellStyleEnum.EmptyArea]; } }
		public CellStyle GrandTotal { get { return this[CellStyleEnum.GrandTotal]; } }

		/// <summary>Adds a style based on Normal, or returns the one of that name.</summary>
		public CellStyle Add(string name) { return Add(name, Normal); }

		/// <summary>Adds a style based on the given one, or returns the one of that name.</summary>
		public CellStyle Add(string name, CellStyle basedOn)
		{
			CellStyle s = this[name];
			if (s != null)
				return s;
			s = new CellStyle(name, basedOn ?? Normal, siatka);
			style.Add(s);
			return s;
		}

		public CellStyle Add(string name, CellStyleEnum basedOn) { return Add(name, this[basedOn]); }

		public bool Contains(string name) { return this[name] != null; }

		public void Remove(string name)
		{
			CellStyle s = this[name];
			if (s != null && style.IndexOf(s) > (int)CellStyleEnum.Subtotal5)
				style.Remove(s);
		}

		public IEnumerator GetEnumerator() { return style.GetEnumerator(); }
	}

	/// <summary>A block of cells (r1,c1)-(r2,c2) of one grid.</summary>
	public struct CellRange
	{
		internal C1FlexGrid Siatka;
		public int r1, c1, r2, c2;

		internal CellRange(C1FlexGrid siatka, int r1, int c1, int r2, int c2)
		{
			Siatka = siatka; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
		}

		public int TopRow { get { return Math.Min(r1, r2); } }
		public int BottomRow { get { return Math.Max(r1, r2); } }
		public int LeftCol { get { return Math.Min(c1, c2); } }
		public int RightCol { get { return Math.Max(c1, c2); } }
		public bool IsSingleCell { get { return r1 == r2 && c1 == c2; } }
		public bool IsValid { get { return Siatka != null && r1 >= 0 && c1 >= 0 && r2 >= 0 && c2 >= 0 && BottomRow < Siatka.Rows.Count && RightCol < Siatka.Cols.Count; } }

		public bool Contains(int row, int col) { return row >= TopRow && row <= BottomRow && col >= LeftCol && col <= RightCol; }
		public bool ContainsRow(int row) { return row >= TopRow && row <= BottomRow; }
		public bool ContainsCol(int col) { return col >= LeftCol && col <= RightCol; }

		public void Normalize()
		{
			int t = TopRow, b = BottomRow, l = LeftCol, r = RightCol;
			r1 = t; r2 = b; c1 = l; c2 = r;
		}

		/// <summary>The value of the top left cell; setting it sets every cell of the range.</summary>
		public object Data
		{
			get { return Siatka != null && IsValid ? Siatka.GetData(TopRow, LeftCol) : null; }
			set
			{
				if (!IsValid) return;
				for (int r = TopRow; r <= BottomRow; r++)
					for (int c = LeftCol; c <= RightCol; c++)
						Siatka.SetData(r, c, value);
			}
		}

		/// <summary>The display text of the top left cell.</summary>
		public string DataDisplay { get { return Siatka != null && IsValid ? Siatka.GetDataDisplay(TopRow, LeftCol) : ""; } }

		/// <summary>The style of the top left cell; setting it sets every cell of the range.</summary>
		public CellStyle Style
		{
			get { return Siatka != null && IsValid ? Siatka.GetCellStyle(TopRow, LeftCol) : null; }
			set
			{
				if (!IsValid) return;
				for (int r = TopRow; r <= BottomRow; r++)
					for (int c = LeftCol; c <= RightCol; c++)
						Siatka.SetCellStyle(r, c, value);
			}
		}

		/// <summary>The cells' values joined with tabs (columns) and new lines (rows).</summary>
		public string Clip
		{
			get
			{
				if (!IsValid) return "";
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int r = TopRow; r <= BottomRow; r++)
				{
					if (r > TopRow) sb.Append('\n');
					for (int c = LeftCol; c <= RightCol; c++)
					{
						if (c > LeftCol) sb.Append('\t');
						sb.Append(Siatka.GetDataDisplay(r, c));
					}
				}
				return sb.ToString();
			}
		}
	}
}
