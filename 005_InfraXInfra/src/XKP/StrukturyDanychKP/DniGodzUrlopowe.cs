// Leave time of a period: leave days (fractions when counted in hours) and the working hours in
// them (result of CntrlAbsencje.KPKalCzasUrlop).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura dni i godzin urlopowych okresu.
	/// </summary>
	public struct DniGodzUrlopowe {
		/// <summary>Liczba dni urlopowych.</summary>
		public decimal DniUrlopowe { get; set; }
		/// <summary>Godziny robocze.</summary>
		public WymiarCzasuHMS GodzinyRobocze { get; set; }
	}
}
