// Siatka danych formularzy Infra (na C1FlexGrid): bieżący rekord, ustawianie na wierszu po
// wartościach kolumn, zapamiętanie i odtworzenie pozycji, wiersz filtra nad siatką łączony
// z filtrem pierwotnym, eksport do Excela, ukrywanie zer, skalowanie.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Infra.Formy
{
	/// <summary>
	/// Zapamiętana pozycja siatki: wartości kolumn klucza bieżącego wiersza, górny wiersz
	/// i kolumna; _PrzywrocPozycjeSiatki wraca na ten sam rekord po przeładowaniu danych.
	/// </summary>
	public class PozycjaSiatki
	{
		/// <summary>Kolumny klucza i ich wartości (naprzemiennie).</summary>
		public string[] KolumnyIWartosci { get; set; }

		/// <summary>Numer wiersza siatki w chwili zapamiętania.</summary>
		public int Wiersz { get; set; }

		/// <summary>Górny widoczny wiersz.</summary>
		public int GornyWiersz { get; set; }

		/// <summary>Bieżąca kolumna.</summary>
		public int Kolumna { get; set; }

		/// <summary>Czy wiersz był rozwinięty (siatki drzewiaste).</summary>
		public bool Rozwiniety { get; set; }
	}

	/// <summary>
	/// Wiersz filtra siatki (pola nad nagłówkami kolumn); wiersze danych mają numery większe
	/// niż RowNumber.
	/// </summary>
	public class WierszFiltra
	{
		private readonly InfraFlexGrid siatka;

		internal WierszFiltra(InfraFlexGrid siatka)
		{
			this.siatka = siatka;
		}

		/// <summary>Numer wiersza filtra: ostatni wiersz stały siatki.</summary>
		public int RowNumber
		{
			get { return siatka.Rows.Fixed - 1; }
		}

		/// <summary>Czy wiersz filtra jest widoczny.</summary>
		public bool Visible
		{
			get { return siatka._WidocznyWierszFiltra; }
		}
	}

	/// <summary>
	/// Siatka danych formularzy Infra.
	/// </summary>
	public class InfraFlexGrid : C1FlexGrid
	{
		private string originalFilter = "";
		private string[] filtrIgnorujKolumne = null;
		private bool widocznyWierszFiltra = false;
		private readonly Panel panelFiltra;
		private readonly Dictionary<string, TextBox> polaFiltra = new Dictionary<string, TextBox>();
		private readonly WierszFiltra wierszFiltra;
		private bool zmieniajWysokosc = false;
		private bool edycjaPoWejsciu = false;
		private bool tabTylkoPoEdytowalnych = false;
		private string[] kolumnyUkryjZera = null;
		private bool pozwalajNaNiezaznaczoneWiersze = false;
		private bool doubleClickAkceptujeOkno = true;

		public InfraFlexGrid()
		{
			wierszFiltra = new WierszFiltra(this);
			panelFiltra = new Panel();
			panelFiltra.Dock = DockStyle.Top;
			panelFiltra.Height = 21;
			panelFiltra.Visible = false;
			Controls.Add(panelFiltra);
			Widok.ColumnWidthChanged += delegate { UlozPolaFiltra(); };
			Widok.Scroll += delegate { UlozPolaFiltra(); };
			Widok.ColumnDisplayIndexChanged += delegate { UlozPolaFiltra(); };
		}

		#region dane i bieżący rekord

		/// <summary>Widok danych, które pokazuje siatka (null, gdy to nie DataView/DataTable).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataView _DataView
		{
			get
			{
				object zrodlo = DataSource;
				BindingSource bs = zrodlo as BindingSource;
				if (bs != null) return bs.List as DataView;
				if (zrodlo is DataView) return (DataView)zrodlo;
				if (zrodlo is DataTable) return ((DataTable)zrodlo).DefaultView;
				DataSet ds = zrodlo as DataSet;
				if (ds != null && !string.IsNullOrEmpty(DataMember) && ds.Tables.Contains(DataMember))
					return ds.Tables[DataMember].DefaultView;
				return null;
			}
		}

		/// <summary>Liczba wierszy danych.</summary>
		[Browsable(false)]
		public int _LiczbaRekordow
		{
			get { return Math.Max(0, Rows.Count - Rows.Fixed); }
		}

		/// <summary>Indeks bieżącego wiersza wśród wierszy danych (-1: brak).</summary>
		[Browsable(false)]
		public int _BiezacyRekordIndeks
		{
			get { return Row >= Rows.Fixed && Row < Rows.Count ? Row - Rows.Fixed : -1; }
		}

		/// <summary>Wiersz danych bieżącego wiersza siatki (null: brak albo wiersz nie z tabeli).</summary>
		[Browsable(false)]
		public DataRow _BiezacyRekord
		{
			get { return _DajRekord(Row); }
		}

		/// <summary>Wiersz danych wiersza siatki o podanym numerze.</summary>
		public DataRow _DajRekord(int wiersz)
		{
			if (wiersz < Rows.Fixed || wiersz >= Rows.Count) return null;
			object element = Rows[wiersz].DataSource;
			if (element is DataRowView) return ((DataRowView)element).Row;
			return element as DataRow;
		}

		/// <summary>
		/// Ustawia siatkę na pierwszym wierszu, w którym kolumna ma podaną wartość (porównanie
		/// tekstowe). Zwraca false, gdy takiego wiersza nie ma.
		/// </summary>
		public bool _UstawNaWierszu(string kolumna, string wartosc)
		{
			return _UstawNaWierszu(new string[] { kolumna, wartosc });
		}

		/// <summary>
		/// Ustawia siatkę na pierwszym wierszu, w którym kolumny mają podane wartości; tablica
		/// zawiera naprzemiennie nazwę kolumny i wartość.
		/// </summary>
		public bool _UstawNaWierszu(string[] kolumnyIWartosci)
		{
			int wiersz = _SzukajWiersza(kolumnyIWartosci);
			if (wiersz < 0) return false;
			Row = wiersz;
			ShowCell(wiersz, Col >= Cols.Fixed ? Col : Cols.Fixed);
			return true;
		}

		/// <summary>
		/// Numer pierwszego wiersza, w którym kolumny mają podane wartości (nazwa, wartość, ...);
		/// -1, gdy go nie ma.
		/// </summary>
		public int _SzukajWiersza(string[] kolumnyIWartosci)
		{
			if (kolumnyIWartosci == null || kolumnyIWartosci.Length < 2) return -1;
			for (int r = Rows.Fixed; r < Rows.Count; r++)
			{
				bool zgodny = true;
				for (int i = 0; i + 1 < kolumnyIWartosci.Length && zgodny; i += 2)
				{
					object v = WartoscKolumny(r, kolumnyIWartosci[i]);
					string s = v == null || v == DBNull.Value ? "" : Convert.ToString(v);
					zgodny = s == (kolumnyIWartosci[i + 1] ?? "");
				}
				if (zgodny) return r;
			}
			return -1;
		}

		/// <summary>Wartość kolumny (siatki albo pola danych) w wierszu.</summary>
		protected object WartoscKolumny(int wiersz, string kolumna)
		{
			if (Cols.IndexOf(kolumna) >= 0) return this[wiersz, kolumna];
			DataRow dr = _DajRekord(wiersz);
			if (dr != null && dr.Table.Columns.Contains(kolumna) && dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached)
				return dr[kolumna];
			return null;
		}

		/// <summary>Zapamiętuje pozycję siatki według kolumny klucza.</summary>
		public PozycjaSiatki _DajPozycjeSiatki(string kolumnaKlucza)
		{
			return _DajPozycjeSiatki(new string[] { kolumnaKlucza });
		}

		/// <summary>Zapamiętuje pozycję siatki według kolumn klucza.</summary>
		public PozycjaSiatki _DajPozycjeSiatki(string[] kolumnyKlucza)
		{
			PozycjaSiatki p = new PozycjaSiatki();
			p.Wiersz = Row;
			p.GornyWiersz = TopRow;
			p.Kolumna = Col;
			List<string> kw = new List<string>();
			if (Row >= Rows.Fixed && Row < Rows.Count && kolumnyKlucza != null)
			{
				foreach (string k in kolumnyKlucza)
				{
					object v = WartoscKolumny(Row, k);
					kw.Add(k);
					kw.Add(v == null || v == DBNull.Value ? "" : Convert.ToString(v));
				}
			}
			p.KolumnyIWartosci = kw.ToArray();
			return p;
		}

		/// <summary>
		/// Wraca na zapamiętany rekord (a gdy go już nie ma, na wiersz o tym samym numerze).
		/// </summary>
		public void _PrzywrocPozycjeSiatki(PozycjaSiatki pozycja)
		{
			if (pozycja == null || Rows.Count <= Rows.Fixed) return;
			int wiersz = pozycja.KolumnyIWartosci != null && pozycja.KolumnyIWartosci.Length >= 2
				? _SzukajWiersza(pozycja.KolumnyIWartosci) : -1;
			if (wiersz < 0) wiersz = Math.Min(Math.Max(pozycja.Wiersz, Rows.Fixed), Rows.Count - 1);
			if (pozycja.GornyWiersz >= Rows.Fixed && pozycja.GornyWiersz < Rows.Count) TopRow = pozycja.GornyWiersz;
			Row = wiersz;
			if (pozycja.Kolumna >= Cols.Fixed && pozycja.Kolumna < Cols.Count) Col = pozycja.Kolumna;
			ShowCell(wiersz, Col >= 0 ? Col : Cols.Fixed);
		}

		#endregion

		#region filtr

		/// <summary>
		/// Filtr danych ustawiony przez okno; warunki wiersza filtra są do niego dokładane (AND).
		/// </summary>
		[DefaultValue("")]
		public string OriginalFilter
		{
			get { return originalFilter; }
			set
			{
				originalFilter = value ?? "";
				if (widocznyWierszFiltra) ZastosujFiltr();
			}
		}

		/// <summary>Kolumny bez pola w wierszu filtra.</summary>
		[DefaultValue(null)]
		public string[] FiltrIgnorujKolumne
		{
			get { return filtrIgnorujKolumne; }
			set
			{
				filtrIgnorujKolumne = value;
				if (widocznyWierszFiltra) UtworzPolaFiltra();
			}
		}

		/// <summary>Czy nad siatką jest wiersz filtra; ukrycie przywraca filtr pierwotny.</summary>
		[DefaultValue(false)]
		public bool _WidocznyWierszFiltra
		{
			get { return widocznyWierszFiltra; }
			set
			{
				if (widocznyWierszFiltra == value) return;
				widocznyWierszFiltra = value;
				if (value)
				{
					UtworzPolaFiltra();
					panelFiltra.Visible = true;
				}
				else
				{
					panelFiltra.Visible = false;
					foreach (TextBox t in polaFiltra.Values) t.Text = "";
					UstawFiltrDanych(originalFilter);
				}
			}
		}

		/// <summary>Wiersz filtra.</summary>
		[Browsable(false)]
		public WierszFiltra filterRow
		{
			get { return wierszFiltra; }
		}

		/// <summary>Warunek wiersza filtra (bez filtra pierwotnego).</summary>
		[Browsable(false)]
		public string WarunekFiltra
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				DataView dv = _DataView;
				foreach (KeyValuePair<string, TextBox> p in polaFiltra)
				{
					string tekst = p.Value.Text.Trim();
					if (tekst.Length == 0) continue;
					string warunek = WarunekKolumny(p.Key, tekst, dv);
					if (warunek == null) continue;
					if (sb.Length > 0) sb.Append(" AND ");
					sb.Append(warunek);
				}
				return sb.ToString();
			}
		}

		private static string WarunekKolumny(string kolumna, string tekst, DataView dv)
		{
			if (dv == null || !dv.Table.Columns.Contains(kolumna)) return null;
			string wzorzec = tekst.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
			Type typ = dv.Table.Columns[kolumna].DataType;
			string pole = "[" + kolumna.Replace("]", "\\]") + "]";
			if (typ == typeof(string)) return pole + " LIKE '%" + wzorzec + "%'";
			return "CONVERT(" + pole + ", 'System.String') LIKE '" + wzorzec + "%'";
		}

		private void UtworzPolaFiltra()
		{
			panelFiltra.SuspendLayout();
			foreach (TextBox t in polaFiltra.Values)
			{
				panelFiltra.Controls.Remove(t);
				t.Dispose();
			}
			polaFiltra.Clear();
			for (int c = Cols.Fixed; c < Cols.Count; c++)
			{
				Column kol = Cols[c];
				if (string.IsNullOrEmpty(kol.Name) || polaFiltra.ContainsKey(kol.Name)) continue;
				if (filtrIgnorujKolumne != null && Array.IndexOf(filtrIgnorujKolumne, kol.Name) >= 0) continue;
				TextBox t = new TextBox();
				t.Tag = kol.Name;
				t.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				t.TextChanged += delegate { ZastosujFiltr(); };
				polaFiltra.Add(kol.Name, t);
				panelFiltra.Controls.Add(t);
			}
			panelFiltra.ResumeLayout(false);
			UlozPolaFiltra();
		}

		private void UlozPolaFiltra()
		{
			if (!widocznyWierszFiltra) return;
			DataGridView dgv = Widok;
			foreach (KeyValuePair<string, TextBox> p in polaFiltra)
			{
				int c = Cols.IndexOf(p.Key);
				Rectangle r = Rectangle.Empty;
				if (c >= 0 && Cols[c].Visible)
				{
					for (int i = 0; i < dgv.Columns.Count; i++)
					{
						if (dgv.Columns[i].Name == p.Key || dgv.Columns[i].HeaderText == Cols[c].Caption && dgv.Columns[i].DataPropertyName == p.Key)
						{
							r = dgv.GetColumnDisplayRectangle(i, true);
							break;
						}
					}
					if (r.IsEmpty)
					{
						// kolumny DataGridView w kolejności widocznych kolumn siatki
						int widoczna = -1;
						for (int k = Cols.Fixed; k <= c; k++) if (Cols[k].Visible) widoczna++;
						if (widoczna >= 0 && widoczna < dgv.Columns.Count) r = dgv.GetColumnDisplayRectangle(widoczna, true);
					}
				}
				p.Value.Visible = !r.IsEmpty && r.Width > 4;
				if (p.Value.Visible) p.Value.SetBounds(r.Left, 0, r.Width, panelFiltra.Height);
			}
		}

		private void ZastosujFiltr()
		{
			string warunek = WarunekFiltra;
			string filtr;
			if (string.IsNullOrEmpty(originalFilter)) filtr = warunek;
			else if (string.IsNullOrEmpty(warunek)) filtr = originalFilter;
			else filtr = "(" + originalFilter + ") AND (" + warunek + ")";
			UstawFiltrDanych(filtr);
		}

		private void UstawFiltrDanych(string filtr)
		{
			try
			{
				BindingSource bs = DataSource as BindingSource;
				if (bs != null)
				{
					bs.Filter = filtr;
					return;
				}
				DataView dv = _DataView;
				if (dv != null) dv.RowFilter = filtr;
			}
			catch (EvaluateException)
			{
			}
			catch (SyntaxErrorException)
			{
			}
		}

		#endregion

		#region zachowanie

		/// <summary>Czy po załadowaniu danych wysokość wierszy dopasowuje się do treści.</summary>
		[DefaultValue(false)]
		public bool _ZmieniajWysokosc
		{
			get { return zmieniajWysokosc; }
			set
			{
				zmieniajWysokosc = value;
				if (value && Rows.Count > Rows.Fixed) AutoSizeRows();
			}
		}

		/// <summary>Czy wejście w edytowalną komórkę od razu zaczyna edycję.</summary>
		[DefaultValue(false)]
		public bool _EdycjaPoWejsciu
		{
			get { return edycjaPoWejsciu; }
			set { edycjaPoWejsciu = value; }
		}

		/// <summary>Czy Tab przechodzi tylko po kolumnach edytowalnych.</summary>
		[DefaultValue(false)]
		public bool _TabTylkoPoEdytowalnych
		{
			get { return tabTylkoPoEdytowalnych; }
			set { tabTylkoPoEdytowalnych = value; }
		}

		/// <summary>Kolumny, w których zero wyświetla się jako puste pole.</summary>
		[DefaultValue(null)]
		public string[] _KolumnyUkryjZera
		{
			get { return kolumnyUkryjZera; }
			set
			{
				kolumnyUkryjZera = value;
				UstawFormatyZer();
			}
		}

		/// <summary>Czy siatka może nie mieć bieżącego wiersza.</summary>
		[DefaultValue(false)]
		public bool _PozwalajNaNiezaznaczoneWiersze
		{
			get { return pozwalajNaNiezaznaczoneWiersze; }
			set { pozwalajNaNiezaznaczoneWiersze = value; }
		}

		/// <summary>
		/// Czy dwuklik na wierszu danych w oknie modalnym zatwierdza okno (przycisk akceptacji
		/// albo DialogResult.OK).
		/// </summary>
		[DefaultValue(true)]
		public bool DoubleClickAkceptujeOkno
		{
			get { return doubleClickAkceptujeOkno; }
			set { doubleClickAkceptujeOkno = value; }
		}

		/// <summary>Współczynnik skalowania ekranu względem 96 DPI.</summary>
		[Browsable(false)]
		public SizeF WspolczynnikSkalowania
		{
			get
			{
				try
				{
					using (Graphics g = CreateGraphics())
					{
						return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
					}
				}
				catch
				{
					return new SizeF(1f, 1f);
				}
			}
		}

		private void UstawFormatyZer()
		{
			if (kolumnyUkryjZera == null) return;
			foreach (string nazwa in kolumnyUkryjZera)
			{
				int c = Cols.IndexOf(nazwa);
				if (c < 0) continue;
				string f = Cols[c].Format;
				if (string.IsNullOrEmpty(f)) f = "#,##0.##";
				if (f.IndexOf(';') >= 0) continue;
				Cols[c].Format = f + ";-" + f + ";''";
			}
		}

		private bool wysokoscOczekuje;

		/// <summary>Element listy zmieniony w źródle (np. pole wyliczane po wczytaniu): wysokość wierszy raz wg nowej treści.</summary>
		protected override void OnGridChanged(GridChangedEventArgs e)
		{
			base.OnGridChanged(e);
			if (!zmieniajWysokosc || e.GridChangedType != GridChangedTypeEnum.CellChanged || wysokoscOczekuje || !IsHandleCreated) return;
			wysokoscOczekuje = true;
			BeginInvoke((MethodInvoker)delegate { wysokoscOczekuje = false; if (Rows.Count > Rows.Fixed) AutoSizeRows(); });
		}

		protected override void OnAfterDataRefresh(ListChangedEventArgs e)
		{
			// Wiersz filtra (ostatni stały) to pola panelu nad siatką, nie wiersz siatki.
			if (Rows.Fixed > 1 && Rows[wierszFiltra.RowNumber].Visible) Rows[wierszFiltra.RowNumber].Visible = false;
			base.OnAfterDataRefresh(e);
			UstawFormatyZer();
			if (zmieniajWysokosc && Rows.Count > Rows.Fixed) AutoSizeRows();
			if (widocznyWierszFiltra && e.ListChangedType == ListChangedType.PropertyDescriptorChanged) UtworzPolaFiltra();
		}

		protected override void OnRowColChange(EventArgs e)
		{
			base.OnRowColChange(e);
			if (edycjaPoWejsciu && AllowEditing && Row >= Rows.Fixed && Col >= Cols.Fixed && Col < Cols.Count && Cols[Col].AllowEditing)
			{
				BeginInvokeBezpiecznie(delegate { if (Row >= Rows.Fixed) StartEditing(); });
			}
		}

		private void BeginInvokeBezpiecznie(MethodInvoker m)
		{
			if (IsHandleCreated) BeginInvoke(m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (tabTylkoPoEdytowalnych && e.KeyCode == Keys.Tab && !e.Control && !e.Alt)
			{
				int krok = e.Shift ? -1 : 1;
				for (int c = Col + krok; c >= Cols.Fixed && c < Cols.Count; c += krok)
				{
					if (Cols[c].Visible && Cols[c].AllowEditing)
					{
						Col = c;
						e.Handled = true;
						return;
					}
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!doubleClickAkceptujeOkno || Row < Rows.Fixed) return;
			HitTestInfo hti = HitTest();
			if (hti.Row < Rows.Fixed) return;
			Form form = FindForm();
			if (form == null || !form.Modal) return;
			if (form.AcceptButton != null) form.AcceptButton.PerformClick();
			else form.DialogResult = DialogResult.OK;
		}

		#endregion

		#region eksport

		/// <summary>
		/// Zapisuje widoczne kolumny i wiersze siatki do pliku Excela w katalogu tymczasowym i
		/// zwraca jego ścieżkę ("" gdy nie ma czego zapisać).
		/// </summary>
		public string Excel()
		{
			List<int> kolumny = new List<int>();
			for (int c = Cols.Fixed; c < Cols.Count; c++)
				if (Cols[c].Visible) kolumny.Add(c);
			if (kolumny.Count == 0) return "";

			string nazwa = string.IsNullOrEmpty(Name) ? "Siatka" : Name;
			string sciezka = Path.Combine(Path.GetTempPath(), nazwa + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
			using (OfficeOpenXml.ExcelPackage pakiet = new OfficeOpenXml.ExcelPackage(new FileInfo(sciezka)))
			{
				OfficeOpenXml.ExcelWorksheet arkusz = pakiet.Workbook.Worksheets.Add(nazwa);
				for (int i = 0; i < kolumny.Count; i++)
				{
					Column kol = Cols[kolumny[i]];
					arkusz.Cells[1, i + 1].Value = string.IsNullOrEmpty(kol.Caption) ? kol.Name : kol.Caption;
					arkusz.Cells[1, i + 1].Style.Font.Bold = true;
				}
				int w = 2;
				for (int r = Rows.Fixed; r < Rows.Count; r++)
				{
					if (!Rows[r].Visible) continue;
					for (int i = 0; i < kolumny.Count; i++)
					{
						object v = this[r, kolumny[i]];
						if (v == null || v == DBNull.Value) continue;
						if (v is DateTime)
						{
							arkusz.Cells[w, i + 1].Value = v;
							arkusz.Cells[w, i + 1].Style.Numberformat.Format = "yyyy-mm-dd";
						}
						else if (v is bool)
						{
							arkusz.Cells[w, i + 1].Value = (bool)v ? "Tak" : "Nie";
						}
						else if (v is IConvertible && !(v is string))
						{
							arkusz.Cells[w, i + 1].Value = v;
						}
						else
						{
							arkusz.Cells[w, i + 1].Value = GetDataDisplay(r, kolumny[i]);
						}
					}
					w++;
				}
				if (arkusz.Dimension != null) arkusz.Cells[arkusz.Dimension.Address].AutoFitColumns();
				pakiet.Save();
			}
			return sciezka;
		}

		#endregion
	}
}
