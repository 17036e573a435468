// Zadania tablic limitów KP (CtrlKPLimity: "Tabele limitów i wskaźników", "Tabele limitów", "Tabele
// progresywne") ze startu programu (MenuProgramu): okno SlLimity pokazuje nagłówki tablic z bazy -
// wszystkie, tylko tablice limitów albo tylko progresywne - a Dopisz (okno SlLimityDopisz) dopisuje
// tablicę pod nowym numerem; Miesięczne otwiera macierz progów tablicy (SlLimityWartosci z KPLimityView),
// której Dopisz (okno KPLimityViewDopiszP) zapisuje nowy próg; usunięcie tablicy usuwa jej progi. Tablica dopisana przez Dopisz
// jest wierszem wskazanym siatki (Miesięczne, Roczne, Zmień i Usuń działają na niej). Test dopisuje własne tablice (numery losowe)
// i usuwa je na końcu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using C1.Win.C1TrueDBGrid;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class TabeleLimitowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly int limity, progresja;
		string[] kolumny;
		string wskazana;

		public TabeleLimitowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("KP", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			KPLimityNaglowki.SetBaza(baza);
			KPLimityNaglowki.SetUprawnienia(upr);
			limity = 20000 + new Random().Next(5000);
			progresja = limity + 1;
			Dispose();
			new KPLimityNaglowki(limity, "LIMIT TEST", false, false, false, false, "", "", null, "", null, "TESTER", DateTime.Now).Dopisz();
			new KPLimityNaglowki(progresja, "PROGRES TEST", false, false, false, true, "", "", null, "", '1', "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPLimityMc where NrTablicyKP=@0", limity, DbType.Int16, 2);
			baza.PolBezW("delete from KPLimityRok where NrTablicyKP=@0", limity, DbType.Int16, 2);
			baza.PolBezW("delete from KPLimityNaglowki where NrTablicyKP in (@0, @1) or NazwaSkr in (@2, @3)", limity, DbType.Int16, 2, limity + 1, DbType.Int16, 2,
				"NOWA TEST " + limity, DbType.AnsiString, 20, "NOWA TEST " + progresja, DbType.AnsiString, 20);
		}

		/// <summary>Tablice pokazane przez zadanie opis; z nazwaNowej najpierw dopisuje tablicę (Dopisz, okno SlLimityDopisz)
		/// i zapamiętuje nazwę wiersza wskazanego po dopisaniu.</summary>
		List<int> Tablice(MenuProgramu menu, string opis, string nazwaNowej = null)
		{
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPLimity) && p.Opis == opis);
			List<int> numery = new List<int>();
			Timer zegar = new Timer(), zegarDopisz = new Timer();
			zegar.Interval = zegarDopisz.Interval = 200;
			// okno dopisania jest modalne: obsługuje je drugi zegar
			zegarDopisz.Tick += delegate
			{
				SlLimityDopisz dopisz = Application.OpenForms.OfType<SlLimityDopisz>().FirstOrDefault();
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("nazwaTextBox", true).Single().Text = nazwaNowej;
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegar.Tick += delegate
			{
				SlLimity okno = Application.OpenForms.OfType<SlLimity>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				if (nazwaNowej != null)
				{
					zegarDopisz.Start();
					((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				}
				DataGridView grid = (DataGridView)okno.Controls.Find("grid", true).Single();
				if (nazwaNowej != null) wskazana = Convert.ToString(grid.CurrentRow.Cells["NazwaSkr"].Value);
				foreach (DataGridViewRow r in grid.Rows)
					numery.Add(Convert.ToInt32(r.Cells["NrTablicyKP"].Value));
				kolumny = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray();
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			zegarDopisz.Dispose();
			return numery;
		}

		[Fact]
		public void ZadaniaZMenuPokazujaTabliceWgRodzaju()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly);
			menu.Inicjuj();

			List<int> wszystkie = Tablice(menu, "Tabele limitów i wskaźników");
			Assert.Contains(limity, wszystkie);
			Assert.Contains(progresja, wszystkie);

			List<int> tylkoLimity = Tablice(menu, "Tabele limitów", "NOWA TEST " + limity);
			Assert.Contains(limity, tylkoLimity);
			Assert.DoesNotContain(progresja, tylkoLimity);
			DataTable nowa = baza.PolDajDT_DA("select NrTablicyKP, CzyProgresja from KPLimityNaglowki where NazwaSkr=@0", "NOWA TEST " + limity, DbType.AnsiString, 20);
			Assert.Equal(1, nowa.Rows.Count);
			Assert.False(Convert.ToBoolean(nowa.Rows[0]["CzyProgresja"]));
			Assert.Contains(Convert.ToInt32(nowa.Rows[0]["NrTablicyKP"]), tylkoLimity);

			List<int> tylkoProgresywne = Tablice(menu, "Tabele progresywne");
			// siatka pokazuje kolumny, które okno wybiera (SlLimity.Kolumny), z nagłówkami
			Assert.Equal(new[] { "Nr tablicy", "Nazwa skrócona", "Progresja", "Opis" }, kolumny);
			Assert.Contains(progresja, tylkoProgresywne);
			Assert.DoesNotContain(limity, tylkoProgresywne);
		}

		[Fact]
		public void DopisanaTablicaJestWierszemWskazanym()
		{
			// tablica przed dopisywaną (progresja; nowa dostaje większy numer): bez wskazania okno zostaje na wierszu wcześniejszej
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly);
			menu.Inicjuj();
			Tablice(menu, "Tabele progresywne", "NOWA TEST " + progresja);
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPLimityNaglowki where NazwaSkr=@0", "NOWA TEST " + progresja, DbType.AnsiString, 20));
			Assert.Equal("NOWA TEST " + progresja, wskazana);
		}

		/// <summary>Klika przycisk o nazwie name w oknie okno.</summary>
		static void Kliknij(Control okno, string name) { ((Button)okno.Controls.Find(name, true).Single()).PerformClick(); }

		[Fact]
		public void MacierzProgowPokazujeIZapisujeProgiMiesieczne()
		{
			DateTime data = new DateTime(2024, 1, 1);
			baza.PolBezW("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc) values (@0, @1, 1, 1, '1', 10, 0, 1000)",
				limity, DbType.Int16, 2, data, DbType.DateTime, 8);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly);
			menu.Inicjuj();
			List<string> progi = new List<string>();
			string dataPola = null;
			string[] naglowki = null;
			Timer zegar = new Timer { Interval = 200 }, zegarMacierz = new Timer { Interval = 200 }, zegarProg = new Timer { Interval = 200 };
			zegarProg.Tick += delegate
			{
				KPLimityViewDopiszP prog = Application.OpenForms.OfType<KPLimityViewDopiszP>().FirstOrDefault();
				if (prog == null) return;
				zegarProg.Stop();
				dataPola = prog.Controls.Find("datazmianyDateEdit", true).Single().Text;
				((C1.Win.C1Input.C1NumericEdit)prog.Controls.Find("stopaNumeric", true).Single()).Value = 20m;
				((C1.Win.C1Input.C1NumericEdit)prog.Controls.Find("minimumNumeric", true).Single()).Value = 1000.01m;
				((C1.Win.C1Input.C1NumericEdit)prog.Controls.Find("maksimumNumeric", true).Single()).Value = 5000m;
				Kliknij(prog, "buttonOK");
				if (prog.Visible) prog.Close();
			};
			zegarMacierz.Tick += delegate
			{
				SlLimityWartosci macierz = Application.OpenForms.OfType<SlLimityWartosci>().FirstOrDefault();
				if (macierz == null) return;
				zegarMacierz.Stop();
				zegarProg.Start();
				Kliknij(macierz, "buttonDopisz");
				C1TrueDBGrid siatka = (C1TrueDBGrid)macierz.Controls.Find("teTrueDBGridLewa", true).Single();
				naglowki = siatka.Columns.Select(c => c.Caption).ToArray();
				for (int i = 0; i < siatka.RowCount; i++)
					progi.Add(siatka[i, "Lp"] + ":" + Convert.ToDecimal(siatka[i, "Stopa"]).ToString("0") + ":" + Convert.ToDecimal(siatka[i, "MaxMc"]).ToString("0")
						+ ":" + siatka[i, "PozostaleLimity"].ToString().StartsWith("od " + data.ToShortDateString() + ": stopa"));
				macierz.Close();
			};
			zegar.Tick += delegate
			{
				SlLimity okno = Application.OpenForms.OfType<SlLimity>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView grid = (DataGridView)okno.Controls.Find("grid", true).Single();
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt32(r.Cells["NrTablicyKP"].Value) == limity).Cells["NrTablicyKP"];
				zegarMacierz.Start();
				Kliknij(okno, "buttonMiesięczne");
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPLimity) && p.Opis == "Tabele limitów"), null);
			foreach (Timer t in new[] { zegar, zegarMacierz, zegarProg }) t.Dispose();

			// próg z bazy i próg dopisany w oknie progu (od dziś: okno proponuje dzisiejszą datę zmiany) ze zmianami
			// względem progu z bazy, od razu w macierzy
			Assert.Equal(new[] { "1:10:1000:False", "1:20:5000:True" }, progi.OrderBy(p => p).ToArray());
			Assert.Equal(DateTime.Today.ToShortDateString(), dataPola);
			// siatka progów pokazuje progi pod nagłówkami (nie nazwy pól listy)
			Assert.Equal(new[] { "Data zmiany", "Lp", "Stopa", "Minimum", "Maksimum", "Pozostałe limity" }, naglowki);
			DataTable zapisane = baza.PolDajDT_DA("select Lp, Kateg, MinMc from KPLimityMc where NrTablicyKP=@0 and DataZmiany=@1", limity, DbType.Int16, 2, DateTime.Today, DbType.DateTime, 8);
			Assert.Equal(1, zapisane.Rows.Count);
			Assert.Equal("1", Convert.ToString(zapisane.Rows[0]["Kateg"]));
			Assert.Equal(1000.01m, Convert.ToDecimal(zapisane.Rows[0]["MinMc"]));
		}

		[Fact]
		public void ZmianaLimituZachowujeJegoKategorie()
		{
			// limit tablicy limitów (nie progresywnej) z własną kategorią: zapis zmiany (jak okno "Tabele limitów") jej nie zmienia
			new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly).Inicjuj();
			DateTime data = new DateTime(2024, 1, 1);
			baza.PolBezW("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc, Oper, DataCzas) values (@0, @1, 1, 0, 'A', 10, 0, 1000, 'TESTER', @1)",
				limity, DbType.Int16, 2, data, DbType.DateTime, 8);
			baza.PolBezW("insert into KPLimityRok (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinRok, MaxRok, Oper, DataCzas) values (@0, @1, 1, 0, 'A', 10, 0, 1000, 'TESTER', @1)",
				limity, DbType.Int16, 2, data, DbType.DateTime, 8);
			KPLimityMc mc = KPLimityMc.DajObiekt(limity, data, 1);
			mc.stopa = 20;
			mc.Modyfikuj();
			KPLimityRok rok = KPLimityRok.DajObiektNajstarszyDoDaty(limity, data, 1);
			rok.stopa = 20;
			rok.Modyfikuj();
			Assert.Equal("A", baza.PolDajStr("select Kateg from KPLimityMc where NrTablicyKP=@0 and Lp=1", limity, DbType.Int16, 2).Trim());
			Assert.Equal("A", baza.PolDajStr("select Kateg from KPLimityRok where NrTablicyKP=@0 and Lp=1", limity, DbType.Int16, 2).Trim());
		}

		[Fact]
		public void UsuniecieTablicyUsuwaJejLimity()
		{
			// Usunięcie tablicy kontrolerem okna "Tabele limitów" (jak jego Usuń) usuwa jej limity miesięczne: tablica dopisana
			// później pod tym numerem ich nie pokazuje.
			baza.PolBezW("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, Stopa) values (@0, '2024-01-01', 1, 10)", limity, DbType.Int16, 2);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly);
			menu.Inicjuj();
			bool usunieto = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				SlLimity okno = Application.OpenForms.OfType<SlLimity>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				usunieto = okno.RefCtrl.UsuniecieZapisu(KPLimityNaglowki.DajObiekt(limity), okno);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPLimity) && p.Opis == "Tabele limitów"), null); }
			finally { zegar.Dispose(); }
			Assert.True(usunieto);
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPLimityMc where NrTablicyKP=@0", limity, DbType.Int16, 2));
		}
	}
}