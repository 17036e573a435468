// Zadanie "Słownik rodzajów stażu z pełną obsługą" (CtrlKPSlStaz.WywolanieSlownikPelnaObsluga) ze startu
// programu (MenuProgramu): okno SlKPStazNaglowki pokazuje rodzaje stażu z bazy z opisem jednostki
// wymiaru, a Nowy / Zapisz dopisuje rodzaj pod kolejnym numerem, Usuń usuwa rodzaj z jego tabelami wymiarów
// i składnikami (numer dostaje następny dopisany). Test dopisuje własne rodzaje (nazwy
// losowe) i usuwa je na końcu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests in the "Okna" collection run one after another, not in parallel with each other.
	/// </summary>
	[Collection("Okna")]
	public class RodzajeStazuTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// A random prefix such as "STAŻ T123456". The kinds are named prefix + " A", " B" and "
		/// T", and cleanup matches them with like prefix + "%".
		/// </summary>
		readonly string nazwa;

		public RodzajeStazuTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("KP", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// SetBaza must run before the Dopisz below.
			KPStazNaglowki.SetBaza(baza);
			nazwa = "STAŻ T" + new Random().Next(100000, 999999);
			// Unit "L" is expected to show as "lata" in the window (see the " A/lata" assertion).
			new KPStazNaglowki(0, nazwa + " A", false, false, false, "L", 'K', 0, null, "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			// Dimension rows go first: once the headers are deleted, the subquery can no longer
			// find their RodzStazu.
			baza.PolBezW("delete from KPStazTWymiary where RodzStazu in (select RodzStazu from KPStazNaglowki where NazwaSkr like @0)", nazwa + "%", DbType.AnsiString, nazwa.Length + 1);
			baza.PolBezW("delete from KPStazNaglowki where NazwaSkr like @0", nazwa + "%", DbType.AnsiString, nazwa.Length + 1);
		}

		[Fact]
		public void ZadanieZMenuPokazujeIDopisujeRodzajStazu()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPSlStaz).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlStaz) && p.Opis == "Słownik rodzajów stażu z pełną obsługą");

			List<string> przed = new List<string>(), po = new List<string>();
			string[] naglowki = null;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				SlKPStazNaglowki okno = Application.OpenForms.OfType<SlKPStazNaglowki>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// Single throws unless exactly one control named "grid" exists.
				DataGridView siatka = (DataGridView)okno.Controls.Find("grid", true).Single();
				naglowki = Ekran.Naglowki(siatka);
				foreach (DataGridViewRow r in siatka.Rows)
					przed.Add(r.Cells["NazwaSkr"].Value + "/" + r.Cells["_WymiarOpis"].Value);
				((Button)okno.Controls.Find("buttonNowy", true).Single()).PerformClick();
				okno.Controls.Find("textNazwaSkr", true).Single().Text = nazwa + " B";
				((ComboBox)okno.Controls.Find("comboJednostka", true).Single()).SelectedValue = "D";
				((Button)okno.Controls.Find("buttonZapisz", true).Single()).PerformClick();
				foreach (DataGridViewRow r in siatka.Rows)
					po.Add(r.Cells["NazwaSkr"].Value + "/" + r.Cells["_WymiarOpis"].Value);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			// There is no try/finally here: if the task throws, the timer is left undisposed.
			zegar.Dispose();

			Assert.Equal(new[] { "Rodzaj stażu", "Nazwa", "Liczony kalendarzowo", "Jednostka wymiaru" }, naglowki);
			Assert.Contains(nazwa + " A/lata", przed);
			Assert.DoesNotContain(nazwa + " B/dni", przed);
			Assert.Contains(nazwa + " B/dni", po);
			DataTable dt = baza.PolDajDT_DA("select RodzStazu, SyJeWymiaru from KPStazNaglowki where NazwaSkr like @0 order by NazwaSkr", nazwa + "%", DbType.AnsiString, nazwa.Length + 1);
			// Ordered by name, row 0 is " A" and row 1 is " B". B must have unit "D" and a larger
			// number than A.
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal("D", dt.Rows[1]["SyJeWymiaru"]);
			Assert.True(Convert.ToInt32(dt.Rows[1]["RodzStazu"]) > Convert.ToInt32(dt.Rows[0]["RodzStazu"]));
		}

		[Fact]
		public void TabelaWymiarowWpisanaWOknieZapisujeSieIPokazuje()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPSlStaz).Assembly);
			menu.Inicjuj();
			string[] naglowki = null, wiersze = null;
			object tabela = null;
			// zegar drives the kinds window; zegar2 waits for the tables window opened from it.
			Timer zegar = new Timer { Interval = 200 }, zegar2 = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				SlKPStazNaglowki okno = Application.OpenForms.OfType<SlKPStazNaglowki>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// zegar2 starts before the click. Its ticks are then already running if the click
				// returns only after the tables window closes.
				zegar2.Start();
				DataGridView siatka = (DataGridView)okno.Controls.Find("grid", true).Single();
				// Selecting the " A" row makes the tables window open for that kind.
				siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["NazwaSkr"].Value == nazwa + " A").Cells["NazwaSkr"];
				((Button)okno.Controls.Find("buttonTabele", true).Single()).PerformClick();
				okno.Close();
			};
			zegar2.Tick += delegate
			{
				SlKPStazWymiary tabele = Application.OpenForms.OfType<SlKPStazWymiary>().FirstOrDefault();
				if (tabele == null) return;
				zegar2.Stop();
				DataGridView siatka = (DataGridView)tabele.Controls.Find("gridWymiary", true).Single();
				tabele.Controls.Find("textNazwa", true).Single().Text = nazwa + " T";
				// Values 5, 10 and 26 are expected to show as "5,00|10,00|26,00" (see the
				// assertion below).
				siatka.Rows.Add(5m, 10m, 26m);
				((Button)tabele.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				// Pending messages are processed so that the grid and list reflect the save before
				// they are read.
				Application.DoEvents();
				naglowki = Ekran.Naglowki(siatka);
				wiersze = Ekran.Wiersze(siatka);
				tabela = ((ListBox)tabele.Controls.Find("listTabele", true).Single()).SelectedItem;
				tabele.Close();
			};
			List<string> komunikaty = new List<string>();
			using (Ekran.ZamykajKomunikaty(komunikaty))
			{
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlStaz) && p.Opis == "Słownik rodzajów stażu z pełną obsługą"), null);
			}
			zegar.Dispose();
			zegar2.Dispose();

			Assert.Empty(komunikaty);
			Assert.Equal(new[] { "Staż od", "Staż do", "Wymiar" }, naglowki);
			Assert.Equal(new[] { "5,00|10,00|26,00" }, wiersze);
			Assert.EndsWith(nazwa + " T", Convert.ToString(tabela));
			// The size argument nazwa.Length + 2 equals the length of nazwa + " A".
			DataTable zapis = baza.PolDajDT_DA("select w.StazMin, w.Wymiar, w.NazwaTablicySt from KPStazTWymiary w join KPStazNaglowki n on n.RodzStazu = w.RodzStazu where n.NazwaSkr = @0", nazwa + " A", DbType.AnsiString, nazwa.Length + 2);
			Assert.Equal(1, zapis.Rows.Count);
			Assert.Equal(26m, Convert.ToDecimal(zapis.Rows[0]["Wymiar"]));
			Assert.Equal(nazwa + " T", zapis.Rows[0]["NazwaTablicySt"]);
		}

		[Fact]
		public void UsuniecieRodzajuWOknieUsuwaJegoTabeleWymiarowISkladniki()
		{
			// Number of kind " A", created in the constructor.
			int rodzaj = baza.PolDajInt("select RodzStazu from KPStazNaglowki where NazwaSkr = @0", nazwa + " A", DbType.AnsiString, nazwa.Length + 2);
			baza.PolBezW("insert into KPStazTWymiary (RodzStazu, NrTablicySt, DataZmiany, StazMin, Wymiar) values (@0, 1, '2026-01-01', 0, 20)", rodzaj, DbType.Int16, 2);
			// A dimension row and a component row with KodSkl = nazwa, so the delete has dependent
			// rows to remove.
			baza.PolBezW("insert into KPStazKluczOdlicz (RodzStazu, KodSkl) values (@0, @1)", rodzaj, DbType.Int16, 2, nazwa, DbType.AnsiString, nazwa.Length);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPSlStaz).Assembly);
			menu.Inicjuj();
			int krok = 0;
			List<string> po = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				SlKPStazNaglowki okno = Application.OpenForms.OfType<SlKPStazNaglowki>().FirstOrDefault();
				// A message box is detected as a visible form whose type is nested in MessageBox.
				Form pytanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox));
				if (okno == null) return;
				DataGridView siatka = (DataGridView)okno.Controls.Find("grid", true).Single();
				if (krok == 0)
				{
					krok = 1;
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["NazwaSkr"].Value == nazwa + " A").Cells["NazwaSkr"];
					Button usun = okno.Controls.Find("buttonUsuń", true).OfType<Button>().Single();
					// The click is queued, so the tick ends before the confirmation question
					// blocks in its own loop while the ticks keep running.
					okno.BeginInvoke((Action)(() => usun.PerformClick()));
				}
				else if (krok == 1 && pytanie != null)
				{
					krok = 2;
					// Setting DialogResult on a modal form closes it, which answers Yes.
					pytanie.DialogResult = DialogResult.Yes;
				}
				else if (krok == 2 && pytanie == null)
				{
					zegar.Stop();
					foreach (DataGridViewRow r in siatka.Rows)
						po.Add(Convert.ToString(r.Cells["NazwaSkr"].Value));
					okno.Close();
				}
			};
			zegar.Start();
			try
			{
				menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlStaz) && p.Opis == "Słownik rodzajów stażu z pełną obsługą"), null);
				// The assertions sit inside try, so the finally cleanup runs even when they fail.
				Assert.DoesNotContain(nazwa + " A", po);
				Assert.Equal(0, baza.PolDajInt("select count(*) from KPStazNaglowki where RodzStazu = @0", rodzaj, DbType.Int16, 2));
				Assert.Equal(0, baza.PolDajInt("select count(*) from KPStazTWymiary where RodzStazu = @0", rodzaj, DbType.Int16, 2));
				Assert.Equal(0, baza.PolDajInt("select count(*) from KPStazKluczOdlicz where RodzStazu = @0", rodzaj, DbType.Int16, 2));
			}
			finally
			{
				zegar.Dispose();
				// The dimension row is removed only if its header is gone. Otherwise Dispose
				// removes it through the name match.
				baza.PolBezW("delete from KPStazTWymiary where RodzStazu = @0 and not exists (select 1 from KPStazNaglowki where RodzStazu = @0)", rodzaj, DbType.Int16, 2);
				// Dispose does not touch KPStazKluczOdlicz, so the inserted component row is
				// removed here by its code.
				baza.PolBezW("delete from KPStazKluczOdlicz where KodSkl = @0", nazwa, DbType.AnsiString, nazwa.Length);
			}
		}
	}
}
