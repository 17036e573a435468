// Test wycofania etapu listy płac części 003 z przelewami dopuszczonymi do HB: akcja "Wycofaj etap" okna rejestru
// list płac (FrmKPLpRejestr -> CntrlListaPlac.KPLPRejestr_Cofnij) na liście, której przelew zaznaczono "Wyślij"
// (DostepnyDlaHB), a nie przekazano do HB (plik banku nie powstał), pyta o wycofanie dopuszczenia i je zdejmuje;
// przelew przekazany do HB dalej zatrzymuje wycofanie komunikatem "Przelewy zostały zrealizowane".
// Dane testu z losowymi kluczami, usuwane na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac;
using Infra.Start;
using Infra.Typy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Each theory case inserts a payroll register 'P' for 2011-10 with a transfer. Usun runs at
	/// the start of every case and in Dispose.
	/// </summary>
	[Collection("Czesc003")]
	public class WycofanieEtapuPrzelewowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Because los is static, both theory cases in one process use the same keys. The Usun call
		/// at the start of each case clears the rows left by the other case. los is in 100..998, so
		/// nrListy is in 2000..2898.
		/// </summary>
		static readonly int los = new Random().Next(100, 999);
		readonly int nrEwid = 961000 + los, nrListy = 1900 + los;

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }
		/// <summary>
		/// Expands each value into the value, type and size triple that PolBezW expects. An int
		/// becomes Int32 with size 4. Anything else becomes AnsiString with its text length, at
		/// least 1. For example, P(nrListy, nrEwid, przekazany) gives nine objects.
		/// </summary>
		object[] P(params object[] w) { return w.SelectMany(x => x is int ? new object[] { x, DbType.Int32, 4 } : new object[] { x, DbType.AnsiString, Math.Max(1, x.ToString().Length) }).ToArray(); }

		void Usun()
		{
			// KPWyplatyRaport is filtered without OkresO. The register table is cleared last.
			foreach (string t in new[] { "KPWyplatyPrzelewy", "KPWyplatySkladniki", "KPWyplatyOsoby", "KPWyplatyRaport", "KPWyplatyRejestr" })
				Sql("delete from " + t + " where " + (t == "KPWyplatyRaport" ? "" : "OkresO=1 AND ") + "RejestrLP='P' AND RokObrach=2011 AND McObrach=10 AND NrListy=@0", P(nrListy));
		}

		public void Dispose() { Usun(); }

		/// <summary>
		/// Case 0: the transfer is allowed for HB but not passed on, so withdrawing asks for
		/// confirmation and DostepnyDlaHB ends false. Case 1: the transfer was already passed on,
		/// so withdrawal is refused and the flag stays true.
		/// </summary>
		[Theory]
		[InlineData(0, "Cofanie etapu: Kwoty przelewów z listy płac zostały udostępnione do programu bankowego.", false)]
		[InlineData(1, "Cofanie etapu: Przelewy zostały zrealizowane. Wycofanie etapu nie jest możliwe.", true)]
		public void WycofanieDopuszczeniaPrzelewowNieprzekazanychDoHB(int przekazany, string komunikat, bool dostepnyPo)
		{
			Usun();
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, SyWaluty) values (1, 'P', 2011, 10, @0, 'Test wycofania', '40', '2011-10-28', 'PLN')", P(nrListy));
			Sql("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, Etap) values (1, 'P', 2011, 10, @0, @1, 'U1', '1', 'P', '40')", P(nrListy, nrEwid));
			Sql("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, WartoscLP, SyWaluty, WartoscBilansowa, WartoscWalutyLP, PochodzenieEtap)"
				+ " values (1, 'P', 2011, 10, @0, 1, @1, 'U1', '1', 'U1', 'P', 'X3P', 5550, 'PLN', 5550, 5550, '40')", P(nrListy, nrEwid));
			// DostepnyDlaHB is 1 in both cases; only PrzekazanyDoHB comes from the theory data.
			Sql("insert into KPWyplatyPrzelewy (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, Rachunek, NrUmowyWyplaty, Kwota, TypUmowy, PrzekazanyDoHB, DostepnyDlaHB)"
				+ " values (1, 'P', 2011, 10, @0, @1, 'R-W', 'U1', 5550, '1', @2, 1)", P(nrListy, nrEwid, przekazany));

			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			// Inicjuj runs before the register window is created directly, without going through
			// the menu.
			new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly).Inicjuj();

			List<string> komunikaty = new List<string>();
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				// Forms whose type is nested in MessageBox count as message boxes. Each one is
				// logged as caption and text, with the text read from a private field (empty if
				// that field is absent), and answered Yes.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
				{
					komunikaty.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
					f.DialogResult = DialogResult.Yes;
				}
			};
			zegar.Start();
			try
			{
				// WybranyObiekt points the action at the test's list.
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 10), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 10, nrListy) })
				{
					rejestr.Show();
					// PerformClick runs the action synchronously. Any modal message box it shows
					// is answered by the timer.
					rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Wycofaj etap").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			// Exactly one message is expected: the confirmation in case 0 or the refusal in case
			// 1.
			Assert.Single(komunikaty);
			Assert.StartsWith(komunikat, komunikaty[0]);
			Assert.Equal(dostepnyPo, Convert.ToBoolean(baza.PolDajDT_DA("select DostepnyDlaHB from KPWyplatyPrzelewy where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=10 AND NrListy=@0", P(nrListy)).Rows[0][0]));
		}
	}
}
