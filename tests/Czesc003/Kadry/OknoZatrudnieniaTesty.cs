// Test zadania "KPZATR Zatrudnienie - okno wyboru" (CtrlKPZATR.OknoWyboruOsobKPZATR) uruchomionego z menu programu
// (MenuProgramu): okno wyboru osób zatrudnienia pokazuje osoby rejestru XKP z bazy, a po wyborze osoby kontroler
// wczytuje jej umowy do zbioru okna (KPZATRDataSet.KPKUPiC). Wiersze własne testu: losowy numer ewidencyjny
// w rejestrze XKP z jedną umową o pracę. Oraz przyciski okna dla wybranej osoby: każdy otwiera swoje okno (umowy o pracę,
// umowy cywilnoprawne, limity absencji, kursy BHP, badania, nagrody, kary, okresy ubezpieczenia, staż pracy).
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
			foreach (string t in new[] { "KPKUPiC", "KPKHP" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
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
	}
}
