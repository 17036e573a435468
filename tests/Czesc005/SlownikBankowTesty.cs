// Test zadania "Saper - Słownik banków" (Infra.XInfra.CntrlXSlBank.PokazSlownik): start programu
// (MenuProgramu) znajduje i uruchamia zadanie, okno FrmXSlBank pokazuje banki z bazy wraz z nazwą
// miejscowości; oraz reguła wyszukania banku po numerze rachunku wg wzoru konta. Test dopisuje
// własną miejscowość i własne banki (numery losowe) do bazy z 000_Infra/baza.sh i usuwa je na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class SlownikBankowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly string kraj;
		readonly string nrBanku;
		readonly int nrMiasta;

		public SlownikBankowTesty()
		{
			baza = Baza.Dostep();
			upr = DajUprawnienia();
			XSlBank.SetBaza(baza);
			XSlBank.SetUprawnienia(upr);
			XSlMiast.SetBaza(baza);

			Random los = new Random();
			kraj = "T" + (char)('A' + los.Next(26)) + (char)('A' + los.Next(26));
			nrBanku = los.Next(10000000, 99999999).ToString();
			nrMiasta = 30000 + los.Next(2000);
			baza.PolBezW("delete from XSlMiast where NrMiasta=@0", nrMiasta, DbType.Int16, 2);
			new XSlMiast(nrMiasta, "Testowo", 0, XSlMiast.ObliczNazwaKlucz("Testowo"), kraj, "", "", 'M', "TESTER", DateTime.Now).Dopisz();
			new XSlBank(nrBanku, kraj, "Bank Testowy", "", "BANK TEST", "xxBBBBBBBBxxxxxxxxxxxxxxxx", "TESTPLPW", "00-001",
				nrMiasta, "Prosta", "1", "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XSlBank where SyKraj=@0", kraj, DbType.AnsiString, kraj.Length);
			baza.PolBezW("delete from XSlMiast where NrMiasta=@0", nrMiasta, DbType.Int16, 2);
		}

		static Uprawnienia DajUprawnienia()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			return new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
		}

		[Fact]
		public void ZadanieZMenuPokazujeBankiZMiejscowoscia()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlBank).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlBank) && p.Opis == "Saper - Słownik banków");

			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlBank okno = Application.OpenForms.OfType<FrmXSlBank>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["NrBanku"].Value + "/" + r.Cells["NazwaSkr"].Value + "/" + r.Cells["NMiasta"].Value);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			Assert.Contains(nrBanku + "/BANK TEST/Testowo", wiersze);
		}

		[Fact]
		public void BankZnajdowanyPoNumerzeRachunkuWgWzoruKonta()
		{
			// Wzór "xxBBBBBBBBxx..." bierze 8 cyfr od trzeciej: numer banku z rachunku NRB.
			string rachunek = "12 " + nrBanku.Substring(0, 4) + " " + nrBanku.Substring(4) + "00 0000 0000 0000 0000";
			XSlBank bank = CntrlXSlBank.WyszukanieBankuWgNrRach(rachunek, kraj);
			Assert.NotNull(bank);
			Assert.Equal(nrBanku, bank.nrBanku);
			Assert.Equal(nrMiasta, bank.nrMiasta);

			Assert.Null(CntrlXSlBank.WyszukanieBankuWgNrRach("12 9999 9999 00 0000 0000 0000 0000", kraj));
		}
	}
}
