// Testy zadań "Wydruk seryjny dokumentów ..." części 003 (CntrlPrzetwarzanieSeryjneUmowy, CntrlPrzetwarzanieSeryjneUmowyStaz),
// z menu programu (prawo KP-DOK-WYD). Umowy o pracę: okno wydruku dla okresu,
// symbolu dziennika i wzorca nowej umowy (U) pokazuje w oknie wyboru zmianę historii pracy osoby testu bez dokumentu, a po
// "Drukuj" tworzy dokument ze wzorca: plik wypełniony znacznikami osoby i wiersz KPDokPrac z numerem w dzienniku, a druk
// istniejących niezaakceptowanych drukuje ten dokument; dokument umowy bez daty zakończenia i osoby bez daty urodzenia
// podaje "nadal", koniec umowy i pustą datę urodzenia, a jego Podgląd w oknie dokumentów umowy pokazuje jego treść; umowy
// cywilnoprawne tak samo dla umowy zlecenia (typ 2) ze wzorcem kategorii NKCDOK. Staż:
// okno wyboru pokazuje progi stażu umowy, każdy w dniu data ciągłości + StazMin (lata.miesiące), tylko w okresie i nie
// po końcu umowy; "Drukuj" wybranego progu tworzy jego dokument ze stażem i wymiarem z tablicy stażu. Wiersze i pliki własne testu (losowe numery, symbole), parametry dopisane tylko, gdy ich nie ma.
// Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.PrzetwarzanieSeryjne.Logika;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.KP.PrzetwarzanieSeryjne.Widok;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Czesc003" collection, so it never runs in parallel with the other window tests
	/// that read Application.OpenForms.
	/// </summary>
	[Collection("Czesc003")]
	public class WydrukSeryjnyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Next(20000) gives 0 to 19999, so the number is 970000 to 989999.
		/// </summary>
		readonly int nrEwid = 970000 + new Random().Next(20000);
		/// <summary>
		/// Eight hex characters of a new Guid, so numbers, journals and templates differ between
		/// instances.
		/// </summary>
		readonly string nrUmowy = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// The journal symbol is also the code of the account title inserted in the constructor and
		/// the prefix of document names.
		/// </summary>
		readonly string dziennik = "T9S" + Guid.NewGuid().ToString("N").Substring(0, 8);
		readonly string wzorzec = "T9S" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".doc";
		/// <summary>
		/// First day of the company period; print dates and expected dates derive from it.
		/// </summary>
		readonly DateTime dzien;
		/// <summary>
		/// Staż kind 9000 to 9899; Dispose deletes the table rows by it.
		/// </summary>
		readonly short rodzStazu = (short)(9000 + new Random().Next(900));
		/// <summary>
		/// Set only when the constructor inserts a shared row, so Dispose deletes only rows this
		/// instance added.
		/// </summary>
		bool dopisanoParametr, dopisanoDziennik, dopisanoFirme;
		/// <summary>
		/// Null until Wzorzec runs; Dispose skips null paths.
		/// </summary>
		string plikWzorca;
		/// <summary>
		/// Text of the first message box or the timeout note from Uruchom; each test asserts it
		/// stays null.
		/// </summary>
		string blad;

		readonly MenuProgramu menu;
		readonly Uprawnienia upr;

		public WydrukSeryjnyTesty()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlPrzetwarzanieSeryjneUmowy).Assembly);
			menu.Inicjuj();
			dzien = CntrlXOkresy.okresFirmy.dataOd.Date;
			short okresO = (short)CntrlXOkresy.okresFirmy.okresO;
			// Parameter '10ConStr' is added only when the period lacks it; Oper 'T9S' marks the
			// row for Dispose.
			if (XParGlob.DajObiekt(okresO, "10ConStr") == null)
			{
				baza.PolBezW("insert into XParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, TekstParam, Oper) values (@0, '10ConStr', 'S', 'Połączenie', '600IDK', 'dokumenty', 'T9S')", okresO, DbType.Int16, 2);
				dopisanoParametr = true;
			}
			if (XFirmaCechy.DajObiektAktywny(okresO, "XFC") == null)
			{
				baza.PolBezW("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, Aktywny) values (@0, 'XFC', 'T9S', 'FIRMA TEST', 1)", okresO, DbType.Int16, 2);
				dopisanoFirme = true;
			}
			// True when no journal symbol parameter exists; then the parameter is added here and
			// deleted in Dispose.
			dopisanoDziennik = baza.PolDajInt("select count(*) from KPParGlob where OkresO=@0 and SyParam=@1",
				XKPConst.KPParGlobOkresO, DbType.Int16, 2, XKPConst.KPParGlobSyParamSymbolDziennika, DbType.AnsiString, 20) == 0;
			// symbol dziennika zapisany pusty (jak po wydruku z pustym polem symbolu): wydruk zapisuje symbol z okna
			if (dopisanoDziennik) baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, TekstParam) values (@0, @1, 'C', '')", XKPConst.KPParGlobOkresO, DbType.Int16, 2, XKPConst.KPParGlobSyParamSymbolDziennika, DbType.AnsiString, 20);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Imie2) values ('XKP', @0, 'Seryjna', 'Anna', 'Maria')", nrEwid, DbType.Int32, 4);
			// Employment contract from ten years before dzien with no end date; tests add history
			// rows and end dates to it.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, @1, 'P', 'NO', @2)",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien.AddYears(-10), DbType.DateTime, 8);
			ObInfDOK.Start.UstawSrodowisko("", Application.StartupPath);
			// tytuł rachunku bankowego w słowniku (dokument czyta numery kont firmy wg tytułów)
			XTytulKonta.SetBaza(baza);
			// The title's code is the journal symbol, so Dispose removes it by the same key.
			new XTytulKonta(dziennik, "Tytuł testu", "T9S", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			// For each document row of the person, deletes its file under both NKPDOK and NKCDOK
			// and its printout in the temp folder, plus the template; missing paths are skipped.
			foreach (string p in baza.PolDajDT_DA("select TypDok, NazwaDok from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>()
				.SelectMany(r => new[] { ObInfDOK.Dokumenty.DajDokument("NKPDOK", (string)r["TypDok"], (string)r["NazwaDok"]), ObInfDOK.Dokumenty.DajDokument("NKCDOK", (string)r["TypDok"], (string)r["NazwaDok"]), Path.Combine(Path.GetTempPath(), r["NazwaDok"] + ".txt") })
				.Concat(new[] { plikWzorca }))
				if (p != null && File.Exists(p)) File.Delete(p);
			foreach (string t in new[] { "KPDokPrac", "KPKHP", "KPUPStaz", "KPKUPiC", "KPKOP" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPStazTWymiary where RodzStazu=@0", rodzStazu, DbType.Int16, 2);
			baza.PolBezW("delete from KPStazNaglowki where RodzStazu=@0", rodzStazu, DbType.Int16, 2);
			if (dopisanoDziennik)
				baza.PolBezW("delete from KPParGlob where OkresO=@0 and SyParam=@1", XKPConst.KPParGlobOkresO, DbType.Int16, 2, XKPConst.KPParGlobSyParamSymbolDziennika, DbType.AnsiString, 20);
			if (dopisanoFirme) baza.PolBezW("delete from XFirmaCechy where SySlow='XFC' and SyPodm='T9S'");
			new XTytulKonta(dziennik, "", "", DateTime.Now).Usun();
			// Also filtered by Oper 'T9S', so a parameter of the same name not added here stays.
			if (dopisanoParametr) baza.PolBezW("delete from XParGlob where OkresO=@0 and SyParam='10ConStr' and Oper='T9S'", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
		}

		/// <summary>
		/// The template content is plain text; tests check only marker lines such as XOSOBNAZ in
		/// the generated document.
		/// </summary>
		void Wzorzec(string typ, string kategoria = "NKPDOK")
		{
			plikWzorca = ObInfDOK.Wzorce.DajDokument(kategoria, typ, wzorzec);
			Directory.CreateDirectory(Path.GetDirectoryName(plikWzorca));
			File.WriteAllText(plikWzorca, "wzorzec testu");
		}

		/// <summary>Uruchamia zadanie z menu; ustaw wypełnia okno wydruku i drukuje, wybor obsługuje okno wyboru dokumentów.</summary>
		void Uruchom(Type klasa, string metoda, Action<Form> ustaw, Action<Form, WyborDokumentuDruk[]> wybor)
		{
			// Single throws unless exactly one position has this class and method name.
			var poz = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Metoda.Name == metoda);
			// Set once the print window is filled and the click posted, so it is filled only once.
			bool wydruk = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) =>
			{
				// Any visible form whose type name contains MessageBox counts as a message; its
				// title and, if the private field msgbox_text exists, its text go to blad,
				// otherwise the text part is empty.
				Form komunikat = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
				if (komunikat != null) { blad = komunikat.Text + ": " + komunikat.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(komunikat); komunikat.Close(); return; }
				FrmWyborDokumentowDrukUmowy w = Application.OpenForms.OfType<FrmWyborDokumentowDrukUmowy>().FirstOrDefault(f => f.Visible);
				// wybor gets the array bound to the grid; setting DialogResult in it closes the
				// modal choice window.
				if (w != null) { wybor(w, (WyborDokumentuDruk[])((DataGridView)w.Controls.Find("siatka", true)[0]).DataSource); return; }
				// The contract class opens FrmPrzetwarzanieSeryjneUmowy; any other class is
				// matched to the staż window.
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType() == (klasa == typeof(CntrlPrzetwarzanieSeryjneUmowy) ? typeof(FrmPrzetwarzanieSeryjneUmowy) : typeof(FrmPrzetwarzanieSeryjneUmowyStaz)));
				if (okno != null && !wydruk)
				{
					wydruk = true;
					// Both dates start at dzien; ustaw may change them, as the staż test does with
					// dtpDo.
					Kontrolka<DateTimePicker>(okno, "dtpOd").Value = dzien;
					Kontrolka<DateTimePicker>(okno, "dtpDo").Value = dzien;
					Kontrolka<TextBox>(okno, "txtSymbolDziennika").Text = dziennik;
					ustaw(okno);
					// klik poza obsługą zegara: pod Mono zegar nie tyka, dopóki trwa jego obsługa
					okno.BeginInvoke((Action)(() => { Kontrolka<Button>(okno, "btnDrukuj").PerformClick(); okno.Close(); }));
				}
				// After printing, the timer stops once the print window is gone. Otherwise, after
				// 150 ticks (about 30 s), it records a timeout and closes windows in reverse order
				// of opening.
				if (okno == null && wydruk) zegar.Stop();
				else if (++tykniecia > 150)
				{
					zegar.Stop();
					blad = "zadanie nie skończyło się";
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FrmWyborDokumentowDrukUmowy || f is RaportPostepuDialog || f == okno).Reverse().ToList()) f.Close();
				}
			};
			zegar.Start();
			// The timer is disposed even if Wywolaj throws.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
		}

		static T Kontrolka<T>(Form okno, string nazwa) where T : Control { return (T)okno.Controls.Find(nazwa, true).Single(); }

		static void WybierzWzorzec(Form okno, string symbol)
		{
			ComboBox cmb = Kontrolka<ComboBox>(okno, "cmbWzorzec");
			// FindIndex gives -1 when no row has this symbol, and SelectedIndex -1 clears the
			// selection.
			cmb.SelectedIndex = ((DataTable)cmb.DataSource).Rows.Cast<DataRow>().ToList().FindIndex(r => (string)r["symbol"] == symbol);
		}

		[Fact]
		public void NoweUmowyTworzaDokumentZeWzorcaWDzienniku()
		{
			Wzorzec("U");
			// Change 'U' on dzien with no document, so it should appear in the choice list for the
			// period.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '1', @1, @2, 'U')",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien, DbType.DateTime, 8);
			string nazwisko = null, opcja = null;
			// The first run keeps the default option; opcja records its text.
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowy), "PokazWydrukSeryjnyUmowyOPrace",
				okno => { opcja = Kontrolka<ComboBox>(okno, "cmbOpcja").Text; WybierzWzorzec(okno, wzorzec); },
				(w, elementy) =>
				{
					// drukuje się tylko zmiana osoby testu
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid;
					// Surname, first and second name, as the choice grid shows them.
					nazwisko = elementy.Where(el => el.NrEwid == nrEwid).Select(el => el.Nazwisko + " " + el.Imie + " " + el.Imie2).FirstOrDefault();
					w.DialogResult = DialogResult.OK;
				});

			Assert.Null(blad);
			Assert.Equal("nowe dokumenty", opcja);
			Assert.Equal("Seryjna Anna Maria", nazwisko);
			DataRow dok = baza.PolDajDT_DA("select TypDok, SymbolDok, NazwaDok, SymbolDziennika, LpDok, DataDokumentu from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>().Single();
			// Name is the journal symbol, the year of dzien and number 1 padded to ten digits,
			// joined with '_'; LpDok is 1, the first number in this new journal.
			Assert.Equal(new object[] { "U", wzorzec, dziennik + "_" + dzien.Year + "_0000000001", dziennik, 1, dzien },
				new object[] { dok["TypDok"], dok["SymbolDok"], dok["NazwaDok"], dok["SymbolDziennika"], Convert.ToInt32(dok["LpDok"]), Convert.ToDateTime(dok["DataDokumentu"]) });
			Assert.Contains("XOSOBNAZ=Seryjna", File.ReadAllLines(ObInfDOK.Dokumenty.DajDokument("NKPDOK", "U", (string)dok["NazwaDok"])));

			// Druk istniejącego niezaakceptowanego dokumentu drukuje ten dokument.
			string wydruk = Path.Combine(Path.GetTempPath(), dok["NazwaDok"] + ".txt");
			// Deleted first, so the assertion sees only the file printed by the second run.
			File.Delete(wydruk);
			// The second run selects Niezaakceptowane, so it prints the document made above to the
			// temp folder as its name plus ".txt".
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowy), "PokazWydrukSeryjnyUmowyOPrace",
				okno => Kontrolka<ComboBox>(okno, "cmbOpcja").SelectedValue = OpcjaDrukuUmowyEnum.Niezaakceptowane,
				(w, elementy) =>
				{
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid;
					w.DialogResult = DialogResult.OK;
				});
			Assert.Null(blad);
			Assert.Contains("XOSOBNAZ=Seryjna", File.ReadAllLines(wydruk));
		}

		[Fact]
		public void DokumentUmowyBezDatNiePokazujeDatyZerowej()
		{
			// umowa do dnia + rok, niezakończona; osoba testu bez daty urodzenia (puste kolumny czytane jako DateTime.MinValue)
			// i z danymi kadrowymi bez daty emerytury lub renty, jak je dopisuje Nowa osoba
			Wzorzec("U");
			// Personnel data row with no retirement or pension dates.
			new KPKOP("XKP", nrEwid).Dopisz();
			// End date one year after dzien, expected as KPUDTWAZN in dd-MM-yyyy.
			baza.PolBezW("update KPKUPiC set DataUmowyDo=@1 where NrEwid=@0", nrEwid, DbType.Int32, 4, dzien.AddYears(1), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '1', @1, @2, 'U')",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien, DbType.DateTime, 8);
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowy), "PokazWydrukSeryjnyUmowyOPrace", okno => WybierzWzorzec(okno, wzorzec),
				(w, elementy) =>
				{
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid;
					w.DialogResult = DialogResult.OK;
				});

			Assert.Null(blad);
			string nazwa = baza.PolDajStr("select NazwaDok from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4);
			string[] plik = File.ReadAllLines(ObInfDOK.Dokumenty.DajDokument("NKPDOK", "U", nazwa));
			// Sorted marker lines: empty retirement date, contract end, "nadal" for no termination
			// date, empty birth date.
			Assert.Equal(new[] { "KPOEMRENDU=", "KPUDTWAZN=" + dzien.AddYears(1).ToString("dd-MM-yyyy"), "KPUDTZWOLN=nadal", "XOSOBDTURO=" },
				plik.Where(l => l.StartsWith("KPOEMRENDU=") || l.StartsWith("KPUDTWAZN=") || l.StartsWith("KPUDTZWOLN=") || l.StartsWith("XOSOBDTURO=")).OrderBy(l => l).ToArray());
		}

		[Fact]
		public void PodgladZapisanegoDokumentuPokazujeJegoTresc()
		{
			// dokument nowej umowy z wydruku seryjnego, potem okno dokumentów umowy (przycisk Dokumenty okna umów) i Podgląd
			Wzorzec("U");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '1', @1, @2, 'U')",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien, DbType.DateTime, 8);
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowy), "PokazWydrukSeryjnyUmowyOPrace", okno => WybierzWzorzec(okno, wzorzec),
				(w, elementy) =>
				{
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid;
					w.DialogResult = DialogResult.OK;
				});
			Assert.Null(blad);

			string[] podglad = null;
			bool klik = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) =>
			{
				// The preview form is checked first, so it is read and closed before the documents
				// window is handled.
				Form druk = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f is ObInfDOK.Druk);
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f is Infra.KP.Kadry.KPDOKPRAC.FrmKPDOKPRAC);
				if (druk != null)
				{
					podglad = druk.Controls.OfType<TextBox>().Single().Lines;
					druk.Close();
				}
				else if (okno != null && !klik)
				{
					klik = true;
					// Searches only one level of nested controls; First throws if no button has
					// the text Podgląd.
					Button b = okno.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().First(x => x.Text == "Podgląd");
					okno.BeginInvoke((Action)b.PerformClick);
				}
				else if (okno != null && (podglad != null || ++tykniecia > 50)) { zegar.Stop(); okno.Close(); }
			};
			zegar.Start();
			// Opens the documents window of the test contract directly, not through the menu.
			try { new Infra.KP.Kadry.KPDOKPRAC.CntrlKPDOKPRAC(upr).PokazSlownik(nrEwid, "1", nrUmowy, null, null, "XKP", Infra.KP.Kadry.KPDOKPRAC.CntrlKPDOKPRAC.TypUmowy.UP, null); }
			finally { zegar.Dispose(); }

			Assert.NotNull(podglad);
			Assert.Contains("XOSOBNAZ=Seryjna", podglad);
		}

		[Fact]
		public void NoweUmowyZleceniaTworzaDokumentZeWzorca()
		{
			Wzorzec("U", "NKCDOK");
			// A civil contract, type '2' and code 'ZL', with the same number; NrUmSwiadPr repeats
			// the contract number.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, NrUmSwiadPr) values ('2', @0, @1, 'P', 'ZL', @2, @1)",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien, DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '2', @1, @2, 'U')",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien, DbType.DateTime, 8);
			bool osoba = false;
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowy), "PokazWydrukSeryjnyCywilnoprawne",
				okno => WybierzWzorzec(okno, wzorzec),
				(w, elementy) =>
				{
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid;
					osoba = elementy.Any(el => el.NrEwid == nrEwid);
					w.DialogResult = DialogResult.OK;
				});

			Assert.Null(blad);
			Assert.True(osoba);
			DataRow dok = baza.PolDajDT_DA("select TypDok, TypUmowy, SymbolDok, NazwaDok from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>().Single();
			// TypUmowy '2' tells this document from one of the employment contract with the same
			// number.
			Assert.Equal(new object[] { "U", "2", wzorzec }, new object[] { dok["TypDok"], dok["TypUmowy"], dok["SymbolDok"] });
			Assert.Contains("XOSOBNAZ=Seryjna", File.ReadAllLines(ObInfDOK.Dokumenty.DajDokument("NKCDOK", "U", (string)dok["NazwaDok"])));
		}

		[Fact]
		public void ProgiStazuWOkresieINiePoKoncuUmowy()
		{
			// Template type 'S' is used for staż documents.
			Wzorzec("S");
			// staż od 2 lat i 3 miesięcy przed dniem, umowa do dnia + 2 lata, okres 3 lata: próg 1.00 przed okresem,
			// 2.06, 3.00, 4.00 w okresie, 5.00 (dzień + 2 lata 9 miesięcy) po końcu umowy
			DateTime ciagl = dzien.AddYears(-2).AddMonths(-3);
			// The contract ends at dzien + 2 years, before the 5.00 threshold.
			baza.PolBezW("update KPKUPiC set DataUmowyDo=@1 where NrEwid=@0", nrEwid, DbType.Int32, 4, dzien.AddYears(2), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '1', @1, @2, 'U')",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, dzien.AddYears(-10), DbType.DateTime, 8);
			baza.PolBezW("insert into KPStazNaglowki (RodzStazu, NazwaSkr) values (@0, 'staż testu')", rodzStazu, DbType.Int16, 2);
			decimal[] progiTablicy = { 1.00m, 2.06m, 3.00m, 4.00m, 5.00m, 99m };
			// Five ranges: StazMin from the array, StazMax the next value, Wymiar ten times
			// StazMin (1.00 gives 10, 3.00 gives 30, 4.00 gives 40); the last range ends at 99.
			for (int i = 0; i < 5; i++)
				baza.PolBezW("insert into KPStazTWymiary (RodzStazu, NrTablicySt, DataZmiany, StazMin, StazMax, Wymiar) values (@0, 1, '2000-01-01', @1, @2, @3)",
					rodzStazu, DbType.Int16, 2, progiTablicy[i], DbType.Decimal, 8, progiTablicy[i + 1], DbType.Decimal, 8, progiTablicy[i] * 10, DbType.Decimal, 8);
			// Links the contract to the staż kind, continuity date ciagl and table 1.
			baza.PolBezW("insert into KPUPStaz (NrEwid, TypUmowy, NrUmowy, RodzStazu, DataCiagl, NrTablicySt) values (@0, '1', @1, @2, @3, 1)",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20, rodzStazu, DbType.Int16, 2, ciagl, DbType.DateTime, 8);
			string[] progi = null;
			Uruchom(typeof(CntrlPrzetwarzanieSeryjneUmowyStaz), "PokazWydrukSeryjnyStaz",
				okno =>
				{
					Kontrolka<ComboBox>(okno, "cmbRodzajStazu").SelectedValue = (int)rodzStazu;
					// The print period runs from dzien to dzien + 3 years.
					Kontrolka<DateTimePicker>(okno, "dtpDo").Value = dzien.AddYears(3);
					WybierzWzorzec(okno, wzorzec);
				},
				(w, elementy) =>
				{
					WyborDokumentuDrukStaz[] osoby = elementy.OfType<WyborDokumentuDrukStaz>().Where(el => el.NrEwid == nrEwid).ToArray();
					// InvariantCulture gives a dot separator, e.g. "2.06@" followed by the
					// threshold date.
					progi = osoby.Select(el => el.Staz.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "@" + el.DataZmiany.ToString("yyyy-MM-dd")).ToArray();
					// drukuje się tylko próg 3 lat osoby testu
					foreach (WyborDokumentuDruk el in elementy) el.Drukowac = el.NrEwid == nrEwid && ((WyborDokumentuDrukStaz)el).Staz == 3.00m;
					w.DialogResult = DialogResult.OK;
				});

			Assert.Null(blad);
			// 1.00 falls on ciagl + 1 year, 15 months before dzien; 5.00 falls on dzien + 2 years
			// 9 months, after the contract ends.
			Assert.Equal(new[] { "2.06@" + ciagl.AddYears(2).AddMonths(6).ToString("yyyy-MM-dd"), "3.00@" + ciagl.AddYears(3).ToString("yyyy-MM-dd"),
				"4.00@" + ciagl.AddYears(4).ToString("yyyy-MM-dd") }, progi);
			DataRow dok = baza.PolDajDT_DA("select TypDok, SymbolDok, NazwaDok, DataDokumentu from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>().Single();
			// The document date is the threshold date, ciagl + 3 years.
			Assert.Equal(new object[] { "S", wzorzec, ciagl.AddYears(3) }, new object[] { dok["TypDok"], dok["SymbolDok"], Convert.ToDateTime(dok["DataDokumentu"]) });
			string[] plik = File.ReadAllLines(ObInfDOK.Dokumenty.DajDokument("NKPDOK", "S", (string)dok["NazwaDok"]));
			// dokument progu: osoba, staż 3 lata, wymiar nabyty 30 i następny 40 z tablicy stażu testu
			Assert.Contains("XOSOBNAZ=Seryjna", plik);
			Assert.Contains("KPSTLATA_" + rodzStazu + "=3", plik);
			// Acquired allowance 30 is the Wymiar of range 3.00, and the next one, 40, is that of
			// range 4.00.
			Assert.Contains("KPSNABYTYB_" + rodzStazu + "=30", plik);
			Assert.Contains("KPSNABYTYN_" + rodzStazu + "=40", plik);
		}
	}
}
