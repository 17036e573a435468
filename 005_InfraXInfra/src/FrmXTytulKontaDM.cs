// FrmXTytulKontaDM: adds or changes a bank-account title (CntrlXTytulKonta.Dodaj / Update): symbol (unique,
// fixed when changed) and description.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana tytułu konta.</summary>
	public class FrmXTytulKontaDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXTytulKonta cntrl;
		/// <summary>
		/// The symbol is limited to 60 characters and becomes read-only in change mode.
		/// </summary>
		private readonly TextBox txtSymbol = new TextBox { Left = 100, Top = 12, Width = 200, MaxLength = 60 };
		private readonly TextBox txtOpis = new TextBox { Left = 100, Top = 40, Width = 300, MaxLength = 255 };
		/// <summary>
		/// Non-null means change mode: no duplicate check, and the object is updated rather than
		/// inserted.
		/// </summary>
		private XTytulKonta modyfikowany = null;
		/// <summary>
		/// Returned by Dodaj and Modyfikuj; it stays null unless the save succeeded.
		/// </summary>
		private XTytulKonta wynik = null;

		public FrmXTytulKontaDM(Uprawnienia upr, CntrlXTytulKonta cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(420, 110);
			Button btnOk = new Button { Text = "OK", Left = 240, Top = 74, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 325, Top = 74, Width = 75, DialogResult = DialogResult.Cancel };
			// OK has no DialogResult, so the window closes only when Zapisz succeeds; Anuluj
			// closes it through DialogResult.Cancel.
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { new Label { Text = "Tytuł", Left = 8, Top = 15, Width = 90 }, txtSymbol,
				new Label { Text = "Opis", Left = 8, Top = 43, Width = 90 }, txtOpis, btnOk, btnAnuluj });
		}

		internal XTytulKonta Dodaj(IWin32Window oknoRodzica)
		{
			Text = "Dopisanie tytułu konta";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XTytulKonta Modyfikuj(XTytulKonta ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana tytułu konta " + ent.syTytulu;
			modyfikowany = ent;
			txtSymbol.Text = ent.syTytulu;
			// The symbol is the title's key, so it stays as loaded.
			txtSymbol.ReadOnly = true;
			txtOpis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			string symbol = txtSymbol.Text.Trim();
			// An empty symbol is rejected in both modes. The controller's duplicate check runs
			// only when adding; adding "A1" when "A1" exists shows a message and keeps the dialog
			// open.
			if (symbol == "" || (modyfikowany == null && cntrl.CzyIstnieje(symbol)))
			{
				OknaDialogowe.ErrorSzablon(symbol == "" ? "Podaj tytuł." : "Tytuł " + symbol + " już jest w słowniku.");
				return;
			}
			// A new title starts with an empty description, which the next line fills. A changed
			// title reuses the loaded object with its oper and date.
			XTytulKonta ent = modyfikowany ?? new XTytulKonta(symbol, "", upr.Login, DateTime.Now);
			ent.opis = txtOpis.Text.Trim();
			try
			{
				if (modyfikowany == null) cntrl.IntDodaj(ent); else cntrl.InternalUpdate(ent);
			}
			catch (Exception ex)
			{
				// On failure the dialog stays open and wynik stays null.
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			wynik = ent;
			Close();
		}
	}
}
