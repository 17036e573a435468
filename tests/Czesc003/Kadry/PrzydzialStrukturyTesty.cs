// Test zadań "Przydział osób do segmentu struktury organizacyjnej" części 003 (CntrlKPZATR_XSlowSO):
// menu programu otwiera okno "komu brak" (prawo KP-ZATR-SLOWSO) z umowami trwającymi w dniu bez
// przydziału w słowniku wybranym w oknie, segment wpisany w oknie zapisuje się do bazy w bieżącym
// okresie firmy i umowa znika z listy "komu brak"; wydruk z menu drukuje umowę z segmentem wybranego słownika; okno "wszystkie" z menu
// pokazuje zapisany segment umowy, a zmiana wpisana w oknie zapisuje się od dnia z okna. Wiersze własne testu: osoba 900621, słownik 'T9SO'.
// Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZATR_XSlowSO;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the part 003 collection, so it runs one after another with the other classes that use
	/// the same database and windows.
	/// </summary>
	[Collection("Czesc003")]
	public class PrzydzialStrukturyTesty : IDisposable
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

		/// <summary>
		/// Besides the person's rows it also deletes the test dictionary T9SO, so a segment table
		/// left by an earlier run does not change the lists.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "KPKUPiCSlowSO", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid=900621");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900621");
			baza.PolBezW("delete from XSlowSO where SySlow='T9SO'");
		}

		public PrzydzialStrukturyTesty()
		{
			Usun();
			// Adds segment A1 to dictionary T9SO once for each period in XOkresy whose dates cover
			// today, i.e. in the firm's current period.
			baza.PolBezW("insert into XSlowSO (SySlow, OkresO, Kod, NazwaSkr) select 'T9SO', OkresO, 'A1', 'Dział A1' from XOkresy where DataOd<=CURDATE() AND DataDo>=CURDATE()");
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900621, 'Strukturalna', 'Ewa')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900621, 'T621', 'P', 'NO', '2020-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, StanowPr) values (900621, '1', 'T621', '2020-01-01', 'U', 'K621', 'S621')");
		}

		public void Dispose() { Usun(); }

		/// <summary>
		/// Works the same way as the helper of the cost allocation tests, but waits for the
		/// structure window: it polls every 300 ms from the window's own message loop, and after 30
		/// empty ticks it closes every form.
		/// </summary>
		static void ZOknem(Action akcja, Action<FrmKPZATR_XSlowSO> naOknie)
		{
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPZATR_XSlowSO okno = Application.OpenForms.OfType<FrmKPZATR_XSlowSO>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				naOknie(okno);
				if (okno.Visible) okno.Close();
			};
			zegar.Start();
			try { akcja(); } finally { zegar.Dispose(); }
		}

		[Fact]
		public void KomuBrakPokazujeUmoweASegmentZapisanyWOknieUsuwaJaZListy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_XSlowSO).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_XSlowSO) && p.Metoda.Name == "PokazSlownikBrakujace");
			Assert.Equal("Przydział osób do segmentu struktury organizacyjnej - komu brak", poz.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlKPZATR_XSlowSO).Assembly).CzyDozwolona(poz));

			// Druga umowa osoby bez komórki w historii (okno nowej umowy nie wymaga komórki).
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900621, 'T621B', 'D', 'UP', '2024-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900621, '1', 'T621B', '2024-01-01', 'U', '001/002')");
			string osoba = null, bezKomorki = null;
			bool poZapisie = true;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				// The window's rows depend on the dictionary chosen in its only ComboBox, so T9SO
				// is selected before any row is read.
				okno.Controls.OfType<ComboBox>().Single().SelectedItem = "T9SO";
				bezKomorki = okno.Dane.KPKUPiCSlowSO.FindByNrEwidTypUmowyNrUmowy(900621, "1", "T621B").Komorka;
				DSKPZATR_SlowSO.KPKUPiCSlowSORow w = okno.Dane.KPKUPiCSlowSO.FindByNrEwidTypUmowyNrUmowy(900621, "1", "T621");
				osoba = w.ImieNazwisko + " " + w.Komorka + " " + w.StanowPr;
				w.KodSO = "A1";
				// After saving, T621 has a segment in T9SO and must drop out of the "missing"
				// data.
				Assert.True(okno.Zapisz());
				poZapisie = okno.Dane.KPKUPiCSlowSO.FindByNrEwidTypUmowyNrUmowy(900621, "1", "T621") != null;
			});
			Assert.Equal("Strukturalna Ewa K621 S621", osoba);
			Assert.Equal("", bezKomorki);
			Assert.False(poZapisie);
			// The segment is stored with today as its change date.
			Assert.Equal("A1", baza.PolDajStr("select KodSO from KPKUPiCSlowSO where NrEwid=900621 AND SySlow='T9SO' AND DataZmiany=CURDATE()"));
		}

		[Fact]
		public void WszystkieZMenuPokazujaSegmentAZmianaWOknieZapisujeSie()
		{
			// A second segment, A2, and an assignment of A1 from 2020, so the "all" window has a
			// value to show and another code to change it to.
			baza.PolBezW("insert into XSlowSO (SySlow, OkresO, Kod, NazwaSkr) select 'T9SO', OkresO, 'A2', 'Dział A2' from XOkresy where DataOd<=CURDATE() AND DataDo>=CURDATE()");
			baza.PolBezW("insert into KPKUPiCSlowSO (NrEwid, TypUmowy, NrUmowy, OkresO, SySlow, DataZmiany, KodSO) select 900621, '1', 'T621', OkresO, 'T9SO', '2020-01-01', 'A1' from XOkresy where DataOd<=CURDATE() AND DataDo>=CURDATE()");
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_XSlowSO).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_XSlowSO) && p.Metoda.Name == "PokazSlownikWszystkie");
			string przed = null, po = null;
			string[] naglowki = null;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				okno.Controls.OfType<ComboBox>().Single().SelectedItem = "T9SO";
				naglowki = Ekran.Naglowki(okno.Controls.OfType<Infra.Formy.InfraFlexGrid>().Single());
				DSKPZATR_SlowSO.KPKUPiCSlowSORow w = okno.Dane.KPKUPiCSlowSO.FindByNrEwidTypUmowyNrUmowy(900621, "1", "T621");
				przed = w.KodSO;
				w.KodSO = "A2";
				Assert.True(okno.Zapisz());
				po = okno.Dane.KPKUPiCSlowSO.FindByNrEwidTypUmowyNrUmowy(900621, "1", "T621").KodSO;
			});
			Assert.Equal(new[] { "Nr ewid.", "Typ umowy", "Nr umowy", "Kod umowy", "Grupa umów", "Nazwisko i imię", "Kod", "Nazwa segmentu", "Data zmiany",
				"Komórka", "Stanowisko służbowe" }, naglowki);
			Assert.Equal("A1", przed);
			Assert.Equal("A2", po);
			// The change is stored as a new row dated today.
			Assert.Equal("A2", baza.PolDajStr("select KodSO from KPKUPiCSlowSO where NrEwid=900621 AND SySlow='T9SO' AND DataZmiany=CURDATE()"));
		}

		[Fact]
		public void WydrukZMenuDrukujeSegmentUmowy()
		{
			baza.PolBezW("insert into KPKUPiCSlowSO (NrEwid, TypUmowy, NrUmowy, OkresO, SySlow, DataZmiany, KodSO) select 900621, '1', 'T621', OkresO, 'T9SO', '2020-01-01', 'A1' from XOkresy where DataOd<=CURDATE() AND DataDo>=CURDATE()");
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_XSlowSO).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_XSlowSO) && p.Metoda.Name == "PokazSlownikWszystkieWydruk");
			string podglad = null;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				okno.Controls.OfType<ComboBox>().Single().SelectedItem = "T9SO";
				podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick());
			});
			Assert.Contains("Słownik: T9SO", podglad);
			// \S+ stands in for the printed change date; the line must carry the contract, the
			// segment code and name, and the cell and position from history.
			Assert.Matches(@"900621\s+NO\s+P\s+Strukturalna Ewa\s+A1\s+Dział A1\s+\S+\s+K621\s+S621", podglad);
		}
	}
}
