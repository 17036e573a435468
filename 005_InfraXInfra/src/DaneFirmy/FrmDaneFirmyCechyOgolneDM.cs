// FrmDaneFirmyCechyOgolneDM: adds a company of the dictionary in the current period or changes one
// (CntrlDaneFirmy.Dopisz / Modyfikuj): symbol (unique, fixed when changed), names, address (town and post office
// chosen from the towns dictionary by its control MiastaComboBox), tax numbers,
// currency, legal form, registration and the active flag. The first company of the dictionary is active;
// when the active company is made inactive, another one of the dictionary becomes active.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.DaneFirmy
{
	/// <summary>Dopisanie / zmiana cech ogólnych podmiotu firmy.</summary>
	public class FrmDaneFirmyCechyOgolneDM : FrmXPolaEdycji
	{
		private readonly Uprawnienia upr;
		private readonly CntrlDaneFirmy cntrl;
		private readonly DSDaneFirmy ds;
		private readonly TextBox syPodm, naSkrFirmy, naFirmy1, naFirmy2, syKraj, kodPoczt, ulica, nrDomu, nrLokalu,
			nIP, regon, pESEL, syWaluty, syFormyPraw, organRejestr, dokRejestr;
		private readonly CheckBox placiVAT, aktywny;
		private readonly MiastaComboBox miejscowosc, poczta;
		/// <summary>
		/// Dictionary symbol of the company. Dopisz sets it from its argument and Modyfikuj from
		/// the entry, but Zatwierdz writes it only onto a new company.
		/// </summary>
		private string sySlow = "";
		/// <summary>
		/// Null means add mode. It also decides whether the symbol is checked for uniqueness and
		/// whether another company has to take over the active flag.
		/// </summary>
		private XFirmaCechy modyfikowany = null;
		private XFirmaCechy wynik = null;

		/// <summary>
		/// The title ends with " - " so that Dopisz or Modyfikuj can append the mode.
		/// </summary>
		public FrmDaneFirmyCechyOgolneDM(Uprawnienia upr, CntrlDaneFirmy cntrl, DSDaneFirmy ds) : base("Dane firmy - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.ds = ds;
			syPodm = Pole("Symbol podmiotu", 5);
			naSkrFirmy = Pole("Nazwa skrócona", 35);
			naFirmy1 = Pole("Nazwa", 60);
			naFirmy2 = Pole("Nazwa c.d.", 60);
			syKraj = Pole("Kraj", 3);
			miejscowosc = Miasto(Pole("Miejscowość", 0), upr);
			kodPoczt = Pole("Kod pocztowy", 10);
			poczta = Miasto(Pole("Poczta", 0), upr);
			ulica = Pole("Ulica", 60);
			nrDomu = Pole("Nr domu", 10);
			nrLokalu = Pole("Nr lokalu", 10);
			nIP = Pole("NIP", 20);
			regon = Pole("REGON", 14);
			pESEL = Pole("PESEL", 11);
			syWaluty = Pole("Waluta", 3);
			syFormyPraw = Pole("Forma prawna", 10);
			organRejestr = Pole("Organ rejestrowy", 100);
			dokRejestr = Pole("Dokument rejestrowy", 100);
			placiVAT = Znacznik("Płatnik VAT");
			aktywny = Znacznik("Aktywny");
		}

		internal XFirmaCechy Dopisz(string sySlow, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.sySlow = sySlow;
			syKraj.Text = "PL";
			syWaluty.Text = "PLN";
			// Both town boxes start at 0, the same value Zatwierdz stores when no town is chosen.
			miejscowosc.SelectedValue = poczta.SelectedValue = 0;
			if (cntrl.CzyPierwszyPodmiotWKluczu())
			{
				aktywny.Checked = true;
				// Locking the box keeps the user from clearing the flag that was just set.
				aktywny.Enabled = false;
			}
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XFirmaCechy Modyfikuj(XFirmaCechy ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana " + ent.syPodm;
			modyfikowany = ent;
			sySlow = ent.sySlow;
			// The symbol is the key of the list tab, so it is read-only here. For the same reason
			// Zatwierdz checks uniqueness only for new companies.
			syPodm.Text = ent.syPodm; syPodm.ReadOnly = true;
			naSkrFirmy.Text = ent.naSkrFirmy; naFirmy1.Text = ent.naFirmy1; naFirmy2.Text = ent.naFirmy2;
			miejscowosc.SelectedValue = ent.idMiejscowosc; poczta.SelectedValue = ent.idPocztaMiejsc;
			syKraj.Text = ent.syKraj; kodPoczt.Text = ent.kodPoczt; ulica.Text = ent.ulica; nrDomu.Text = ent.nrDomu; nrLokalu.Text = ent.nrLokalu;
			nIP.Text = ent.nIP; regon.Text = ent.regon; pESEL.Text = ent.pESEL; syWaluty.Text = ent.syWaluty;
			syFormyPraw.Text = ent.syFormyPraw; organRejestr.Text = ent.organRejestr; dokRejestr.Text = ent.dokRejestr;
			placiVAT.Checked = ent.placiVAT; aktywny.Checked = ent.aktywny;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>Kontrolka wyboru miejscowości ze słownika miejscowości w miejscu pola okna (niewymagana).</summary>
		internal static MiastaComboBox Miasto(TextBox pole, Uprawnienia upr)
		{
			MiastaComboBox m = new MiastaComboBox();
			m.Uprawnienia = upr; m._Wymagane = false; m.TabIndex = pole.TabIndex;
			m.SetBounds(pole.Left, pole.Top, pole.Width, 24);
			pole.Parent.Controls.Add(m);
			// Once the combo box is on the form, the placeholder field is no longer needed.
			pole.Dispose();
			return m;
		}

		protected override bool Zatwierdz()
		{
			// The symbol is trimmed and upper-cased before the checks and before it is stored,
			// e.g. " ab1 " becomes "AB1".
			string symbol = syPodm.Text.Trim().ToUpper();
			if (symbol == "" || naSkrFirmy.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę skróconą podmiotu.", this.Text, this);
				return false;
			}
			if (modyfikowany == null && !cntrl.SprawdzSyPodm(symbol))
			{
				OknaDialogowe.AsteriskSzablon("Podmiot " + symbol + " już jest w danych firmy.", this.Text, this);
				return false;
			}
			XFirmaCechy nowy = null;
			// Clearing the active flag of the active company needs a successor. InnyPodmiot takes
			// the first other company of the same dictionary, and it is handed to ModyfikujInt as
			// nowy. Without one, the change is refused.
			if (modyfikowany != null && modyfikowany.aktywny && !aktywny.Checked)
			{
				nowy = FrmDaneFirmyCechyOgolne.InnyPodmiot(ds, modyfikowany);
				if (nowy == null)
				{
					OknaDialogowe.AsteriskSzablon("Podmiot " + symbol + " jest jedynym podmiotem i musi być aktywny.", this.Text, this);
					return false;
				}
			}
			// In change mode the fields are written onto the object that DajObiekt returns for the
			// symbol, or onto the edited entry if it returns null. Fields not shown on the form
			// keep the values of that object.
			XFirmaCechy f = modyfikowany == null ? new XFirmaCechy() : cntrl.DajObiekt(modyfikowany.syPodm) ?? modyfikowany;
			// Period, dictionary, symbol, valid-from date and the opening operator and time are
			// set only for a new company. A change keeps the stored ones.
			if (modyfikowany == null)
			{
				f.okresO = CntrlXOkresy.okresFirmy.okresO;
				f.sySlow = sySlow;
				f.syPodm = symbol;
				f.dataObowOd = CntrlXOkresy.okresFirmy.dataOd;
				f.operOtw = upr.Login;
				f.dataOtw = DateTime.Now;
			}
			f.naSkrFirmy = naSkrFirmy.Text.Trim(); f.naFirmy1 = naFirmy1.Text.Trim(); f.naFirmy2 = naFirmy2.Text.Trim();
			f.syKraj = syKraj.Text.Trim().ToUpper(); f.kodPoczt = kodPoczt.Text.Trim(); f.ulica = ulica.Text.Trim();
			f.nrDomu = nrDomu.Text.Trim(); f.nrLokalu = nrLokalu.Text.Trim();
			f.idMiejscowosc = Math.Max(0, miejscowosc.SelectedValue); f.idPocztaMiejsc = Math.Max(0, poczta.SelectedValue);
			// The NIP key drops dashes and spaces, e.g. "123-456-78 90" becomes "1234567890".
			f.nIP = nIP.Text.Trim(); f.nIPKlucz = f.nIP.Replace("-", "").Replace(" ", "");
			f.regon = regon.Text.Trim(); f.pESEL = pESEL.Text.Trim(); f.syWaluty = syWaluty.Text.Trim().ToUpper();
			f.syFormyPraw = syFormyPraw.Text.Trim(); f.organRejestr = organRejestr.Text.Trim(); f.dokRejestr = dokRejestr.Text.Trim();
			f.placiVAT = placiVAT.Checked; f.aktywny = aktywny.Checked;
			// The operator and time are stamped on every save, unlike operOtw and dataOtw.
			f.oper = upr.Login; f.dataCzas = DateTime.Now;
			try
			{
				// nowy is null unless the active company is being made inactive.
				if (modyfikowany == null) cntrl.DopiszInt(f); else cntrl.ModyfikujInt(f, modyfikowany, nowy);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			wynik = f;
			return true;
		}
	}
}
