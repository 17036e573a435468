// Pasek narzędzi z eksportem siatki do Worda i Excela oraz przyciskiem odświeżenia.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Pasek: Word (siatka jako dokument), Excel (siatka jako arkusz), Odśwież (zdarzenie RefreshClick).
	/// </summary>
	public class InfraWordExcelToolStrip : ToolStrip
	{
		/// <summary>Kliknięcie przycisku paska.</summary>
		public delegate void ToolStripButtonClick(EventArgs args, object sender);

		/// <summary>Kliknięcie Odśwież.</summary>
		public event ToolStripButtonClick RefreshClick;

		/// <summary>
		/// The exported grid; while it is null the Word and Excel buttons stay hidden, and every
		/// setter below calls UstawWidocznosc so visibility follows the current settings.
		/// </summary>
		private InfraFlexGrid grid;
		private readonly ToolStripButton btnWord;
		private readonly ToolStripButton btnExcel;
		private readonly ToolStripSeparator sepExcel;
		private readonly ToolStripButton btnOdswiez;

		public InfraWordExcelToolStrip()
		{
			btnWord = new ToolStripButton("Word");
			btnWord.ToolTipText = "Eksport do Worda";
			btnWord.Click += delegate { EksportujWord(); };
			btnExcel = new ToolStripButton("Excel");
			btnExcel.ToolTipText = "Eksport do Excela";
			btnExcel.Click += delegate { EksportujExcel(); };
			sepExcel = new ToolStripSeparator();
			btnOdswiez = new ToolStripButton("Odśwież");
			// The event is raised only when it has subscribers, and the arguments come first with
			// the strip as the second parameter, matching the delegate's order.
			btnOdswiez.Click += delegate { if (RefreshClick != null) RefreshClick(EventArgs.Empty, this); };
			Items.AddRange(new ToolStripItem[] { btnWord, btnExcel, sepExcel, btnOdswiez });
			GripStyle = ToolStripGripStyle.Hidden;
			// This runs before any grid is assigned, so the strip starts with only the separator
			// rules deciding and both export buttons hidden.
			UstawWidocznosc();
		}

		/// <summary>Eksportowana siatka (bez siatki przyciski eksportu są ukryte).</summary>
		[DefaultValue(null)]
		public InfraFlexGrid _Grid
		{
			get { return grid; }
			set
			{
				grid = value;
				UstawWidocznosc();
			}
		}

		private bool excelWidoczny = true;
		private bool separatorExcelWidoczny = true;

		/// <summary>Czy przycisk Excel jest widoczny.</summary>
		[DefaultValue(true)]
		public bool BtnExcelWidoczny
		{
			get { return excelWidoczny; }
			set
			{
				excelWidoczny = value;
				UstawWidocznosc();
			}
		}

		/// <summary>Czy separator za przyciskiem Excel jest widoczny.</summary>
		[DefaultValue(true)]
		public bool SeparatorExcelWidoczny
		{
			get { return separatorExcelWidoczny; }
			set
			{
				separatorExcelWidoczny = value;
				UstawWidocznosc();
			}
		}

		/// <summary>
		/// Word needs a grid, and Excel needs a grid and BtnExcelWidoczny. The separator needs its
		/// flag and at least one visible export button. For example, with a grid set and
		/// BtnExcelWidoczny false, Word shows, Excel hides and the separator still shows.
		/// </summary>
		private void UstawWidocznosc()
		{
			btnWord.Visible = grid != null;
			btnExcel.Visible = grid != null && excelWidoczny;
			sepExcel.Visible = separatorExcelWidoczny && (btnWord.Visible || btnExcel.Visible);
		}

		private void EksportujExcel()
		{
			if (grid == null) return;
			try
			{
				string sciezka = grid.Excel();
				// A null or empty path from the grid's Excel export skips opening.
				if (!string.IsNullOrEmpty(sciezka)) Otworz(sciezka);
			}
			catch (Exception ex)
			{
				MessageBox.Show(FindForm(), ex.Message, "Eksport do Excela", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Zapisuje widoczne kolumny i wiersze siatki jako tabelę dokumentu (HTML, który Word
		/// otwiera) i otwiera plik.
		/// </summary>
		private void EksportujWord()
		{
			if (grid == null) return;
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\" cellspacing=\"0\"><tr>");
				// Starting at Cols.Fixed leaves out the fixed columns. Hidden columns are skipped
				// in the header and in every row alike, so cells stay under their headers.
				for (int c = grid.Cols.Fixed; c < grid.Cols.Count; c++)
				{
					if (!grid.Cols[c].Visible) continue;
					// A null Caption falls back to the column Name, and both are HTML-encoded so
					// markup characters print as text.
					sb.Append("<th>").Append(WebUtility.HtmlEncode(grid.Cols[c].Caption ?? grid.Cols[c].Name)).Append("</th>");
				}
				sb.Append("</tr>");
				for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
				{
					if (!grid.Rows[r].Visible) continue;
					sb.Append("<tr>");
					for (int c = grid.Cols.Fixed; c < grid.Cols.Count; c++)
					{
						if (!grid.Cols[c].Visible) continue;
						sb.Append("<td>").Append(WebUtility.HtmlEncode(grid.GetDataDisplay(r, c) ?? "")).Append("</td>");
					}
					sb.Append("</tr>");
				}
				sb.Append("</table></body></html>");
				string nazwa = string.IsNullOrEmpty(grid.Name) ? "Siatka" : grid.Name;
				// The name is the grid name or "Siatka", plus a timestamp to the second. The .doc
				// extension lets the shell open the HTML with the application associated with
				// .doc.
				string sciezka = Path.Combine(Path.GetTempPath(), nazwa + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".doc");
				// UTF-8 here agrees with the charset declared in the meta tag.
				File.WriteAllText(sciezka, sb.ToString(), Encoding.UTF8);
				Otworz(sciezka);
			}
			catch (Exception ex)
			{
				MessageBox.Show(FindForm(), ex.Message, "Eksport do Worda", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static void Otworz(string sciezka)
		{
			try
			{
				Process.Start(sciezka);
			}
			catch (Exception)
			{
				// When the file cannot be opened, the message gives its path so the saved file can
				// still be found.
				MessageBox.Show("Zapisano plik: " + sciezka, "Eksport", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
