// Test zestawów dokumentów do umowy (KPZDokU) i słownika rodzajów umów (KPSlUmowy), na których
// stoi okno "Zestawy dokumentów do umowy" (CntrlKPZDokU): zestaw istnieje dla swojego klucza
// (typ umowy, rodzaj umowy, system wynagradzania), odczyt daje tylko jego dokumenty wg typu
// dokumentu, usunięcie dokumentu kończy zestaw; rodzaj umowy odczytany po typie i kodzie daje
// nazwę i status. Wiersze własne testu: rodzaje 'T9Z...', systemy 'T9S...'. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Kadry.KPZDOKU;
using Infra.KP.Slowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZestawyDokumentowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			baza.PolBezW("delete from KPZDokU where KodUmowy like 'T9Z%'");
			baza.PolBezW("delete from KPSlUmowy where Kod like 'T9Z%'");
		}

		public ZestawyDokumentowTesty()
		{
			Usun();
			KPZDokU.SetBaza(baza);
			KPZDokU.SetUprawnienia(null);
			KPSlUmowy.SetBaza(baza);
			KPSlUmowy.SetUprawnienia(null);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZestawNalezyDoSwojegoKluczaIKonczySieZOstatnimDokumentem()
		{
			new KPZDokU("1", "T9Z1", "T9S1", "U", "UMOWA_PR") { oper = "TEST" }.Dopisz();
			new KPZDokU("1", "T9Z1", "T9S1", "A", "ANEKS_PR") { oper = "TEST" }.Dopisz();
			new KPZDokU("1", "T9Z1", "T9S2", "U", "UMOWA_AK") { oper = "TEST" }.Dopisz();

			Assert.True(KPZDokU.CzyIsteniejeZestawDokumentow("1", "T9Z1", "T9S1"));
			Assert.False(KPZDokU.CzyIsteniejeZestawDokumentow("2", "T9Z1", "T9S1"));

			DataSet ds = KPZDokU.DajWszystkoKodUmowySysWynagrTypUmowy(new DataSet(), "T9Z1", "T9S1", "1");
			Assert.Equal(new[] { "A ANEKS_PR", "U UMOWA_PR" },
				ds.Tables["KPZDokU"].Rows.Cast<DataRow>().Select(r => KPZDokU.DataRow2KPZDokU(r)).Select(d => d.typDok + " " + d.symbolDok).ToArray());

			new KPZDokU("1", "T9Z1", "T9S2", "U", null).Usun();
			Assert.False(KPZDokU.CzyIsteniejeZestawDokumentow("1", "T9Z1", "T9S2"));
			Assert.True(KPZDokU.CzyIsteniejeZestawDokumentow("1", "T9Z1", "T9S1"));
		}

		[Fact]
		public void RodzajUmowyOdczytanyPoTypieIKodzie()
		{
			new KPSlUmowy { typUmowy = '1', kod = "T9Z1", nazwa = "Na czas nieokreślony", statusZatrud = "P", sposNumeracji = ' ', oper = "TEST" }.Dopisz();
			new KPSlUmowy { typUmowy = '2', kod = "T9Z1", nazwa = "Umowa zlecenia", statusZatrud = " ", sposNumeracji = ' ', oper = "TEST" }.Dopisz();

			Assert.True(KPSlUmowy.CzyIstnieje('1', "T9Z1"));
			Assert.False(KPSlUmowy.CzyIstnieje('1', "T9Z9"));
			Assert.Equal("Umowa zlecenia", KPSlUmowy.DajNazwe('2', "T9Z1"));
			Assert.Equal("", KPSlUmowy.DajNazwe('2', "T9Z9"));
			Assert.Equal("P", KPSlUmowy.DajObiekt('1', "T9Z1").statusZatrud);

			DataSet ds = KPSlUmowy.DajWszystkoTypUmowy(new DataSet(), "2");
			DataRow r = ds.Tables["KPSlUmowy"].Rows.Find(new object[] { "2", "T9Z1" });
			Assert.NotNull(r);
			Assert.Null(ds.Tables["KPSlUmowy"].Rows.Find(new object[] { "1", "T9Z1" }));

			KPSlUmowy u = KPSlUmowy.DajObiekt('1', "T9Z1");
			Assert.Equal("Na czas nieokreślony", new KPSlUmowy().I_PobierzOpis(u.I_DajKlucz()));
		}
	}
}
