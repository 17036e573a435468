// Testy karty czasu pracy części 003 z nadgodzinami za wolne (przycisk "Ewidencja czasu pracy" okna wyboru osób karty
// pracy z menu programu): zapis godzin nadliczbowych z przelicznikiem czasu wolnego, z którego nie odebrano jeszcze wolnego
// (jak dopisany w karcie), otwiera okno odbioru wolnego ze wskaźnikami i drukuje się na karcie; karta drukuje się też, gdy
// kalendarz umowy nie ma rozpisanego dnia po miesiącu; zamknięcie miesiąca liczy nadgodziny za wolne z karty; wydruk karty
// nie liczy gotowości do nadgodzin i drukuje pracę w niedzielę; okno harmonogramu pokazuje swoje przyciski w oknie; dni
// całodniowej absencji mają w karcie wpisy z jej numerem (liczone w absencjach), a po jej usunięciu znów godziny pracy. Wiersze
// własne testu: osoba XKP o losowym numerze z umową o pracę, kalendarzem i zapisami ewidencji w marcu 2024. Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Start;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KartaCzasuPracyNadgodzinyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int nrEwid = new Random().Next(9700000, 9799999);
		int NrKal { get { return 8000 + nrEwid % 1000; } }

		public KartaCzasuPracyNadgodzinyTesty()
		{
			Dispose();
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "Nadgodziny" + nrEwid, imie1 = "Ola", status = "P", oper = "TEST" }.Dopisz();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, 'T/1', 'P', 'UP', '2024-01-01', 'P', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPSlKalen (NrKal, NazwaSkr, SystemCzasuPracy) values (@0, 'Kalendarz nadgodzin', 'P')", NrKal, DbType.Int32, 4);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz, Etat) values (@0, '1', 'T/1', '2024-01-01', 'U', @1, '001/001')", nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
			baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, OkresR, RodzajDnia, GodzNom) values " + string.Join(", ", Enumerable.Range(0, 33)
				.Select(i => "(@0, '" + new DateTime(2024, 2, 29).AddDays(i).ToString("yyyy-MM-dd") + "', 1, 'R', 8.00)")), NrKal, DbType.Int32, 4);
			baza.PolBezW("insert into KPKalenNorOkres (NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, IlGodzPrzerw, GRoz1Zm, GrozNoc) values (@0, 2024, 1, '2024-01-01', '2024-12-31', 0, '1900-01-01 07:00', '1900-01-01 22:00')",
				NrKal, DbType.Int32, 4);
			// Dzień 4.03.2024: 8 godzin podstawowych (jak z otwarcia miesiąca).
			baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, GodzRozpPracy, DataZakPracy, GodzZakPracy, NrZmiany,"
				+ " LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz) values (@0, '1', 'T/1', 1, '0', '2024-03-04', @1, 'R', 8.00, '2024-03-04', 8.00, '2024-03-04', 16.00, '1', 0, 0, 0)",
				nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
		}

		public void Dispose()
		{
			foreach (string t in new[] { "KPKUPiC", "KPCzPEwid", "KPKHP", "KPCzPOdbiorWolnego", "KPHarmCzP", "KPCzPBilans", "KPAbsenc" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			foreach (string t in new[] { "KPKalenDaty", "KPKalenNorOkres", "KPSlKalen" })
				baza.PolBezW("delete from " + t + " where NrKal=@0", NrKal, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		/// <summary>Okno wyboru osób karty pracy z menu programu, osoba testu wybrana, karta czasu pracy marca 2024 otwarta;
		/// obsluz dostaje kartę, potem karta i okno wyboru są zamykane.</summary>
		void Karta(Action<FrmKPCzPEwid> obsluz)
		{
			Wybor((okno, upr) =>
			{
				HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
				okno.RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(okno, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) });
				FrmKPCzPEwid karta = Application.OpenForms.OfType<FrmKPCzPEwid>().First(f => !obce.Contains(f));
				try { obsluz(karta); } finally { karta.Close(); }
			});
		}

		/// <summary>Karta testu z zapisem dopisanym w jej oknie "Dopisz" (dzień marca 2024; rodzaj godzin - pozycja listy okna,
		/// null - podstawowe; godziny od - do; przelicznik czasu wolnego, null - bez zmiany), potem akcja na karcie, której
		/// komunikaty trafiają do komunikaty.</summary>
		void DopiszWKarcie(int dzien, int? rodzaj, int od, int doGodziny, int? przelicznik, List<string> komunikaty, Action<FrmKPCzPEwid> akcja)
		{
			Timer okna = new Timer { Interval = 300 };
			okna.Tick += (s, e) =>
			{
				foreach (FrmKPCzPEwidDM f in Application.OpenForms.OfType<FrmKPCzPEwidDM>().Where(f => f.Visible).ToArray())
				{
					((NumericUpDown)f.Controls.Find("dzien", true).Single()).Value = dzien;
					if (rodzaj != null) ((ComboBox)f.Controls.Find("rodzajGodzin", true).Single()).SelectedIndex = rodzaj.Value;
					((NumericUpDown)f.Controls.Find("godzRozp", true).Single()).Value = od;
					((NumericUpDown)f.Controls.Find("godzZak", true).Single()).Value = doGodziny;
					if (przelicznik != null) ((NumericUpDown)f.Controls.Find("przelicznik", true).Single()).Value = przelicznik.Value;
					((Button)f.Controls.Find("buttonOK", true).Single()).PerformClick();
				}
			};
			try
			{
				Karta(karta =>
				{
					okna.Start();
					((Button)karta.Controls.Find("btnDopisz", true).Single()).PerformClick();
					okna.Stop();
					using (Ekran.ZamykajKomunikaty(komunikaty))
						akcja(karta);
				});
			}
			finally { okna.Dispose(); }
		}

		/// <summary>Podgląd wydruku karty ("Drukuj").</summary>
		static string Drukuj(FrmKPCzPEwid karta)
		{
			return ListaPlacObliczeniaTesty.Podglad(() => ((Button)karta.Controls.Find("btnDrukuj", true).Single()).PerformClick());
		}

		/// <summary>Okno wyboru osób karty pracy z menu programu z wybraną osobą testu dla obsluz, potem zamykane.</summary>
		void Wybor(Action<OknoWyborOsobKPEKP, Uprawnienia> obsluz)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			Exception blad = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible && !obce.Contains(f));
				if (okno == null) return;
				zegar.Stop();
				try
				{
					okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
					obsluz(okno, upr);
				}
				catch (Exception ex) { blad = ex; }
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Null(blad);
		}

		[Fact]
		public void OdbiorWolnegoBezOdebranychGodzinPokazujeWskazniki()
		{
			// 2 nadgodziny za wolne (przelicznik 1) 4.03.2024, z których nic jeszcze nie odebrano: "Odbiór wolnego" otwiera okno
			// z nadgodzinami do rozliczenia i polem godzin obok (nie pod) jego etykietą.
			baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, GodzRozpPracy, DataZakPracy, GodzZakPracy, NrZmiany,"
				+ " LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz, PrzelicznikCzasuWolnego) values (@0, '1', 'T/1', 2, '2', '2024-03-04', @1, 'R', 2.00, '2024-03-04', 16.00, '2024-03-04', 18.00, '1', 0, 0, 0, 1.00)",
				nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
			string wskazniki = null;
			string[] wiersze = null;
			int etykietaDo = 0, poleOd = -1;
			Timer okna = new Timer { Interval = 300 };
			okna.Tick += (s, e) =>
			{
				foreach (FrmOdbiorWolnego f in Application.OpenForms.OfType<FrmOdbiorWolnego>().Where(f => f.Visible).ToArray())
				{
					Control pole = f.Controls.Find("czasWolny", true).Single();
					etykietaDo = pole.Parent.Controls.OfType<Label>().Single(l => l.Text == "godziny (gg.mm)").Right;
					poleOd = pole.Left;
					wskazniki = f.Controls.Find("lblWskazniki", true).Single().Text;
					wiersze = Ekran.Wiersze(f.Controls.Find("gridNadgodziny", true).Single());
					f.Close();
				}
			};
			try
			{
				Karta(karta =>
				{
					okna.Start();
					((Button)karta.Controls.Find("btnOdbiorWolnego", true).Single()).PerformClick();
				});
			}
			finally { okna.Dispose(); }

			Assert.Matches(@"Nadgodziny nierozliczone: 2[,.]00 .* wolne do odebrania: 2[,.]00", wskazniki);
			Assert.Single(wiersze);
			Assert.InRange(etykietaDo, 1, poleOd);
		}

		[Fact]
		public void OtwarcieMiesiacaPokazujeDniAbsencjiCalodniowej()
		{
			// Urlop 11-13.03.2024 zapisany przed "Otwórz m-c": karta ma wiersze tych dni z numerem absencji i bez czasu pracy,
			// a wskaźniki liczą ich 24 godziny absencji.
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, Godzinowa, Anulowanie) values ('1', @0, 7, 'T/1', 'P', 'UW', '2024-03-11', '2024-03-13', 0, 0)",
				nrEwid, DbType.Int32, 4);
			string wskazniki = null;
			string[] wiersze = null;
			Karta(karta =>
			{
				karta.Size = new System.Drawing.Size(3600, 1000);
				((Button)karta.Controls.Find("btnOtworzMc", true).Single()).PerformClick();
				wskazniki = karta.Controls.Find("lblWskazniki", true).Single().Text;
				wiersze = Ekran.Wiersze(karta.Controls.Find("dgKartaCzasuPracy", true).Single());
			});

			Assert.Matches(@"absencje 24[,.]00 h", wskazniki);
			// Pokazane kolumny siatki: 3 data, 13 czas pracy, 17 nr absencji, 20 czas absencji.
			Assert.Equal(new[] { "11.03.2024||7|8", "12.03.2024||7|8", "13.03.2024||7|8" },
				wiersze.Select(w => w.Split('|')).Where(k => k[17] != "").Select(k => k[3] + "|" + k[13] + "|" + k[17] + "|" + k[20]).ToArray());
		}

		[Fact]
		public void UsuniecieAbsencjiPrzywracaJejDniWKarcie()
		{
			// Urlop 11-13.03.2024, miesiąc otwarty ("Otwórz m-c"), potem urlop usunięty (jak "Usuń" okna absencji): karta pokazuje
			// te dni znów z godzinami pracy, bez numeru absencji.
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, Godzinowa, GodzRozpocz, GodzZakoncz, DCiagAbsencji, Zawiesza, Anulowanie)"
				+ " values ('1', @0, 7, 'T/1', 'P', 'UW', '2024-03-11', '2024-03-13', 0, '2024-03-11', '2024-03-13', '2024-03-11', 'F', 0)",
				nrEwid, DbType.Int32, 4);
			string[] wiersze = null;
			Karta(karta => ((Button)karta.Controls.Find("btnOtworzMc", true).Single()).PerformClick());
			Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje absencje = IoC.DajObiekt<Infra.KP.Kadry.KPEKP.Logika.ICntrlAbsencje>();
			absencje.UsunAbsencje(absencje.DajAbsencjeWOkresie(new UmowaIdentyfikator(nrEwid, TypUmowyEnum.UmowaOPrace, "T/1"), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), true).Single());
			Karta(karta =>
			{
				karta.Size = new System.Drawing.Size(3600, 1000);
				wiersze = Ekran.Wiersze(karta.Controls.Find("dgKartaCzasuPracy", true).Single());
			});

			// Pokazane kolumny siatki: 3 data, 13 czas pracy, 17 nr absencji.
			Assert.Equal(new[] { "11.03.2024|8|", "12.03.2024|8|", "13.03.2024|8|" },
				wiersze.Select(w => w.Split('|')).Where(k => new[] { "11.03.2024", "12.03.2024", "13.03.2024" }.Contains(k[3])).Select(k => k[3] + "|" + k[13] + "|" + k[17]).ToArray());
		}

		[Fact]
		public void WydrukKartyZNadgodzinamiZaWolne()
		{
			// Do dnia z godzinami podstawowymi dopisane w karcie ("Dopisz") 2 nadgodziny za wolne: "Drukuj" daje podgląd karty,
			// bez komunikatu.
			List<string> komunikaty = new List<string>();
			string podglad = null;
			DopiszWKarcie(4, 2, 16, 18, 1, komunikaty, karta => podglad = Drukuj(karta));

			Assert.Equal(2, baza.PolDajInt("select count(*) from KPCzPEwid where NrEwid=@0", nrEwid, DbType.Int32, 4));
			Assert.Empty(komunikaty);
			Assert.Matches(@"2024-03-04\s+R\s+8[.,]00", podglad);
		}

		[Fact]
		public void ZamkniecieMiesiacaLiczyNadgodzinyZaWolne()
		{
			// Dopisane w karcie ("Dopisz", "2 - nadl. za wolne") 2 nadgodziny za wolne 4.03.2024, potem "Zamknij m-c": bilans
			// miesiąca ma 2 godziny nadliczbowe za wolne.
			List<string> komunikaty = new List<string>();
			DopiszWKarcie(4, 2, 16, 18, 1, komunikaty, karta => ((Button)karta.Controls.Find("btnZamknijMc", true).Single()).PerformClick());

			Assert.Empty(komunikaty);
			Assert.Matches(@"^2[,.]00$", baza.PolDajStr("select GodzNadlZaWolneWnPrac from KPCzPBilans where NrEwid=@0 and Rok=2024 and Miesiac=3", nrEwid, DbType.Int32, 4));
		}

		[Fact]
		public void WydrukKartyGotowoscNieJestNadgodzinami()
		{
			// Do dnia z godzinami podstawowymi dopisane w karcie ("Dopisz", "3 - gotowość") 3 godziny gotowości 4.03.2024:
			// "Drukuj" nie liczy ich do godzin nadliczbowych.
			string podglad = null;
			DopiszWKarcie(4, 3, 16, 19, null, new List<string>(), karta => podglad = Drukuj(karta));

			// Razem: nominalne, absencje, wg harmonogramu, nadliczbowe.
			Assert.Matches(@"Razem\s+248[,.]00\s+0[,.]00\s+8[,.]00\s+0[,.]00", podglad);
		}

		[Fact]
		public void WydrukKartyZPracaWNiedziele()
		{
			// Dopisane w karcie ("Dopisz", "0 - podstawowe") 8 godzin w niedzielę 3.03.2024: "Drukuj" daje podgląd karty z
			// godzinami w święta i niedziele, bez komunikatu.
			List<string> komunikaty = new List<string>();
			DopiszWKarcie(3, null, 8, 16, null, komunikaty, karta => Drukuj(karta));

			Assert.Equal("8.00", baza.PolDajStr("select GodzSwiatNiedz from KPCzPEwid where NrEwid=@0 and DataDD='2024-03-03'", nrEwid, DbType.Int32, 4).Replace(',', '.'));
			Assert.Empty(komunikaty);
		}

		[Fact]
		public void WydrukKartyBezKalendarzaNaDzienPoMiesiacu()
		{
			// Kalendarz umowy rozpisany tylko do końca miesiąca karty (jak grudzień przed rozpisaniem kalendarza na nowy rok):
			// "Drukuj" daje podgląd karty, bez komunikatu.
			baza.PolBezW("delete from KPKalenDaty where NrKal=@0 AND DataDD>'2024-03-31'", NrKal, DbType.Int32, 4);
			List<string> komunikaty = new List<string>();
			string podglad = null;
			Karta(karta =>
			{
				using (Ekran.ZamykajKomunikaty(komunikaty))
					podglad = Drukuj(karta);
			});

			Assert.Empty(komunikaty);
			Assert.Matches(@"2024-03-04\s+R\s+8[.,]00", podglad);
		}

		[Fact]
		public void HarmonogramPokazujePrzyciskiWOknie()
		{
			// Okno harmonogramu osoby (jak po warunkach przycisku "Harmonogramy pracy", marzec 2024) w rozmiarze, w jakim się
			// otwiera: przyciski edycji, zapisu, anulowania, otwarcia miesiąca, przywrócenia z kalendarza i cykli leżą w oknie.
			List<string> poza = new List<string>();
			Wybor((okno, upr) =>
			{
				new CntrlFrmHarCzP(okno.RefCtrlKontekstowa, upr, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) })
					.OtwarcieOknaDoEdycji(okno);
				FrmHarCzP f = Application.OpenForms.OfType<FrmHarCzP>().Single();
				try
				{
					foreach (string nazwa in new[] { "btnEdytuj", "btnZapisz", "btnAnulujEdycje", "btnOtworzMc", "btnZKalendarza", "btnCykle" })
					{
						Control b = f.Controls.Find(nazwa, true).Single();
						if (!f.ClientRectangle.Contains(f.RectangleToClient(b.RectangleToScreen(b.ClientRectangle)))) poza.Add(b.Text);
					}
				}
				finally { f.Close(); }
			});

			Assert.Empty(poza);
		}
	}
}
