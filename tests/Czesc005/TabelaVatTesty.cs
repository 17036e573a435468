// Test zadania "Tabela VAT" (Infra.XInfra.CntrlXTabVat.PokazSlownik): start programu (MenuProgramu)
// uruchamia zadanie, okno FrmXTabVat pokazuje pozycje VAT okresu firmy (tabela XTabVat) w kolejności
// prezentacji; oraz zapis kolejności przez kontroler (SaveOrder). Test używa własnego okresu i usuwa
// jego pozycje na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// Shares the "Okna" xUnit collection, so it never runs in parallel with other window tests
	/// that use OpenForms and the user's period.
	/// </summary>
	[Collection("Okna")]
	public class TabelaVatTesty : IDisposable
	{
		const int OkresTestu = 9731;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Restored in Dispose after the tests switch to period 9731.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		public TabelaVatTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// XTabVat receives the database and permissions before the constructor's Dopisz calls.
			XTabVat.SetBaza(baza);
			XTabVat.SetUprawnienia(upr);
			UstawOkres();
			Usun();
			// "23" gets presentation number 2 and "8" gets 1. The expected order, "8" first,
			// therefore comes from LpPrezentacji and not from insertion order.
			Dopisz("23", "Stawka podstawowa", 23, 2);
			Dopisz("8", "Stawka obniżona", 8, 1);
		}

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Dopisz(string poz, string nazwa, int proc, int lp)
		{
			XTabVat x = new XTabVat { okresO = OkresTestu, pozVat = poz, procVat = proc, oper = "TESTER", dataCzas = DateTime.Now };
			// Dopisz writes the key fields, rate, operator and time. The name and presentation
			// number are then saved by Modyfikuj.
			x.Dopisz();
			x.naPozVat = nazwa;
			x.lpPrezentacji = lp;
			x.Modyfikuj();
		}

		void Usun()
		{
			// Here OkresO is sent as a 4-byte Int32.
			baza.PolBezW("delete from XTabVat where OkresO=@0", OkresTestu, DbType.Int32, 4);
		}

		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void ZadanieZMenuPokazujePozycjeWKolejnosci()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabVat).Assembly);
			menu.Inicjuj();
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabVat));
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXTabVat okno = Application.OpenForms.OfType<FrmXTabVat>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The form is expected to hold exactly one DataGridView directly among its
				// controls.
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["PozVat"].Value + "/" + r.Cells["NaPozVat"].Value + "/" + r.Cells["ProcVat"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			Assert.Equal(new[] { "8/Stawka obniżona/8", "23/Stawka podstawowa/23" }, wiersze.ToArray());
		}

		[Fact]
		public void KontrolerZapisujeKolejnosc()
		{
			CntrlXTabVat cntrl = CntrlXTabVat.GetHandle(upr);
			DSXTabVat ds = cntrl.GetData(new DSXTabVat());
			// The two presentation numbers are swapped only in the typed dataset. SaveOrder must
			// write them, which fresh DajObiekt reads then confirm.
			ds.XTabVat.FindByOkresOPozVat(OkresTestu, "23").LpPrezentacji = 1;
			ds.XTabVat.FindByOkresOPozVat(OkresTestu, "8").LpPrezentacji = 2;
			cntrl.SaveOrder(ds);
			Assert.Equal(1, XTabVat.DajObiekt(OkresTestu, "23").lpPrezentacji);
			Assert.Equal(2, XTabVat.DajObiekt(OkresTestu, "8").lpPrezentacji);
		}

		static IEnumerable<Control> Kontrolki(Control c)
		{
			// Flattens the control tree in pre-order: each child is followed by its own
			// descendants.
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Kontrolki(k)));
		}

		[Fact]
		public void StawkaJednocyfrowaWpisanaWOknieZapisana()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabVat).Assembly);
			menu.Inicjuj();
			UstawOkres();
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmXTabVatDM dm = Application.OpenForms.OfType<FrmXTabVatDM>().FirstOrDefault(f => f.Visible);
				FrmXTabVat okno = Application.OpenForms.OfType<FrmXTabVat>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// The "&Dopisz" click is posted, so the modal FrmXTabVatDM opens outside this
				// tick. krok is 1 before it opens.
				if (krok == 0) { krok = 1; okno.BeginInvoke(new Action(Kontrolki(okno).OfType<Button>().First(b => b.Text == "&Dopisz").PerformClick)); }
				else if (krok == 1 && dm != null)
				{
					krok = 2;
					System.Reflection.BindingFlags prywatne = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
					((TextBox)typeof(FrmXTabVatDM).GetField("txtPozVat", prywatne).GetValue(dm)).Text = "5";
					NumericUpDown stawka = (NumericUpDown)typeof(FrmXTabVatDM).GetField("numProcVat", prywatne).GetValue(dm);
					// Tekst wpisany w pole stawki (jak jeden znak z klawiatury: wartość pola zostaje jeszcze niezatwierdzona).
					stawka.Text = "5";
				}
				else if (krok == 2 && dm != null) { krok = 3; dm.BeginInvoke(new Action(dm.AcceptButton.PerformClick)); }
				else if (krok == 3 && dm == null) { zegar.Stop(); okno.BeginInvoke(new Action(okno.Close)); }
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabVat)), null); }
			finally { zegar.Dispose(); }
			Assert.Equal("5", baza.PolDajStr("select ProcVat from XTabVat where OkresO=@0 and PozVat='5'", OkresTestu, DbType.Int32, 4));
		}
	}
}
