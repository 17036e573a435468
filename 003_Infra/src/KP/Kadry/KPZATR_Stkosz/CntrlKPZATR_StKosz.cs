/*
 * Opens a form for assigning employment contracts to cost accounts, and supplies that form with
 * its data. The three entry points only choose the filter flags and the form mode. PokazSlownik
 * stores those flags on the controller, checks the KP/ZATR/KOSZTY right, and passes the controller
 * into the form, so later GetData calls read the flags set here. GetData refills the table and
 * then removes rows the user may not edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPZATR_Stkosz
{
	[InfraExecutable("Infra", "Przydział umów o pracę do konta kosztów")]
	public class CntrlKPZATR_StKosz

	{
		private Uprawnienia upr = null;
		public bool TylkoBrakujace { get; set; } = false;
		public bool TylkoTypUmowy1 { get; set; } = false;

		public CntrlKPZATR_StKosz(Uprawnienia upr)
		{
			this.upr = upr;
		}

		public static CntrlKPZATR_StKosz DajUchwyt(Uprawnienia upr)
		{
			return new CntrlKPZATR_StKosz(upr);
		}

		[InfraExecutable("NKP", "Przydział osób do kont i stanowisk kosztów - komu brak")]
		[InfraPerm("KP", "ZATR", "KOSZTY")]
		public void PokazSlownikBrakujace()
		{
			// Modal, showing only missing assignments and only TylkoTypUmowy1 contracts, with no
			// parent window.
			PokazSlownik(true, true, true, FrmKPZATR_StKosz.Tryb.BRAK, null);
		}

		[InfraExecutable("NKP", "Przydział osób do kont i stanowisk kosztów")]
		[InfraPerm("KP", "ZATR", "KOSZTY")]
		public void PokazSlownikWszystkie()
		{
			PokazSlownik(true, false, true, FrmKPZATR_StKosz.Tryb.PODGLAD, null);
		}

		[InfraExecutable("NKP", "Przydział osób do kont i stanowisk kosztów - wydruk")]
		[InfraPerm("KP", "ZATR", "KOSZTY")]
		public void PokazSlownikWszystkiwWydruk()
		{
			PokazSlownik(true, false, true, FrmKPZATR_StKosz.Tryb.WYDRUK, null);
		}

		public void PokazSlownik(bool modal, bool tylkoBrakujace, bool tylkoTypUmowy1, FrmKPZATR_StKosz.Tryb tryb, IWin32Window oknoRodzica)
		{
			// The flags are stored before the permission check, so they change even when access is
			// denied.
			this.TylkoBrakujace = tylkoBrakujace;
			this.TylkoTypUmowy1 = tylkoTypUmowy1;
			if (!upr.CzyUprawniony("KP", "ZATR", "KOSZTY"))
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			}
			else
			{
				Form f = new FrmKPZATR_StKosz(upr, this, tryb);
				// Only the modal form is disposed here, once ShowDialog returns; a modeless form
				// is left open.
				if (modal)
					using (f) f.ShowDialog(oknoRodzica);
				else
					f.Show(oknoRodzica);
			}
		}

		internal DSKPZATR_StKosz GetData(DSKPZATR_StKosz ds, DateTime dataZmiany, bool wszystkie)
		{
			// Clearing first stops rows from an earlier call from piling up in the reused data
			// set.
			ds.KPKUPiCStKosz.Clear();

			KPKUPiCStKosz.DajUmowySTKosz(ds, dataZmiany, this.TylkoTypUmowy1, this.TylkoBrakujace, wszystkie);

			Infra.XInfra.CntrlXSlowOperator cntrlXSlowOperator = new CntrlXSlowOperator(upr);

			// The loop walks backwards so that removing row i does not shift rows it has not yet
			// checked.
			for (int i = ds.KPKUPiCStKosz.Rows.Count - 1; i >= 0; i--)
			{
				var row = ds.KPKUPiCStKosz.Rows[i] as DSKPZATR_StKosz.KPKUPiCStKoszRow;
				// A row is dropped when the login lacks the "Edycja" right on its Komorka under
				// "XSK".
				if (!cntrlXSlowOperator.CzyUprawniony("XSK", upr.Login, "Edycja", row.Komorka))
					ds.KPKUPiCStKosz.Rows.Remove(row);

			}

			return ds;
		}


	}
}
