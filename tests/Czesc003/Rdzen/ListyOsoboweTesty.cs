// Test zadania "Obsługa list osobowych" (CntrlOKPEWOSParWywolanieMenu.XSLKOP): wybór rejestru osób w oknie
// FrmXNagObEwWyborSySlow, potem okno listy osobowej pokazuje osoby tego rejestru.
// Wiersze własne testu: rejestr 'T9L' (nagłówek XNagObEw kategorii 'O'), osoby 9301-9302. Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra.OKPEWOS;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ListyOsoboweTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly Uprawnienia upr;

		public ListyOsoboweTesty()
		{
			Dispose();
			baza.PolBezW("insert into XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst, DlSymbUzyt,"
				+ " CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA, Obraz, Oper, DataCzas,"
				+ " KonstrukcjaWykazu, UdostepnioneFK) values ('T9L', 'O', 'O', 90, 'Lista testu', 'XKOP', 'Osoby', 'N', 6, 6, 0, '', '9300', '9399', 1, 0,"
				+ " 'XKOP', 'NKP', 1, 'TEST', '2000-01-01', '', 'TEST', '2000-01-01', 'L', 0)");
			XKOPBase.SetBaza(baza);
			new XKOP(9301, "T9L") { nazwisko = "Lis", imie1 = "Anna", status = "P", oper = "TEST" }.Dopisz();
			new XKOP(9302, "T9L") { nazwisko = "Kos", imie1 = "Jan", status = "P", oper = "TEST" }.Dopisz();
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlOKPEWOSParWywolanieMenu).Assembly);
			menu.Inicjuj();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XKOP where SySlow='T9L'");
			baza.PolBezW("delete from XNagObEw where SySlow='T9L'");
		}

		[Fact]
		public void ListaOsobowaPokazujeOsobyWybranegoRejestru()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlOKPEWOSParWywolanieMenu) && p.Opis == "Obsługa list osobowych");
			string[] nazwiska = null, naglowki = null, przyciski = null;
			int tykniecia = 0, wierszy = 0, wysokosci = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form wybor = Application.OpenForms.OfType<Infra.XInfra.FrmXNagObEwWyborSySlow>().FirstOrDefault();
				if (wybor != null && wybor.Visible)
				{
					DataGridView g = wybor.Controls.OfType<DataGridView>().First();
					DataGridViewRow w = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells["SySlow"].Value == "T9L");
					if (w == null) return;
					g.ClearSelection(); w.Selected = true;
					wybor.AcceptButton.PerformClick();
					return;
				}
				OknoWyborOsobOKPEWOSPar okno = Application.OpenForms.OfType<OknoWyborOsobOKPEWOSPar>().FirstOrDefault();
				if (okno == null || !okno.Visible)
				{
					// Okno nie pojawiło się (np. komunikat błędu): zamknięcie wszystkiego zamiast zawieszenia testu.
					if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				naglowki = Ekran.Naglowki(okno.GridOknoWyboruKP);
				przyciski = ((ToolStrip)okno.Controls.Find("toolOknoWyboruKP", true)[0]).Items.Cast<ToolStripItem>()
					.Where(i => (i.DisplayStyle & ToolStripItemDisplayStyle.Text) != 0).Select(i => i.Text).ToArray();
				// Przyciski dzielone (OK) tak wysokie jak pozostałe: Mono rysuje ich podpis w środku paska, klika się tylko ich obszar.
				wysokosci = ((ToolStrip)okno.Controls.Find("toolOknoWyboruKP", true)[0]).Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Height).Distinct().Count();
				int k = Array.IndexOf(naglowki, "Nazwisko");
				nazwiska = Ekran.Wiersze(okno.GridOknoWyboruKP).Select(w => w.Split('|')[k]).OrderBy(n => n).ToArray();
				wierszy = Ekran.Siatka(okno.GridOknoWyboruKP).Rows.Count;
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal(new[] { "Kos", "Lis" }, nazwiska);
			Assert.Equal(2, wierszy); // bez pustego wiersza nad osobami (wiersz filtra siatki)
			Assert.Contains("OK", przyciski);
			Assert.Equal(1, wysokosci);
			Assert.Equal(new[] { "Nr ewidencyjny", "Nazwisko", "Imiona", "Nazwa skrócona", "Kod poczt.", "Miejscowość", "Ulica" }, naglowki);
		}

		[Fact]
		public void WyborOsobyPrzyciskiemOKZostawiaOknoWolajaceDostepne()
		{
			// Wybór osoby z okna (jak F2 w regule obszaru uprawnień): przycisk OK paska zwraca osobę, a okno wołające
			// przyjmuje dalej kliknięcia (ukryte okno wyboru zostawiało je pod Mono zablokowane).
			Form wolajace = new Form { Text = "Wołające", ShowInTaskbar = false };
			XKOP wybrana = null;
			bool dostepne = false;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobOKPEWOSPar okno = Application.OpenForms.OfType<OknoWyborOsobOKPEWOSPar>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				okno.GridOknoWyboruKP.Row = okno.GridOknoWyboruKP.Rows.Fixed;
				((ToolStrip)okno.Controls.Find("toolOknoWyboruKP", true)[0]).Items.OfType<ToolStripSplitButton>().ElementAt(1).PerformButtonClick();
			};
			zegar.Start();
			wolajace.Show();
			try
			{
				wybrana = CntrlOKPEWOSParWywolanieMenu.DajUchwyt(upr).XSLKOPSzukanie("T9L", wolajace);
				dostepne = wolajace.Enabled;
			}
			finally { zegar.Dispose(); wolajace.Dispose(); }
			Assert.NotNull(wybrana);
			Assert.True(dostepne);
		}
	}
}
// Przydział kartotek (CtrlOPERWOS.PrzydzialOperatoraKadr): ten sam wzór - zegar wybiera operatora 'TEST9' w oknie
// CntrlXSlowOperator.SzukajOperatora, w oknie OknoWyborOsobOPERWOS zaznacza _Przydziel osoby 9301 i klika
// "toolstripbuttonZapisz", potem zamyka okno i anuluje następny wybór operatora; sprawdzenie:
// select OperKadr from KPKOP where SySlow='XKP' AND NrEwid=<osoba testu>  ->  'TEST9' (osoba i KPKOP w rejestrze XKP).
