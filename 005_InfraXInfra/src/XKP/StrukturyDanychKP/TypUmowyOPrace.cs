					
/*
 * Defines the employment-contract kinds, basic or additional, as two shared instances that wrap
 * TypUmowyOPraceEnum. OpisSymbolu maps a symbol character back to its description.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypUmowyOPrace {
		private TypUmowyOPraceEnum typumowy=TypUmowyOPraceEnum.Podstawowa;
		/// <summary>
		/// wartosci symbol, opis
		/// </summary>
		public static readonly TypUmowyOPrace Podstawowa = new TypUmowyOPrace(TypUmowyOPraceEnum.Podstawowa);
		public static readonly TypUmowyOPrace Dodatkowa = new TypUmowyOPrace(TypUmowyOPraceEnum.Dodatkowa);
		public TypUmowyOPrace(TypUmowyOPraceEnum typumowyoprace) { this.typumowy = typumowyoprace; }
		/// <summary>
		/// Uses the first letter of the enum member's name, so Podstawowa gives 'P' and Dodatkowa
		/// gives 'D'. Renaming a member changes its symbol.
		/// </summary>
		public char Symbol{ get{ return this.typumowy.ToString()[0]; } }
		public string Opis {
			get {
				string s = "";
				// Any other enum value leaves the description empty.
				switch(this.typumowy) {
					case TypUmowyOPraceEnum.Podstawowa:
						s = "podstawowa";
						break;
					case TypUmowyOPraceEnum.Dodatkowa:
						s = "dodatkowa";
						break;
				}
				return s;
			}
		}
		public static string OpisSymbolu(char symbol) {
			if (symbol == TypUmowyOPrace.Podstawowa.Symbol) return TypUmowyOPrace.Podstawowa.Opis;
			else if (symbol == TypUmowyOPrace.Dodatkowa.Symbol) return TypUmowyOPrace.Dodatkowa.Opis;
			else return "";
		}
	}
}
