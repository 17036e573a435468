// Testy zadań słowników różnych kadr i płac części 003 (Infra.KP.Slowniki.KPSlRozne): "Słowniki powiązane
// z osobą" (CntrlFrmWyborSlownika.PokazSlownik) - okno wyboru słownika pokazuje słownik z bazy, "Edytuj"
// otwiera jego pozycje, pozycja dopisana w oknie zapisuje się z operatorem; pozycji użytej w kartotece
// osobowej nie wolno usunąć. "Kreator słowników użytkownika" (CntrlFrmKPSlownikiKreator.PokazSlownik) -
// nowy słownik wpisany w oknie dostaje pierwszy wolny symbol 5xx i staje na liście słowników użytkownika. Wiersze własne testu: słownik 'T9A',
// słowniki użytkownika o nazwie 'T9 słownik', języki osoby 9191. Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, which these tests need because they
	/// share dictionaries in the database and the open windows.
	/// </summary>
	[Collection("Czesc003")]
	public class SlownikiRozneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own permissions and
		/// menu over freshly inserted rows.
		/// </summary>
		readonly Uprawnienia upr;
		readonly MenuProgramu menu;

		/// <summary>
		/// Removes dictionary T9A with its entries, T9-prefixed entries of the languages
		/// dictionary, every user dictionary named 'T9 słownik' whatever its 5xx symbol, and the
		/// languages of person 9191.
		/// </summary>
		void Usun()
		{
			// The languages symbol is bound as an AnsiString parameter whose size is its own
			// length.
			baza.PolBezW("delete from KPSlRozne where SymbSlow='T9A' or (SymbSlow=@0 and Kod like 'T9%')", XKPConst.KPSlRozneSymbSlowJezyki, DbType.AnsiString, XKPConst.KPSlRozneSymbSlowJezyki.Length);
			baza.PolBezW("delete from KPSlowniki where SymbSlow='T9A' or Nazwa='T9 słownik'");
			baza.PolBezW("delete from KPKOPJezyki where NrEwid=9191");
		}

		public SlownikiRozneTesty()
		{
			Usun();
			baza.PolBezW("insert into KPSlowniki (SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu) values ('T9A', 'Słownik testu', 0, 0, 'K')");
			// T9A starts with the single entry K1, which is why the entries window is expected to
			// show K1 before and K1, K2 after the addition.
			baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa, Domyslny) values ('T9A', 'K1', 'Pierwsza', 0)");
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			// Both tasks used here, the dictionary list and the creator, are looked up in the
			// assembly of CntrlFrmWyborSlownika.
			menu = new MenuProgramu(baza, upr, typeof(CntrlFrmWyborSlownika).Assembly);
			menu.Inicjuj();
		}

		public void Dispose() { Usun(); }

		/// <summary>
		/// Only buttons inside FlowLayoutPanels placed on the form are searched. BeginInvoke queues
		/// the click, so the tick handler returns first and the window that the click opens is
		/// found on a later tick.
		/// </summary>
		static void Kliknij(Form okno, string tekst)
		{
			Button b = okno.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(x => x.Text == tekst);
			okno.BeginInvoke((Action)b.PerformClick);
		}

		/// <summary>
		/// Values come from the DataRowView behind each row, so they are the data-source values
		/// rather than formatted cell text.
		/// </summary>
		static string[] Kody(Form okno, string kolumna)
		{
			DataGridView g = (DataGridView)okno.Controls.Find("siatka", true)[0];
			return g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(((DataRowView)r.DataBoundItem)[kolumna])).ToArray();
		}

		[Fact]
		public void SlownikiPowiazaneZOsobaPokazujaIDopisujaPozycje()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlFrmWyborSlownika));
			Assert.Equal("Słowniki powiązane z osobą", poz.Opis);

			bool slownikNaLiscie = false;
			string nfz = null;
			string[] przed = null, po = null, naglowki = null;
			// krok runs 0 on the dictionary list, 1 with the entries window open, 2 after Dopisz,
			// 3 after Zapisz in the entry window and 4 after the entries window is closed.
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form dm = Application.OpenForms.OfType<FrmKPSlRozneDM>().FirstOrDefault();
				Form pozycje = Application.OpenForms.OfType<FrmKPSlRozne>().FirstOrDefault();
				Form wybor = Application.OpenForms.OfType<FrmWyborSlownika>().FirstOrDefault();
				// The entry window opened by Dopisz is filled with K2 and saved on one tick only.
				if (dm != null && krok == 2)
				{
					krok = 3;
					dm.Controls.Find("textKod", true)[0].Text = "K2";
					dm.Controls.Find("textNazwa", true)[0].Text = "Druga";
					Kliknij(dm, "Zapisz");
				}
				else if (dm == null && pozycje != null && krok == 1)
				{
					// Codes are read before Dopisz, so przed holds the state without K2.
					krok = 2;
					przed = Kody(pozycje, "Kod");
					Kliknij(pozycje, "Dopisz");
				}
				else if (dm == null && pozycje != null && krok == 3)
				{
					// Once the entry window has closed after saving, the codes are read again and
					// the entries window is closed.
					krok = 4;
					po = Kody(pozycje, "Kod");
					pozycje.Close();
				}
				else if (pozycje == null && wybor != null && krok == 0)
				{
					krok = 1;
					DataGridView g = (DataGridView)wybor.Controls.Find("siatka", true)[0];
					naglowki = Ekran.Naglowki(g);
					// FirstOrDefault gives null when T9A is missing from the list.
					DataGridViewRow w = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(((DataRowView)r.DataBoundItem)["SymbSlow"]) == "T9A");
					slownikNaLiscie = w != null;
					// Słownik wbudowany kodów NFZ (105, XKPConst) jest na liście z nazwą (nagłówek słownika w KPSlowniki).
					nfz = g.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(((DataRowView)r.DataBoundItem)["SymbSlow"]) == XKPConst.KPSlRozneSymbSlowKodNFZ)
						.Select(r => Convert.ToString(((DataRowView)r.DataBoundItem)["Nazwa"])).FirstOrDefault();
					// Without T9A the list is closed at once; slownikNaLiscie stays false and the
					// asserts fail.
					if (w == null) { wybor.Close(); return; }
					g.CurrentCell = w.Cells[0];
					// The button text holds the ampersand of its access key, so it is matched as
					// "&Edytuj".
					Kliknij(wybor, "&Edytuj");
				}
				else if (pozycje == null && wybor != null && krok == 4)
				{
					// Back on the list after krok 4, closing it ends Wywolaj.
					zegar.Stop();
					wybor.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.True(slownikNaLiscie);
			Assert.Equal(new[] { "Symbol", "Nazwa", "Klasyfikacja GUS", "Klasyfikacja ZUS", "Typ kodu" }, naglowki.Take(5));
			Assert.Equal("Kody NFZ", nfz);
			Assert.Equal(new[] { "K1" }, przed);
			Assert.Equal(new[] { "K1", "K2" }, po);
			Assert.Equal("KADRY", baza.PolDajStr("select Oper from KPSlRozne where SymbSlow='T9A' and Kod='K2'"));
		}

		[Fact]
		public void PozycjiUzytejWKartoteceNieWolnoUsunac()
		{
			string jezyki = XKPConst.KPSlRozneSymbSlowJezyki;
			// Both entries share the @0 parameter; T9B is used below by a language of person 9191,
			// while T9C is used by nothing.
			baza.PolBezW("insert into KPSlRozne (SymbSlow, Kod, Nazwa, Domyslny) values (@0, 'T9B', 'Biegle', 0), (@0, 'T9C', 'Słabo', 0)", jezyki, DbType.AnsiString, jezyki.Length);
			baza.PolBezW("insert into KPKOPJezyki (NrEwid, SyJezyka, StopZnajom) values (9191, 'ANG', 'T9B')");
			CntrlKPSlRozne logika = new CntrlKPSlRozne(upr);
			Assert.False(logika.CzyMoznaUsunacKPSlRozne(jezyki, "T9B"));
			// Deleting the used entry must throw InvalidOperationException, while deleting the
			// unused T9C must succeed and leave T9B in place.
			Assert.Throws<InvalidOperationException>(() => logika.UsunObiektKPSlRozne(Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(jezyki, "T9B")));
			Assert.True(logika.UsunObiektKPSlRozne(Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(jezyki, "T9C")));
			Assert.False(logika.CzyIstniejeKodKPSlRozne(jezyki, "T9C"));
			Assert.True(logika.CzyIstniejeKodKPSlRozne(jezyki, "T9B"));
		}

		[Fact]
		public void KreatorPoZmianieNazwyZostajeNaSlowniku()
		{
			// Dwa słowniki użytkownika testu (dwa następne wolne symbole 5xx); wskazany drugi, Zmień nazwę, OK: wskazany zostaje
			// ten słownik (był pierwszy na liście), na nim działa potem Reorganizuj.
			int ostatni = int.Parse(baza.PolDajStr("select coalesce(max(SymbSlow), '499') from KPSlowniki where SymbSlow like '5%'"));
			// The two symbols follow the highest 5xx symbol, or 499 when none exists: with 512 as
			// the highest, rows 513 and 514 are inserted and drugi is "514"; with none, 500 and
			// 501.
			string drugi = (ostatni + 2).ToString();
			baza.PolBezW("insert into KPSlowniki (SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu) values (@0, 'T9 słownik', 0, 0, 'N'), (@1, 'T9 słownik', 0, 0, 'N')",
				(ostatni + 1).ToString(), DbType.AnsiString, 3, drugi, DbType.AnsiString, 3);
			int krok = 0;
			string wskazany = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form nazwa = Application.OpenForms.OfType<FrmKPSlownikiD>().FirstOrDefault();
				Form kreator = Application.OpenForms.OfType<FrmKPSlownikiKreator>().FirstOrDefault();
				if (nazwa == null && kreator != null && krok == 0)
				{
					krok = 1;
					DataGridView g = (DataGridView)kreator.Controls.Find("siatka", true)[0];
					// Single fails unless exactly one row of the creator's list has the drugi
					// symbol.
					g.CurrentCell = g.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(((DataRowView)r.DataBoundItem)["SymbSlow"]) == drugi).Cells[0];
					Kliknij(kreator, "Zmień nazwę");
				}
				else if (nazwa != null && krok == 1)
				{
					krok = 2;
					// The same name is entered again, so the rename itself changes nothing and
					// only the selection is checked.
					nazwa.Controls.Find("textNazwa", true)[0].Text = "T9 słownik";
					Kliknij(nazwa, "OK");
				}
				else if (nazwa == null && kreator != null && krok == 2)
				{
					zegar.Stop();
					DataGridViewRow w = ((DataGridView)kreator.Controls.Find("siatka", true)[0]).CurrentRow;
					// A list with no current row gives null, which fails the compare with drugi.
					wskazany = w == null ? null : Convert.ToString(((DataRowView)w.DataBoundItem)["SymbSlow"]);
					kreator.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlFrmKPSlownikiKreator)), null); } finally { zegar.Dispose(); }

			Assert.Equal(drugi, wskazany);
		}

		[Fact]
		public void KreatorDopisujeSlownikUzytkownikaZPierwszymWolnymSymbolem()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlFrmKPSlownikiKreator));
			Assert.Equal("Kreator słowników użytkownika", poz.Opis);
			// The highest 5xx symbol before the test; with none, '499', so the new dictionary is
			// expected to get 500.
			string ostatni = baza.PolDajStr("select coalesce(max(SymbSlow), '499') from KPSlowniki where SymbSlow like '5%'");

			int krok = 0;
			string[] lista = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form nazwa = Application.OpenForms.OfType<FrmKPSlownikiD>().FirstOrDefault();
				Form kreator = Application.OpenForms.OfType<FrmKPSlownikiKreator>().FirstOrDefault();
				Form komunikat = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				// Any message box is closed on each tick before the steps are checked, so a
				// message never stops the sequence.
				if (komunikat != null) { komunikat.Close(); return; }
				if (nazwa != null && krok == 1)
				{
					krok = 2;
					nazwa.Controls.Find("textNazwa", true)[0].Text = "T9 słownik";
					Kliknij(nazwa, "OK");
				}
				else if (nazwa == null && kreator != null && krok == 0)
				{
					krok = 1;
					// Nowy opens the name window, which the next tick fills once krok is 1.
					Kliknij(kreator, "Nowy");
				}
				else if (nazwa == null && kreator != null && krok == 2)
				{
					zegar.Stop();
					// Names are read from the data behind the creator's list after the name window
					// has closed.
					lista = Kody(kreator, "Nazwa");
					kreator.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			// The new dictionary is found by its name and must hold the symbol one above the
			// earlier maximum.
			Assert.Equal((int.Parse(ostatni) + 1).ToString(), baza.PolDajStr("select SymbSlow from KPSlowniki where Nazwa='T9 słownik'"));
			Assert.Equal("N", baza.PolDajStr("select TypKoduDostepu from KPSlowniki where Nazwa='T9 słownik'"));
			Assert.Contains("T9 słownik", lista);
		}
	}
}
