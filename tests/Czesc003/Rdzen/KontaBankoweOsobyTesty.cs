// Test reguły zakładki kont bankowych kartoteki osobowej (XKOPBank.XKOPBankPriorytetNumer, procedura
// 000_Infra/sql/060_kp.sql): rachunek przeniesiony na priorytet dostaje go, a pozostałe rachunki osoby zachowują
// dotychczasową kolejność na kolejnych wolnych priorytetach. Wiersze własne testu: rejestr 'T9B'. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KontaBankoweOsobyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public KontaBankoweOsobyTesty()
		{
			Dispose();
			XKOPBank.SetBaza(baza);
			int priorytet = 0;
			foreach (string rachunek in new[] { "T9-A", "T9-B", "T9-C" })
				new XKOPBank(99771, "T9B", rachunek) { nrBanku = "", syWaluty = "PLN", syKraj = "PL", priorytet = priorytet++, kodSklad = "",
					nazwaRach = "", oper = "TEST", odDnia = new DateTime(2026, 1, 1), dataCzas = DateTime.Now }.Dopisz();
		}

		public void Dispose() { baza.PolBezW("delete from XKOPBank where SySlow='T9B'"); }

		[Fact]
		public void PrzeniesionyRachunekDostajePriorytetAPozostaleZachowujaKolejnosc()
		{
			DataTable dt = XKOPBank.XKOPBankPriorytetNumer("T9B", 99771, "T9-C", 0, null);

			Assert.Equal(new[] { "T9-C:0", "T9-A:1", "T9-B:2" },
				dt.Rows.Cast<DataRow>().Select(r => r["Rachunek"] + ":" + r["Priorytet"]).ToArray());
		}
	}
}
