// Test zadania "KPZATR Zatrudnienie - okno wyboru" (CtrlKPZATR.OknoWyboruOsobKPZATR) uruchomionego z menu programu
// (MenuProgramu): okno wyboru osób zatrudnienia pokazuje osoby rejestru XKP z bazy, a po wyborze osoby kontroler
// wczytuje jej umowy do zbioru okna (KPZATRDataSet.KPKUPiC). Wiersze własne testu: losowy numer ewidencyjny
// w rejestrze XKP z jedną umową o pracę. Oraz przyciski okna dla wybranej osoby: każdy otwiera swoje okno (umowy o pracę,
// umowy cywilnoprawne, limity absencji, kursy BHP, badania, nagrody, kary, okresy ubezpieczenia, staż pracy), a w oknie
// umów o pracę aneks (Aneksy, Dopisz) i zakończenie umowy trafiają do bazy (KPKHP, KPKUPiC).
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
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPUPStaz", "KPLimityAbsPrac", "KPKOP" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlZUmowy where TypUmowy='1' and Kod=@0", "Z" + nrEwid, DbType.AnsiString, 10);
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
			// Sposób rozwiązania umowy wybierany w oknie zakończenia.
			baza.PolBezW("insert into KPSlZUmowy (TypUmowy, Kod, DataZmUstawy, Nazwa) values ('1', @0, '2000-01-01', 'Test')", "Z" + nrEwid, DbType.AnsiString, 10);
			PozycjaMenu poz;
			MenuProgramu menu = Menu(out poz);
			Dictionary<Form, DateTime> obsluzone = new Dictionary<Form, DateTime>();
			List<string> komunikaty = new List<string>();
			int wierszUmowy = -1;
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
						f.Close();
						continue;
					}
					DateTime kiedy;
					if (obsluzone.TryGetValue(f, out kiedy))
					{
						if (DateTime.Now - kiedy > TimeSpan.FromSeconds(5)) { komunikaty.Add("otwarte: " + f.Text); f.Close(); }
						continue;
					}
					if (f is KPZATR_UP_ZWOLN)
					{
						Pole<Infra.Formy.InfraDateEdit>(f, "datarozwDateEdit").Value = new DateTime(2024, 6, 30);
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
			Assert.Equal(new string[0], komunikaty.ToArray());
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
				if (aneksy != null && obsluzone.Keys.Any(f => f is KPZATR_ANEKS_DATA && !f.Visible)) aneksy.Close();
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
		}
	}
}
