/*
 * Opens the PPK export dialog from two menu entry points, passing it the caller's permissions and
 * this controller; the constructor fixes the period for today's date.
 */
using System.Windows.Forms;
using System;
using Infra.XInfra;
using CsvHelper;
using Infra.KP.PPK.PlikiWymiany;
using System.Xml.Serialization;
using System.Collections.Generic;
using Infra.Formy;
using Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML;

namespace Infra.KP.PPK
{
	[InfraExecutable("Infra", "Eksport dokumentów PPK")]
	public partial class CntrlExportImport
	{
		Infra.Bezpieczenstwo.Uprawnienia upr = null;
		public bool akceptacja = false;

		private ppk plikPPK;
		private int vOkresO;
		private List<uczestnik> uczestnicy;

		public CntrlExportImport(Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			this.upr = upr;

			XOkresy okres = XOkresy.DajOkresDlaDaty(DateTime.Today, true);
			// Only the okresO number of today's period is kept, and it is resolved once at
			// construction, so an instance kept across days holds the earlier value.
			vOkresO = okres.okresO;

		}

		public static CntrlExportImport DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			return new CntrlExportImport(upr);
		}


		[InfraExecutable("NKP", "Eksport dokumentów zgłoszeniowych PPK")]
		[Infra.Formy.InfraPerm("ZUS", "EKSPORT", "ZGLOSZENIA")]
		public void PPK_Zgloszenie()
		{
			// The using block disposes the form once the modal dialog closes.
			using (FrmPPKExpImp okno = new FrmPPKExpImp(upr, this))
				okno.ShowDialog();
		}


		[InfraExecutable("NKP", "Eksport składek do PPK")]
		public void PPK_Skladki()
		{
			using (FrmPPKExpImp okno = new FrmPPKExpImp(upr, this))
				okno.ShowDialog();
		}



	}
}
