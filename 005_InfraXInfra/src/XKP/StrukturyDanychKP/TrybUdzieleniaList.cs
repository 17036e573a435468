/*
 * Lists the four non-blank ways of granting and renders them as an iif expression over a column
 * the caller names.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TrybUdzieleniaList : ArrayList {
		public TrybUdzieleniaList() : base() {
			this.Add(TrybUdzielenia.Oddelegowanie);
			this.Add(TrybUdzielenia.Plan);
			this.Add(TrybUdzielenia.Wniosek);
			this.Add(TrybUdzielenia.TelZadanie);
		}
		
		/// <summary>
		/// The blank mode is not in the list, so a blank column value matches no term and yields
		/// ''.
		/// </summary>
		public string WyrazenieColumnExpression(string columnname) {
			string s = "";
			int i = 0;
			foreach(TrybUdzielenia sys in this) {
				s += "iif(" + columnname + "='" + sys.Symbol.ToString() + "','" + sys.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
