// FrmXSlMediaDM: adds or changes a kind of media (CntrlXSlMedia.Dodaj / Modyfikuj): symbol (unique, fixed when
// changed) and description.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana medium.</summary>
	public class FrmXSlMediaDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlMedia cntrl;
		/// <summary>
		/// The symbol is limited to 60 characters and the description to 255.
		/// </summary>
		private readonly TextBox txtSymbol = new TextBox { Left = 100, Top = 12, Width = 200, MaxLength = 60 };
		private readonly TextBox txtOpis = new TextBox { Left = 100, Top = 40, Width = 300, MaxLength = 255 };
		private XSlMedia modyfikowany = null;
		private XSlMedia wynik = null;

		public FrmXSlMediaDM(Uprawnienia upr, CntrlXSlMedia cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(420, 110);
			Button btnOk = new Button { Text = "OK", Left = 240, Top = 74, Width = 75 };
			// Only the cancel button closes the form by itself; OK runs Zapisz, which closes the
			// form only after a successful save.
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 325, Top = 74, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { new Label { Text = "Medium", Left = 8, Top = 15, Width = 90 }, txtSymbol,
				new Label { Text = "Opis", Left = 8, Top = 43, Width = 90 }, txtOpis, btnOk, btnAnuluj });
		}

		/// <summary>
		/// Returns the added medium, or null when the window is cancelled.
		/// </summary>
		internal XSlMedia Dodaj(IWin32Window oknoRodzica)
		{
			Text = "Dopisanie medium";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XSlMedia Modyfikuj(XSlMedia ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana medium " + ent.syMedia;
			modyfikowany = ent;
			txtSymbol.Text = ent.syMedia;
			// The symbol is the key, so it is read-only during a change.
			txtSymbol.ReadOnly = true;
			txtOpis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			string symbol = txtSymbol.Text.Trim();
			// An empty symbol is refused in both modes; the duplicate check runs only when adding,
			// since a changed medium would always find itself.
			if (symbol == "" || (modyfikowany == null && XSlMedia.CzyIstnieje(symbol)))
			{
				OknaDialogowe.ErrorSzablon(symbol == "" ? "Podaj symbol medium." : "Medium " + symbol + " już jest w słowniku.");
				return;
			}
			// A new medium starts with an empty description, the operator's login and the current
			// time. A changed one is the same object that was passed to Modyfikuj, with only its
			// description rewritten.
			XSlMedia ent = modyfikowany ?? new XSlMedia(symbol, "", upr.Login, DateTime.Now);
			ent.opis = txtOpis.Text.Trim();
			try
			{
				if (modyfikowany == null) cntrl.DodajInt(ent); else cntrl.ModyfikujInt(ent);
			}
			catch (Exception ex)
			{
				// On failure the window stays open with wynik null, so the caller gets null if the
				// window is then cancelled.
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			wynik = ent;
			Close();
		}
	}
}
