/*
 * Defines employment status values as six shared readonly instances with one-letter symbols A, P,
 * S, T, U and O and Polish descriptions. The private constructor means no other values can be made
 * outside this class. OpisSymbolu maps a symbol string back to its description by checking each
 * instance in turn.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for StatusZatrudnienia.
	/// </summary>
	public class StatusZatrudnienia : SymbolOpis {		
		///<summary> 
		/// wartosci symbol, opis,
		///</summary>
		public static readonly StatusZatrudnienia StatusZatrudnieniaAgent
			= new StatusZatrudnienia("A", "Agent");
		public static readonly StatusZatrudnienia StatusZatrudnieniaPracownik
			= new StatusZatrudnienia("P", "Pracownik");
		public static readonly StatusZatrudnienia StatusZatrudnieniaStazysta
			= new StatusZatrudnienia("S", "Stażysta");
		public static readonly StatusZatrudnienia StatusZatrudnieniaTymczasowy
			= new StatusZatrudnienia("T", "Tymczasowy");
		public static readonly StatusZatrudnienia StatusZatrudnieniaUczen
			= new StatusZatrudnienia("U", "Uczeń");
		public static readonly StatusZatrudnienia StatusZatrudnieniaObcy
			= new StatusZatrudnienia("O", "Osoba obca");
		private StatusZatrudnienia(string symbol, string opis) : base(symbol, opis) { }		
		/// <summary>
		/// Uses string equality, so a match must be the whole symbol and is case-sensitive. For
		/// example, "P" returns "Pracownik", while "p", "PX", null or any unknown symbol leave
		/// result as the empty string.
		/// </summary>
		public static string OpisSymbolu(string symbol) {
			string result = "";
			if (symbol == StatusZatrudnienia.StatusZatrudnieniaAgent.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaAgent.Opis;
			else if (symbol == StatusZatrudnienia.StatusZatrudnieniaPracownik.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaPracownik.Opis;
			else if (symbol == StatusZatrudnienia.StatusZatrudnieniaStazysta.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaStazysta.Opis;
			else if (symbol == StatusZatrudnienia.StatusZatrudnieniaTymczasowy.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaTymczasowy.Opis;
			else if (symbol == StatusZatrudnienia.StatusZatrudnieniaUczen.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaUczen.Opis;
			else if (symbol == StatusZatrudnienia.StatusZatrudnieniaObcy.Symbol)
				result = StatusZatrudnienia.StatusZatrudnieniaObcy.Opis;
			return result;
		}
	}

}
