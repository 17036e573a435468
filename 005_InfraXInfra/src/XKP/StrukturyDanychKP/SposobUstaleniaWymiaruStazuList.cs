/*
 * Lists the three SposobUstaleniaWymiaruStazu values in a fixed order and renders them as an iif
 * expression string that maps a column's symbol to its description.
 */
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class SposobUstaleniaWymiaruStazuList : System.Collections.ArrayList {
		public SposobUstaleniaWymiaruStazuList() {
			this.Add(SposobUstaleniaWymiaruStazu.PierwszyDzienMiesiaca);
			this.Add(SposobUstaleniaWymiaruStazu.OstatniDzienMiesiaca);
			this.Add(SposobUstaleniaWymiaruStazu.DzienZmiany);
		}

		/// <summary>
		/// Emits one iif term per entry, joined by '+', so at most one term yields its description
		/// and the others yield ''. An empty list returns "".
		/// </summary>
		public string WyrazenieColumnExpression(string nazwakolumny) {
			string s = "";
			int i = 0;
			foreach(SposobUstaleniaWymiaruStazu sp in this) {
				s += "iif ( " + nazwakolumny + "='" + sp.Symbol.ToString() + "','" + sp.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
