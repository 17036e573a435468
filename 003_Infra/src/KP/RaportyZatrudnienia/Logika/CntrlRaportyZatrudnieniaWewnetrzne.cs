/*
 * Builds the monthly report of internal staff moves between organisational units.
 * PokazRuchZatrudnieniaWewnetrzny opens a modal conditions form and passes it this controller, and
 * DajDanePoczatkowe supplies that form's starting values. GenerujDaneWydruku reads the month's
 * rows and turns each change of unit into a pair of G and H entries. It then drops entries for
 * units the current login may not choose, and PokazRaportMiesieczny shows such a result. The three
 * fields are set once in a constructor and shared by every method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.RaportyZatrudnienia.DostepDoDanych;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.KP.RaportyZatrudnienia.Widok;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;

namespace Infra.KP.RaportyZatrudnienia.Logika
{
	[InfraExecutable("Infra", "Raporoty zatrudnienia wewnetrzne NKP")]
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "UI")]
	[DbVersion(1, 55)]
	public class CntrlRaportyZatrudnieniaWewnetrzne
	{
		#region [pola]
		private Uprawnienia upr = null;
		private IRaportyZatrudnieniaDane bazaDanych = null;
		private ICntrlXSlowOperator cntrlOperator = null;
		#endregion [pola]

		#region [konstruktory]
		/// <summary>
		/// konstruktor komunikacyjny
		/// </summary>
		public CntrlRaportyZatrudnieniaWewnetrzne(Uprawnienia upr)
		{
			this.upr = upr;
			// Needs a non-null upr, because the database access is taken from it. The second
			// constructor lets callers supply their own data source and operator check instead.
			this.bazaDanych = new RaportyZatrudnieniaDane(upr.DajDostepBd());
			this.cntrlOperator = new CntrlXSlowOperator(upr);
		}

		public CntrlRaportyZatrudnieniaWewnetrzne(Uprawnienia upr,
			IRaportyZatrudnieniaDane bazaDanych,
			ICntrlXSlowOperator cntrlOperator)
		{
			this.upr = upr;
			this.bazaDanych = bazaDanych;
			this.cntrlOperator = cntrlOperator;
		}
		#endregion [konstruktory]

		#region [proxy based construction]
		/// <summary>
		/// proxy based construction
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "proxy based UI")]
		public static CntrlRaportyZatrudnieniaWewnetrzne DajUchwyt(Uprawnienia upr)
		{
			return new CntrlRaportyZatrudnieniaWewnetrzne(upr);
		}
		#endregion [proxy based construction]

		#region [methods]
		[InfraExecutable("NKP", "Raporty zatrudnienia wewnętrzne w miesiącu - NKP")]
		[InfraPerm("HR", "PULPITM", "STATYS")]
		public void PokazRuchZatrudnieniaWewnetrzny()
		{
			// The using block disposes the modal conditions form once ShowDialog returns. The form
			// receives this controller and the firm's period.
			using (var formaWarunkow = new FrmKPWewRaportMiesiecznyWarunki(this, this.upr, CntrlXOkresy.okresFirmy))
				formaWarunkow.ShowDialog();
		}

		/// <summary>
		/// Dla formatki określania warunków zwraca dane do pierwszego startu
		/// </summary>
		internal void DajDanePoczatkowe(
			out WewRaportMiesiecznyWarunki warunki,
			out TypUmowyOPraceEnum[] dopuszczalneGrupyUmow,
			out StatusUmowyEnum[] dopuszczalneStatusy)
		{
			var okres = CntrlXOkresy.okresFirmy;
			var today = DateTime.Now;
			var rok = new DateTime(today.Year, today.Month, 1);
			// Defaults to the first day of the current month. If that day falls outside the firm's
			// period, the first month of the period is used instead; for example, a period
			// starting mid-March of some year gives March of that year.
			if (!(okres.dataOd<=rok) || !(rok<=okres.dataDo))
				rok = new DateTime(okres.dataOd.Year, okres.dataOd.Month, 1);
			warunki = new WewRaportMiesiecznyWarunki();
			warunki.Miesiac = rok.Month;
			warunki.Rok = rok.Year;
			warunki.GrupaUmow = TypUmowyOPraceEnum.Wszystkie;
			warunki.PoziomySum = PoziomSumEnum.Wszystkie;
			warunki.StatusOsob = StatusUmowyEnum.Wszystkie;
			warunki.WariantRaportu = WariantRaportuEnum.Wstepny;
			dopuszczalneStatusy = new[]
			{
				StatusUmowyEnum.Wszystkie,
				StatusUmowyEnum.Aktywne,
				StatusUmowyEnum.Wszystkie_czynne,
				StatusUmowyEnum.Passive,
				StatusUmowyEnum.Wszystkie_pasywne
			};
			dopuszczalneGrupyUmow = new[]{TypUmowyOPraceEnum.Wszystkie, TypUmowyOPraceEnum.Z_rejestru_RUO};
		}

		public bool CzyWarunkiZgodne(int poprzedniRok, int poprzedniMiesiac, TypUmowyOPraceEnum poprzedniaGrupaUmow, WewRaportMiesiecznyWarunki warunki)
		{
			// Only year, month and contract group are compared. A change to sum levels, person
			// status or report variant alone still counts as matching.
			return poprzedniRok == warunki.Rok &&
				   poprzedniMiesiac == warunki.Miesiac &&
				   poprzedniaGrupaUmow == warunki.GrupaUmow;
		}
		/// <summary>
		/// Wylicza ruchy wewnętrzne zatrudnienia w miesiącu do wydruku
		/// </summary>
		public WewRuchZatrudnienia[] GenerujDaneWydruku(WewRaportMiesiecznyWarunki warunki)
		{
			var zbiorGlowny = new List<WewRuchZatrudnienia>();
			// dataOd, the first day of the chosen month, also serves as the date for the
			// permission check at the end.
			var dataOd = new DateTime(warunki.Rok, warunki.Miesiac, 1);
			var dataDo = dataOd.AddMonths(1).AddDays(-1);
			
			var ds = bazaDanych.DajDSWewRuchZatrMies(warunki.Rok, warunki.Miesiac, warunki.GrupaUmow, XKPConst.SymbolXNagObEw, XKPConst.SymbolSlKOrg);

			var biezacyNrEwid = string.Empty;
			DSWewRuchZatrMies.KPKHPRow poprzedniRow = null;
			DateTime poprzedniaDataZmiany = DateTime.Now;

			// Rows are walked in the order the data set returns them. Rows sharing a contract type
			// and record number must be adjacent, since a key change starts a new person and
			// forgets the previous reference row.
			foreach (var biezacyRow in ds.KPKHP)
			{
				var aktualnyZrodlowy = biezacyRow.TypUmowy + @"//" + biezacyRow.NrEwid;
				if (biezacyNrEwid != aktualnyZrodlowy)
				{
					// przypadek na początek, albo nowej osoby, nazywamy "komórką źródłową"
					biezacyNrEwid = aktualnyZrodlowy;
					// The first row of a person only sets the reference unit; comparing that row
					// with itself below adds nothing.
					poprzedniRow = biezacyRow;
					poprzedniaDataZmiany = poprzedniRow.DataZmiany;
				}
				else if (poprzedniRow.DataZmiany < dataOd)
				{
					// w zbiorze znajdą się (dzięki sortowaniu po dacie wykreślenia desc) wszystkie rekordy wykreśleń,
					// nawet gdyby były 10 lat wcześniej... 
					// filtruję je tutaj - one nie powinny zostać objęte rozwiązaniem problemu zmiany komórek w 2008-04
					// bo w całym okresie byłaby to jakby zmiana stanu 3 lata wcześniej. Więc nie powinien być zaraportowany ruch
					// H ani G.
					continue;
				}

				// A unit differing from the reference row yields two entries, both dated with the
				// reference row's change date. For example, rows in unit A then B give a G entry
				// counted +1 and an H entry counted -1, and B then becomes the reference for the
				// next row.
				if (biezacyRow.Komorka != poprzedniRow.Komorka)
				{
					zbiorGlowny.Add(this.StworzRuchTypuG(poprzedniRow, biezacyRow, poprzedniaDataZmiany));
					zbiorGlowny.Add(this.StworzRuchTypuH(poprzedniRow, biezacyRow, poprzedniaDataZmiany));
					// poprzednia komórka zachowuje ciągłość
					poprzedniRow = biezacyRow;
					poprzedniaDataZmiany = biezacyRow.DataZmiany;
				}
			}

			// usuwam te komórki, do których użytkownik nie ma uprawnienia
			UsunKomorkiBezUprawnien(dataOd, zbiorGlowny);
			return zbiorGlowny.ToArray();
		}

		public void PokazRaportMiesieczny(WewRuchZatrudnienia[] ruch, WewRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
		{
			var raport = new RptWewRaportMiesieczny(this.upr, this);
			raport.PokazRaport(ruch, warunki, oknoRodzica);
		}
		#endregion [methods]

		#region [helper methods]
		/// <summary>
		/// Builds the +1 entry mainly from its first argument, which the caller passes as the
		/// earlier row. The code is G plus that row's unit, while the direction and the second
		/// description come from the other row.
		/// </summary>
		private WewRuchZatrudnienia StworzRuchTypuG(DSWewRuchZatrMies.KPKHPRow biezacyRow, DSWewRuchZatrMies.KPKHPRow poprzedniRow, DateTime dataZmiany)
		{
			var wiersz = new WewRuchZatrudnienia();
			wiersz.NrEwid = biezacyRow.NrEwid;
			wiersz.DataZmiany = dataZmiany;
			wiersz.NazwiskoImiona = string.Format(@"{0} {1} {2}", biezacyRow.XKOPNazwisko, biezacyRow.XKOPImie1, biezacyRow.XKOPImie2).Trim();
			wiersz.KodZmiany = "G" + biezacyRow.Komorka;
			wiersz.KierunekZmiany = poprzedniRow.Komorka;
			wiersz.OpisZmiany1 = string.Format(@"{0} {1}", biezacyRow.Komorka, biezacyRow.KPSlKOrgNazwa).Trim();
			wiersz.OpisZmiany2 = string.Format(@"{0} {1}", poprzedniRow.Komorka, poprzedniRow.KPSlKOrgNazwa).Trim();
			wiersz.TypUmowy = biezacyRow.TypUmowy;
			wiersz.NrUmowy = biezacyRow.NrUmowy;
			wiersz.Licznik = 1;
			wiersz.Status = biezacyRow.KPSlUmowyStatusZatrud;
			// Any sex value other than M maps to woman.
			wiersz.Plec = biezacyRow.XKOPPlec == "M" ? PlecEnum.Mezczyzna : PlecEnum.Kobieta;
			wiersz.Etat = new WymiarEtatu().FromString00L00M(biezacyRow.Etat).DecimalEtat;
			wiersz.Komorka = biezacyRow.Komorka;
			return wiersz;
		}
		/// <summary>
		/// Counterpart with count -1. The code, unit, post size and first description come from the
		/// second argument, which is the later row in the caller, while name, contract data, status
		/// and sex come from the first.
		/// </summary>
		private WewRuchZatrudnienia StworzRuchTypuH(DSWewRuchZatrMies.KPKHPRow biezacyRow, DSWewRuchZatrMies.KPKHPRow poprzedniRow, DateTime dataZmiany)
		{
			var wiersz = new WewRuchZatrudnienia();
			wiersz.NrEwid = biezacyRow.NrEwid;
			wiersz.DataZmiany = dataZmiany;
			wiersz.NazwiskoImiona = string.Format(@"{0} {1} {2}", biezacyRow.XKOPNazwisko, biezacyRow.XKOPImie1, biezacyRow.XKOPImie2).Trim();
			wiersz.KodZmiany = "H" + poprzedniRow.Komorka;
			wiersz.KierunekZmiany = biezacyRow.Komorka;
			wiersz.OpisZmiany1 =  string.Format(@"{0} {1}", poprzedniRow.Komorka, poprzedniRow.KPSlKOrgNazwa).Trim();
			wiersz.OpisZmiany2 = string.Format(@"{0} {1}", biezacyRow.Komorka, biezacyRow.KPSlKOrgNazwa).Trim();
			wiersz.TypUmowy = biezacyRow.TypUmowy;
			wiersz.NrUmowy = biezacyRow.NrUmowy;
			wiersz.Licznik = -1;
			wiersz.Status = biezacyRow.KPSlUmowyStatusZatrud;
			wiersz.Plec = biezacyRow.XKOPPlec == "M" ? PlecEnum.Mezczyzna : PlecEnum.Kobieta;
			wiersz.Etat = new WymiarEtatu().FromString00L00M(poprzedniRow.Etat).DecimalEtat;
			wiersz.Komorka = poprzedniRow.Komorka;
			return wiersz;
		}

		private void UsunKomorkiBezUprawnien(DateTime dataOd, List<WewRuchZatrudnienia> listaZdarzen)
		{
			// The index advances only when an entry is kept, so a removal does not skip the entry
			// that slides into its place. Each unit is checked for the current login as of the
			// month's first day.
			for (var i = 0; i < listaZdarzen.Count; )
			{
				var row = listaZdarzen[i];
				if (!cntrlOperator.CzyUprawniony("KPSLKORG", XKPConst.SymbolSlKOrg, upr.Login, "Wybor", row.Komorka, dataOd))
					listaZdarzen.RemoveAt(i);
				else
					i++;
			}
		}

		#endregion [helper methods]
	}
}
