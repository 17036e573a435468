// Working time of a period: the number of working days and the working hours in them
// (result of the calendar/absence computations of KP).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura dni i godzin roboczych okresu.
	/// </summary>
	public struct DniGodzRobocze {
		/// <summary>Liczba dni roboczych.</summary>
		public int DniRobocze;
		/// <summary>Godziny robocze.</summary>
		public WymiarCzasuHMS GodzinyRobocze;
	}
}
