/*
 * Defines working-time system values as eight shared readonly symbol/description instances with
 * one-letter symbols C, N, P, R, S, T, W and Z. The private constructor stops other values being
 * created outside this class, and SystemCzasuPracyList enumerates them in declaration order.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for SystemCzasuPracy.
	/// </summary>
	public class SystemCzasuPracy : SymbolOpis {
		///<summary>wartosci symbol, opis</summary>
		public static readonly SystemCzasuPracy Ciagly = new SystemCzasuPracy("C", "ciągły");
		public static readonly SystemCzasuPracy Normalny = new SystemCzasuPracy("N", "normalny");
		public static readonly SystemCzasuPracy Przerywany = new SystemCzasuPracy("P", "przerywany");
		public static readonly SystemCzasuPracy Rownowazny = new SystemCzasuPracy("R", "równoważny");
		public static readonly SystemCzasuPracy Skrocony = new SystemCzasuPracy("S", "skrócony");
		public static readonly SystemCzasuPracy SkroconyTydzien = new SystemCzasuPracy("T", "skrócony tydzień");
		public static readonly SystemCzasuPracy Weekendowy = new SystemCzasuPracy("W", "weekendowy");
		public static readonly SystemCzasuPracy Zadaniowy = new SystemCzasuPracy("Z", "zadaniowy");
		
		private SystemCzasuPracy(string symbol, string opis) : base(symbol, opis) {}
	}
}
