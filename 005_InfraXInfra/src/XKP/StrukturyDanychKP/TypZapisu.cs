/*
 * Defines record origins, user modification "0" and generation "1", as two shared instances; the
 * private constructor keeps the set closed.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TypZapisu.
	/// </summary>
	public class TypZapisu : SymbolOpis {
		public static readonly TypZapisu ModyfUzytk = new TypZapisu("0", "modyfikacja użytkownika");
		public static readonly TypZapisu Generowanie = new TypZapisu("1", "generowanie");

		private TypZapisu(string symbol, string opis) : base(symbol, opis) {}
	}
}
