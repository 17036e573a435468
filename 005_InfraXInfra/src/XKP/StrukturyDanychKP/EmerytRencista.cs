/*
 * Defines the pensioner kinds, blank, E and R, as symbol/description pairs. Every property read
 * builds a new instance, and EmerytRencistaIList returns a new three-item ArrayList with the blank
 * entry first.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class EmerytRencista : SymbolOpis {
		private EmerytRencista(string symbol, string opis) : base(symbol, opis) { }
		public static EmerytRencista Pusty { get { return new EmerytRencista(" ", " "); } }
		public static EmerytRencista Emeryt { get { return new EmerytRencista("E", "emeryt"); } }
		public static EmerytRencista Rencista { get { return new EmerytRencista("R", "rencista"); } }
		public static System.Collections.ArrayList EmerytRencistaIList {
			get {
				System.Collections.ArrayList erl
					= new System.Collections.ArrayList(3);
				erl.Add(EmerytRencista.Pusty);
				erl.Add(EmerytRencista.Emeryt);
				erl.Add(EmerytRencista.Rencista);
				return erl;
			}
		}
	}
}
