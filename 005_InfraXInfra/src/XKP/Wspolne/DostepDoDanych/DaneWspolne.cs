// Implementacja IDaneWspolne na połączeniu podanym przy rejestracji w IoC (RejestracjaInstancjiIoC).
using System;
using Infra.Bazy;

namespace Infra.XInfra.XKP.Wspolne.DostepDoDanych
{
	public class DaneWspolne : IDaneWspolne
	{
		private readonly DostepBd baza;

		public DaneWspolne(DostepBd baza) { this.baza = baza; }

		public DateTime DajDateCzasSerwera()
		{
			return baza.PolDajDateTime("select GetDate()");
		}
	}
}
