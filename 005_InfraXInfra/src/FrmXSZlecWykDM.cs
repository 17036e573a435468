// FrmXSZlecWykDM: the window that adds an executor (cost position) to a production order of the company
// period or changes one (opening, closing and due dates, description), opened by CntrlXSZlecWyk.Dodaj /
// Modyfikuj; saves through the controller (DodajInt / ModyfikujInt with the order).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany wykonawcy zlecenia.</summary>
	public class FrmXSZlecWykDM : FrmXPolaEdycji
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSZlecWyk cntrl;
		private readonly XOkresy okres;
		private readonly TextBox syZlec, syStan, dzOtw, dzZam, dzTermin, opis;
		/// <summary>
		/// wykonawca stays null unless Zatwierdz saves, so Dodaj and Modyfikuj return null after a
		/// cancel or failure.
		/// </summary>
		private XSZlecWyk wykonawca = null;
		/// <summary>
		/// modyfikowany is null in add mode; in change mode Zatwierdz writes the typed values into
		/// this same object, not into a copy.
		/// </summary>
		private XSZlecWyk modyfikowany = null;

		internal FrmXSZlecWykDM(Uprawnienia upr, CntrlXSZlecWyk cntrl, XOkresy okres) : base("Wykonawca zlecenia - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			syZlec = Pole("Zlecenie", 30);
			syStan = Pole("Wykonawca (stanowisko)", 20);
			dzOtw = Pole("Otwarcie (rrrr-mm-dd)", 10);
			dzZam = Pole("Zamknięcie (rrrr-mm-dd)", 10);
			dzTermin = Pole("Termin (rrrr-mm-dd)", 10);
			opis = Pole("Opis", 500);
		}

		internal XSZlecWyk Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			// The opening date starts as today in the yyyy-MM-dd form that Tekst also produces.
			dzOtw.Text = DateTime.Today.ToString("yyyy-MM-dd");
			this.ShowDialog(oknoRodzica);
			return wykonawca;
		}

		/// <summary>Dopisanie wykonawcy do podanego zlecenia.</summary>
		internal XSZlecWyk Dodaj(XSZlec zlec, IWin32Window oknoRodzica)
		{
			syZlec.Text = zlec.syZlec;
			syZlec.Enabled = false;
			return Dodaj(oknoRodzica);
		}

		internal XSZlecWyk Modyfikuj(XSZlecWyk ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowany = ent;
			// Both keys are locked, so a change never moves an executor to another order or
			// position.
			syZlec.Text = ent.syZlec; syZlec.Enabled = false;
			syStan.Text = ent.syStan; syStan.Enabled = false;
			dzOtw.Text = Tekst(ent.OpenedDay); dzZam.Text = Tekst(ent.ClosedDay); dzTermin.Text = Tekst(ent.dzTerminWyk);
			opis.Text = ent.opis;
			this.ShowDialog(oknoRodzica);
			return wykonawca;
		}

		private static string Tekst(DateTime? d) { return d.HasValue ? d.Value.ToString("yyyy-MM-dd") : ""; }
		/// <summary>
		/// Any text DateTime.TryParse rejects, blank included, becomes null instead of an error;
		/// parsing uses the current culture, so local date forms are accepted besides yyyy-MM-dd.
		/// </summary>
		private static DateTime? Data(string s) { DateTime d; return DateTime.TryParse(s.Trim(), out d) ? d : (DateTime?)null; }

		protected override bool Zatwierdz()
		{
			// A missing order in the period and an empty executor symbol stop the save with the
			// same message.
			XSZlec zlec = XSZlec.DajObiekt(okres.okresO, syZlec.Text.Trim());
			if (zlec == null || syStan.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać istniejące zlecenie i wykonawcę.", this.Text, this);
				return false;
			}
			// The duplicate check runs only when adding, since the keys are locked when changing.
			if (modyfikowany == null && XSZlecWyk.CzyIstnieje(okres.okresO, syStan.Text.Trim(), zlec.syZlec))
			{
				OknaDialogowe.AsteriskSzablon("Wykonawca " + syStan.Text.Trim() + " zlecenia już istnieje.", this.Text, this);
				return false;
			}
			// An add builds a new executor with empty dates and texts and stamps the current login
			// and time twice; the date and description lines below fill both cases.
			XSZlecWyk w = modyfikowany ?? new XSZlecWyk(okres.okresO, syStan.Text.Trim(), zlec.syZlec, null, null, null, "", "", upr.Login, DateTime.Now, upr.Login, DateTime.Now);
			w.OpenedDay = Data(dzOtw.Text); w.ClosedDay = Data(dzZam.Text); w.dzTerminWyk = Data(dzTermin.Text);
			w.opis = opis.Text.Trim();
			try
			{
				// The order object found above goes to the controller together with the executor.
				if (modyfikowany != null) cntrl.ModyfikujInt(w, zlec); else cntrl.DodajInt(w, zlec);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				// false is returned on every failure; true only after the controller call
				// succeeds.
				return false;
			}
			wykonawca = w;
			return true;
		}
	}
}
