// Testy zadań struktur organizacyjnych: "List struktur organizacyjnych - kadry" (CntrlXSOUser.PokazModeleNKP;
// wpisy emat i finansówka idą tą samą drogą, PokazModeleDlaModulu) i "Wykaz wszystkich struktur organizacyjnych"
// (CntrlXSOWykaz.PokazWykazWszystkich): start programu (MenuProgramu) uruchamia zadanie, okno pokazuje modele
// okresu z bazy; oraz reguły, na których stoją statystyki KP: modele modułu, których segmenty są wśród
// podanych słowników, i opis węzła (kod i nazwa elementu słownika). Test używa własnego okresu i usuwa
// swoje wiersze na końcu. Okna potrzebują ekranu (DISPLAY, Xvfb).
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
	public class StrukturyOrganizacyjneTesty : IDisposable
	{
		const int OkresTestu = 9733;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		public StrukturyOrganizacyjneTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			prawa.Rows.Add("HR", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			foreach (Type t in new[] { typeof(XSOWykaz), typeof(XSOUser), typeof(XSOModel), typeof(XSlowSO), typeof(XFirmaCechy) })
			{
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
				t.GetMethod("SetUprawnienia").Invoke(null, new object[] { upr });
			}
			UstawOkres();
			Usun();
			new XSOWykaz(901, OkresTestu, "NKP", "Model testowy", "S", "TESTER", DateTime.Now).Dopisz();
			new XSOWykaz(902, OkresTestu, "NKP", "Model roboczy", "R", "TESTER", DateTime.Now).Dopisz();
			new XSOUser(OkresTestu, 901, '0', "NKP", "TESTER", DateTime.Now).Dopisz();
			new XSOUser(OkresTestu, 902, '1', "NKP", "TESTER", DateTime.Now).Dopisz();
			new XSOModel(901, OkresTestu, 1, 'X', "SPI", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			new XSOModel(902, OkresTestu, 1, 'X', "SPI", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			new XSOModel(902, OkresTestu, 2, 'X', "ZZZ", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			new XSlowSO { sySlow = "SPI", okresO = OkresTestu, kod = "K1", nazwaSkr = "Dział testowy", opis = "", wirtualny = false, oper = "TESTER", dataCzas = DateTime.Now }.Dopisz();
		}

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			foreach (string tabela in new[] { "XSOWykaz", "XSOUser", "XSOModel", "XSODef", "XSlowSO" })
				baza.PolBezW("delete from " + tabela + " where OkresO=@0", OkresTestu, DbType.Int32, 4);
		}

		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		List<string> Uruchom<T>(Type klasa, string opis, params string[] kolumny) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, klasa.Assembly);
			menu.Inicjuj();
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Opis == opis);
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value))));
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return wiersze;
		}

		[Fact]
		public void ZadanieZMenuPokazujeModeleKadr()
		{
			List<string> wiersze = Uruchom<FrmXSOUserWykaz>(typeof(CntrlXSOUser), "List struktur organizacyjnych - kadry", "NrDef", "NzDefSO", "TypSlownie", "StatusSlownie");
			Assert.Equal(new[] { "901/Model testowy/Podstawowy/Skończony", "902/Model roboczy/Alternatywny/Roboczy" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZadanieZMenuPokazujeWykazWszystkichModeli()
		{
			List<string> wiersze = Uruchom<FrmXSOWykaz>(typeof(CntrlXSOWykaz), "Wykaz wszystkich struktur organizacyjnych", "NrDef", "NzDefSO", "StatusSlownie");
			Assert.Equal(new[] { "901/Model testowy/Skończony", "902/Model roboczy/Roboczy" }, wiersze.ToArray());
		}

		[Fact]
		public void ModeleZSegmentamiZListyIOpisWezla()
		{
			Assert.Equal(new[] { 901 }, CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami("NKP", OkresTestu, "SPI", "XZA"));
			Assert.Equal(new[] { 901, 902 }, CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami("NKP", OkresTestu, "SPI", "ZZZ"));
			Assert.Equal("K1 Dział testowy", CntrlXSODef.DajUchwyt(upr).DajOpisWezla("SPI", "K1", OkresTestu));
			Assert.Equal("K9", CntrlXSODef.DajUchwyt(upr).DajOpisWezla("SPI", "K9", OkresTestu));
		}
	}
}
