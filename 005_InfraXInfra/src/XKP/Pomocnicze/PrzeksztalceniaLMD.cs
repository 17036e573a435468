// Wymiar okresu od-do w latach, miesiącach i dniach (LLMMDD) - wołane przez okna zatrudnienia (stażu z okresu umowy,
// urlop proporcjonalny); liczy go WymiarCzasuLMD.
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Pomocnicze
{
	public static class PrzeksztalceniaLMD
	{
		/// <summary>Wymiar okresu od dataOd do dataDo w latach, miesiącach i dniach.</summary>
		public static WymiarCzasuLMD ObliczenieLMD(DateTime dataOd, DateTime dataDo)
		{
			return new WymiarCzasuLMD(dataOd, dataDo);
		}
	}
}
