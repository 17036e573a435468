// A used or remaining absence limit of a year: days, hours, and days taken "on demand"
// (result of the absence limit computations of KP, CntrlAbsencje).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura limitu absencji (wykorzystanego lub pozostałego) w roku.
	/// </summary>
	public struct KPLimitAbsencji {
		/// <summary>Liczba dni.</summary>
		public decimal LimitDni { get; set; }
		/// <summary>Liczba godzin.</summary>
		public WymiarCzasuHMS LimitGodzin { get; set; }
		/// <summary>Liczba dni udzielonych na żądanie.</summary>
		public decimal LimitDniNZ { get; set; }
	}
}
