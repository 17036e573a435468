/*
 * Holds all seven absence-limit change types, with Inne last, and renders them as an iif
 * expression over a field the caller names.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TypZmianyLimityAbsencjiList.
	/// </summary>
	public class TypZmianyLimityAbsencjiList : ArrayList {
		public TypZmianyLimityAbsencjiList() : base() {
			this.Add(TypZmianyLimityAbsencji.BOroku);
			this.Add(TypZmianyLimityAbsencji.Staz);
			this.Add(TypZmianyLimityAbsencji.Umowa);
			this.Add(TypZmianyLimityAbsencji.Aneks);
			this.Add(TypZmianyLimityAbsencji.ZakonczenieUmowy);
			this.Add(TypZmianyLimityAbsencji.Ekwiwalent);
			this.Add(TypZmianyLimityAbsencji.Inne);
		}
		/// <summary>
		/// Inne's empty symbol produces the term iif ( f='','inne',''), so an empty field value
		/// shows "inne". Other values show their own description, or '' when nothing matches.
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
