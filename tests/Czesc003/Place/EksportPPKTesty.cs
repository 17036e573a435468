// Test zadań "Eksport dokumentów zgłoszeniowych PPK" i "Eksport składek do PPK" części 003
// (Infra.KP.PPK.CntrlExportImport): menu programu zna obie pozycje, zgłoszenia wymagają prawa
// ZUS-EKSPORT-ZGLOSZENIA, a wywołanie tworzy kontroler na okresie firmy dzisiejszej daty.
// Baza: 000_Infra/baza.sh.
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PPK;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class EksportPPKTesty
	{
		readonly DostepBd baza = Baza.Dostep();

		Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void MenuWywolujeEksportyPPK()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("ZUS"), typeof(CntrlExportImport).Assembly);
			var pozycje = menu.DajPozycje().Where(p => p.Klasa == typeof(CntrlExportImport)).ToDictionary(p => p.Metoda.Name);
			Assert.Equal("Eksport dokumentów zgłoszeniowych PPK", pozycje["PPK_Zgloszenie"].Opis);
			Assert.Equal("Eksport składek do PPK", pozycje["PPK_Skladki"].Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlExportImport).Assembly).CzyDozwolona(pozycje["PPK_Zgloszenie"]));

			menu.Inicjuj();
			menu.Wywolaj(pozycje["PPK_Zgloszenie"], null);
			menu.Wywolaj(pozycje["PPK_Skladki"], null);
		}
	}
}
