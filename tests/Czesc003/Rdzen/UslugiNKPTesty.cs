// Test rejestracji usług NKP w IoC przez start programu (Infra.KP.Konfiguracja.RejestracjaInstancjiIoC, [InitUpr]):
// po inicjacji menu zadania, które pytają IoC o logikę i dostęp do danych kadr, dostają obiekty programu
// pracujące na bazie startu. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Konfiguracja;
using Infra.KP.Wspolne.Logika;
using Infra.Start;
using Infra.Testy;
using Infra.XInfra.XKP.Wspolne.DostepDoDanych;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class UslugiNKPTesty
	{
		[Fact]
		public void StartRejestrujeUslugiNKPWIoC()
		{
			DostepBd baza = Baza.Dostep();
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			new MenuProgramu(baza, u, typeof(RejestracjaInstancjiIoC).Assembly).Inicjuj();

			Assert.IsType<CntrlKPWspolne>(IoC.DajObiekt<ICntrlKPWspolne>());
			Assert.IsType<CntrlZatrudnienie>(IoC.DajObiekt<ICntrlZatrudnienie>());
			Assert.IsType<CntrlAbsencje>(IoC.DajObiekt<ICntrlAbsencje>());
			Assert.IsType<CntrlHarmonogramy>(IoC.DajObiekt<ICntrlHarmonogramy>());
			DateTime serwer = IoC.DajObiekt<IDaneWspolne>().DajDateCzasSerwera();
			Assert.True(Math.Abs((serwer - DateTime.Now).TotalMinutes) < 5);
		}
	}
}
