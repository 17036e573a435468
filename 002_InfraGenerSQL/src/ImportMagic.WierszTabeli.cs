/*
 * Gives the import form's data classes a shared database and permission object, builds data-access
 * and logic objects on the same pair, and reads imported table rows as typed values.
 * PrzypiszBazeiUprawnienia hands baza and upr to static FK and X classes. Each factory method
 * creates a new object from baza or upr as they are at the moment of the call. WierszTabeli wraps
 * one DataRow; its readers trim text, strip slashes from numbers and turn day/month/year dates
 * into year-month-day before parsing.
 */
using Infra.NFK;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infra.GenerSQL {
    public partial class ImportMagic : Form {

		/// <summary>
		/// Np. dla FK i XInfra
		/// </summary>
		void PrzypiszBazeiUprawnienia() {
			// Each FK class receives both the database and the permissions object, always in the
			// same pairwise order.
			FKDekrety.SetBaza(baza);
			FKDekrety.SetUprawnienia(upr);
			FKDekretyWaluta.SetBaza(baza);
			FKDekretyWaluta.SetUprawnienia(upr);
			FKDokNag.SetBaza(baza);
			FKDokNag.SetUprawnienia(upr);
			FKDowNag.SetBaza(baza);
			FKDowNag.SetUprawnienia(upr);
			FKDokNagWaluta.SetBaza(baza);
			FKDokNagWaluta.SetUprawnienia(upr);
			FKDokKontrahenci.SetBaza(baza);
			FKDokKontrahenci.SetUprawnienia(upr);
			FKDokVat.SetBaza(baza);
			FKDokVat.SetUprawnienia(upr);
			FKDokPoz.SetBaza(baza);
			FKDokPoz.SetUprawnienia(upr);
			FKDokPozWaluta.SetBaza(baza);
			FKDokPozWaluta.SetUprawnienia(upr);
			FKDokumenty.SetBaza(baza);
			FKDokumenty.SetUprawnienia(upr);


			XSlKth.SetBaza(baza);
			XSlKth.SetUprawnienia(upr);
			XSlMiast.SetBaza(baza);
			XSlMiast.SetUprawnienia(upr);
			XTabVat.SetBaza(baza);
			XTabVat.SetUprawnienia(upr);
			XModuly.SetBaza(baza);
			XModuly.SetUprawnienia(upr);
			XOkresyModuly.SetBaza(baza);                    // dla statycznej potrzebne podstawienie bazy
			XGrKthNag.SetBaza(baza);
			XGrKthNag.SetUprawnienia(upr);
			XGrSyKth.SetBaza(baza);
			XGrSyKth.SetUprawnienia(upr);
		}

		/// <summary>
		/// Nothing is cached: each call returns a fresh instance bound to the current baza or upr
		/// field.
		/// </summary>
		Infra.XInfra.Wspolne.ITransakcjaBD TransakcjaBd() { return new Infra.XInfra.Wspolne.TransakcjaBDDostepBd(baza); }
		Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneHarmonogramy DaneHarmonogramy() { return new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneHarmonogramy(baza); }
		Infra.KP.Kadry.KPEKP.DostepDoDanych.IDaneAbsencje DaneAbsencje() { return new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(baza); }
		Infra.KP.Kadry.KPZATR.DostepDoDanych.IDaneZatrudnienie DaneZatrudnienie() { return new Infra.KP.Kadry.KPZATR.DostepDoDanych.DaneZatrudnienie(baza); }
		Infra.KP.Kadry.KPEKP.Logika.ICntrlHarmonogramy CntrlHarmonogramy() { return new Infra.KP.Kadry.KPEKP.Logika.CntrlHarmonogramy(upr); }
		/// <summary>
		/// The control gets its own new DaneAbsencje and does not share an instance returned by
		/// DaneAbsencje().
		/// </summary>
		Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje CntrlAbsencje() { return new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(upr, new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(baza)); }


        /// <summary>
        /// Column indexes go straight to the DataRow indexer, so an out-of-range index throws
        /// rather than returning a default.
        /// </summary>
        public class WierszTabeli {
			DataRow rowT;

			public WierszTabeli(DataRow rw) {
				rowT = rw;
			}
			public DataRow Rw { get { return rowT; } }


			public string ColS(int nrOd1) {
				// A DBNull cell also ends up as an empty string, because DBNull.ToString returns
				// one.
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString().Trim();
				return c;
			}
			public string ColS(int nrOd1, int maxdlugosc) {
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString().Trim();
				// Padding before Substring keeps short values from throwing: with maxdlugosc 4,
				// "ABCDEF" becomes "ABCD" and "AB" stays "AB".
				c = c.PadRight(maxdlugosc).Substring(0, maxdlugosc).Trim();
				return c;
			}
			public string ColS(int nrOd1, bool bezTrim) {
				// With bezTrim true, leading and trailing spaces are kept as stored.
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString();        //bez Trim!
				if (!bezTrim)
					c = c.Trim();
				return c;
			}
			public string ColS(string nazwaKolumny) {
				// An unknown column name makes the indexer throw, which is caught and turned into
				// ""; this overload does not trim.
				try {
					string c = rowT[nazwaKolumny].ToString();
					return c;
				} catch {
					return "";
				}
			}
			/// <summary>
			/// Zwraca string z wypełnieniem zerami z lewej do określonej długości. 
			/// Przydatny np.dla kartotek, gdzie część identyfikatora jest numeryczna
			///   ale w systemie docelowym jest identyfikator jest stringiem
			/// </summary>
			public string ColSZ(int nrOd1, int dlugosc) {
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString();
				// With dlugosc 5, " 42" becomes "00042"; values already longer are not cut.
				c = c.Trim().PadLeft(dlugosc, '0');
				return c;
			}

			public char ColC(int nrOd1) {
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString().Trim();
				// An empty or all-space cell yields the null character.
				if (c.Length > 0)
					return c[0];
				else
					return '\x0000';
			}

			public decimal ColN(int nrOd1) {
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString();
				// Slashes are dropped, so "1/234" parses as 1234; any parse failure gives zero,
				// the same as a real zero.
				if (c.Contains("/"))
					c = c.Replace("/", "");
				decimal d;
				if (!decimal.TryParse(c, out d))
					return decimal.Zero;
				return d;
			}

			public int ColI(int nrOd1) {
				string c = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString();
				if (c.Contains("/"))
					c = c.Replace("/", "");
				// Tracing the sample: cutting at the comma leaves "42.000000", cutting at the dot
				// leaves "42", which parses as 42.
				if (c.Contains(","))          // cos takiego:	42.000000,0000000,0000000
					c = c.Remove(c.IndexOf(","));
				if (c.Contains("."))
					c = c.Remove(c.IndexOf("."));
				int d = 0;
				if (!int.TryParse(c, out d))
					return 0;
				return d;
			}

			public bool ColB(int nrOd1) {
				// Only a value whose first non-space letter is t or T gives true; every other
				// letter gives false.
				return rowT[nrOd1].ToString().ToUpper().Trim()[0] == 'T';               // True 'T', False 'N'
			}
			
			/// <summary>
			/// w tym miejscu zamiana daty
			/// </summary>
			public string ColD(int nrOd1) {
				string[] arr;
				string d = rowT[nrOd1] == null ? "" : rowT[nrOd1].ToString().Trim();
				// Spaces are removed first, so "05 / 03 / 2021" and "05/03/2021" are treated
				// alike.
				d = d.Replace(" ", "");
				if (d == "//") return "";
				else if (d == "") return "";
				else {
					// "05/03/2021" splits into day, month and year and becomes "2021-03-05".
					arr = d.Split('/');
					d = arr[2] + "-" + arr[1] + "-" + arr[0];					// w tym miejscu zamiana daty z polskiej na angielską (bo w formatkach i tak pozniej leci w obie strony do różnych formatów
					return d;
				}
			}
			
			public DateTime ColDD(int nrOd1) {                      // definicję daty w Infralib daj w którymś tym miejscu do obsługi daty od 1-1-1000 do 31-12-3999
				DateTime d = DateTime.Now;
				// Unparsable values and years up to 1753 both fall back to XKPConst.DataMinimalna.
				if (DateTime.TryParse(ColD(nrOd1), out d)) {
					if (d.Year > 1753)                             // SqlDateTime.MinValue:
						return d;
					else
						return Infra.XInfra.XKP.XKPConst.DataMinimalna;
				} else return Infra.XInfra.XKP.XKPConst.DataMinimalna;                           // SqlDateTime.MinValue
			}
			
			public DateTime? ColDDNull(int nrOd1) {                      // definicję daty w Infralib daj w którymś tym miejscu do obsługi daty od 1-1-1000 do 31-12-3999
				DateTime d = DateTime.Now;
				// A failed TryParse leaves d at DateTime.MinValue, year 1, so it returns null, as
				// do years outside 1754 to 2100.
				DateTime.TryParse(ColD(nrOd1), out d);
				if (d.Year < 1754)
					return null;
				else if (d.Year > 2100)
					return null;
				else
					return d;                           // SqlDateTime.MinValue
			}

		}

	}
}
