/*
 * Holds contract type lists. TypUmowyList contains all four shared types and renders an iif
 * expression over the TypUmowy column, while TypUmowyCywilList contains the three non-employment
 * types and has no renderer.
 */
using System;
using System.Collections;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypUmowyList : System.Collections.ArrayList {
		public TypUmowyList() 
			: base() {
				this.Add(StrukturyDanychKP.TypUmowy.UmowaOPrace);
				this.Add(StrukturyDanychKP.TypUmowy.UmowaZlecenie);
				this.Add(StrukturyDanychKP.TypUmowy.UmowaODzielo);
				this.Add(StrukturyDanychKP.TypUmowy.UmowaCywilnoprawna);
		}
		public string WyrazenieColumnExpression() {
			string s = "";
			int i = 0;
			foreach(TypUmowy sz in this) {
				// Symbol is a char, so ToString gives the single digit that is compared with the
				// column.
				s += "iif ( TypUmowy='" + sz.Symbol.ToString() + "','" + sz.Opis + "','')";
				if (i + 1 < this.Count) s += "+";
				i++;
			}
			return s;
		}
	}
	public class TypUmowyCywilList : System.Collections.ArrayList {
		public TypUmowyCywilList() 
			: base() {
				this.Add(StrukturyDanychKP.TypUmowy.UmowaZlecenie);
				this.Add(StrukturyDanychKP.TypUmowy.UmowaODzielo);
				this.Add(StrukturyDanychKP.TypUmowy.UmowaCywilnoprawna);
		}
	}
}
