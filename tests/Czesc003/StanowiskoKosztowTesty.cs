// Test przydziału umowy do konta i stanowiska kosztów (KPKUPiCStKosz), na którym opierają się
// listy płac i przelewy (CntrlListaPlac, CntrlKPPla): obowiązuje ostatni przydział z datą zmiany
// nie późniejszą niż dzień. Wiersze własne testu: osoba 900321. Baza: 000_Infra/baza.sh.
using System;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class StanowiskoKosztowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun() { baza.PolBezW("delete from KPKUPiCStKosz where NrEwid=900321"); }

		public StanowiskoKosztowTesty()
		{
			Usun();
			KPKUPiCStKosz.SetBaza(baza);
			KPKUPiCStKosz.SetUprawnienia(null);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ObowiazujeOstatniPrzydzialDoDnia()
		{
			new KPKUPiCStKosz(900321, '1', "T/1", 1, new DateTime(2024, 1, 1), "501-01", "Z1", "ST1", "", "TEST", DateTime.Now).Dopisz();
			new KPKUPiCStKosz(900321, '1', "T/1", 1, new DateTime(2024, 5, 1), "502-02", "Z1", "ST2", "ZL9", "TEST", DateTime.Now).Dopisz();

			Assert.Null(KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900321, '1', "T/1", new DateTime(2023, 12, 31)));
			KPKUPiCStKosz marzec = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900321, '1', "T/1", new DateTime(2024, 3, 31));
			Assert.Equal("501-01", marzec.kontoKosztow);
			Assert.Equal("ST1", marzec.syStan);
			KPKUPiCStKosz maj = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(new UmowaIdentyfikator(900321, TypUmowyEnum.UmowaOPrace, "T/1"), new DateTime(2024, 5, 31));
			Assert.Equal("502-02", maj.kontoKosztow);
			Assert.Equal("ZL9", maj.syZlec);
			Assert.Equal("TEST", maj.oper);
		}
	}
}
