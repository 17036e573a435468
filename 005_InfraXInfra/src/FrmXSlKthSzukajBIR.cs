// FrmXSlKthSzukajBIR: the window of the numbers by which a contractor is searched in the REGON
// register (NIP, REGON, KRS), opened by CntrlXSlKth.SzukajBIR, which reads vNIP / vREGON / vKRS when
// the window is closed with OK.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno numerów wyszukania kontrahenta w bazie REGON.</summary>
	public class FrmXSlKthSzukajBIR : FrmXPolaEdycji
	{
		private readonly TextBox nip, regon, krs;
		public string vNIP = "", vREGON = "", vKRS = "";

		public FrmXSlKthSzukajBIR(string pNip, string pRegon, string pKrs, CntrlXSlKth cntrl, Uprawnienia upr) : base("Wyszukanie kontrahenta w bazie REGON")
		{
			nip = Pole("NIP", 20); nip.Text = pNip ?? "";
			regon = Pole("REGON", 14); regon.Text = pRegon ?? "";
			krs = Pole("KRS", 10); krs.Text = pKrs ?? "";
		}

		protected override bool Zatwierdz()
		{
			vNIP = nip.Text.Trim(); vREGON = regon.Text.Trim(); vKRS = krs.Text.Trim();
			if (vNIP == "" && vREGON == "" && vKRS == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać NIP, REGON albo KRS.", this.Text, this);
				return false;
			}
			return true;
		}

		public void Szukaj(IWin32Window oknoRodzica) { this.ShowDialog(oknoRodzica); }
	}
}
