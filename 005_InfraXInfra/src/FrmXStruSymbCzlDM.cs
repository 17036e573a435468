// FrmXStruSymbCzlDM: one member of a symbol structure (CntrlXStruSymbCzl.Dodaj / Modyfikuj): its length (up to
// what is left of the symbol), function (typed by hand, year, or a dictionary whose symbol gives the member
// from a given character), the separator after it, its picture (letters and digits or digits) and whether
// the definition is checked.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Człon struktury symbolu.</summary>
	public class FrmXStruSymbCzlDM : Form
	{
		/// <summary>
		/// tablica, kolumna and nrCzl identify the member and are copied into the result; upr
		/// supplies the login stamped on it.
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly CntrlXStruSymbCzl cntrl;
		private readonly string tablica;
		private readonly string kolumna;
		private readonly int nrCzl;
		/// <summary>
		/// Maximum is set by Dodaj or Modyfikuj before any Value, because NumericUpDown throws for
		/// a Value outside its range.
		/// </summary>
		private readonly NumericUpDown numDlugosc = new NumericUpDown { Left = 130, Top = 10, Width = 60, Minimum = 1 };
		/// <summary>
		/// The combo tops 38, 66, 122 and 150 sit 3 pixels above the labels at 13 + i*28 (41, 69,
		/// 125, 153).
		/// </summary>
		private readonly ComboBox cmbFunkcja = Lista(38);
		private readonly ComboBox cmbTablica = Lista(66);
		/// <summary>
		/// The start character is limited to 1 to 30 and is used only for a dictionary member.
		/// </summary>
		private readonly NumericUpDown numOdZnaku = new NumericUpDown { Left = 130, Top = 94, Width = 60, Minimum = 1, Maximum = 30 };
		private readonly ComboBox cmbRozdzielnik = Lista(122);
		private readonly ComboBox cmbObraz = Lista(150);
		/// <summary>
		/// The check box has no entry in the label list, so its text serves as its label.
		/// </summary>
		private readonly CheckBox chkKontrola = new CheckBox { Text = "Kontrola definicji", Left = 130, Top = 178, Width = 200 };
		/// <summary>
		/// wynik stays null unless OK is pressed; closing with Anuluj returns null.
		/// </summary>
		private XStruSymbCzl wynik = null;

		private static ComboBox Lista(int top) { return new ComboBox { Left = 130, Top = top, Width = 180, DropDownStyle = ComboBoxStyle.DropDownList }; }

		public FrmXStruSymbCzlDM(Uprawnienia upr, CntrlXStruSymbCzl cntrl, string tablica, string kolumna, int nrCzl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.tablica = tablica;
			this.kolumna = kolumna;
			this.nrCzl = nrCzl;
			Text = "Człon " + nrCzl + " struktury symbolu " + tablica;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(340, 250);
			cmbFunkcja.Items.AddRange(CntrlXStruSymbCzl.FunkcjaNazwy);
			cmbTablica.Items.AddRange(cntrl.DajNazwyTabelDlaTabeliSymbolu(tablica));
			// The empty first item means no separator; Zapisz stores it as a space.
			cmbRozdzielnik.Items.Add("");
			cmbRozdzielnik.Items.AddRange(CntrlXStruSymbCzl.ZnakiRozdz);
			cmbObraz.Items.AddRange(CntrlXStruSymbCzl.TypCzlonuNazwy);
			// First entries are preselected, so each SelectedItem read in Zapisz starts from a
			// value.
			cmbFunkcja.SelectedIndex = 0;
			cmbTablica.SelectedIndex = 0;
			cmbRozdzielnik.SelectedIndex = 0;
			cmbObraz.SelectedIndex = 0;
			string[] etykiety = { "Długość", "Funkcja", "Słownik", "Od znaku", "Rozdzielnik", "Obraz" };
			for (int i = 0; i < etykiety.Length; i++)
				Controls.Add(new Label { Text = etykiety[i], Left = 8, Top = 13 + i * 28, Width = 110 });
			Button btnOk = new Button { Text = "OK", Left = 150, Top = 212, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 235, Top = 212, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { numDlugosc, cmbFunkcja, cmbTablica, numOdZnaku, cmbRozdzielnik, cmbObraz, chkKontrola, btnOk, btnAnuluj });
		}

		internal XStruSymbCzl Dodaj(int maxDlugoscCzlonu, int domyslnaDlugoscCzlonu, IWin32Window oknoRodzica)
		{
			numDlugosc.Maximum = Math.Max(1, maxDlugoscCzlonu);
			// The default is clamped into 1..max; for example, max 5 and default 8 give 5, and max
			// 0 gives a maximum and value of 1.
			numDlugosc.Value = Math.Max(1, Math.Min(domyslnaDlugoscCzlonu, maxDlugoscCzlonu));
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XStruSymbCzl Modyfikuj(XStruSymbCzl czlon, int maxDlugoscCzlonu, IWin32Window oknoRodzica)
		{
			numDlugosc.Maximum = Math.Max(1, maxDlugoscCzlonu);
			// A null stored length counts as 1, and a length above the current maximum is cut down
			// to it.
			numDlugosc.Value = Math.Max(1, Math.Min(czlon.dlCzl ?? 1, maxDlugoscCzlonu));
			cmbFunkcja.SelectedItem = cntrl.DajNazweFunkcji(czlon.funkcja);
			// The dictionary is selected only when the member has one; otherwise the first entry
			// stays.
			if (!string.IsNullOrEmpty(czlon.tablicaCzl)) cmbTablica.SelectedItem = cntrl.DajNazweTabeli(czlon.tablicaCzl);
			numOdZnaku.Value = Math.Max(1, czlon.odZnaku ?? 1);
			// The separator char is trimmed, so a stored space selects the empty item, matching
			// how Zapisz saves "no separator".
			cmbRozdzielnik.SelectedItem = czlon.znakRozdz.HasValue ? czlon.znakRozdz.Value.ToString().Trim() : "";
			if (czlon.obrazCzl.HasValue) cmbObraz.SelectedItem = cntrl.DajNazweTypu(czlon.obrazCzl.Value);
			chkKontrola.Checked = czlon.defKontr ?? false;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			// The function name is mapped back to its code; only the dictionary function keeps a
			// table, its member column and a start character. Any other function stores empty
			// strings and odZnaku 1.
			string funkcja = cntrl.DajKodFunkcji((string)cmbFunkcja.SelectedItem);
			bool slownik = funkcja == CntrlXStruSymbCzl.FunkcjaSlownik;
			string tablicaCzl = slownik ? cntrl.DajKodTabeli((string)cmbTablica.SelectedItem) : "";
			string rozdz = (string)cmbRozdzielnik.SelectedItem;
			wynik = new XStruSymbCzl
			{
				okresO = CntrlXOkresy.okresFirmy.okresO, tablica = tablica, kolumna = kolumna, nrCzl = nrCzl, dlCzl = (int)numDlugosc.Value, funkcja = funkcja,
				tablicaCzl = tablicaCzl, kolumnaCzl = slownik ? cntrl.DajKodKolumnyCzlonu(tablicaCzl) : "", odZnaku = slownik ? (int)numOdZnaku.Value : 1,
				znakRozdz = rozdz == "" ? ' ' : rozdz[0], obrazCzl = cntrl.DajKodTypu((string)cmbObraz.SelectedItem), defKontr = chkKontrola.Checked,
				oper = upr.Login, dataCzas = DateTime.Now
			};
			// Close is called without a DialogResult; the caller reads the result from wynik.
			Close();
		}
	}
}
