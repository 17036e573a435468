// Test zadania "Interfejs zewnętrzny - czy ostatnie konto" (Infra.XInfra.InterfejsyZewnetrzne.
// CntrlInterfejsyZewnetrzne.CzyOstatnieKonto): start programu uruchomiony z opisem zadania i kontem
// (MenuProgramu.UruchomPoZalogowaniu, argument do CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1), a wynik mówi, czy konto planu kont
// (XTPKOpis) bieżącego okresu nie ma kont podrzędnych; "wczytaj konto" pokazuje okno z tytułem i kontem z argumentów
// i focusem w polu konta, a OK oddaje konto. Test dopisuje własne konta i parametry księgowe (FKParGlob) w okresie
// spoza zwykłych i usuwa je na końcu.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.InterfejsyZewnetrzne;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class InterfejsyZewnetrzneTesty : IDisposable
	{
		const int OkresTestu = 9771;
		readonly DostepBd baza;
		readonly MenuProgramu menu;

		public InterfejsyZewnetrzneTesty()
		{
			baza = Baza.Dostep();
			// Kontrolka konta szuka NFK.dll pod BaseDirectory + "NFK.dll"; domena testów pod Mono ma bazę bez końcowego '/'.
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlInterfejsyZewnetrzne).Assembly);
			menu.Inicjuj();
			Usun();
			foreach (string[] k in new[] { new[] { "201", "0", "" }, new[] { "201-01", "1", "201" } })
			{
				baza.PolBezW("insert into FKTPKDefinicjaKonta (OkresO, Konto, SySlow, Obraz) values (@0, @1, '', '99')", OkresTestu, DbType.Int16, 2, k[0], DbType.AnsiString, k[0].Length);
				baza.PolBezW("insert into XTPKOpis (OkresO, Konto, Poziom, KontoParent, NzKonta) values (@0, @1, @2, @3, @1)",
					OkresTestu, DbType.Int16, 2, k[0], DbType.AnsiString, k[0].Length, int.Parse(k[1]), DbType.Int16, 2, k[2], DbType.AnsiString, Math.Max(1, k[2].Length));
			}
			foreach (string[] p in new[] { new[] { "02DlSynt", "3" }, new[] { "10ZnakR", "-" }, new[] { "20ZnakSOtw", "(" }, new[] { "30ZnakSZam", ")" } })
				baza.PolBezW("insert into FKParGlob (OkresO, SyParam, TekstParam) values (@0, @1, @2)", OkresTestu, DbType.Int16, 2, p[0], DbType.AnsiString, p[0].Length, p[1], DbType.AnsiString, 1);
		}

		void Usun()
		{
			foreach (string t in new[] { "XTPKOpis", "FKTPKDefinicjaKonta", "FKParGlob" })
				baza.PolBezW("delete from " + t + " where OkresO=@0", OkresTestu, DbType.Int16, 2);
		}

		public void Dispose() { Usun(); }

		bool? CzyOstatnie(string konto) { return bool.Parse(Uruchom("Interfejs zewnętrzny - czy ostatnie konto", konto)); }

		string Uruchom(params string[] args)
		{
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			try
			{
				return menu.UruchomPoZalogowaniu(args);
			}
			finally { CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
		}

		[Fact]
		public void KontoZPodrzednymNieJestOstatnimAKontoAnalityczneJest()
		{
			Assert.False(CzyOstatnie("201").Value);
			Assert.True(CzyOstatnie("201-01").Value);
		}

		[Fact]
		public void WczytajKontoPokazujeKontoZFocusemAOkOddajeJe()
		{
			string pole = null;
			List<string> komunikaty = new List<string>();
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmWczytajKonto okno = Application.OpenForms.OfType<FrmWczytajKonto>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				Control txt = okno.Controls.Find("txtKonto", true)[0];
				// Kontrolka konta pompuje komunikaty w trakcie wczytywania (Load): czeka się na okno z tytułem i focusem.
				if (pole == null && !(okno.Text == "Konto konto" && txt.Focused) && ++tykniecia < 50) return;
				if (pole != null) { ((Button)okno.Controls.Find("btnAnuluj", true)[0]).PerformClick(); return; } // OK odrzucone: błąd testu zamiast czekania
				pole = okno.Text + "/" + txt.Text + "/" + txt.Focused;
				((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick();
			};
			zegar.Start();
			string wynik;
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { wynik = Uruchom("Interfejs zewnętrzny - wczytaj konto", "Konto konto", "201-01", "False"); }
				finally { zegar.Dispose(); }
			Assert.Equal("Konto konto/201-01/True", pole + string.Join(";", komunikaty));
			Assert.Equal("201-01", wynik);
		}
	}
}
