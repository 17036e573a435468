// Stand-in for ComponentOne C1Chart (not served by any registry): a chart control that reads its
// series' X and Y values from the bound data (by DataField) and draws them as bars or a pie with
// GDI+, with a header, a legend and data labels; it saves, copies and prints its image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	public enum Chart2DTypeEnum { XYPlot, Bar, Pie, Area, Polar, Radar, Bubble, HiLo, HiLoOpenClose, Candle, Gantt, Step }
	public enum SeriesDisplayEnum { Show, Hide, Exclude, ExcludeHoles }
	public enum LabelCompassEnum { Auto, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest, Radial, Orthogonal }
	public enum AttachMethodEnum { Coordinate, DataCoordinate, DataIndex, DataIndexY }

	/// <summary>A text element of the chart (header, footer, legend, axis title).</summary>
	public class TytulWykresu
	{
		readonly C1Chart wykres;
		string text = "";
		internal TytulWykresu(C1Chart wykres) { this.wykres = wykres; Visible = true; }
		public string Text { get { return text; } set { text = value ?? ""; wykres.Invalidate(); } }
		public bool Visible { get; set; }
	}

	public class ChartArea
	{
		readonly C1Chart wykres;
		readonly TytulWykresu axisX, axisY;
		internal ChartArea(C1Chart wykres) { this.wykres = wykres; axisX = new TytulWykresu(wykres); axisY = new TytulWykresu(wykres); }
		public TytulWykresu AxisX { get { return axisX; } }
		public TytulWykresu AxisY { get { return axisY; } }
		/// <summary>Size of the plot area (the control less the header and legend).</summary>
		public Size Size { get { Rectangle r = wykres.ObszarWykresu(); return r.Size; } }
	}

	public class Interaction
	{
		public bool Enabled { get; set; }
	}

	/// <summary>The values of one coordinate of a series, read from a data field or set directly.</summary>
	public class ChartDataArray : IEnumerable
	{
		readonly C1Chart wykres;
		object[] wartosci = new object[0];
		string dataField = "";
		internal ChartDataArray(C1Chart wykres) { this.wykres = wykres; }

		/// <summary>The field of the data source the values come from.</summary>
		public string DataField { get { return dataField; } set { dataField = value ?? ""; wykres.Invalidate(); } }

		public int Length { get { return Wartosci().Length; } }

		public object this[int index] { get { return Wartosci()[index]; } set { object[] w = Wartosci(); w[index] = value; wartosci = w; dataField = ""; } }

		/// <summary>Removes the values set by hand.</summary>
		public void Clear() { wartosci = new object[0]; wykres.Invalidate(); }

		/// <summary>Appends a value (the array then holds values set by hand, not a data field).</summary>
		public void Add(object value)
		{
			object[] w = dataField.Length == 0 ? wartosci : Wartosci();
			Array.Resize(ref w, w.Length + 1);
			w[w.Length - 1] = value;
			wartosci = w;
			dataField = "";
			wykres.Invalidate();
		}

		public void CopyDataIn(object values)
		{
			IEnumerable e = values as IEnumerable;
			wartosci = e == null ? new object[0] : e.Cast<object>().ToArray();
			dataField = "";
			wykres.Invalidate();
		}

		internal object[] Wartosci()
		{
			if (dataField.Length == 0) return wartosci;
			IList lista = wykres.Rekordy();
			if (lista == null) return new object[0];
			List<object> w = new List<object>();
			foreach (object rek in lista)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(rek).Find(dataField, true);
				w.Add(pd == null ? null : pd.GetValue(rek));
			}
			return w.ToArray();
		}

		public IEnumerator GetEnumerator() { return Wartosci().GetEnumerator(); }
	}

	public class FillStyle
	{
		public Color Color1 { get; set; }
		public Color Color2 { get; set; }
	}

	/// <summary>One series of values.</summary>
	public class ChartDataSeries
	{
		readonly C1Chart wykres;
		readonly ChartDataArray x, y;
		readonly FillStyle fillStyle = new FillStyle();
		internal ChartDataSeries(C1Chart wykres, Color kolor) { this.wykres = wykres; x = new ChartDataArray(wykres); y = new ChartDataArray(wykres); fillStyle.Color1 = kolor; Label = ""; }
		public ChartDataArray X { get { return x; } }
		public ChartDataArray Y { get { return y; } }
		/// <summary>The points of the series (their Y values).</summary>
		public ChartDataArray PointData { get { return y; } }
		public string Label { get; set; }
		public SeriesDisplayEnum Display { get; set; }
		public FillStyle FillStyle { get { return fillStyle; } }
	}

	/// <summary>
	/// The series of a chart group. The stand-in reads no saved layout, so asking for a series past
	/// the end adds the missing ones (each with its own colour).
	/// </summary>
	public class ChartDataSeriesCollection : IEnumerable<ChartDataSeries>
	{
		static readonly Color[] Kolory = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Chocolate, Color.CadetBlue, Color.OliveDrab };
		readonly C1Chart wykres;
		readonly List<ChartDataSeries> serie = new List<ChartDataSeries>();
		internal ChartDataSeriesCollection(C1Chart wykres) { this.wykres = wykres; }
		public int Count { get { return serie.Count; } }

		public ChartDataSeries this[int index]
		{
			get
			{
				while (serie.Count <= index) AddNewSeries();
				return serie[index];
			}
		}

		public ChartDataSeries AddNewSeries()
		{
			ChartDataSeries s = new ChartDataSeries(wykres, Kolory[serie.Count % Kolory.Length]);
			serie.Add(s);
			return s;
		}

		public void Clear() { serie.Clear(); }
		public IEnumerator<ChartDataSeries> GetEnumerator() { return serie.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ChartData
	{
		readonly ChartDataSeriesCollection seriesList;
		internal ChartData(C1Chart wykres) { seriesList = new ChartDataSeriesCollection(wykres); }
		public ChartDataSeriesCollection SeriesList { get { return seriesList; } }
	}

	public class ChartGroup
	{
		readonly C1Chart wykres;
		readonly ChartData chartData;
		Chart2DTypeEnum chartType = Chart2DTypeEnum.Bar;
		internal ChartGroup(C1Chart wykres) { this.wykres = wykres; chartData = new ChartData(wykres); }
		public ChartData ChartData { get { return chartData; } }
		/// <summary>
		/// ChartType only decides between a pie and bars here: every type other than Pie is drawn
		/// as grouped bars, unlike C1Chart, which draws XY lines, areas, polar, radar, bubble,
		/// high-low, candle, Gantt and step charts as their names say.
		/// </summary>
		public Chart2DTypeEnum ChartType { get { return chartType; } set { chartType = value; wykres.Invalidate(); } }
		/// <summary>
		/// Use3D is stored but drawing ignores it, unlike C1Chart, which then draws the group with
		/// depth.
		/// </summary>
		public bool Use3D { get; set; }
	}

	public class ChartGroups
	{
		readonly ChartGroup group0, group1;
		internal ChartGroups(C1Chart wykres) { group0 = new ChartGroup(wykres); group1 = new ChartGroup(wykres); }
		public ChartGroup Group0 { get { return group0; } }
		/// <summary>
		/// Only Group0 is drawn. Group1 keeps its series but is never painted, unlike C1Chart,
		/// which plots the second group against the second Y axis.
		/// </summary>
		public ChartGroup Group1 { get { return group1; } }
		public ChartGroup this[int index] { get { return index == 0 ? group0 : group1; } }
	}

	public class LabelStyle
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color ForeColor { get; set; }
	}

	public class AttachMethodData
	{
		public int GroupIndex { get; set; }
		public int SeriesIndex { get; set; }
		public int PointIndex { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
	}

	/// <summary>A text attached to a data point (or a place) of the chart.</summary>
	public class Label
	{
		readonly LabelStyle style = new LabelStyle { BackColor = Color.Transparent, ForeColor = Color.Black };
		readonly AttachMethodData attachMethodData = new AttachMethodData();
		public string Text { get; set; }
		public bool Visible { get; set; }
		/// <summary>
		/// Connected is stored but no line is drawn from a label to its point, unlike C1Chart,
		/// which draws a connecting line when it is set.
		/// </summary>
		public bool Connected { get; set; }
		public int Offset { get; set; }
		/// <summary>
		/// Drawing places a label to the west of its point for West and above it for every other
		/// value, unlike C1Chart, which places it in the direction given.
		/// </summary>
		public LabelCompassEnum Compass { get; set; }
		/// <summary>
		/// AttachMethod and the X and Y of AttachMethodData are ignored. A label is always placed
		/// by its series and point index, whatever method is chosen, unlike C1Chart, which attaches
		/// by the chosen method.
		/// </summary>
		public AttachMethodEnum AttachMethod { get; set; }
		public AttachMethodData AttachMethodData { get { return attachMethodData; } }
		public LabelStyle Style { get { return style; } }
	}

	public class LabelsCollection : IEnumerable<Label>
	{
		readonly C1Chart wykres;
		readonly List<Label> etykiety = new List<Label>();
		internal LabelsCollection(C1Chart wykres) { this.wykres = wykres; }
		public int Count { get { return etykiety.Count; } }
		public Label this[int index] { get { return etykiety[index]; } }
		public Label AddNewLabel() { Label l = new Label(); etykiety.Add(l); wykres.Invalidate(); return l; }
		public void Clear() { etykiety.Clear(); wykres.Invalidate(); }
		public IEnumerator<Label> GetEnumerator() { return etykiety.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ChartLabels
	{
		readonly LabelsCollection labelsCollection;
		internal ChartLabels(C1Chart wykres) { labelsCollection = new LabelsCollection(wykres); }
		public LabelsCollection LabelsCollection { get { return labelsCollection; } }
	}

	/// <summary>The chart control.</summary>
	public class C1Chart : Control, ISupportInitialize
	{
		readonly TytulWykresu header, footer, legend;
		readonly ChartArea chartArea;
		readonly ChartGroups chartGroups;
		readonly ChartLabels chartLabels;
		readonly Interaction interaction = new Interaction();
		object dataSource;

		public C1Chart()
		{
			header = new TytulWykresu(this);
			footer = new TytulWykresu(this);
			legend = new TytulWykresu(this);
			chartArea = new ChartArea(this);
			chartGroups = new ChartGroups(this);
			chartLabels = new ChartLabels(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = Color.White;
			Size = new Size(300, 200);
		}

		public TytulWykresu Header { get { return header; } }
		/// <summary>
		/// Footer text is kept but never drawn, unlike C1Chart, which shows it below the chart. The
		/// Y axis title is likewise never drawn.
		/// </summary>
		public TytulWykresu Footer { get { return footer; } }
		public TytulWykresu Legend { get { return legend; } }
		public ChartArea ChartArea { get { return chartArea; } }
		public ChartGroups ChartGroups { get { return chartGroups; } }
		public ChartLabels ChartLabels { get { return chartLabels; } }
		/// <summary>
		/// Interaction.Enabled is only stored. This stub reacts to no mouse action, unlike C1Chart,
		/// whose interaction lets the user zoom, scroll or rotate the chart.
		/// </summary>
		public Interaction Interaction { get { return interaction; } }
		/// <summary>The saved layout text (kept; the stand-in does not read it).</summary>
		public string PropBag { get; set; }

		/// <summary>The records the series' DataFields are read from (DataTable, DataView, BindingSource or list).</summary>
		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; Invalidate(); }
		}

		public void BeginInit() { }
		public void EndInit() { Invalidate(); }

		internal IList Rekordy()
		{
			return C1.Pomocnicze.Listy.DajListe(dataSource, null);
		}

		internal Rectangle ObszarWykresu()
		{
			int gora = header.Text.Length > 0 ? Font.Height * 2 : 4;
			int legendaSzer = legend.Visible ? Math.Min(160, Width / 3) : 0;
			return new Rectangle(8, gora, Math.Max(Width - 16 - legendaSzer, 1), Math.Max(Height - gora - Font.Height * 2 - 8, 1));
		}

		static double Liczba(object v)
		{
			if (v == null || v == DBNull.Value) return 0;
			try { return Convert.ToDouble(v); }
			catch (Exception) { return 0; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rysuj(e.Graphics, ClientRectangle);
		}

		/// <summary>Draws the header, the shown series (bars or pie), their labels and the legend.</summary>
		void Rysuj(Graphics g, Rectangle cale)
		{
			g.Clear(BackColor);
			if (header.Text.Length > 0)
				TextRenderer.DrawText(g, header.Text, Font, new Rectangle(cale.Left, cale.Top + 4, cale.Width, Font.Height + 4), ForeColor, TextFormatFlags.HorizontalCenter);
			Rectangle obszar = ObszarWykresu();
			ChartGroup grupa = chartGroups.Group0;
			// Series that are shown and hold points; an excluded or empty series takes no place.
			List<ChartDataSeries> serie = grupa.ChartData.SeriesList.Where(s => s.Display == SeriesDisplayEnum.Show && s.Y.Length > 0).ToList();
			Dictionary<ChartDataSeries, double[]> y = serie.ToDictionary(s => s, s => s.Y.Wartosci().Select(Liczba).ToArray());
			int punktow = y.Values.Select(v => v.Length).DefaultIfEmpty(0).Max();
			if (punktow == 0 || serie.Count == 0) return;
			object[] opisy = serie.Select(s => s.X.Wartosci()).FirstOrDefault(x => x.Length > 0) ?? new object[0];
			List<Tuple<int, int, Rectangle>> miejsca = new List<Tuple<int, int, Rectangle>>();
			if (grupa.ChartType == Chart2DTypeEnum.Pie)
			{
				// One pie per point, divided between the series.
				int bok = Math.Min(obszar.Width / punktow, obszar.Height) - 8;
				for (int p = 0; p < punktow; p++)
				{
					Rectangle kolo = new Rectangle(obszar.Left + p * (obszar.Width / punktow) + 4, obszar.Top + 4, Math.Max(bok, 4), Math.Max(bok, 4));
					double suma = serie.Sum(s => p < y[s].Length ? Math.Abs(y[s][p]) : 0);
					float kat = 0;
					for (int i = 0; i < serie.Count; i++)
					{
						double v = p < y[serie[i]].Length ? Math.Abs(y[serie[i]][p]) : 0;
						float luk = suma == 0 ? 0 : (float)(360 * v / suma);
						using (SolidBrush b = new SolidBrush(serie[i].FillStyle.Color1)) g.FillPie(b, kolo, kat, luk);
						double srodek = (kat + luk / 2) * Math.PI / 180;
						Point pt = new Point(kolo.Left + kolo.Width / 2 + (int)(Math.Cos(srodek) * kolo.Width / 3), kolo.Top + kolo.Height / 2 + (int)(Math.Sin(srodek) * kolo.Height / 3));
						miejsca.Add(Tuple.Create(i, p, new Rectangle(pt, Size.Empty)));
						kat += luk;
					}
				}
			}
			else
			{
				double max = Math.Max(y.Values.SelectMany(v => v).DefaultIfEmpty(0).Max(), 0);
				double min = Math.Min(y.Values.SelectMany(v => v).DefaultIfEmpty(0).Min(), 0);
				double zakres = max - min == 0 ? 1 : max - min;
				int zero = obszar.Bottom - (int)(obszar.Height * (0 - min) / zakres);
				float szerGrupy = (float)obszar.Width / punktow;
				float szerSlupka = Math.Max(szerGrupy * 0.8f / serie.Count, 1);
				g.DrawLine(Pens.Gray, obszar.Left, zero, obszar.Right, zero);
				for (int p = 0; p < punktow; p++)
				{
					for (int i = 0; i < serie.Count; i++)
					{
						double v = p < y[serie[i]].Length ? y[serie[i]][p] : 0;
						int h = (int)(obszar.Height * Math.Abs(v) / zakres);
						Rectangle r = new Rectangle((int)(obszar.Left + p * szerGrupy + szerGrupy * 0.1f + i * szerSlupka), v >= 0 ? zero - h : zero, (int)szerSlupka, h);
						using (SolidBrush b = new SolidBrush(serie[i].FillStyle.Color1)) g.FillRectangle(b, r);
						miejsca.Add(Tuple.Create(i, p, r));
					}
					if (p < opisy.Length && opisy[p] != null)
						TextRenderer.DrawText(g, Convert.ToString(opisy[p]), Font, new Rectangle((int)(obszar.Left + p * szerGrupy), obszar.Bottom + 2, (int)szerGrupy, Font.Height), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
				}
			}
			foreach (Label l in chartLabels.LabelsCollection.Where(l => l.Visible && !string.IsNullOrEmpty(l.Text)))
			{
				if (l.AttachMethodData.SeriesIndex >= grupa.ChartData.SeriesList.Count) continue;
				ChartDataSeries s = grupa.ChartData.SeriesList[l.AttachMethodData.SeriesIndex];
				int i = serie.IndexOf(s);
				Tuple<int, int, Rectangle> m = miejsca.FirstOrDefault(t => t.Item1 == i && t.Item2 == l.AttachMethodData.PointIndex);
				if (m == null) continue;
				Size rozmiar = TextRenderer.MeasureText(l.Text, Font);
				Point pt = new Point(m.Item3.Left + m.Item3.Width / 2 - rozmiar.Width / 2, m.Item3.Top - rozmiar.Height - 2);
				if (l.Compass == LabelCompassEnum.West) pt = new Point(m.Item3.Left - rozmiar.Width - l.Offset, m.Item3.Top + m.Item3.Height / 2 - rozmiar.Height / 2);
				if (l.Style.BackColor.A > 0)
					using (SolidBrush b = new SolidBrush(l.Style.BackColor)) g.FillRectangle(b, new Rectangle(pt, rozmiar));
				TextRenderer.DrawText(g, l.Text, Font, pt, l.Style.ForeColor.IsEmpty ? ForeColor : l.Style.ForeColor);
			}
			if (legend.Visible)
			{
				int x = obszar.Right + 8, yy = obszar.Top;
				if (legend.Text.Length > 0) { TextRenderer.DrawText(g, legend.Text, Font, new Point(x, yy), ForeColor); yy += Font.Height + 4; }
				IEnumerable<string> pozycje = grupa.ChartType == Chart2DTypeEnum.Pie ? serie.Select(s => s.Label) : serie.Select(s => s.Label);
				int n = 0;
				foreach (string opis in pozycje)
				{
					using (SolidBrush b = new SolidBrush(serie[n].FillStyle.Color1)) g.FillRectangle(b, x, yy + 2, 10, 10);
					TextRenderer.DrawText(g, opis ?? "", Font, new Point(x + 14, yy), ForeColor);
					yy += Font.Height + 2;
					n++;
				}
			}
			if (chartArea.AxisX.Text.Length > 0 && grupa.ChartType != Chart2DTypeEnum.Pie)
				TextRenderer.DrawText(g, chartArea.AxisX.Text, Font, new Rectangle(obszar.Left, obszar.Bottom + Font.Height + 4, obszar.Width, Font.Height), ForeColor, TextFormatFlags.HorizontalCenter);
		}

		Bitmap Obraz()
		{
			Bitmap bmp = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
			using (Graphics g = Graphics.FromImage(bmp)) Rysuj(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
			return bmp;
		}

		/// <summary>Saves the chart's image to a file.</summary>
		public void SaveImage(string fileName, ImageFormat format)
		{
			using (Bitmap bmp = Obraz()) bmp.Save(fileName, format);
		}

		/// <summary>Copies the chart's image to the clipboard.</summary>
		public void SaveImage(ImageFormat format)
		{
			using (Bitmap bmp = Obraz()) Clipboard.SetImage(bmp);
		}

		/// <summary>Prints the chart's image on one page, scaled to the margins.</summary>
		public void PrintChart()
		{
			using (PrintDocument doc = new PrintDocument())
			using (PrintDialog dlg = new PrintDialog { Document = doc, UseEXDialog = true })
			{
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK) return;
				doc.PrintPage += delegate (object s, PrintPageEventArgs e)
				{
					using (Bitmap bmp = Obraz())
					{
						float skala = Math.Min((float)e.MarginBounds.Width / bmp.Width, (float)e.MarginBounds.Height / bmp.Height);
						e.Graphics.DrawImage(bmp, e.MarginBounds.Left, e.MarginBounds.Top, bmp.Width * skala, bmp.Height * skala);
					}
				};
				doc.Print();
			}
		}
	}
}
