/*
 * Opens the unit-of-measure dictionary forms and routes their data requests to XJeMiary and
 * CntrlXJeMiaryGUS. The upr object passed in at construction is shared with every form and helper
 * controller created here, and the controller passes itself to each form it opens. Only
 * PokazSlownik, PokazSlownikCzynsze and Szukaj check upr.CzyUprawniony before acting. The internal
 * methods do no check of their own and go straight to the entity or the helper controllers.
 */
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	[InfraExecutable("Infra", "Słownik jednostek miary")]
	[DbVersion(1, 43)]
	public class CntrlXJeMiary{
		private Uprawnienia upr = null;
		public CntrlXJeMiary(Uprawnienia upr)
		{
			this.upr = upr;
		}
		public static CntrlXJeMiary DajUchwyt(Uprawnienia upr)
		{
			return new CntrlXJeMiary(upr);
		}

		[InfraExecutable("NEM", "Słownik jednostek miary")]
		[InfraPerm("EM", "SLOW", "JEMI")]
		public void PokazSlownik()
		{
			// PokazSlownik and Szukaj check the same three-part key. PokazSlownikCzynsze checks a
			// different key but opens the same form.
			if (upr.CzyUprawniony("EM", "SLOW", "JEMI"))
			{
				FrmXJeMiary f = new FrmXJeMiary(upr, this);
				f.ShowDialog();
			}
			else
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			}
		}

		[InfraExecutable("CZM", "Słownik jednostek miary")]
		[InfraPerm("CZYNSZE", "SLOWNIKI", "JEMI")]
		public void PokazSlownikCzynsze()
		{
			if (upr.CzyUprawniony("CZYNSZE", "SLOWNIKI", "JEMI"))
			{
				FrmXJeMiary f = new FrmXJeMiary(upr, this);
				f.ShowDialog();
			}
			else
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			}
		}

		/// <summary>
		/// When the check fails, no form is opened and null is returned, so callers must handle
		/// null as well as whatever f.Szukaj returns.
		/// </summary>
		public XJeMiary Szukaj(IWin32Window oknoRodzica)
		{
			if (upr.CzyUprawniony("EM", "SLOW", "JEMI"))
			{
				FrmXJeMiary f = new FrmXJeMiary(upr, this);
				return f.Szukaj(oknoRodzica);
			}
			else
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
				return null;
			}
		}

		internal DSXJeMiary GetData(DSXJeMiary ds)
		{
			// Clearing first means refilling the same ds does not keep rows from an earlier call.
			ds.Clear();
			return XJeMiary.DajWszystko(ds) as DSXJeMiary;
		}

		internal DSXJeMiaryGUS PobierzJednostkiGUS(DSXJeMiaryGUS dSXJeMiaryGUS)
		{
			// This is cleared for the same reason as in GetData, before CntrlXJeMiaryGUS refills
			// it.
			dSXJeMiaryGUS.Clear();
			CntrlXJeMiaryGUS ctrlJednGUS = new CntrlXJeMiaryGUS(upr);
			return ctrlJednGUS.DajWszystkoZOpisemSort(dSXJeMiaryGUS) as DSXJeMiaryGUS;
		}

		internal string DajOpisJednostkiGUS(XJeMiary ent)
		{
			CntrlXJeMiaryGUS ctrl = new CntrlXJeMiaryGUS(upr);
			return ctrl.DajOpisJednostkiGUS(ent.syJmGUS);
		}

		internal bool CzySymbolJednostkiWystepujeWKAIM(string syJedn)
		{
			Infra.XInfra.Refleksja.CntrlRefleksja refl = new Refleksja.CntrlRefleksja(upr);
			// The result depends on the static CntrlXOkresy.okresFirmy.okresO, so it changes
			// whenever that period changes.
			return refl.EMATCzyIstniejeJednostkaWKAIM(CntrlXOkresy.okresFirmy.okresO, syJedn);
		}

		internal XJeMiary DajJednostkeZMasaNetto()
		{
			XJeMiary x = XJeMiary.DajJednostkeZMasaNetto();
			return x;
		}

		internal void DodajInt(XJeMiary ent)
		{
			ent.Dopisz();
		}

		internal void ModyfikujInt(XJeMiary ent)
		{
			ent.Modyfikuj();
		}

		internal XJeMiary Dodaj(IWin32Window oknoRodzica)
		{
			FrmXJeMiaryDM f = new FrmXJeMiaryDM(upr, this);
			return f.Dodaj(oknoRodzica);
		}

		internal XJeMiary Modyfikuj(XJeMiary ent, IWin32Window oknoRodzica)
		{
			FrmXJeMiaryDM f = new FrmXJeMiaryDM(upr, this);
			return f.Modyfikuj(ent, oknoRodzica);
		}

		internal void Usun(XJeMiary ent)
		{
			ent.Usun();
		}
	}
}
