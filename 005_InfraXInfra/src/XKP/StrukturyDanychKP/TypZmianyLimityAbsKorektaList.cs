/*
 * Lists the change types offered for absence-limit corrections: Staz, a new operator-correction
 * instance with the empty symbol, and BOroku.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypZmianyLimityAbsKorektaList : ArrayList {
		public TypZmianyLimityAbsKorektaList() : base() {
			this.Add(TypZmianyLimityAbsencji.Staz);
			this.Add(TypZmianyLimityAbsencji.Inne_opis_KorektaOperatora);
			this.Add(TypZmianyLimityAbsencji.BOroku);
		}
		/// <summary>
		/// The correction entry's symbol is empty, so its term, iif ( f='','korekta operatora',''),
		/// matches an empty field value.
		/// </summary>
		public string WyrazenieColumnExpression(string nazwapola) {
			string s = "";
			int i = 0;
			foreach(TypZmianyLimityAbsencji sz in this) {
				s += "iif ( " + nazwapola + "='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
