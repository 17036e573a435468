// Time texts of the KP hour columns: hours kept as H.MM (7.30 = 7 h 30 min, the form of KPKalenDaty.GodzNom) and
// hours kept as a decimal value (7.5 = 7 h 30 min, the sums of the calendar schedule), both shown as "7:30".
using System;

namespace Infra.XInfra.XKP.Pomocnicze
{
	public static class PrzeksztalceniaXKPTime
	{
		/// <summary>Czas zapisany jako godziny.minuty (7.30) w postaci "7:30".</summary>
		public static string DecimalTimeInTimeString(decimal czas)
		{
			decimal wartosc = Math.Abs(czas);
			decimal godziny = Math.Truncate(wartosc);
			int minuty = (int)Math.Round((wartosc - godziny) * 100m);
			return (czas < 0 ? "-" : "") + godziny.ToString("0") + ":" + minuty.ToString("00");
		}

		/// <summary>Liczba godzin (7.5) w postaci "7:30".</summary>
		public static string DecimalValueInTimeString(decimal wartosc)
		{
			int minuty = (int)Math.Round(Math.Abs(wartosc) * 60m);
			return (wartosc < 0 ? "-" : "") + (minuty / 60).ToString("0") + ":" + (minuty % 60).ToString("00");
		}
	}
}
