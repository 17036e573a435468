// FrmDaneFirmyAdresyKorespDM: adds a correspondence address of a company or changes one (CntrlDaneFirmy.
// DopiszAdres / ModyfikujAdres): addressee, country, town (from the towns dictionary), postal code, street, numbers
// and the default flag;
// saves through the controller (DopiszAdresInt gives the next address number, ModyfikujAdresInt).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.DaneFirmy
{
	/// <summary>Dopisanie / zmiana adresu do korespondencji podmiotu firmy.</summary>
	public class FrmDaneFirmyAdresyKorespDM : FrmXPolaEdycji
	{
		/// <summary>
		/// Access rights of the user; its Login is stored as the operator of every saved address,
		/// and it is handed to the town control.
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly CntrlDaneFirmy cntrl;
		private readonly XFirmaCechy firma;
		private readonly TextBox nazwa, syKraj, kodPoczt, ulica, nrDomu, nrLokalu;
		private readonly CheckBox domyslny;
		private readonly MiastaComboBox miejscowosc;
		/// <summary>
		/// Stays null in add mode; Zatwierdz uses it to choose between saving a new address and
		/// changing this entry.
		/// </summary>
		private XFirmaCechyKoresp modyfikowany = null;
		/// <summary>
		/// Set only when a save succeeds, so Dopisz and Modyfikuj return null when the dialog is
		/// closed without saving.
		/// </summary>
		private XFirmaCechyKoresp wynik = null;

		/// <summary>
		/// The title ends with " - " so that Dopisz or Modyfikuj can append the mode word.
		/// </summary>
		public FrmDaneFirmyAdresyKorespDM(Uprawnienia upr, CntrlDaneFirmy cntrl, XFirmaCechy firma) : base("Adres do korespondencji " + firma.syPodm + " - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.firma = firma;
			nazwa = Pole("Adresat", 100);
			syKraj = Pole("Kraj", 3);
			// The width-0 text field only reserves a place; Miasto puts a town combo box there and
			// disposes the field.
			miejscowosc = FrmDaneFirmyCechyOgolneDM.Miasto(Pole("Miejscowość", 0), upr);
			kodPoczt = Pole("Kod pocztowy", 10);
			ulica = Pole("Ulica", 60);
			nrDomu = Pole("Nr domu", 10);
			nrLokalu = Pole("Nr lokalu", 10);
			domyslny = Znacznik("Domyślny");
		}

		internal XFirmaCechyKoresp Dopisz(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			nazwa.Text = firma.naSkrFirmy;
			// A new address starts with the company's short name, country and town, which the user
			// can overwrite.
			syKraj.Text = firma.syKraj; miejscowosc.SelectedValue = firma.idMiejscowosc;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XFirmaCechyKoresp Modyfikuj(XFirmaCechyKoresp ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			nazwa.Text = ent.nazwa; syKraj.Text = ent.syKraj; kodPoczt.Text = ent.kodPoczt; miejscowosc.SelectedValue = ent.idMiejscowosc;
			ulica.Text = ent.ulica; nrDomu.Text = ent.nrDomu; nrLokalu.Text = ent.nrLokalu; domyslny.Checked = ent.domyslny;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			// Either a street or a postal code is enough; only when both are blank is the entry
			// refused.
			if (ulica.Text.Trim() == "" && kodPoczt.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać adres.", this.Text, this);
				return false;
			}
			// In change mode the entry passed to Modyfikuj is filled in directly; in add mode a
			// new one is built.
			XFirmaCechyKoresp a = modyfikowany ?? new XFirmaCechyKoresp();
			// The key fields always come from the company the dialog was opened for, whatever the
			// entry held before.
			a.okresO = firma.okresO; a.sySlow = firma.sySlow; a.syPodm = firma.syPodm;
			// Country is trimmed and upper-cased, e.g. " pl " becomes "PL".
			a.nazwa = nazwa.Text.Trim(); a.syKraj = syKraj.Text.Trim().ToUpper(); a.kodPoczt = kodPoczt.Text.Trim();
			// Math.Max stores a negative town selection as 0.
			a.idMiejscowosc = Math.Max(0, miejscowosc.SelectedValue); a.ulica = ulica.Text.Trim(); a.nrDomu = nrDomu.Text.Trim(); a.nrLokalu = nrLokalu.Text.Trim();
			a.domyslny = domyslny.Checked;
			a.oper = upr.Login; a.dataCzas = DateTime.Now;
			try
			{
				if (modyfikowany != null) cntrl.ModyfikujAdresInt(a); else cntrl.DopiszAdresInt(a);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// The saved entry is returned to the caller by Dopisz or Modyfikuj.
			wynik = a;
			return true;
		}
	}
}
