/*
 * Defines the ways a contract ends, R, W or I, as symbol/description pairs. Every property read
 * builds a new instance rather than returning a shared one.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TrybZakonczUmowy : SymbolOpis {
		private TrybZakonczUmowy(string symbol, string opis): base(symbol, opis) { }
		public static TrybZakonczUmowy TrybRozwiazanie { get { return new TrybZakonczUmowy("R", "rozwiązanie"); } }
		public static TrybZakonczUmowy TrybWygasniecie { get { return new TrybZakonczUmowy("W", "wygaśnięcie"); } }
		public static TrybZakonczUmowy TrybInne { get { return new TrybZakonczUmowy("I", "inne"); } }
	}
}
