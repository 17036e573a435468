// Test zadań PFRON części 003 (Infra.KP.PFRON.CntrlPfron): start programu (MenuProgramu) zna obie pozycje,
// "PFRON Ekport dokumentów InfDP i WnD" otwiera okno eksportu, "Średni stan zatrudnienia osób niepełnosprawnych
// w miesiącu" okno warunków wydruku, a wydruk średniego stanu za miesiąc wypełnia pola raportu (stan na miesiąc,
// pięć wierszy wyliczeń PFRON). Oraz reguły eksportu (InfDP_9.CntrlFormularz.Eksportuj): bez kluczy brutto
// i składek, albo bez numeru PFRON w parametrach modułu (SOD_NrPFRON), eksport nie rusza; osoba z umiarkowanym
// stopniem niepełnosprawności, pełnym etatem i wypłatą z listy płac miesiąca dostaje formularz z kosztami płacy
// (brutto + składki z kluczy) i dofinansowaniem 1200 zł, w wersji 9 i 8 formularza. Wiersze własne: osoba 900984, lista 9984, klucze T9984*.
// Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PFRON;
using Infra.KP.PFRON.EksportSodir;
using Infra.Start;
using Infra.Typy;
using Infra.Xml;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class PfronTesty
	{
		readonly DostepBd baza = Baza.Dostep();

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia pozycję menu i zamyka jej okno typu T, gdy się pokaże; zwraca, czy się pokazało.</summary>
		static bool OtworzIZamknij<T>(MenuProgramu menu, PozycjaMenu pozycja) where T : Form
		{
			bool pokazane = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				pokazane = true;
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Stop();
			return pokazane;
		}

		[Fact]
		public void MenuOtwieraOknaPfron()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly);
			var pozycje = menu.DajPozycje().Where(p => p.Klasa == typeof(CntrlPfron)).ToDictionary(p => p.Metoda.Name);
			Assert.Equal("PFRON Ekport dokumentów InfDP i WnD", pozycje["PokazEksportDokumentowInfDPWnD"].Opis);
			menu.Inicjuj();
			Assert.True(OtworzIZamknij<FrmInfDPiWND>(menu, pozycje["PokazEksportDokumentowInfDPWnD"]));
			Assert.True(OtworzIZamknij<FrmSredniStanZatrOsNiepWarunki>(menu, pozycje["PokazWydrukSredniStanZatrudnieniaOsobNiep"]));
		}

		[Fact]
		public void WydrukSredniegoStanuWypelniaPola()
		{
			new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly).Inicjuj();
			// Własny okres firmy (przeliczenie statystyki miesiąca go wymaga) w losowym roku; statystyka usuwana na końcu.
			int rok = 2500 + new Random().Next(200);
			RokMiesiac mc = new RokMiesiac(rok, 1);
			new Infra.XInfra.XOkresy(rok, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			string stan = null;
			int? wyliczenia = null;
			int tykniecia = 0;
			using (var rpt = new RptSredniStanZatrOsobNiep(Prawa()))
			{
				Timer zegar = new Timer { Interval = 300 };
				zegar.Tick += delegate
				{
					Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
					if (parametry != null)
					{
						parametry.DialogResult = DialogResult.OK;
						return;
					}
					Form podglad = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault();
					if (podglad == null)
					{
						if (++tykniecia > 100) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
						return;
					}
					zegar.Stop();
					stan = rpt.RptRaportWyboruPoleTxtStanNaMcRok.Text;
					wyliczenia = ((BindingSource)rpt.RptDetalePolePodraportObliczeniaPfron.Subreport.DataSource.Recordset).Count;
					podglad.Close();
				};
				zegar.Start();
				try
				{
					Assert.True(rpt.PokazWyborParamtrow(null));
					rpt.PokazRaport(mc, null);
				}
				finally
				{
					zegar.Dispose();
					baza.PolBezW("delete from XOkresy where OkresO=@0", rok, DbType.Int32, 4);
					foreach (string t in new[] { "KPStArchS", "KPStZatrS", "KPStZatrSOs" })
						baza.PolBezW("delete from " + t + " where LpNaliczenia=@0", rok * 100 + 1, DbType.Int32, 4);
				}
			}
			Assert.Equal(string.Format("Stan na miesiąc / rok: {0:00}/{1:0000}", mc.Miesiac, mc.Rok), stan);
			Assert.Equal(5, wyliczenia);
		}

		void Usun()
		{
			foreach (string t in new[] { "KPWyplatySkladniki", "KPWyplatyOsoby", "KPKOPInwal", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid=900984");
			baza.PolBezW("delete from KPWyplatyRejestr where NrListy=9984 AND RejestrLP='P'");
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND NrEwid=900984");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900984");
			baza.PolBezW("delete from KPOpisKlZal where KodKlucza in ('T9984B', 'T9984S')");
		}

		[Fact]
		public void EksportDajeFormularzOsobyNiepelnosprawnej()
		{
			new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly).Inicjuj();
			Usun();
			bool numer = string.IsNullOrWhiteSpace(Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("SOD_NrPFRON"));
			if (numer)
				baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, NaParam, TekstParam, Status, Aktywna) values (0, 'SOD_NrPFRON', 'S', 'Numer PFRON', '99840000', '1', 1)");
			try
			{
				int okres = Infra.XInfra.CntrlXOkresy.okresFirmy.okresO;
				RokMiesiac mc = new RokMiesiac(Infra.XInfra.CntrlXOkresy.okresFirmy.dataOd);
				object[] om = { okres, DbType.Int32, 4, mc.Rok, DbType.Int32, 4, mc.Miesiac, DbType.Int32, 4, mc.PoczatekMiesiaca.AddDays(20), DbType.DateTime, 8 };
				baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Imie2, PESEL, NIP) values ('XKP', 900984, 'Pfronowa', 'Ewa', '', '70010199847', '')");
				baza.PolBezW("insert into KPKOP (SySlow, NrEwid, EmRen) values ('XKP', 900984, ' ')");
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900984, 'R1', 'P', 'NO', '2000-01-01')");
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900984, '1', 'R1', '2000-01-01', 'U', '001/001')");
				baza.PolBezW("insert into KPKOPInwal (NrEwid, DataPrzyznania, StopNiepelnospr, CzyPsychiczne) values (900984, '2000-01-01', '2', 0)");
				baza.PolBezW("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('T9984B', 'T9984'), ('T9984S', 'T9984Z')");
				baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, DataWyplaty) values (@0, 'P', @1, @2, 9984, @3)", om);
				baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat) values (@0, 'P', @1, @2, 9984, 900984, 'R1', '1', 'P')", om);
				baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, KodSkPl, WartoscLP, WartoscBilansowa) values "
					+ "(@0, 'P', @1, @2, 9984, 998401, 900984, 'R1', '1', 'T9984', 3000, 3000), (@0, 'P', @1, @2, 9984, 998402, 900984, 'R1', '1', 'T9984Z', 500, 500)", om);

				IFormularz f = new Infra.KP.PFRON.EksportSodir.InfDP_9.CntrlFormularz(Prawa())
					.Eksportuj(mc, "T9984B", "T9984S", false, mc.KoniecMiesiaca, false).Single(x => x.Nazwa.EndsWith("_70010199847"));
				string xml = f.XML.OuterXml;
				Assert.Contains("<normUmiarkowany>1,000</normUmiarkowany>", xml);
				Assert.Contains("<kosztyPlacy>3500,00</kosztyPlacy>", xml);
				Assert.Contains("<kwDofWyplata>1200,00</kwDofWyplata>", xml);
				Assert.Equal(1200m, f.DajWartosc(Infra.KP.PFRON.EksportSodir.InfDP_9.CntrlFormularz.KluczWartosciKWDOF));

				string xml8 = new Infra.KP.PFRON.EksportSodir.InfDP_8.CntrlFormularz(Prawa())
					.Eksportuj(mc, "T9984B", "T9984S", false, mc.KoniecMiesiaca, false).Single(x => x.Nazwa.EndsWith("_70010199847")).XML.OuterXml;
				Assert.Contains("<wersjaTypu>8</wersjaTypu>", xml8);
				Assert.Contains("<kosztyPlacy>3500,00</kosztyPlacy>", xml8);
			}
			finally
			{
				Usun();
				if (numer)
					baza.PolBezW("delete from KPParGlob where OkresO=0 AND SyParam='SOD_NrPFRON'");
			}
		}

		[Fact]
		public void EksportWymagaKluczyINumeruPfron()
		{
			new MenuProgramu(baza, Prawa(), typeof(CntrlPfron).Assembly).Inicjuj();
			var formularz = new Infra.KP.PFRON.EksportSodir.InfDP_9.CntrlFormularz(Prawa());
			RokMiesiac mc = new RokMiesiac(2001, 1);
			Assert.Throws<ArgumentNullException>(() => formularz.Eksportuj(mc, "", "SKL", false, new DateTime(2001, 1, 31), false));
			Assert.Throws<ArgumentNullException>(() => formularz.Eksportuj(mc, "BRU", null, false, new DateTime(2001, 1, 31), false));
			if (string.IsNullOrWhiteSpace(Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("SOD_NrPFRON")))
			{
				var e = Assert.Throws<InvalidOperationException>(() => formularz.Eksportuj(mc, "BRU", "SKL", false, new DateTime(2001, 1, 31), false));
				Assert.Contains("SOD_NrPFRON", e.Message);
			}
		}
	}
}
