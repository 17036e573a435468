// Lists of the days of the week for the calendars dictionary (KPSlKalendarze, KPKalenRozkladView): all seven days,
// the choice of the weekly free day (with "none" for calendars that go by cycles) and the map of the day number kept
// in KPKalenDaty._dzientyg to the day's symbol.
using System.Collections;
using System.Collections.Generic;

namespace Infra.XInfra.XKP.StrukturyDanychKP
{
	/// <summary>Dni tygodnia od poniedziałku do niedzieli.</summary>
	public class DniTygodniaPLList : ArrayList
	{
		public DniTygodniaPLList() : base()
		{
			this.Add(DniTygodniaPL.Poniedzialek);
			this.Add(DniTygodniaPL.Wtorek);
			this.Add(DniTygodniaPL.Sroda);
			this.Add(DniTygodniaPL.Czwartek);
			this.Add(DniTygodniaPL.Piatek);
			this.Add(DniTygodniaPL.Sobota);
			this.Add(DniTygodniaPL.Niedziela);
		}
	}

	/// <summary>
	/// Wybór dnia wolnego od pracy w tygodniu (KPKalenNorRok.WolnyDT): brak (0 - kalendarz wg cykli) albo dzień od
	/// poniedziałku do soboty; niedziela jest wolna zawsze.
	/// </summary>
	public class DzienWolnyOdPracyList : ArrayList
	{
		public static readonly DniTygodniaPL Brak = new DniTygodniaPL((DniTygodniaEnum)0, "", "brak (cykle dni roboczych i wolnych)");

		public DzienWolnyOdPracyList() : base()
		{
			this.Add(Brak);
			foreach (DniTygodniaPL d in new DniTygodniaPLList())
				if (d != DniTygodniaPL.Niedziela)
					this.Add(d);
		}
	}

	/// <summary>Numer dnia tygodnia jako tekst ("1" - poniedziałek ... "7" - niedziela) i symbol dnia.</summary>
	public class DniTygodniaPLSlownikSymboli : SortedDictionary<string, string>
	{
		public DniTygodniaPLSlownikSymboli() : base()
		{
			foreach (DniTygodniaPL d in new DniTygodniaPLList())
				this.Add(d.SymbolIndex.ToString("0"), d.Symbol);
		}
	}
}
