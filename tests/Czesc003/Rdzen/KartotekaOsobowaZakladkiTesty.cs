// Test okna kartoteki osobowej (CntrlOKPEWOSParWywolanieMenu.XSLKOP, rejestr XKP): z okna listy osobowej każdy przycisk
// zakładki otwiera swoje okno na osobie testu; w zakładce kont bankowych konto dopisane w oknie edycji trafia do bazy
// i do siatki, zakładka kontaktów pokazuje kontakt osoby z bazy i kontakt dopisany w oknie kontaktu; z okna "KPEWOS
// Ewidencja osobowa - okno wyboru" zakładka kont bankowych pokazuje konta osoby wg priorytetu; zakładka "Inni pracodawcy"
// odmawia okresu bez daty "Zatrudniony do" komunikatem (nie błędem zapisu), a z datą go zapisuje; w oknie danych
// personalnych dokument tożsamości wybrany z listy zmienia się w oknie dokumentu. Wiersze własne testu: osoba o losowym
// numerze w rejestrze XKP, grupa mediów 'T9M'. Okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Infra.XInfra.OKPEWOS;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Komponent;
using Infra.XInfra.XKP.XKOPEWOS;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Same collection as the other window tests, so they run one at a time.
	/// </summary>
	[Collection("Czesc003")]
	public class KartotekaOsobowaZakladkiTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// Random.Next excludes its upper bound, so nr is at most 998999 and the second person, nr
		/// + 1, at most 999000.
		/// </summary>
		readonly int nr = new Random().Next(900000, 999000);

		/// <summary>
		/// Two persons are set up: nr with one 'T9M' contact and a KPKOP row, and nr + 1 without a
		/// bank account for the account-name test; accounts are added by ZKontamiOsoby.
		/// </summary>
		public KartotekaOsobowaZakladkiTesty()
		{
			XKOPBase.SetBaza(baza);
			new XKOP(nr, "XKP") { nazwisko = "Zakladkowa", imie1 = "Ola", status = "P", oper = "TEST" }.Dopisz();
			// Group 'T9M' is used by the contact below and chosen again in FrmXMediaDM.
			baza.PolBezW("insert into XMediaInstal (GrMedia, NaGrMedia, NaSkrMed, TypMedia) values ('T9M', 'Telefon testu', 'TT', 'T')");
			// Parameters come as value, DbType and size triples: @0 is nr as text for SyKlucz, @1
			// nr as an int.
			baza.PolBezW("insert into XMedia (SySlow, SyKlucz, IdMedia, GrMedia, NaMedia, Zawartosc, NrEwid) values ('XKP', @0, '1', 'T9M', 'Telefon', '600100200', @1)",
				nr.ToString(), DbType.AnsiString, 6, nr, DbType.Int32, 4);
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlOKPEWOSParWywolanieMenu).Assembly);
			menu.Inicjuj();
			new KPKOP("XKP", nr).Dopisz();
			new XKOP(nr + 1, "XKP") { nazwisko = "Zakladkowa", imie1 = "Bez konta", status = "P", oper = "TEST" }.Dopisz();
			new KPKOP("XKP", nr + 1).Dopisz();
		}

		/// <summary>
		/// Deletes every row the tests can leave for nr and nr + 1; each IN list takes one
		/// parameter and adds 1 in SQL. The person's detail tables go before KPKOP and XKOP.
		/// </summary>
		public void Dispose()
		{
			baza.PolBezW("delete from XKOPDokId where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPObcyPracStaz where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPObcyPrac where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XMedia where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XMediaInstal where GrMedia='T9M'");
			baza.PolBezW("delete from XKOPBank where SySlow='XKP' AND NrEwid IN (@0, @0 + 1)", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND NrEwid IN (@0, @0 + 1)", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid IN (@0, @0 + 1)", nr, DbType.Int32, 4);
		}

		/// <summary>
		/// Depth-first walk over all descendant controls, each parent before its children.
		/// </summary>
		static IEnumerable<Control> Wszystkie(Control c)
		{
			foreach (Control d in c.Controls) { yield return d; foreach (Control e in Wszystkie(d)) yield return e; }
		}

		/// <summary>
		/// One column's text for each data row, fixed rows skipped; Convert.ToString turns a null
		/// cell into "".
		/// </summary>
		static string[] Kolumna(InfraFlexGrid g, string nazwa)
		{
			return Enumerable.Range(g.Rows.Fixed, g.Rows.Count - g.Rows.Fixed).Select(i => Convert.ToString(g[i, nazwa])).ToArray();
		}

		[Fact]
		public void ZakladkiOtwierajaSieNaOsobieIZapisujaKontoIKontakt()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlOKPEWOSParWywolanieMenu) && p.Opis == "Obsługa list osobowych");
			// bledy collects message texts and a timeout; okna the type names of the tab windows
			// in the order they opened.
			List<string> okna = new List<string>(), bledy = new List<string>();
			string[] rachunki = null, kontakty = null, niepelnosprawnosc = null;
			List<string> polaWNaglowkach = new List<string>();
			// przycisk is the index of the next button to press; -1 means the person's row is not
			// selected yet.
			int tykniecia = 0, przycisk = -1;
			bool kontoDopisane = false, kontaktDopisany = false;
			Form[] przed = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				// After 300 ticks, about 90 s, "czas" is recorded so Assert.Empty(bledy) fails,
				// and all forms are closed.
				if (++tykniecia > 300) { zegar.Stop(); bledy.Add("czas"); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				// Any visible form whose type name contains "MessageBox" is an error; its private
				// string fields are read by reflection to keep the text, then it is closed.
				Form mb = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
				if (mb != null) { bledy.Add(string.Join(" ", mb.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(mb)))); mb.Close(); return; }
				Form wybor = Application.OpenForms.OfType<Infra.XInfra.FrmXNagObEwWyborSySlow>().FirstOrDefault();
				// In the register chooser the "XKP" row is selected and accepted; until the grid
				// has that row the tick just waits.
				if (wybor != null && wybor.Visible)
				{
					DataGridView g = wybor.Controls.OfType<DataGridView>().First();
					DataGridViewRow w = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells["SySlow"].Value == "XKP");
					if (w == null) return;
					g.ClearSelection(); w.Selected = true;
					wybor.AcceptButton.PerformClick();
					return;
				}
				// The bank account edit window opened by the Dopisz click below is filled and
				// accepted.
				FrmXKOPEWOSEdycja edycja = Application.OpenForms.OfType<FrmXKOPEWOSEdycja>().FirstOrDefault(f => f.Visible);
				if (edycja != null)
				{
					edycja.Controls.Find("rachunek", true)[0].Text = "PL61109010140000071219812874";
					edycja.Controls.Find("nazwaRach", true)[0].Text = "Konto testu";
					edycja.AcceptButton.PerformClick();
					return;
				}
				// Found by type name; the first combo gets 'T9M' and the text boxes, ordered top
				// to bottom, take the name and then the number, the NaMedia checked at the end.
				Form medium = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "FrmXMediaDM");
				if (medium != null)
				{
					Wszystkie(medium).OfType<ComboBox>().First().SelectedValue = "T9M";
					TextBox[] pola = Wszystkie(medium).OfType<TextBox>().OrderBy(c => c.Top).ToArray();
					pola[0].Text = "Komórka"; pola[1].Text = "600300400";
					medium.AcceptButton.PerformClick();
					return;
				}
				OknoWyborOsobOKPEWOSPar okno = Application.OpenForms.OfType<OknoWyborOsobOKPEWOSPar>().FirstOrDefault();
				if (okno == null || !okno.Visible) return;
				// Tab buttons of the list window in toolbar order, without "Nowa osoba"; okna is
				// asserted in this order.
				List<ToolStripItem> przyciski = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>())
					.Where(i => i is KartotekaOsobowaToolStripButton && !(i is NowaOsobaToolStripButton)).ToList();
				// First pass only: selects the test person and records the open forms, so a tab
				// window is later found as a form missing from this snapshot.
				if (przycisk < 0)
				{
					InfraFlexGrid grid = okno.GridOknoWyboruKP;
					grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nr);
					przycisk = 0;
					przed = Application.OpenForms.Cast<Form>().ToArray();
					return;
				}
				// While a tab window opened by the last button is open, no further button is
				// pressed.
				Form nowe = Application.OpenForms.Cast<Form>().Except(przed).FirstOrDefault();
				if (nowe != null)
				{
					XKOPEWOS_KONTAB konta = nowe as XKOPEWOS_KONTAB;
					// The flags make each of the two windows add one entry only; the window stays
					// open and is read on a later tick.
					if (konta != null && !kontoDopisane)
					{
						// Dopisanie konta w oknie edycji (obsługiwanym wyżej), potem odczyt siatki w następnym tyknięciu.
						kontoDopisane = true;
						InfraForm4Buttons b = Wszystkie(konta).OfType<InfraForm4Buttons>().First();
						konta.BeginInvoke(new Action(() => b.BtnDopisz.PerformClick()));
						return;
					}
					if (nowe is FrmXKOPEWOS_KONTAKT && !kontaktDopisany)
					{
						// Dopisanie kontaktu w oknie FrmXMediaDM (obsługiwanym wyżej).
						kontaktDopisany = true;
						InfraForm4Buttons b = Wszystkie(nowe).OfType<InfraForm4Buttons>().First();
						nowe.BeginInvoke(new Action(() => b.BtnDopisz.PerformClick()));
						return;
					}
					if (konta != null) rachunki = Kolumna(Wszystkie(konta).OfType<InfraFlexGrid>().First(), "Rachunek");
					if (nowe is FrmXKOPEWOS_KONTAKT) kontakty = Kolumna(Wszystkie(nowe).OfType<InfraFlexGrid>().First(), "Zawartosc");
					// Okna zakładek: kolumny pod etykietami pól okna edycji, nie pod nazwami pól (np. NrEwid).
					if (nowe is FrmXKOPEWOSZakladka)
					{
						InfraFlexGrid g = Wszystkie(nowe).OfType<InfraFlexGrid>().First();
						// Flags visible columns whose caption is still the field name and whose
						// name has a capital after its first letter: "NrEwid" is flagged,
						// "Rachunek" is not.
						polaWNaglowkach.AddRange(Enumerable.Range(g.Cols.Fixed, g.Cols.Count - g.Cols.Fixed).Where(c => g.Cols[c].Visible && g.Cols[c].Caption == g.Cols[c].Name && g.Cols[c].Name.Skip(1).Any(char.IsUpper)).Select(c => nowe.GetType().Name + "." + g.Cols[c].Name));
						if (nowe is FrmXKOPEWOS_INWAL) niepelnosprawnosc = Ekran.Naglowki(g);
					}
					// Recorded and closed; the next tick presses the next button.
					okna.Add(nowe.GetType().Name);
					nowe.Close();
					return;
				}
				// When every button has been used the list window is closed, which ends Wywolaj.
				if (przycisk >= przyciski.Count) { zegar.Stop(); okno.Close(); return; }
				ToolStripItem p = przyciski[przycisk++];
				// Queued with BeginInvoke so the click runs after this handler returns.
				okno.BeginInvoke(new Action(() => p.PerformClick()));
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Empty(bledy);
			Assert.Empty(polaWNaglowkach);
			Assert.Equal(new[] { "Data przyznania", "Stopień niepełnosprawności", "Data ważności", "Nr orzeczenia", "Kod schorzenia", "Schorzenie psychiczne" }, niepelnosprawnosc);
			// Eleven windows, one per button, in toolbar order.
			Assert.Equal(new[] { "XKOPEWOS_PERSONAL", "XKOPEWOS_KONTAB", "FrmXKOPEWOS_KONTAKT", "FrmXKOPEWOS_RODZINA", "FrmXKOPEWOS_JEZYKI", "FrmXKOPEWOS_INWAL",
				"FrmXKOPEWOS_KURSY", "FrmXKOPEWOS_UPRZAWOD", "FrmXKOPEWOS_WYKSZT", "FrmXKOPEWOS_OSOBISTE", "FrmXKOPEWOS_OBCYPRAC" }, okna);
			Assert.Equal(new[] { "PL61109010140000071219812874" }, rachunki);
			Assert.Equal("Konto testu", baza.PolDajStr("select NazwaRach from XKOPBank where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4));
			// Without an end date and a pay component, as the transfer of pay takes an account.
			Assert.Equal(1, baza.PolDajInt("select count(*) from XKOPBank where SySlow='XKP' AND NrEwid=@0 AND DoDnia IS NULL AND KodSklad IS NULL", nr, DbType.Int32, 4));
			// Sorted before comparing: the contact from the constructor and the one added in
			// FrmXMediaDM.
			Assert.Equal(new[] { "600100200", "600300400" }, kontakty.OrderBy(k => k));
			Assert.Equal("Komórka", baza.PolDajStr("select NaMedia from XMedia where SySlow='XKP' AND NrEwid=@0 AND Zawartosc='600300400'", nr, DbType.Int32, 4));
		}

		[Fact]
		public void KontaBankoweZOknaEwidencjiOsobowejPokazujaKontaOsobyWgPriorytetu()
		{
			string[] wiersze = null;
			// The step reads the grid and returns true at once, so the accounts window closes on
			// the first tick it is seen.
			Assert.Empty(ZKontamiOsoby(k => { wiersze = Ekran.Wiersze(Wszystkie(k).OfType<InfraFlexGrid>().First()); return true; }));
			// Each row is split on '|' and its first cell starting "PL-" taken; PIERWSZE has
			// priority 0 and DRUGIE 1, so PIERWSZE comes first.
			Assert.Equal(new[] { "PL-T9-PIERWSZE", "PL-T9-DRUGIE" }, wiersze.Select(w => w.Split('|').First(c => c.StartsWith("PL-"))));
		}

		[Fact]
		public void PriorytetWpisanyWSiatceKontZapisanyWBazie()
		{
			// Steps: 0 focus the grid and move to the second data row, DRUGIE; 1 start editing
			// Priorytet; 2 set 0 and finish; 3 wait until the editor hides and read the rows.
			int etap = 0;
			string[] wiersze = null;
			Assert.Empty(ZKontamiOsoby(k =>
			{
				InfraFlexGrid g = Wszystkie(k).OfType<InfraFlexGrid>().First();
				if (etap == 0) { etap = 1; g.Focus(); g.Row = g.Rows.Fixed + 1; return false; }
				if (etap == 1) { etap = 2; g.StartEditing(g.Row, g.Cols["Priorytet"].Index); return false; }
				// The pattern both checks the editor type and names it; another or a hidden editor
				// keeps etap at 2.
				if (etap == 2 && g.Editor is NumericUpDown ed && ed.Visible) { etap = 3; ed.Value = 0; g.FinishEditing(); return false; }
				if (etap != 3 || g.Editor.Visible) return false;
				wiersze = Ekran.Wiersze(g);
				return true;
			}));
			// The renumbered list is shown in its new order (the binding was suspended while renumbering).
			Assert.Equal(new[] { "PL-T9-DRUGIE", "PL-T9-PIERWSZE" }, wiersze.Select(w => w.Split('|').First(c => c.StartsWith("PL-"))));
			// DRUGIE has priority 0 in the database as well as coming first on screen.
			Assert.Equal(0, baza.PolDajInt("select Priorytet from XKOPBank where SySlow='XKP' AND NrEwid=@0 AND Rachunek='PL-T9-DRUGIE'", nr, DbType.Int32, 4));
		}

		[Fact]
		public void NazwaRachunkuOsobyBezKontNiePozostajePoPoprzedniejOsobie()
		{
			string nazwa = null;
			// A non-null text ends the step on the first tick for each person; nazwa keeps the
			// last read, that of nr + 1.
			Assert.Empty(ZKontamiOsoby(k => (nazwa = k.Controls.Find("nazwarachText", true)[0].Text) != null, nr, nr + 1));
			Assert.Equal("", nazwa);
		}

		// Otwiera konta bankowe osoby testu (konta PL-T9-PIERWSZE i PL-T9-DRUGIE) z okna wyboru; krok działa w oknie kont,
		// póki nie zwróci true, potem okno kont się zamyka i otwiera dla kolejnej osoby z osoby (domyślnie tylko osoba testu).
		// Zwraca komunikaty pokazane po drodze.
		List<string> ZKontamiOsoby(Func<XKOPEWOS_KONTAB, bool> krok, params int[] osoby)
		{
			// Persons are visited in the given order; with none only nr is used.
			if (osoby.Length == 0) osoby = new[] { nr };
			int ktora = 0;
			// Every call adds two accounts to nr: DRUGIE with priority 1 and PIERWSZE with
			// priority 0.
			XKOPBank.SetBaza(baza);
			foreach (var k in new[] { Tuple.Create("PL-T9-DRUGIE", 1), Tuple.Create("PL-T9-PIERWSZE", 0) })
				new XKOPBank(nr, "XKP", k.Item1) { nrBanku = "", syWaluty = "PLN", syKraj = "PL", priorytet = k.Item2, kodSklad = "", nazwaRach = k.Item1,
					oper = "TEST", odDnia = new DateTime(2026, 1, 1), dataCzas = DateTime.Now }.Dopisz();
			var poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			List<string> bledy = new List<string>();
			// klik is true while the accounts window of osoby[ktora] is awaited or open.
			bool klik = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOPEWOS okno = Application.OpenForms.OfType<OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				XKOPEWOS_KONTAB konta = Application.OpenForms.OfType<XKOPEWOS_KONTAB>().FirstOrDefault(f => f.Visible);
				// Waits while there is no list window, or while the accounts window is pending or
				// its step unfinished, no message came and under 100 waiting ticks passed; the
				// counter only grows on those ticks, and the 100th falls through to finish.
				if (okno == null || (klik && (konta == null || !krok(konta)) && bledy.Count == 0 && ++tykniecia < 100)) return;
				// Closes the accounts window and returns to select the next person; after the last
				// one, or once a message came, the timer stops and the list window closes.
				if (klik) { konta?.Close(); klik = false; if (++ktora < osoby.Length && bledy.Count == 0) return; zegar.Stop(); okno.Close(); return; }
				InfraFlexGrid grid = okno.GridOknoWyboruKP;
				// First throws if the person's row is not in the grid.
				grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == osoby[ktora]);
				klik = true;
				ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<KontaBToolStripButton>().First();
				okno.BeginInvoke(new Action(() => b.PerformClick()));
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(bledy))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return bledy;
		}

		[Fact]
		public void OkresBezDatyDoOdmowionyKomunikatemAZDataZapisany()
		{
			var poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			List<string> komunikaty = new List<string>();
			string[] wiersze = null;
			// Steps: 0 open "Inni pracodawcy" for nr, 1 press its Dopisz, 2 fill only start date
			// and employer and accept, 3 after a message tick the end date and accept again, 4
			// read the tab's grid once the edit window is gone, 9 close.
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOPEWOS okno = Application.OpenForms.OfType<OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_OBCYPRAC zakladka = Application.OpenForms.OfType<FrmXKOPEWOS_OBCYPRAC>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_OBCYPRAC_Dopisz edycja = Application.OpenForms.OfType<FrmXKOPEWOS_OBCYPRAC_Dopisz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// After 100 ticks, about 30 s, the test goes straight to closing.
				if (++tykniecia > 100) etap = 9;
				if (etap == 0)
				{
					InfraFlexGrid grid = okno.GridOknoWyboruKP;
					grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nr);
					ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<ObcyPracToolStripButton>().First();
					etap = 1;
					okno.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 1 && zakladka != null)
				{
					ToolStripItem b = Wszystkie(zakladka).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).First(i => i.Name == "btnDopisz");
					etap = 2;
					zakladka.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 2 && edycja != null)
				{
					// Tylko "Zatrudniony od" i pracodawca.
					((DateTimePicker)edycja.Controls.Find("dzZatrOd", true)[0]).Checked = true;
					edycja.Controls.Find("nZaklad", true)[0].Text = "Firma T9";
					etap = 3;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 3 && komunikaty.Count > 0)
				{
					etap = 4;
					// If the edit window is gone by the time the message is seen, no second save
					// is tried.
					if (edycja == null) return;
					((DateTimePicker)edycja.Controls.Find("dzZatrDo", true)[0]).Checked = true;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 4 && edycja == null && zakladka != null)
				{
					wiersze = Ekran.Wiersze(Wszystkie(zakladka).OfType<InfraFlexGrid>().First());
					etap = 9;
				}
				// Closes every other form first and the list window last.
				if (etap == 9) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != okno).ToArray()) f.Close(); okno.Close(); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// Exactly one message: the refusal of the first save.
			Assert.Equal(1, komunikaty.Count);
			Assert.Contains("Proszę podać daty zatrudnienia", komunikaty[0]);
			Assert.Contains(wiersze, w => w.Contains("Firma T9"));
			// The saved period has an end date.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPObcyPrac where NrEwid=@0 AND DzZatrDo IS NOT NULL", nr, DbType.Int32, 4));
		}

		[Fact]
		public void DokumentTozsamosciZmienionyWOknieDanychPersonalnych()
		{
			// A document of type 'D', number 'T9DOK1', issued by 'Urząd T9', for nr.
			baza.PolBezW("insert into XKOPDokId (SySlow, NrEwid, TypDokum, NrDokum, OrganWyd, MiejsceWyd, DoUrzSkarbowego, Oper, DataCzas) values ('XKP', @0, 'D', 'T9DOK1', 'Urząd T9', '', 0, 'TEST', @1)",
				nr, DbType.Int32, 4, DateTime.Now, DbType.DateTime, 8);
			var poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			List<string> komunikaty = new List<string>();
			string numerWOknie = null, naLiscie = null;
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOPEWOS okno = Application.OpenForms.OfType<OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				XKOPEWOS_PERSONAL dane = Application.OpenForms.OfType<XKOPEWOS_PERSONAL>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_DOKID_Dopisz edycja = Application.OpenForms.OfType<FrmXKOPEWOS_DOKID_Dopisz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Any message ends the test at once, since none is expected.
				if (++tykniecia > 100 || komunikaty.Count > 0) etap = 9;
				if (etap == 0)
				{
					InfraFlexGrid grid = okno.GridOknoWyboruKP;
					grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nr);
					ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<PersonalneToolStripButton>().First();
					etap = 1;
					okno.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 1 && dane != null)
				{
					// The list shows type and number separated by a space.
					naLiscie = dane.Controls.Find("cmbDokumenty", true).First().Text;
					Button b = (Button)dane.Controls.Find("btnZmienDokument", true).First();
					// Only when Ekran.WOknie(b) is true does the test go on to the document
					// window; otherwise it goes straight to closing.
					etap = Ekran.WOknie(b) ? 2 : 9;
					dane.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 2 && edycja != null)
				{
					// The number is read as loaded into the edit window, then the issuing office
					// is changed and saved.
					numerWOknie = edycja.Controls.Find("nrDokum", true)[0].Text;
					edycja.Controls.Find("organWyd", true)[0].Text = "Urząd T9 nowy";
					etap = 3;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 3 && edycja == null) etap = 9;
				if (etap == 9) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != okno).ToArray()) f.Close(); okno.Close(); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Empty(komunikaty);
			Assert.Equal("D T9DOK1", naLiscie);
			Assert.Equal("T9DOK1", numerWOknie);
			// The change is stored on the same document row.
			Assert.Equal("Urząd T9 nowy", baza.PolDajStr("select OrganWyd from XKOPDokId where SySlow='XKP' AND NrEwid=@0 AND NrDokum='T9DOK1'", nr, DbType.Int32, 4));
		}
	}
}
