// Test zadania "Słownik systemów płacy z pełną obsługą" części 003 (Infra.KP.Slowniki.CtrlKPSlSysPl): menu
// otwiera okno z systemami obszaru XSW z bazy (z opisem rodzaju stawki), nowy system wpisany w oknie zapisuje się
// z rodzajem stawki i operatorem. Wiersze własne testu: kody 'T9W..' obszaru XSW. Okno potrzebuje ekranu (Xvfb).
// Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the constructor seeds the rows and Dispose
	/// removes them around every test. The shared collection keeps this class from running in
	/// parallel with the other Czesc003 classes that use the same database.
	/// </summary>
	[Collection("Czesc003")]
	public class SystemyPlacyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// The LIKE pattern matches every code that starts with T9W in area XSW. It removes both
		/// the seeded T9W01 and the T9W02 that the test saves through the window.
		/// </summary>
		void Usun() { baza.PolBezW("delete from KPSlSysPl where SySlow='XSW' and Kod like 'T9W%'"); }

		public SystemyPlacyTesty()
		{
			// Deleting before the insert clears rows left by a run that stopped before Dispose, so
			// the seeded row is the only T9W row.
			Usun();
			baza.PolBezW("insert into KPSlSysPl (SySlow, Kod, NazwaSkr, RodzajStawki, KodZasad, TerminWyp) values ('XSW', 'T9W01', 'Miesięczny', 'M', '', 10)");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieSlownikaSystemowPlacyPokazujeObszarXSWIZapisujeNowySystem()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			// Granting the KP module makes the menu allow the task, and the login KADRY is what
			// the saved row's Oper column must show.
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, u, typeof(CtrlKPSlSysPl).Assembly);
			menu.Inicjuj();
			// Single throws if the menu has no item for the controller class or has more than one.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlSysPl));
			Assert.Equal("Słownik systemów płacy z pełną obsługą", poz.Opis);

			string[] wiersze = null;
			// The timer ticks on the message loop that the opened window runs, so it polls every
			// 300 ms until the window exists and then drives it.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SlSysPl okno = Application.OpenForms.OfType<SlSysPl>().FirstOrDefault();
				if (okno == null) return;
				// Stopping the timer first makes the body run only once, even though the loop
				// keeps going until the window closes.
				zegar.Stop();
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				// The grid is read before Nowy is clicked, so only the seeded T9W01 is seen,
				// together with its rate-kind description.
				wiersze = grid.Rows.Cast<DataGridViewRow>().Where(r => ((string)r.Cells["Kod"].Value).StartsWith("T9W"))
					.Select(r => r.Cells["Kod"].Value + " " + r.Cells["_RodzajStawkiOpis"].Value).ToArray();
				okno.Controls.OfType<Button>().Single(b => b.Text == "Nowy").PerformClick();
				okno.Controls.Find("textKod", false)[0].Text = "T9W02";
				okno.Controls.Find("textNazwaskrócona", false)[0].Text = "Godzinowy";
				((ComboBox)okno.Controls.Find("comboRodzaj", false)[0]).SelectedIndex = 1;
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
				okno.Close();
			};
			zegar.Start();
			// The finally block disposes the timer even when the menu call throws, so no stray
			// ticks reach later tests.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "T9W01 stawka miesięczna" }, wiersze);
			KPSlSysPl nowy = KPSlSysPl.DajObiekt("XSW", "T9W02");
			Assert.Equal("Godzinowy", nowy.nazwaSkr);
			Assert.Equal('G', nowy.rodzajStawki);
			Assert.Equal("KADRY", baza.PolDajStr("select Oper from KPSlSysPl where SySlow='XSW' and Kod='T9W02'"));
		}
	}
}
