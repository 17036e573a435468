// FrmXNotatnikDM: adds or changes a note of one subject (CntrlXNotatnik.Dopisz / Edit): group (from the
// note groups XGrNotatek), three lines of text, active and confidential flags (a confidential note is seen
// only by the operator who marked it). A new note takes the subject's next number and today's date.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana notatki.</summary>
	public class FrmXNotatnikDM : FrmXPolaEdycji
	{
		/// <summary>
		/// Together with syKlucz, identifies the subject the note belongs to. Both are copied into
		/// every new note, and an empty syKlucz makes Dopisz return null without showing the
		/// window.
		/// </summary>
		private readonly string sySlow;
		private readonly string syKlucz;
		private readonly CntrlXNotatnik cntrl;
		/// <summary>
		/// Only KthDict changes anything here: a new note then also gets syKlucz as its syKth.
		/// </summary>
		private readonly CntrlXNotatnik.Slownik tryb;
		private readonly Uprawnienia upr;
		private readonly DSXNotatnikDM dsGrupy = new DSXNotatnikDM();
		private readonly ComboBox grNotatek;
		private readonly TextBox notatka1, notatka2, notatka3;
		private readonly CheckBox aktywna, poufna;
		/// <summary>
		/// Null when adding. Modyfikuj sets it, and Zatwierdz then writes into this same object and
		/// calls EditItem instead of DopiszInt.
		/// </summary>
		private XNotatnik modyfikowany = null;
		/// <summary>
		/// Set only by a successful Zatwierdz, so a cancelled or closed window makes Dopisz and
		/// Modyfikuj return null.
		/// </summary>
		private XNotatnik wynik = null;

		public FrmXNotatnikDM(string sySlow, string syKlucz, CntrlXNotatnik cntrl, CntrlXNotatnik.Slownik tryb, Uprawnienia upr) : base("Notatka - ")
		{
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
			this.cntrl = cntrl;
			this.tryb = tryb;
			this.upr = upr;
			// The groups are loaded before Lista binds the combo box to them, so the list already
			// has its items when Modyfikuj selects the note's group.
			cntrl.GetDataDM(dsGrupy);
			grNotatek = Lista("Grupa", dsGrupy.XGrNotatek, "GrNotatek", "NaGrNotatek");
			notatka1 = Pole("Notatka", 4000);
			// The two unlabelled fields continue the text; each is trimmed and stored in its own
			// column.
			notatka2 = Pole("", 4000);
			notatka3 = Pole("", 4000);
			aktywna = Znacznik("Aktywna");
			aktywna.Checked = true;
			poufna = Znacznik("Poufna");
		}

		internal XNotatnik Dopisz(IWin32Window oknoRodzica)
		{
			if (string.IsNullOrEmpty(syKlucz)) return null;
			this.Text += "dopisanie";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XNotatnik Modyfikuj(XNotatnik ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			// An empty group is skipped, leaving the combo box on the item it held after binding.
			if (!string.IsNullOrEmpty(ent.grNotatek)) grNotatek.SelectedValue = ent.grNotatek;
			notatka1.Text = ent.notatka1; notatka2.Text = ent.notatka2; notatka3.Text = ent.notatka3;
			aktywna.Checked = ent.aktywna; poufna.Checked = ent.poufna;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			if (notatka1.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać treść notatki.", this.Text, this);
				return false;
			}
			// When changing, n is the very object passed to Modyfikuj, so the assignments below
			// alter the caller's object in place, even if the save then fails.
			XNotatnik n = modyfikowany;
			if (n == null)
			{
				n = new XNotatnik();
				n.sySlow = sySlow; n.syKlucz = syKlucz;
				n.syNotatki = XNotatnik.DajNumer(sySlow, syKlucz);
				n.dataOtw = DateTime.Now;
				if (tryb == CntrlXNotatnik.Slownik.KthDict) n.syKth = syKlucz;
			}
			// No selection is saved as an empty group, not as null.
			n.grNotatek = grNotatek.SelectedValue == null ? "" : grNotatek.SelectedValue.ToString();
			n.notatka1 = notatka1.Text.Trim(); n.notatka2 = notatka2.Text.Trim(); n.notatka3 = notatka3.Text.Trim();
			n.aktywna = aktywna.Checked;
			n.poufna = poufna.Checked;
			// The confidential owner is the current login only while the flag is ticked. Unticking
			// clears it, and saving a changed confidential note moves it to whoever saves.
			n.operPoufny = poufna.Checked ? upr.Login : "";
			n.oper = upr.Login;
			try
			{
				// If saving throws, the message is shown, wynik stays unset and the window stays
				// open with the entered data.
				if (modyfikowany != null) cntrl.EditItem(n); else cntrl.DopiszInt(n);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			wynik = n;
			return true;
		}
	}
}
