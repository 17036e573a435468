// FrmXNagObEwDM: the window that adds a register-object header or changes one (symbol, category,
// name, table, symbol type, length, picture, range, automatic numbering, description), opened by
// CntrlXNagObEw.Dodaj (UstawDodawanie) and CntrlXNagObEw.Modyfikuj (UstawModyfikacje).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany nagłówka obiektu ewidencyjnego.</summary>
	public class FrmXNagObEwDM : Form
	{
		private readonly CntrlXNagObEw cntrl;
		/// <summary>
		/// The dialog's result. It is set only after a successful save in btnOk_Click and stays
		/// null when the dialog is cancelled or saving fails.
		/// </summary>
		private XNagObEw naglowek = null;
		/// <summary>
		/// Null when adding. When set, btnOk_Click skips the duplicate check, overwrites this
		/// object and calls Update instead of Dodaj.
		/// </summary>
		private XNagObEw modyfikowany = null;
		/// <summary>
		/// Used only when a new header is constructed; a null module is stored as "".
		/// </summary>
		private string modul = "";
		/// <summary>
		/// Stamped as the header's operator on save, and also passed into the constructor of a new
		/// header.
		/// </summary>
		private string login = "";

		private readonly TextBox txtSySlow = new TextBox(), txtKategoria = new TextBox(), txtNzSlow = new TextBox(), txtTabela = new TextBox(),
			txtTypSymb = new TextBox(), txtDlSymb = new TextBox(), txtObraz = new TextBox(), txtZakresOd = new TextBox(), txtZakresDo = new TextBox(),
			txtOpis = new TextBox();
		private readonly CheckBox chkNrAuto = new CheckBox();

		internal FrmXNagObEwDM(CntrlXNagObEw cntrl)
		{
			this.cntrl = cntrl;
			this.Text = "Nagłówek obiektu ewidencyjnego - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			// Running y position of the next row. Each Pole call adds 27, so the height set at the
			// end grows with the number of fields.
			int top = 10;
			Pole("Symbol", txtSySlow, 20, ref top);
			// Single-letter fields get MaxLength 1; btnOk_Click reads them through Znak, which
			// keeps only the first character.
			Pole("Kategoria (K, O, S, R, I, X)", txtKategoria, 1, ref top);
			Pole("Nazwa", txtNzSlow, 100, ref top);
			Pole("Tabela", txtTabela, 60, ref top);
			Pole("Typ symbolu (A, N)", txtTypSymb, 1, ref top);
			Pole("Długość symbolu", txtDlSymb, 3, ref top);
			Pole("Format symbolu", txtObraz, 60, ref top);
			Pole("Zakres od", txtZakresOd, 60, ref top);
			Pole("Zakres do", txtZakresDo, 60, ref top);
			Pole("Opis", txtOpis, 255, ref top);
			chkNrAuto.Text = "numeracja automatyczna";
			chkNrAuto.SetBounds(175, top, 200, 20);
			this.Controls.Add(chkNrAuto);
			top += 30;
			Button ok = new Button(), anuluj = new Button();
			ok.Text = "&OK"; ok.SetBounds(290, top, 75, 23); ok.Click += new EventHandler(btnOk_Click);
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(375, top, 75, 23); anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(ok);
			this.Controls.Add(anuluj);
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
			// The height leaves 33 pixels from the top of the button row, enough for the 23-pixel
			// buttons plus a margin.
			this.ClientSize = new Size(460, top + 33);
		}

		private void Pole(string opis, TextBox pole, int dlugosc, ref int top)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 160, 20);
			pole.SetBounds(175, top, 275, 20);
			// Limits what can be typed; nothing else in the class checks these lengths.
			pole.MaxLength = dlugosc;
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		/// <summary>Dopisanie nagłówka (moduł, operator); zwraca dopisany albo null.</summary>
		internal XNagObEw UstawDodawanie(string modul, string login, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.modul = modul ?? "";
			this.login = login;
			// New headers default to symbol type A.
			txtTypSymb.Text = "A";
			this.ShowDialog(oknoRodzica);
			return naglowek;
		}

		/// <summary>Dopisanie nagłówka kategorii (kategoria bez zmiany); zwraca dopisany albo null.</summary>
		internal XNagObEw UstawDodawanie(string modul, string login, char kategoria, IWin32Window oknoRodzica)
		{
			txtKategoria.Text = kategoria.ToString();
			// The category is fixed by the caller, and btnOk_Click still reads it from this
			// disabled field through Znak.
			txtKategoria.Enabled = false;
			return UstawDodawanie(modul, login, oknoRodzica);
		}

		/// <summary>Zmiana nagłówka (symbol bez zmiany); zwraca zmieniony albo null.</summary>
		internal XNagObEw UstawModyfikacje(XNagObEw xNag, string login, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			this.login = login;
			modyfikowany = xNag;
			txtSySlow.Text = xNag.sySlow;
			// The symbol is the key. It is disabled when changing, and the duplicate check in
			// btnOk_Click is skipped in that mode.
			txtSySlow.Enabled = false;
			txtKategoria.Text = xNag.kategoria.ToString();
			txtNzSlow.Text = xNag.nzSlow;
			txtTabela.Text = xNag.tabela;
			txtTypSymb.Text = xNag.typSymb.ToString();
			txtDlSymb.Text = xNag.dlSymbUzyt.ToString();
			txtObraz.Text = xNag.obraz;
			txtZakresOd.Text = xNag.ZakresOd;
			txtZakresDo.Text = xNag.ZakresDo;
			txtOpis.Text = xNag.opis;
			chkNrAuto.Checked = xNag.nrAuto;
			this.ShowDialog(oknoRodzica);
			return naglowek;
		}

		/// <summary>
		/// Takes the first character of the trimmed, upper-cased text, or brak when that text is
		/// empty. Examples: " n " gives 'N', "" or null gives brak.
		/// </summary>
		private static char Znak(string s, char brak) { s = (s ?? "").Trim().ToUpper(); return s.Length == 0 ? brak : s[0]; }

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is stored in upper case, so "abc" is saved and checked for duplicates as
			// "ABC".
			string sy = txtSySlow.Text.Trim().ToUpper();
			int dl;
			// The length must parse as an integer: "12a" or an empty field fails here and shows
			// the message.
			if (sy == "" || txtNzSlow.Text.Trim() == "" || txtKategoria.Text.Trim() == "" || !int.TryParse(txtDlSymb.Text.Trim(), out dl))
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol, kategorię, nazwę i długość symbolu.", this.Text, this);
				return;
			}
			// Only when adding: DajXNagObEw returning a header means the symbol is taken.
			if (modyfikowany == null && XNagObEw.DajXNagObEw(sy) != null)
			{
				OknaDialogowe.AsteriskSzablon("Nagłówek o symbolu " + sy + " już istnieje.", this.Text, this);
				return;
			}
			// A new header starts from these defaults with the typed symbol, the module and the
			// login; the fields below then overwrite the ones the dialog edits.
			XNagObEw n = modyfikowany ?? new XNagObEw(sy, ' ', ' ', 0, "", "", "", 'A', 0, 0, false, "", "", "", false, false, "", modul, false, login, DateTime.Now, "", login, DateTime.Now, ' ', false);
			n.kategoria = Znak(txtKategoria.Text, ' ');
			n.nzSlow = txtNzSlow.Text.Trim();
			n.tabela = txtTabela.Text.Trim();
			n.typSymb = Znak(txtTypSymb.Text, 'A');
			n.dlSymbUzyt = dl;
			// dlSymbInst only grows. With dlSymbInst 10, entering 8 leaves it at 10, while
			// entering 12 raises it to 12. dlSymbUzyt takes the entered value either way.
			if (n.dlSymbInst < dl) n.dlSymbInst = dl;
			n.obraz = txtObraz.Text.Trim();
			n.ZakresOd = txtZakresOd.Text.Trim();
			n.ZakresDo = txtZakresDo.Text.Trim();
			n.opis = txtOpis.Text.Trim();
			n.nrAuto = chkNrAuto.Checked;
			n.oper = login;
			// String fields still null at this point are set to "" through reflection before
			// saving. Each name must be a public field of XNagObEw, or GetField returns null.
			foreach (string pole in new[] { "klasaDanych", "nzKlasyDanych", "symbolModulu", "operA", "obraz", "opis", "tabela" })
			{
				System.Reflection.FieldInfo f = typeof(XNagObEw).GetField(pole);
				if (f.GetValue(n) == null) f.SetValue(n, "");
			}
			try
			{
				// Update for a changed header, Dodaj for a new one; an exception shows the
				// matching message and keeps the dialog open.
				if (modyfikowany != null) n.Update(); else n.Dodaj();
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// Set only after a successful save; the dialog then closes without a DialogResult, and
			// callers test the returned header for null.
			naglowek = n;
			this.Close();
		}
	}
}
