// Test zadania "Obsługa tablicy domyślnych powiązań karty pracy z listą płac" części 003
// (Infra.KP.Slowniki.KPTPowEKPLp.Widok.CntrlMenu.PokazSlownik): menu programu otwiera okno z
// wierszami tablicy KPTPowEKPLp z bazy (prawo KP-EKP-PLACE), zmiana w oknie zapisuje się do bazy,
// a kontroler daje powiązanie dla rodzaju godzin. Wiersze własne testu: rodzaje godzin 'T91', 'T92'.
// Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPTPowEKPLp.Logika;
using Infra.KP.Slowniki.KPTPowEKPLp.Widok;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class TablicaPowiazanEKPLpTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		void Usun() { baza.PolBezW("delete from KPTPowEKPLp where RodzajGodzin in ('T91', 'T92', 'T93')"); }

		/// <summary>Pisze tekst w bieżącej komórce siatki, jak użytkownik, i naciska klawisz (Tab, Enter).</summary>
		static void Wpisz(DataGridView dgv, string tekst, Keys klawisz)
		{
			dgv.BeginEdit(true);
			dgv.EditingControl.Text = tekst;
			typeof(DataGridView).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dgv, new object[] { klawisz });
		}

		public TablicaPowiazanEKPLpTesty()
		{
			Usun();
			baza.PolBezW("insert into KPTPowEKPLp (RodzajGodzin, KodGodz2ZM, KodGodz3Zm, KodGodzSIN, KodGodzWolne) values ('T91', 'D2Z', 'D3Z', 'DSN', null)");
			baza.PolBezW("insert into KPTPowEKPLp (RodzajGodzin, KodGodz2ZM, KodGodz3Zm, KodGodzSIN, KodGodzWolne) values ('T92', null, null, null, 'DDW')");
		}

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia akcję, a po pokazaniu okna tablicy woła naOknie i je zamyka.</summary>
		static void ZOknem(Action akcja, Action<FrmKPTPowEKPLp> naOknie)
		{
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPTPowEKPLp okno = Application.OpenForms.OfType<FrmKPTPowEKPLp>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				naOknie(okno);
				if (okno.Visible) okno.Close();
			};
			zegar.Start();
			try { akcja(); } finally { zegar.Dispose(); }
		}

		[Fact]
		public void MenuOtwieraTabliceAZmianaZapisujeSieDoBazy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlMenu).Assembly);
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == "PokazSlownik");
			Assert.Equal("Obsługa tablicy domyślnych powiązań karty pracy z listą płac", poz.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlMenu).Assembly).CzyDozwolona(poz));

			string[] rodzaje = null, naglowki = null;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				naglowki = Ekran.Naglowki(okno.Controls.OfType<InfraFlexGrid>().Single());
				DataTable dt = (DataTable)okno.Controls.OfType<InfraFlexGrid>().Single().DataSource;
				rodzaje = dt.Rows.Cast<DataRow>().Select(r => (string)r["RodzajGodzin"]).Where(r => r.StartsWith("T9")).ToArray();
				dt.Rows.Find("T92")["KodGodzWolne"] = "DDX";
				// Nowy wiersz wpisany w siatce: rodzaj godzin, Tab, kod godzin 2. zmiany.
				DataGridView dgv = Ekran.Siatka(okno.Controls.OfType<InfraFlexGrid>().Single());
				dgv.Focus();
				dgv.CurrentCell = dgv.Rows[dgv.RowCount - 1].Cells[0];
				Wpisz(dgv, "T93", Keys.Tab);
				Wpisz(dgv, "D2N", Keys.Tab);
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
			});
			Assert.Equal(new[] { "T91", "T92" }, rodzaje);
			Assert.Equal(new[] { "Rodzaj godzin", "Składnik 2. zmiany", "Składnik 3. zmiany", "Składnik święta", "Składnik za wolne", "Operator", "Data zmiany" }, naglowki);

			var lp = new CntrlKPTPowEKPLp(Prawa("KP")).DajKPTPowEKPLp("T92");
			Assert.Equal("DDX", lp.KodGodzWolne);
			Assert.Null(lp.KodGodz2ZM);
			Assert.Equal("PLACE", baza.PolDajStr("select Oper from KPTPowEKPLp where RodzajGodzin='T92'"));
			Assert.Equal("D2N", new CntrlKPTPowEKPLp(Prawa("KP")).DajKPTPowEKPLp("T93").KodGodz2ZM);
		}

		[Fact]
		public void PowtorzonyRodzajGodzinWNowymWierszuDajeKomunikat()
		{
			// Rodzaj godzin, który już jest, wpisany w nowym wierszu i Tab: komunikat z powtórzonym kluczem (było: nic, a dalej wpisywany tekst dopisywał się do klucza).
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlMenu).Assembly);
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == "PokazSlownik");
			List<string> komunikaty = new List<string>();
			int wierszeT91 = 0;
			using (Ekran.ZamykajKomunikaty(komunikaty))
				ZOknem(() => menu.Wywolaj(poz, null), okno =>
				{
					DataGridView dgv = Ekran.Siatka(okno.Controls.OfType<InfraFlexGrid>().Single());
					dgv.Focus();
					dgv.CurrentCell = dgv.Rows[dgv.RowCount - 1].Cells[0];
					Wpisz(dgv, "T91", Keys.Tab);
					for (DateTime k = DateTime.Now.AddSeconds(2); DateTime.Now < k && komunikaty.Count == 0; System.Threading.Thread.Sleep(50)) Application.DoEvents();
					// Klik w pierwszy wiersz: wiersz z powtórzonym kluczem odrzucony z komunikatem (był błąd nieobsłużony).
					System.Drawing.Rectangle r = dgv.GetCellDisplayRectangle(1, 0, false);
					MouseEventArgs mysz = new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + r.Height / 2, 0);
					foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
						typeof(Control).GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dgv, new object[] { mysz });
					for (DateTime k = DateTime.Now.AddSeconds(2); DateTime.Now < k && komunikaty.Count < 2; System.Threading.Thread.Sleep(50)) Application.DoEvents();
					wierszeT91 = ((DataTable)okno.Controls.OfType<InfraFlexGrid>().Single().DataSource).Rows.Cast<DataRow>().Count(w => w.RowState != DataRowState.Detached && Convert.ToString(w["RodzajGodzin"]) == "T91");
				});
			Assert.Contains(komunikaty, k => k.Contains("T91"));
			Assert.Equal(1, wierszeT91);
		}
	}
}
