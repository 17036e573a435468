// Testy zadań "Eksport dokumentów zgłoszeniowych PPK" i "Eksport składek do PPK" części 003
// (Infra.KP.PPK.CntrlExportImport): pozycja menu otwiera okno eksportu PPK (FrmPPKExpImp); folder, rodzaj eksportu, OK,
// akceptacja wykazu danych (FrmPPKExportWykazExportowanychDanych) i plik w folderze: zgłoszenia - XML deklaracji dla
// niezgłoszonej rejestracji uczestnika z indywidualną wpłatą (zdarzenie staje się zgłoszone), składki - CSV wpłaty miesiąca;
// okno "Eksport składek do pliku…" z okna uczestników: ponowne "Nalicz" miesiąca zastępuje naliczone wpłaty.
// Wiersze własne testu: instytucja aktywna 0T..., osoba o losowym numerze, folder tymczasowy; usuwane na końcu.
// Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PPK;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class EksportPPKTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// One static value for the whole process, from 1000 to 9998, because the upper bound of
		/// Next is exclusive. For example, 1234 gives person 971234, institution "0T1234", company
		/// "TP1234" and payroll list number 1234.
		/// </summary>
		static readonly int los = new Random().Next(1000, 9999);
		readonly int nrEwid = 970000 + los;
		readonly string id = "0T" + los, firma = "TP" + los;
		readonly string folder = Path.Combine(Path.GetTempPath(), "ppk" + Guid.NewGuid().ToString("N"));

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }
		/// <summary>
		/// Turns each value into the triple (value, DbType, size) that PolBezW takes. An int
		/// becomes Int32 with size 4; anything else becomes AnsiString sized by its text, but at
		/// least 1. Example: P(971234, "0T1234") gives {971234, Int32, 4, "0T1234", AnsiString, 6}.
		/// </summary>
		object[] P(params object[] w) { return w.SelectMany(x => x is int ? new object[] { x, DbType.Int32, 4 } : new object[] { x, DbType.AnsiString, Math.Max(1, x.ToString().Length) }).ToArray(); }

		public EksportPPKTesty()
		{
			// At this point kluczCW is still null, so this first Usun does not restore GFKZUSCW.
			Usun();
			Directory.CreateDirectory(folder);
			// A company row is added only when no active one exists. The cleanup deletes by SyPodm
			// = firma, which removes only a row this test added.
			if (baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND Aktywny=1") == 0)
				Sql("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, NIP, SyWaluty, Aktywny) values (1, 'XFC', @0, 'FIRMA TEST', '123-456-32-18', 'PLN', 1)", P(firma));
			Sql("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, NrUmowyPPK, FirmaKontakt, DataUruchomienia, Aktywny) values (@0, 'Instytucja testowa', 'U/1', 'kadry@firma.pl', '2031-01-01', 1)", P(id));
			Sql("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, PESEL, Plec) values ('XKP', @0, 'Oszczędna', 'Ewa', '81010112345', 'K')", P(nrEwid));
		}

		void Usun()
		{
			// Contributions and enrolments are removed before their institution in XFirmaCechyPPK.
			foreach (string t in new[] { "KPKOP_PPK", "PPKSkladki", "XFirmaCechyPPK" })
				Sql("delete from " + t + " where IdPPK=@0", P(id));
			Sql("delete from KPKOP_PPKInfo where NrEwid=@0", P(nrEwid));
			foreach (string t in new[] { "PPKKorekty", "KPWyplatySkladniki" })
				Sql("delete from " + t + " where NrEwid=@0", P(nrEwid));
			Sql("delete from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=2031 AND McObrach=7 AND NrListy=@0", P(los));
			// Puts back the earlier GFKZUSCW value, which only the two contribution tests save. A
			// missing value was saved as "".
			if (kluczCW != null) Sql("update KPParGlob set TekstParam=@0 where OkresO=0 AND SyParam='GFKZUSCW'", P(kluczCW));
			Sql("delete from KPSlKlZal where KodKlucza=@0", P(firma));
			Sql("delete from XKOP where SySlow='XKP' AND NrEwid=@0", P(nrEwid));
			Sql("delete from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND SyPodm=@0", P(firma));
			// Clears the folder remembered for operator PLACE, because Eksportuj asserts that the
			// window writes it again.
			Sql("delete from KPParOper where SyParam='KP_PPKEXPORT_FOLDER' AND Operatr='PLACE'");
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}

		public void Dispose() { Usun(); }

		/// <summary>
		/// Set by the contribution tests before they change GFKZUSCW, so that Usun can restore it.
		/// </summary>
		string kluczCW;

		/// <summary>
		/// The column captions of the data list, joined with "|" and filled in by the Eksportuj
		/// timer.
		/// </summary>
		string naglowki;

		/// <summary>
		/// Find with true also searches nested containers. Single throws when the name matches no
		/// control of type T, or more than one.
		/// </summary>
		static T Pole<T>(Form okno, string nazwa) where T : Control { return okno.Controls.Find(nazwa, true).OfType<T>().Single(); }

		/// <summary>Pozycja menu, w oknie eksportu folder testu i ustawienia (ustaw), OK, akceptacja wykazu; komunikat to błąd; okno pamięta folder operatora.</summary>
		void Eksportuj(string metoda, Action<FrmPPKExpImp> ustaw, string komunikat = null)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("ZUS", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlExportImport).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlExportImport) && p.Metoda.Name == metoda);
			int tykniecia = 0;
			List<string> komunikaty = new List<string>();
			// Gathers the messages shown while it is active. Wywolaj's finally disposes it, after
			// the timer.
			IDisposable straznik = Ekran.ZamykajKomunikaty(komunikaty);
			// Ticks keep coming while the forms are open, so these flags let each form be handled
			// only once.
			bool wyslano = false, zaakceptowano = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) =>
			{
				// The data list opens over the export window, which stays visible. That is why the
				// list is checked first.
				var wykaz = Application.OpenForms.OfType<FrmPPKExportWykazExportowanychDanych>().FirstOrDefault(f => f.Visible);
				var okno = Application.OpenForms.OfType<FrmPPKExpImp>().FirstOrDefault(f => f.Visible);
				if (wykaz != null && !zaakceptowano)
				{
					zaakceptowano = true;
					var siatka = Pole<Infra.Formy.InfraFlexGrid>(wykaz, "dgMain");
					naglowki = string.Join("|", Enumerable.Range(1, siatka.Cols.Count - 1).Select(i => siatka.Cols[i].Caption));
					// BeginInvoke posts the click, so OK runs after this handler returns and not
					// from inside the tick.
					wykaz.BeginInvoke((Action)Pole<Button>(wykaz, "btnOK").PerformClick);
				}
				else if (okno != null && !wyslano)
				{
					wyslano = true;
					Pole<TextBox>(okno, "tbxFolder").Text = folder;
					ustaw(okno);
					okno.BeginInvoke((Action)Pole<Button>(okno, "btnOK").PerformClick);
				}
				else if (++tykniecia > 150)
				{
					zegar.Stop();
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FrmPPKExportWykazExportowanychDanych || f is FrmPPKExpImp).Reverse().ToArray()) f.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); straznik.Dispose(); }
			Assert.True(zaakceptowano);
			if (komunikat == null) Assert.Empty(komunikaty);
			else Assert.Contains(komunikaty, k => k.Contains(komunikat));
			// The export window stores the chosen folder under KP_PPKEXPORT_FOLDER for the
			// operator.
			Assert.Equal(folder, baza.PolDajStr("select TekstParam from KPParOper where OkresO=0 AND SyParam='KP_PPKEXPORT_FOLDER' AND Operatr='PLACE'"));
		}

		[Fact]
		public void ZgloszeniaZapisujaPlikDeklaracjiXML()
		{
			// A registration not yet reported (Zgloszono 0) with an individual contribution of
			// 1.5%. That is what produces the declaration checked below.
			Sql("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, Aktywny, Zgloszono)"
				+ " values (@0, @1, '2031-02-01', 'REJESTRACJA', '2031-02-02', 1, 1.5, 0, 1, 0)", P(nrEwid, id));
			Eksportuj("PPK_Zgloszenie", okno => Pole<RadioButton>(okno, "rbnRejestracja").Checked = true);
			Assert.Equal("Nr ewid.|Data|Nazwisko i imię|Zdarzenie", naglowki);

			XDocument plik = XDocument.Load(Directory.GetFiles(folder, "02-DaneDeklaracji-*.ppk").Single());
			XElement uczestnik = plik.Descendants().Single(e => e.Name.LocalName == "DANE_UCZESTNIKA");
			Assert.Equal(nrEwid.ToString(), uczestnik.Elements().Single(e => e.Name.LocalName == "ID_KADRY").Value);
			XElement deklaracja = uczestnik.Descendants().Single(e => e.Name.LocalName == "DEKLARACJA");
			Assert.Equal("UCZ_ZMIANA_SKŁADKI_POD", deklaracja.Elements().Single(e => e.Name.LocalName == "TYP_DEKLARACJI").Value);
			// The percentage is parsed with the invariant culture, because the XML uses a dot.
			Assert.Equal(1.5m, decimal.Parse(deklaracja.Elements().Single(e => e.Name.LocalName == "PROCENT_SKLADKI").Value, System.Globalization.CultureInfo.InvariantCulture));
			// After the export the event is marked reported, with export number 1.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKOP_PPK where IdPPK=@0 AND Zgloszono=1 AND NrEksportu=1", P(id)));
		}

		[Fact]
		public void ZgloszeniaBezDanychDoPlikuPokazujaKomunikat()
		{
			// Rejestracja bez wpłaty indywidualnej i bez kontaktu: ani deklaracji, ani kontaktu do pliku.
			Sql("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, Aktywny, Zgloszono)"
				+ " values (@0, @1, '2031-02-01', 'REJESTRACJA', '2031-02-02', 0, 2, 0, 1, 0)", P(nrEwid, id));
			Eksportuj("PPK_Zgloszenie", okno => Pole<RadioButton>(okno, "rbnRejestracja").Checked = true, "Brak danych do eksportu.");
			// The message case writes no file at all.
			Assert.Empty(Directory.GetFiles(folder));
		}

		[Fact]
		public void SkladkiZapisujaPlikCSVWplatMiesiaca()
		{
			// Month 5: employer basic contribution 30, participant basic contribution 40, both
			// additional contributions 0.
			Sql("insert into PPKSkladki (IdPPK, NrEwid, Rok, Mies, RejestrLP, SkladkaPodZak, SkladkaPodUcz, SkladkaDodZak, SkladkaDodUcz, PodstawaSkladek, PodstSkladkaObnizona)"
				+ " values (@0, @1, 2031, 5, 'P', 30, 40, 0, 0, 2000, 'N')", P(id, nrEwid));
			Eksportuj("PPK_Skladki", okno =>
			{
				Pole<RadioButton>(okno, "rbnSkladki").Checked = true;
				Pole<Infra.Formy.InfraNumericEdit>(okno, "tbnMiesSkladki").Value = 5;
				Pole<Infra.Formy.InfraNumericEdit>(okno, "tbnRokSkladki").Value = 2031;
			});

			// The CSV is read as code page 1250. The participant's row is found by the PESEL in
			// column 1.
			string[] wiersz = File.ReadAllLines(Directory.GetFiles(folder, "SKLADKA_*.csv").Single(), Encoding.GetEncoding(1250))
				.Select(l => l.Split(';')).Single(w => w[1] == "81010112345");
			Assert.Equal(new[] { "Oszczędna", "Ewa" }, wiersz.Skip(5).Take(2));
			// Columns 7–10 hold participant basic, participant additional, employer basic and
			// employer additional (40, 0, 30, 0). Columns 12 and 13 hold month 5 and year 2031,
			// parsed with the Polish decimal comma.
			Assert.Equal(new[] { 40m, 0m, 30m, 0m, 5m, 2031m }, new[] { 7, 8, 9, 10, 12, 13 }.Select(i => decimal.Parse(wiersz[i], System.Globalization.CultureInfo.GetCultureInfo("pl-PL"))));
		}

		[Fact]
		public void PonowneNaliczenieSkladekZastepujeWplatyMiesiaca()
		{
			// Lista płac P 2031/07 ze składnikiem S3PPK1 uczestnika ze zgłoszoną rejestracją; klucz podstawy w parametrach.
			kluczCW = baza.PolDajStr("select TekstParam from KPParGlob where OkresO=0 AND SyParam='GFKZUSCW'") ?? "";
			// The test key is added to the key dictionary and set as GFKZUSCW.
			Sql("insert into KPSlKlZal (KodKlucza) values (@0)", P(firma));
			Sql("update KPParGlob set TekstParam=@0 where OkresO=0 AND SyParam='GFKZUSCW'", P(firma));
			// Zgloszono 1: the registration is already reported, so it counts for the July list.
			Sql("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, Aktywny, Zgloszono)"
				+ " values (@0, @1, '2031-02-01', 'REJESTRACJA', '2031-02-02', 0, 2, 0, 1, 1)", P(nrEwid, id));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (1, 'P', 2031, 7, @0, '2031-07-10')", P(los));
			// Payroll list P for month 7 with S3PPK1 = 30 for the participant. The count below
			// looks for SkladkaPodZak = 30.
			Sql("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, KodSkPl, WartoscBilansowa, SyWaluty) values (1, 'P', 2031, 7, @0, 1, @1, 'S3PPK1', 30, 'PLN')", P(los, nrEwid));
			List<string> komunikaty = new List<string>();
			int wiersze = -1;
			bool otwarto = false;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				var skladki = Application.OpenForms.OfType<Infra.KP.PPK.ExportImport.FrmPPKExportSkladek>().FirstOrDefault(f => f.Visible);
				var uczestnicy = Application.OpenForms.OfType<FrmUczestnicyPPK>().FirstOrDefault(f => f.Visible);
				// The contribution window is opened from the participants window, which stays
				// open. That is why it is checked first.
				if (skladki != null)
				{
					// Nalicz dwa razy dla miesiąca i rejestru P.
					zegar.Stop();
					Pole<NumericUpDown>(skladki, "nudRok").Value = 2031;
					Pole<NumericUpDown>(skladki, "nudMiesiac").Value = 7;
					Pole<ComboBox>(skladki, "cbxRejestr").SelectedItem = "P";
					Pole<Button>(skladki, "btnNalicz").PerformClick();
					// The second Nalicz for the same month and register must replace the rows of
					// the first. Exactly one row with 30 stays, not two.
					Pole<Button>(skladki, "btnNalicz").PerformClick();
					wiersze = baza.PolDajInt("select count(*) from PPKSkladki where IdPPK=@0 AND NrEwid=@1 AND SkladkaPodZak=30", P(id, nrEwid));
					skladki.Close();
					uczestnicy.Close();
				}
				else if (uczestnicy != null && !otwarto)
				{
					otwarto = true;
					Pole<ComboBox>(uczestnicy, "cbxXFirmaCechyPPK").SelectedValue = id;
					// The menu item is a private field and is reached by reflection. Its click is
					// posted, so the contribution window opens after this tick returns.
					uczestnicy.BeginInvoke((Action)((ToolStripMenuItem)typeof(FrmUczestnicyPPK).GetField("eksportSkładekDoPlikuToolStripMenuItem",
						System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(uczestnicy)).PerformClick);
				}
			};
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("PPK", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlPPK).Assembly);
			menu.Inicjuj();
			IDisposable straznik = Ekran.ZamykajKomunikaty(komunikaty);
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlPPK) && p.Metoda.Name == "PokazUczestnicyPPK"), null); }
			finally { zegar.Dispose(); straznik.Dispose(); }
			Assert.Empty(komunikaty);
			Assert.Equal(1, wiersze);
		}

		// Sam zwrot wpłaty (ujemny S3PPK1, brak pozostałych kodów) daje tylko korektę, bez zerowego wiersza wpłaty.
		[Fact]
		public void NaliczenieSamegoZwrotuZapisujeTylkoKorekte()
		{
			kluczCW = baza.PolDajStr("select TekstParam from KPParGlob where OkresO=0 AND SyParam='GFKZUSCW'") ?? "";
			Sql("insert into KPSlKlZal (KodKlucza) values (@0)", P(firma));
			Sql("update KPParGlob set TekstParam=@0 where OkresO=0 AND SyParam='GFKZUSCW'", P(firma));
			Sql("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, Aktywny, Zgloszono)"
				+ " values (@0, @1, '2031-02-01', 'REJESTRACJA', '2031-02-02', 0, 2, 0, 1, 1)", P(nrEwid, id));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (1, 'P', 2031, 7, @0, '2031-07-10')", P(los));
			// S3PPK1 is -30: only a refund, with no other contribution codes.
			Sql("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, KodSkPl, WartoscBilansowa, SyWaluty) values (1, 'P', 2031, 7, @0, 1, @1, 'S3PPK1', -30, 'PLN')", P(los, nrEwid));
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("PPK", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			// The menu itself is not used; only the effects of Inicjuj are needed before CntrlPPK
			// is called directly.
			new MenuProgramu(baza, upr, typeof(CntrlPPK).Assembly).Inicjuj();
			// The calculation runs without a window, for register 'P' and month 7 of 2031.
			new CntrlPPK(upr).TworzSkladki(id, 'P', new Infra.Typy.RokMiesiac(2031, 7), DateTime.Today, "0");
			// The refund alone must not create a contribution row, even one of zero.
			Assert.Equal(0, baza.PolDajInt("select count(*) from PPKSkladki where IdPPK=@0 AND NrEwid=@1", P(id, nrEwid)));
			Assert.Equal(1, baza.PolDajInt("select count(*) from PPKKorekty where IdPPK=@0 AND NrEwid=@1 AND SkladkaPodZak=-30", P(id, nrEwid)));
		}
	}
}
