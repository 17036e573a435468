// Test zadania "Saper - Słownik województw" (CntrlXSlWoj.PokazSlownik): start programu (MenuProgramu)
// uruchamia zadanie, okno FrmXSlWoj pokazuje województwa z bazy (XSlWoj). Test dopisuje własne województwo
// (symbol losowy) i usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// Shares the "Okna" collection so its window polling never overlaps other window tests.
	/// </summary>
	[Collection("Okna")]
	public class SlownikWojewodztwTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// "Q" plus one random capital letter, so only 26 symbols are possible, for example "QK".
		/// </summary>
		readonly string symbol = "Q" + (char)('A' + new Random().Next(26));

		public SlownikWojewodztwTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XSlWoj.SetBaza(baza);
			XSlWoj.SetUprawnienia(upr);
			// The "Testowe" and "99" passed here are what the grid must show as NWojew and KodGus,
			// giving "QK/99/Testowe".
			new XSlWoj("Testowe", "", symbol, "99", "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			// Deletes only the row keyed by this test's symbol.
			baza.PolBezW("delete from XSlWoj where SyWoj=@0", symbol, DbType.AnsiString, symbol.Length);
		}

		[Fact]
		public void ZadanieZMenuPokazujeWojewodztwa()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlWoj).Assembly);
			menu.Inicjuj();
			// Single throws when the menu has no matching item, or more than one.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlWoj) && p.Opis == "Saper - Słownik województw");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlWoj okno = Application.OpenForms.OfType<FrmXSlWoj>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["SyWoj"].Value + "/" + r.Cells["KodGus"].Value + "/" + r.Cells["NWojew"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Contains rather than Equal, because the window also lists the voivodeships already
			// in the database.
			Assert.Contains(symbol + "/99/Testowe", wiersze);
		}
	}
}
