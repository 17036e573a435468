/*
 * Defines the contract status as symbol/description pairs: a blank symbol or Z. Each property read
 * builds a new instance.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for StatusUmowy.
	/// </summary>
	public class StatusUmowy : SymbolOpis {
		private StatusUmowy(string symbol, string opis) : base(symbol, opis) { }
		public static StatusUmowy Pusty { get { return new StatusUmowy(" ", "pusty"); } }
		public static StatusUmowy ZakonczonaUmowa { get { return new StatusUmowy("Z", "zakończona umowa"); } }
	}
}
