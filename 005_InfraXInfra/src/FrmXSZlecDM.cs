// FrmXSZlecDM: adds or changes an order (CntrlXSZlec.Dodaj / Modyfikuj): symbol (built by the symbol
// structure of XSZlec when one is defined - CntrlXSZlec.PobierzSymbol), name, group, cost station or
// contractor as the principal, planned and closing days, description; a new order is written with its
// opening day (DodajInt), a change by ModyfikujInt. A closing day is allowed only when the order can be
// closed (all its executors closed, CzyMoznaZamknacZlecenie), and CntrlXSZlec proposes it.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana zlecenia.</summary>
	public class FrmXSZlecDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSZlec cntrl;
		private readonly XOkresy okres;
		private readonly TextBox txtSyZlec = Pole(0, 20);
		private readonly TextBox txtNaZlec = Pole(1, 100);
		private readonly TextBox txtSyGrZlec = Pole(2, 20);
		private readonly TextBox txtSyStan = Pole(3, 20);
		private readonly TextBox txtSyKth = Pole(4, 20);
		/// <summary>
		/// Both pickers start unchecked, and Zapisz stores a date only when the box is ticked, so
		/// unticked means null.
		/// </summary>
		private readonly DateTimePicker dtpTermin = new DateTimePicker { Left = 150, Top = 12 + 5 * 28, Width = 140, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
		private readonly DateTimePicker dtpZamkniecie = new DateTimePicker { Left = 150, Top = 12 + 6 * 28, Width = 140, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
		private readonly TextBox txtOpis = Pole(7, 500);
		/// <summary>
		/// A null modyfikowany means add mode; Modyfikuj sets it. wynik stays null unless Zapisz
		/// succeeds, and Dodaj and Modyfikuj return it.
		/// </summary>
		private XSZlec modyfikowany = null;
		private XSZlec wynik = null;

		/// <summary>
		/// Rows are 28 pixels apart from Top 12. Pole(7, 500) lands at Top 208 with MaxLength 500,
		/// and its label sits 3 pixels lower at 211.
		/// </summary>
		private static TextBox Pole(int wiersz, int dlugosc) { return new TextBox { Left = 150, Top = 12 + wiersz * 28, Width = 260, MaxLength = dlugosc }; }

		public FrmXSZlecDM(Uprawnienia upr, CntrlXSZlec cntrl, XOkresy okres, XNagObEw nagObEw)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(460, 290);
			string[] etykiety = { "Zlecenie", "Nazwa", "Grupa zleceń", "Stanowisko kosztów", "Kontrahent (zleceniodawca)", "Termin wykonania", "Data zamknięcia", "Opis" };
			for (int i = 0; i < etykiety.Length; i++)
				Controls.Add(new Label { Text = etykiety[i], Left = 8, Top = 15 + i * 28, Width = 140 });
			Button btnSymbol = new Button { Text = "...", Left = 415, Top = 10, Width = 30 };
			btnSymbol.Click += delegate
			{
				if (!cntrl.CzyIstniejeStrukturaSymbolu()) { OknaDialogowe.AsteriskSzablon("Nie zdefiniowano struktury symbolu zlecenia."); return; }
				string s = cntrl.PobierzSymbol(txtSyZlec.Text, this);
				if (s != null) txtSyZlec.Text = s;
			};
			Button btnOk = new Button { Text = "OK", Left = 280, Top = 252, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 365, Top = 252, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { txtSyZlec, btnSymbol, txtNaZlec, txtSyGrZlec, txtSyStan, txtSyKth, dtpTermin, dtpZamkniecie, txtOpis, btnOk, btnAnuluj });
			// Disabled by default, so an order saved in add mode never gets a closing day, because
			// Zapisz ignores a disabled picker.
			dtpZamkniecie.Enabled = false;
			Text = nagObEw != null ? nagObEw.nzSlow : "Zlecenie";
		}

		internal XSZlec Dodaj(IWin32Window oknoRodzica)
		{
			// ShowDialog blocks until the form closes. Cancel leaves wynik null.
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XSZlec Modyfikuj(XSZlec ent, IWin32Window oknoRodzica)
		{
			modyfikowany = ent;
			txtSyZlec.Text = ent.syZlec;
			// In change mode the symbol cannot be edited. Zapisz changes the passed object itself,
			// whose syZlec stays as it was.
			txtSyZlec.ReadOnly = true;
			txtNaZlec.Text = ent.naZlec;
			txtSyGrZlec.Text = ent.syGrZlec;
			txtSyStan.Text = ent.syStan;
			txtSyKth.Text = ent.CounterpartySymbol;
			if (ent.dzTerminWyk.HasValue) { dtpTermin.Value = ent.dzTerminWyk.Value; dtpTermin.Checked = true; }
			// The closing picker is enabled when the order already has a closing day or the
			// controller says it may be closed.
			dtpZamkniecie.Enabled = ent.ClosedDay.HasValue || cntrl.CzyMoznaZamknacZlecenie(ent);
			// An existing day is shown ticked. A proposed day from DajDateZamkniecia is shown
			// unticked, so it is saved only if the user ticks it.
			if (ent.ClosedDay.HasValue) { dtpZamkniecie.Value = ent.ClosedDay.Value; dtpZamkniecie.Checked = true; }
			else if (dtpZamkniecie.Enabled) dtpZamkniecie.Value = cntrl.DajDateZamkniecia(ent);
			txtOpis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// "  " becomes null and " G1 " becomes "G1", so blank fields are stored as null rather
		/// than "".
		/// </summary>
		private static string Pusty(string s) { s = s.Trim(); return s == "" ? null : s; }

		/// <summary>Słownik kontrahentów (kategorii K), w którym jest kontrahent o symbolu; brak - null.</summary>
		private static string SlownikKontrahenta(string syKth)
		{
			// Dictionaries are checked in the returned order, and the first that holds the symbol
			// wins.
			foreach (System.Data.DataRow r in XNagObEw.DajWszystkoSingleTableKategoria(new System.Data.DataSet(), CntrlXSZlec.KategoriaKontrahentow).Tables["XNagObEw"].Rows)
				if (XSlKth.CzyIstnieje(r["SySlow"].ToString().Trim(), syKth)) return r["SySlow"].ToString().Trim();
			return null;
		}

		private void Zapisz()
		{
			if (txtSyZlec.Text.Trim() == "")
			{
				OknaDialogowe.ErrorSzablon("Podaj symbol zlecenia.");
				return;
			}
			// In add mode a new order gets the period, the trimmed symbol, the controller's
			// SySlow, today as opening day and an empty status. In change mode the passed object
			// is edited directly, so after a failure it holds the typed values.
			XSZlec ent = modyfikowany ?? new XSZlec { okresO = okres.okresO, syZlec = txtSyZlec.Text.Trim(), sySlow = CntrlXSZlec.SySlow, OpenedDay = DateTime.Today, status = "" };
			ent.naZlec = txtNaZlec.Text.Trim();
			ent.syGrZlec = Pusty(txtSyGrZlec.Text);
			ent.syStan = Pusty(txtSyStan.Text);
			ent.CounterpartySymbol = Pusty(txtSyKth.Text);
			ent.sySlowKth = ent.CounterpartySymbol == null ? null : SlownikKontrahenta(ent.CounterpartySymbol);
			// IsDonor is true whenever a contractor symbol is typed, even when no dictionary was
			// found and sySlowKth is null.
			ent.IsDonor = ent.CounterpartySymbol != null;
			// .Date drops the time part that the picker carries.
			ent.dzTerminWyk = dtpTermin.Checked ? dtpTermin.Value.Date : (DateTime?)null;
			ent.ClosedDay = dtpZamkniecie.Enabled && dtpZamkniecie.Checked ? dtpZamkniecie.Value.Date : (DateTime?)null;
			ent.opis = txtOpis.Text.Trim();
			try
			{
				if (modyfikowany == null) cntrl.DodajInt(ent); else cntrl.ModyfikujInt(ent);
			}
			catch (Exception ex)
			{
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			// wynik is set only after the write succeeds, so callers get null on failure or
			// cancel.
			wynik = ent;
			Close();
		}
	}
}
