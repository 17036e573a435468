// Test okna rejestru list płac (FrmKPLpRejestr) po "Zmień miesiąc": zadanie "Rejestr list płac z umów cywilnoprawnych"
// otwarte na 2010/11, miesiąc zmieniony na 2010/12, na liście grudnia "Wycofaj etap" - pytanie i usunięcie dotyczą listy
// grudnia (CntrlListaPlac.KPLPRejestr_Cofnij z miesiącem okna), lista listopada o tym samym numerze zostaje.
// Dane testu z losowym numerem listy, usuwane na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.ListaPlac;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Runs one after another with the other "Czesc003" classes, which share the database and the
	/// list of open forms.
	/// </summary>
	[Collection("Czesc003")]
	public class RejestrZmianaMiesiacaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Random list number from 2400 to 3298, so the test's rows are unlikely to clash with
		/// other data.
		/// </summary>
		readonly int nrListy = 2300 + new Random().Next(100, 999);

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }

		/// <summary>
		/// Dispose runs first to remove leftovers of an earlier run with the same number; the same
		/// list number is then stored for November and December 2010, both paid on 30 November, so
		/// only the month tells the two lists apart.
		/// </summary>
		public RejestrZmianaMiesiacaTesty()
		{
			Dispose();
			foreach (int mc in new[] { 11, 12 })
				Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, SyWaluty) values (1, 'C', 2010, @0, @1, 'Lista testu zmiany miesiaca', 0, '2010-11-30', 'PLN')",
					mc, DbType.Int32, 4, nrListy, DbType.Int32, 4);
		}

		public void Dispose()
		{
			// KPWyplatyRaport rows are deleted without the OkresO condition, KPWyplatyRejestr rows
			// only for OkresO 1.
			foreach (string t in new[] { "KPWyplatyRaport", "KPWyplatyRejestr" })
				Sql("delete from " + t + " where " + (t == "KPWyplatyRaport" ? "" : "OkresO=1 AND ") + "RejestrLP='C' AND RokObrach=2010 AND NrListy=@0", nrListy, DbType.Int32, 4);
		}

		[Fact]
		public void WycofanieEtapuPoZmianieMiesiacaDotyczyListyWybranegoMiesiaca()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlListaPlac) && p.Metoda.Name == "PokazRejestrLPUmowyCywilnoprawne");
			List<string> pytania = new List<string>();
			// warunki counts condition windows (the first gets November, the second December);
			// krok steps through 0 change month, 1 withdraw stage, 2 close, and is -1 while a
			// posted click is pending, so ticks in between do nothing.
			int warunki = 0, krok = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += delegate
			{
				// A message box is recognized as a visible form whose type is nested in
				// MessageBox.
				Form pytanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox));
				FrmWarunkiKPLpRejestr war = Application.OpenForms.OfType<FrmWarunkiKPLpRejestr>().FirstOrDefault(f => f.Visible);
				FrmKPLpRejestr rejestr = Application.OpenForms.OfType<FrmKPLpRejestr>().FirstOrDefault(f => f.Visible);
				// After 150 ticks (about 15 s at 100 ms) every open form is closed, newest first,
				// so a stuck dialog ends the test instead of blocking it.
				if (++tykniecia > 150) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) f.Close(); }
				else if (pytanie != null)
				{
					// The text is read from the private field msgbox_text; if that field is
					// absent, ?. yields null and Convert.ToString gives an empty string, which the
					// final assert rejects.
					pytania.Add(Convert.ToString(pytanie.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(pytanie)));
					// Answering Yes confirms the deletion named in the question.
					pytanie.DialogResult = DialogResult.Yes;
				}
				else if (war != null)
				{
					// najpierw miesiąc otwarcia (2010/11), po "Zmień miesiąc" - 2010/12
					war.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2010, ++warunki == 1 ? 11 : 12, 1);
					war.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				}
				else if (rejestr != null && krok == 0)
				{
					krok = -1;
					Button zmien = rejestr.Controls.OfType<Button>().Single(b => b.Text == "Zmień miesiąc");
					// The click is posted with BeginInvoke because it opens the modal conditions
					// window; krok becomes 1 only after PerformClick returns, once that window has
					// closed.
					rejestr.BeginInvoke((Action)(() => { zmien.PerformClick(); krok = 1; }));
				}
				else if (rejestr != null && krok == 1)
				{
					krok = -1;
					BindingSource bds = (BindingSource)rejestr.Controls.OfType<DataGridView>().First().DataSource;
					// Find returns the index of the row with the test's list number, and that row
					// becomes current so the withdrawal acts on it.
					bds.Position = bds.Find("NrListy", nrListy);
					Button wycofaj = rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Wycofaj etap");
					rejestr.BeginInvoke((Action)(() => { wycofaj.PerformClick(); krok = 2; }));
				}
				else if (rejestr != null && krok == 2) { zegar.Stop(); rejestr.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// DoEvents runs messages queued by closing the windows before the database is checked.
			Application.DoEvents();
			// Exactly one question must appear, and it must name the December list.
			Assert.Equal(new[] { "Czy usunąć listę o numerze 2010/12/" + nrListy + " z rejestru C?" }, pytania);
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPWyplatyRejestr where RejestrLP='C' AND RokObrach=2010 AND McObrach=12 AND NrListy=@0", nrListy, DbType.Int32, 4));
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPWyplatyRejestr where RejestrLP='C' AND RokObrach=2010 AND McObrach=11 AND NrListy=@0", nrListy, DbType.Int32, 4));
		}
	}
}
