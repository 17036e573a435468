/*
 * Plans staffing levels for an organisational-structure model. PokazPlanowanieEtatowNKP checks the
 * permission and opens a model-selection form, passing this controller in. That form and the
 * planning form call back into it to load models, compute actual headcounts and save the plan.
 * ObliczStanRzeczywisty reads actual headcounts from a daily statistics computation, creating one
 * temporarily if none exists. ZapiszPlanEtatow writes changed planned counts back to the model
 * rows inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.StrukturyOrganizacyjne.KlasyUlotne;
using Infra.KP.Statystyki;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.StrukturyOrganizacyjne
{
	[InfraExecutable("Infra", "Planowanie etatów w modelu struktury organizacyjnej")]
	[DbVersion(1, 55)]
	public class CntrlKPPlanowanieEtatow
	{
		#region Pola
		Uprawnienia upr = null;
		#endregion

		public CntrlKPPlanowanieEtatow(Uprawnienia upr)
		{
			this.upr = upr;
		}

		public static CntrlKPPlanowanieEtatow DajUchwyt(Uprawnienia upr)
		{
			return new CntrlKPPlanowanieEtatow(upr);
		}

		[InfraExecutable("NKP", "Planowanie zatrudnienia - NKP")]
		[InfraPerm("HR", "PULPITM", "STRUKO")]
		public void PokazPlanowanieEtatowNKP()
		{
			// Without the HR/PULPITM/STRUKO permission, only a no-permission dialog is shown.
			if (upr.CzyUprawniony("HR", "PULPITM", "STRUKO"))
			{
				FrmKPPlanowanieEtatowWyborModelu frm = new FrmKPPlanowanieEtatowWyborModelu(upr, this);
				frm.ShowDialog();
			}
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();

		}

		/// <summary>
		/// Returns the first plan whose LpPrez equals lpPrez, so a null lpPrez matches a plan whose
		/// LpPrez is also null.
		/// </summary>
		private PlanEtatow ZnajdzPlanEtatow(List<PlanEtatow> listaPlanow, int? lpPrez)
		{
			return listaPlanow.Find(r => (r.LpPrez == lpPrez));
		}

		internal void DajModeleNKPzXSS(int okresO, DSXSOUserMod ds)
		{
			// Clearing first leaves the data set holding only the models loaded by this call.
			ds.XSOUser.Clear();
			XSOUser.DajUzytkowaneModeleZSegmentem(okresO, XInfra.XKP.XKPConst.SymbolModulu, XInfra.XKP.XKPConst.SymbolSlStPr, ds);
		}

		internal void DajModeleStruktury(int okresO, int nrDef, CntrlXSODef cntrlXsoDef, DSXSODef dsxsoDef)
		{
			dsxsoDef.XSODef.Clear();
			cntrlXsoDef.DajModelStruktury(nrDef, okresO, dsxsoDef);
		}

		internal void PlanowanieEtatow(int okresO, int nrDef, IWin32Window oknoRodzica)
		{
			FrmKPPlanowanieEtatow frm = new FrmKPPlanowanieEtatow(upr, this);
			frm.PokazPlanowanieDlaModelu(okresO, nrDef, oknoRodzica);
		}

		internal void ObliczStanRzeczywisty(int nrDef, DateTime dataStanu, List<PlanEtatow> listaPlanEtatow)
		{
			CntrlKPStatystyki cntrlStatystyki = new CntrlKPStatystyki(upr);
			// Stays true when a computation already existed, which may be recomputed if stale. It
			// turns false only when one is created here, so the finally block deletes only that
			// one.
			bool czyNaliczonoTymczasowo = true;
			if (!cntrlStatystyki.CzyIstniejeNaliczenie(XInfra.XKP.XKPConst.SymbolXNagObEw, dataStanu))
			{
				czyNaliczonoTymczasowo = false;
				cntrlStatystyki.NoweNaliczenieDzienne(XInfra.XKP.XKPConst.SymbolXNagObEw, dataStanu);
			}
			else if (!cntrlStatystyki.CzyNaliczenieJestAktualne(XInfra.XKP.XKPConst.SymbolXNagObEw, dataStanu))
			{
				cntrlStatystyki.PrzeliczNaliczenieDzienne(XInfra.XKP.XKPConst.SymbolXNagObEw, dataStanu);
			}
			try
			{
			DSStatystykiPrezentacja ds = cntrlStatystyki.DajNaliczonaStatystykeDzienna(dataStanu, "1", "", "P", new DSPrzedzialWieku(), nrDef);

			foreach (DSStatystykiPrezentacja.StatystykiSumaRow r in ds.StatystykiSuma)
			{
				int? x = null;
				// An empty KluczPodst keeps the key null, so the row is matched to the plan with a
				// null LpPrez.
				if (!string.IsNullOrEmpty(r.KluczPodst))
				{
					x = int.Parse(r.KluczPodst);
				}
				PlanEtatow pe = ZnajdzPlanEtatow(listaPlanEtatow, x);
				// The actual count is the sum of the two statistic columns, e.g. IloscOOK 3 plus
				// IloscOOM 2 gives 5.
				pe.IloscEtatowRzeczywista = r.IloscOOK + r.IloscOOM;
			}
			//suma ogólna
			PlanEtatow peSuma = listaPlanEtatow[0];
			peSuma.IloscEtatowRzeczywista = ds.SumaOgolna[0].IloscOOK + ds.SumaOgolna[0].IloscOOM;
			//wyzeruj te które nie zostały policzone
			foreach (PlanEtatow pe in listaPlanEtatow)
			{
				// Plans with no matching statistics row get 0 instead of staying null.
				if (!pe.IloscEtatowRzeczywista.HasValue)
				{
					pe.IloscEtatowRzeczywista = 0;
				}
			}
			}
			finally
			{
			// The temporary computation is removed even when reading the statistics throws.
			if (!czyNaliczonoTymczasowo)
			{
				cntrlStatystyki.UsunNaliczenieDzienne(XInfra.XKP.XKPConst.SymbolXNagObEw, dataStanu);
			}
			}

		}

		internal void ZapiszPlanEtatow(int nrDef, int okresO, List<PlanEtatow> listaPlanEtatow)
		{
			DostepBd bd = upr.DajDostepBd();
			bd.OtworzPolaczenie();
			// Only when this returns true does this method commit, roll back and close the
			// connection.
			bool czyTransakcja = bd.OtworzTransakcje();
			DSXSODef ds = new DSXSODef();
			CntrlXSODef cntrlXsoDef = new CntrlXSODef(upr);
			try
			{
				// The model is read for the okresO parameter.
				cntrlXsoDef.DajModelStruktury(nrDef, okresO, ds);
				foreach (DSXSODef.XSODefRow r in ds.XSODef)
				{
					PlanEtatow pe = ZnajdzPlanEtatow(listaPlanEtatow, r.LpPrez);
					// Only rows whose planned count changed are written through Modyfikuj.
					if (r.IloscEtatow != pe.IloscEtatowPlan)
					{
						r.IloscEtatow = pe.IloscEtatowPlan;
						XSODef xr = XSODef.DataRow2XSODef(r);
						xr.Modyfikuj();
					}
				}
				if (czyTransakcja)
				{
					bd.ZamknijTransakcje(true);
				}
			}
			catch
			{
				if (czyTransakcja)
				{
					bd.ZamknijTransakcje(false);
				}
				// The exception is rethrown after the rollback, so the caller still sees the
				// failure.
				throw;
			}
			finally
			{
				if (czyTransakcja)
				{
					bd.ZamknijPolaczenie();
				}
			}
		}
	}
}
