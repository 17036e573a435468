// Test zadania "Dane firmy" (Infra.XInfra.DaneFirmy.CntrlDaneFirmy.PokazSlownik): start programu
// (MenuProgramu) znajduje i uruchamia zadanie, okno FrmDaneFirmy pokazuje podmiot firmy okresu (do zmiany), a jego
// zakładki idą za podmiotem: konta bankowe (CntrlXKontaBankowe), kontakty (CntrlXMedia) i adresy do
// korespondencji; oraz reguły jednego aktywnego podmiotu (dopisanie aktywnego i usunięcie go) i konta
// domyślnego firmy (data ważności, waluta, konto główne). Test pracuje
// we własnym okresie (losowy numer) z własnym bankiem i grupą mediów, usuwa je na końcu. Okno potrzebuje
// ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.DaneFirmy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The tests open windows and change the user's period through static CntrlXOkresy, so they run
	/// one at a time within the "Okna" collection.
	/// </summary>
	[Collection("Okna")]
	public class DaneFirmyTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Read when the instance is created, before the constructor changes the period, and
		/// restored in Dispose.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;
		/// <summary>
		/// Random period from 7000 to 8999. The deletes bind it as Int16, which it fits.
		/// </summary>
		readonly int okres;
		/// <summary>
		/// Eight digits, from 10000000 to 99999998. The account numbers below are "11", these
		/// digits and sixteen more, 26 digits in all.
		/// </summary>
		readonly string nrBanku;
		readonly string grMedia;
		readonly MenuProgramu menu;

		/// <summary>
		/// The menu is initialised before tests look up entries. The period is set before Usun
		/// clears leftovers for it. The bank and media group are inserted last, because the
		/// accounts and contacts added in the tests name them.
		/// </summary>
		public DaneFirmyTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// Menu entries come from the assembly of CntrlDaneFirmy; Inicjuj must run before
			// DajPozycje.
			menu = new MenuProgramu(baza, upr, typeof(CntrlDaneFirmy).Assembly);
			menu.Inicjuj();
			Random los = new Random();
			okres = 7000 + los.Next(2000);
			nrBanku = los.Next(10000000, 99999999).ToString();
			grMedia = "T" + los.Next(100000, 999999);
			UstawOkres();
			Usun();
			new XSlBank(nrBanku, "PL", "Bank Testowy", "", "BANK TEST", "", "TESTPLPW", "00-001", 0, "Prosta", "1", "TESTER", DateTime.Now).Dopisz();
			// Both names take parameter @1, "Telefon", which is the group name the contact dialog
			// test expects.
			baza.PolBezW("insert into XMediaInstal (GrMedia, NaGrMedia, NaSkrMed, TypMedia) values (@0, @1, @1, 'T')",
				grMedia, DbType.AnsiString, grMedia.Length, "Telefon", DbType.AnsiString, 7);
		}

		/// <summary>
		/// Only okresO is set. The object becomes the user's period for the code under test.
		/// </summary>
		void UstawOkres()
		{
			XOkresy o = new XOkresy();
			o.okresO = okres;
			CntrlXOkresy.UstawOkresUzytkownika(o);
		}

		/// <summary>
		/// Firm and address rows are removed by period, the rest by the random bank and group.
		/// Accounts go before the bank they name, and contacts before their group.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from XFirmaCechy where OkresO=@0", okres, DbType.Int16, 2);
			baza.PolBezW("delete from XFirmaCechyKoresp where OkresO=@0", okres, DbType.Int16, 2);
			baza.PolBezW("delete from XKontaBankowe where NrBanku=@0", nrBanku, DbType.AnsiString, nrBanku.Length);
			baza.PolBezW("delete from XSlBank where NrBanku=@0", nrBanku, DbType.AnsiString, nrBanku.Length);
			baza.PolBezW("delete from XMedia where GrMedia=@0", grMedia, DbType.AnsiString, grMedia.Length);
			baza.PolBezW("delete from XMediaInstal where GrMedia=@0", grMedia, DbType.AnsiString, grMedia.Length);
		}

		/// <summary>
		/// Restores the period that was current before this instance changed it.
		/// </summary>
		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		/// <summary>
		/// Firms in dictionary "XFC". The short name is "Firma " plus the subject, e.g. "Firma TF1"
		/// as asserted in the menu test.
		/// </summary>
		XFirmaCechy Firma(string syPodm, bool aktywny)
		{
			XFirmaCechy f = new XFirmaCechy();
			f.okresO = okres; f.sySlow = "XFC"; f.syPodm = syPodm; f.naSkrFirmy = "Firma " + syPodm; f.aktywny = aktywny;
			return f;
		}

		/// <summary>
		/// Expects exactly one grid directly in the window. Each row becomes its chosen cells
		/// joined with "/", e.g. "TF1/Firma TF1".
		/// </summary>
		static List<string> Wiersze(Form okno, params string[] kolumny)
		{
			DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
			return siatka.Rows.Cast<DataGridViewRow>().Select(r => string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value)))).ToList();
		}

		/// <summary>
		/// Buttons directly in c come first, then those of every nested control, recursively.
		/// </summary>
		static IEnumerable<Button> Przyciski(Control c)
		{
			return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Przyciski));
		}

		[Fact]
		public void ZadanieZMenuPokazujeFirmeZKontamiKontaktamiIAdresami()
		{
			// Data is added before the window opens: active TF1 with one PLN account, one contact
			// in the test group and one correspondence address.
			CntrlDaneFirmy cntrl = new CntrlDaneFirmy(upr);
			cntrl.DopiszInt(Firma("TF1", true));
			new XKontaBankowe("XFC", "TF1", "PL", nrBanku, "11" + nrBanku + "0000000000000000", null, true, "PLN", true, null, true, null, "TF1", null, null, null, null).Dopisz();
			XMedia m = new XMedia();
			m.sySlow = "XFC"; m.syKlucz = "TF1"; m.idMedia = "1"; m.grMedia = grMedia; m.zawartosc = "123456789"; m.syPodm = "TF1";
			m.Dopisz();
			XFirmaCechyKoresp a = new XFirmaCechyKoresp();
			a.okresO = okres; a.sySlow = "XFC"; a.syPodm = "TF1"; a.nazwa = "Adresat"; a.ulica = "Prosta";
			cntrl.DopiszAdresInt(a);

			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy");
			List<string> firmy = null, konta = null, media = null, adresy = null;
			bool zmienFirme = false;
			// A Windows Forms timer ticks on the UI thread while the window opened by menu.Wywolaj
			// is running, so the tick can inspect and close it. Wywolaj returns once the window
			// closes, and the assertions then use what the tick stored.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				// Keeps ticking until the window exists, then stops so the reading runs only once.
				if (okno == null) return;
				zegar.Stop();
				try
				{
					// The tabs sit in the content panel of the window's ToolStripContainer.
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					firmy = Wiersze((Form)zakladki.TabPages[0].Controls.OfType<FrmDaneFirmyCechyOgolne>().Single(), "SyPodm", "NaSkrFirmy");
					zmienFirme = Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Zmień").Enabled;
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Konta bankowe");
					konta = Wiersze(zakladki.SelectedTab.Controls.OfType<FrmXKontaBankowe>().Single(), "NrBanku", "KodSWIFT", "SyWaluty");
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Kontakty");
					media = Wiersze(zakladki.SelectedTab.Controls.OfType<FrmXMedia>().Single(), "GrMedia", "Zawartosc");
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Adresy do korespondencji");
					// NrKol 1 is the number the single address was given.
					adresy = Wiersze(zakladki.SelectedTab.Controls.OfType<FrmDaneFirmyAdresyKoresp>().Single(), "NrKol", "Nazwa", "Ulica");
				}
				finally { okno.Close(); }
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			// Disposed after Wywolaj returns, so no tick runs once the test moves on.
			zegar.Dispose();

			Assert.Equal(new[] { "TF1/Firma TF1" }, firmy);
			Assert.True(zmienFirme);
			// The SWIFT code comes from the bank row inserted in the constructor.
			Assert.Equal(new[] { nrBanku + "/TESTPLPW/PLN" }, konta);
			Assert.Equal(new[] { grMedia + "/123456789" }, media);
			Assert.Equal(new[] { "1/Adresat/Prosta" }, adresy);
		}

		[Fact]
		public void ZakladkaAdresowNiePrzestawiaWybranejFirmy()
		{
			// Firma wybrana na zakładce cech ogólnych zostaje wybrana po otwarciu adresów do korespondencji, a kontakty idą za nią.
			CntrlDaneFirmy cntrl = new CntrlDaneFirmy(upr);
			// TF1 is active and TF2 is not; only TF2 gets a contact.
			cntrl.DopiszInt(Firma("TF1", true));
			cntrl.DopiszInt(Firma("TF2", false));
			XMedia m = new XMedia();
			m.sySlow = "XFC"; m.syKlucz = "TF2"; m.idMedia = "1"; m.grMedia = grMedia; m.zawartosc = "222333444"; m.syPodm = "TF2";
			m.Dopisz();
			string wybrana = null;
			List<string> media = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				try
				{
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					DataGridView firmy = zakladki.TabPages[0].Controls.OfType<FrmDaneFirmyCechyOgolne>().Single().Controls.OfType<DataGridView>().Single();
					// Setting CurrentCell selects TF2 as a user click would.
					firmy.CurrentCell = firmy.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["SyPodm"].Value) == "TF2").Cells["SyPodm"];
					// The address tab is opened before contacts. Contacts must then show only
					// TF2's entry, so opening addresses must not move the selection back.
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Adresy do korespondencji");
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Kontakty");
					media = Wiersze(zakladki.SelectedTab.Controls.OfType<FrmXMedia>().Single(), "Zawartosc");
					// Back on the first tab, the current row must still be TF2.
					zakladki.SelectedTab = zakladki.TabPages[0];
					wybrana = Convert.ToString(firmy.CurrentRow.Cells["SyPodm"].Value);
				}
				finally { okno.Close(); }
			};
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null);
			zegar.Dispose();

			Assert.Equal("TF2", wybrana);
			Assert.Equal(new[] { "222333444" }, media);
		}

		[Fact]
		public void ZmianaKontaktuPokazujeJegoGrupe()
		{
			new CntrlDaneFirmy(upr).DopiszInt(Firma("TF1", true));
			XMedia m = new XMedia();
			m.sySlow = "XFC"; m.syKlucz = "TF1"; m.idMedia = "1"; m.grMedia = grMedia; m.zawartosc = "123456789"; m.syPodm = "TF1";
			m.Dopisz();
			string grupa = null;
			bool klikniete = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				// The contact dialog is checked first, because the main window stays open under
				// it.
				FrmXMediaDM dialog = Application.OpenForms.OfType<FrmXMediaDM>().FirstOrDefault(f => f.Visible);
				if (dialog != null)
				{
					grupa = dialog.Controls.OfType<ComboBox>().Single().Text;
					dialog.Close();
					return;
				}
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				// klikniete makes the click happen once. The timer keeps running so a later tick
				// can catch the dialog.
				if (okno == null || klikniete) return;
				klikniete = true;
				TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
				zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Kontakty");
				FrmXMedia kontakty = zakladki.SelectedTab.Controls.OfType<FrmXMedia>().Single();
				// PerformClick opens a dialog that would block inside the tick, so the click is
				// posted. okno.Close runs only after a later tick has closed that dialog.
				okno.BeginInvoke((Action)delegate
				{
					Przyciski(kontakty).Single(b => b.Text == "&Zmień").PerformClick();
					okno.Close();
				});
			};
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null);
			zegar.Dispose();

			// The dialog shows the group's name from XMediaInstal, not its code.
			Assert.Equal("Telefon", grupa);
		}

		[Fact]
		public void KontoDomyslneFirmyWgDatyIWaluty()
		{
			// Konto główne ważne do 2020-01-31 nie obowiązuje w lutym: domyślne jest konto pomocnicze bez
			// daty końca; w styczniu - główne; w walucie bez konta - brak (pusty obiekt).
			string glowne = "11" + nrBanku + "0000000000000001", pomocnicze = "11" + nrBanku + "0000000000000002";
			// Besides the account number and end date, the two accounts differ only in the ninth
			// argument, which is true for the main account.
			new XKontaBankowe("XFC", "TF1", "PL", nrBanku, glowne, null, true, "PLN", true, null, true, null, "TF1", new DateTime(2020, 1, 31), null, null, null).Dopisz();
			new XKontaBankowe("XFC", "TF1", "PL", nrBanku, pomocnicze, null, true, "PLN", false, null, true, null, "TF1", null, null, null, null).Dopisz();
			CntrlXKontaBankowe konta = new CntrlXKontaBankowe(CntrlXKontaBankowe.Slownik.XFirmaCechy, upr, "XFC", "TF1");

			// 1 Feb 2020 is after the main account's end, so the account without an end date is
			// chosen.
			Assert.Equal(pomocnicze, konta.DajDomysleKonto("XFC", "TF1", new DateTime(2020, 2, 1), "PLN").nrKonta);
			// On 15 Jan both accounts are valid and the main one is chosen. This overload takes no
			// currency.
			Assert.Equal(glowne, konta.DajDomysleKonto("XFC", "TF1", new DateTime(2020, 1, 15)).nrKonta);
			// With no EUR account an object still comes back, with nrKonta null.
			Assert.Null(konta.DajDomysleKonto("XFC", "TF1", new DateTime(2020, 1, 15), "EUR").nrKonta);
		}

		[Fact]
		public void JedenAktywnyPodmiotPoDopisaniuIUsunieciu()
		{
			CntrlDaneFirmy cntrl = new CntrlDaneFirmy(upr);
			XFirmaCechy pierwsza = Firma("TF1", true);
			cntrl.DopiszInt(pierwsza);
			XFirmaCechy druga = Firma("TF2", true);
			// Adding a second active subject clears the flag on the first.
			cntrl.DopiszInt(druga);
			Assert.False(XFirmaCechy.DajObiekt(okres, "XFC", "TF1").aktywny);
			Assert.Equal("TF2", CntrlDaneFirmy.DajDomyslneXFirmaCechy().syPodm);

			// Removing TF2, with TF1 as the second argument, leaves TF1 as the default and one
			// subject in the period.
			cntrl.Usun(druga, pierwsza);
			Assert.Equal("TF1", CntrlDaneFirmy.DajDomyslneXFirmaCechy().syPodm);
			Assert.Equal(1, cntrl.IlePodmiotow());
		}

		[Fact]
		public void ZmianaFirmyZapisujeWybranaMiejscowoscIPoczte()
		{
			// Cechy ogólne -> Zmień: miejscowość i poczta wybrane w oknie (MiastaComboBox) są zapisane i pokazane po
			// ponownym otwarciu okna (czytają je m.in. eksport przelewów list płac i nagłówki wydruków).
			XSlMiast miasto = new XSlMiast();
			// Next free number and a name containing the period, so the city belongs to this run.
			// The finally block below deletes it.
			miasto.nrMiasta = miasto.DajNumerKolejny(); miasto.nMiasta = "F21 Miasto " + okres; miasto.syKraj = "PL";
			miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(miasto.nMiasta); miasto.oper = "TESTER"; miasto.dataCzas = DateTime.Now;
			miasto.Dopisz();
			try
			{
				new CntrlDaneFirmy(upr).DopiszInt(Firma("F21F", true));
				List<string> pokazane = new List<string>();
				Form pierwszy = null;
				bool klikniete = false;
				Timer zegar = new Timer();
				zegar.Interval = 200;
				zegar.Tick += delegate
				{
					FrmDaneFirmyCechyOgolneDM dialog = Application.OpenForms.OfType<FrmDaneFirmyCechyOgolneDM>().FirstOrDefault(f => f.Visible);
					// dialog != pierwszy keeps the first dialog from being handled again on later
					// ticks while it is still visible.
					if (dialog != null && dialog != pierwszy)
					{
						List<MiastaComboBox> miasta = dialog.Controls.OfType<MiastaComboBox>().ToList();
						if (pierwszy == null)
						{
							pierwszy = dialog;
							// Every MiastaComboBox, town and post town, gets the new city; OK then
							// saves the firm.
							miasta.ForEach(m => m.SelectedValue = miasto.nrMiasta);
							dialog.Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick();
						}
						else
						{
							// This is the second dialog, opened by the second Zmień, showing what
							// was saved.
							pokazane = miasta.Select(m => m.SelectedText).ToList();
							dialog.Close();
						}
						return;
					}
					FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
					if (okno == null || klikniete) return;
					klikniete = true;
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					okno.BeginInvoke((Action)delegate
					{
						// The two clicks run one after the other: the second reopens the dialog
						// only after the first dialog has closed.
						Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Zmień").PerformClick();
						Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Zmień").PerformClick();
						okno.Close();
					});
				};
				zegar.Start();
				menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null);
				zegar.Dispose();

				// Two boxes, both showing the new city.
				Assert.Equal(new[] { miasto.nMiasta, miasto.nMiasta }, pokazane);
				XFirmaCechy zapisana = XFirmaCechy.DajObiekt(okres, "XFC", "F21F");
				Assert.Equal(miasto.nMiasta, XSlMiast.DajDaneMiejscowosci(zapisana.idMiejscowosc).NazwaMiasta);
				// The post town is stored as the city number itself.
				Assert.Equal(miasto.nrMiasta, zapisana.idPocztaMiejsc);
			}
			finally
			{
				// Removes the city even when an assertion fails; the firm rows go in Dispose,
				// through the period.
				baza.PolBezW("delete from XSlMiast where NrMiasta=@0", miasto.nrMiasta, DbType.Int16, 2);
			}
		}

		[Fact]
		public void MetryczkaPokazujeFirmeBezZaznaczeniaTekstu()
		{
			// Cechy ogólne -> Metryczka: okno metryczki pokazuje cechy podmiotu, a jego tekst nie jest cały zaznaczony.
			new CntrlDaneFirmy(upr).DopiszInt(Firma("F21F", true));
			string tekst = null;
			int zaznaczone = -1, tykniecia = 0;
			bool klikniete = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmDaneFirmyMetryczkaFirmy metryczka = Application.OpenForms.OfType<FrmDaneFirmyMetryczkaFirmy>().FirstOrDefault(f => f.Visible);
				if (metryczka != null)
				{
					// Reads on the third tick that finds the window visible, about 400 ms after it
					// is first seen.
					if (++tykniecia < 3) return;
					TextBox pole = metryczka.Controls.OfType<TextBox>().Single();
					tekst = pole.Text;
					// 0 means no text is selected.
					zaznaczone = pole.SelectionLength;
					metryczka.Close();
					return;
				}
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				if (okno == null || klikniete) return;
				klikniete = true;
				TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
				ToolStrip narzedzia = zakladki.TabPages[0].Controls.OfType<FrmDaneFirmyCechyOgolne>().Single().Controls.OfType<ToolStrip>().Single();
				okno.BeginInvoke((Action)delegate
				{
					// okno.Close runs only after PerformClick returns.
					narzedzia.Items.Cast<ToolStripItem>().Single(i => i.Text == "Metryczka").PerformClick();
					okno.Close();
				});
			};
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null);
			zegar.Dispose();

			Assert.Contains("syPodm: F21F", tekst);
			Assert.Equal(0, zaznaczone);
		}

		[Fact]
		public void MiejscowoscZOknaFirmySzukaWPodpisanymSlownikuIDopisujeZKrajem()
		{
			// Cechy ogólne -> Dopisz -> Miejscowość "+": słownik miejscowości z podpisanymi kolumnami, jego Dopisz otwiera okno
			// miejscowości z krajem Polska (lista krajów związana w projektancie z DataSet przez pole "XPanstwa.NaPL").
			bool dopisanyKraj = baza.PolBezW("insert into XPanstwa (SyKraj, NaPl) select 'PL', 'Polska' from dual where not exists (select 1 from XPanstwa where SyKraj='PL')") > 0;
			string[] naglowki = null;
			string kraj = null;
			bool otwarte = false, klikniete = false, dopisane = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlMiastDM miasto = Application.OpenForms.OfType<FrmXSlMiastDM>().FirstOrDefault(f => f.Visible);
				FrmXSlMiast slownik = Application.OpenForms.OfType<FrmXSlMiast>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmyCechyOgolneDM dialog = Application.OpenForms.OfType<FrmDaneFirmyCechyOgolneDM>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				// Windows are checked innermost first, because each one opens over the previous
				// one, which stays open: city dialog, city dictionary, firm dialog, main window.
				// The flags make each step happen once.
				if (miasto != null)
				{
					// cmbKraj is searched through nested controls.
					kraj = miasto.Controls.Find("cmbKraj", true).Single().Text;
					miasto.Close();
				}
				else if (slownik != null && !dopisane)
				{
					// Dopisz is posted so the tick returns before the city dialog opens. The
					// dictionary closes after that dialog has been closed.
					dopisane = true;
					naglowki = Ekran.Naglowki(slownik.Controls.Find("grid", true).Single());
					Button dopisz = slownik.Controls.OfType<Button>().Single(b => b.Text == "Dopisz");
					slownik.BeginInvoke((Action)delegate { dopisz.PerformClick(); slownik.Close(); });
				}
				else if (dialog != null && !dopisane && !klikniete)
				{
					// The "+" button btnAdd inside the first MiastaComboBox opens the city
					// dictionary.
					klikniete = true;
					Button plus = (Button)dialog.Controls.OfType<MiastaComboBox>().First().Controls.Find("btnAdd", true).Single();
					dialog.BeginInvoke((Action)delegate { plus.PerformClick(); dialog.Close(); });
				}
				else if (okno != null && !otwarte)
				{
					// Dopisz on the first tab opens the empty firm dialog; the main window closes
					// after that dialog.
					otwarte = true;
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					okno.BeginInvoke((Action)delegate { Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Dopisz").PerformClick(); okno.Close(); });
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null); }
			finally
			{
				zegar.Dispose();
				// Deletes PL only if this test inserted it.
				if (dopisanyKraj) baza.PolBezW("delete from XPanstwa where SyKraj='PL'");
			}

			// The dictionary grid's headers must be these captions.
			Assert.Equal(new[] { "Nr", "Miejscowość", "Kraj" }, naglowki);
			// Kraj shows the country name from XPanstwa.
			Assert.Equal("Polska", kraj);
		}

		[Fact]
		public void MiejscowoscWpisywanaWOknieFirmyZostajeWpisana()
		{
			// Cechy ogólne -> Dopisz -> Miejscowość: pierwsza litera otwiera listę miejscowości, a następna dopisuje się do
			// wpisanej (lista nie zastępuje wpisanego tekstu całą zaznaczoną nazwą).
			XSlMiast miasto = new XSlMiast();
			// The city's name begins with "L2", so both typed prefixes match an entry in the list.
			miasto.nrMiasta = miasto.DajNumerKolejny(); miasto.nMiasta = "L26 Miasto " + okres; miasto.syKraj = "PL";
			miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(miasto.nMiasta); miasto.oper = "TESTER"; miasto.dataCzas = DateTime.Now;
			miasto.Dopisz();
			string wpisane = null;
			bool otwarte = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmDaneFirmyCechyOgolneDM dialog = Application.OpenForms.OfType<FrmDaneFirmyCechyOgolneDM>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				if (dialog != null && wpisane == null)
				{
					// The inner ComboBox txtText of the town box, which receives the typed text.
					ComboBox lista = (ComboBox)dialog.Controls.OfType<MiastaComboBox>().First().Controls.Find("txtText", true).Single();
					lista.Focus();
					// Setting SelectedText inserts at the caret, as typing does. After "L" the
					// list may open, and "2" must be appended to it.
					lista.SelectedText = "L";
					lista.SelectedText = "2";
					wpisane = lista.Text;
					// Closes the drop-down list before the dialog is closed.
					lista.DroppedDown = false;
					dialog.Close();
				}
				else if (okno != null && !otwarte)
				{
					otwarte = true;
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					okno.BeginInvoke((Action)delegate { Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Dopisz").PerformClick(); okno.Close(); });
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null); }
			finally
			{
				zegar.Dispose();
				// The city is deleted even when the test fails.
				baza.PolBezW("delete from XSlMiast where NrMiasta=@0", miasto.nrMiasta, DbType.Int16, 2);
			}
			// The text must be exactly the two characters typed, not the full name of the matching
			// city.
			Assert.Equal("L2", wpisane);
		}
	}
}
