// FrmXProcSymb: builds a symbol by its structure (CntrlXProcSymb.ZbudujSymbol): one line a member with its
// length, function and value (a "year" member gets the year; a given symbol is split into its members by
// their lengths and separators); the values are checked (CzyPoprawnaWartosc - length, dictionary members
// against their dictionary) and joined with the members' separators into the symbol.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Budowa symbolu wg struktury.</summary>
	public class FrmXProcSymb : Form
	{
		private readonly CntrlXProcSymb cntrl;
		private readonly DSXProcSymb ds = new DSXProcSymb();
		/// <summary>
		/// Columns are added by hand, so AutoGenerateColumns is off, and only Wartosc is editable.
		/// </summary>
		private readonly DataGridView dg = new DataGridView { Name = "dgCzlony", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false };
		/// <summary>
		/// Null unless Zapisz succeeds, so cancelling returns null from Dodaj and Modyfikuj.
		/// </summary>
		private string wynik = null;

		public FrmXProcSymb(Uprawnienia upr, CntrlXProcSymb cntrl, XStruSymb struktura, int rok)
		{
			this.cntrl = cntrl;
			Text = "Symbol wg struktury " + struktura.tablica + "." + struktura.kolumna;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(460, 260);
			// Modyfikuj and Zapisz walk the rows in the order loaded here, so this order is the
			// order of the members in the symbol.
			XStruSymbCzl.DajWszystkoDlaSymboluSortNrCzl(ds, struktura.okresO.Value, struktura.tablica, struktura.kolumna);
			// A year member gets the last DlCzl digits of the year, zero-padded when the member is
			// longer. Year 123 with DlCzl 2 gives "23", and with DlCzl 5 gives "00123". Every
			// other member starts empty.
			foreach (DSXProcSymb.XStruSymbCzlRow r in ds.XStruSymbCzl)
				r.Wartosc = r.Funkcja == CntrlXStruSymbCzl.FunkcjaRok ? rok.ToString().PadLeft(r.DlCzl, '0').Substring(Math.Max(0, rok.ToString().Length - r.DlCzl)) : "";
			foreach (string[] k in new[] { new[] { "NrCzl", "Nr", "40" }, new[] { "DlCzl", "Długość", "60" }, new[] { "Funkcja", "Funkcja", "80" }, new[] { "TablicaCzl", "Słownik", "100" }, new[] { "Wartosc", "Wartość", "120" } })
				dg.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = k[0], Name = k[0], HeaderText = k[1], Width = int.Parse(k[2]), ReadOnly = k[0] != "Wartosc" });
			dg.DataSource = ds.XStruSymbCzl;
			Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			Button btnSzukaj = new Button { Text = "&Szukaj w słowniku", Left = 8, Top = 6, Width = 130 };
			Button btnOk = new Button { Text = "OK", Left = 280, Top = 6, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 365, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
			btnSzukaj.Click += delegate { Szukaj(); };
			btnOk.Click += delegate { Zapisz(); };
			dol.Controls.AddRange(new Control[] { btnSzukaj, btnOk, btnAnuluj });
			CancelButton = btnAnuluj;
			Controls.Add(dg);
			Controls.Add(dol);
		}

		internal string Dodaj(IWin32Window oknoRodzica)
		{
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal string Modyfikuj(string symbol, IWin32Window oknoRodzica)
		{
			int poz = 0;
			foreach (DSXProcSymb.XStruSymbCzlRow r in ds.XStruSymbCzl)
			{
				// Each member takes up to DlCzl characters from poz, then poz skips the member
				// plus one character if it has a separator. For "AB-123" with members of length 2
				// (separator "-") and 3, this gives "AB" and "123". Members past the end of the
				// symbol get an empty value.
				r.Wartosc = poz < symbol.Length ? symbol.Substring(poz, Math.Min(r.DlCzl, symbol.Length - poz)) : "";
				poz += r.DlCzl + (Rozdzielnik(r) == "" ? 0 : 1);
			}
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// A null separator and one of only spaces both count as none.
		/// </summary>
		private static string Rozdzielnik(DSXProcSymb.XStruSymbCzlRow r)
		{
			return r.IsZnakRozdzNull() ? "" : r.ZnakRozdz.Trim();
		}

		private void Szukaj()
		{
			if (dg.CurrentRow == null) return;
			DSXProcSymb.XStruSymbCzlRow r = (DSXProcSymb.XStruSymbCzlRow)((DataRowView)dg.CurrentRow.DataBoundItem).Row;
			// Only a dictionary member can be looked up; on any other row the button does nothing.
			if (r.Funkcja != CntrlXStruSymbCzl.FunkcjaSlownik) return;
			string w = cntrl.WyszukajWartoscSlownik(r, this);
			// OdZnaku is 1-based: the value is up to DlCzl characters of the found text from that
			// position. Found "ABCDEF" with OdZnaku 3 and DlCzl 2 gives "CD". A result shorter
			// than OdZnaku is ignored.
			if (w != null && w.Length >= r.OdZnaku) r.Wartosc = w.Substring(r.OdZnaku - 1, Math.Min(r.DlCzl, w.Length - r.OdZnaku + 1));
		}

		private void Zapisz()
		{
			// Commits the cell still being edited, so its value is checked and used.
			dg.EndEdit();
			string symbol = "";
			int n = 0;
			foreach (DSXProcSymb.XStruSymbCzlRow r in ds.XStruSymbCzl)
			{
				string w = r.IsWartoscNull() ? "" : r.Wartosc;
				// The first wrong member stops the save, and the window stays open.
				if (!cntrl.CzyPoprawnaWartosc(r, w))
				{
					OknaDialogowe.ErrorSzablon("Niepoprawna wartość członu " + r.NrCzl + ".");
					return;
				}
				// The last member's separator is never appended: two members with separators "-"
				// and "/" give value1-value2.
				symbol += w + (++n < ds.XStruSymbCzl.Count ? Rozdzielnik(r) : "");
			}
			wynik = symbol;
			Close();
		}
	}
}
