/*
 * Lists both record origins and renders them over the fixed TypZapisu column, giving an iif term
 * for '0' and one for '1', joined by '+'.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypZapisuList : ArrayList {
		public TypZapisuList() 
			: base() {
				this.Add(TypZapisu.ModyfUzytk);
				this.Add(TypZapisu.Generowanie);
		}

		public string WyrazenieColumnExpression() {
			string s = "";
			int i = 0;
			foreach(TypZapisu sz in this) {
				s += "iif ( TypZapisu='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
