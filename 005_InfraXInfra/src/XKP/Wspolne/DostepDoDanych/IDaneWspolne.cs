// Dostęp do danych wspólnych modułu KP (czas serwera bazy); CntrlAbsencje bierze go z IoC
// (RejestracjaInstancjiIoC), implementacja: DaneWspolne. Brakował w częściach.
using System;

namespace Infra.XInfra.XKP.Wspolne.DostepDoDanych
{
	public interface IDaneWspolne
	{
		/// <summary>Data i czas serwera bazy danych.</summary>
		DateTime DajDateCzasSerwera();
	}
}
