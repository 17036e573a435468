// FrmXTabKursowBankiDM: the window that adds a bank's rate table to the company period or changes
// one (table symbol, bank, kind of table: 1 buy/sell, 2 NBP average, 3 customs; address), opened by
// CntrlXTabKursowBanki.Dodaj / Modyfikuj; saves through the controller. FrmXTabKursowBankiKodDostepu:
// the window that sets the access code of a table (CntrlXTabKursowBanki.ModyfikujKod).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.GarmeTor
{
	/// <summary>Okno dopisania / zmiany tabeli kursów banku.</summary>
	public class FrmXTabKursowBankiDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXTabKursowBanki cntrl;
		/// <summary>
		/// Set only after a successful save; Dodaj and Modyfikuj return it, so Cancel gives null.
		/// </summary>
		private XTabKursowBanki tabela = null;
		/// <summary>
		/// A non-null value puts btnOk_Click in edit mode: no duplicate check, and ModyfikujInt
		/// instead of DodajInt.
		/// </summary>
		private XTabKursowBanki modyfikowana = null;
		private readonly TextBox txtTKursuBank = new TextBox(), txtBankNazwa = new TextBox(), txtHttp = new TextBox();
		private readonly ComboBox cmbRodzTab = new ComboBox();

		internal FrmXTabKursowBankiDM(Uprawnienia upr, CntrlXTabKursowBanki cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			// Dodaj or Modyfikuj appends "dopisanie" or "modyfikacja" to this title.
			this.Text = "Tabela kursów banku - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			cmbRodzTab.DropDownStyle = ComboBoxStyle.DropDownList;
			// The item at index i stands for kind character '1'+i; Modyfikuj and btnOk_Click
			// convert between the two with this rule.
			cmbRodzTab.Items.AddRange(new object[] { "1 - Tabela kursów kupna, sprzedaży", "2 - Tabela kursów średnich NBP", "3 - Tabela kursów celnych" });
			cmbRodzTab.SelectedIndex = 0;
			// Each Pole call moves top down by 27, so four rows starting at 10 end at 118, which
			// puts the buttons at 123 and makes the window 156 high.
			int top = 10;
			Pole("Tabela", txtTKursuBank, ref top);
			Pole("Bank", txtBankNazwa, ref top);
			Pole("Rodzaj tabeli", cmbRodzTab, ref top);
			Pole("Adres", txtHttp, ref top);
			txtTKursuBank.MaxLength = 20;
			txtBankNazwa.MaxLength = 100;
			txtHttp.MaxLength = 255;
			Button ok = new Button(), anuluj = new Button();
			ok.Text = "&OK"; ok.SetBounds(250, top + 5, 75, 23); ok.Click += new EventHandler(btnOk_Click);
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(335, top + 5, 75, 23); anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(ok);
			this.Controls.Add(anuluj);
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
			this.ClientSize = new Size(420, top + 38);
		}

		private void Pole(string opis, Control pole, ref int top)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 110, 20);
			pole.SetBounds(125, top, 285, 20);
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		internal XTabKursowBanki Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return tabela;
		}

		internal XTabKursowBanki Modyfikuj(XTabKursowBanki ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			txtTKursuBank.Text = ent.tKursuBank;
			// The symbol is part of the table's key, so it cannot be changed when editing.
			txtTKursuBank.Enabled = false;
			txtBankNazwa.Text = ent.bankNazwa;
			txtHttp.Text = ent.http;
			// A null kind, or one outside '1'..'3', leaves the first item selected, so saving then
			// writes '1'.
			if (ent.rodzTab.HasValue && ent.rodzTab.Value >= '1' && ent.rodzTab.Value <= '3') cmbRodzTab.SelectedIndex = ent.rodzTab.Value - '1';
			this.ShowDialog(oknoRodzica);
			return tabela;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is trimmed and upper-cased, e.g. " nbp " becomes "NBP", before the empty
			// check and the duplicate check.
			string sy = txtTKursuBank.Text.Trim().ToUpper();
			if (sy == "" || txtBankNazwa.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol tabeli i bank.", this.Text, this);
				return;
			}
			// An edited table keeps its own period, and a new one goes into the current company
			// period.
			int okresO = modyfikowana != null ? modyfikowana.okresO.Value : CntrlXOkresy.okresFirmy.okresO;
			// Only new tables are checked for an existing symbol in the period, because an edited
			// table's symbol is locked.
			if (modyfikowana == null && XTabKursowBanki.CzyIstnieje(okresO, sy))
			{
				OknaDialogowe.AsteriskSzablon("Tabela kursów " + sy + " już istnieje.", this.Text, this);
				return;
			}
			// In edit mode the fields are written onto the object that was passed in; a new table
			// starts with empty texts and null values.
			XTabKursowBanki t = modyfikowana ?? new XTabKursowBanki(okresO, sy, null, "", "", null, "", null, "", upr.Login, DateTime.Now, upr.Login, DateTime.Now);
			t.bankNazwa = txtBankNazwa.Text.Trim();
			// Turns the selected index back into the kind character, e.g. index 2 gives '3'.
			t.rodzTab = (char)('1' + cmbRodzTab.SelectedIndex);
			t.http = txtHttp.Text.Trim();
			t.oper = upr.Login;
			try
			{
				// If saving fails, the fitting message is shown and the window stays open with the
				// entered values.
				if (modyfikowana != null) cntrl.ModyfikujInt(t); else cntrl.DodajInt(t);
			}
			catch (Exception exc)
			{
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			tabela = t;
			this.Close();
		}
	}

	/// <summary>Okno ustawienia kodu dostępu tabeli kursów banku.</summary>
	public class FrmXTabKursowBankiKodDostepu : Form
	{
		private readonly XTabKursowBanki ent;
		private readonly CntrlXTabKursowBanki cntrl;
		private readonly Uprawnienia upr;
		private readonly TextBox txtKod = new TextBox();
		/// <summary>
		/// Stays null unless OK saves the code, so UstawKodDostepu returns null on Cancel.
		/// </summary>
		private XTabKursowBanki wynik = null;

		internal FrmXTabKursowBankiKodDostepu(XTabKursowBanki ent, CntrlXTabKursowBanki cntrl, Uprawnienia upr)
		{
			this.ent = ent;
			this.cntrl = cntrl;
			this.upr = upr;
			this.Text = "Kod dostępu tabeli kursów " + ent.tKursuBank;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			Label l = new Label(); l.Text = "Kod dostępu"; l.SetBounds(10, 13, 110, 20);
			txtKod.SetBounds(125, 10, 285, 20);
			txtKod.MaxLength = 60;
			// The code is masked while it is typed.
			txtKod.UseSystemPasswordChar = true;
			Button ok = new Button(), anuluj = new Button();
			ok.Text = "&OK"; ok.SetBounds(250, 40, 75, 23);
			ok.Click += delegate
			{
				// The new code is written onto the passed table before saving.
				ent.kodDostepu = txtKod.Text;
				ent.oper = upr.Login;
				try { cntrl.ModyfikujInt(ent); }
				catch (Exception exc) { OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc); return; }
				wynik = ent;
				Close();
			};
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(335, 40, 75, 23); anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { l, txtKod, ok, anuluj });
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
			this.ClientSize = new Size(420, 73);
		}

		/// <summary>Ustawia kod dostępu tabeli; zwraca tabelę z nowym kodem albo null.</summary>
		internal XTabKursowBanki UstawKodDostepu(IWin32Window oknoRodzica)
		{
			// Starts with the table's current code, or an empty box when it has none.
			txtKod.Text = ent.kodDostepu ?? "";
			this.ShowDialog(oknoRodzica);
			return wynik;
		}
	}
}
