// Test zadania "Przydział kartotek osobowych do kadrowca" części 003 (Infra.XInfra.OPERWOS.CtrlOPERWOS; wpis "do referenta
// płac" idzie tą samą drogą): menu programu pyta o operatora, okno przydziału pokazuje kartoteki bez operatora, zaznaczenie
// osoby i "Zapisz przydział" zapisuje operatora kadr w jej kartotece (KPKOP.OperKadr); następne pytanie o operatora
// anulowane kończy zadanie. Wiersze własne testu: osoba 9403 rejestru XKP z kartoteką KPKOP. Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra.OPERWOS;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, which these tests need because they
	/// share database rows and the application's list of open forms.
	/// </summary>
	[Collection("Czesc003")]
	public class PrzydzialKartotekTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;

		public PrzydzialKartotekTesty()
		{
			// Running the cleanup first removes rows left by an earlier run that stopped before
			// Dispose, so the inserts below do not meet rows that already exist.
			Dispose();
			// XKOP records are pointed at this test's database before Dopisz writes the person.
			XKOPBase.SetBaza(baza);
			new XKOP(9403, "XKP") { nazwisko = "Przydzielna", imie1 = "Ola", status = "P", oper = "TEST" }.Dopisz();
			// The KPKOP row is inserted without OperKadr, so the person is among the records that
			// have no operator.
			baza.PolBezW("insert into KPKOP (SySlow, NrEwid) values ('XKP', 9403)");
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			DataTable uzytkownicy = new DataTable();
			uzytkownicy.Columns.Add("Login"); uzytkownicy.Columns.Add("Opis");
			// These are the logins offered by the operator question; the tick handler accepts the
			// row whose Operator is T9OPER, and that login is the value later expected in
			// OperKadr.
			uzytkownicy.Rows.Add("T9ADMIN", "Administrator testu");
			uzytkownicy.Rows.Add("T9OPER", "Kadrowa testu");
			Uprawnienia upr = new Uprawnienia(t, "Administrator testu", "T9ADMIN", "INFRA", uzytkownicy);
			upr.SetBaza(baza);
			// The menu is built from the assembly holding CtrlOPERWOS, so the assignment task is
			// among its positions.
			menu = new MenuProgramu(baza, upr, typeof(CtrlOPERWOS).Assembly);
			menu.Inicjuj();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND NrEwid=9403");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=9403");
		}

		[Fact]
		public void PrzydzialZapisujeOperatoraKadrWKartotece()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlOPERWOS) && p.Metoda.Name == "PrzydzialOperatoraKadr");
			Assert.Equal("Przydział kartotek osobowych do kadrowca", poz.Opis);
			// krok goes from 0 to 1 when T9OPER is accepted and from 1 to 2 once the assignment
			// window is handled. tykniecia counts only ticks where no window can be acted on;
			// after 60 of them, about 18 seconds at 300 ms, every form is closed so the test fails
			// instead of hanging.
			int krok = 0, tykniecia = 0;
			bool osobaWOknie = false;
			// A WinForms timer ticks on the UI thread's message loop, so the handler runs between
			// window events while Wywolaj shows the task's windows.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form wybor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "FrmWyborOperatora");
				OknoWyborOsobOPERWOS okno = Application.OpenForms.OfType<OknoWyborOsobOPERWOS>().FirstOrDefault(f => f.Visible);
				// The krok check makes the assignment window be handled on one tick only, even if
				// it is still open on the next tick.
				if (okno != null && krok == 1)
				{
					krok = 2;
					var g = okno.GridOknoWyboruKP;
					// Rows before Rows.Fixed are header rows, so the search for 9403 starts after
					// them.
					for (int i = g.Rows.Fixed; i < g.Rows.Count; i++)
						if (Convert.ToInt32(g[i, "NrEwid"]) == 9403)
						{
							// Pole "Przydziel" zaznaczone kliknięciem (w edycji komórki), bez wyjścia z komórki przed "Zapisz przydział".
							osobaWOknie = true;
							DataGridView d = g.Controls.OfType<DataGridView>().Single();
							// DataGridView indexes start after the grid's fixed rows and columns,
							// so both are shifted: with one fixed row, grid row 1 becomes
							// DataGridView row 0.
							d.CurrentCell = d.Rows[i - g.Rows.Fixed].Cells[g.Cols["_Przydziel"].Index - g.Cols.Fixed];
							d.BeginEdit(true);
							((IDataGridViewEditingCell)d.CurrentCell).EditingCellFormattedValue = true;
							d.NotifyCurrentCellDirty(true);
						}
					// Zapisz is clicked even when 9403 was not found; osobaWOknie then stays false
					// and the test fails.
					okno.Controls.Find("toolOknoWyboruKP", true).OfType<ToolStrip>().Single().Items["toolstripbuttonZapisz"].PerformClick();
					// Closing the window brings the operator question back, and the next tick
					// meets it with krok 2.
					okno.Close();
				}
				else if (wybor != null && okno == null)
				{
					DataGridView siatka = wybor.Controls.OfType<DataGridView>().First();
					// On the first question the T9OPER row is accepted; when the question returns
					// after saving, it is closed instead, which ends the task.
					if (krok == 0)
					{
						krok = 1;
						siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Operator"].Value) == "T9OPER").Cells["Operator"];
						((Button)wybor.AcceptButton).PerformClick();
					}
					else { zegar.Stop(); wybor.Close(); }
				}
				else if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
			};
			zegar.Start();
			// The finally disposes the timer even when Wywolaj throws, so no tick handler outlives
			// the test.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.True(osobaWOknie);
			Assert.Equal("T9OPER", baza.PolDajStr("select OperKadr from KPKOP where SySlow='XKP' AND NrEwid=9403"));
		}
	}
}
