					
/*
 * Defines contract types backed by TypUmowyEnum as four shared instances. The symbol is derived
 * from the enum's integer value and the description is chosen by a switch, and OpisSymbolu maps a
 * symbol character back to its description.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypUmowy {
		/// <summary>
		/// wartosci symbol, opis
		/// </summary>
		public static readonly TypUmowy UmowaOPrace = new TypUmowy(TypUmowyEnum.UmowaOPrace);
		public static readonly TypUmowy UmowaZlecenie = new TypUmowy(TypUmowyEnum.UmowaZlecenie);
		public static readonly TypUmowy UmowaODzielo = new TypUmowy(TypUmowyEnum.UmowaODzielo);
		public static readonly TypUmowy UmowaCywilnoprawna = new TypUmowy(TypUmowyEnum.Inne);
		public readonly TypUmowyEnum Typ=TypUmowyEnum.UmowaOPrace;

		public TypUmowy(TypUmowyEnum typumowy) { this.Typ = typumowy; }
		/// <summary>
		/// Takes the first character of the enum's integer value written in decimal; for example, a
		/// value of 2 gives '2'.
		/// </summary>
		public char Symbol{ get{ return ((int)this.Typ).ToString()[0]; } }
		public string Opis {
			get {
				string s = "";
				// Any enum value other than the three named cases, including Inne, falls to
				// "inne".
				switch(this.Typ) {
					case TypUmowyEnum.UmowaOPrace:
						s = "umowa o pracę";
						break;
					case TypUmowyEnum.UmowaZlecenie:
						s = "umowa zlecenie";
						break;
					case TypUmowyEnum.UmowaODzielo:
						s = "umowa o dzieło";
						break;
					default:
						s = "inne";
						break;
				}
				return s;
			}
		}
		/// <summary>
		/// Checks the four shared instances in turn and returns "" for a character that matches
		/// none of their symbols.
		/// </summary>
		public static string OpisSymbolu(char symbol) {
			if (symbol == TypUmowy.UmowaOPrace.Symbol) return TypUmowy.UmowaOPrace.Opis;
			else if (symbol == TypUmowy.UmowaCywilnoprawna.Symbol) return TypUmowy.UmowaCywilnoprawna.Opis;
			else if (symbol == TypUmowy.UmowaODzielo.Symbol) return TypUmowy.UmowaODzielo.Opis;
			else if (symbol == TypUmowy.UmowaZlecenie.Symbol) return TypUmowy.UmowaZlecenie.Opis;
			else return "";
		}
	}
}
