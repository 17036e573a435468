// Co widzi użytkownik: tekst pokazany w komórkach siatki (sformatowana wartość komórki, po zdarzeniu
// CellFormatting) i kontrolki widoczne w oknie. Siatki C1 stand-inu rysuje wewnętrzny DataGridView.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infra.Testy.Jednostkowe
{
	static class Ekran
	{
		/// <summary>The DataGridView that draws the grid (the grid itself, or the one inside a stand-in).</summary>
		public static DataGridView Siatka(Control grid)
		{
			return grid as DataGridView ?? grid.Controls.OfType<DataGridView>().First();
		}

		/// <summary>A left click on a row's header, through the grid's own mouse handling (as the user's mouse).</summary>
		public static void KliknijNaglowekWiersza(DataGridView siatka, int wiersz)
		{
			Rectangle r = siatka.GetCellDisplayRectangle(-1, wiersz, false);
			Kliknij(siatka, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + r.Height / 2, 0));
		}

		/// <summary>A left click in the middle of a cell (on a check box's box; a column's header cell sorts), through the grid's own mouse handling.</summary>
		public static void KliknijKomorke(DataGridViewCell komorka)
		{
			Rectangle r = komorka.DataGridView.GetCellDisplayRectangle(komorka.ColumnIndex, komorka.RowIndex, false);
			Kliknij(komorka.DataGridView, new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
		}

		static void Kliknij(DataGridView siatka, MouseEventArgs e)
		{
			foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
				typeof(Control).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(siatka, new object[] { e });
		}

		/// <summary>The shown text of every data row, cells joined by '|': a cell's formatted value where the grid, drawn,
		/// has anything but its background inside the cell (a text that is not drawn is not shown).</summary>
		public static string[] Wiersze(Control grid)
		{
			DataGridView dgv = Siatka(grid);
			using (Bitmap b = new Bitmap(Math.Max(dgv.Width, 1), Math.Max(dgv.Height, 1)))
			{
				dgv.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
				// A C1 grid's fixed rows below its header stand first among the DataGridView's rows: not data.
				int stale = grid is C1.Win.C1FlexGrid.C1FlexGrid g ? Enumerable.Range(1, Math.Max(g.Rows.Fixed - 1, 0)).Count(i => g.Rows[i].Visible) : 0;
				return dgv.Rows.Cast<DataGridViewRow>().Where(w => !w.IsNewRow && w.Index >= stale)
					.Select(w => string.Join("|", w.Cells.Cast<DataGridViewCell>().Where(k => k.Visible)
						.Select(k => Narysowana(b, dgv.GetCellDisplayRectangle(k.ColumnIndex, k.RowIndex, true)) ? Convert.ToString(k.FormattedValue) : "")))
					.ToArray();
			}
		}

		/// <summary>Whether the control, drawn, has anything but its background inside its border (e.g. a button's caption).</summary>
		public static bool Narysowany(Control c)
		{
			using (Bitmap b = new Bitmap(c.Width, c.Height))
			{
				c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
				return Narysowana(b, Rectangle.Inflate(new Rectangle(0, 0, c.Width, c.Height), -2, -2));
			}
		}

		static bool Narysowana(Bitmap b, Rectangle r)
		{
			r.Intersect(new Rectangle(0, 0, b.Width, b.Height));
			if (r.Width < 6 || r.Height < 6) return false;
			Color tlo = b.GetPixel(r.Left + 2, r.Top + 2);
			for (int x = r.Left + 2; x < r.Right - 2; x++)
				for (int y = r.Top + 2; y < r.Bottom - 2; y++)
					if (b.GetPixel(x, y) != tlo) return true;
			return false;
		}

		/// <summary>The shown column headers.</summary>
		public static string[] Naglowki(Control grid)
		{
			return Siatka(grid).Columns.Cast<DataGridViewColumn>().Where(k => k.Visible).Select(k => k.HeaderText).ToArray();
		}

		/// <summary>While it lives, closes every message box that a step shows, so that a test never waits for one
		/// (a modal box that nothing closes hangs the test run); their captions and texts go to the list.</summary>
		public static IDisposable ZamykajKomunikaty(List<string> komunikaty)
		{
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
				{
					object tresc = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
					komunikaty.Add(f.Text + ": " + tresc);
					f.Close();
				}
			};
			zegar.Start();
			return zegar;
		}

		/// <summary>Whether the control is visible and lies whole inside its window's client area.</summary>
		public static bool WOknie(Control c)
		{
			Form f = c.FindForm();
			if (f == null || !c.Visible) return false;
			Rectangle r = f.RectangleToClient(c.RectangleToScreen(c.ClientRectangle));
			return f.ClientRectangle.Contains(r);
		}
	}
}
