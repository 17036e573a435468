/*
 * Holds the three contract-ending modes, each a new instance taken from its property, and renders
 * them as an iif expression over the fixed TrybZakoncz column.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TrybZakonczUmowyLista.
	/// </summary>
	public class TrybZakonczUmowyLista : ArrayList {
		public TrybZakonczUmowyLista() {
			this.Add(TrybZakonczUmowy.TrybRozwiazanie);
			this.Add(TrybZakonczUmowy.TrybWygasniecie);
			this.Add(TrybZakonczUmowy.TrybInne);
		}
		/// <summary>
		/// With three items the result has three iif terms joined by two '+' signs.
		/// </summary>
		public string WyrazenieColumnExpression() {
			string s = "";
			int i = 0;
			foreach(TrybZakonczUmowy sz in this) {
				s += "iif ( TrybZakoncz='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
}
