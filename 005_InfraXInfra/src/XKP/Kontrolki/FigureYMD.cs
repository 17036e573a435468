// Which parts (years, months, days) of a years-months-days value are shown; text form "YMD", "MD", ...
using System;
using System.ComponentModel;

namespace Infra.XInfra.XKP.Kontrolki {
	/// <summary>
	/// Składowe wartości lata-miesiące-dni pokazywane w kontrolce; postać tekstowa np. "YMD", "MD".
	/// </summary>
	[TypeConverter("Infra.XInfra.XKP.Kontrolki.FigureYMD_TypeConverter")]
	public struct FigureYMD {
		private bool years;
		private bool months;
		private bool days;
		public FigureYMD(bool years, bool months, bool days) {
			this.years = years;
			this.months = months;
			this.days = days;
		}
		public bool Years { get { return this.years; } set { this.years = value; } }
		public bool Months { get { return this.months; } set { this.months = value; } }
		public bool Days { get { return this.days; } set { this.days = value; } }
		/// <summary>Litery Y, M, D składowych pokazywanych, w tej kolejności.</summary>
		public override string ToString() {
			return (this.years ? "Y" : "") + (this.months ? "M" : "") + (this.days ? "D" : "");
		}
		/// <summary>Odczyt z postaci "YMD" (dowolny podzbiór liter, wielkość bez znaczenia); null lub "" - nic.</summary>
		public static FigureYMD Parse(string text) {
			string s = (text ?? "").ToUpper();
			return new FigureYMD(s.IndexOf('Y') >= 0, s.IndexOf('M') >= 0, s.IndexOf('D') >= 0);
		}
	}
}
