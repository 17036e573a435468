// DictionaryEditForm: the window that adds a cost centre of the company period or changes one (symbol,
// short and full name), opened by CostCenterController.Dodaj / Edit; saves through the controller
// (DodajInt / SaveEdit).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany miejsca powstawania kosztów.</summary>
	public class DictionaryEditForm : FrmXPolaEdycji
	{
		private readonly Uprawnienia upr;
		private readonly CostCenterController cntrl;
		private readonly TextBox syMPK, naMPKSkr, naMPKPelna;
		private XMPK mpk = null;
		private XMPK modyfikowany = null;

		internal DictionaryEditForm(Uprawnienia upr, CostCenterController cntrl, XNagObEw naglowek) : base("Miejsce powstawania kosztów - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			syMPK = Pole("Symbol", 20);
			naMPKSkr = Pole("Nazwa skrócona", 60);
			naMPKPelna = Pole("Nazwa pełna", 255);
		}

		/// <summary>
		/// Returns the saved entry, or null when the window closes without a successful save.
		/// </summary>
		internal XMPK Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return mpk;
		}

		internal XMPK Modyfikuj(XMPK ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowany = ent;
			// The symbol cannot be changed, so the entry keeps the key it is looked up by.
			syMPK.Text = ent.syMPK; syMPK.Enabled = false;
			naMPKSkr.Text = ent.naMPKSkr; naMPKPelna.Text = ent.naMPKPelna;
			this.ShowDialog(oknoRodzica);
			return mpk;
		}

		protected override bool Zatwierdz()
		{
			// The symbol is trimmed and upper-cased, so " ab1 " is checked and saved as "AB1".
			string sy = syMPK.Text.Trim().ToUpper();
			// A modified entry keeps its own period; a new one goes into the current company
			// period.
			int okresO = modyfikowany != null ? modyfikowany.okresO : CntrlXOkresy.okresFirmy.okresO;
			if (sy == "" || naMPKSkr.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę skróconą.", this.Text, this);
				return false;
			}
			// The duplicate check runs only when adding, by period, dictionary symbol and the
			// normalized symbol.
			if (modyfikowany == null && XMPK.DajObiekt(okresO, CostCenterController.SySlow, sy) != null)
			{
				OknaDialogowe.AsteriskSzablon("Miejsce powstawania kosztów " + sy + " już istnieje.", this.Text, this);
				return false;
			}
			// When modifying, the caller's own object is filled in and saved.
			XMPK m = modyfikowany ?? new XMPK();
			m.okresO = okresO; m.sySlow = CostCenterController.SySlow; m.syMPK = sy;
			m.naMPKSkr = naMPKSkr.Text.Trim(); m.naMPKPelna = naMPKPelna.Text.Trim();
			m.oper = upr.Login; m.dataCzas = DateTime.Now;
			try
			{
				if (modyfikowany != null) cntrl.SaveEdit(m); else cntrl.DodajInt(m);
			}
			catch (Exception exc)
			{
				// A failure shows the add or modify message and returns false, and mpk stays as it
				// was.
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// Set only after the save, so Dodaj and Modyfikuj return null unless it succeeded.
			mpk = m;
			return true;
		}
	}
}
