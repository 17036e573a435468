/*
 * Lists of employment statuses that render themselves as an iif expression over the StatusZatrud
 * column. The abstract base holds the rendering, and each subclass fills the list in its
 * constructor.
 */
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public abstract class StatusZatrudnieniaLista : System.Collections.ArrayList {
		/// <summary>
		/// The column name is fixed here. A '+' is added after every item but the last, so four
		/// items give three '+' signs.
		/// </summary>
		public string WyrazenieColumnExpression() {
			string s = "";
			int i = 0;
			foreach(StatusZatrudnienia sz in this) {
				s += "iif ( StatusZatrud='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
	/// <summary>
	/// Five statuses: every shared status except the outsider, O.
	/// </summary>
	public class StatusZatrudnieniaPelnaLista : StatusZatrudnieniaLista {
		public StatusZatrudnieniaPelnaLista()
			: base() {
				this.Add(StatusZatrudnienia.StatusZatrudnieniaAgent);
				this.Add(StatusZatrudnienia.StatusZatrudnieniaPracownik);
				this.Add(StatusZatrudnienia.StatusZatrudnieniaStazysta);
				this.Add(StatusZatrudnienia.StatusZatrudnieniaTymczasowy);
				this.Add(StatusZatrudnienia.StatusZatrudnieniaUczen);
		}
	}
	/// <summary>
	/// Same as the full list, but without the agent, A.
	/// </summary>
	public class StatusZatrudnieniaUmowyKPLista : StatusZatrudnieniaLista {
		public StatusZatrudnieniaUmowyKPLista() : base () {
			this.Add(StatusZatrudnienia.StatusZatrudnieniaPracownik);
			this.Add(StatusZatrudnienia.StatusZatrudnieniaStazysta);
			this.Add(StatusZatrudnienia.StatusZatrudnieniaTymczasowy);
			this.Add(StatusZatrudnienia.StatusZatrudnieniaUczen);
		}
	}
}
