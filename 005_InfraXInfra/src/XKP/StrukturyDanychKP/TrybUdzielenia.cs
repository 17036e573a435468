/*
 * Defines the ways of granting as five shared symbol/description instances, including a
 * blank-symbol entry whose description is empty. OpisSymbolu looks up a description from a single
 * character.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TrybUdzielenia : SymbolOpis {
		///<summary>wartosci symbol, opis</summary>
		public static readonly TrybUdzielenia Pusty = new TrybUdzielenia(" ", "");
		public static readonly TrybUdzielenia Oddelegowanie = new TrybUdzielenia("O", "oddelegowanie");
		public static readonly TrybUdzielenia Plan = new TrybUdzielenia("P", "plan");
		public static readonly TrybUdzielenia Wniosek = new TrybUdzielenia("W", "wniosek pracownika");
		public static readonly TrybUdzielenia TelZadanie = new TrybUdzielenia("T", "żądanie");

		private TrybUdzielenia(string symbol, string opis) : base(symbol, opis) { }
		/// <summary>
		/// Compares against the first character of each symbol. A space matches the blank entry and
		/// returns "", which is also what any unknown character returns, so the two cases look the
		/// same to the caller.
		/// </summary>
		public static string OpisSymbolu(char symbol) {
			if (symbol == TrybUdzielenia.Pusty.Symbol[0]) return TrybUdzielenia.Pusty.Opis;
			else if (symbol == TrybUdzielenia.Oddelegowanie.Symbol[0]) return TrybUdzielenia.Oddelegowanie.Opis;
			else if (symbol == TrybUdzielenia.Plan.Symbol[0]) return TrybUdzielenia.Plan.Opis;
			else if (symbol == TrybUdzielenia.Wniosek.Symbol[0]) return TrybUdzielenia.Wniosek.Opis;
			else if (symbol == TrybUdzielenia.TelZadanie.Symbol[0]) return TrybUdzielenia.TelZadanie.Opis;
			else return "";
		}
	}
}
