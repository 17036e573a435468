// FrmXSlKthCechyOgolneDM: the window that adds a contractor to a dictionary or changes one (symbol,
// names, NIP, REGON, address), opened by CntrlXSlKth.Dopisz / Modyfikuj; saves through the
// controller (DopiszInt, ModyfikujInt).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany kontrahenta.</summary>
	public class FrmXSlKthCechyOgolneDM : FrmXPolaEdycji
	{
		/// <summary>
		/// Does the actual insert or update once Zatwierdz has built the contractor.
		/// </summary>
		private readonly CntrlXSlKth cntrl;
		/// <summary>
		/// Source of the operator login written into the audit fields.
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly TextBox syKth, naSkrKth, naKth1, nip, regon, syKraj, kodPoczt, ulica, nrDomu, nrLokalu;
		/// <summary>
		/// Result returned by Dopisz and Modyfikuj; it is set only after a successful save, so it
		/// stays null on cancel or failure.
		/// </summary>
		private XSlKth kth = null;
		/// <summary>
		/// The contractor being changed; null means the window is adding one, and this decides the
		/// duplicate check, the audit fields and the controller call.
		/// </summary>
		private XSlKth modyfikowany = null;
		/// <summary>
		/// Dictionary symbol the contractor belongs to, taken from the caller when adding and from
		/// the changed contractor otherwise.
		/// </summary>
		private string sySlow = "";

		public FrmXSlKthCechyOgolneDM(CntrlXSlKth cntrl, Uprawnienia upr, DSXSlKth ds, MenuStrip menu) : base("Kontrahent - ")
		{
			this.cntrl = cntrl;
			this.upr = upr;
			// A menu passed in becomes the form's main menu; null leaves the form without one.
			if (menu != null) { this.MainMenuStrip = menu; this.Controls.Add(menu); }
			syKth = Pole("Symbol", 20);
			naSkrKth = Pole("Nazwa skrócona", 35);
			naKth1 = Pole("Nazwa", 35);
			nip = Pole("NIP", 20);
			regon = Pole("REGON", 14);
			syKraj = Pole("Kraj", 3);
			kodPoczt = Pole("Kod pocztowy", 10);
			ulica = Pole("Ulica", 60);
			nrDomu = Pole("Nr domu", 10);
			nrLokalu = Pole("Nr lokalu", 10);
		}

		/// <summary>Dopisanie kontrahenta do słownika; zwraca dopisanego albo null.</summary>
		public XSlKth Dopisz(string sySlow, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.sySlow = sySlow;
			// New contractors default to country PL, which the user may overwrite.
			syKraj.Text = "PL";
			this.ShowDialog(oknoRodzica);
			return kth;
		}

		/// <summary>Zmiana kontrahenta (klucz bez zmian); zwraca zmienionego albo null.</summary>
		public XSlKth Modyfikuj(XSlKth ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowany = ent;
			sySlow = ent.sySlow;
			// The symbol is the key, so it is shown but cannot be edited during a change.
			syKth.Text = ent.syKth; syKth.Enabled = false;
			naSkrKth.Text = ent.naSkrKth; naKth1.Text = ent.naKth1; nip.Text = ent.nIP; regon.Text = ent.regon; syKraj.Text = ent.syKraj;
			kodPoczt.Text = ent.kodPoczt; ulica.Text = ent.ulica; nrDomu.Text = ent.nrDomu; nrLokalu.Text = ent.nrLokalu;
			this.ShowDialog(oknoRodzica);
			return kth;
		}

		protected override bool Zatwierdz()
		{
			// The symbol is trimmed and upper-cased; for example, " ab1 " is checked and stored as
			// "AB1".
			string sy = syKth.Text.Trim().ToUpper();
			if (sy == "" || naSkrKth.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę skróconą kontrahenta.", this.Text, this);
				return false;
			}
			// Only an added contractor is checked for a duplicate; a changed one keeps its own
			// symbol, which would otherwise always match.
			if (modyfikowany == null && XSlKth.CzyIstnieje(sySlow, sy))
			{
				OknaDialogowe.AsteriskSzablon("Kontrahent " + sy + " już istnieje.", this.Text, this);
				return false;
			}
			// When changing, the fields are written onto the same object that was passed to
			// Modyfikuj.
			XSlKth k = modyfikowany ?? new XSlKth();
			k.sySlow = sySlow;
			k.syKth = sy;
			k.naSkrKth = naSkrKth.Text.Trim(); k.naKth1 = naKth1.Text.Trim(); k.nIP = nip.Text.Trim(); k.regon = regon.Text.Trim();
			k.syKraj = syKraj.Text.Trim().ToUpper(); k.kodPoczt = kodPoczt.Text.Trim(); k.ulica = ulica.Text.Trim();
			k.nrDomu = nrDomu.Text.Trim(); k.nrLokalu = nrLokalu.Text.Trim();
			k.oper = upr.Login; k.dataCzas = DateTime.Now;
			// The opening operator and time are set only when adding; oper and dataCzas record
			// every save.
			if (modyfikowany == null) { k.operOtw = upr.Login; k.dataOtw = DateTime.Now; }
			try
			{
				// A thrown exception is shown in the add or change failure message and the entry
				// is refused, which leaves kth null.
				if (modyfikowany != null) cntrl.ModyfikujInt(k); else cntrl.DopiszInt(k, null);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			kth = k;
			return true;
		}
	}
}
