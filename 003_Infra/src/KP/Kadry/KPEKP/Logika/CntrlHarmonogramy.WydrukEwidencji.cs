/*
 * Two flows turn leave and working-time data into stored records: a planned leave becomes a
 * registered absence, and a month's time record is opened and generated. A third builds the
 * printout of a month's time record. ZrealizujPlanUrlopu shortens the plan to the contract end,
 * validates it, then saves the absence and links it back to the plan inside one transaction.
 * DajDaneDoWydrukuKPCzPEwid walks each employed day of the month. For each day it emits one main
 * row, plus extra rows for absences and for the day's non-basic hour entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.Typy;
using Infra.Standardy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR.Logika;
namespace Infra.KP.Kadry.KPEKP.Logika
{
	public partial class CntrlHarmonogramy : ICntrlHarmonogramy
	{

		public void ZrealizujPlanUrlopu(Dziedzinowa.KPPlanUrlopu plan)
		{
			ICntrlAbsencje cntrlAbs = Testy.IoC.DajObiekt<Kadry.KPEKP.Logika.ICntrlAbsencje>();
			DostepDoDanych.IDaneHarmonogramy dane = Testy.IoC.DajObiekt<Kadry.KPEKP.DostepDoDanych.IDaneHarmonogramy>();
			string trybRejestracji = "WU";
			string uwagi = "";
			DateTime data = DateTime.Now;
			string[] bledy;
			ICntrlZatrudnienie cntrlZatrudnienie = Testy.IoC.DajObiekt<Kadry.KPZATR.Logika.ICntrlZatrudnienie>();
			var umowaId = new UmowaIdentyfikator(plan.nrEwid.Value, XInfra.XKP.KPEnumParser.DajTypUmowy(plan.typUmowy.Value.ToString()), plan.nrUmowy);
			KPKUPiC umowa = cntrlZatrudnienie.DajUmowe(umowaId);
			// A contract end at or below XKPConst.DataMinimalna counts as not set. For example, a
			// plan to 31 August on a contract ending 20 August is cut to 20 August.
			if (umowa.dataZakoncz > XInfra.XKP.XKPConst.DataMinimalna && umowa.dataZakoncz < plan.okresDo)
			{
				//skrócenie urlopu
				plan.okresDo = umowa.dataZakoncz;
			}
			// Validation runs after the holiday is shortened, so it checks the range that is saved.
			if (!cntrlAbs.KPEKP_ABS_Valid((int)plan.nrEwid, plan.typUmowy.Value.ToString(), plan.nrUmowy, plan.kodAbsencji, XInfra.XKP.XKPConst.SymbolModulu, plan.okresOd.Value.Year, TrybUdzieleniaAbsencjiEnum.Automatycznie, CzasAbsencjiEnum.Bezprzerwowo,
							   plan.okresOd.Value, plan.okresDo.Value, default (WymiarCzasuHMS), default (WymiarCzasuHMS), default (int?), out bledy))
			{
				// The message joins every validation error on its own line, and nothing has been
				// written yet when this is thrown.
				throw new ArgumentException("Nie można zarejestrować absencji z powodu następujących błędów:" + Environment.NewLine + string.Join(Environment.NewLine, bledy));
			}

			// Only a transaction opened here is closed here. If the call returns false, closing is
			// left to whoever opened the current one.
			bool czyTransakcja = dane.OtworzTransakcje();
			bool transakcjaPrzyjeta = false;
			try
			{
				var nrAbs = cntrlAbs.KPEKP_ABS_Zapisz(plan.nrEwid.Value, plan.typUmowy.Value.ToString(), plan.nrUmowy, plan.kodAbsencji, XInfra.XKP.XKPConst.SymbolModulu, plan.okresOd.Value.Year,
													  data, TrybUdzieleniaAbsencjiEnum.Automatycznie, CzasAbsencjiEnum.Bezprzerwowo, plan.okresOd.Value, plan.okresDo.Value, default (WymiarCzasuHMS), default (WymiarCzasuHMS),
													  false, trybRejestracji, uwagi, null, null, true, true);
				// The saved absence's number is stored on the plan, so the plan row written next
				// points at the registered absence.
				plan.nrAbsencji = nrAbs.nrAbsencji.Value;
				dane.ZmienWierszPlanUrlopu(plan);
				// Set only after both writes succeed. An exception in either one reaches the
				// finally block with false.
				transakcjaPrzyjeta = true;
			}
			finally
			{
				if (czyTransakcja)
				{
					// The flag tells the close whether every step completed. A failure in saving
					// the absence or the plan row passes false.
					dane.ZamknijTransakcje(transakcjaPrzyjeta);
				}
			}
		}

		public void OtworzEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, IRaportPostepu reporter)
		{

			ICntrlHarmonogramy cntrlHarm = Testy.IoC.DajObiekt<Kadry.KPEKP.Logika.ICntrlHarmonogramy>();
			DostepDoDanych.IDaneHarmonogramy dane = Testy.IoC.DajObiekt<DostepDoDanych.IDaneHarmonogramy>();

			// ZatwierdzPrzyDispose is reached only after both the balance opening and the
			// generation succeed. If either throws, the transaction is disposed without that call.
			using (var transakcja = Testy.IoC.DajObiekt<Infra.XInfra.Wspolne.ITransakcjaBD>())
			{
				dane.OtworzBilansEwidencjiCzasuPracy(umowaId, rokMiesiac);
				// Generation covers the whole month, from its first to its last day, for this one
				// contract.
				cntrlHarm.KPEKP_CZEWID_Generuj(umowaId, rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca, null, reporter);
				transakcja.ZatwierdzPrzyDispose();
			}
		}

		public Model.KPCzPEwidWydrukDanePracy[] DajDaneDoWydrukuKPCzPEwid(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy.KPCzPEwidDataTable daneKPCzPEwid)
		{
			List<Model.KPCzPEwidWydrukDanePracy> wynik = new List<Model.KPCzPEwidWydrukDanePracy>();
			DostepDoDanych.IDaneHarmonogramy dane = Testy.IoC.DajObiekt<Kadry.KPEKP.DostepDoDanych.IDaneHarmonogramy>();
			ICntrlAbsencje cntrlAbsencje = Testy.IoC.DajObiekt<Kadry.KPEKP.Logika.ICntrlAbsencje>();
			ICntrlHarmonogramy cntrlHarmonogramy = Testy.IoC.DajObiekt<Kadry.KPEKP.Logika.ICntrlHarmonogramy>();

			var dataMin = rokMiesiac.PoczatekMiesiaca;
			var dataMax = rokMiesiac.KoniecMiesiaca;
			var godzinyPodstawoweType = RodzajGodzinPracyEnum.GodzinyPodstawowe.DajKod();
			var kpCzPEwid = daneKPCzPEwid.Cast<Model.DSHarmonogramy.KPCzPEwidRow>();
			// Only basic-hours rows feed the main row of each day. Other hour kinds become
			// separate rows further down.
			var godzinyPodstawowe = kpCzPEwid.Where(w => w.RodzajGodzin == godzinyPodstawoweType);

			ICntrlZatrudnienie cntrlZatrudnienie = Testy.IoC.DajObiekt<Kadry.KPZATR.Logika.ICntrlZatrudnienie>();

			var krotkieDaneUmowy = cntrlZatrudnienie.DajUmoweKrotkieDane(umowaId);
			var dataZatrOd = krotkieDaneUmowy.DataUmowyOd;
			var dataZatrDo = DateTime.MaxValue;
			// The termination date takes priority whenever it is set, even if the contract's
			// planned end is earlier. The planned end is used only without a termination date, and
			// DateTime.MaxValue only when neither is set.
			if (krotkieDaneUmowy.DataZakoncz.HasValue && krotkieDaneUmowy.DataZakoncz.Value < dataZatrDo)
			{
				dataZatrDo = krotkieDaneUmowy.DataZakoncz.Value;
			}
			else if (krotkieDaneUmowy.DataUmowyDo.HasValue && krotkieDaneUmowy.DataUmowyDo.Value < dataZatrDo)
			{
				dataZatrDo = krotkieDaneUmowy.DataUmowyDo.Value;
			}

			const string delegacjeDoTylkowKraju = "D";
			var absencjeMiesiaca = cntrlAbsencje.DajAbsencjeWOkresie(umowaId, dataMin, dataMax, true);
			//To na razie dla wszystkich umów przy ustalaniu godzin ze służbowej delegacji
			var skladnikiDelegacje = XInfra.XSlSkPl.DajSkladnikiOTypieLubSySlow(delegacjeDoTylkowKraju, "D");
			// Business trips are working time, so their components are left out of the absences shown.
			absencjeMiesiaca = absencjeMiesiaca.Where(a => { return a.kodAbsencji == null || !skladnikiDelegacje.Select(s => s.Kod).Contains(a.kodAbsencji); }).ToArray();

			// The range reaches one day past each end of the month, so the dictionaries also hold
			// the neighbouring days used for the first and last printed day.
			var kalendarzOkresy = cntrlAbsencje.KPJakiKalPrac(umowaId, true, dataMin.AddDays(-1), rokMiesiac.KoniecMiesiaca.AddDays(1));
			var corocznomiesieczneWData = new Dictionary<DateTime, RodzajDnia>();
			var rodzajeCzasuPracyWData = new Dictionary<DateTime, char>();
			var kalendarze = Bazy.Narzedzia.DataTable2Obiekt(XInfra.XKPSlowniki.KPSlKalen.DajWszystko(new DataSet()), XInfra.XKPSlowniki.KPSlKalen.DataRow2KPSlKalen);
			foreach (Infra.KP.Kadry.KPEKP.Model.DSAbsencje.KPKHPRow kalOkr in kalendarzOkresy)
			{
				if (!kalOkr.IsKPKalenDatyRodzajDniaNull())
				{
					// Dictionary.Add throws if two calendar periods return the same date. Days
					// with no day kind are left out of this map.
					corocznomiesieczneWData.Add(kalOkr.KPKalenDatyDataDD, RodzajDnia.RodzajDniaSymbol(kalOkr.KPKalenDatyRodzajDnia));
				}

				var ksl = kalendarze.FirstOrDefault(k => k.nrKal == kalOkr.Kalendarz);
				if (ksl != null)
				{
					// A date gets a working-time system only when its calendar number matches a
					// dictionary entry.
					rodzajeCzasuPracyWData.Add(kalOkr.KPKalenDatyDataDD, ksl.systemCzasuPracy);
				}
			}
			KPKalenNorOkres okresKalNa = null, okresKalNaPop = null, okresKalNaNast = null;

			// Only days inside both the month and the employment period are printed. For example,
			// with a contract from 10 to 20 March, the rows run from 10 to 20 March.
			for (DateTime dataDD = Infra.Obliczenia.Math2.Max(dataZatrOd, dataMin); dataDD <= Infra.Obliczenia.Math2.Min(dataMax, dataZatrDo); dataDD = dataDD.AddDays(1))
			{
				DateTime dataDDNast = dataDD.AddDays(1);
				DateTime dataDDPop = dataDD.AddDays(-1);
				Model.KPCzPEwidWydrukDanePracy wiersz;
				// okresKalNa holds the norm period of the previous day, okresKalNaPop that of the
				// current day, and okresKalNaNast that of the next day. Each is looked up again
				// only when its day falls outside the cached period.
				if (okresKalNa == null || (okresKalNa.okresNOd > dataDDPop || dataDDPop > okresKalNa.okresNDo))
				{
					// A previous day outside employment has no period. On the first pass, a found
					// period also seeds the other two caches.
					if (dataZatrOd <= dataDDPop && dataDDPop <= dataZatrDo)
					{
						Model.DSAbsencje.KPKHPRow kalendarzOkrPop = cntrlAbsencje.KPJakiKalPrac(umowaId, dataDDPop);
						okresKalNa = dane.DajKPKalenNorOkresNaDzien(kalendarzOkrPop.Kalendarz, dataDDPop);
						if (okresKalNaPop == null)
						{
							okresKalNaPop = okresKalNa;
							okresKalNaNast = okresKalNa;
						}
					}
					else
					{
						okresKalNa = null;
					}
				}
				if (okresKalNaPop == null || (okresKalNaPop.okresNOd > dataDD || dataDD > okresKalNaPop.okresNDo))
				{
					Model.DSAbsencje.KPKHPRow kalendarzOkr = cntrlAbsencje.KPJakiKalPrac(umowaId, dataDD);
					okresKalNaPop = dane.DajKPKalenNorOkresNaDzien(kalendarzOkr.Kalendarz, dataDD);
					okresKalNaNast = okresKalNaPop;
					// When the previous day was outside employment, the current day's period
					// stands in for it.
					if (okresKalNa == null)
					{
						okresKalNa = okresKalNaPop;
					}

				}
				if (okresKalNaNast == null || (okresKalNaNast.okresNOd > dataDDNast || dataDDNast > okresKalNaNast.okresNDo))
				{
					// A next day outside employment reuses the current day's period instead of
					// looking one up.
					if (dataZatrOd <= dataDDNast && dataDDNast <= dataZatrDo)
					{
						Model.DSAbsencje.KPKHPRow kalendarzOkrNast = cntrlAbsencje.KPJakiKalPrac(umowaId, dataDDNast);
						okresKalNaNast = dane.DajKPKalenNorOkresNaDzien(kalendarzOkrNast.Kalendarz, dataDDNast);
					}
					else
					{
						okresKalNaNast = okresKalNaPop;
					}
				}
				wiersz = new Model.KPCzPEwidWydrukDanePracy();
				wynik.Add(wiersz);
				wiersz.DataDD = dataDD;

				DniGodzRobocze godzRobocze;
				// GodzNom stays unset when the working-hours calculation returns false.
				if (cntrlAbsencje.KPKalCzasRob(dataDD, dataDD, umowaId, out godzRobocze))
				{
					wiersz.GodzNom = godzRobocze.GodzinyRobocze.InfraSqlHM;
				}



				// The basic-hours row may be missing for a day, so the helper can receive null
				// here.
				var godzinyPodstawoweCzEwid = godzinyPodstawowe.FirstOrDefault(q => q.DataDD == dataDD);
				PrzepiszDaneDoWydrukuKPCzPEwid(wiersz, godzinyPodstawoweCzEwid, okresKalNa, okresKalNaPop, okresKalNaNast, corocznomiesieczneWData, rodzajeCzasuPracyWData);
				// Absences are matched to a day only by the date their start falls on.
				var absenSzczegoly = absencjeMiesiaca.Where(a => a.dataOd.Value.Date == dataDD).ToArray();
				// A single absence on a day with no scheduled hours is folded into the main row.
				// It is then counted at the day's nominal hours.
				if (absenSzczegoly.Length == 1 && !wiersz.GodzPracyHarm.HasValue)
				{
					wiersz.CzasAbsencji = wiersz.GodzNom;
					wiersz.KodGodzin = absenSzczegoly[0].kodAbsencji;
				}
				else
				{
					// Otherwise each absence gets its own row with its own hours, alongside the
					// main row.
					foreach (KPAbsenc absenc in absenSzczegoly)
					{
						var wierszAbs = new Model.KPCzPEwidWydrukDanePracy();
						wierszAbs.DataDD = dataDD;
						wierszAbs.KodGodzin = absenc.kodAbsencji;
						wierszAbs.CzasAbsencji = absenc.godzRobocze;
						wierszAbs.RodzajDnia = godzinyPodstawoweCzEwid.RodzajDnia;
						// Only hourly absences carry start and end dates and times. Whole-day
						// absences leave them empty.
						if (absenc.godzinowa.Value)
						{
							wierszAbs.DataRozp = absenc.dataOd.Value.Date;
							wierszAbs.DataZak = absenc.dataDo.Value.Date;
							wierszAbs.GodzRozp = new WymiarCzasuHMS(absenc.godzRozpocz.Value).InfraSqlHM;
							wierszAbs.GodzZak = new WymiarCzasuHMS(absenc.godzZakoncz.Value).InfraSqlHM;
						}
						wynik.Add(wierszAbs);
					}

				}

				var inneWiersze = kpCzPEwid.Where(w => w.DataDD == dataDD);
				// Every non-basic hour entry of the day, such as other hour kinds from the time
				// record, becomes its own row. It is filled by the same helper and period data as
				// the main row.
				foreach (var wierszDoDodania in inneWiersze.Where(w => w.RodzajGodzin != godzinyPodstawoweType))
				{
					var wierszKpCz = new Model.KPCzPEwidWydrukDanePracy();
					wierszKpCz.DataDD = dataDD;
					PrzepiszDaneDoWydrukuKPCzPEwid(wierszKpCz, wierszDoDodania, okresKalNa, okresKalNaPop, okresKalNaNast, corocznomiesieczneWData, rodzajeCzasuPracyWData);
					wynik.Add(wierszKpCz);
				}
			}

			return wynik.ToArray();
		}
	}
}
