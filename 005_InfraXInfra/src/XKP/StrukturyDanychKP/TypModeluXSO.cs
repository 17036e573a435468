/*
 * Defines two model types, symbols "0" and "1". Each property read returns a new instance built by
 * the private constructor.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Contains possible values of TypModeluXSO
	/// </summary>
	public class TypModeluXSO : SymbolOpis {
		private TypModeluXSO(string symbol, string opis): base(symbol, opis) {}

		public static TypModeluXSO Podstawowy{ get {return new TypModeluXSO("0", "podstawowy");} }
		public static TypModeluXSO Alternatywny{ get {return new TypModeluXSO("1", "alternatywny");} }
	}
}
