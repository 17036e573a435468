// FrmAdresDM: the window that adds a correspondence address of a contractor or changes one (addressee,
// country, postal code, street, numbers), opened by CntrlXSlKth.DopiszAdr / ModyfikujAdr; saves
// through the controller (DopiszAdrInt gives the next address number, ModyfikujAdrInt).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany adresu kontrahenta.</summary>
	public class FrmAdresDM : FrmXPolaEdycji
	{
		private readonly CntrlXSlKth cntrl;
		private readonly Uprawnienia upr;
		private readonly TextBox nazwa, syKraj, kodPoczt, ulica, nrDomu, nrLokalu;
		private XSlKth kth;
		private XSlKthKoresp adres = null;
		private XSlKthKoresp modyfikowany = null;

		public FrmAdresDM(CntrlXSlKth cntrl, Uprawnienia upr) : base("Adres kontrahenta - ")
		{
			this.cntrl = cntrl;
			this.upr = upr;
			nazwa = Pole("Adresat", 100);
			syKraj = Pole("Kraj", 3);
			kodPoczt = Pole("Kod pocztowy", 10);
			ulica = Pole("Ulica", 60);
			nrDomu = Pole("Nr domu", 10);
			nrLokalu = Pole("Nr lokalu", 10);
		}

		/// <summary>
		/// A new address starts with the contractor's short name as addressee and the contractor's
		/// country; the other fields start empty.
		/// </summary>
		public XSlKthKoresp DopiszAdres(XSlKth ent, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			kth = ent;
			nazwa.Text = ent.naSkrKth;
			syKraj.Text = ent.syKraj;
			this.ShowDialog(oknoRodzica);
			return adres;
		}

		/// <summary>
		/// Fills every field from the existing address and keeps that object, so saving updates it.
		/// </summary>
		public XSlKthKoresp ModyfikujAdres(XSlKth ent, XSlKthKoresp adrEnt, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			kth = ent;
			modyfikowany = adrEnt;
			nazwa.Text = adrEnt.nazwa; syKraj.Text = adrEnt.syKraj; kodPoczt.Text = adrEnt.kodPoczt;
			ulica.Text = adrEnt.ulica; nrDomu.Text = adrEnt.nrDomu; nrLokalu.Text = adrEnt.nrLokalu;
			this.ShowDialog(oknoRodzica);
			return adres;
		}

		protected override bool Zatwierdz()
		{
			// At least a street or a postal code is required; a postal code alone passes.
			if (ulica.Text.Trim() == "" && kodPoczt.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać adres.", this.Text, this);
				return false;
			}
			XSlKthKoresp a = modyfikowany ?? new XSlKthKoresp();
			// The address is tied to the contractor given to DopiszAdres or ModyfikujAdres.
			a.sySlow = kth.sySlow; a.syKth = kth.syKth;
			// The country is upper-cased, so "pl" is saved as "PL"; the other texts are only
			// trimmed.
			a.nazwa = nazwa.Text.Trim(); a.syKraj = syKraj.Text.Trim().ToUpper(); a.kodPoczt = kodPoczt.Text.Trim();
			a.ulica = ulica.Text.Trim(); a.nrDomu = nrDomu.Text.Trim(); a.nrLokalu = nrLokalu.Text.Trim();
			// Operator and time are stamped on each save, whether new or modified.
			a.oper = upr.Login; a.dataCzas = DateTime.Now;
			try
			{
				if (modyfikowany != null) cntrl.ModyfikujAdrInt(a); else cntrl.DopiszAdrInt(a);
			}
			catch (Exception exc)
			{
				// A failed save shows the matching message and returns false, so adres is not set.
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// Set only after a successful save, so both opening methods return null otherwise.
			adres = a;
			return true;
		}
	}
}
