// Wydruk zawartości siatki: tytuł, podtytuł, nazwa firmy, tabela widocznych kolumn siatki
// z wierszami źródła danych i legenda; podgląd wydruku przed drukowaniem.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Infra.Formy
{
	/// <summary>
	/// Drukuje dane siatki: kolumny i podpisy z siatki, wiersze z BindingSource (w kolejności
	/// i z filtrem, jakie ma źródło).
	/// </summary>
	public class DrukowanieGrida
	{
		private readonly InfraFlexGrid grid;
		private readonly BindingSource dane;
		/// <summary>
		/// Holds the indices of the grid columns to print, filled by Przygotuj. Only non-fixed,
		/// visible columns that have a Name are kept, because Tekst looks up each row's value by
		/// that Name.
		/// </summary>
		private List<int> kolumny;
		/// <summary>
		/// Holds the index into dane of the next row to draw. It carries over between PrintPage
		/// calls, so each page continues where the previous one stopped.
		/// </summary>
		private int nastepnyWiersz;
		/// <summary>
		/// Counts pages from 1, because Dokument_PrintPage increments it before drawing. The page
		/// number also decides that the title block appears only on page 1.
		/// </summary>
		private int strona;
		/// <summary>
		/// Keeps the legend from being drawn more than once. The legend may end up alone on an
		/// extra page after the last rows.
		/// </summary>
		private bool legendaWydrukowana;
		private readonly C1.Win.C1Report.OrientationEnum orientacja;

		public DrukowanieGrida(InfraFlexGrid grid, BindingSource dane)
			: this(grid, dane, C1.Win.C1Report.OrientationEnum.Auto)
		{
		}

		/// <summary>
		/// Wydruk o podanym ułożeniu strony (Auto: poziomo, gdy tabela nie mieści się pionowo).
		/// </summary>
		public DrukowanieGrida(InfraFlexGrid grid, BindingSource dane, C1.Win.C1Report.OrientationEnum orientacja)
		{
			this.grid = grid;
			this.dane = dane;
			this.orientacja = orientacja;
		}

		/// <summary>Tytuł wydruku.</summary>
		public string Tytul { get; set; }

		/// <summary>Podtytuł (może mieć kilka wierszy).</summary>
		public string Podtytul { get; set; }

		/// <summary>Nazwa firmy w nagłówku (null: bez nazwy).</summary>
		public string NazwaFirmy { get; set; }

		/// <summary>Legenda drukowana pod tabelą.</summary>
		public string Legenda { get; set; }

		/// <summary>
		/// Pokazuje podgląd wydruku (z możliwością drukowania).
		/// </summary>
		public void PokazPodgladWydruku(IWin32Window oknoRodzica)
		{
			// With no installed printer, the pages are drawn into bitmaps by PokazStrony instead
			// of going through PrintPreviewDialog.
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				PokazStrony(oknoRodzica);
				return;
			}
			using (PrintDocument dokument = UtworzDokument())
			using (PrintPreviewDialog podglad = new PrintPreviewDialog())
			{
				podglad.Document = dokument;
				podglad.Text = string.IsNullOrEmpty(Tytul) ? "Podgląd wydruku" : Tytul;
				podglad.WindowState = FormWindowState.Maximized;
				podglad.ShowDialog(oknoRodzica);
			}
		}

		/// <summary>
		/// Dokument wydruku.
		/// </summary>
		public PrintDocument UtworzDokument()
		{
			PrintDocument dokument = new PrintDocument();
			dokument.DocumentName = string.IsNullOrEmpty(Tytul) ? "Wydruk" : Tytul;
			// Przygotuj runs at the start of every print or preview pass, so the column list and
			// counters restart each time. The page orientation is also settled before the first
			// page is drawn.
			dokument.BeginPrint += delegate { dokument.DefaultPageSettings.Landscape = Przygotuj(); };
			dokument.PrintPage += Dokument_PrintPage;
			return dokument;
		}

		/// <summary>Kolumny i pierwsza strona wydruku; zwraca, czy strona leży poziomo.</summary>
		private bool Przygotuj()
		{
			kolumny = new List<int>();
			for (int c = grid.Cols.Fixed; c < grid.Cols.Count; c++)
				if (grid.Cols[c].Visible && !string.IsNullOrEmpty(grid.Cols[c].Name)) kolumny.Add(c);
			nastepnyWiersz = 0;
			strona = 0;
			legendaWydrukowana = false;
			// In Auto mode, the page turns landscape when the summed grid column widths exceed
			// 700. For example, columns of 300, 250 and 200 give 750, so the page is landscape.
			return orientacja == C1.Win.C1Report.OrientationEnum.Auto
				? SzerokoscTabeli() > 700
				: orientacja == C1.Win.C1Report.OrientationEnum.Landscape;
		}

		/// <summary>
		/// Podgląd bez drukarki (podgląd wydruku Mono jej wymaga): strony A4 (setne części cala, marginesy 1 cal)
		/// rysowane tak jak do druku, pokazane jedna pod drugą w oknie podglądu.
		/// </summary>
		private void PokazStrony(IWin32Window oknoRodzica)
		{
			// No BeginPrint event fires here, so Przygotuj is called directly. The page size is A4
			// in hundredths of an inch, with the sides swapped for landscape.
			Size a4 = Przygotuj() ? new Size(1169, 827) : new Size(827, 1169);
			using (Form podglad = new Form { Text = string.IsNullOrEmpty(Tytul) ? "Podgląd wydruku" : Tytul, WindowState = FormWindowState.Maximized })
			{
				FlowLayoutPanel strony = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
				podglad.Controls.Add(strony);
				PrintPageEventArgs e;
				do
				{
					Bitmap b = new Bitmap(a4.Width, a4.Height);
					// At 100 dpi, one bitmap pixel equals one hundredth of an inch, matching the
					// bounds passed to the page handler.
					b.SetResolution(100, 100);
					using (Graphics g = Graphics.FromImage(b))
					{
						g.Clear(Color.White);
						// Leaves a 100-unit margin on every side. For portrait this gives a 627 x
						// 969 drawing area starting at (100, 100).
						e = new PrintPageEventArgs(g, new Rectangle(100, 100, a4.Width - 200, a4.Height - 200), new Rectangle(Point.Empty, a4), null);
						Dokument_PrintPage(this, e);
					}
					strony.Controls.Add(new PictureBox { Image = b, Size = a4, Margin = new Padding(10) });
				}
				while (e.HasMorePages);
				podglad.ShowDialog(oknoRodzica);
				// Releases the page bitmaps after the window closes and nothing shows them any
				// more.
				foreach (PictureBox p in strony.Controls) p.Image.Dispose();
			}
		}

		private int SzerokoscTabeli()
		{
			int s = 0;
			// This sum drives both the orientation choice and the horizontal scale of the printed
			// table.
			foreach (int c in kolumny) s += grid.Cols[c].WidthDisplay;
			return s;
		}

		private string Tekst(object element, Column kol)
		{
			object v = null;
			if (element != null)
			{
				// Finds the property named after the column, ignoring case. If the row has no such
				// property, the cell prints empty.
				System.ComponentModel.PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(element).Find(kol.Name, true);
				if (pd != null) v = pd.GetValue(element);
			}
			if (v == null || v == DBNull.Value) return "";
			// Booleans print as Tak/Nie and dates as culture short dates. Other formattable values
			// use the column's Format when it is set, and anything else uses ToString.
			if (v is bool) return (bool)v ? "Tak" : "Nie";
			if (v is DateTime) return ((DateTime)v).ToShortDateString();
			IFormattable f = v as IFormattable;
			if (f != null && !string.IsNullOrEmpty(kol.Format)) return f.ToString(kol.Format, null);
			return v.ToString();
		}

		private void Dokument_PrintPage(object sender, PrintPageEventArgs e)
		{
			strona++;
			Graphics g = e.Graphics;
			Rectangle obszar = e.MarginBounds;
			float y = obszar.Top;
			using (Font czcionka = new Font("Arial", 8f))
			using (Font pogrubiona = new Font("Arial", 8f, FontStyle.Bold))
			using (Font tytulowa = new Font("Arial", 12f, FontStyle.Bold))
			{
				// Only page 1 carries the company name, title and subtitle. Later pages start
				// directly with the column header row.
				if (strona == 1)
				{
					if (!string.IsNullOrEmpty(NazwaFirmy))
					{
						g.DrawString(NazwaFirmy, czcionka, Brushes.Black, obszar.Left, y);
						y += czcionka.GetHeight(g) + 4;
					}
					if (!string.IsNullOrEmpty(Tytul))
					{
						g.DrawString(Tytul, tytulowa, Brushes.Black, obszar.Left, y);
						y += tytulowa.GetHeight(g) + 4;
					}
					if (!string.IsNullOrEmpty(Podtytul))
					{
						SizeF r = g.MeasureString(Podtytul, czcionka, obszar.Width);
						g.DrawString(Podtytul, czcionka, Brushes.Black, new RectangleF(obszar.Left, y, obszar.Width, r.Height));
						y += r.Height + 8;
					}
				}

				// szerokości kolumn proporcjonalne do siatki, dopasowane do strony
				int suma = Math.Max(1, SzerokoscTabeli());
				// The table is shrunk to fit the page but never widened. For example, a width of
				// 900 on a 627 area gives a scale of about 0.697, while a width of 500 keeps a
				// scale of 1.
				float skala = Math.Min(1f, (float)obszar.Width / suma);
				float wysokoscWiersza = czcionka.GetHeight(g) + 4;
				StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
				format.Trimming = StringTrimming.EllipsisCharacter;

				float x = obszar.Left;
				foreach (int c in kolumny)
				{
					float w = grid.Cols[c].WidthDisplay * skala;
					RectangleF kom = new RectangleF(x, y, w, wysokoscWiersza);
					g.FillRectangle(Brushes.LightGray, kom);
					g.DrawRectangle(Pens.Black, kom.X, kom.Y, kom.Width, kom.Height);
					g.DrawString(grid.Cols[c].Caption ?? grid.Cols[c].Name, pogrubiona, Brushes.Black, new RectangleF(x + 2, y + 2, w - 4, wysokoscWiersza - 2), format);
					x += w;
				}
				y += wysokoscWiersza;

				int liczba = dane != null ? dane.Count : 0;
				// A row is drawn only if it fits completely above the bottom margin. Any row that
				// does not fit moves to the next page.
				while (nastepnyWiersz < liczba && y + wysokoscWiersza <= obszar.Bottom)
				{
					object element = dane[nastepnyWiersz];
					x = obszar.Left;
					foreach (int c in kolumny)
					{
						float w = grid.Cols[c].WidthDisplay * skala;
						g.DrawRectangle(Pens.Black, x, y, w, wysokoscWiersza);
						g.DrawString(Tekst(element, grid.Cols[c]), czcionka, Brushes.Black, new RectangleF(x + 2, y + 2, w - 4, wysokoscWiersza - 2), format);
						x += w;
					}
					y += wysokoscWiersza;
					nastepnyWiersz++;
				}

				// The legend is considered only after every row has been printed.
				if (nastepnyWiersz >= liczba && !legendaWydrukowana && !string.IsNullOrEmpty(Legenda))
				{
					SizeF r = g.MeasureString(Legenda, czcionka, obszar.Width);
					// The legend is drawn if it fits below the table with an 8-unit gap. It is
					// also drawn when the page holds little more than the column header, so a
					// legend taller than a page still prints instead of requesting new pages
					// indefinitely.
					if (y + 8 + r.Height <= obszar.Bottom || y <= obszar.Top + wysokoscWiersza * 2)
					{
						g.DrawString(Legenda, czcionka, Brushes.Black, new RectangleF(obszar.Left, y + 8, obszar.Width, r.Height));
						legendaWydrukowana = true;
					}
				}

				string stopka = "Strona " + strona + "    " + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
				// The footer sits just below the margin area, inside the bottom margin, so it
				// never collides with the table rows.
				g.DrawString(stopka, czcionka, Brushes.Black, obszar.Left, obszar.Bottom + 4);
			}
			// Another page is requested while rows remain or a non-empty legend is still undrawn.
			e.HasMorePages = nastepnyWiersz < (dane != null ? dane.Count : 0)
				|| (!legendaWydrukowana && !string.IsNullOrEmpty(Legenda));
		}
	}
}
