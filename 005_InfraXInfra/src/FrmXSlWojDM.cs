// FrmXSlWojDM: adds or changes a province (CntrlXSlWoj.Dodaj / Modyfikuj): symbol (unique, fixed when
// changed), GUS code and name; a change passes the former GUS code so that the districts and municipalities
// follow it (CntrlXSlWoj.IntModyfikuj).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana województwa.</summary>
	public class FrmXSlWojDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlWoj cntrl;
		/// <summary>
		/// The symbol is at most 2 characters and the GUS code at most 7.
		/// </summary>
		private readonly TextBox txtSymbol = new TextBox { Left = 110, Top = 12, Width = 80, MaxLength = 2 };
		private readonly TextBox txtKodGus = new TextBox { Left = 110, Top = 40, Width = 80, MaxLength = 7 };
		private readonly TextBox txtNazwa = new TextBox { Left = 110, Top = 68, Width = 260, MaxLength = 60 };
		private XSlWoj modyfikowany = null;
		private XSlWoj wynik = null;

		public FrmXSlWojDM(Uprawnienia upr, CntrlXSlWoj cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(390, 140);
			Button btnOk = new Button { Text = "OK", Left = 210, Top = 104, Width = 75 };
			// Cancel closes the window by itself and leaves wynik null; OK closes the window only
			// from a successful Zapisz.
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 295, Top = 104, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { new Label { Text = "Symbol", Left = 8, Top = 15, Width = 100 }, txtSymbol,
				new Label { Text = "Kod GUS", Left = 8, Top = 43, Width = 100 }, txtKodGus,
				new Label { Text = "Województwo", Left = 8, Top = 71, Width = 100 }, txtNazwa, btnOk, btnAnuluj });
		}

		internal XSlWoj Dodaj(IWin32Window oknoRodzica)
		{
			Text = "Dopisanie województwa";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// Returns the changed province, or null when the window is cancelled.
		/// </summary>
		internal XSlWoj Modyfikuj(XSlWoj ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana województwa " + ent.syWoj;
			modyfikowany = ent;
			txtSymbol.Text = ent.syWoj;
			// The symbol is the key, so it cannot be edited during a change.
			txtSymbol.ReadOnly = true;
			txtKodGus.Text = ent.kodGus;
			txtNazwa.Text = ent.nWojew;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			string symbol = txtSymbol.Text.Trim();
			// An empty symbol is always refused; the duplicate check applies only when adding,
			// since a changed province would find itself.
			if (symbol == "" || (modyfikowany == null && cntrl.CzyIstnieje(symbol)))
			{
				OknaDialogowe.ErrorSzablon(symbol == "" ? "Podaj symbol województwa." : "Województwo " + symbol + " już jest w słowniku.");
				return;
			}
			// The old GUS code must be read before the next lines overwrite kodGus, because ent is
			// the same object as modyfikowany. For example, changing 02 to 04 calls IntModyfikuj
			// with ent.kodGus set to 04 and staryGus set to 02.
			string staryGus = modyfikowany == null ? null : modyfikowany.kodGus;
			// A new province gets its symbol, login and time here; the GUS code and name are
			// filled just below in both modes.
			XSlWoj ent = modyfikowany ?? new XSlWoj("", "", symbol, "", upr.Login, DateTime.Now);
			ent.kodGus = txtKodGus.Text.Trim();
			ent.nWojew = txtNazwa.Text.Trim();
			// The operator and time are refreshed on every save, not only when adding.
			ent.oper = upr.Login;
			ent.dataCzas = DateTime.Now;
			try
			{
				// A failure shows the matching message and keeps the window open with wynik null.
				if (modyfikowany == null) cntrl.IntDodaj(ent); else cntrl.IntModyfikuj(ent, staryGus);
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
