// Testy zadań "Słownik zakładów" (Infra.XInfra.CntrlXZaklady.PokazSlownik) i "Normy materiałowe zleceń
// produkcyjnych" (CntrlXSZlecMat.PokazSlownik): start programu (MenuProgramu) uruchamia zadanie, a okno
// pokazuje z bazy zakłady (XZaklady) albo normy (XSZlecMat z nazwą zlecenia XSZlec i materiału EMKAIM)
// bieżącego okresu firmy, a innego okresu nie; Zmień w słowniku zakładów zapisuje zmianę (czyta parametr
// księgowości 05AktTPK przez NFK.dll). Test używa własnych okresów i danych, usuwa je na końcu.
// Okna potrzebują ekranu (DISPLAY, Xvfb).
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
	/// Shares the collection "Okna" with TablicaKonwersjiTesty, so these window tests never run in
	/// parallel with those.
	/// </summary>
	[Collection("Okna")]
	public class ZakladyINormyTesty : IDisposable
	{
		/// <summary>
		/// Rows are written for both periods. The windows must list only those of OkresTestu.
		/// </summary>
		const int OkresTestu = 9761;
		const int OkresInny = 9762;
		readonly DostepBd baza;
		readonly MenuProgramu menu;

		public ZakladyINormyTesty()
		{
			baza = Baza.Dostep();
			// Program szuka NFK.dll pod BaseDirectory + "NFK.dll"; domena testów pod Mono ma bazę bez końcowego '/'.
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			// The slash is added only when missing, so running the constructor once per test adds
			// it only once.
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// The menu is built once per test in the constructor. Both Uruchom overloads use it.
			menu = new MenuProgramu(baza, upr, typeof(CntrlXZaklady).Assembly);
			menu.Inicjuj();
			Usun();
			foreach (int okres in new[] { OkresTestu, OkresInny })
			{
				// okres % 10 gives suffix 1 for 9761 and 2 for 9762. So TZ1, TZL1 and TM1 belong
				// to OkresTestu, and the expected rows hold only suffix 1.
				Sql("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, @1, @2, @3)", okres, "XSZ", "TZ" + okres % 10, "Zakład " + okres % 10);
				Sql("insert into XSZlec (OkresO, SyZlec, NaZlec) values (@0, @1, @2)", okres, "TZL" + okres % 10, "Zlecenie " + okres % 10);
				Sql("insert into EMKAIM (OkresO, SyMat, NaMat) values (@0, @1, @2)", okres, "TM" + okres % 10, "Materiał " + okres % 10);
				// The norm links TZL1 with TM1, so its names come from XSZlec and EMKAIM of the
				// same period.
				Sql("insert into XSZlecMat (OkresO, SyZlec, SyMat, NormaIlo, NormaWar) values (@0, @1, @2, 2, 10)", okres, "TZL" + okres % 10, "TM" + okres % 10);
			}
		}

		void Sql(string polecenie, int okres, params string[] teksty)
		{
			List<object> p = new List<object> { okres, DbType.Int16, 2 };
			foreach (string t in teksty) { p.Add(t); p.Add(DbType.AnsiString); p.Add(t.Length); }
			baza.PolBezW(polecenie, p.ToArray());
		}

		void Usun()
		{
			// Deletes both test periods from all four tables, in the constructor and again in
			// Dispose.
			foreach (string t in new[] { "XZaklady", "XSZlecMat", "XSZlec", "EMKAIM" })
				baza.PolBezW("delete from " + t + " where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresInny, DbType.Int16, 2);
		}

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia pozycję menu w okresie testu i czyta podane kolumny siatki okna typu T.</summary>
		List<string> Uruchom<T>(Type klasa, string opis, params string[] kolumny) where T : Form
		{
			// Same run with no action.
			return Uruchom<T>(klasa, opis, null, kolumny);
		}

		/// <summary>Jak wyżej; akcja (np. kliknięcie przycisku) działa w oknie przed odczytem siatki.</summary>
		List<string> Uruchom<T>(Type klasa, string opis, Action<T> akcja, params string[] kolumny) where T : Form
		{
			// Single fails unless exactly one menu item matches both class and description.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Opis == opis);
			// The current period is saved here and restored in the finally, whatever Wywolaj does.
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The action runs synchronously before the grid is read, so any change it makes,
				// such as a Zmień edit, shows in the rows read.
				if (akcja != null) akcja(okno);
				DataGridView siatka = okno.Controls.OfType<DataGridView>().First();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value)).ToArray()));
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
			return wiersze;
		}

		[Fact]
		public void SlownikZakladowPokazujeZakladyOkresu()
		{
			Assert.Equal(new[] { "TZ1/Zakład 1" }, Uruchom<FrmXZaklady>(typeof(CntrlXZaklady), "Słownik zakładów", "SyZak", "NaZak").ToArray());
		}

		/// <summary>
		/// Depth-first search through nested controls that returns the first button with that text,
		/// or null when there is none.
		/// </summary>
		static Button Przycisk(Control okno, string tekst)
		{
			foreach (Control c in okno.Controls)
			{
				Button b = c as Button;
				if (b != null && b.Text == tekst) return b;
				b = Przycisk(c, tekst);
				if (b != null) return b;
			}
			return null;
		}

		[Fact]
		public void ZmianaZakladuZOknaZapisujeNazwe()
		{
			List<string> komunikaty = new List<string>();
			// A second timer serves the edit dialog opened by the Zmień click. Uruchom's timer has
			// already stopped and is still inside that click.
			Timer zegarDM = new Timer { Interval = 200 };
			zegarDM.Tick += delegate
			{
				// The box text is read from the non-public field msgbox_text, so the recorded
				// entry holds both title and message.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) { komunikaty.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f)); f.Close(); }
				FrmXZakladyDM dm = Application.OpenForms.OfType<FrmXZakladyDM>().FirstOrDefault();
				if (dm == null || !dm.Visible) return;
				// After any message the dialog is closed, so the run ends and the test fails on
				// Assert.Empty.
				if (komunikaty.Count > 0) { dm.Close(); return; }
				// Tag marks the dialog as handled, so the name is set and accepted only once.
				if (dm.Tag != null) return;
				dm.Tag = "OK";
				((TextBox)typeof(FrmXZakladyDM).GetField("txtNaZak", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dm)).Text = "Zakład zmieniony";
				// The accept button's click is posted, so it runs after this tick returns.
				dm.BeginInvoke(new Action(dm.AcceptButton.PerformClick));
			};
			zegarDM.Start();
			List<string> wiersze;
			try
			{
				wiersze = Uruchom<FrmXZaklady>(typeof(CntrlXZaklady), "Słownik zakładów", okno => Przycisk(okno, "&Zmień").PerformClick(), "SyZak", "NaZak");
			}
			finally { zegarDM.Dispose(); }
			Assert.Empty(komunikaty);
			Assert.Equal(new[] { "TZ1/Zakład zmieniony" }, wiersze.ToArray());
		}

		[Fact]
		public void NormyMaterialowePokazujaNormyOkresuZNazwami()
		{
			string aktywna = null;
			Assert.Equal(new[] { "TZL1/Zlecenie 1/TM1/Materiał 1" },
				Uruchom<FrmXSZlecMat>(typeof(CntrlXSZlecMat), "Normy materiałowe zleceń produkcyjnych",
					o => aktywna = o.Controls.OfType<DataGridView>().First().Rows[0].Cells["Aktywny"].GetType().Name, "SyZlec", "NaZlec", "SyMat", "NaMat").ToArray());
			// Aktywność normy pole wyboru, nie tekst "True".
			Assert.Equal("DataGridViewCheckBoxCell", aktywna);
		}
	}
}
