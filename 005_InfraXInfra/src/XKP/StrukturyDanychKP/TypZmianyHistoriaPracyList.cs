/*
 * Holds all six work-history change types in an order that differs from their declaration, and
 * renders them as an iif expression over a field the caller names.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TypZmianyHistoriaPracyList.
	/// </summary>
	public class TypZmianyHistoriaPracyList : ArrayList {
		public TypZmianyHistoriaPracyList() : base() {
			this.Add(TypZmianyHistoriaPracy.Aneks);
			this.Add(TypZmianyHistoriaPracy.Kalendarz);
			this.Add(TypZmianyHistoriaPracy.Place);
			this.Add(TypZmianyHistoriaPracy.Umowa);
			this.Add(TypZmianyHistoriaPracy.ZakonczenieUmowy);
			this.Add(TypZmianyHistoriaPracy.Zawieszona);
		}
		/// <summary>
		/// Terms appear in list order. Symbols are distinct, so at most one term matches any given
		/// value, and the order does not change the displayed text.
		/// </summary>
		public string WyrazenieColumnExpression(string nazwapola) {
			string s = "";
			int i = 0;
			foreach(TypZmianyHistoriaPracy sz in this) {
				s += "iif ( " + nazwapola + "='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
