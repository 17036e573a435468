/*
 * Mutable fraction. DecimalValue divides the numerator by the denominator, so 3/4 gives 0.75 and a
 * zero denominator gives 0; its setter passes this struct by ref to XKPMath.Fraction.
 */
using Infra.XInfra.XKP.Pomocnicze;
	
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for UlamekZwykly.
	/// </summary>
	public struct UlamekZwykly {
		public int Licznik;
		public int Mianownik;
		public UlamekZwykly Default() { Licznik=Mianownik=1; return this; }
		public decimal DecimalValue { 
			get {
				if (Mianownik==0) return decimal.Zero; else return decimal.Divide(Licznik, Mianownik);  
			}
			set { 
				XKPMath.Fraction(value, ref this);
			}
		}
	}
}
