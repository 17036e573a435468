// Testy zadań eksportu ZUS (CntrlExpZus) z menu programu, na osobie wpisanej do bazy (kartoteka, dokument tożsamości,
// umowa, tytuł ubezpieczenia 0110 od 1 marca 2099 z obowiązkiem emerytalnym; losowy numer, dane usuwane na końcu):
// zgłoszenie ZUA (okno wyboru, lista osób) zapisuje plik KEDU z jej danymi, zgłoszenie (KPZUSDokZglosz) i datę dokumentu
// w tytule ubezpieczenia, a z drugą osobą o tych samych nazwisku i imieniu dwa pliki; ZSWA zapisuje jej okres pracy w
// szczególnych warunkach; raport RSA i zestawienie absencji do DRA biorą jej absencję z kodem świadczenia 151, a RSA
// także jej przerwę bez daty końca (do końca miesiąca); zestawienie składek do DRA (wariant osobami) pokazuje jej tytuł
// ubezpieczenia i sumy kolumn kwot (wariant listami płac z sumami także sumy listy), wariant listami płac bez list
// kończy się komunikatem o braku danych. Pliki idą do katalogu z parametru DIR_PP (ustawianego i przywracanego).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Xml;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.ExportZUS;
using Infra.Start;
using Infra.XInfra;
using Wydruki.Prezentacja;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Each instance inserts one person with a random number and makes sure a payer and a plant
	/// exist, adding them only when missing. It also points the DIR_PP and NaSkrZUSPP parameters at
	/// its own temporary folder and values. Uruchom runs a CntrlExpZus task from the menu and, from
	/// a timer tick, offers every visible window to a per-test callback. Message boxes the callback
	/// does not claim are recorded and closed. Tests then check the files in the folder, the
	/// messages and the database. Dispose deletes rows for the person and for nrEwid + 1, restores
	/// both parameters to their earlier values, and removes the payer, plant and folder only if
	/// this instance added them.
	/// </summary>
	[Collection("Czesc003")]
	public class EksportZusTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// Random().Next(90000) gives 0-89999, so the person number lies in 900000-989999; nrEwid +
		/// 1 is used as a second person in one test.
		/// </summary>
		readonly int nrEwid = 900000 + new Random().Next(90000);
		readonly string katalog = Path.Combine(Path.GetTempPath(), "zus_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// bylo[i] holds the earlier TekstParam of parametry[i], or null when the parameter had no
		/// row; Dispose uses it to restore the parameter.
		/// </summary>
		readonly string[] parametry = { "DIR_PP", "NaSkrZUSPP" };
		readonly object[] bylo = new object[2];
		readonly bool dopisanyPlatnik, dopisanyZaklad;
		/// <summary>
		/// Every report and print in these tests covers March 2099, the month the person's contract
		/// and insurance title begin.
		/// </summary>
		static readonly DateTime od = new DateTime(2099, 3, 1);
		/// <summary>
		/// "Z" plus eight hex digits gives a nine-character absence code that does not collide with
		/// other runs.
		/// </summary>
		readonly string kodAbsencji = "Z" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public EksportZusTesty()
		{
			// The folder must exist before DIR_PP points at it, because the exports write their
			// files there.
			Directory.CreateDirectory(katalog);
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			foreach (string p in new[] { "ZUS/EKSPORT/ZGLOSZENIA", "ZUS/EKSPORT/DRA", "ZUS/WYDRUK/SKLADKI", "ZUS/WYDRUK/ABSENCJE" })
				prawa.Rows.Add(p, "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlExpZus).Assembly);
			menu.Inicjuj();
			// DIR_PP gets the folder path with a trailing directory separator; NaSkrZUSPP gets the
			// payer short name.
			string[] wartosci = { katalog + Path.DirectorySeparatorChar, "FIRMA TEST" };
			for (int i = 0; i < 2; i++)
			{
				// Reads the period-0 value before it is overwritten, so Dispose can restore it.
				DataTable dt = baza.PolDajDT_DA("select TekstParam from KPParGlob where OkresO=0 and SyParam=@0", parametry[i], DbType.AnsiString, parametry[i].Length);
				bylo[i] = dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
				// Tylko wartość: wiersz parametru (nazwa, grupa okna parametrów) zostaje.
				baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, TekstParam, Status, Aktywna) values (0, @0, 'C', @1, '1', 1) on duplicate key update TekstParam=@1",
					parametry[i], DbType.AnsiString, parametry[i].Length, wartosci[i], DbType.AnsiString, wartosci[i].Length);
			}
			// The payer and plant checks use the company's current period.
			int okres = CntrlXOkresy.okresFirmy.okresO;
			// A payer record is added only when none is active; the flag makes Dispose delete only
			// a record this instance created.
			if (XFirmaCechy.DajObiektAktywny(okres, "XFC") == null)
			{
				dopisanyPlatnik = true;
				baza.PolBezW("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, NIP, Regon, SyFormyPraw, Aktywny) values (@0, 'XFC', 'T9ZUS', 'FIRMA TEST', '5250000000', '010000000', 'P', 1)",
					okres, DbType.Int16, 2);
			}
			// Likewise, a plant is added only when the period has none, and the flag limits the
			// delete in Dispose.
			if (XZaklady.PierwszyZakladWOkresie(okres, "XSZ") == null)
			{
				dopisanyZaklad = true;
				baza.PolBezW("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, 'XSZ', 'T9ZUS', 'ZAKLAD TEST')", okres, DbType.Int16, 2);
			}
			// One value, DbType, size triple, reused as the sole parameter of each insert for this
			// person.
			object[] n = { nrEwid, DbType.Int32, 4 };
			// Person, family-name and identity-document rows for the ZUSTEST JAN card.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Imie2, PESEL, NIP, Plec, DataUrodz) values ('XKP', @0, 'ZUSTEST', 'JAN', '', '44051401359', '', 'M', '1944-05-14')", n);
			baza.PolBezW("insert into KPKOP (SySlow, NrEwid, NazRodowe, ObywKraj) values ('XKP', @0, 'ZUSTEST', 'PL')", n);
			baza.PolBezW("insert into XKOPDokId (SySlow, NrEwid, TypDokum, NrDokum, DataWyd) values ('XKP', @0, 'DO', 'ABC123456', '2090-01-01')", n);
			// The contract and insurance title 0110 (status 0) start on 1 March 2099. The OE
			// contribution row is marked as due for both insured and payer.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, DataUmowyOd) values ('1', @0, 'U1', '2099-03-01')", n);
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, KodNFZ, UbPodstDodat) values ('1', @0, 'U1', '0110', '2099-03-01', '0', '07R', 'P')", n);
			baza.PolBezW("insert into KPKUPiCSklZUS (NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik) values (@0, '1', 'U1', '0110', '2099-03-01', 'OE', '2099-03-01', 'O', 'O')", n);
		}

		public void Dispose()
		{
			// Rows that individual tests may add (absence code, payroll register list 99,
			// contribution rule 0110 from 2099-01-01) are removed whether or not the test added
			// them.
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", kodAbsencji, DbType.AnsiString, kodAbsencji.Length);
			baza.PolBezW("delete from KPWyplatyRejestr where RokObrach=2099 and NrListy=99 and TytulListy='ZUS TEST'");
			baza.PolBezW("delete from KPSlSklZUS where KodUbZUS='0110' and StatusUb='0' and DataZmiany='2099-01-01'");
			// Both person numbers are cleared from every table that any test writes for a person.
			foreach (int e in new[] { nrEwid, nrEwid + 1 })
			{
				foreach (string t in new[] { "XKOP", "KPKOP", "XKOPDokId" })
					baza.PolBezW("delete from " + t + " where SySlow='XKP' and NrEwid=@0", e, DbType.Int32, 4);
				foreach (string t in new[] { "KPKUPiC", "KPKUPiCUZUS", "KPKUPiCSklZUS", "KPZUSDokZglosz", "KPKOPWarunkiSzczegolne", "KPKHP", "KPAbsenc", "KPWyplatySkladniki" })
					baza.PolBezW("delete from " + t + " where NrEwid=@0", e, DbType.Int32, 4);
			}
			// A parameter that had no row is deleted again; otherwise its old text is written
			// back. Math.Max keeps the parameter size at least 1 when the old text is empty.
			for (int i = 0; i < 2; i++)
			{
				if (bylo[i] == null)
					baza.PolBezW("delete from KPParGlob where OkresO=0 and SyParam=@0", parametry[i], DbType.AnsiString, parametry[i].Length);
				else
					baza.PolBezW("update KPParGlob set TekstParam=@1 where OkresO=0 and SyParam=@0",
						parametry[i], DbType.AnsiString, parametry[i].Length, bylo[i].ToString(), DbType.AnsiString, Math.Max(1, bylo[i].ToString().Length));
			}
			// The plant and payer are deleted only when this instance inserted them, so existing
			// company data stays.
			if (dopisanyZaklad)
				baza.PolBezW("delete from XZaklady where SySlow='XSZ' and SyZak='T9ZUS'");
			if (dopisanyPlatnik)
				baza.PolBezW("delete from XFirmaCechy where SySlow='XFC' and SyPodm='T9ZUS'");
			Directory.Delete(katalog, true);
		}

		/// <summary>
		/// Collects control texts depth first: each child's text is followed by the texts of its
		/// own children. A control with no children gives an empty string.
		/// </summary>
		static string Teksty(Control c)
		{
			return string.Join(" ", c.Controls.Cast<Control>().Select(k => k.Text + " " + Teksty(k)));
		}

		/// <summary>Uruchamia zadanie z menu; zegar obsługuje okna zadania (obsluz), a komunikaty zapisuje i zamyka.</summary>
		List<string> Uruchom(string metoda, Func<Form, bool> obsluz)
		{
			// The task is chosen by its CntrlExpZus method name, not by its menu description.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlExpZus) && p.Metoda.Name == metoda);
			List<string> komunikaty = new List<string>();
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// Every visible window goes to the callback on every tick. Only a window the
				// callback rejects and whose type name contains "MessageBox" is recorded as
				// "title: texts + message" and closed. The message text is read from the private
				// msgbox_text field; when that field does not exist, ?. leaves the message part
				// empty.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
					if (!obsluz(f) && f.GetType().Name.Contains("MessageBox"))
					{
						komunikaty.Add(f.Text + ": " + Teksty(f) + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
						f.Close();
					}
				// After 100 ticks (about 30 seconds) the timer stops.
				if (++tykniecia > 100) zegar.Stop();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return komunikaty;
		}

		[Fact]
		public void ZSWAOsobyZapisujePlikKEDUZOkresemPracyWSzczegolnychWarunkach()
		{
			object[] n = { nrEwid, DbType.Int32, 4 };
			baza.PolBezW("insert into KPKOPWarunkiSzczegolne (NrEwid, Rok, PodstDodat, OdDnia, NrUmowy, TypUmowy, DoDnia, KodWarunku, KodZUS, ZrodloDanych) values (@0, 2099, 'P', '2099-03-01', 'U1', '1', '2099-06-30', 'W1', '01', 'R')", n);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (@0, '1', 'U1', '2099-03-01', 'U', '1/1')", n);
			// Nazwa pliku ZSWA ma datę w zapisie kultury programu (LANG=pl_PL.UTF-8 skryptów: "30.12.2099", bez ukośników).
			int okna = 0;
			// The first selection window is filled in and confirmed. The test expects the window
			// to appear a second time after the export, and cancelling it ends the task; okna == 2
			// checks that.
			List<string> komunikaty = Uruchom("KPEXPZUS_ZSWA_Wybor", f =>
			{
				FrmKPEXPZUS_ZSWA_Wybor w = f as FrmKPEXPZUS_ZSWA_Wybor;
				if (w == null) return false;
				if (++okna == 1)
				{
					w.NrEwid = nrEwid;
					w.RokRaportu = 2099;
					w.NrRaportu = "01";
					w.DataDok = new DateTime(2099, 12, 30);
					w.DialogResult = DialogResult.OK;
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			// Split(':')[0] keeps the message title, the part before the first colon.
			Assert.Equal(new[] { "Zakończono generowanie ZSWA" }, komunikaty.Select(k => k.Split(':')[0]));
			XmlDocument d = new XmlDocument();
			// Exactly one ZSWA file for 2099 must be in the folder. Loading it into XmlDocument
			// also checks that it is well-formed XML.
			d.Load(Directory.GetFiles(katalog, "ZUS_ZSWA_2099_*").Single());
			Assert.Contains("44051401359", d.OuterXml);
			Assert.Contains("2099-06-30", d.OuterXml);
			// The export also stores one ZSWA entry in KPZUSDokZglosz for the person.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPZUSDokZglosz where SyForm='ZSWA' and NrEwid=@0", n));
		}

		[Fact]
		public void ZSWABezOkresowWarunkowSzczegolnychPokazujeBrakDanych()
		{
			// Osoba testu bez okresów pracy w warunkach szczególnych w roku: komunikat wywołującego, bez pliku.
			// Numer osoby i rok wpisane w pola okna (jak klawiaturą) i Eksport.
			int okna = 0;
			List<string> komunikaty = Uruchom("KPEXPZUS_ZSWA_Wybor", f =>
			{
				FrmKPEXPZUS_ZSWA_Wybor w = f as FrmKPEXPZUS_ZSWA_Wybor;
				if (w == null) return false;
				if (++okna == 1)
				{
					// The person number and year are typed into the inner TextBox of the first two
					// NumericUpDown fields, in that order. Each box gets focus first, as it would
					// from the keyboard.
					string[] wpisy = { nrEwid.ToString(), "2099" };
					NumericUpDown[] pola = w.Controls.OfType<NumericUpDown>().ToArray();
					for (int i = 0; i < 2; i++)
					{
						TextBox t = pola[i].Controls.OfType<TextBox>().Single();
						t.Focus();
						t.Text = wpisy[i];
					}
					// Export is started with the form's own button instead of DialogResult, so the
					// form's input handling runs.
					w.Controls.OfType<Button>().Single(b => b.Text == "&Eksport").PerformClick();
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			Assert.Equal(new[] { "Brak danych dla pracownika" }, komunikaty.Select(k => k.Split(':')[0]));
			// No file at all may be written when the person has no periods for the year.
			Assert.Empty(Directory.GetFiles(katalog));
		}

		/// <summary>Raport RSA za marzec 2099 z okna wyboru raportów: pierwsze okno zatwierdzone, drugie anulowane.</summary>
		void UruchomRaportRSA()
		{
			int okna = 0;
			List<string> komunikaty = Uruchom("KPEXPZUS_Raporty_Wybor", f =>
			{
				FrmKPEXPZUS_Raporty_Wybor w = f as FrmKPEXPZUS_Raporty_Wybor;
				// A progress dialog is claimed but left alone, so Uruchom does not treat it as a
				// message box; any other foreign window counts as a message.
				if (w == null) return f.GetType().Name == "RaportPostepuDialog";
				if (++okna == 1)
				{
					// The month is set through the private dtpMiesiac picker, read by reflection,
					// to 1 March 2099.
					w.KodFormularza = "RSA";
					((DateTimePicker)typeof(FrmKPEXPZUS_Raporty_Wybor).GetField("dtpMiesiac", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).Value = od;
					w.NrRaportu = "01";
					w.DataDok = new DateTime(2099, 4, 10);
					w.DialogResult = DialogResult.OK;
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			Assert.Equal(new[] { "Operacja przebiegła poprawnie" }, komunikaty.Select(k => k.Split(':')[0]));
		}

		[Fact]
		public void RaportRSAZAbsencjiOsobyZapisujePlikKEDUZOkresemPrzerwy()
		{
			DopiszAbsencje();
			UruchomRaportRSA();
			XmlDocument d = new XmlDocument();
			// The RSA file name is fixed: form code, month 3 and year 2099.
			d.Load(Path.Combine(katalog, "ZUS_RSA_3_2099.XML"));
			string tekst = d.OuterXml;
			Assert.Contains("44051401359", tekst);
			Assert.Contains("151", tekst);
			// The start and end dates come from the absence inserted by DopiszAbsencje.
			Assert.Contains("2099-03-10", tekst);
			Assert.Contains("2099-03-19", tekst);
		}

		[Fact]
		public void RaportRSAZPrzerwaBezDatyKoncaZapisujePrzerweDoKoncaMiesiaca()
		{
			// Okres przerwy w ubezpieczeniu (urlop bezpłatny, kod 111) od 15 marca, bez daty końca.
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, KodNFZ, UbPodstDodat, UbezpieczPrzerwa, KodZUSPrzerwy) values ('1', @0, 'U1', '0110', '2099-03-15', '0', '07R', 'P', '1', '111')",
				nrEwid, DbType.Int32, 4);
			UruchomRaportRSA();
			// Read as plain text only; the three values are the break code, its start, and the
			// last day of March that replaces the missing end date.
			string tekst = File.ReadAllText(Path.Combine(katalog, "ZUS_RSA_3_2099.XML"));
			Assert.Contains("111", tekst);
			Assert.Contains("2099-03-15", tekst);
			Assert.Contains("2099-03-31", tekst);
		}

		/// <summary>Eksport raportu RCA za marzec 2099 z okna wyboru raportów; zwraca komunikaty.</summary>
		List<string> RaportRCA()
		{
			// Same window handling as the RSA run, but with form code RCA. The messages are
			// returned unchecked, so each test can expect its own message.
			int okna = 0;
			List<string> komunikaty = Uruchom("KPEXPZUS_Raporty_Wybor", f =>
			{
				FrmKPEXPZUS_Raporty_Wybor w = f as FrmKPEXPZUS_Raporty_Wybor;
				if (w == null) return f.GetType().Name == "RaportPostepuDialog";
				if (++okna == 1)
				{
					w.KodFormularza = "RCA";
					((DateTimePicker)typeof(FrmKPEXPZUS_Raporty_Wybor).GetField("dtpMiesiac", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).Value = od;
					w.NrRaportu = "01";
					w.DataDok = new DateTime(2099, 4, 10);
					w.DialogResult = DialogResult.OK;
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			return komunikaty;
		}

		[Fact]
		public void RaportRCABezListPlacKonczySieKomunikatemOBrakuList()
		{
			// RCA czyta limity zatrudnienia niepełnosprawnych miesiąca (KPLimityZUSNiepelnosp), potem listy płac (brak w 03.2099).
			List<string> komunikaty = RaportRCA();
			// Exactly one message, and it must contain the no-payroll text; the joined messages
			// serve as the failure text.
			Assert.True(komunikaty.Count == 1 && komunikaty[0].Contains("Brak list płac w wybranym miesiącu"), string.Join(" | ", komunikaty));
		}

		[Fact]
		public void RaportRCAZListaPlacMiesiacaZapisujePlikKEDU()
		{
			// Lista płac wypłacona w 03.2099 i zasada składki emerytalnej tytułu osoby: otwarty okres ubezpieczenia wchodzi
			// do RCA jako wiersz bez listy (pusty rejestr, zerowy okres obrachunkowy).
			baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, DataWyplaty) values (@0, 'P', 2099, 3, 99, 'ZUS TEST', '2099-03-28')",
				CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			// Contribution rule for title 0110, status 0, from 2099-01-01; Dispose removes it by
			// this key.
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('0110', '0', 'OE', '2099-01-01', 'O', 'O')");
			// Składnik osoby na liście: RPA dzieli go wg umowy wiersza RCA.
			baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, WartoscLP, RokNalezny, McNalezny) values (@0, 'P', 2099, 3, 99, 1, @1, 'U1', '1', 'U1', 'P', 'ZT', 0, 2099, 3)",
				CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4, nrEwid, DbType.Int32, 4);
			List<string> komunikaty = RaportRCA();
			Assert.Equal(new[] { "Operacja przebiegła poprawnie" }, komunikaty.Select(k => k.Split(':')[0]));
			// Exactly one RCA file is written, and it contains the person's identifier.
			Assert.Contains("44051401359", File.ReadAllText(Directory.GetFiles(katalog, "ZUS_RCA*").Single()));
		}

		void DopiszAbsencje()
		{
			// Payroll code with ZUS benefit code 151, and a non-cancelled absence of the person
			// from 10 to 19 March 2099 under that code.
			baza.PolBezW("insert into XSlSkPl (KodSkl, NazwaSkr, KodZusP) values (@0, 'ZUS TEST', '151')", kodAbsencji, DbType.AnsiString, kodAbsencji.Length);
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, DCiagAbsencji, Anulowanie) values ('1', @0, 1, 'U1', 'P', @1, '2099-03-10', '2099-03-19', '2099-03-10', 0)",
				nrEwid, DbType.Int32, 4, kodAbsencji, DbType.AnsiString, kodAbsencji.Length);
		}

		/// <summary>Wydruk zadania z okna warunków (okres marzec 2099, wariant z listy okna lub domyślny): wiersze danych wydruku osoby testu.</summary>
		List<string> Wydruk(string metoda, out List<string> komunikaty, string wariant = null)
		{
			// Handles the windows of a print task. A parameter selection is confirmed, a print
			// preview gives up its main report lines and is closed, and a progress dialog is left
			// alone. The conditions window is filled on its first appearance and cancelled on its
			// second. When no preview appears, wiersze stays null, which is why callers assert
			// NotNull.
			int okna = 0;
			List<string> wiersze = null;
			komunikaty = Uruchom(metoda, f =>
			{
				FrmKPEXPZUS_DRUK_Warunki w = f as FrmKPEXPZUS_DRUK_Warunki;
				FrmWydruk wydruk = f as FrmWydruk;
				if (f is FrmWyborParametrowWydruku)
				{
					f.DialogResult = DialogResult.OK;
					return true;
				}
				if (wydruk != null)
				{
					wiersze = wydruk.RaportGlowny.Tekst.ToList();
					wydruk.Close();
					return true;
				}
				if (w == null) return f.GetType().Name == "RaportPostepuDialog";
				if (++okna == 1)
				{
					w.DataOd = od;
					// od.AddMonths(1).AddDays(-1) turns 1 March 2099 into 31 March 2099.
					w.DataDo = od.AddMonths(1).AddDays(-1);
					if (wariant != null)
						w.Controls.OfType<ComboBox>().Single(c => c.Items.Contains(wariant)).SelectedItem = wariant;
					w.DialogResult = DialogResult.OK;
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			return wiersze;
		}

		[Fact]
		public void ZestawienieAbsencjiDoDRAPokazujeAbsencjeOsobyZKodemZasilku()
		{
			DopiszAbsencje();
			List<string> komunikaty;
			List<string> wiersze = Wydruk("KPEXPZUS_DRUK_RSA_Warunki", out komunikaty);
			Assert.Empty(komunikaty);
			Assert.NotNull(wiersze);
			Assert.Contains(wiersze, w => w.Contains("ZUSTEST") && w.Contains("151"));
			Assert.Contains(wiersze, w => w.Contains("Zestawienie absencji i zasiłków do DRA"));
			// Column headers in the report text are separated by tabs.
			Assert.Contains(wiersze, w => w.Contains("Tytuł ubezp.\tKod ZUS\tOd dnia"));
		}

		[Fact]
		public void ZestawienieSkladekDoDRAPokazujeOsobeZTytulemUbezpieczenia()
		{
			// Tytuł 0110 w statusie 0 podlega ubezpieczeniu emerytalnemu od 2099 (słownik składek ZUS).
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('0110', '0', 'OE', '2099-01-01', 'O', 'O')");
			// The rule row is removed in finally even when an assertion fails.
			try
			{
				List<string> komunikaty;
				List<string> wiersze = Wydruk("KPEXPZUS_DRUK_DRA_Warunki", out komunikaty);
				Assert.Empty(komunikaty);
				Assert.NotNull(wiersze);
				Assert.Contains(wiersze, w => w.Contains("ZUSTEST") && w.Contains("0110"));
				Assert.Contains(wiersze, w => w.Contains("Zestawienie składek do DRA"));
				Assert.Contains(wiersze, w => w.Contains("Tytuł ubezp.\tPodstawa E/R\tEmer. ubezp."));
			}
			finally { baza.PolBezW("delete from KPSlSklZUS where KodUbZUS='0110' and StatusUb='0' and TypSkladki='OE' and DataZmiany='2099-01-01'"); }
		}

		/// <summary>
		/// Zestawienie składek do DRA (wariant osobami) z listą płac 03.2099 osoby testu: podstawa 6000 (klucz podstawy
		/// definicji tytułu) i składka zdrowotna ubezpieczonego 540 (składnik ubezpieczonego definicji OZ tytułu 0110,
		/// zasada OZ: płatnik N, ubezpieczony O); wiersze wydruku w wariancie z okna (domyślnie osobami).
		/// </summary>
		List<string> WydrukDRAZeSkladkaZdrowotna(string wariant = null)
		{
			// Codes come from the person number: for nrEwid 912345, baza_ is "ZB12345", skladka is
			// "ZZ12345" and klucz is "K912345". Since nrEwid is below 1000000, klucz is always "K"
			// plus the full number. For smaller remainders the codes are shorter, e.g. "ZB42" for
			// 900042. None exceeds the size 7 passed for them.
			string baza_ = "ZB" + nrEwid % 100000, skladka = "ZZ" + nrEwid % 100000, klucz = "K" + nrEwid % 1000000;
			object[] n = { nrEwid, DbType.Int32, 4 };
			baza.PolBezW("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, DataWyplaty) values (@0, 'P', 2099, 3, 99, 'ZUS TEST', '2099-03-28')",
				CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
			baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy, PodsDodat) values (@0, 'P', 2099, 3, 99, @1, 'U1', '1', 'P')",
				CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4, nrEwid, DbType.Int32, 4);
			// Two list items for the person: item 1 is the base component with 6000, item 2 the
			// health contribution with 540. The same value goes into both WartoscLP and
			// WartoscBilansowa.
			foreach (object[] w in new[] { new object[] { 1, baza_, 6000m }, new object[] { 2, skladka, 540m } })
				baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, WartoscLP, WartoscBilansowa, RokNalezny, McNalezny) values (@0, 'P', 2099, 3, 99, @1, @2, 'U1', '1', 'U1', 'P', @3, @4, @4, 2099, 3)",
					CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4, w[0], DbType.Int32, 4, nrEwid, DbType.Int32, 4, w[1], DbType.AnsiString, 7, w[2], DbType.Decimal, 19);
			baza.PolBezW("insert into XSlSkPl (KodSkl, NazwaSkr, RodzajMiaryEw) values (@0, 'ZUS TEST', 'K'), (@1, 'ZUS TEST', 'K')", baza_, DbType.AnsiString, 7, skladka, DbType.AnsiString, 7);
			// The key klucz links to the base component, so the definition below takes its base
			// from item 1.
			baza.PolBezW("insert into KPOpisKlZal (KodKlucza, KodSkl) values (@0, @1)", klucz, DbType.AnsiString, 7, baza_, DbType.AnsiString, 7);
			// OZ rule for title 0110: payer N, insured O, so the contribution falls on the insured
			// person.
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('0110', '0', 'OZ', '2099-01-01', 'N', 'O')");
			// The OZ definition names skladka as the insured person's component and klucz as its
			// base key; the payer fields are left empty.
			baza.PolBezW("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy) values ('0110', 'OZ', '2099-01-01', '', @0, '', '', '', @1)",
				skladka, DbType.AnsiString, 7, klucz, DbType.AnsiString, 7);
			// The rows added by this helper are removed in finally. The payroll register and
			// components stay until Dispose, which deletes them by list 99 and by person number.
			try
			{
				List<string> komunikaty;
				List<string> wiersze = Wydruk("KPEXPZUS_DRUK_DRA_Warunki", out komunikaty, wariant);
				Assert.Empty(komunikaty);
				return wiersze;
			}
			finally
			{
				baza.PolBezW("delete from KPWyplatyOsoby where NrEwid=@0", n);
				baza.PolBezW("delete from KPSlTytUZUSDef where KodUbZUS='0110' and TypSkladki='OZ' and OdDnia='2099-01-01'");
				baza.PolBezW("delete from KPSlSklZUS where KodUbZUS='0110' and StatusUb='0' and TypSkladki='OZ' and DataZmiany='2099-01-01'");
				baza.PolBezW("delete from KPOpisKlZal where KodKlucza=@0", klucz, DbType.AnsiString, 7);
				baza.PolBezW("delete from XSlSkPl where KodSkl in (@0, @1)", baza_, DbType.AnsiString, 7, skladka, DbType.AnsiString, 7);
			}
		}

		[Fact]
		public void ZestawienieSkladekDoDRAPokazujeSkladkeZdrowotnaUbezpieczonegoWGroszach()
		{
			// Składka zdrowotna pracownika jest finansowana przez ubezpieczonego (OZ_Ub, składnik ubezpieczonego definicji);
			// kwoty z list płac (WartoscLP, cztery miejsca w bazie) jak kwoty pieniężne: podstawa 6000,00, nie 6000,0000.
			string wiersz = WydrukDRAZeSkladkaZdrowotna().Single(w => w.Contains("ZUSTEST"));
			// The amounts use a comma as the decimal separator and keep two decimal places, each
			// preceded by a tab.
			Assert.Matches("\t540,00", wiersz);
			Assert.Contains("\t6000,00\t", wiersz);
			Assert.Contains("\t0,00\t", wiersz);
		}

		[Theory]
		[InlineData("1 - osobami")]
		[InlineData("3 - listami płac z sumami")]
		public void ZestawienieSkladekDoDRAPokazujeSumyKolumnKwot(string wariant)
		{
			// Pod zestawieniem sumy kolumn kwot (podstawa 6000,00, składka zdrowotna 540,00); w wariancie 3 także pod listą płac.
			List<string> wiersze = WydrukDRAZeSkladkaZdrowotna(wariant).Select(w => w.Trim()).ToList();
			List<string> sumy = wiersze.Where(w => w.StartsWith("Razem")).ToList();
			// Variant 3 gives two "Razem" lines (list total and overall total); variant 1 gives
			// only the overall one.
			Assert.True(sumy.Count == (wariant.StartsWith("3") ? 2 : 1), string.Join(" | ", wiersze));
			Assert.All(sumy, s => Assert.Contains("\t6000,00\t540,00\t", s));
			// The last total line has "Razem" alone in its first cell, which marks the overall
			// total.
			Assert.Equal("Razem", sumy.Last().Split('\t')[0]);
			if (wariant.StartsWith("3"))
				Assert.StartsWith("Razem lista P/2099/3/99\t", sumy[0]);
		}

		[Fact]
		public void ZestawienieSkladekDoDRAListamiPlacBezListKonczySieKomunikatemOBrakuDanych()
		{
			// Wariant "2 - listami płac" wybrany w oknie warunków (marzec 2099, bez list płac): wariant czyta parametr
			// składników FEP (GFKZUSFEP) modułu; zestawienie kończy się komunikatem o braku danych, nie błędem.
			int okna = 0;
			// The progress dialog is claimed without being closed; only message boxes end up in
			// komunikaty.
			List<string> komunikaty = Uruchom("KPEXPZUS_DRUK_DRA_Warunki", f =>
			{
				FrmKPEXPZUS_DRUK_Warunki w = f as FrmKPEXPZUS_DRUK_Warunki;
				if (w == null) return f.GetType().Name == "RaportPostepuDialog";
				if (++okna == 1)
				{
					w.DataOd = od;
					w.DataDo = od.AddMonths(1).AddDays(-1);
					// Variant 2 is picked in the combo box that offers it.
					w.Controls.OfType<ComboBox>().Single(c => c.Items.Contains("2 - listami płac")).SelectedItem = "2 - listami płac";
					w.DialogResult = DialogResult.OK;
				}
				else
					w.DialogResult = DialogResult.Cancel;
				return true;
			});
			Assert.Equal(2, okna);
			// Exactly one message, and it must contain the no-data text; the joined messages serve
			// as the failure text.
			Assert.True(komunikaty.Count == 1 && komunikaty[0].Contains("Brak danych spełniających warunki dla wydruku"), string.Join(" | ", komunikaty));
		}

		[Fact]
		public void ZgloszenieZUAOsobyZapisujePlikKEDUZJejDanymi()
		{
			// The date given in the window must come back as DataDokZglosz of the person's
			// insurance title.
			DateTime dataDok = new DateTime(2099, 3, 5);
			int wybor = 0, osoby = 0;
			string[] naglowki = null;
			List<string> komunikaty = Uruchom("KPEXPZUS_Zgloszenia_Wybor", f =>
			{
				FrmKPEXPZUS_Zgloszenia_Wybor w = f as FrmKPEXPZUS_Zgloszenia_Wybor;
				FrmKPEXPZUS_Zgloszenia_Osoby o = f as FrmKPEXPZUS_Zgloszenia_Osoby;
				// On its first appearance the selection window gets form ZUA, purpose "0",
				// contract type 'P', March 2099 and the document date; on any later appearance it
				// is cancelled.
				if (w != null && ++wybor == 1)
				{
					w.KodFormularza = "ZUA";
					w.CelZlozenia = "0";
					w.TypUmowy = 'P';
					w.DataUmOd = od;
					w.DataUmDo = od.AddMonths(1).AddDays(-1);
					w.DataDok = dataDok;
					w.DialogResult = DialogResult.OK;
				}
				else if (w != null)
					w.DialogResult = DialogResult.Cancel;
				else if (o != null)
				{
					osoby++;
					// The grid's column headers are captured before any person is marked.
					naglowki = o.Controls.OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
					// Only the test's own person is marked, because the list may include other
					// people from the shared database.
					foreach (DSExportZus.RetListaOsobRow r in o.DsExportZUS.RetListaOsob)
						r.Zaznaczenie = r.NrEwid == nrEwid;
					o.DialogResult = DialogResult.OK;
				}
				// Only the two ZUA windows are claimed, so every message box is recorded and fails
				// Assert.Empty.
				return w != null || o != null;
			});
			Assert.Empty(komunikaty);
			Assert.Equal(2, wybor);
			Assert.Equal(1, osoby);
			// Siatka osób pokazuje opisy kolumn, a nie nazwy pól.
			Assert.Contains("Nr ewid.", naglowki);
			Assert.DoesNotContain("KodUbZUS", naglowki);

			string plik = Directory.GetFiles(katalog, "ZUS_ZUA_*").Single();
			XmlDocument d = new XmlDocument();
			d.Load(plik);
			string tekst = d.OuterXml;
			Assert.Contains("44051401359", tekst);
			Assert.Contains("ZUSTEST", tekst);
			Assert.Contains("0110", tekst);
			// One ZUA entry in KPZUSDokZglosz with the person's identifier.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPZUSDokZglosz where SyForm='ZUA' and NrEwid=@0 and Pesel='44051401359'", nrEwid, DbType.Int32, 4));
			// The person has a single KPKUPiCUZUS row here, so this reads the date of that title.
			Assert.Equal(dataDok, baza.PolDajDateTime("select DataDokZglosz from KPKUPiCUZUS where NrEwid=@0", nrEwid, DbType.Int32, 4));
		}

		[Fact]
		public void ZgloszenieZUADwochOsobOTymSamymNazwiskuIImieniuZapisujeDwaPliki()
		{
			// Druga osoba o tym samym nazwisku i imieniu (inny PESEL), z tym samym tytułem ubezpieczenia.
			object[] n2 = { nrEwid + 1, DbType.Int32, 4 };
			// Same surname, first name and insurance title as the first person, but a different
			// identifier and document number; Dispose also clears nrEwid + 1.
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Imie2, PESEL, NIP, Plec, DataUrodz) values ('XKP', @0, 'ZUSTEST', 'JAN', '', '44051401373', '', 'M', '1944-05-14')", n2);
			baza.PolBezW("insert into KPKOP (SySlow, NrEwid, NazRodowe, ObywKraj) values ('XKP', @0, 'ZUSTEST', 'PL')", n2);
			baza.PolBezW("insert into XKOPDokId (SySlow, NrEwid, TypDokum, NrDokum, DataWyd) values ('XKP', @0, 'DO', 'ABC123457', '2090-01-01')", n2);
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, DataUmowyOd) values ('1', @0, 'U1', '2099-03-01')", n2);
			baza.PolBezW("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, KodNFZ, UbPodstDodat) values ('1', @0, 'U1', '0110', '2099-03-01', '0', '07R', 'P')", n2);
			baza.PolBezW("insert into KPKUPiCSklZUS (NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik) values (@0, '1', 'U1', '0110', '2099-03-01', 'OE', '2099-03-01', 'O', 'O')", n2);
			int wybor = 0;
			List<string> komunikaty = Uruchom("KPEXPZUS_Zgloszenia_Wybor", f =>
			{
				FrmKPEXPZUS_Zgloszenia_Wybor w = f as FrmKPEXPZUS_Zgloszenia_Wybor;
				FrmKPEXPZUS_Zgloszenia_Osoby o = f as FrmKPEXPZUS_Zgloszenia_Osoby;
				if (w != null && ++wybor == 1)
				{
					w.KodFormularza = "ZUA";
					w.CelZlozenia = "0";
					w.TypUmowy = 'P';
					w.DataUmOd = od;
					w.DataUmDo = od.AddMonths(1).AddDays(-1);
					w.DataDok = new DateTime(2099, 3, 5);
					w.DialogResult = DialogResult.OK;
				}
				else if (w != null)
					w.DialogResult = DialogResult.Cancel;
				else if (o != null)
				{
					// Both people are marked in the list.
					foreach (DSExportZus.RetListaOsobRow r in o.DsExportZUS.RetListaOsob)
						r.Zaznaczenie = r.NrEwid == nrEwid || r.NrEwid == nrEwid + 1;
					o.DialogResult = DialogResult.OK;
				}
				return w != null || o != null;
			});
			Assert.Empty(komunikaty);
			// File names start with surname and first name; two files prove the second person's
			// file does not overwrite the first. Each file must contain one of the two
			// identifiers.
			string[] pliki = Directory.GetFiles(katalog, "ZUS_ZUA_ZUSTEST_JAN*");
			Assert.Equal(2, pliki.Length);
			Assert.Contains(pliki, p => File.ReadAllText(p).Contains("44051401359"));
			Assert.Contains(pliki, p => File.ReadAllText(p).Contains("44051401373"));
		}
	}
}
