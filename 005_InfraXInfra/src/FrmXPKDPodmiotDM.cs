// FrmXPKDPodmiotDM: adds a PKD activity to one subject or changes whether it is the main one
// (CntrlXPKDPodmiot.Dopisz / Modyfikuj): the code is chosen from the PKD codes of the year of the module's
// period (GetDataDM); the code is fixed when an activity is changed.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana działalności PKD podmiotu.</summary>
	public class FrmXPKDPodmiotDM : FrmXPolaEdycji
	{
		private readonly string sySlow;
		private readonly string syKlucz;
		private readonly CntrlXPKDPodmiot cntrl;
		/// <summary>
		/// XFirmaCechy puts syKlucz into syPodm of a new activity; any other mode puts it into
		/// syKth.
		/// </summary>
		private readonly CntrlXPKDPodmiot.Slownik tryb;
		private readonly DSXPKDPodmiotDM dsPKD = new DSXPKDPodmiotDM();
		private readonly ComboBox pkd;
		private readonly CheckBox glowna;
		private XPKDPodmiot modyfikowany = null;
		private XPKDPodmiot wynik = null;

		public FrmXPKDPodmiotDM(string sySlow, string syKlucz, CntrlXPKDPodmiot cntrl, CntrlXPKDPodmiot.Slownik tryb, Uprawnienia upr) : base("Działalność PKD - ")
		{
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
			this.cntrl = cntrl;
			this.tryb = tryb;
			// A load failure is shown and swallowed. The window still opens with an empty code
			// list, and Zatwierdz then refuses to add.
			try { cntrl.GetDataDM(dsPKD); }
			catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
			pkd = Lista("PKD", dsPKD.XPKD, "SyPKD", "NaPKD");
			glowna = Znacznik("Działalność główna");
		}

		internal XPKDPodmiot Dopisz(IWin32Window oknoRodzica)
		{
			if (string.IsNullOrEmpty(syKlucz)) return null;
			this.Text += "dopisanie";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XPKDPodmiot Modyfikuj(XPKDPodmiot ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			// The code is locked on the saved one, and Zatwierdz does not read it when changing,
			// so only the main flag is saved.
			pkd.SelectedValue = ent.syPKD;
			pkd.Enabled = false;
			glowna.Checked = ent.glowna;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			XPKDPodmiot p = modyfikowany;
			if (p == null)
			{
				// The selected row of the PKD table is read rather than SelectedValue, so the year
				// comes along with the code.
				DataRowView r = pkd.SelectedItem as DataRowView;
				if (r == null)
				{
					OknaDialogowe.AsteriskSzablon("Należy wybrać działalność.", this.Text, this);
					return false;
				}
				p = new XPKDPodmiot();
				p.sySlow = sySlow; p.syKlucz = syKlucz;
				p.rok = Convert.ToInt32(r["Rok"]); p.syPKD = r["SyPKD"].ToString();
				if (tryb == CntrlXPKDPodmiot.Slownik.XFirmaCechy) p.syPodm = syKlucz; else p.syKth = syKlucz;
				// A subject may not get the same code for the same year twice; the window stays
				// open on a duplicate.
				if (XPKDPodmiot.CzyIstnieje(p.sySlow, p.syKlucz, p.rok, p.syPKD))
				{
					OknaDialogowe.AsteriskSzablon("Działalność " + p.syPKD + " już jest przypisana.", this.Text, this);
					return false;
				}
			}
			// In change mode p is the caller's object, so glowna is already changed there even if
			// ModyfikujInt then throws.
			p.glowna = glowna.Checked;
			try
			{
				// On failure the window stays open and wynik stays null.
				if (modyfikowany != null) cntrl.ModyfikujInt(p); else cntrl.DopiszInt(p);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			wynik = p;
			return true;
		}
	}
}
