// Test zadania "Saper - Słownik tytułów kont" (CntrlXTytulKonta.PokazSlownik): start programu (MenuProgramu)
// uruchamia zadanie, okno FrmXTytulKonta pokazuje tytuły kont z bazy (XTytulKonta). Test dopisuje własny tytuł
// (symbol losowy) i usuwa go na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Okna" collection so it never runs alongside other tests that poll open forms.
	/// </summary>
	[Collection("Okna")]
	public class SlownikTytulowKontTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// "TT" plus six random digits from 100000 to 999998, for example "TT482913". The key is 8
		/// characters, and its Length sizes the parameter.
		/// </summary>
		readonly string symbol = "TT" + new Random().Next(100000, 999999);

		public SlownikTytulowKontTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XTytulKonta.SetBaza(baza);
			XTytulKonta.SetUprawnienia(upr);
			// The connection and permissions set just above must be in place before Dopisz writes
			// the row.
			new XTytulKonta(symbol, "Wynagrodzenie testowe", "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			// Removes the test title after each test, matching on the same random key.
			baza.PolBezW("delete from XTytulKonta where KodTytuluKonta=@0", symbol, DbType.AnsiString, symbol.Length);
		}

		[Fact]
		public void ZadanieZMenuPokazujeTytulyKont()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTytulKonta).Assembly);
			menu.Inicjuj();
			// Matches on the class alone, so the assembly must offer exactly one menu item for
			// CntrlXTytulKonta, or Single throws.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTytulKonta));
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXTytulKonta okno = Application.OpenForms.OfType<FrmXTytulKonta>().FirstOrDefault();
				// Waits until the window exists, then stops the timer so the grid is read only
				// once.
				if (okno == null) return;
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["KodTytuluKonta"].Value + "/" + r.Cells["Opis"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Checks that the test row appears as "key/description" among all the listed titles.
			Assert.Contains(symbol + "/Wynagrodzenie testowe", wiersze);
		}
	}
}
