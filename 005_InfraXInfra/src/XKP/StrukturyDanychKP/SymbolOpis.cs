// Base of the KP code lists (StatusUmowy, RodzajDnia, TypZapisu...): a value with its symbol and its description.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Para symbol - opis: pozycja słownika stałych KP.
	/// </summary>
	public class SymbolOpis {
		protected internal string symbol;
		protected internal string opis;
		public SymbolOpis() : this("", "") { }
		public SymbolOpis(string symbol, string opis) {
			this.symbol = symbol;
			this.opis = opis;
		}
		public string Symbol { get { return this.symbol; } set { this.symbol = value; } }
		public string Opis { get { return this.opis; } set { this.opis = value; } }
		/// <summary>Symbol i opis rozdzielone spacją, np. "P Pracownik".</summary>
		public string SymbolIOpis { get { return this.symbol + " " + this.opis; } }
		public override string ToString() { return this.opis; }
		/// <summary>Para symbol - opis jako kod i opis (listy wyboru, np. składniki wzorca listy płac).</summary>
		public static explicit operator Infra.Typy.KodOpis(SymbolOpis s) {
			return s == null ? null : new Infra.Typy.KodOpis(s.symbol, s.opis);
		}
	}
}
