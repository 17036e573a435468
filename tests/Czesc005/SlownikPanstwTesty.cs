// Test zadania "Saper - Słownik państw" (Infra.XInfra.CntrlXPanstwa.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno FrmXPanstwa pokazuje państwa z bazy; oraz odczyty, na
// których stoją wołający: symbol państwa po nazwie (XPanstwa.DajSyKraj) i waluty aktywne bez PLN /
// skrót walut aktywnych (XWykazWalut). Test dopisuje własne państwo i walutę (symbole losowe) i
// usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	public class SlownikPanstwTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly string syKraj;
		readonly string syWaluty;

		public SlownikPanstwTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XPanstwa.SetBaza(baza);
			XWykazWalut.SetBaza(baza);

			Random los = new Random();
			// Each symbol is "Q" plus two random capital letters (676 combinations), for example
			// "QAB". The two symbols are drawn independently and go into different tables.
			syKraj = "Q" + (char)('A' + los.Next(26)) + (char)('A' + los.Next(26));
			syWaluty = "Q" + (char)('A' + los.Next(26)) + (char)('A' + los.Next(26));
			// Usun uses syKraj and syWaluty, so both must be assigned before this call. It clears
			// rows a previous run left under the same symbols.
			Usun();
			XWykazWalut w = new XWykazWalut();
			w.syWaluty = syWaluty; w.naWaluty = "Talar próbny"; w.aktywny = true; w.oper = "TESTER"; w.dataCzas = DateTime.Now;
			// The currency is written first, and the country then carries its symbol in syWaluty.
			w.Dopisz();
			XPanstwa p = new XPanstwa();
			// The country's name includes its symbol, so DajSyKraj finds this country by a name
			// that differs from run to run.
			p.syKraj = syKraj; p.naPL = "Kraina Próbna " + syKraj; p.naAng = "Test Land"; p.kontynent = "EUR"; p.syWaluty = syWaluty;
			p.iSO = 999; p.czyUE = true; p.oper = "TESTER"; p.dataCzas = DateTime.Now;
			p.Dopisz();
		}

		void Usun()
		{
			// Deletes the country before the currency, the reverse of the order they were added.
			baza.PolBezW("delete from XPanstwa where SyKraj=@0", syKraj, DbType.AnsiString, syKraj.Length);
			baza.PolBezW("delete from XWykazWalut where SyWaluty=@0", syWaluty, DbType.AnsiString, syWaluty.Length);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujePanstwa()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXPanstwa).Assembly);
			menu.Inicjuj();
			// Single throws when the menu has no item, or more than one, with this class and
			// description.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXPanstwa) && p.Opis == "Saper - Słownik państw");

			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXPanstwa okno = Application.OpenForms.OfType<FrmXPanstwa>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["SyKraj"].Value + "/" + r.Cells["NaPL"].Value + "/" + r.Cells["SyWaluty"].Value);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			// Contains rather than Equal, because the window also lists the countries already in
			// the database.
			Assert.Contains(syKraj + "/Kraina Próbna " + syKraj + "/" + syWaluty, wiersze);
		}

		[Fact]
		public void PanstwoPoNazwieIWalutyAktywne()
		{
			// The name is passed in lower case, for example "kraina próbna qab" for syKraj "QAB",
			// so the lookup must match regardless of letter case.
			Assert.Equal(syKraj, XPanstwa.DajSyKraj("kraina próbna " + syKraj.ToLower()));
			Assert.True(XPanstwa.DajObiekt(syKraj).czyUE);

			// The short list of active currencies must include the test currency, with its name as
			// Opis.
			Assert.Contains(XWykazWalut.DajWszystkoAktywneSkrot(), k => k.Kod == syWaluty && k.Opis == "Talar próbny");
			DataSet ds = new DataSet();
			// The method fills the DataSet, and its rows are read from the table named
			// "XWykazWalut".
			XWykazWalut.DajWszystkoAktywneBezPLN(ds);
			List<string> waluty = ds.Tables["XWykazWalut"].Rows.Cast<DataRow>().Select(r => r["SyWaluty"].ToString()).ToList();
			Assert.Contains(syWaluty, waluty);
			// Besides containing the test currency, the list must leave out PLN.
			Assert.DoesNotContain("PLN", waluty);
		}
	}
}
