/*
 * Holds both employment-contract kinds and renders them over a column the caller names. For
 * example, col gives iif(col='P','podstawowa','')+iif(col='D','dodatkowa','').
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypUmowyOPraceList : System.Collections.ArrayList {
		public TypUmowyOPraceList() 
			: base() {
				this.Add(StrukturyDanychKP.TypUmowyOPrace.Podstawowa);
				this.Add(StrukturyDanychKP.TypUmowyOPrace.Dodatkowa);
		}
		public string WyrazenieColumnExpression(string columnname) {
			string s = "";
			int i = 0;
			foreach(TypUmowyOPrace sz in this) {
				s += "iif(" + columnname + "='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
