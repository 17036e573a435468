// FrmXSDokDM: adds or changes a document type (CntrlXSDok.Dodaj / Modyfikuj): symbol, name, module, the
// operation of the period's document parameters (XParDok) and the actions it allows (CntrlXSDok.
// WypelnijDaneComboBox), numbering group, auto-generation (only for increasing actions of the transfer and
// use operations - CzyMozliwaAutoGeneracja, code from DajKodAutogenerowania), orders (CzyMozliwaObslugaZlecen),
// active flag and description; the action is stored as revenue / expense / special (UstalParametryDzialania).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana typu dokumentu.</summary>
	public class FrmXSDokDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSDok cntrl;
		private readonly DSXSDokKluczWartosc dsDzialania = new DSXSDokKluczWartosc();
		/// <summary>
		/// Untyped set filled with the period's XParDok table in the constructor; it feeds the
		/// operation list.
		/// </summary>
		private readonly DataSet dsOperacje = new DataSet();
		/// <summary>
		/// These controls are created by field initialisers before the constructor body runs. Row n
		/// sits at y 12 + n*28 beside its label at 15 + n*28, so rows 6 and 7 hold the check boxes
		/// and row 8 the description.
		/// </summary>
		private readonly TextBox txtSyDok = Pole(0, 10);
		private readonly TextBox txtNaDok = Pole(1, 100);
		private readonly TextBox txtModul = Pole(2, 20);
		private readonly ComboBox cmbOperacja = Lista(3);
		private readonly ComboBox cmbDzialanie = Lista(4);
		private readonly TextBox txtSyGrNr = Pole(5, 10);
		private readonly CheckBox chkAuto = new CheckBox { Text = "Autogenerowanie", Left = 150, Top = 12 + 6 * 28, Width = 130 };
		private readonly CheckBox chkZlecenia = new CheckBox { Text = "Obsługa zleceń", Left = 290, Top = 12 + 6 * 28, Width = 130 };
		private readonly CheckBox chkAktywny = new CheckBox { Text = "Aktywny", Left = 150, Top = 12 + 7 * 28, Width = 130, Checked = true };
		private readonly TextBox txtOpis = Pole(8, 255);
		private XSDok modyfikowany = null;
		private XSDok wynik = null;

		/// <summary>
		/// Static because field initialisers cannot call instance methods.
		/// </summary>
		private static TextBox Pole(int wiersz, int dlugosc) { return new TextBox { Left = 150, Top = 12 + wiersz * 28, Width = 270, MaxLength = dlugosc }; }
		private static ComboBox Lista(int wiersz) { return new ComboBox { Left = 150, Top = 12 + wiersz * 28, Width = 270, DropDownStyle = ComboBoxStyle.DropDownList }; }

		public FrmXSDokDM(Uprawnienia upr, CntrlXSDok cntrl, string symbolModulu)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(440, 320);
			// The module starts as the caller's one; Modyfikuj replaces it with the type's own.
			txtModul.Text = symbolModulu;
			string[] etykiety = { "Dokument", "Nazwa", "Moduł", "Operacja", "Działanie", "Grupa numeracji", "", "", "Opis" };
			for (int i = 0; i < etykiety.Length; i++)
				Controls.Add(new Label { Text = etykiety[i], Left = 8, Top = 15 + i * 28, Width = 140 });
			// Operations come from the company period, the same one that Operacja and Zapisz use.
			DocumentParameter.DajWszystkoOkresO(CntrlXOkresy.okresFirmy.okresO, dsOperacje);
			cmbOperacja.DataSource = dsOperacje.Tables["XParDok"];
			cmbOperacja.DisplayMember = "NaOperacji";
			cmbOperacja.ValueMember = "SyOperacji";
			// Action value and text are the same string, and that string is passed to
			// CzyMozliwaAutoGeneracja and UstalParametryDzialania.
			cmbDzialanie.DataSource = dsDzialania.Dzialanie;
			cmbDzialanie.DisplayMember = "Wartosc";
			cmbDzialanie.ValueMember = "Wartosc";
			// A new operation refills the actions and then recomputes the ticks; a new action only
			// recomputes the ticks.
			cmbOperacja.SelectedIndexChanged += delegate { UstawDzialania(); };
			cmbDzialanie.SelectedIndexChanged += delegate { UstawMozliwosci(); };
			Button btnOk = new Button { Text = "OK", Left = 260, Top = 282, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 345, Top = 282, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { txtSyDok, txtNaDok, txtModul, cmbOperacja, cmbDzialanie, txtSyGrNr, chkAuto, chkZlecenia, chkAktywny, txtOpis, btnOk, btnAnuluj });
		}

		private DocumentParameter Operacja()
		{
			// Looks up the parameters of the selected operation each time it is called; returns
			// null when nothing is selected.
			return cmbOperacja.SelectedValue == null ? null : DocumentParameter.GetByKey(CntrlXOkresy.okresFirmy.okresO, Convert.ToString(cmbOperacja.SelectedValue));
		}

		private void UstawDzialania()
		{
			cntrl.WypelnijDaneComboBox(dsDzialania, Operacja());
			UstawMozliwosci();
		}

		private void UstawMozliwosci()
		{
			DocumentParameter par = Operacja();
			string dzialanie = cmbDzialanie.SelectedValue == null ? "" : Convert.ToString(cmbDzialanie.SelectedValue);
			chkAuto.Enabled = par != null && cntrl.CzyMozliwaAutoGeneracja(dzialanie, par);
			chkZlecenia.Enabled = par != null && cntrl.CzyMozliwaObslugaZlecen(par);
			// A disabled tick is also cleared, so Zapisz never stores auto-generation or orders
			// that the current operation and action do not allow.
			if (!chkAuto.Enabled) chkAuto.Checked = false;
			if (!chkZlecenia.Enabled) chkZlecenia.Checked = false;
		}

		internal XSDok Dodaj(IWin32Window oknoRodzica)
		{
			Text = "Dopisanie typu dokumentu";
			// Fills the actions for the operation selected first, so the list and ticks match
			// before the window shows.
			UstawDzialania();
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XSDok Modyfikuj(XSDok ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana typu dokumentu " + ent.syDok;
			modyfikowany = ent;
			txtSyDok.Text = ent.syDok;
			// The symbol is the key: it is shown read-only, and Zapisz keeps the syDok of
			// modyfikowany.
			txtSyDok.ReadOnly = true;
			txtNaDok.Text = ent.naDok;
			txtModul.Text = ent.symbolModulu;
			cmbOperacja.SelectedValue = ent.syOperacji;
			UstawDzialania();
			// An ArgumentException from DajDzialanieOpis is ignored, and the action stays as
			// UstawDzialania left it.
			try { cmbDzialanie.SelectedValue = cntrl.DajDzialanieOpis(ent); } catch (ArgumentException) { }
			// Mono: the operation combo fills its list only when the window is shown (taking the first operation, which refills
			// the actions and ticks); pick the saved operation, action and ticks again.
			Shown += delegate
			{
				cmbOperacja.SelectedValue = ent.syOperacji;
				try { cmbDzialanie.SelectedValue = cntrl.DajDzialanieOpis(ent); } catch (ArgumentException) { }
				// Ticks are set after the action, whose change has just recomputed Enabled and
				// cleared disallowed ticks, so a saved tick that is no longer allowed stays off.
				chkAuto.Checked = chkAuto.Enabled && ent.auto != CntrlXSDok.AutoNieDotyczy;
				chkZlecenia.Checked = chkZlecenia.Enabled && (ent.zlecenia ?? false);
			};
			txtSyGrNr.Text = ent.syGrNr;
			// auto holds a code, not a flag: any value other than AutoNieDotyczy counts as ticked,
			// and a null zlecenia counts as unticked.
			chkAuto.Checked = chkAuto.Enabled && ent.auto != CntrlXSDok.AutoNieDotyczy;
			chkZlecenia.Checked = chkZlecenia.Enabled && (ent.zlecenia ?? false);
			chkAktywny.Checked = ent.aktywny ?? false;
			txtOpis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			// Without an operation and an action the parameters below cannot be derived, so saving
			// stops here and the window stays open.
			if (txtSyDok.Text.Trim() == "" || cmbOperacja.SelectedValue == null || cmbDzialanie.SelectedValue == null)
			{
				OknaDialogowe.ErrorSzablon("Podaj symbol dokumentu, operację i działanie.");
				return;
			}
			char przych, rozch;
			bool specj;
			// The chosen action text becomes the revenue and expense function characters and the
			// special flag stored on the type.
			cntrl.UstalParametryDzialania(Convert.ToString(cmbDzialanie.SelectedValue), out przych, out rozch, out specj);
			// When changing, the caller's object is updated in place, so it holds the new values
			// even if ModyfikujInt throws. A new type gets the company period and the trimmed
			// symbol.
			XSDok ent = modyfikowany ?? new XSDok { okresO = CntrlXOkresy.okresFirmy.okresO, syDok = txtSyDok.Text.Trim() };
			ent.naDok = txtNaDok.Text.Trim();
			ent.symbolModulu = txtModul.Text.Trim();
			ent.syOperacji = Convert.ToString(cmbOperacja.SelectedValue);
			ent.syGrNr = txtSyGrNr.Text.Trim();
			ent.przychFun = przych;
			ent.rozchFun = rozch;
			ent.specj = specj;
			// The auto-generation code depends only on the operation; an unticked box stores
			// AutoNieDotyczy.
			ent.auto = chkAuto.Checked ? cntrl.DajKodAutogenerowania(ent.syOperacji) : CntrlXSDok.AutoNieDotyczy;
			ent.zlecenia = chkZlecenia.Checked;
			ent.aktywny = chkAktywny.Checked;
			ent.opis = txtOpis.Text.Trim();
			ent.oper = upr.Login;
			try
			{
				// On failure the window stays open and wynik stays null, so cancelling afterwards
				// returns null.
				if (modyfikowany == null) cntrl.DodajInt(ent); else cntrl.ModyfikujInt(ent);
			}
			catch (Exception ex)
			{
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			wynik = ent;
			Close();
		}
	}
}
