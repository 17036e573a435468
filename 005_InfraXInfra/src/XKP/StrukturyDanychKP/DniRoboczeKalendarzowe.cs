// Working and calendar days of the absences of a key in a month (result of
// CntrlAbsencje.DajCzasKluczAbs).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura dni roboczych i kalendarzowych.
	/// </summary>
	public struct DniRoboczeKalendarzowe {
		/// <summary>Liczba dni roboczych.</summary>
		public int DniRobocze { get; set; }
		/// <summary>Liczba dni kalendarzowych.</summary>
		public int DniKalendarzowe { get; set; }
	}
}
