/*
 * Stores a length of years, months and days in three ints. It can be built from explicit parts,
 * from a date's own components, or as the inclusive span between two dates. It converts to and
 * from two decimal forms and can add two lengths.
 */
using System;
using Infra.Typy;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for WymiarCzasuLMD.
	/// </summary>
	public struct WymiarCzasuLMD {
		private int lata;
		private int miesiace;
		private int dni;
		public int Lata        { get { return this.lata; } }
		public int Miesiace    { get { return this.miesiace; } }
		///<summary>Liczba miesięcy z roku (12 jeśli miesiace=0 i lata>0)</summary>
		public int MiesiaceZRoku { get { return this.miesiace==0 && this.lata>0? 12 : this.miesiace; } }
		public int Dni         { get { return this.dni; } }
		public WymiarCzasuLMD(int lata, int miesiace, int dni) {
			this.lata=lata;
			this.miesiace=miesiace;
			this.dni=dni;
		}
		public WymiarCzasuLMD(DateTime data) {
			this.lata    =data.Year;
			this.miesiace=data.Month;
			this.dni     =data.Day;
		}
		/// <summary>
		/// Adds a day to dataDo so the end date counts, and borrowed days use the length of
		/// dataOd's month. For example, 2020-01-31 to 2020-02-28 becomes Feb 29 minus Jan 31: days
		/// -2+31=29 with months 1-1=0, giving 00:00:29.
		/// </summary>
		public WymiarCzasuLMD(DateTime dataOd, DateTime dataDo) {
			DateTime ostatniDzienMiesiaca;
			// pierwsze obliczenia dla wyznaczenia dni miesiąca
			DateTime dataDoDzien00=new DateTime(dataOd.Year, dataOd.Month, 1);
			dataDoDzien00=dataDoDzien00.AddMonths(1);
			ostatniDzienMiesiaca = dataDoDzien00.AddDays(-1);
			dataDo=dataDo.AddDays(1); // dataDo jest _włącznie_
			this.lata    =dataDo.Year -dataOd.Year;
			this.miesiace=dataDo.Month-dataOd.Month;
			this.dni     =dataDo.Day  -dataOd.Day;
			if (this.dni<0) {
				this.dni+=ostatniDzienMiesiaca.Day;
				miesiace--;
			}
			if (this.miesiace<0) {
				this.miesiace+=12;
				this.lata--;
			}
		}
		public WymiarCzasuLMD(PrzedzialCzasu okres) : this(okres.DataOd.Value, okres.DataDo.Value) { }
		/// <summary>
		/// Writes each part as two digits separated by colons; for example, 1 year, 2 months and 3
		/// days gives 01:02:03.
		/// </summary>
		public override string ToString() { 
			return this.lata.ToString("00")+":"+this.miesiace.ToString("00")+":"+this.dni.ToString("00");
		}
		/// <summary>
		/// Years plus months/12, with days ignored; for example, 2 years 6 months gives 2.5. The
		/// setter truncates to whole years, rounds the remainder times 12 to the nearest month,
		/// carries 12 months into a year and clears days. For example, 1.99 gives 11.88 months,
		/// which rounds to 12 and becomes 2 years.
		/// </summary>
		public decimal DecimalLM { get { 
			return decimal.Add(this.lata, decimal.Divide(this.miesiace, (decimal)12));
		} set {
			int l=Convert.ToInt32(decimal.Truncate(value));
			int m=Convert.ToInt32(12*(value-l));
			if (m==12) { l++; m=0; }
			this.lata=l;
			this.miesiace=m;
			this.dni=0;
		} }
		/// <summary>
		/// Stores months in the hundredths, so 3 years 7 months gives 3.07, and the setter reads
		/// 3.07 back as 3 years and 7 months.
		/// </summary>
		public decimal WymiarLM { get { 
			return decimal.Add(this.lata, decimal.Divide(this.miesiace, (decimal)100));
		} set {
			this.lata=Convert.ToInt32(decimal.Truncate(value));
			this.miesiace=Convert.ToInt32(100*decimal.Subtract(value, this.lata));
			this.dni=0;
		} }
		/// <summary>
		/// Months are added through DecimalLM, so they carry into years; for example, 8 months plus
		/// 6 months gives 1 year 2 months. Days are summed with no carry.
		/// </summary>
		public static WymiarCzasuLMD operator+(WymiarCzasuLMD w1, WymiarCzasuLMD w2) { 
			WymiarCzasuLMD result= new WymiarCzasuLMD() { DecimalLM=w1.DecimalLM+w2.DecimalLM } ;
			result.dni=w1.dni+w2.dni;
			return result;
		}
	} // public struct WymiarCzasuLMD
}
