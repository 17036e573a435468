// Test przelewów listy płac części 003: akcja "Przelewy" okna rejestru list płac (FrmKPLpRejestr ->
// CntrlListaPlac.KPLP_Przelew_Generuj) na obliczonej liście (etap osoby 20, do wypłaty X1N): okno parametrów
// (FrmGenerowaniePrzelewow) z głównym rachunkiem płatnika firmy (XKontaBankowe), OK zapisuje przelewy osoby wg jej
// rachunków (XKOPBank: 300 kwotą stałą, reszta procentem) do KPWyplatyPrzelewy, a ich sumę jako składnik X3P (etap 40
// osoby); okno sum przelewów pokazuje je, a jego "Wyślij do HB" zapisuje dyspozycje przelewów HB (NFK.Przelewy.CntrlPrzelewy,
// HBDyspozycjePrzelewu).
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
using Infra.KP.ListaPlac.Przelewy;
using Infra.Start;
using Infra.Typy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Exercises the "Przelewy" action of the payroll register window on a prepared list at stage
	/// 20 that has one person with payout X1N 5550 and two bank accounts. Timers polling
	/// Application.OpenForms accept the parameters window, close or answer message boxes, and act
	/// on the transfer sums grid while the button click is still running. Assertions then read
	/// KPWyplatyPrzelewy, KPWyplatySkladniki, KPWyplatyOsoby and HBDyspozycjePrzelewu. xUnit builds
	/// a new instance for each test: the constructor removes and reinserts the data, and Dispose
	/// removes it again. Prawa must run before the windows open, because it also initialises the
	/// program classes.
	/// </summary>
	[Collection("Czesc003")]
	public class PrzelewyListyPlacTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Static, so every test instance in one run uses the same suffix (100 to 998) and
		/// therefore the same keys, which Usun clears between tests.
		/// </summary>
		static readonly int los = new Random().Next(100, 999);
		/// <summary>
		/// For example los 123 gives person 960123 and list 1023.
		/// </summary>
		readonly int nrEwid = 960000 + los, nrListy = 900 + los;
		readonly string bank = "TB" + los, rachunekPlatnika = "PL" + los + "00001111", firma = "T" + los;

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }
		/// <summary>
		/// Turns each value into a parameter triple: an int becomes (value, Int32, 4), anything
		/// else becomes (value, AnsiString, length of its text but at least 1), for example "TB123"
		/// becomes ("TB123", AnsiString, 5).
		/// </summary>
		object[] P(params object[] w) { return w.SelectMany(x => x is int ? new object[] { x, DbType.Int32, 4 } : new object[] { x, DbType.AnsiString, Math.Max(1, x.ToString().Length) }).ToArray(); }

		public PrzelewyListyPlacTesty()
		{
			// Clears leftovers with the same keys before inserting.
			Usun();
			// Adds company features only when period 1 has no active XFC row; an existing one is
			// reused.
			if (baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND Aktywny=1") == 0)
				Sql("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, SyWaluty, Aktywny) values (1, 'XFC', @0, 'FIRMA TEST', 'PLN', 1)", P(firma));
			// The payer is the first active subject by SyPodm, which is not necessarily the one
			// inserted above.
			string podmiot = Convert.ToString(baza.PolDajDT_DA("select SyPodm from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND Aktywny=1 order by SyPodm").Rows[0][0]);
			Sql("insert into XSlBank (NrBanku, SyKraj, NazwaSkr) values (@0, 'PL', 'Bank testu')", P(bank));
			// Main (CzyGlowne=1) account of that subject, which the parameters window is expected
			// to offer as the payer account.
			Sql("insert into XKontaBankowe (SySlow, SyKlucz, SyKraj, NrBanku, NrKonta, SyWaluty, CzyGlowne, Aktywny, SyPodm, HBProgram) values ('XFC', @0, 'PL', @1, @2, 'PLN', 1, 1, @0, 'HB')", P(podmiot, bank, rachunekPlatnika));
			// List and person both at stage 20, the state from which Przelewy starts.
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, SyWaluty) values (1, 'P', 2011, 11, @0, 'Test przelewów', '20', '2011-11-28', 'PLN')", P(nrListy));
			Sql("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat, Etap) values (1, 'P', 2011, 11, @0, @1, 'U1', '1', 'P', '20')", P(nrListy, nrEwid));
			Sql("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, WartoscLP, SyWaluty, WartoscBilansowa, WartoscWalutyLP, PochodzenieEtap)"
				+ " values (1, 'P', 2011, 11, @0, 1, @1, 'U1', '1', 'U1', 'P', 'X1N', 5550, 'PLN', 5550, 5550, '20')", P(nrListy, nrEwid));
			Sql("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Testowa', 'Przelew')", P(nrEwid));
			// Account R1 at priority 1 takes a fixed 300, and account R2 at priority 2 takes 100%
			// of the rest: 5550 - 300 = 5250.
			Sql("insert into XKOPBank (NrEwid, SySlow, Rachunek, NrBanku, OdDnia, SyWaluty, Priorytet, ZLStKwota, ZlStProc, NazwaRach) values"
				+ " (@0, 'XKP', @1, @2, '2010-01-01', 'PLN', 1, 300, 0, 'Rachunek pierwszy'), (@0, 'XKP', @3, @2, '2010-01-01', 'PLN', 2, 0, 100, 'Rachunek drugi')", P(nrEwid, "R1-" + los, bank, "R2-" + los));
		}

		/// <summary>
		/// Deletes transfers, components, persons and the register for the list in that order, then
		/// the HB dispositions (SyKth is the person number as text), the person's accounts, the XFC
		/// and TKB accounts of the test bank, the bank and the test company.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "KPWyplatyPrzelewy", "KPWyplatySkladniki", "KPWyplatyOsoby", "KPWyplatyRejestr" })
				Sql("delete from " + t + " where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0", P(nrListy));
			Sql("delete from HBDyspozycjePrzelewu where System='NKP' AND SyKth=@0", P(nrEwid.ToString()));
			Sql("delete from XKOPBank where SySlow='XKP' AND NrEwid=@0", P(nrEwid));
			Sql("delete from XKOP where SySlow='XKP' AND NrEwid=@0", P(nrEwid));
			Sql("delete from XKontaBankowe where SySlow='XFC' AND NrBanku=@0", P(bank));
			Sql("delete from XKontaBankowe where SySlow='TKB' AND NrBanku=@0", P(bank));
			Sql("delete from XSlBank where NrBanku=@0", P(bank));
			Sql("delete from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND SyPodm=@0", P(firma));
		}

		/// <summary>
		/// xUnit calls this after each test, so data is removed even when an assert fails.
		/// </summary>
		public void Dispose() { Usun(); }

		/// <summary>Prawa płacowej (KP) i klasy programu zainicjowane jak po starcie (MenuProgramu).</summary>
		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			// Initialising runs on every call, so the classes are set up again for each test.
			new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly).Inicjuj();
			return upr;
		}

		[Fact]
		public void GlowneKontoSlownikaDlaPodmiotuBezKontaZachowujeDateDo()
		{
			// Podmiot bez własnego konta głównego dostaje konto główne słownika; jego "do dnia" zostaje w bazie.
			Sql("insert into XKontaBankowe (SySlow, SyKlucz, SyKraj, NrBanku, NrKonta, SyWaluty, CzyGlowne, Aktywny, SyPodm, DoDnia) values ('TKB', 'K1', 'PL', @0, @1, 'PLN', 1, 1, 'P1', '2030-12-31')", P(bank, rachunekPlatnika));
			Prawa();
			// Subject P2 has no account of its own, so the main account of the TKB dictionary (the
			// P1 row) is expected.
			Assert.Equal(rachunekPlatnika, Infra.XInfra.XKontaBankowe.DajGlowne("TKB", "P2").nrKonta);
			// The DoDnia value must be unchanged after the lookup.
			Assert.Equal(new DateTime(2030, 12, 31), baza.PolDajDateTime("select DoDnia from XKontaBankowe where SySlow='TKB' AND NrBanku=@0", P(bank)));
		}

		[Fact]
		public void KorygowanaKwotaPrzelewuWSiatceZGroszami()
		{
			// Done before the X2G insert, because it also initialises the program classes.
			Uprawnienia upr = Prawa();
			// składnik gotówki X2G osoby (korekta kwoty przelewu przelicza go)
			Sql("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, WartoscLP, SyWaluty, WartoscBilansowa, WartoscWalutyLP, PochodzenieEtap)"
				+ " values (1, 'P', 2011, 11, @0, 2, @1, 'U1', '1', 'U1', 'P', 'X2G', 0, 'PLN', 0, 0, '20')", P(nrListy, nrEwid));

			// okno sum przelewów: na pierwszym przelewie (300,00) kwota 5000 wpisana w polu kwoty i "Koryguj kwotę"
			string[] wiersze = null;
			// One handler per tick deals with all three window kinds, whichever is open at that
			// moment.
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowaniePrzelewow okno in Application.OpenForms.OfType<FrmGenerowaniePrzelewow>().Where(f => f.Visible).ToArray())
					okno.AcceptButton.PerformClick();
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToArray())
					f.Close();
				foreach (FrmSumyPrzelewowView okno in Application.OpenForms.OfType<FrmSumyPrzelewowView>().Where(f => f.Visible).ToArray())
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					// Makes the R1 row current, so the correction applies to the 300,00 transfer.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Rachunek"].Value) == "R1-" + los).Cells["Rachunek"];
					okno.Controls.OfType<NumericUpDown>().Single().Value = 5000m;
					okno.Controls.OfType<Button>().Single(b => b.Text == "Koryguj kwotę").PerformClick();
					// Row texts taken after the correction and before closing; the asserts expect
					// R1 at 5000,00 and R2 still at 5250,00.
					wiersze = Ekran.Wiersze(siatka);
					okno.Close();
				}
			};
			zegar.Start();
			try
			{
				// Register 'P', November 2011, period 1, with the test list preselected so the
				// action works on it.
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 11), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 11, nrListy) })
				{
					rejestr.Show();
					// PerformClick runs the whole chain of windows; the timer handles them until
					// the sums window is closed.
					rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Przelewy").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			Assert.Contains(wiersze, w => w.Contains("|R1-" + los + "|5000,00|"));
			Assert.Contains(wiersze, w => w.Contains("|R2-" + los + "|5250,00|"));
		}

		[Fact]
		public void PrzelewyZRejestruZapisujaPrzelewyOsoby()
		{
			Uprawnienia upr = Prawa();

			// Values captured inside the handler and asserted after the windows close.
			string rachunekOkna = null, sumy = null;
			DataGridViewColumn wHB = null;
			string[] uciete = null;
			System.Collections.Generic.List<string> komunikaty = new System.Collections.Generic.List<string>();
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowaniePrzelewow okno in Application.OpenForms.OfType<FrmGenerowaniePrzelewow>().Where(f => f.Visible).ToArray())
				{
					// An empty string is recorded when the window offers no payer account; the
					// window is then closed without OK, and the comparison at the account assert
					// fails.
					rachunekOkna = okno.XKontab == null ? "" : okno.XKontab.nrKonta;
					if (okno.XKontab == null) okno.Close();
					else okno.AcceptButton.PerformClick();
				}
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToArray())
				{
					// Captions of every message box; exactly one, "Eksport przelewów", is
					// expected.
					komunikaty.Add(f.Text);
					f.Close();
				}
				foreach (FrmSumyPrzelewowView okno in Application.OpenForms.OfType<FrmSumyPrzelewowView>().Where(f => f.Visible).ToArray())
				{
					// Texts of all controls joined with "|", searched for "Z rachunku: " followed
					// by the payer account.
					sumy = string.Join("|", okno.Controls.Cast<Control>().Select(c => c.Text));
					wHB = okno.Controls.OfType<DataGridView>().Single().Columns["PrzekazanyDoHB"];
					// A button counts as truncated when its measured text is wider than its client
					// width minus 4 pixels; none are expected.
					uciete = okno.Controls.OfType<Button>().Where(b => TextRenderer.MeasureText(b.Text, b.Font).Width > b.ClientSize.Width - 4).Select(b => b.Text).ToArray();
					// Marks every row through the bound DataRowView, so all transfers are sent by
					// "Wyślij do HB".
					foreach (DataRowView r in (BindingSource)okno.Controls.OfType<DataGridView>().Single().DataSource) r["Wybor"] = true;
					okno.Controls.OfType<Button>().Single(b => b.Text == "Wyślij do HB").PerformClick();
				}
			};
			zegar.Start();
			try
			{
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 11), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 11, nrListy) })
				{
					rejestr.Show();
					rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Przelewy").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			Assert.Equal(new[] { "Eksport przelewów" }, komunikaty);
			Assert.Equal(rachunekPlatnika, rachunekOkna);
			DataTable przelewy = baza.PolDajDT_DA("select Rachunek, Kwota, RachunekPlatnika, TytulPrzelewu, PrzekazanyDoHB, NrWysylki from KPWyplatyPrzelewy where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1 order by Rachunek", P(nrListy, nrEwid));
			// Amounts formatted with invariant culture: 300.00 fixed on R1 and the remaining
			// 5250.00 on R2.
			Assert.Equal(new[] { "R1-" + los + ":300.00", "R2-" + los + ":5250.00" }, przelewy.AsEnumerable().Select(r => r["Rachunek"] + ":" + Convert.ToDecimal(r["Kwota"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).ToArray());
			Assert.All(przelewy.AsEnumerable(), r => Assert.Equal(rachunekPlatnika, r["RachunekPlatnika"]));
			// The title starts with the list's register, year, month and number.
			Assert.StartsWith("Lista płac nr P/2011/11/" + nrListy, Convert.ToString(przelewy.Rows[0]["TytulPrzelewu"]));
			Assert.Contains("Z rachunku: " + rachunekPlatnika, sumy);
			// Kolumna "W HB" pokazuje znacznik (pole przekazania do HB), nie tekst True/False.
			Assert.IsType<DataGridViewCheckBoxColumn>(wHB);
			Assert.Empty(uciete);
			// Suma przelewów osoby jako składnik X3P etapu 40; osoba listy przechodzi do etapu 40 (przelewy).
			Assert.Equal(5550m, Convert.ToDecimal(baza.PolDajDT_DA("select WartoscWalutyLP from KPWyplatySkladniki where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1 AND KodSkPl='X3P' AND PochodzenieEtap='40'", P(nrListy, nrEwid)).Rows[0][0]));
			Assert.Equal("40", Convert.ToString(baza.PolDajDT_DA("select Etap from KPWyplatyOsoby where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1", P(nrListy, nrEwid)).Rows[0][0]).Trim());
			// Wyślij do HB: dyspozycje przelewów HB (system NKP) z numerem wysyłki zapisanym przy przelewie.
			Assert.All(przelewy.AsEnumerable(), r => Assert.True(Convert.ToBoolean(r["PrzekazanyDoHB"])));
			DataTable hb = baza.PolDajDT_DA("select KontoKth, Kwota, KontoNasze, NrWysylki from HBDyspozycjePrzelewu where System='NKP' AND SyKth=@0 order by KontoKth", P(nrEwid.ToString()));
			// Each HB disposition must match a transfer by account, amount and shipment number,
			// both sorted by account.
			Assert.Equal(przelewy.AsEnumerable().Select(r => r["Rachunek"] + ":" + r["Kwota"] + ":" + r["NrWysylki"]), hb.AsEnumerable().Select(r => r["KontoKth"] + ":" + r["Kwota"] + ":" + r["NrWysylki"]));
			Assert.All(hb.AsEnumerable(), r => Assert.Equal(rachunekPlatnika, r["KontoNasze"]));
		}

		[Fact]
		public void PrzelewyPomijajaPrzelewWHBIDzielaResztePlacy()
		{
			Uprawnienia upr = Prawa();
			// przelew na pierwszy rachunek już przekazany do HB (300), drugi rachunek (100%) dostaje resztę gotówki
			Sql("insert into KPWyplatyPrzelewy (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, Rachunek, NrUmowyWyplaty, NrBanku, SyWaluty, Kwota, TypUmowy, PrzekazanyDoHB, DostepnyDlaHB)"
				+ " values (1, 'P', 2011, 11, @0, @1, @2, 'U1', @3, 'PLN', 300, '1', 1, 1)", P(nrListy, nrEwid, "R1-" + los, bank));

			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowaniePrzelewow okno in Application.OpenForms.OfType<FrmGenerowaniePrzelewow>().Where(f => f.Visible).ToArray())
					okno.AcceptButton.PerformClick();
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToArray())
					f.Close();
				foreach (FrmSumyPrzelewowView okno in Application.OpenForms.OfType<FrmSumyPrzelewowView>().Where(f => f.Visible).ToArray())
					okno.Close();
			};
			zegar.Start();
			try
			{
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 11), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 11, nrListy) })
				{
					rejestr.Show();
					rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Przelewy").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			// Przelewy osoby razem równe wypłacie (X1N 5550): 300 w HB zostaje, drugi rachunek 5250.
			DataTable przelewy = baza.PolDajDT_DA("select Rachunek, Kwota from KPWyplatyPrzelewy where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1 order by Rachunek", P(nrListy, nrEwid));
			// R1 keeps its 300 and R2 again receives 5550 - 300 = 5250.
			Assert.Equal(new[] { "R1-" + los + ":300.00", "R2-" + los + ":5250.00" }, przelewy.AsEnumerable().Select(r => r["Rachunek"] + ":" + Convert.ToDecimal(r["Kwota"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).ToArray());
		}

		[Fact]
		public void PrzelewUsunietyZHBWysylanyPonownie()
		{
			Uprawnienia upr = Prawa();

			// "Przelewy": oba przelewy wysłane do HB; drugi raz "Przelewy" (przeglądać: Tak): na pierwszym "Usuń z HB",
			// potem zaznaczony "Wyślij" i "Wyślij do HB"; ponownego obliczenia przelewów (okna parametrów) już nie ma
			int widok = 0, generowanie = 0;
			string wiersz = null;
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowaniePrzelewow okno in Application.OpenForms.OfType<FrmGenerowaniePrzelewow>().Where(f => f.Visible).ToArray())
					if (generowanie++ == 0) okno.AcceptButton.PerformClick(); else okno.Close();
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
					f.DialogResult = DialogResult.Yes;
				foreach (FrmSumyPrzelewowView okno in Application.OpenForms.OfType<FrmSumyPrzelewowView>().Where(f => f.Visible).ToArray())
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					if (widok++ == 0)
						foreach (DataGridViewRow r in siatka.Rows) r.Cells["Wybor"].Value = true;
					else
					{
						DataGridViewRow r1 = siatka.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Rachunek"].Value) == "R1-" + los);
						siatka.CurrentCell = r1.Cells["Rachunek"];
						// The R1 row is made current first, because Usuń z HB acts on it.
						okno.Controls.OfType<Button>().Single(b => b.Text == "Usuń z HB").PerformClick();
						// Grid text of R1 right after removal, whose last column is expected to
						// read False.
						wiersz = Ekran.Wiersze(siatka)[r1.Index];
						r1.Cells["Wybor"].Value = true;
					}
					// Commits the checkbox edits to the bound data before the button reads them.
					siatka.EndEdit();
					okno.Controls.OfType<Button>().Single(b => b.Text == "Wyślij do HB").PerformClick();
				}
			};
			zegar.Start();
			try
			{
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 11), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 11, nrListy) })
				{
					rejestr.Show();
					// The second click reopens the sums window on the transfers already generated.
					for (int i = 0; i < 2; i++)
						rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Przelewy").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			// Po "Usuń z HB" przelew nie jest już w HB ("W HB" odznaczone), a wysłany ponownie ma jedną dyspozycję.
			Assert.Equal(1, generowanie);
			Assert.EndsWith("|R1-" + los + "|300,00|0,00|False", wiersz);
			DataTable przelewy = baza.PolDajDT_DA("select Rachunek, Kwota, PrzekazanyDoHB, NrWysylki from KPWyplatyPrzelewy where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1 order by Rachunek", P(nrListy, nrEwid));
			Assert.All(przelewy.AsEnumerable(), r => Assert.True(Convert.ToBoolean(r["PrzekazanyDoHB"])));
			DataTable hb = baza.PolDajDT_DA("select KontoKth, Kwota, NrWysylki from HBDyspozycjePrzelewu where System='NKP' AND SyKth=@0 order by KontoKth", P(nrEwid.ToString()));
			Assert.Equal(przelewy.AsEnumerable().Select(r => r["Rachunek"] + ":" + r["Kwota"] + ":" + r["NrWysylki"]), hb.AsEnumerable().Select(r => r["KontoKth"] + ":" + r["Kwota"] + ":" + r["NrWysylki"]));
		}

		[Fact]
		public void PrzelewWHBZatrzymujeWycofanieEtapuPoPonownymWyslaniuInnego()
		{
			Uprawnienia upr = Prawa();

			// "Przelewy": oba wysłane do HB; drugi raz: pierwszy "Usuń z HB", sortowanie nagłówkiem, klik w "Wyślij" obu (drugi, w HB, zostaje
			// zaznaczony) i pierwszy wysłany sam ponownie; trzeci raz: pierwszy
			// "Usuń z HB" i Anuluj; potem "Wycofaj etap" listy
			int widok = 0, generowanie = 0;
			string[] wiersze = null;
			string posortowany = null;
			List<string> komunikaty = new List<string>();
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowaniePrzelewow okno in Application.OpenForms.OfType<FrmGenerowaniePrzelewow>().Where(f => f.Visible).ToArray())
					if (generowanie++ == 0) okno.AcceptButton.PerformClick(); else okno.Close();
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
				{
					// The message text is read from the private field msgbox_text by reflection;
					// if that field is absent, ?. leaves the text after ": " empty.
					komunikaty.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
					f.DialogResult = DialogResult.Yes;
				}
				foreach (FrmSumyPrzelewowView okno in Application.OpenForms.OfType<FrmSumyPrzelewowView>().Where(f => f.Visible).ToArray())
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					DataGridViewRow r1 = siatka.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Rachunek"].Value) == "R1-" + los);
					// Usuń z HB runs on every view except the first.
					if (widok > 0)
					{
						siatka.CurrentCell = r1.Cells["Rachunek"];
						okno.Controls.OfType<Button>().Single(b => b.Text == "Usuń z HB").PerformClick();
					}
					// Captured on the third view after R1 is removed from HB.
					if (widok == 2) wiersze = Ekran.Wiersze(siatka);
					if (widok == 0) foreach (DataGridViewRow r in siatka.Rows) r.Cells["Wybor"].Value = true;
					if (widok == 1)
					{
						// wiersze posortowane malejąco po rachunku (dwa kliknięcia w nagłówek): drugi przelew pierwszy
						for (int i = 0; i < 2; i++) Ekran.KliknijKomorke(siatka.Columns["Rachunek"].HeaderCell);
						posortowany = Convert.ToString(siatka.Rows[0].Cells["Rachunek"].Value);
						// Clicking Wybor toggles it in each row; the asserts expect only R1 to be
						// sent again, while R2, still in HB, stays marked.
						foreach (DataGridViewRow r in siatka.Rows) Ekran.KliknijKomorke(r.Cells["Wybor"]);
					}
					siatka.EndEdit();
					// The third view (widok 2) cancels and the earlier ones send; widok is
					// incremented here.
					string przycisk = widok++ == 2 ? "Anuluj" : "Wyślij do HB";
					okno.Controls.OfType<Button>().Single(b => b.Text == przycisk).PerformClick();
				}
			};
			zegar.Start();
			try
			{
				using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2011, 11), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2011, 11, nrListy) })
				{
					rejestr.Show();
					// Buttons are collected once and reused for the three Przelewy clicks and the
					// final Wycofaj etap.
					Button[] akcje = rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToArray();
					for (int i = 0; i < 3; i++) akcje.Single(b => b.Text == "Przelewy").PerformClick();
					akcje.Single(b => b.Text == "Wycofaj etap").PerformClick();
				}
			}
			finally { zegar.Dispose(); }

			// Drugi przelew, wciąż w HB, ma zaznaczone "Wyślij" i "W HB", pierwszy po "Usuń z HB" żadnego; wycofanie etapu
			// odmówione, a drugi przelew i jego dyspozycja zostają; pierwszy, zaznaczony po "Usuń z HB", wysłany sam.
			Assert.Equal("R2-" + los, posortowany);
			// Only R1 is generated in the second view, so the count is 1.
			Assert.Contains("Eksport przelewów: Wygenerowanych przelewów:  1", komunikaty);
			// First and last column of each row: R1 False/False and R2 True/True.
			Assert.Equal(new[] { "False|", "True|" }, wiersze.Select(w => w.Substring(0, w.IndexOf('|') + 1)));
			Assert.Equal(new[] { "False", "True" }, wiersze.Select(w => w.Substring(w.LastIndexOf('|') + 1)));
			// Reverting the stage is refused while R2 is in HB.
			Assert.Equal("Cofanie etapu: Przelewy zostały zrealizowane. Wycofanie etapu nie jest możliwe.", komunikaty.Last());
			DataTable przelewy = baza.PolDajDT_DA("select Rachunek, DostepnyDlaHB, PrzekazanyDoHB from KPWyplatyPrzelewy where OkresO=1 AND RejestrLP='P' AND RokObrach=2011 AND McObrach=11 AND NrListy=@0 AND NrEwid=@1 order by Rachunek", P(nrListy, nrEwid));
			// After cancelling, R1 is neither available for HB nor passed to it.
			Assert.Equal(new[] { "R1-" + los + ":False:False", "R2-" + los + ":True:True" }, przelewy.AsEnumerable().Select(r => r["Rachunek"] + ":" + Convert.ToBoolean(r["DostepnyDlaHB"]) + ":" + Convert.ToBoolean(r["PrzekazanyDoHB"])));
			// Only R2's disposition remains; R1's, sent again in the second view, is gone after
			// its removal in the third.
			Assert.Equal(new[] { "R2-" + los }, baza.PolDajDT_DA("select KontoKth from HBDyspozycjePrzelewu where System='NKP' AND SyKth=@0", P(nrEwid.ToString())).AsEnumerable().Select(r => Convert.ToString(r[0])));
		}
	}
}
