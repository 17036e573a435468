// FrmXMediaKategorieDM: adds or changes a media category (CntrlXMediaKategorie.Dopisz / Modyfikuj):
// category (unique, fixed when changed) and description.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana kategorii mediów.</summary>
	public class FrmXMediaKategorieDM : FrmXPolaEdycji
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXMediaKategorie cntrl;
		private readonly TextBox kategoria, opis;
		/// <summary>
		/// Null when adding. When it is set, Zatwierdz skips the duplicate-key check and calls
		/// ModyfikujInt.
		/// </summary>
		private XMediaKategorie modyfikowany = null;
		private XMediaKategorie wynik = null;

		internal FrmXMediaKategorieDM(Uprawnienia upr, CntrlXMediaKategorie cntrl) : base("Kategoria mediów - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			kategoria = Pole("Kategoria", 60);
			opis = Pole("Opis", 255);
		}

		internal XMediaKategorie Dopisz(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XMediaKategorie Modyfikuj(XMediaKategorie ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			// The category is the key and is locked when changing, because Zatwierdz checks
			// duplicates only when adding.
			kategoria.Text = ent.kategoria; kategoria.ReadOnly = true;
			opis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			string k = kategoria.Text.Trim();
			// Example: adding " ab " trims to "ab". If CzyIstnieje("ab") is true, the "already in
			// the dictionary" message is shown and nothing is saved. An empty key gets its own
			// message.
			if (k == "" || (modyfikowany == null && XMediaKategorie.CzyIstnieje(k)))
			{
				OknaDialogowe.AsteriskSzablon(k == "" ? "Należy podać kategorię." : "Kategoria " + k + " już jest w słowniku.", this.Text, this);
				return false;
			}
			// A new entry is built from the trimmed key. Description, operator and time are set on
			// the next line in both modes.
			XMediaKategorie m = modyfikowany ?? new XMediaKategorie(k, "", "", DateTime.Now);
			// Every save, add or change, stamps the current login and the current time.
			m.opis = opis.Text.Trim(); m.oper = upr.Login; m.dataCzas = DateTime.Now;
			try
			{
				if (modyfikowany != null) cntrl.ModyfikujInt(m); else cntrl.DopiszInt(m);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			wynik = m;
			return true;
		}
	}
}
