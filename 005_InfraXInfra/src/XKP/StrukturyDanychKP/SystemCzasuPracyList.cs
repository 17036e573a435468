/*
 * Holds all eight working-time systems in a fixed order, with a renderer that turns them into an
 * iif expression over the SystemCzasuPracy column.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class SystemCzasuPracyList : ArrayList {
		public SystemCzasuPracyList() : base() {
			this.Add(SystemCzasuPracy.Ciagly);
			this.Add(SystemCzasuPracy.Normalny);
			this.Add(SystemCzasuPracy.Przerywany);
			this.Add(SystemCzasuPracy.Rownowazny);
			this.Add(SystemCzasuPracy.Skrocony);
			this.Add(SystemCzasuPracy.SkroconyTydzien);
			this.Add(SystemCzasuPracy.Weekendowy);
			this.Add(SystemCzasuPracy.Zadaniowy);
		}

		/// <summary>
		/// Each term yields its description only when the column equals that symbol, so the '+'
		/// chain gives one description, or '' for an unmatched value.
		/// </summary>
		public string WyrazenieColumnExpression() {
			string s = "";
			int i = 0;
			foreach(SystemCzasuPracy sys in this) {
				s += "iif ( SystemCzasuPracy='" + sys.Symbol.ToString() + "','" + sys.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
