// Test zadania "KPZATR Zatrudnienie - okno wyboru" uruchomionego z menu programu: osoba z umową o pracę, której umowy okno
// zatrudnienia już wczytało (okno okresów ubezpieczeń otwarte raz); umowa zlecenia wpisana potem w oknie umów
// cywilnoprawnych (Nowa umowa) jest w wykazie umów "..." okna okresów ubezpieczeń bez ponownego uruchomienia programu.
// Wiersze własne testu: losowy numer ewidencyjny w rejestrze XKP z jedną umową o pracę. Okno potrzebuje ekranu (Xvfb).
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
	public class UmowaCywilnoprawnaWWykazieUmowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int nrEwid = new Random().Next(9500000, 9599999);

		public UmowaCywilnoprawnaWWykazieUmowTesty()
		{
			Dispose();
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "Zleceniobiorca" + nrEwid, imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, 'T/1', 'P', 'UP', '2024-01-01', 'P', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
		}

		public void Dispose()
		{
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPUCRachunki", "KPKUPiCDaneUmowy", "KPUCPlaceWzor" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		[Fact]
		public void UmowaZlecenieWpisanaPoWczytaniuUmowJestWWykazieUmowOkresowUbezpieczen()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPZATR).Assembly);
			menu.Inicjuj();
			PozycjaMenu poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPZATR) && p.Opis == "KPZATR Zatrudnienie - okno wyboru");
			List<string> komunikaty = new List<string>();
			string[] wykaz = null;
			HashSet<Form> obsluzone = new HashSet<Form>();
			// Okna modalne: umowa zlecenia od 1.03.2024 w oknie umowy (OK); wykaz umów "..." - jego wiersze, OK.
			Timer obsluga = new Timer { Interval = 200 };
			obsluga.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !obsluzone.Contains(f)).ToList())
				{
					if (f.GetType().Name == "MessageBoxForm") { komunikaty.Add(f.Text); f.Close(); }
					else if (f is Infra.KP.Kadry.KPUC.Widok.FrmUCUmowa)
					{
						ComboBox rodzaj = (ComboBox)f.Controls.Find("comboRodzaj", true).Single();
						rodzaj.SelectedIndex = rodzaj.Items.Cast<string>().ToList().FindIndex(r => r.Contains("UZ"));
						((DateTimePicker)f.Controls.Find("dataOd", true).Single()).Value = new DateTime(2024, 3, 1);
						Button ok = (Button)f.Controls.Find("buttonOK", true).Single();
						f.BeginInvoke((Action)(() => ok.PerformClick()));
					}
					else if (f is Infra.KP.Komponent.KPZATR.WykazUmowForm)
					{
						wykaz = Ekran.Wiersze(Wszystkie(f).OfType<DataGridView>().Single());
						Button ok = Wszystkie(f).OfType<Button>().Single(b => b.Text == "OK");
						f.BeginInvoke((Action)(() => ok.PerformClick()));
					}
					else continue;
					obsluzone.Add(f);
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
					c.WywolanieKPZUS_OKUB(okno); // wczytuje umowy osoby do zbioru okna
					Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible).Close();
					new Infra.KP.Kadry.KPUC.Widok.CntrlFrmUC(c).OtwarcieOknaDoEdycji(okno);
					Form uc = Application.OpenForms.OfType<Infra.KP.Kadry.KPUC.Widok.FrmUC>().Last(f => f.Visible);
					try { ((Button)uc.Controls.Find("buttonNowa", true).Single()).PerformClick(); }
					finally { uc.Close(); }
					c.WybranaUmowa = null;
					c.WywolanieKPZUS_OKUB(okno);
					FrmKPZUS_OKUB okresy = Application.OpenForms.OfType<FrmKPZUS_OKUB>().Single(f => f.Visible);
					try { ((Button)okresy.Controls.Find("helpButton", true).Single()).PerformClick(); }
					finally { okresy.Close(); }
				}
				finally { okno.Close(); }
			};
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => komunikaty.Add("wyjątek: " + e.Exception);
			Application.ThreadException += bledy;
			obsluga.Start();
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); obsluga.Dispose(); Application.ThreadException -= bledy; }

			Assert.True(komunikaty.Count == 0, string.Join(" | ", komunikaty));
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKUPiC where NrEwid=@0 and TypUmowy='2'", nrEwid, DbType.Int32, 4));
			Assert.NotNull(wykaz);
			Assert.Contains(wykaz, w => w.Contains("T/1"));
			Assert.Contains(wykaz, w => w.StartsWith("2|") && w.Contains("|UZ|01.03.2024|"));
		}

		static IEnumerable<Control> Wszystkie(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Wszystkie(k))); }
	}
}
