// Test zadania "KPZATR Zatrudnienie - okno wyboru" (CtrlKPZATR.OknoWyboruOsobKPZATR) uruchomionego z menu programu
// (MenuProgramu): okno wyboru osób zatrudnienia pokazuje osoby rejestru XKP z bazy, a po wyborze osoby kontroler
// wczytuje jej umowy do zbioru okna (KPZATRDataSet.KPKUPiC). Wiersze własne testu: losowy numer ewidencyjny
// w rejestrze XKP z jedną umową o pracę. Oraz przyciski okna dla wybranej osoby: każdy otwiera swoje okno (umowy o pracę,
// umowy cywilnoprawne, limity absencji, kursy BHP, badania, nagrody, kary, okresy ubezpieczenia, staż pracy), a w oknie
// umów o pracę aneks (Aneksy, Dopisz) i zakończenie umowy trafiają do bazy (KPKHP, KPKUPiC). Okna dopisania wypełniane
// jak przez użytkownika i czytane z bazy: nowa umowa (okno umów, Dopisz, potem warunki umowy; KPKUPiC, KPKHP), badanie
// lekarskie (KPKOPBadania), okres ubezpieczenia i przerwa w nim (KPKUPiCUZUS), limit urlopu (okno limitów, KPLimityAbsPrac).
// Staż pracy wyliczony z zatrudnienia u poprzedniego pracodawcy (KPObcyPrac, KPUPStaz); rata umowy cywilnoprawnej (KPUCRachunki),
// także raty dopisane zmianą umowy na więcej rat;
// rodzaj przychodu nowej umowy cywilnoprawnej tworzy jej wzór płac, a kwota wpisana w siatce wzoru trafia do bazy (KPUCPlaceWzor).
// Okna kursów BHP, nagród i kar (bez okna dopisania) pokazują zapisy osoby, najmłodszy pierwszy; zmiana końca umowy
// (okno umów, Zmień) usuwa z tych rejestrów zapisy umowy spoza jej nowego okresu, a zmiana umowy bez końca zostawia jej
// ewidencję czasu pracy.
// Historia umowy w oknie aneksów od najmłodszej zmiany; okres ubezpieczenia umowy cywilnoprawnej wybranej w oknie okresów;
// umowa zlecenia wpisana po wczytaniu umów osoby jest w wykazie umów okna okresów; bez umowy o pracę okno okresów prosi o wybór umowy.
// Siatka osób pokazuje komórkę z zatrudnienia także wtedy, gdy umowa ma już zapisane zakończenie (wiersz bez komórki).
// Okno okresu ubezpieczenia pokazuje zasady opłacania składek tytułu i daty początku wpisanych w nim (nie proponowanych).
// Zmiana daty początku przebudowuje też pustą siatkę zasad; okno okresu otwiera się dla umowy bez statusu zatrudnienia.
// Okno aneksu zapamiętuje i powtarza zestaw bez kalendarza; menu Okno okna umów ma zakładki Osobiste i Poprzedni pracodawcy.
// Przerwę w okresie ubezpieczenia dopisuje prawo dopisania (NOWY), nie samo prawo zmiany.
// Okno potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZATR;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class OknoZatrudnieniaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int nrEwid = new Random().Next(9400000, 9499999);

		public OknoZatrudnieniaTesty()
		{
			Dispose();
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "Zatrudniona" + nrEwid, imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, 'T/1', 'P', 'UP', '2024-01-01', 'P', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
		}

		public void Dispose()
		{
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPUCRachunki", "KPKUPiCDaneUmowy", "KPUPStaz", "KPLimityAbsPrac", "KPKOP", "KPKUPiCUZUS", "KPKOPBadania", "KPKOPKursBHP", "KPKOPNagrody", "KPKOPKary", "KPUCPlaceWzor", "KPDokPrac", "KPCzPEwid" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0 or NrEwid=@0 + 1", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlZUmowy where TypUmowy='1' and Kod=@0", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("delete from KPSlUmowy where TypUmowy='1' and Kod=@0", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' and Kod=@0", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("delete from KPSlStPr where SySlow='XSS' and Kod=@0", "Z" + nrEwid, DbType.AnsiString, 10);
			foreach (string t in new[] { "XSOUser", "XSOWykaz", "XSODef" }) baza.PolBezW("delete from " + t + " where NrDef=32001");
		}

		MenuProgramu Menu(out PozycjaMenu poz)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPZATR).Assembly);
			menu.Inicjuj();
			poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPZATR) && p.Opis == "KPZATR Zatrudnienie - okno wyboru");
			return menu;
		}

		[Fact]
		public void OknoWyboruPokazujeOsobeIWczytujeJejUmowy()
		{
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);

			bool osobaWSiatce = false;
			string[] umowy = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				try
				{
					osobaWSiatce = ((BindingSource)okno.GridOknoWyboruKP.DataSource).Cast<DataRowView>().Any(v => Convert.ToInt32(v["NrEwid"]) == nrEwid);
					CtrlKPZATR ctrl = okno.RefCtrlKontekstowa;
					ctrl.WybranaOsoba.ObiektXKOP = XKOP.DajObiekt("XKP", nrEwid);
					ctrl.WczytanieDanychWybranejOsobyDataSet_Umowy();
					umowy = ctrl.ZATRDataSet.KPKUPiC.Cast<KPZATRDataSet.KPKUPiCRow>().Where(r => r.NrEwid == nrEwid).Select(r => r.NrUmowy).ToArray();
				}
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.True(osobaWSiatce);
			Assert.Equal(new[] { "T/1" }, umowy);
		}

		[Fact]
		public void PrzyciskiOknaOtwierajaOknaOsoby()
		{
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			HashSet<Form> znane = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			List<string> tytuly = new List<string>();
			// Zamyka każde nowe okno (także modalne) i zapisuje jego tytuł.
			Timer zamykacz = new Timer { Interval = 200 };
			zamykacz.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !znane.Contains(f) && !(f is OknoWyborOsobKPZATR)).ToList())
				{ znane.Add(f); tytuly.Add(f.Text); f.Close(); }
			};
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible && !znane.Contains(f));
				if (okno == null) return;
				zegar.Stop();
				CtrlKPZATR c = okno.RefCtrlKontekstowa;
				try
				{
					foreach (Action<Form> przycisk in new Action<Form>[] { c.WywolanieKPZATR_UP,
						f => new Infra.KP.Kadry.KPUC.Widok.CntrlFrmUC(c).OtwarcieOknaDoEdycji(f), c.WywolanieKPZATR_LIMITYABS,
						c.WywolanieKPZATR_KURSYBHP, c.WywolanieKPZATR_BADANIA, c.WywolanieKPZATR_NAGRODY, c.WywolanieKPZATR_KARY,
						c.WywolanieKPZUS_OKUB, c.WywolanieKPZATR_STAZ })
					{
						c.WybierzOsoby(nrEwid);
						c.WybranaUmowa = null;
						przycisk(okno);
						for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
					}
				}
				finally { okno.Close(); }
			};
			zamykacz.Start();
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); zamykacz.Dispose(); }

			Assert.Equal(new[] { "Umowy o pracę", "Umowy cywilnoprawne", "Limity absencji - warunki", "Kursy BHP", "Badania lekarskie",
				"Nagrody", "Kary", "Okresy ubezpieczenia", "Staż pracy" }, tytuly);
		}

		[Fact]
		public void MenuOknaUmowZawieraZakladkiOsobisteIPoprzedniPracodawcy()
		{
			// Menu Okno okna umów o pracę: operator z prawem do całego KP ma w nim także zakładki Osobiste i Poprzedni pracodawcy.
			string[] pozycje = null;
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				try
				{
					pozycje = Wszystkie(umowy).OfType<MenuStrip>().SelectMany(m => m.Items.OfType<ToolStripMenuItem>()).Where(i => i.Name == "Okno")
						.SelectMany(i => i.DropDownItems.Cast<ToolStripItem>()).Select(i => i.Text).ToArray();
				}
				finally { umowy.Close(); }
			}, f => false);
			Assert.True(k.Count == 0, string.Join(" | ", k));
			Assert.Contains("Osobiste", pozycje);
			Assert.Contains("Poprzedni pracodawcy", pozycje);
		}

		/// <summary>Klika przycisk okna po powrocie z bieżącego zdarzenia (okno modalne otwiera się z pętli komunikatów).</summary>
		static void Kliknij(Form f, string przycisk)
		{
			Button b = (Button)f.Controls.Find(przycisk, true).Single();
			f.BeginInvoke((Action)(() => b.PerformClick()));
		}

		static T Pole<T>(Form f, string nazwa) where T : Control { return (T)f.Controls.Find(nazwa, true).Single(); }

		[Fact]
		public void OknoUmowZakonczenieUmowyWpisaneDoBazy()
		{
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			// Sposób rozwiązania umowy wybierany w oknie zakończenia; jego "..." pokazuje sposoby pod nagłówkami (nie nazwami pól).
			baza.PolBezW("insert into KPSlZUmowy (TypUmowy, Kod, DataZmUstawy, Nazwa) values ('1', @0, '2000-01-01', 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			Dictionary<Form, DateTime> obsluzone = new Dictionary<Form, DateTime>();
			List<string> komunikaty = new List<string>();
			int wierszUmowy = -1;
			string[] zasloniete = null, sposoby = null;
			string data = null;
			bool szukajKlik = false;
			// Okno otwierane przyciskiem Zakończ: zakończenie umowy z datą i sposobem rozwiązania;
			// okno, które po kliknięciu nie zamyka się w 5 s, jest zamykane (test nie wisi, komunikaty mówią dlaczego).
			Timer obsluga = new Timer { Interval = 200 };
			obsluga.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						komunikaty.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f));
						// Pytanie o świadectwo pracy (umowa bez numeru świadectwa): odpowiedź Tak.
						Button tak = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
						if (f.Text == "Świadectwo pracy" && tak != null) tak.PerformClick(); else f.Close();
						continue;
					}
					DateTime kiedy;
					if (obsluzone.TryGetValue(f, out kiedy))
					{
						if (DateTime.Now - kiedy > TimeSpan.FromSeconds(5)) { komunikaty.Add("otwarte: " + f.Text); f.Close(); }
						continue;
					}
					if (f is OknoWyboruZSlownikaKP) { sposoby = Ekran.Naglowki(Pole<DataGridView>(f, "grid")); f.Close(); continue; }
					if (f is KPZATR_UP_ZWOLN && sposoby == null)
					{
						// "..." przy sposobie rozwiązania: okno wyboru sposobów (nagłówki jego kolumn).
						Button szukaj = Pole<Control>(f, "sposobrozwiazProstySlownik").Controls.OfType<Button>().First();
						if (!szukajKlik) f.BeginInvoke(new Action(() => szukaj.PerformClick()));
						szukajKlik = true;
						continue;
					}
					if (f is KPZATR_UP_ZWOLN)
					{
						zasloniete = new[] { "datarozwDateEdit", "sposobrozwiazProstySlownik" }.Where(n => !Widoczna(Pole<Control>(f, n))).ToArray();
						Pole<Infra.Formy.InfraDateEdit>(f, "datarozwDateEdit").Value = new DateTime(2024, 6, 30);
						data = Pole<Infra.Formy.InfraDateEdit>(f, "datarozwDateEdit").Text;
						Pole<Infra.Formy.ProstySlownikKontrolka>(f, "sposobrozwiazProstySlownik").Wartosc = Infra.KP.Slowniki.KPSlZUmowy.DajNajmlodszyObiektDoDaty('1', "Z" + nrEwid, new DateTime(2024, 6, 30));
						Kliknij(f, "buttonOK");
					}
					else continue;
					obsluzone.Add(f, DateTime.Now);
				}
			};
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				CtrlKPZATR c = okno.RefCtrlKontekstowa;
				try
				{
					c.WybierzOsoby(nrEwid);
					c.WywolanieKPZATR_UP(okno);
					KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
					for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
					wierszUmowy = Pole<Infra.Formy.InfraFlexGrid>(umowy, "gridRachunki")._BiezacyRekordIndeks;
					try
					{
						foreach (string przycisk in new[] { "buttonZakoncz" })
							Pole<Button>(umowy, przycisk).PerformClick();
					}
					finally { umowy.Close(); }
				}
				finally { okno.Close(); }
			};
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => komunikaty.Add("wyjątek: " + e.Exception);
			Application.ThreadException += bledy;
			obsluga.Start();
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); obsluga.Dispose(); Application.ThreadException -= bledy; }

			Assert.Equal(0, wierszUmowy);
			Assert.Equal(new[] { "Kod", "Nazwa", "Podstawa prawna" }, sposoby);
			Assert.Equal(new string[0], zasloniete);
			Assert.Equal("30.06.2024", data); // data rozwiązania cała w polu (nie długa data z godziną)
			Assert.Equal(new[] { "Świadectwo pracy: Czy zamierzasz wystawić świadectwo pracy po tej umowie?" }, komunikaty.ToArray());
			Assert.Equal("T/1", baza.PolDajStr("select NrUmSwiadPr from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4));
			DataTable h = baza.PolDajDT_DA("select DataZmiany, TypZmiany, Etat, KodZwoln from KPKHP where NrEwid=@0 order by DataZmiany", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "U 001/002", "Z  Z" + nrEwid }, h.Rows.Cast<DataRow>().Select(r => r["TypZmiany"] + " " + r["Etat"] + (r["KodZwoln"] == DBNull.Value ? "" : " " + r["KodZwoln"])).ToArray());
			Assert.Equal(new DateTime(2024, 6, 30), baza.PolDajDateTime("select DataZakoncz from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4));
		}

		[Fact]
		public void OknoAneksowDopisujeAneksDoBazy()
		{
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			Dictionary<Form, DateTime> obsluzone = new Dictionary<Form, DateTime>();
			List<string> komunikaty = new List<string>();
			string[] wiersze = null;
			// Okno aneksów (przycisk Aneksy): Dopisz otwiera okno aneksu, w nim data w okresie obrachunkowym bieżącego roku
			// i nowy etat, OK; okno, które po kliknięciu nie zamyka się w 5 s, jest zamykane (komunikaty mówią dlaczego).
			Timer obsluga = new Timer { Interval = 200 };
			obsluga.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						komunikaty.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f));
						f.Close();
						continue;
					}
					DateTime kiedy;
					if (obsluzone.TryGetValue(f, out kiedy))
					{
						if (DateTime.Now - kiedy > TimeSpan.FromSeconds(5)) { komunikaty.Add("otwarte: " + f.Text); f.Close(); }
						continue;
					}
					if (f is KPZATR_UP_ANEKS) Kliknij(f, "buttonDopisz");
					else if (f is KPZATR_ANEKS_DATA)
					{
						Pole<Infra.Formy.InfraDateEdit>(f, "datazmianyDateEdit").Value = new DateTime(DateTime.Today.Year, 1, 2);
						Pole<Infra.Formy.InfraTextBox>(f, "txtWymiarEtatuLicznik").Value = (ushort)3;
						Pole<Infra.Formy.InfraTextBox>(f, "txtWymiarEtatuMianownik").Value = (ushort)4;
						// Umowa bez kalendarza (0 w KPKHP): pole kalendarza czyszczone, zapis bez kalendarza.
						Pole<Infra.Formy.ProstySlownikKontrolka>(f, "kalendarzProstySlownik").Text = "";
						Kliknij(f, "buttonOK");
					}
					else continue;
					obsluzone.Add(f, DateTime.Now);
				}
				Form aneksy = Application.OpenForms.OfType<KPZATR_UP_ANEKS>().FirstOrDefault(f => f.Visible);
				if (aneksy != null && obsluzone.Keys.Any(f => f is KPZATR_ANEKS_DATA && !f.Visible)) { wiersze = Ekran.Wiersze(Pole<Control>(aneksy, "gridWarZatrud")); aneksy.Close(); }
			};
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				CtrlKPZATR c = okno.RefCtrlKontekstowa;
				try
				{
					c.WybierzOsoby(nrEwid);
					c.WywolanieKPZATR_UP(okno);
					KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
					for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
					try { Pole<Button>(umowy, "buttonAneksy").PerformClick(); }
					finally { umowy.Close(); }
				}
				finally { okno.Close(); }
			};
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => komunikaty.Add("wyjątek: " + e.Exception);
			Application.ThreadException += bledy;
			obsluga.Start();
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); obsluga.Dispose(); Application.ThreadException -= bledy; }

			// Ostrzeżenie o brakach w historii umowy (dane testu nie mają komórki, stanowiska itd.) nie wstrzymuje zapisu.
			Assert.Equal(new string[0], komunikaty.Where(k => !k.StartsWith("Uwaga: Historia zmian warunków umowy")).ToArray());
			DataTable h = baza.PolDajDT_DA("select DataZmiany, TypZmiany, Etat from KPKHP where NrEwid=@0 order by DataZmiany", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "2024-01-01 U 001/002", DateTime.Today.Year + "-01-02 A 003/004" },
				h.Rows.Cast<DataRow>().Select(r => ((DateTime)r["DataZmiany"]).ToString("yyyy-MM-dd") + " " + r["TypZmiany"] + " " + r["Etat"]).ToArray());
			// Siatka okna po zapisie aneksu: bez daty ważności (Ważna do) pusto, jak w bazie.
			Assert.Equal(new[] { "02.01." + DateTime.Today.Year + "|A|", "01.01.2024|U|" }, wiersze.Select(x => string.Join("|", x.Split('|').Take(3))).ToArray());
		}

		[Fact]
		public void OknoUmowZamykaSie()
		{
			// Okno umów o pracę osoby z umową zamyka się (przyciski Zmień/Zakończ nie blokują zamknięcia).
			bool widoczne = true;
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				umowy.Close();
				widoczne = umowy.Visible;
			}, f => false);
			Assert.True(k.Count == 0, string.Join(" | ", k));
			Assert.False(widoczne);
		}

		[Fact]
		public void UsuniecieUmowyUsuwaJejHistorieILimity()
		{
			// Usuń w oknie umów, Tak na pytanie ("usunięcie wszystkich danych związanych z tą umową: ... limity absencji"):
			// bez historii umowy i jej limitów (nowa umowa osoby dostaje znów numer T/1 i pokazywała cudzą historię).
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPKOP (SySlow, NrEwid, StatusUm) values ('XKP', @0, 'P')", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPLimityAbsPrac (NrEwid, Rok, TypUmowy, NrUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu, LimitDni) values (@0, 2024, '1', 'T/1', 'P', 'UW', '2024-01-01', 1, 20)", nrEwid, DbType.Int32, 4);
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				try { Pole<Button>(umowy, "buttonUsun").PerformClick(); } finally { umowy.Close(); }
			}, f => false);
			Assert.True(k.Count == 1 && k[0].Contains("anulowanie umowy podstawowej"), string.Join(" | ", k));
			Assert.Equal(0, baza.PolDajInt("select (select count(*) from KPKUPiC where NrEwid=@0) + (select count(*) from KPKHP where NrEwid=@0) + (select count(*) from KPLimityAbsPrac where NrEwid=@0)", nrEwid, DbType.Int32, 4));
		}

		[Fact]
		public void OknoDokumentowUmowyPokazujePodpisyKolumn()
		{
			// Dokument umowy T/1 w oknie z przycisku Dokumenty okna umów: siatka pod podpisami, bez pól klucza osoby i umowy.
			baza.PolBezW("insert into KPDokPrac (TypDok, SymbolDok, NazwaDok, TypUmowy, NrEwid, NrUmowy, Rok, SymbolDziennika, LpDok, DataDokumentu, OpisDok) values ('U', 'WZ', @1, '1', @0, 'T/1', 2024, 'DZ', 1, '2024-01-01', 'umowa')",
				nrEwid, DbType.Int32, 4, "Dok" + nrEwid, DbType.AnsiString, 20);
			string[] n = null, w = null;
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(umowy, "btnDokumenty").PerformClick(); } finally { umowy.Close(); }
			}, f =>
			{
				if (!(f is Infra.KP.Kadry.KPDOKPRAC.FrmKPDOKPRAC)) return false;
				n = Ekran.Naglowki(Pole<Control>(f, "grid"));
				w = Ekran.Wiersze(Pole<Control>(f, "grid"));
				f.Close();
				return true;
			});
			Assert.True(k.Count == 0, string.Join(" | ", k));
			Assert.Equal(new[] { "Typ dokumentu", "Wzorzec", "Dokument", "Dziennik", "Data dokumentu", "Data akceptacji", "Opis" }, n);
			Assert.Equal("U|WZ|Dok" + nrEwid, string.Join("|", w.Single().Split('|').Take(3)));
		}

		[Fact]
		public void OknoAneksowPokazujeHistorieOdNajmlodszejZmiany()
		{
			// Historia umowy T/1 (umowa i dwa aneksy) w siatce okna aneksów: najmłodsza zmiana pierwsza.
			foreach (string d in new[] { "2024-01-01', 'U", "2024-03-01', 'A", "2024-06-01', 'A" })
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '" + d + "', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')", nrEwid, DbType.Int32, 4);
			string[] w = null;
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				try { Pole<Button>(umowy, "buttonAneksy").PerformClick(); } finally { umowy.Close(); }
			}, f =>
			{
				if (!(f is KPZATR_UP_ANEKS)) return false;
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				f.ValidateChildren(); // jak po kliknięciu przycisku okna: przyciski nie zmieniają typu zmiany
				w = Ekran.Wiersze(Pole<Control>(f, "gridWarZatrud"));
				f.Close();
				return true;
			});
			Assert.True(k.Count == 0, string.Join(" | ", k));
			Assert.Equal(new[] { "01.06.2024|A", "01.03.2024|A", "01.01.2024|U" }, w.Select(x => string.Join("|", x.Split('|').Take(2))).ToArray());
		}

		[Fact]
		public void OknoAneksuZestawBezKalendarzaZapamietanyIPowtorzony()
		{
			// Okno aneksu (Aneksy, Dopisz): Zapamiętaj zestaw przy pustym kalendarzu (pole nieobowiązkowe), potem Powtórz
			// zestaw: bez błędu, a kalendarz znów pusty (nie "00", którego słownik nie zna).
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			string kalendarz = null, blad = null;
			bool dopisz = false;
			List<string> k = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				try { Pole<Button>(umowy, "buttonAneksy").PerformClick(); } finally { umowy.Close(); }
			}, f =>
			{
				if (f is KPZATR_UP_ANEKS)
				{
					if (!dopisz) { dopisz = true; Kliknij(f, "buttonDopisz"); return false; }
					if (kalendarz == null) return false;
					f.Close();
					return true;
				}
				if (!(f is KPZATR_ANEKS_DATA)) return false;
				Infra.Formy.ProstySlownikKontrolka pole = Pole<Infra.Formy.ProstySlownikKontrolka>(f, "kalendarzProstySlownik");
				f.BeginInvoke((Action)(() =>
				{
					try
					{
						pole.Text = "";
						Pole<Button>(f, "buttonZapamietajZestaw").PerformClick();
						Pole<Button>(f, "buttonPowtorzZestaw").PerformClick();
					}
					catch (Exception e) { blad = e.ToString(); }
					finally { kalendarz = pole.Text; f.Close(); }
				}));
				return true;
			});
			Assert.True(k.Count == 0, string.Join(" | ", k));
			Assert.Null(blad);
			Assert.Equal("", kalendarz);
		}

		/// <summary>Okno umów cywilnoprawnych osoby (jak przycisk okna zatrudnienia): akcja na nim, potem jego zamknięcie.</summary>
		static void OknoUC(CtrlKPZATR c, Form okno, Action<Form> akcja)
		{
			new Infra.KP.Kadry.KPUC.Widok.CntrlFrmUC(c).OtwarcieOknaDoEdycji(okno);
			Form uc = Application.OpenForms.OfType<Infra.KP.Kadry.KPUC.Widok.FrmUC>().Last(f => f.Visible);
			try { akcja(uc); } finally { uc.Close(); }
		}

		/// <summary>
		/// Otwiera okno zatrudnienia z menu, wybiera osobę testu i wywołuje <paramref name="start"/>; okna otwierane
		/// po drodze wypełnia <paramref name="obsluz"/> (true: okno obsłużone). Zwraca komunikaty (MessageBox zamykany),
		/// wyjątki i okna, które po obsłużeniu nie zamknęły się w 5 s (zamykane).
		/// </summary>
		List<string> Prowadz(Action<CtrlKPZATR, OknoWyborOsobKPZATR> start, Func<Form, bool> obsluz)
		{
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			Dictionary<Form, DateTime> obsluzone = new Dictionary<Form, DateTime>();
			List<string> komunikaty = new List<string>();
			Timer obsluga = new Timer { Interval = 200 };
			obsluga.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						string tekst = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f) as string;
						komunikaty.Add(f.Text + ": " + tekst);
						// Pytanie o usunięcie umowy: odpowiedź Tak.
						Button tak = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
						if (tak != null && tekst != null && tekst.StartsWith("Czy decydujesz się na anulowanie umowy")) tak.PerformClick(); else f.Close();
						continue;
					}
					DateTime kiedy;
					if (obsluzone.TryGetValue(f, out kiedy))
					{
						if (DateTime.Now - kiedy > TimeSpan.FromSeconds(5)) { komunikaty.Add("otwarte: " + f.Text); f.Close(); }
						continue;
					}
					if (obsluz(f)) obsluzone.Add(f, DateTime.Now);
				}
			};
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				CtrlKPZATR c = okno.RefCtrlKontekstowa;
				try
				{
					c.WybierzOsoby(nrEwid);
					start(c, okno);
				}
				finally { okno.Close(); }
			};
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => komunikaty.Add("wyjątek: " + e.Exception);
			Application.ThreadException += bledy;
			obsluga.Start();
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); obsluga.Dispose(); Application.ThreadException -= bledy; }
			return komunikaty;
		}

		[Fact]
		public void OknoUmowDopisujeNowaUmowe()
		{
			// Osoba bez umów; rodzaj umowy UP dostarczany ze schematem (na świeżej bazie słownik ma tylko go).
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', @0, 'Test', 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPSlStPr (SySlow, Kod, Nazwa, NazwaSkr) values ('XSS', @0, 'Test', 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			// Dopisz w oknie umów: rodzaj, umowa podstawowa bez końca od 1.02 bieżącego roku (okres obrachunkowy), status;
			// potem okno warunków umowy (etat 1/2, bez kalendarza).
			string[] pola = { "rodzajumowyProstySlownik", "podstawowaRadioButton", "dodatkowaRadioButton", "dataodDateEdit", "datadoDateEdit", "statusCombo" };
			string[] zasloniete = null;
			string pokazane = null, wybor = null;
			// Model podstawowy struktury kadr (gdy go brak): przycisk S komórki otwiera wybór elementu modelu.
			int okres = baza.PolDajInt("select max(OkresO) from XOkresy where DataOd<=@0 and DataDo>=@0", new DateTime(DateTime.Today.Year, 2, 1), DbType.DateTime, 8);
			baza.PolBezW("insert into XSOWykaz (NrDef, OkresO, SymbolModZal, NzDefSO, Status, Oper, DataCzas) values (32001, @0, 'NKP', 'Test', 'R', 'TEST', GetDate())", okres, DbType.Int16, 2);
			baza.PolBezW("insert into XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowPop, KodPop, SySlowSegm, KodElem, AdresPop, LpPrez, IloscEtatow, Oper, DataCzas) values (@0, 32001, 1, 0, '', '', 'XSK', @1, '', 1, 0, 'TEST', GetDate())", okres, DbType.Int16, 2, "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into XSOUser (OkresO, NrDef, TypModulUser, SymbolModulu, Oper, DataCzas) select @0, 32001, '0', 'NKP', 'TEST', GetDate() from dual where not exists (select 1 from XSOUser where OkresO=@0 and SymbolModulu='NKP' and TypModulUser='0')", okres, DbType.Int16, 2);
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(umowy, "buttonDopisz").PerformClick(); }
				finally { umowy.Close(); }
			}, f =>
			{
				if (f is KPZATR_UP_NOWA)
				{
					// Pola warunków umowy widoczne w oknie (niezasłonięte), rodzaj umowy wpisany kodem.
					zasloniete = pola.Where(n => !Widoczna(Pole<Control>(f, n))).ToArray();
					Pole<Infra.Formy.ProstySlownikKontrolka>(f, "rodzajumowyProstySlownik").Text = "UP";
					Pole<RadioButton>(f, "podstawowaRadioButton").Checked = true;
					Pole<Infra.Formy.InfraDateEdit>(f, "dataodDateEdit").Value = new DateTime(DateTime.Today.Year, 2, 1);
					Pole<Infra.Formy.InfraCombo>(f, "statusCombo").SelectedIndex = 1;
					Kliknij(f, "buttonOK");
				}
				else if (f.Text.StartsWith("Wybór elementu modelu"))
				{
					// Pierwsza komórka modelu wybrana w drzewie i Wybierz: jej kod w polu komórki.
					TreeView t = f.Controls.OfType<Infra.XInfra.UcXSOTree>().Single().TreeView;
					t.SelectedNode = t.Nodes[0].Nodes[0];
					wybor = ((Infra.XInfra.WezelModelu)t.SelectedNode.Tag).Kod;
					f.AcceptButton.PerformClick();
					return false;
				}
				else if (f is KPZATR_ANEKS_DATA && pokazane == null)
				{
					Button s = Pole<Control>(f, "komorkaProstySlStrukt").Controls.OfType<Button>().Single(b => b.Text == "S");
					f.BeginInvoke((Action)(() => s.PerformClick()));
					pokazane = "S";
					return false;
				}
				else if (f is KPZATR_ANEKS_DATA && !Application.OpenForms.Cast<Form>().Any(o => o.Visible && o.Text.StartsWith("Wybór elementu modelu")))
				{
					Pole<Infra.Formy.InfraTextBox>(f, "txtWymiarEtatuLicznik").Value = (ushort)1;
					Pole<Infra.Formy.InfraTextBox>(f, "txtWymiarEtatuMianownik").Value = (ushort)2;
					// Proponowane: bez kalendarza (puste, nie "00", którego słownik nie zna) i umowa bez końca (pusty koniec, nie 01.01.1753).
					pokazane = Pole<Control>(f, "kalendarzProstySlownik").Text + "|" + Pole<Control>(f, "okreswaznoscidoDate").Text;
					wybor += "=" + Pole<Control>(f, "komorkaProstySlStrukt").Text;
					Pole<Control>(f, "komorkaProstySlStrukt").Text = Pole<Control>(f, "stanowiskoProstySlStrukt").Text = "Z" + nrEwid;
					Kliknij(f, "buttonOK");
				}
				else return false;
				return true;
			});

			Assert.Equal(new string[0], zasloniete);
			Assert.Equal("|", pokazane);
			Assert.Matches("^(.+)=\\1$", wybor ?? ""); // kod komórki wybranej w drzewie jest w polu komórki
			string[] bledy = komunikaty.Where(k => !k.StartsWith("Uwaga: Historia zmian warunków umowy")).ToArray();
			Assert.True(bledy.Length == 0, string.Join(" | ", bledy));
			DataTable u = baza.PolDajDT_DA("select NrUmowy, PodstDodat, KodUmowy, DataUmowyOd from KPKUPiC where TypUmowy='1' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "1 P UP " + DateTime.Today.Year + "-02-01" }, u.Rows.Cast<DataRow>().Select(r => r["NrUmowy"] + " " + r["PodstDodat"] + " " + r["KodUmowy"] + " " + ((DateTime)r["DataUmowyOd"]).ToString("yyyy-MM-dd")).ToArray());
			DataTable h = baza.PolDajDT_DA("select NrUmowy, TypZmiany, Etat, Komorka, StanowPr from KPKHP where NrEwid=@0", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "1 U 001/002 Z" + nrEwid + " Z" + nrEwid }, h.Rows.Cast<DataRow>().Select(r => r["NrUmowy"] + " " + r["TypZmiany"] + " " + r["Etat"] + " " + r["Komorka"] + " " + r["StanowPr"]).ToArray());
		}

		[Fact]
		public void OknoWarunkowUmowyPustyMianownikEtatuToBladPola()
		{
			// Aneksy → Dopisz: mianownik wymiaru etatu wyczyszczony jak przez użytkownika i opuszczony - błąd pola, nie wyjątek.
			string blad = null;
			Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(umowy, "buttonAneksy").PerformClick(); } finally { umowy.Close(); }
			}, f =>
			{
				if (f is KPZATR_UP_ANEKS) { Kliknij(f, "buttonDopisz"); return true; }
				if (!(f is KPZATR_ANEKS_DATA)) return false;
				Infra.Formy.InfraTextBox m = Pole<Infra.Formy.InfraTextBox>(f, "txtWymiarEtatuMianownik");
				m.Focus(); m.SelectAll(); m.SelectedText = "";
				try { Pole<Control>(f, "txtWymiarEtatuLicznik").Focus(); blad = m._GetDialogBoxErrorMessage(); }
				catch (Exception ex) { blad = ex.GetType().Name; }
				f.Close();
				return true;
			});
			Assert.Contains("Wymiar etatu musi być wypełniony", blad);
		}

		[Fact]
		public void OknoBadanBezUmowyProsiOWyborUmowy()
		{
			// Osoba bez wybranej umowy: Dopisz w oknie badań prosi o wybór umowy (badanie należy do umowy).
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_BADANIA(okno);
				FrmKPZATR_BADANIA badania = Application.OpenForms.OfType<FrmKPZATR_BADANIA>().Single(f => f.Visible && f.Owner == okno);
				c.WybranaUmowa = null;
				try { Pole<Button>(badania, "buttonDopisz").PerformClick(); } finally { badania.Close(); }
			}, f => false);
			Assert.Contains(komunikaty, k => k.EndsWith("Wybierz umowę osoby."));
		}

		[Fact]
		public void OknoOkresowBezUmowyOPraceProsiOWyborUmowy()
		{
			// Osoba bez umowy o pracę (okno okresów nie ma jej ostatniej umowy do wyboru): Dopisz podstawowy prosi o wybór umowy.
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4);
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WybranaUmowa = null;
				c.WywolanieKPZUS_OKUB(okno);
				FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(okresy, "buttonDopiszP").PerformClick(); } finally { okresy.Close(); }
			}, f => false);
			Assert.Equal(new[] { "Wybierz umowę osoby." }, komunikaty.Select(k => k.Substring(k.IndexOf(": ") + 2)));
		}

		[Fact]
		public void OknoBadanDopisujeBadanie()
		{
			// Badania umowy T/1 (wybranej w oknie zatrudnienia): Dopisz, w oknie badania data, kod, wynik i następne badanie, OK.
			string[] siatka = null;
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
				c.WywolanieKPZATR_BADANIA(okno);
				FrmKPZATR_BADANIA badania = Application.OpenForms.OfType<FrmKPZATR_BADANIA>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(badania, "buttonDopisz").PerformClick(); siatka = Ekran.Wiersze(Pole<Infra.Formy.InfraFlexGrid>(badania, "gridBadania")); }
				finally { badania.Close(); }
			}, f =>
			{
				if (!(f is FrmKPZATR_BADANIA_Dopisz)) return false;
				Pole<DateTimePicker>(f, "dataBadania").Value = new DateTime(2024, 3, 4);
				Pole<TextBox>(f, "kodBadania").Text = "OKRES";
				Pole<TextBox>(f, "wynikBadania").Text = "zdolna";
				DateTimePicker nast = Pole<DateTimePicker>(f, "dataNastBad");
				nast.Value = new DateTime(2026, 3, 4);
				nast.Checked = true;
				Kliknij(f, "buttonOK");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			DataTable b = baza.PolDajDT_DA("select NrUmowy, DataBadania, KodBadania, WynikBadania, DataNastBad from KPKOPBadania where NrEwid=@0", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "T/1 2024-03-04 OKRES zdolna 2026-03-04" }, b.Rows.Cast<DataRow>().Select(r => r["NrUmowy"] + " " + ((DateTime)r["DataBadania"]).ToString("yyyy-MM-dd") + " "
				+ r["KodBadania"] + " " + r["WynikBadania"] + " " + ((DateTime)r["DataNastBad"]).ToString("yyyy-MM-dd")).ToArray());
			Assert.Equal(new[] { "T/1|04.03.2024|OKRES|zdolna|04.03.2026|" }, siatka);
		}

		[Fact]
		public void OknoBadanPoZmianieDrugiegoBadaniaZostajeNaNim()
		{
			// Trzy badania umowy T/1 (4.03.2024 pierwsze w siatce, 5.02.2024 drugie, 8.01.2024 trzecie); wskazane drugie,
			// Zmień (wynik), OK: w siatce wskazane zostaje zmienione badanie (było ostatnie).
			foreach (string d in new[] { "2024-01-08", "2024-02-05", "2024-03-04" })
				baza.PolBezW("insert into KPKOPBadania (NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania, WynikBadania, Oper, DataCzas) values (@0, '1', 'T/1', @1, 'OKRES', 'zdolna', 'TEST', '2024-01-01')",
					nrEwid, DbType.Int32, 4, DateTime.Parse(d), DbType.DateTime, 8);
			string przed = null, po = null;
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
				c.WywolanieKPZATR_BADANIA(okno);
				FrmKPZATR_BADANIA badania = Application.OpenForms.OfType<FrmKPZATR_BADANIA>().Single(f => f.Visible && f.Owner == okno);
				try
				{
					Infra.Formy.InfraFlexGrid g = Pole<Infra.Formy.InfraFlexGrid>(badania, "gridBadania");
					g.Row = g.Rows.Fixed + 1;
					przed = Ekran.Wiersze(g)[g.Row - g.Rows.Fixed];
					Pole<Button>(badania, "buttonZmien").PerformClick();
					po = Ekran.Wiersze(g)[g.Row - g.Rows.Fixed];
				}
				finally { badania.Close(); }
			}, f =>
			{
				if (!(f is FrmKPZATR_BADANIA_Dopisz)) return false;
				Pole<TextBox>(f, "wynikBadania").Text = "zdolna bez ograniczeń";
				Kliknij(f, "buttonOK");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal("T/1|05.02.2024|OKRES|zdolna||", przed);
			Assert.Equal("T/1|05.02.2024|OKRES|zdolna bez ograniczeń||", po);
		}

		[Fact]
		public void OknoBadanPoDopisaniuBadaniaZostajeNaNim()
		{
			// Dwa badania umowy T/1 (5.02.2024 pierwsze w siatce, 8.01.2024 drugie); wskazane drugie, Dopisz badania z 4.03.2024
			// (w siatce od najmłodszego, więc pierwsze), OK: wskazane zostaje dopisane badanie.
			foreach (string d in new[] { "2024-01-08", "2024-02-05" })
				baza.PolBezW("insert into KPKOPBadania (NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania, WynikBadania, Oper, DataCzas) values (@0, '1', 'T/1', @1, 'OKRES', 'zdolna', 'TEST', '2024-01-01')",
					nrEwid, DbType.Int32, 4, DateTime.Parse(d), DbType.DateTime, 8);
			string po = null;
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
				c.WywolanieKPZATR_BADANIA(okno);
				FrmKPZATR_BADANIA badania = Application.OpenForms.OfType<FrmKPZATR_BADANIA>().Single(f => f.Visible && f.Owner == okno);
				try
				{
					Infra.Formy.InfraFlexGrid g = Pole<Infra.Formy.InfraFlexGrid>(badania, "gridBadania");
					g.Row = g.Rows.Fixed + 1;
					Pole<Button>(badania, "buttonDopisz").PerformClick();
					po = Ekran.Wiersze(g)[g.Row - g.Rows.Fixed];
				}
				finally { badania.Close(); }
			}, f =>
			{
				if (!(f is FrmKPZATR_BADANIA_Dopisz)) return false;
				Pole<DateTimePicker>(f, "dataBadania").Value = new DateTime(2024, 3, 4);
				Pole<TextBox>(f, "kodBadania").Text = "KONTR";
				Pole<TextBox>(f, "wynikBadania").Text = "zdolna";
				Kliknij(f, "buttonOK");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal("T/1|04.03.2024|KONTR|zdolna||", po);
		}

		[Fact]
		public void OknoOkresowUbezpieczeniaDopisujeOkres()
		{
			// Okresy ubezpieczenia umowy T/1: Dopisz podstawowy; okno okresu proponuje tytuł 011000 od początku umowy,
			// test wpisuje kod NFZ (słownik 105, losowy kod), okres bez końca, OK; potem Przerwa w tym okresie 1-10.03.2024
			// (kod przerwy 350 proponowany); Drukuj pokazuje stronę wydruku. Tytuł 011000 w słowniku tytułów.
			string nfz = "N" + nrEwid % 100000;
			bool tytulTestu = baza.PolDajInt("select count(*) from KPSlTytUZUS where KodUbZUS='011000'") == 0;
			if (tytulTestu) baza.PolBezW("insert into KPSlTytUZUS (KodUbZUS, Nazwa) values ('011000', 'Pracownik')");
			baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa) values ('105', @0, 'Test')", nfz, DbType.AnsiString, nfz.Length);
			List<string> komunikaty;
			string[] naglowki = null, skladki = null;
			int strony = -1;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
					c.WywolanieKPZUS_OKUB(okno);
					FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible && f.Owner == okno);
					try
					{
						Pole<Button>(okresy, "buttonDopiszP").PerformClick();
						// Przerwa w dopisanym okresie (bieżący wiersz siatki okresów).
						Pole<Button>(okresy, "buttonPrzerwa").PerformClick();
						naglowki = Ekran.Naglowki(Pole<Control>(okresy, "gridOkresy"));
						// Drukuj: podgląd wydruku okresów (bez drukarki: strony narysowane w oknie podglądu).
						Pole<Button>(okresy, "buttonDrukuj").PerformClick();
					}
					finally { okresy.Close(); }
				}, f =>
				{
					if (f is FrmKPZUS_OKUB_Dopisz)
					{
						skladki = skladki ?? Ekran.Naglowki(Pole<Control>(f, "infraFlexGridRob"));
						Pole<Control>(f, "pskKodNFZ").Text = nfz;
					}
					else if (f is FrmKPZUS_Przerwa_Dopisz)
					{
						Pole<Infra.Formy.InfraDateEdit>(f, "ideDataPrzerwyOd").Value = new DateTime(2024, 3, 1);
						Pole<Infra.Formy.InfraDateEdit>(f, "ideDataPrzerwyDo").Value = new DateTime(2024, 3, 10);
					}
					else if (f.Text.StartsWith("Zatrudnienie. Okresy ubezpieczeń"))
					{
						strony = Wszystkie(f).OfType<PictureBox>().Count(p => Ekran.Narysowany(p));
						f.Close();
						return true;
					}
					else return false;
					Kliknij(f, "btnOk");
					return true;
				});
			}
			finally
			{
				baza.PolBezW("delete from KPSlRozne where SymbSlow='105' and Kod=@0", nfz, DbType.AnsiString, nfz.Length);
				if (tytulTestu) baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS='011000'");
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			DataTable o = baza.PolDajDT_DA("select NrUmowy, KodUbZUS, OkresOd, OkresDo, UbPodstDodat, UbezpieczPrzerwa, KodNFZ from KPKUPiCUZUS where NrEwid=@0 order by OkresOd", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "T/1 011000 2024-01-01  P 0 " + nfz, "T/1 011000 2024-03-01 2024-03-10 D 1 " }, o.Rows.Cast<DataRow>().Select(r => r["NrUmowy"] + " " + r["KodUbZUS"] + " " + ((DateTime)r["OkresOd"]).ToString("yyyy-MM-dd") + " "
				+ string.Format("{0:yyyy-MM-dd}", r["OkresDo"]) + " " + r["UbPodstDodat"] + " " + r["UbezpieczPrzerwa"] + " " + r["KodNFZ"]).ToArray());
			Assert.Equal(new[] { "Nr umowy", "Podst./dod.", "Tytuł ubezpieczenia", "Okres od", "Okres do" }, naglowki.Take(5));
			Assert.Equal(new[] { "Składka", "Nazwa składki", "Płatnik", "Obowiązek płatnika", "Ubezpieczony", "Obowiązek ubezpieczonego", "Data zmiany" }, skladki);
			Assert.Equal(1, strony);
		}

		/// <summary>Okresy ubezpieczeń umowy T/1 → Dopisz podstawowy: dialog okresu obsługuje wDialogu, potem Anuluj. Daje komunikaty.</summary>
		List<string> WDopisaniuOkresu(Action<Form> wDialogu)
		{
			return Prowadz((c, okno) =>
			{
				c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
				c.WywolanieKPZUS_OKUB(okno);
				FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible && f.Owner == okno);
				try { Pole<Button>(okresy, "buttonDopiszP").PerformClick(); }
				finally { okresy.Close(); }
			}, f =>
			{
				if (!(f is FrmKPZUS_OKUB_Dopisz)) return false;
				wDialogu(f);
				Kliknij(f, "btnAnuluj");
				return true;
			});
		}

		[Fact]
		public void PrzerwaUbezpieczeniaWymagaPrawaDopisaniaNieZmiany()
		{
			// Operator z prawem zmiany okresów ubezpieczenia (KP/ZUS/OKUB/ZMIANA), bez praw EDYCJA i NOWY: przerwy nie dopisze.
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T"); t.Rows.Add("KP/ZUS/OKUB/EDYCJA", "N"); t.Rows.Add("KP/ZUS/OKUB/NOWY", "N");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(CtrlKPZATR).Assembly).Inicjuj();
			CtrlKPZUS_OKUB okub = new CtrlKPZUS_OKUB(CtrlKPZATR.DajUchwyt(upr));
			Assert.Throws<BrakUprawnienException>(() => okub.KPZUS_Przerwa_Dopisz(null, null));
		}

		[Fact]
		public void OknoOkresuUbezpieczeniaPokazujeZasadyTytuluWpisanegoZamiastProponowanego()
		{
			// Dopisz podstawowy: okno okresu proponuje tytuł 011000 i pokazuje jego zasady (status P); użytkownik wpisuje
			// tytuł testu i opuszcza pole: siatka pokazuje zasady wpisanego tytułu (OE: płatnik D, ubezpieczony N).
			string tytul = "Y" + nrEwid % 100000;
			bool zasadaTestu = baza.PolDajInt("select count(*) from KPSlSklZUS where KodUbZUS='011000' and StatusUb='P'") == 0;
			if (zasadaTestu) baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('011000', 'P', 'OE', '1999-01-01', 'O', 'O')");
			baza.PolBezW("insert into KPSlTytUZUS (KodUbZUS, Nazwa) values (@0, 'Tytul testu')", tytul, DbType.AnsiString, tytul.Length);
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values (@0, 'P', 'OE', '1999-01-01', 'D', 'N')", tytul, DbType.AnsiString, tytul.Length);
			string[] przed = null, po = null;
			List<string> komunikaty;
			try
			{
				komunikaty = WDopisaniuOkresu(f =>
				{
					Control siatka = Pole<Control>(f, "infraFlexGridRob");
					przed = Ekran.Wiersze(siatka);
					// Tytuł wpisany w pole i pole opuszczone (walidacja pola przy wyjściu z niego).
					Infra.Formy.ProstySlownikKontrolka pole = Pole<Infra.Formy.ProstySlownikKontrolka>(f, "pskTytulUbezpieczenia");
					pole.Text = tytul;
					pole._IsOk();
					po = Ekran.Wiersze(siatka);
				});
			}
			finally
			{
				baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS=@0", tytul, DbType.AnsiString, tytul.Length);
				baza.PolBezW("delete from KPSlSklZUS where KodUbZUS=@0", tytul, DbType.AnsiString, tytul.Length);
				if (zasadaTestu) baza.PolBezW("delete from KPSlSklZUS where KodUbZUS='011000' and StatusUb='P' and TypSkladki='OE' and DataZmiany='1999-01-01'");
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Contains(przed, w => w.StartsWith("OE|") && w.Contains("|O|Obowiązkowe|O|Obowiązkowe|"));
			Assert.Equal("OE|D|Dobrowolne|N|Nie", po.Where(w => w.StartsWith("OE|")).Select(w => string.Join("|", w.Split('|').Where((k, i) => i == 0 || (i >= 2 && i <= 5)))).Single());
		}

		/// <summary>Dopisz podstawowy, tytuł testu z zasadami OE (wiersze "(@0, 'P', 'OE', data, płatnik, ubezpieczony)") wpisany,
		/// potem początek okresu 01.03.2024 wpisany i pole opuszczone: wiersze siatki zasad przed zmianą daty i po niej.</summary>
		string[][] ZasadyPrzedIPoZmianieDaty(string zasadyOE)
		{
			string tytul = "Y" + nrEwid % 100000;
			baza.PolBezW("insert into KPSlTytUZUS (KodUbZUS, Nazwa) values (@0, 'Tytul testu')", tytul, DbType.AnsiString, tytul.Length);
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values " + zasadyOE,
				tytul, DbType.AnsiString, tytul.Length);
			string[] przed = null, po = null;
			List<string> komunikaty;
			try
			{
				komunikaty = WDopisaniuOkresu(f =>
				{
					Control siatka = Pole<Control>(f, "infraFlexGridRob");
					// Tytuł, potem data wpisane w pola i pola opuszczone (walidacja pola przy wyjściu z niego).
					Infra.Formy.ProstySlownikKontrolka pole = Pole<Infra.Formy.ProstySlownikKontrolka>(f, "pskTytulUbezpieczenia");
					pole.Text = tytul;
					pole._IsOk();
					przed = Ekran.Wiersze(siatka);
					Infra.Formy.InfraDateEdit od = Pole<Infra.Formy.InfraDateEdit>(f, "ideDataUbezpieczeniaOd");
					od.Value = new DateTime(2024, 3, 1);
					od._IsOk();
					po = Ekran.Wiersze(siatka);
				});
			}
			finally
			{
				baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS=@0", tytul, DbType.AnsiString, tytul.Length);
				baza.PolBezW("delete from KPSlSklZUS where KodUbZUS=@0", tytul, DbType.AnsiString, tytul.Length);
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			return new[] { przed, po };
		}

		[Fact]
		public void OknoOkresuUbezpieczeniaPokazujeZasadyObowiazujaceOdWpisanejDaty()
		{
			// Zasada OE od 1999: O/O, od 01.02.2024: D/N; siatka pokazuje zasadę obowiązującą od wpisanej daty.
			string[][] siatka = ZasadyPrzedIPoZmianieDaty("(@0, 'P', 'OE', '1999-01-01', 'O', 'O'), (@0, 'P', 'OE', '2024-02-01', 'D', 'N')");

			Func<string[], string> oe = w => w.Where(x => x.StartsWith("OE|")).Select(x => string.Join("|", x.Split('|').Where((k, i) => i == 0 || (i >= 2 && i <= 6)))).Single();
			Assert.Equal("OE|O|Obowiązkowe|O|Obowiązkowe|01.01.1999", oe(siatka[0]));
			Assert.Equal("OE|D|Dobrowolne|N|Nie|01.02.2024", oe(siatka[1]));
		}

		[Fact]
		public void OknoOkresuUbezpieczeniaPokazujeZasadyPoZmianieDatyGdySiatkaPusta()
		{
			// Zasada OE dopiero od 01.02.2024: na proponowany początek umowy (01.01.2024) siatka pusta; po wpisaniu
			// 01.03.2024 pokazuje zasadę obowiązującą od tej daty.
			string[][] siatka = ZasadyPrzedIPoZmianieDaty("(@0, 'P', 'OE', '2024-02-01', 'D', 'N')");

			Assert.DoesNotContain(siatka[0], w => w.StartsWith("OE|"));
			Assert.Equal(new[] { "OE|D|Dobrowolne|N|Nie|01.02.2024" }, siatka[1].Where(x => x.StartsWith("OE|")).Select(x => string.Join("|", x.Split('|').Where((k, i) => i == 0 || (i >= 2 && i <= 6)))));
		}

		[Fact]
		public void OknoOkresuUbezpieczeniaUmowyBezStatusuZatrudnieniaOtwieraSie()
		{
			// Umowa T/1 bez zapisanego statusu zatrudnienia, z okresem 011000 w styczniu 2024 (status ubezpieczenia P): okno
			// okresu otwiera Dopisz podstawowy (status Obcy), Zmień i Podgląd okresu (status P: Pracownik); każde Anuluj.
			baza.PolBezW("update KPKUPiC set StatusZatrudn=NULL where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, OkresDo, StatusUb, UbPodstDodat, UbezpieczPrzerwa) values ('1', @0, 'T/1', '011000', '2024-01-01', '2024-01-31', 'P', 'P', '0')",
				nrEwid, DbType.Int32, 4);
			List<int> statusy = new List<int>();
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
				c.WywolanieKPZUS_OKUB(okno);
				FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible && f.Owner == okno);
				try { foreach (string przycisk in new[] { "buttonDopiszP", "buttonZmien", "buttonPokaz" }) Pole<Button>(okresy, przycisk).PerformClick(); }
				finally { okresy.Close(); }
			}, f =>
			{
				if (!(f is FrmKPZUS_OKUB_Dopisz)) return false;
				statusy.Add(Pole<ComboBox>(f, "cmbStatusUbezp").SelectedIndex);
				Kliknij(f, "btnAnuluj");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { 0, 1, 1 }, statusy);
		}

		[Fact]
		public void OknoOkresowUbezpieczeniaDopisujeOkresUmowyCywilnoprawnejWybranejWOknie()
		{
			// Osoba tylko z umową zlecenia wpisaną w oknie umów cywilnoprawnych (rodzaj UZ, status ze słownika); okno okresów
			// bez wybranej umowy (jak z przycisku okna wyboru), w nim umowa wybrana przyciskiem "..." panelu umowy, Dopisz
			// podstawowy, w oknie okresu kod NFZ, OK.
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4);
			string nfz = "N" + nrEwid % 100000;
			bool tytulTestu = baza.PolDajInt("select count(*) from KPSlTytUZUS where KodUbZUS='011000'") == 0;
			if (tytulTestu) baza.PolBezW("insert into KPSlTytUZUS (KodUbZUS, Nazwa) values ('011000', 'Pracownik')");
			baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa) values ('105', @0, 'Test')", nfz, DbType.AnsiString, nfz.Length);
			string umowa = null; string[] naglowkiUmow = null;
			List<string> komunikaty;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					OknoUC(c, okno, uc => { Pole<Button>(uc, "buttonNowa").PerformClick(); });
					// Jak przycisk okna wyboru: bez wybranej umowy.
					c.WybranaUmowa = null;
					c.WywolanieKPZUS_OKUB(okno);
					FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible && f.Owner == okno);
					try
					{
						for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
						Pole<Button>(okresy, "helpButton").PerformClick();
						umowa = Pole<Control>(okresy, "panelUmowa").Controls.Find("labelKodNazwa", true).Single().Text;
						Pole<Button>(okresy, "buttonDopiszP").PerformClick();
					}
					finally { okresy.Close(); }
				}, f =>
				{
					if (f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)
					{
						ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains("UZ"));
						Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(2024, 3, 1);
						DateTimePicker @do = Pole<DateTimePicker>(f, "dataDo");
						@do.Checked = true; @do.Value = new DateTime(2024, 5, 31);
						Kliknij(f, "buttonOK");
					}
					else if (f is Infra.KP.Komponent.KPZATR.WykazUmowForm)
					{
						naglowkiUmow = Ekran.Naglowki(Wszystkie(f).OfType<DataGridView>().Single());
						f.BeginInvoke((Action)(() => Wszystkie(f).OfType<Button>().Single(b => b.Text == "OK").PerformClick()));
					}
					else if (f is FrmKPZUS_OKUB_Dopisz)
					{
						Pole<Control>(f, "pskKodNFZ").Text = nfz;
						Kliknij(f, "btnOk");
					}
					else return false;
					return true;
				});
			}
			finally
			{
				baza.PolBezW("delete from KPSlRozne where SymbSlow='105' and Kod=@0", nfz, DbType.AnsiString, nfz.Length);
				if (tytulTestu) baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS='011000'");
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.StartsWith("UZ ", umowa);
			Assert.Equal(new[] { "Typ umowy", "Nr umowy", "Podst./dod.", "Rodzaj umowy", "Od dnia", "Do dnia" }, naglowkiUmow);
			DataTable o = baza.PolDajDT_DA("select TypUmowy, KodUbZUS, OkresOd, OkresDo, UbPodstDodat, KodNFZ from KPKUPiCUZUS where NrEwid=@0", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "2 011000 2024-03-01 2024-05-31 P " + nfz }, o.Rows.Cast<DataRow>().Select(r => r["TypUmowy"] + " " + r["KodUbZUS"] + " " + ((DateTime)r["OkresOd"]).ToString("yyyy-MM-dd") + " "
				+ ((DateTime)r["OkresDo"]).ToString("yyyy-MM-dd") + " " + r["UbPodstDodat"] + " " + r["KodNFZ"]).ToArray());
		}

		[Fact]
		public void UmowaZlecenieWpisanaPoWczytaniuUmowJestWWykazieUmowOkresowUbezpieczen()
		{
			// Umowy osoby wczytane przez okno okresów ubezpieczeń; potem umowa zlecenia (od 1.03.2024) wpisana w oknie umów
			// cywilnoprawnych jest w wykazie umów "..." okna okresów bez ponownego uruchomienia programu.
			string[] wykaz = null;
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WywolanieKPZUS_OKUB(okno);
				Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible).Close();
				OknoUC(c, okno, uc => { Pole<Button>(uc, "buttonNowa").PerformClick(); });
				c.WybranaUmowa = null;
				c.WywolanieKPZUS_OKUB(okno);
				FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible);
				try { Pole<Button>(okresy, "helpButton").PerformClick(); }
				finally { okresy.Close(); }
			}, f =>
			{
				if (f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)
				{
					ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
					rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains("UZ"));
					Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(2024, 3, 1);
					Kliknij(f, "buttonOK");
				}
				else if (f is Infra.KP.Komponent.KPZATR.WykazUmowForm)
				{
					wykaz = Ekran.Wiersze(Wszystkie(f).OfType<DataGridView>().Single());
					f.BeginInvoke((Action)(() => Wszystkie(f).OfType<Button>().Single(b => b.Text == "OK").PerformClick()));
				}
				else return false;
				return true;
			});
			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.NotNull(wykaz);
			Assert.Contains(wykaz, w => w.Contains("T/1"));
			Assert.Contains(wykaz, w => w.StartsWith("2|") && w.Contains("|UZ|01.03.2024|"));
		}

		[Fact]
		public void OknoLimitowAbsencjiDopisujeLimit()
		{
			// Składnik urlopu wypoczynkowego (słownik A, typ W) o losowym kodzie; warunki okna limitów: ten składnik, rok 2024;
			// Dopisz w oknie limitów: przyznanie 20 dni 1.01.2024, OK.
			string kod = "U" + nrEwid % 100000;
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, TypSkPl, NazwaSkr) values (@0, 'A', 'W', 'Urlop testu')", kod, DbType.AnsiString, kod.Length);
			List<string> komunikaty;
			string grupa = null;
			string[] naglowki = null;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
					c.WywolanieKPZATR_LIMITYABS(okno);
					KPZATR_LIMITYABS limity = Application.OpenForms.OfType<KPZATR_LIMITYABS>().Single(f => f.Visible);
					try { Pole<Button>(limity, "buttonDopisz").PerformClick(); naglowki = Ekran.Naglowki(Pole<Control>(limity, "grid")); }
					finally { limity.Close(); }
				}, f =>
				{
					if (f is WARPOCZ_GRUMROKSLSKPL)
					{
						WARPOCZ_GRUMROKSLSKPL w = (WARPOCZ_GRUMROKSLSKPL)f;
						grupa = Pole<ComboBox>(f, "comboGrupaUmow").Text;
						w.SymbolAbsencji = kod;
						w.Rok = 2024;
					}
					else if (f is KPZATR_LIMITYABS_Dopisz)
					{
						Pole<DateTimePicker>(f, "dataUprawnDate").Value = new DateTime(2024, 1, 1);
						Pole<NumericUpDown>(f, "limitDniNumeric").Value = 20;
						Pole<TextBox>(f, "opisText").Text = "przyznanie testu";
					}
					else return false;
					Kliknij(f, "buttonOK");
					return true;
				});
			}
			finally { baza.PolBezW("delete from XSlSkPl where KodSkl=@0", kod, DbType.AnsiString, kod.Length); }

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal("podstawowa", grupa);
			Assert.Equal(new[] { "Data uprawnienia", "Akcja", "Limit dni", "Norma dobowa", "Wymiar etatu", "Na żądanie", "Limit godzin" }, naglowki.Take(7));
			DataTable l = baza.PolDajDT_DA("select Rok, PodstDodat, KodSkl, DataUprawn, LimitDni, Opis from KPLimityAbsPrac where NrEwid=@0", nrEwid, DbType.Int32, 4);
			Assert.Equal(new[] { "2024 P " + kod + " 2024-01-01 20 przyznanie testu" }, l.Rows.Cast<DataRow>().Select(r => r["Rok"] + " " + r["PodstDodat"] + " " + r["KodSkl"] + " "
				+ ((DateTime)r["DataUprawn"]).ToString("yyyy-MM-dd") + " " + Convert.ToDecimal(r["LimitDni"]).ToString("0.##") + " " + r["Opis"]).ToArray());
		}

		[Fact]
		public void OknoStazuWyliczaStazZPoprzedniegoZatrudnienia()
		{
			// Rodzaj stażu o losowym numerze; zatrudnienie u poprzedniego pracodawcy w 2020 r. (366 dni) zaliczone do niego.
			// W oknie stażu umowy T/1 (od 1.01.2024, otwarta) Wylicz staże: data ciągłości 366 dni przed początkiem umowy,
			// wiersz stażu w siatce okna i w bazie (KPUPStaz).
			short rodz = (short)(100 + nrEwid % 30000);
			baza.PolBezW("insert into KPStazNaglowki (RodzStazu, NazwaSkr, DzienObliczWymiaruPlace, RodzStazPowiazany) values (@0, 'Staż testu', '1', 0)", rodz, DbType.Int16, 2);
			baza.PolBezW("insert into KPObcyPrac (NrEwid, LpZapisu, DzZatrOd, DzZatrDo, NZaklad) values (@0, 1, '2020-01-01', '2020-12-31', 'Poprzedni')", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPObcyPracStaz (NrEwid, LpZapisu, RodzStazu, PodstDodat, ZaOkrOd, ZaOkrDo, CzyZalicz) values (@0, 1, @1, 'P', '2020-01-01', '2020-12-31', 'T')",
				nrEwid, DbType.Int32, 4, (int)rodz, DbType.Int32, 4);
			string[] siatka = null;
			List<string> komunikaty;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					c.UstawWybranaUmowe(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(nrEwid, '1', "T/1"));
					c.WywolanieKPZATR_STAZ(okno);
					FrmKPZATR_STAZ staz = Application.OpenForms.OfType<FrmKPZATR_STAZ>().Single(f => f.Visible);
					try
					{
						Pole<Button>(staz, "buttonWylicz").PerformClick();
						siatka = ((BindingSource)Pole<Infra.Formy.InfraFlexGrid>(staz, "gridStaze").DataSource).Cast<DataRowView>()
							.Where(v => Convert.ToInt32(v["RodzStazu"]) == rodz).Select(v => v["NrUmowy"] + " " + ((DateTime)v["DataCiagl"]).ToString("yyyy-MM-dd")).ToArray();
					}
					finally { staz.Close(); }
				}, f => false);
			}
			finally
			{
				baza.PolBezW("delete from KPObcyPracStaz where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from KPObcyPrac where NrEwid=@0", nrEwid, DbType.Int32, 4);
				baza.PolBezW("delete from KPStazNaglowki where RodzStazu=@0", rodz, DbType.Int16, 2);
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { "T/1 2022-12-31" }, siatka);
			DataTable st = baza.PolDajDT_DA("select DataCiagl, OkresyZaliczDni, OkresyOdliczDni from KPUPStaz where NrEwid=@0 and RodzStazu=@1", nrEwid, DbType.Int32, 4, (int)rodz, DbType.Int32, 4);
			Assert.Equal(new[] { "2022-12-31 366 0" }, st.Rows.Cast<DataRow>().Select(r => ((DateTime)r["DataCiagl"]).ToString("yyyy-MM-dd") + " " + r["OkresyZaliczDni"] + " " + r["OkresyOdliczDni"]).ToArray());
		}

		[Fact]
		public void OknoStazuBezWierszyWyliczaOstatniaUmoweOsoby()
		{
			// Przycisk Staż okna wyboru czyści wybraną umowę; osoba bez staży: Wylicz staże liczy jej ostatnią umowę (T/1), nie prosi o wybór umowy.
			short rodz = (short)(100 + nrEwid % 30000);
			baza.PolBezW("insert into KPStazNaglowki (RodzStazu, NazwaSkr, DzienObliczWymiaruPlace, RodzStazPowiazany) values (@0, 'Staż testu', '1', 0)", rodz, DbType.Int16, 2);
			int wierszy = -1;
			List<string> komunikaty;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					c.WybranaUmowa = null;
					c.WywolanieKPZATR_STAZ(okno);
					FrmKPZATR_STAZ staz = Application.OpenForms.OfType<FrmKPZATR_STAZ>().Single(f => f.Visible);
					try
					{
						Pole<Button>(staz, "buttonWylicz").PerformClick();
						wierszy = Ekran.Wiersze(Pole<Infra.Formy.InfraFlexGrid>(staz, "gridStaze")).Count(w => w.Contains("T/1"));
					}
					finally { staz.Close(); }
				}, f => false);
			}
			finally { baza.PolBezW("delete from KPStazNaglowki where RodzStazu=@0", rodz, DbType.Int16, 2); }
			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.True(wierszy > 0, wierszy.ToString());
		}

		[Fact]
		public void OknoStazuZPrzyciskuZapisujeTabliceWymiarowIWylicza()
		{
			// Okno stażu otwarte jak przyciskiem "Staż pracy" (bez wybranej umowy), z wierszem stażu umowy T/1: numer tablicy
			// wymiarów wpisany w siatce trafia do bazy, a "Wylicz staże" liczy staże umowy tego wiersza.
			baza.PolBezW("insert into KPUPStaz (NrEwid, TypUmowy, NrUmowy, RodzStazu, Zalicz, DataCiagl, NrTablicySt) values (@0, '1', 'T/1', 6, 'F', '2024-01-01', 0)", nrEwid, DbType.Int32, 4);
			string wyliczenie = null;
			string[] naglowki = null;
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WybranaUmowa = null;
				c.WywolanieKPZATR_STAZ(okno);
				FrmKPZATR_STAZ staz = Application.OpenForms.OfType<FrmKPZATR_STAZ>().Single(f => f.Visible);
				try
				{
					DataGridView g = Ekran.Siatka(Pole<Infra.Formy.InfraFlexGrid>(staz, "gridStaze"));
					naglowki = Ekran.Naglowki(g);
					g.CurrentCell = g.Rows[0].Cells["NrTablicySt"];
					g.BeginEdit(true);
					g.EditingControl.Text = "1";
					g.EndEdit();
					Pole<Button>(staz, "buttonWylicz").PerformClick();
					wyliczenie = Pole<Label>(staz, "labelWyliczenie").Text;
				}
				finally { staz.Close(); }
			}, f => false);

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.StartsWith("Umowa T/1:", wyliczenie);
			Assert.Equal(new[] { "Rodzaj stażu", "Data ciągłości", "Tablica wymiarów" }, new[] { naglowki[3], naglowki[8], naglowki[12] });
			Assert.Equal(1, Convert.ToInt32(baza.PolDajDT_DA("select NrTablicySt from KPUPStaz where NrEwid=@0 and RodzStazu=6", nrEwid, DbType.Int32, 4).Rows[0][0]));
		}

		[Fact]
		public void OknoUmowCywilnoprawnychDopisujeRateUmowy()
		{
			// Umowa cywilnoprawna osoby (typ 2) od 15.01.2024, wypłata 10. dnia co miesiąc. Okno umów cywilnoprawnych ją pokazuje;
			// Wzór płac i rachunki, w nim Nowa rata: rachunek 10.02.2024 (sobota) cofnięty na piątek 9.02.2024, w siatce i w bazie;
			// następne raty co miesiąc, a rachunek wybrany w siatce zostaje wybrany po Nowej racie.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo, StatusZatrudn, DzienWypl, IloscRatUC, IlMcyPowt, Oper, DataCzas)"
				+ " values ('2', @0, 'C/1', 'P', 'UZ', '2024-01-15', '2024-12-31', 'Z', 10, 11, 1, 'TEST', '2024-01-01')", nrEwid, DbType.Int32, 4);
			string[] umowy = null, rachunki = null;
			int wybrany = -1;
			List<string> komunikaty;
			Action<CtrlKPZATR, OknoWyborOsobKPZATR> start = (c, okno) =>
			{
				OknoUC(c, okno, uc =>
				{
					umowy = ((BindingSource)Pole<Infra.Formy.InfraFlexGrid>(uc, "gridUmowy").DataSource).Cast<DataRowView>().Select(v => v["TypUmowy"] + " " + v["NrUmowy"]).ToArray();
					Pole<Button>(uc, "buttonWzor").PerformClick();
				});
			};
			Func<Form, bool> obsluz = f =>
			{
				if (!(f is Infra.KP.Kadry.KPZATR_UC_UMOWA.FrmKPZATR_UC_UMOWA)) return false;
				Button rata = Wszystkie(f).OfType<Button>().Single(b => b.Text == "Nowa rata");
				rata.PerformClick();
				rata.PerformClick();
				// Rachunek wybrany w siatce zostaje wybrany po akcji okna (po odświeżeniu był wybrany pierwszy).
				DataGridView dgv = Pole<DataGridView>(f, "dgvRachunki");
				dgv.CurrentCell = dgv.Rows[1].Cells.Cast<DataGridViewCell>().First(k => k.Visible);
				rata.PerformClick();
				wybrany = dgv.CurrentRow.Index;
				rachunki = dgv.Rows.Cast<DataGridViewRow>().Where(w => w.DataBoundItem is DataRowView)
					.Select(w => ((DateTime)((DataRowView)w.DataBoundItem)["DataRachunku"]).ToString("yyyy-MM-dd")).ToArray();
				f.Close();
				return true;
			};
			DataTable r;
			try
			{
				komunikaty = Prowadz(start, obsluz);
				r = baza.PolDajDT_DA("select NrUmowy, DataRachunku, NrRachunku from KPUCRachunki where NrEwid=@0", nrEwid, DbType.Int32, 4);
			}
			finally { baza.PolBezW("delete from KPUCRachunki where NrEwid=@0", nrEwid, DbType.Int32, 4); }

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { "2 C/1" }, umowy);
			Assert.Equal(new[] { "2024-02-09", "2024-03-08", "2024-04-10" }, rachunki);
			Assert.Equal(1, wybrany);
			Assert.Equal("C/1 2024-02-09 0", r.Rows.Cast<DataRow>().Select(w => w["NrUmowy"] + " " + ((DateTime)w["DataRachunku"]).ToString("yyyy-MM-dd") + " " + w["NrRachunku"]).First());
		}

		[Fact]
		public void OknoUmowCywilnoprawnychZawieraZmieniaIKonczyUmowe()
		{
			// W oknie umów cywilnoprawnych: Nowa umowa (rodzaj zlecenia ze słownika, 1.03-31.05.2024, 3 raty 10. dnia, przedmiot;
			// numer i status domyślne: status P z trwającej umowy o pracę T/1 rodzaju UP), Zmień (koniec 30.06.2024), Zakończ (30.04.2024).
			// Zapis przez CntrlUC: umowa, historia, raty.
			string kod = "Z" + nrEwid, przedmiot = "Przedmiot " + nrEwid;
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa, StatusZatrud) values ('2', @0, 'Zlecenie test', 'Z')", kod, DbType.AnsiString, 10);
			string[] siatka = null;
			List<string> komunikaty;
			DataTable u, h, r;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					OknoUC(c, okno, uc =>
					{
						foreach (string przycisk in new[] { "buttonNowa", "buttonZmien", "buttonZakoncz" })
							Pole<Button>(uc, przycisk).PerformClick();
						siatka = Ekran.Wiersze(Pole<Infra.Formy.InfraFlexGrid>(uc, "gridUmowy"));
					});
				}, f =>
				{
					if (!(f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)) return false;
					if (f.Text.StartsWith("Nowa"))
					{
						ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains(kod));
						Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(2024, 3, 1);
						DateTimePicker @do = Pole<DateTimePicker>(f, "dataDo");
						@do.Checked = true; @do.Value = new DateTime(2024, 5, 31);
						Pole<ComboBox>(f, "comboPrzedmiot").Text = przedmiot;
						Pole<NumericUpDown>(f, "numIloscRat").Value = 3;
					}
					else if (f.Text.StartsWith("Zmiana"))
						Pole<DateTimePicker>(f, "dataDo").Value = new DateTime(2024, 6, 30);
					else
						Pole<DateTimePicker>(f, "dataZakoncz").Value = new DateTime(2024, 4, 30);
					Kliknij(f, "buttonOK");
					return true;
				});
				u = baza.PolDajDT_DA("select NrUmowy, KodUmowy, DataUmowyOd, DataUmowyDo, DataZakoncz, PrzedmUC, StatusZatrudn, IloscRatUC from KPKUPiC where TypUmowy='2' and NrEwid=@0", nrEwid, DbType.Int32, 4);
				h = baza.PolDajDT_DA("select DataZmiany, TypZmiany from KPKHP where TypUmowy='2' and NrEwid=@0 order by DataZmiany", nrEwid, DbType.Int32, 4);
				r = baza.PolDajDT_DA("select DataRachunku from KPUCRachunki where NrEwid=@0 order by DataRachunku", nrEwid, DbType.Int32, 4);
			}
			finally
			{
				baza.PolBezW("delete from KPSlUmowy where TypUmowy='2' and Kod=@0", kod, DbType.AnsiString, 10);
				baza.PolBezW("delete from XSlPrzedmUC where Opis=@0", przedmiot, DbType.AnsiString, przedmiot.Length);
			}

			Func<object, string> d = o => o == DBNull.Value ? "-" : ((DateTime)o).ToString("yyyy-MM-dd");
			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(1, u.Rows.Count);
			DataRow w = u.Rows[0];
			Assert.StartsWith("2024", (string)w["NrUmowy"]);
			Assert.Equal(kod + " 2024-03-01 2024-06-30 2024-04-30 " + przedmiot + " P 3", w["KodUmowy"] + " " + d(w["DataUmowyOd"]) + " " + d(w["DataUmowyDo"]) + " " + d(w["DataZakoncz"]) + " " + w["PrzedmUC"] + " " + w["StatusZatrudn"] + " " + w["IloscRatUC"]);
			Assert.Equal(new[] { "2024-03-01 U", "2024-04-30 Z" }, h.Rows.Cast<DataRow>().Select(x => d(x["DataZmiany"]) + " " + x["TypZmiany"]).ToArray());
			Assert.Equal(new[] { "2024-04-10", "2024-05-10", "2024-06-10" }, r.Rows.Cast<DataRow>().Select(x => d(x[0])).ToArray());
			Assert.Contains(w["NrUmowy"] + "|Zlecenie test|01.03.2024|30.06.2024|30.04.2024||", siatka);
		}

		[Fact]
		public void OknoUmowCywilnoprawnychPoZmianieNaWiecejRatDopisujeRaty()
		{
			// Nowa umowa zlecenia 1.03-31.05.2024, 3 raty 10. dnia; Zmień: koniec 30.06.2024 i 4 raty - czwarta rata 10.07.2024
			// dopisana do trzech zapisanych.
			string kod = "Z" + nrEwid, przedmiot = "Przedmiot " + nrEwid;
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa, StatusZatrud) values ('2', @0, 'Zlecenie test', 'Z')", kod, DbType.AnsiString, 10);
			List<string> komunikaty;
			DataTable r;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					OknoUC(c, okno, uc =>
					{
						Pole<Button>(uc, "buttonNowa").PerformClick();
						Pole<Button>(uc, "buttonZmien").PerformClick();
					});
				}, f =>
				{
					if (!(f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)) return false;
					if (f.Text.StartsWith("Nowa"))
					{
						ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains(kod));
						Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(2024, 3, 1);
						DateTimePicker @do = Pole<DateTimePicker>(f, "dataDo");
						@do.Checked = true; @do.Value = new DateTime(2024, 5, 31);
						Pole<ComboBox>(f, "comboPrzedmiot").Text = przedmiot;
						Pole<NumericUpDown>(f, "numIloscRat").Value = 3;
					}
					else
					{
						Pole<DateTimePicker>(f, "dataDo").Value = new DateTime(2024, 6, 30);
						Pole<NumericUpDown>(f, "numIloscRat").Value = 4;
					}
					Kliknij(f, "buttonOK");
					return true;
				});
				r = baza.PolDajDT_DA("select DataRachunku from KPUCRachunki where NrEwid=@0 order by DataRachunku", nrEwid, DbType.Int32, 4);
			}
			finally
			{
				baza.PolBezW("delete from KPSlUmowy where TypUmowy='2' and Kod=@0", kod, DbType.AnsiString, 10);
				baza.PolBezW("delete from XSlPrzedmUC where Opis=@0", przedmiot, DbType.AnsiString, przedmiot.Length);
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { "2024-04-10", "2024-05-10", "2024-06-10", "2024-07-10" }, r.Rows.Cast<DataRow>().Select(x => ((DateTime)x[0]).ToString("yyyy-MM-dd")).ToArray());
		}

		[Fact]
		public void OknoUmowCywilnoprawnychDatujeRatyDniemWyplaty()
		{
			// Nowa umowa zlecenia 1.06-31.10.2024, 3 raty co miesiąc 30. dnia: rata lipcowa 30.07 (nie 31.07), sierpniowa
			// 30.08, ostatnia przesunięta na koniec umowy 31.10.
			string kod = "Z" + nrEwid, przedmiot = "Przedmiot " + nrEwid;
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa, StatusZatrud) values ('2', @0, 'Zlecenie test', 'Z')", kod, DbType.AnsiString, 10);
			List<string> komunikaty;
			DataTable r;
			try
			{
				komunikaty = Prowadz((c, okno) => OknoUC(c, okno, uc => Pole<Button>(uc, "buttonNowa").PerformClick()), f =>
				{
					if (!(f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)) return false;
					ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
					rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains(kod));
					Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(2024, 6, 1);
					DateTimePicker @do = Pole<DateTimePicker>(f, "dataDo");
					@do.Checked = true; @do.Value = new DateTime(2024, 10, 31);
					Pole<ComboBox>(f, "comboPrzedmiot").Text = przedmiot;
					Pole<NumericUpDown>(f, "numDzienWypl").Value = 30;
					Pole<NumericUpDown>(f, "numIloscRat").Value = 3;
					Kliknij(f, "buttonOK");
					return true;
				});
				r = baza.PolDajDT_DA("select DataRachunku from KPUCRachunki where NrEwid=@0 order by DataRachunku", nrEwid, DbType.Int32, 4);
			}
			finally
			{
				baza.PolBezW("delete from KPSlUmowy where TypUmowy='2' and Kod=@0", kod, DbType.AnsiString, 10);
				baza.PolBezW("delete from XSlPrzedmUC where Opis=@0", przedmiot, DbType.AnsiString, przedmiot.Length);
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { "2024-07-30", "2024-08-30", "2024-10-31" }, r.Rows.Cast<DataRow>().Select(x => ((DateTime)x[0]).ToString("yyyy-MM-dd")).ToArray());
		}

		[Fact]
		public void OknoUmowCywilnoprawnychPoZmianieDrugiejUmowyZostajeNaNiej()
		{
			// Dwie umowy zlecenia wpisane w oknie (Nowa umowa od 15.01.2024, potem od 1.03.2024: ta pierwsza w siatce); wybrana
			// druga w siatce, Zmień (koniec 30.06.2024), OK: wybrana zostaje umowa zmieniona, na której działa potem
			// "Wzór płac i rachunki" (była pierwsza).
			string kod = "Z" + nrEwid;
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa, StatusZatrud) values ('2', @0, 'Zlecenie test', 'Z')", kod, DbType.AnsiString, 10);
			string przed = null, po = null;
			int nowa = 0;
			List<string> komunikaty;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					OknoUC(c, okno, uc =>
					{
						Pole<Button>(uc, "buttonNowa").PerformClick();
						Pole<Button>(uc, "buttonNowa").PerformClick();
						Infra.Formy.InfraFlexGrid g = Pole<Infra.Formy.InfraFlexGrid>(uc, "gridUmowy");
						g.Row = g.Rows.Fixed + 1;
						przed = Ekran.Wiersze(g)[g.Row - g.Rows.Fixed];
						Pole<Button>(uc, "buttonZmien").PerformClick();
						po = Ekran.Wiersze(g)[g.Row - g.Rows.Fixed];
					});
				}, f =>
				{
					if (!(f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)) return false;
					if (f.Text.StartsWith("Nowa"))
					{
						ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj");
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains(kod));
						Pole<DateTimePicker>(f, "dataOd").Value = nowa++ == 0 ? new DateTime(2024, 1, 15) : new DateTime(2024, 3, 1);
					}
					else
					{
						DateTimePicker @do = Pole<DateTimePicker>(f, "dataDo");
						@do.Checked = true; @do.Value = new DateTime(2024, 6, 30);
					}
					Kliknij(f, "buttonOK");
					return true;
				});
			}
			finally { baza.PolBezW("delete from KPSlUmowy where TypUmowy='2' and Kod=@0", kod, DbType.AnsiString, 10); }

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Contains("|15.01.2024||", przed);
			Assert.Contains("|15.01.2024|30.06.2024|", po);
		}

		[Fact]
		public void UmowaCywilnoprawnaRodzajPrzychoduTworzyWzorPlac()
		{
			// Nowa umowa z rodzajem przychodu ze słownika: wzór płac umowy dostaje pakiet składników tego przychodu
			// (KPUCGenerujSkladnikiRodzPrzy), a kwota składnika wpisana w siatce wzoru trafia do bazy (KPUCPlaceWzor).
			string kod = "Z" + nrEwid, przychod = "Y" + nrEwid, skladnik = "Y" + nrEwid;
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa, StatusZatrud) values ('2', @0, 'Zlecenie test', 'Z')", kod, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPSlRodzPrzy (KodPrzych, Nazwa, RejestrLP) values (@0, 'Przychód test', 'C')", przychod, DbType.AnsiString, 10);
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, RodzajMiaryEw, TypSkPl, KodPrzych) values (@0, 'S', 'Wynagrodzenie test', 'W', 'W', @1)",
				skladnik, DbType.AnsiString, 10, przychod, DbType.AnsiString, 10);
			string[] wzor = null, rachunek = null, naglowki = null;
			List<string> komunikaty;
			DataTable u, w;
			try
			{
				komunikaty = Prowadz((c, okno) =>
				{
					OknoUC(c, okno, uc =>
					{
						Pole<Button>(uc, "buttonNowa").PerformClick();
						Pole<Button>(uc, "buttonWzor").PerformClick();
					});
				}, f =>
				{
					if (f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)
					{
						ComboBox rodzaj = Pole<ComboBox>(f, "comboRodzaj"), rodzajPrzychodu = Pole<ComboBox>(f, "comboPrzychod");
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(t => t.Contains(kod));
						rodzajPrzychodu.SelectedIndex = rodzajPrzychodu.Items.Cast<object>().ToList().FindIndex(t => t.ToString().StartsWith(przychod));
						// Od początku roku: rata w okresie obrachunkowym bieżącego roku.
						Pole<DateTimePicker>(f, "dataOd").Value = new DateTime(DateTime.Today.Year, 1, 1);
						Kliknij(f, "buttonOK");
						return true;
					}
					if (!(f is Infra.KP.Kadry.KPZATR_UC_UMOWA.FrmKPZATR_UC_UMOWA)) return false;
					DataGridView g = Pole<DataGridView>(f, "dgvWzor");
					g.CurrentCell = g.Rows[0].Cells["Wartosc"];
					g.BeginEdit(true);
					g.EditingControl.Text = "1500";
					g.EndEdit();
					wzor = Ekran.Wiersze(g);
					naglowki = Ekran.Naglowki(g).Take(2).Concat(Ekran.Naglowki(Pole<DataGridView>(f, "dgvRachunki")).Take(2)).ToArray();
					// Nowa rata, potem Składniki rachunku: składnik wzoru na rachunku (KPUCRachSkl) w siatce składników
					// (po powrocie z obsługi, by komunikat błędu zamknęła obsługa).
					f.BeginInvoke((Action)(() =>
					{
						Wszystkie(f).OfType<Button>().Single(b => b.Text == "Nowa rata").PerformClick();
						Wszystkie(f).OfType<Button>().Single(b => b.Text == "Składniki rachunku").PerformClick();
						rachunek = Ekran.Wiersze(Pole<DataGridView>(f, "dgvSkladniki"));
						f.Close();
					}));
					return true;
				});
				u = baza.PolDajDT_DA("select KodPrzych from KPKUPiC where TypUmowy='2' and NrEwid=@0", nrEwid, DbType.Int32, 4);
				w = baza.PolDajDT_DA("select KodSkladn, Wartosc from KPUCPlaceWzor where NrEwid=@0", nrEwid, DbType.Int32, 4);
			}
			finally
			{
				baza.PolBezW("delete from KPSlUmowy where TypUmowy='2' and Kod=@0", kod, DbType.AnsiString, 10);
				baza.PolBezW("delete from KPSlRodzPrzy where KodPrzych=@0", przychod, DbType.AnsiString, 10);
				baza.PolBezW("delete from XSlSkPl where KodSkl=@0", skladnik, DbType.AnsiString, 10);
				baza.PolBezW("delete from KPUCRachSkl where NrEwid=@0", nrEwid, DbType.Int32, 4);
			}

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { przychod }, u.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
			Assert.Equal(new[] { skladnik + " 1500" }, w.Rows.Cast<DataRow>().Select(r => r[0] + " " + Convert.ToDecimal(r[1]).ToString("0.##")).ToArray());
			Assert.Contains(wzor, t => t.Contains(skladnik) && t.Contains("1500"));
			Assert.Contains(rachunek, t => t.Contains(skladnik));
			Assert.Equal(new[] { "Data zmiany", "Składnik", "Data rachunku", "Nr rachunku" }, naglowki);
		}

		[Fact]
		public void OknaRejestrowPokazujaZapisyOsoby()
		{
			// Kursy BHP, nagrody, kary: po dwa zapisy osoby testu (luty, maj 2024) i jeden innej osoby (nrEwid + 1); siatka pod podpisami.
			var rejestry = new[] {
				Tuple.Create("KPKOPKursBHP", "DataKursu", "KodKursu", (Action<CtrlKPZATR, OknoWyborOsobKPZATR>)((c, f) => c.WywolanieKPZATR_KURSYBHP(f))),
				Tuple.Create("KPKOPNagrody", "DataNagrody", "KodNagrody", (Action<CtrlKPZATR, OknoWyborOsobKPZATR>)((c, f) => c.WywolanieKPZATR_NAGRODY(f))),
				Tuple.Create("KPKOPKary", "DataKary", "KodKary", (Action<CtrlKPZATR, OknoWyborOsobKPZATR>)((c, f) => c.WywolanieKPZATR_KARY(f))) };
			foreach (var r in rejestry)
				foreach (Tuple<int, DateTime, string> z in new[] { Tuple.Create(nrEwid, new DateTime(2024, 2, 5), "STARY"),
					Tuple.Create(nrEwid, new DateTime(2024, 5, 6), "NOWY"), Tuple.Create(nrEwid + 1, new DateTime(2024, 3, 7), "INNA") })
					baza.PolBezW("insert into " + r.Item1 + " (NrEwid, TypUmowy, NrUmowy, " + r.Item2 + ", " + r.Item3 + ", Oper) values (@0, '1', 'T/1', @1, @2, 'TEST')",
						z.Item1, DbType.Int32, 4, z.Item2, DbType.DateTime, 8, z.Item3, DbType.AnsiString, z.Item3.Length);
			List<string> wynik = new List<string>(), naglowki = new List<string>();
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				foreach (var r in rejestry)
				{
					r.Item4(c, okno);
					FrmKPZATR_Rejestr rejestr = Application.OpenForms.OfType<FrmKPZATR_Rejestr>().Single(f => f.Visible && f.Owner == okno);
					try
					{
						wynik.Add(rejestr.Text);
						naglowki.Add(string.Join("|", Ekran.Naglowki(Pole<Control>(rejestr, "gridZapisy")).Skip(2).Take(3)));
						DataTable d = (DataTable)Pole<Infra.Formy.InfraFlexGrid>(rejestr, "gridZapisy").DataSource;
						wynik.AddRange(d.Rows.Cast<DataRow>().Select(w => w["NrEwid"] + " " + ((DateTime)w[r.Item2]).ToString("yyyy-MM-dd") + " " + w[r.Item3]));
					}
					finally { rejestr.Close(); }
				}
			}, f => false);

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new[] { "Kursy BHP", "Nagrody", "Kary" }.SelectMany(t => new[] { t, nrEwid + " 2024-05-06 NOWY", nrEwid + " 2024-02-05 STARY" }), wynik);
			Assert.Equal(new[] { "Nr umowy|Data kursu|Kod kursu", "Nr umowy|Data nagrody|Rodzaj nagrody", "Nr umowy|Data kary|Rodzaj kary" }, naglowki);
		}

		[Fact]
		public void ZmianaKoncaUmowyUsuwaZapisyRejestrowPoKoncu()
		{
			// Umowa T/1 (od 1.01.2024, bez końca) z kursem, nagrodą i karą w marcu i w sierpniu 2024; w oknie umów Zmień,
			// koniec umowy 30.06.2024, OK: zapisy sierpniowe znikają ze wszystkich trzech rejestrów, marcowe zostają.
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', @0, 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			baza.PolBezW("update KPKUPiC set KodUmowy=@1 where NrEwid=@0", nrEwid, DbType.Int32, 4, "Z" + nrEwid, DbType.AnsiString, 10);
			foreach (DateTime d in new[] { new DateTime(2024, 3, 1), new DateTime(2024, 8, 1) })
				foreach (string t in new[] { "KPKOPKursBHP (NrEwid, TypUmowy, NrUmowy, DataKursu", "KPKOPNagrody (NrEwid, TypUmowy, NrUmowy, DataNagrody", "KPKOPKary (NrEwid, TypUmowy, NrUmowy, DataKary" })
					baza.PolBezW("insert into " + t + ") values (@0, '1', 'T/1', @1)", nrEwid, DbType.Int32, 4, d, DbType.DateTime, 8);
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				try { Pole<Button>(umowy, "buttonZmien").PerformClick(); }
				finally { umowy.Close(); }
			}, f =>
			{
				if (!(f is KPZATR_UP_NOWA)) return false;
				Pole<Infra.Formy.InfraDateEdit>(f, "datadoDateEdit").Value = new DateTime(2024, 6, 30);
				Kliknij(f, "buttonOK");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(new DateTime(2024, 6, 30), (DateTime)baza.PolDajDT_DA("select DataUmowyDo from KPKUPiC where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows[0][0]);
			Assert.Equal(new[] { "2024-03-01", "2024-03-01", "2024-03-01" }, new[] { "KPKOPKursBHP", "KPKOPNagrody", "KPKOPKary" }.Select(tab => string.Join(",",
				baza.PolDajDT_DA("select * from " + tab + " where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>().Select(r => ((DateTime)r[3]).ToString("yyyy-MM-dd")))).ToArray());
		}

		[Fact]
		public void ZmianaUmowyBezKoncaZostawiaEwidencjeCzasuPracy()
		{
			// Umowa T/1 (od 1.01.2024, bez końca) z wpisem ewidencji czasu pracy z 4.03.2024; w oknie umów Zmień, OK bez zmian:
			// wpis ewidencji zostaje.
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', @0, 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/002', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			baza.PolBezW("update KPKUPiC set KodUmowy=@1 where NrEwid=@0", nrEwid, DbType.Int32, 4, "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, GodzRozpPracy, DataZakPracy, GodzZakPracy, NrZmiany,"
				+ " LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz) values (@0, '1', 'T/1', 1, '0', '2024-03-04', 1, 'R', 8.00, '2024-03-04', 7.00, '2024-03-04', 15.00, '1', 0, 0, 0)", nrEwid, DbType.Int32, 4);
			List<string> komunikaty = Prowadz((c, okno) =>
			{
				c.WywolanieKPZATR_UP(okno);
				KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
				for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
				try { Pole<Button>(umowy, "buttonZmien").PerformClick(); }
				finally { umowy.Close(); }
			}, f =>
			{
				if (!(f is KPZATR_UP_NOWA)) return false;
				Kliknij(f, "buttonOK");
				return true;
			});

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPCzPEwid where NrEwid=@0", nrEwid, DbType.Int32, 4));
		}

		/// <summary>Kontrolka widoczna w oknie i na każdym poziomie w obszarze rodzica, niezasłonięta przez kontrolkę leżącą przed nią.</summary>
		static bool Widoczna(Control c)
		{
			if (!Ekran.WOknie(c)) return false;
			for (Control k = c; k.Parent != null; k = k.Parent)
			{
				System.Drawing.Rectangle r = k.Parent.RectangleToClient(c.RectangleToScreen(c.ClientRectangle));
				if (!k.Parent.ClientRectangle.Contains(r)) return false;
				foreach (Control s in k.Parent.Controls)
				{
					if (s == k) break;
					if (s.Visible && s.Bounds.IntersectsWith(r)) return false;
				}
			}
			return true;
		}

		[Fact]
		public void KontaktyZOknaEwidencjiOsobowejPokazujaKontaktOsoby()
		{
			// "KPEWOS Ewidencja osobowa - okno wyboru" → osoba → Kontakty: siatka pokazuje kontakt osoby, nie właściwości pustej listy,
			// pod nagłówkami kolumn okna (nie nazwami pól XMedia); "Dopisz" przy pierwszym otwarciu okna otwiera dopisanie kontaktu.
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			new KPKOP("XKP", nrEwid).Dopisz();
			baza.PolBezW("insert into XMedia (SySlow, SyKlucz, IdMedia, GrMedia, NaMedia, Zawartosc, NrEwid) values ('XKP', @0, '1', '30TelKom', 'Telefon', '600700800', @1)",
				nrEwid.ToString(), DbType.AnsiString, 7, nrEwid, DbType.Int32, 4);
			poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			string[] wiersze = null, naglowki = null;
			string dopisanie = null;
			bool klik = false;
			int tyk = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				var okno = Application.OpenForms.OfType<Infra.XInfra.XKP.XKOPEWOS.OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				Form k = Application.OpenForms.OfType<Infra.XInfra.XKP.XKOPEWOS.FrmXKOPEWOS_KONTAKT>().FirstOrDefault(f => f.Visible);
				if (++tyk > 60) { zegar.Stop(); k?.Close(); okno?.Close(); return; }
				if (okno == null) return;
				Form dm = Application.OpenForms.OfType<Infra.XInfra.FrmXMediaDM>().FirstOrDefault(f => f.Visible);
				if (dm != null) { dopisanie = dm.Text; dm.Close(); return; }
				if (k != null && (dopisanie != null || naglowki != null && tyk > 20))
				{
					k.Close(); zegar.Stop(); okno.Close(); return;
				}
				if (k != null && naglowki == null)
				{
					var g = Wszystkie(k).OfType<Infra.Formy.InfraFlexGrid>().First();
					wiersze = Enumerable.Range(g.Rows.Fixed, g.Rows.Count - g.Rows.Fixed).Select(i => Convert.ToString(g[i, "Zawartosc"])).ToArray(); naglowki = Ekran.Naglowki(g);
					Button dopisz = Wszystkie(k).OfType<Infra.Formy.InfraForm5Buttons>().First().BtnDopisz;
					k.BeginInvoke(new Action(() => dopisz.PerformClick()));
					return;
				}
				if (klik) return;
				var grid = okno.GridOknoWyboruKP;
				grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nrEwid);
				klik = true;
				ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<Infra.XInfra.XKP.Komponent.KontaktyToolStripButton>().First();
				okno.BeginInvoke(new Action(() => b.PerformClick()));
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); baza.PolBezW("delete from XMedia where SySlow='XKP' AND NrEwid=@0", nrEwid, DbType.Int32, 4); }
			Assert.Equal(new[] { "Grupa", "Nazwa", "Zawartość", "Nazwisko", "Imię", "Stanowisko", "Poufny" }, naglowki.Where(n => n.Length > 0));
			Assert.Equal(new[] { "600700800" }, wiersze);
			Assert.Equal("Kontakt - dopisanie", dopisanie);
		}

		[Fact]
		public void SiatkaOsobPokazujeKomorkeUmowyZakonczonejPozniej()
		{
			// Umowa z zakończeniem zapisanym na jej koniec (wiersz Z bez komórki): siatka osób pokazuje komórkę z zatrudnienia.
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', @0, 'Test', 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka) values (@0, '1', 'T/1', '2024-01-01', 'U', @1), (@0, '1', 'T/1', '2099-12-31', 'Z', NULL)",
				nrEwid, DbType.Int32, 4, "Z" + nrEwid, DbType.AnsiString, 10);
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			string wiersz = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				try { wiersz = Ekran.Wiersze(okno.GridOknoWyboruKP).FirstOrDefault(w => w.Contains("Zatrudniona" + nrEwid)); }
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.NotNull(wiersz);
			Assert.Contains("Z" + nrEwid + " Test", wiersz);
		}

		static IEnumerable<Control> Wszystkie(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Wszystkie(k))); }
	}
}
