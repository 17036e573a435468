// Testy zadań kartotek płacowych części 003 (CntrlKPPla): "KPPLA - Kartoteki płacowe - okno wyboru" otwiera okno wyboru osób
// z przyciskami kart, a karta składników stałych otwarta z niego dla osoby wybranej w siatce pokazuje jej składnik stały; "Wyrównanie miesięcznego zasiłku macierzyńskiego - definicja" pokazuje
// składniki słownika zasiłków i powiązania typu 02; "Wyrównanie miesięcznego zasiłku macierzyńskiego" dopisuje
// zasiłek wyrównania do minimum (minimum 1000 za cały miesiąc, wypłacone 400 - wyrównanie 600).
// Wiersze własne testu: osoba 900731, składniki T9Z (zasiłek) i T9R (wyrównanie). Okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Kadry.KPPLA_ZASILKI;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KartotekiPlacoweTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			foreach (string t in new[] { "KPZasChor", "KPStaleSkladniki", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid=900731");
			baza.PolBezW("delete from XSlSkPlPowiazania where KodSkladnika in ('T9Z', 'T9R')");
			baza.PolBezW("delete from XSlSkPl where KodSkl in ('T9Z', 'T9R')");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900731");
		}

		public KartotekiPlacoweTesty()
		{
			Usun();
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900731, 'Zasiłkowa', 'Ewa')");
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T9Z', 'Z', 'Zasiłek testowy', 'ZM'), ('T9R', 'Z', 'Wyrównanie testowe', 'WR')");
			baza.PolBezW("insert into XSlSkPlPowiazania (KodSkladnika, TypPowiazania, KodSkladnikaPowiazanego, Aktywne) values ('T9Z', '02', 'T9R', 1)");
			baza.PolBezW("insert into KPZasChor (TypUmowy, NrEwid, NrZasilku, NrUmowy, PodstDodat, OkrZasOd, OkrZasDo, NrAbsencji, KodZasilku, DniKalend, KwotaZasilku, RokMcLPAbs, NrListyZas)"
				+ " values ('1', 900731, 1, 'T731', 'P', '2031-06-01', '2031-06-30', 1, 'T9Z', 30, 400, '203106', 0)");
		}

		public void Dispose() { Usun(); }

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia zadanie CntrlKPPla z menu; przyOknie dostaje okna tego testu (typ T) aż zwróci true.</summary>
		void Uruchom<T>(string metoda, Func<T, bool> przyOknie) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlKPPla).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPla) && p.Metoda.Name == metoda);
			Timer zegar = new Timer { Interval = 100 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				// Komunikat końca akcji zbiorowej zamyka się sam (okno o tytule "Zakończono działanie funkcji"), także komunikat
				// karty zasiłkowej w bazie bez okresu NKP ("Nie można wyznaczyć okresu sprawozdawczego"; karta otwiera się po nim).
				foreach (Form k in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Zakończono działanie funkcji" || f.GetType().Name == "MessageBoxForm" && f.Text == "Błąd").ToArray()) k.Close();
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno != null && przyOknie(okno)) return;
				if (++tykniecia > 100) { zegar.Stop(); foreach (T o in Application.OpenForms.OfType<T>().ToArray()) o.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
		}

		static ToolStripButton[] Karty(Form wybor) { return wybor.Controls.Find("toolPasekNarzedzi", true).OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().ToArray(); }

		static void Klik(Form wybor, string karta) { wybor.BeginInvoke((Action)(() => Karty(wybor).Single(b => b.Text == karta).PerformClick())); }

		[Fact]
		public void OknoWyboruPokazujeSkladnikiStaleWybranejOsoby()
		{
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900731, 'T731', 'P', 'NO', '2030-01-01')");
			baza.PolBezW("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli)"
				+ " values (900731, '1', 'T731', 'T9S', 1, '2030-01-01', 4321.50, 'PLN', 0, '', 0)");
			string[] przyciski = null, stale = null;
			List<string> naglowki = new List<string>();
			bool kartaNadOknemWyboru = false;
			int krok = 0;
			// Karty otwierane kolejno z okna wyboru (po swoich oknach warunków): składniki stałe, podatkowa, zasiłkowa, zarobkowa.
			string[] kolejne = { "Stałe\nskładniki płac", "Karta\npodatkowa", "Karta\nzasiłkowa", "Karta\nzarobkowa" };
			Uruchom<Form>("PokazPlacoweKartoteki", f =>
			{
				FrmWyborOsobKPPLA wybor = Application.OpenForms.OfType<FrmWyborOsobKPPLA>().FirstOrDefault();
				Form warunki = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && o.GetType().Name.EndsWith("WarPocz"));
				Infra.KP.Wspolne.Widok.FrmDaneWKontekscie karta = Application.OpenForms.OfType<Infra.KP.Wspolne.Widok.FrmDaneWKontekscie>().FirstOrDefault(o => o.Visible);
				if (karta != null)
				{
					naglowki.Add(string.Join("|", Ekran.Naglowki(new[] { "gridStale", "gridPodatki", "gridZasilki", "gridZarobki" }.SelectMany(n => karta.Controls.Find(n, true)).Single())));
					if (karta is Infra.KP.Kadry.KPPLA_STALE.FrmPlaStale st)
					{
						stale = st.Dane.KPStaleSkladniki.Select(r => r.NrUmowy + " " + r.KodSkladnika + " " + r.Wartosc).ToArray();
						// Mono aktywuje z powrotem okno modalne, gdy aktywowane okno ma ten sam kontekst pętli co ono.
						var kontekst = typeof(Form).GetField("context", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
						kartaNadOknemWyboru = kontekst.GetValue(karta) != kontekst.GetValue(wybor);
					}
					karta.Close();
					if (krok == kolejne.Length) { wybor.Close(); return true; }
					Klik(wybor, kolejne[krok++]);
					return true;
				}
				if (warunki != null) { if (warunki is Infra.KP.Kadry.KPPLA_STALE.FrmPlaStaleWarPocz w) w.WybranySkladnik = ""; warunki.DialogResult = DialogResult.OK; return true; }
				if (wybor == null || !wybor.Visible || krok > 0) return false;
				krok = 1;
				przyciski = Karty(wybor).Select(b => b.Text).ToArray();
				Infra.Formy.InfraFlexGrid osoby = wybor.Controls.Find("gridOknoWyboruKP", true).OfType<Infra.Formy.InfraFlexGrid>().Single();
				osoby.Row = Enumerable.Range(osoby.Rows.Fixed, osoby.Rows.Count - osoby.Rows.Fixed)
					.Single(i => Convert.ToInt32(((DataRowView)osoby.Rows[i].DataSource)["NrEwid"]) == 900731);
				Klik(wybor, kolejne[0]);
				return true;
			});
			// Siatki kart: nagłówki z etykiet okien i wydruków kart, bez pól pomocniczych.
			Assert.Equal(new[] { "Składnik|Od dnia|Data do|Wartość|Waluta|Kategoria",
				"Data przychodu|Kod przychodu|Typ podatku|Kwota przychodu|Koszty uzyskania|Ulga - kwota|Składki ZUS|Odliczenie NFZ|Stopa podatku|Podatek pobrany|Podatek zaniechany",
				"Okres|do|Zasiłek|Dni|Stawka|Kwota", "Rejestr|Rok|Miesiąc|Nr|Komórka|Etap" }, naglowki);
			Assert.Contains("Karta\npodatkowa", przyciski);
			Assert.Contains("Karta\nzasiłkowa", przyciski);
			Assert.Matches(@"^T731 T9S 4321[.,]50$", Assert.Single(stale));
			Assert.True(kartaNadOknemWyboru, "karta pokazana po oknie warunków nie daje się aktywować nad oknem wyboru");
		}

		[Fact]
		public void DefinicjaPokazujePowiazaniaZasilkowZWyrownaniem()
		{
			string[] powiazania = null;
			Uruchom<FrmPlaZasilkiMinimalnyDefinicja>("KPPLA_ZASILKI_DefinicjaPowiazania", okno =>
			{
				powiazania = okno.ds.XSlSkPlPowiazania.Select(r => r.KodSkladnika + ">" + r.KodSkladnikaPowiazanego).ToArray();
				okno.Close();
				return true;
			});
			Assert.Contains("T9Z>T9R", powiazania);
		}

		[Fact]
		public void WyrownanieDopisujeBrakDoMinimum()
		{
			Uruchom<FrmPlaZasilkiMinimalnyParam>("KPPLA_ZASILKI_AkcjeZbiorowe_MinimalnyZASILEKMc", okno =>
			{
				okno.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2031, 6, 1);
				okno.KwotaLimitu = 1000;
				ComboBox wyrownanie = okno.Controls.OfType<ComboBox>().Single();
				wyrownanie.SelectedItem = "T9R";
				okno.DialogResult = DialogResult.OK;
				return true;
			});
			DataTable dt = baza.PolDajDT_DA("select KwotaZasilku, RokMcLPZas from KPZasChor where NrEwid=900731 AND KodZasilku='T9R'");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal(600m, Convert.ToDecimal(dt.Rows[0][0]));
			Assert.Equal("203106", Convert.ToString(dt.Rows[0][1]));
		}
	}
}
