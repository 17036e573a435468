/*
 * Controls the executors of a production order. It opens the dictionary form behind a permission
 * check and hands add and edit dialogs to FrmXSZlecWykDM. It also keeps the order's closing date
 * in step with its executors' closing dates. The query helpers ask XSZlecWyk for counts and dates
 * by period and order, and some of them turn read failures into null. DodajInt, ModyfikujInt and
 * Usun first let a PoprawDefinicje method decide the order's new ClosedDay, save the order through
 * CntrlXSZlec only when it changed, and then write the executor row inside one transaction.
 */
using System;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using Infra.Formy;

namespace Infra.XInfra
{
	[InfraExecutable("Infra", "Wykonawcy zleceń produkcyjnych")]
	[DbVersion(1, 45)]
	public class CntrlXSZlecWyk
	{
		/// <summary>
		/// Supplies the permission check and the database access, and is passed on to every form
		/// and to each CntrlXSZlec created here.
		/// </summary>
		private Uprawnienia upr = null;


		public CntrlXSZlecWyk(Uprawnienia upr)
		{
			this.upr = upr;
		}
		public static CntrlXSZlecWyk DajUchwyt(Uprawnienia upr)
		{
			return new CntrlXSZlecWyk(upr);
		}


		[InfraExecutable("Infra", "Wykonawcy zleceń produkcyjnych")]
		[InfraPerm("XX", "SLOW", "ZLEC")]
		public void PokazSlownik()
		{
			// Without the XX/SLOW/ZLEC permission only the standard no-permission dialog appears
			// and no form is built.
			if (upr.CzyUprawniony("XX", "SLOW", "ZLEC"))
			{
				XOkresy okrFirmy = CntrlXOkresy.okresFirmy;
				XInfra.FrmXSZlecWyk frmWyk = new FrmXSZlecWyk(upr, this, okrFirmy);
				frmWyk.PokazSlownikNieWZakladce(null);
			}
			else
				Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}

		#region kontrola zgodności z zamknieciem w nadrzędnym
		/// <summary>
		/// Proposes a date only when none of the order's executors has an empty closing date;
		/// otherwise, or if reading the date throws anything, the result is null.
		/// </summary>
		internal DateTime? ZaproponujDateZamkniecia(int okresO, string syZlec)
		{
			int ilePustych = XSZlecWyk.IlePustychDatZamkniecia(okresO, syZlec);
			DateTime? d = null;
			if (ilePustych == 0)
			{
				try
				{
					d = XSZlecWyk.DajNajmlodszaDateZamkniecia(okresO, syZlec);
				}
				catch { }
			}
			return d;
		}

		/// <summary>
		/// Dodatkowo omija wykonawce wskazanego jako parametr.
		/// </summary>
		internal DateTime? ZaproponujDateZamknieciaBezWyk(int okresO, string syZlec, string syStan)
		{
			// The executor syStan is left out of both the count and the date, so the result
			// describes the other executors only, and any open one among them gives null.
			int ilePustych = XSZlecWyk.IlePustychDatZamknieciaBezStan(okresO, syZlec, syStan);
			DateTime? d = null;
			if (ilePustych == 0)
			{
				try
				{
					d = XSZlecWyk.DajNajmlodszaDateZamknieciaBezStan(okresO, syZlec, syStan);
				}
				// No other closed executor: max() gives NULL, which PolDajDateTime cannot convert;
				// that means no date. A database error passes on and rolls the caller back.
				catch (InvalidCastException) { }
			}
			return d;
		}

		internal int DajLiczbeNiezamknietychWykonawcow(int okresO, string syZlec)
		{
			int ilePustych = XSZlecWyk.IlePustychDatZamkniecia(okresO, syZlec);
			return ilePustych;
		}

		/// <summary>
		/// Dodatkowo omija wykonawce wskazanego jako parametr.
		/// </summary>
		internal int DajLiczbeNiezamknietychInnychWyk(int okresO, string syZlec, string syStan)
		{
			int ilePustych = XSZlecWyk.IlePustychDatZamknieciaBezStan(okresO, syZlec, syStan);
			return ilePustych;
		}

		internal int DajLiczbeWykonawcow(int okresO, string syZlec)
		{
			int ile = XSZlecWyk.DajLiczbeWykonawcow(okresO, syZlec);
			return ile;
		}

		/// <summary>
		/// Any exception while reading the opening date yields null instead of reaching the caller.
		/// </summary>
		internal DateTime? DajNajstarszaDateOtwarciaWyk(int okresO, string syZlec)
		{
			DateTime? d = null;
			try
			{
				d = XSZlecWyk.DajNajstarszaDateOtwarcia(okresO, syZlec);
			}
			catch { }
			return d;
		}
		#endregion

		#region GUI metody dostepowe

		internal XSZlecWyk Dodaj(XSZlec zlec, IWin32Window oknoRodzica)
		{
			FrmXSZlecWykDM dm = new FrmXSZlecWykDM(upr, this, CntrlXOkresy.okresFirmy);
			return dm.Dodaj(zlec, oknoRodzica);
		}

		/// <summary>
		/// The table is cleared first so rows of a previously loaded period do not remain; the as
		/// cast gives null if the filled set is not a DSXSZlecWykMod.
		/// </summary>
		internal DSXSZlecWykMod GetData(DSXSZlecWykMod ds, int okresO)
		{
			ds.XSZlecWyk.Clear();
			return XSZlecWyk.DajWszystkoOkresOMod(ds, okresO) as DSXSZlecWykMod;
		}

		internal DSXSZlecWykMod GetDataWydruk(DSXSZlecWykMod ds, int okresO)
		{
			ds.XSZlecWyk.Clear();
			return XSZlecWyk.DajWszystkoOkresODruk(ds, okresO) as DSXSZlecWykMod;
		}

		/// <summary>Poprawia date zamkniecia, gdy zostały dodane/zmodyfikowane czynności zlecenia
		/// </summary>
		internal bool PoprawDefinicjeXSZlecModyfikacja(XSZlec zlec, XSZlecWyk wykonawca)
		{
			// Open order and closed executor: the order is closed only if no other executor is
			// open, taking the later of the others' date and this executor's date. Example: others
			// give day 10 and the executor day 15, so the order gets day 15; a null proposal also
			// gives day 15.
			if (!zlec.ClosedDay.HasValue && wykonawca.ClosedDay.HasValue)
			{
				int ileNiezamkn = DajLiczbeNiezamknietychInnychWyk(zlec.okresO.Value, zlec.syZlec,
				wykonawca.syStan);
				if (ileNiezamkn == 0)
				{
					DateTime? nowaData = ZaproponujDateZamknieciaBezWyk(zlec.okresO.Value, zlec.syZlec,
					wykonawca.syStan);
					if (!nowaData.HasValue)
					{
						nowaData = wykonawca.ClosedDay;
					}
					else if (nowaData < wykonawca.ClosedDay.Value)
					{
						nowaData = wykonawca.ClosedDay;
					}
					zlec.ClosedDay = nowaData;
					return true;
				}
			}
			else if (zlec.ClosedDay.HasValue)
			{
				// An executor that is open again reopens a closed order.
				if (!wykonawca.ClosedDay.HasValue)
				{
					zlec.ClosedDay = null;
					return true;

				}
				// The date is recomputed as the later of the others' date and this executor's, and
				// the order counts as changed only when that differs from its current date.
				DateTime? nowaData = ZaproponujDateZamknieciaBezWyk(zlec.okresO.Value, zlec.syZlec, wykonawca.syStan);
				if (!nowaData.HasValue)
				{ nowaData = wykonawca.ClosedDay; }
				else if (nowaData < wykonawca.ClosedDay.Value)
				{ nowaData = wykonawca.ClosedDay; }

				if (nowaData.Value != zlec.ClosedDay.Value)
				{ zlec.ClosedDay = nowaData; return true; }
			}
			// False means no write is needed: an open executor on an open order, other executors
			// still open, or an unchanged date.
			return false;
		}

		internal bool PoprawDefinicjeXSZlecUsuwanie(XSZlec zlec, XSZlecWyk wykonawca)
		{
			// Only deleting a closed executor from a closed order can move the date. An earlier
			// date from the remaining executors replaces the order's, no date (one still open or
			// none closed) reopens the order, and a date not earlier leaves it as it is.
			if (zlec.ClosedDay.HasValue && wykonawca.ClosedDay.HasValue)
			{
				DateTime? nowaData = ZaproponujDateZamknieciaBezWyk(zlec.okresO.Value, zlec.syZlec, wykonawca.syStan);
				if (nowaData.HasValue)
				{
					if (nowaData.Value < wykonawca.ClosedDay.Value)
					{
						zlec.ClosedDay = nowaData;
						return true;
					}
				}
				else
				{
					zlec.ClosedDay = null;
					return true;
				}
			}
			return false;
		}

		// metody realizujące standardowe funkcje CRUD klasy XSZlecWyk

		internal XSZlecWyk Dodaj(IWin32Window oknoRodzica)
		{
			FrmXSZlecWykDM dm = new FrmXSZlecWykDM(upr, this, CntrlXOkresy.okresFirmy);
			return dm.Dodaj(oknoRodzica);

		}

		internal XSZlecWyk Modyfikuj(XSZlecWyk ent, IWin32Window oknoRodzica)
		{
			FrmXSZlecWykDM dm = new FrmXSZlecWykDM(upr, this, CntrlXOkresy.okresFirmy);
			return dm.Modyfikuj(ent, oknoRodzica);
		}

		internal void DodajInt(XSZlecWyk ent, XSZlec zlec)
		{
			CntrlXSZlec ctrlZlec = new CntrlXSZlec(upr);
			Bazy.DostepBd dk = upr.DajDostepBd();
			dk.OtworzPolaczenie();
			try
			{
				// The order is adjusted before the executor row is written; any exception rolls
				// the transaction back and is rethrown, and the connection is closed in every
				// case.
				dk.OtworzTransakcje();
				bool czyZmDefZlec = PoprawDefinicjeXSZlecModyfikacja(zlec, ent);
				if (czyZmDefZlec)
				{ ctrlZlec.ModyfikujInt(zlec); }
				ent.DopiszDataOtw();
				dk.ZamknijTransakcje(true);
			}
			catch
			{
				dk.ZamknijTransakcje(false);
				throw;
			}
			finally
			{
				dk.ZamknijPolaczenie();
			}

		}

		internal void ModyfikujInt(XSZlecWyk ent, XSZlec zlec)
		{
			CntrlXSZlec ctrlZlec = new CntrlXSZlec(upr);
			Bazy.DostepBd dk = upr.DajDostepBd();
			dk.OtworzPolaczenie();
			try
			{
				dk.OtworzTransakcje();
				// Same order adjustment as on insert, after which the executor row is updated with
				// Update.
				bool czyZmDefZlec = PoprawDefinicjeXSZlecModyfikacja(zlec, ent);
				if (czyZmDefZlec)
				{ ctrlZlec.ModyfikujInt(zlec); }
				ent.Update();
				dk.ZamknijTransakcje(true);
			}
			catch
			{
				dk.ZamknijTransakcje(false);
				throw;
			}
			finally
			{
				dk.ZamknijPolaczenie();
			}
		}

		internal void Usun(XSZlecWyk ent)
		{
			CntrlXSZlec ctrlZlec = new CntrlXSZlec(upr);
			// The order is read before the transaction opens, so the deletion rules compare
			// against its stored closing date.
			XSZlec zlec = ctrlZlec.DajZlecenie(ent.okresO.Value, ent.syZlec);
			Bazy.DostepBd dk = upr.DajDostepBd();
			dk.OtworzPolaczenie();
			try
			{
				dk.OtworzTransakcje();
				bool czyZmDefZlec = PoprawDefinicjeXSZlecUsuwanie(zlec, ent);
				if (czyZmDefZlec)
				{ ctrlZlec.ModyfikujInt(zlec); }
				ent.Usun();
				dk.ZamknijTransakcje(true);
			}
			catch
			{
				dk.ZamknijTransakcje(false);
				throw;
			}
			finally
			{
				dk.ZamknijPolaczenie();
			}
		}
		#endregion

	}
}
