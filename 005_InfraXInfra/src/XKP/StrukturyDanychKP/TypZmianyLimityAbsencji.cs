/*
 * Defines absence-limit change types as seven shared symbol/description instances with two-letter
 * symbols, except Inne, whose symbol is empty. TypSymbolu maps a stored symbol back to its shared
 * instance, and OpisKpLimityAbsPrac gives a longer description for some of the types.
 */
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TypZmianyLimityAbsencji.
	/// </summary>
	public class TypZmianyLimityAbsencji : SymbolOpis {
		///<summary>wartosci symbol, opis</summary>
		public static readonly TypZmianyLimityAbsencji Inne = new TypZmianyLimityAbsencji("", "inne");
		public static readonly TypZmianyLimityAbsencji BOroku = new TypZmianyLimityAbsencji("BO", "BO roku");
		public static readonly TypZmianyLimityAbsencji Staz = new TypZmianyLimityAbsencji("ST", "staż");
		public static readonly TypZmianyLimityAbsencji Aneks = new TypZmianyLimityAbsencji("UA", "aneks");
		public static readonly TypZmianyLimityAbsencji Umowa = new TypZmianyLimityAbsencji("UU", "nowa umowa");
		public static readonly TypZmianyLimityAbsencji ZakonczenieUmowy = new TypZmianyLimityAbsencji("UZ", "zakończenie umowy");
		public static readonly TypZmianyLimityAbsencji Ekwiwalent = new TypZmianyLimityAbsencji("WE", "ekwiwalent");
		
		private TypZmianyLimityAbsencji(string symbol, string opis) : base(symbol, opis) {}

		/// <summary>
		/// Builds a new instance on every read, with Inne's empty symbol but a different
		/// description. Because it shares that symbol, TypSymbolu maps its stored value back to
		/// Inne.
		/// </summary>
		public static TypZmianyLimityAbsencji Inne_opis_KorektaOperatora { get { return new TypZmianyLimityAbsencji(Inne.Symbol, "korekta operatora"); } }
		/// <summary>
		/// Tests the argument with == against the shared instances. Ekwiwalent, and any value that
		/// matches none of them, leaves result as "" before ToUpperFirst is applied.
		/// </summary>
		public static string OpisKpLimityAbsPrac(TypZmianyLimityAbsencji typzmiany) {
			string result="";
			if(typzmiany==Aneks) result="Aneks - zmiana etatu";
			else if(typzmiany==BOroku) result="Urlop zaległy";
			else if (typzmiany==Inne) result=typzmiany.Opis;
			else if(typzmiany==Staz) result="Staż - tabela nr";
			else if(typzmiany==Umowa) result="Nowa umowa";
			else if(typzmiany==ZakonczenieUmowy) result="Zakończenie umowy";
			result=XKPString.ToUpperFirst(result);			
			return result;
		}
		/// <summary>
		/// Returns Inne for an empty string, for null and for any unknown symbol, so all of these
		/// map to the same instance.
		/// </summary>
		public static TypZmianyLimityAbsencji TypSymbolu(string symbol) {
			if (symbol==Aneks.Symbol) return Aneks;
			else if (symbol==BOroku.Symbol) return BOroku;
			else if (symbol==Ekwiwalent.Symbol) return Ekwiwalent;
			else if (symbol==Inne.Symbol) return Inne;
			else if (symbol==Staz.Symbol) return Staz;
			else if (symbol==Umowa.Symbol) return Umowa;
			else if (symbol==ZakonczenieUmowy.Symbol) return ZakonczenieUmowy;
			else return Inne;
		}
	}
}
