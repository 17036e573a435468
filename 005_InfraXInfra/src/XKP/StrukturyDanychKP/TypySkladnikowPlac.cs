// Kinds of salary components used to filter the dictionary XSlSkPl: per dictionary symbol
// (A absences, D business trips, E working time, P loans, R family benefits, S pay components,
// U insurance, Z ZUS sickness benefits) the whole dictionary and the types that callers single out
// (absence types W holiday leave, O care leave, C sickness, N unexcused hours, GW hours off;
// pay component type U - components of a contract).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Typy składników płac (symbol słownika jak TypSlownikaSklPlac + maska typu) do wyboru ze słownika XSlSkPl.
	/// </summary>
	public static class TypySkladnikowPlac {
		/// <summary>Słownik A - absencje.</summary>
		public static class SlownikA {
			public static readonly TypSkladnikaPlacy Absencja = new TypSkladnikaPlacy("A", "");
			/// <summary>urlop wypoczynkowy</summary>
			public static readonly TypSkladnikaPlacy UrlopWypoczynkowy = new TypSkladnikaPlacy("A", "W");
			/// <summary>opieka nad dzieckiem</summary>
			public static readonly TypSkladnikaPlacy UrlopOpieka = new TypSkladnikaPlacy("A", "O");
			/// <summary>absencje chorobowe</summary>
			public static readonly TypSkladnikaPlacy Chorobowe = new TypSkladnikaPlacy("A", "C");
			/// <summary>godziny nieusprawiedliwione</summary>
			public static readonly TypSkladnikaPlacy GodzinyNieuspr = new TypSkladnikaPlacy("A", "N");
			/// <summary>godziny wolne (czas wolny za nadgodziny)</summary>
			public static readonly TypSkladnikaPlacy GodzinyWolne = new TypSkladnikaPlacy("A", "GW");
		}
		/// <summary>Słownik D - delegacje.</summary>
		public static class SlownikD {
			public static readonly TypSkladnikaPlacy Delegacja = new TypSkladnikaPlacy("D", "");
		}
		/// <summary>Słownik E - ewidencja czasu pracy.</summary>
		public static class SlownikE {
			public static readonly TypSkladnikaPlacy EwidCzasuPracy = new TypSkladnikaPlacy("E", "");
		}
		/// <summary>Słownik P - pożyczki.</summary>
		public static class SlownikP {
			public static readonly TypSkladnikaPlacy Pozyczka = new TypSkladnikaPlacy("P", "");
		}
		/// <summary>Słownik R - świadczenia rodzinne.</summary>
		public static class SlownikR {
			public static readonly TypSkladnikaPlacy Rodzinne = new TypSkladnikaPlacy("R", "");
		}
		/// <summary>Słownik S - składniki płac.</summary>
		public static class SlownikS {
			public static readonly TypSkladnikaPlacy SkladnikiPlac = new TypSkladnikaPlacy("S", "");
			/// <summary>składniki umowy (typ U)</summary>
			public static readonly TypSkladnikaPlacy Umowa = new TypSkladnikaPlacy("S", "U");
		}
		/// <summary>Słownik U - składniki [%] ubezpieczenia.</summary>
		public static class SlownikU {
			public static readonly TypSkladnikaPlacy Ubezpieczenie = new TypSkladnikaPlacy("U", "");
		}
		/// <summary>Słownik Z - zasiłki ZUS chorobowe.</summary>
		public static class SlownikZ {
			public static readonly TypSkladnikaPlacy ZUSChorobowe = new TypSkladnikaPlacy("Z", "");
		}
	}
}
