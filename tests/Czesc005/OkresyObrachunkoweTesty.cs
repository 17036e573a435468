// Okno okresów obrachunkowych firmy (006 FrmXOkresy) tak, jak je otwiera program (CntrlXOkresy.Szukaj,
// np. z GenerSQL): pokazuje okresy z bazy i zwraca wybrany. Lista modułów z licencją
// (CntrlXOkresy.licencje) zostaje w mocy: program bez licencji nie proponuje otwarcia ani zamknięcia
// okresu żadnego modułu z XModuly (tylko symbol NFK, który okno dopisuje zawsze), także modułu
// z otwartym okresem. Zadanie "Okresy obrachunkowe" pokazuje to okno do obsługi: dopisany w nim okres ma
// otwarty moduł XAD (CntrlOkresyObrachunkowe przez XInfra.dll), w którym "Dane firmy" → Działalności → Dopisz
// dopisuje firmie działalność z kodów PKD roku okresu; Usuń usuwa go razem z tym okresem modułu XAD.
// Test dopisuje własny okres, moduł i okres modułu (numery losowe) i usuwa je.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class OkresyObrachunkoweTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Random number in 30000..31999. nowy is the same number minus 10000 (20000..21999) and is
		/// used for the period the window tests add.
		/// </summary>
		readonly int okres;
		readonly string modul;
		readonly int nowy;
		/// <summary>
		/// The first of January of a year in 1760..1789; Dispose also deletes the PKD rows of that
		/// year.
		/// </summary>
		readonly DateTime odNowego;

		public OkresyObrachunkoweTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XOkresy.SetBaza(baza);
			XModuly.SetBaza(baza);
			XOkresyModuly.SetBaza(baza);
			CntrlXOkresy.SetBaza(baza);

			Random los = new Random();
			okres = 30000 + los.Next(2000);
			modul = "T" + los.Next(100000, 999999);
			nowy = okres - 10000;
			// przed każdym okresem: nowy okres nie ma poprzedniego, więc nic się do niego nie kopiuje
			odNowego = new DateTime(1760 + los.Next(30), 1, 1);
			// Clears rows left with these numbers and this symbol before adding new ones.
			Dispose();
			// A year in 2700..2899; the period runs from od to the day before the same date a year
			// later.
			DateTime od = new DateTime(2700 + los.Next(200), 1, 1);
			new XOkresy(okres, od, od.AddYears(1).AddDays(-1), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			new XModuly(modul, 0, 0, "Moduł testowy " + modul, 1, 0, 'A', DateTime.Now).Dopisz();
			// An open period of the test module in the test period; Dispose deletes it before the
			// module and the period.
			new XOkresyModuly(modul, okres, od.Year, 1, "O", "TESTER", DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "",
				XOkresyModuly.NullData, "TESTER", DateTime.Now).DopiszOtworz(upr);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XOkresyModuly where SymbolModulu=@0", modul, DbType.AnsiString, modul.Length);
			baza.PolBezW("delete from XModuly where SymbolModulu=@0", modul, DbType.AnsiString, modul.Length);
			baza.PolBezW("delete from XOkresy where OkresO=@0", okres, DbType.Int16, 2);
			baza.PolBezW("delete from XOkresyModuly where OkresO=@0", nowy, DbType.Int16, 2);
			baza.PolBezW("delete from XOkresy where OkresO=@0", nowy, DbType.Int16, 2);
			// Source rows of both periods, added and copied by
			// OtwarcieOkresuKopiujeZrodlaDanychKsiegowych.
			baza.PolBezW("delete from FKZrodloDanych where OkresO in (@0, @1)", okres, DbType.Int16, 2, nowy, DbType.Int16, 2);
			baza.PolBezW("delete from XFirmaCechy where OkresO=@0", nowy, DbType.Int16, 2);
			// PKD rows of the year of nowy, added by
			// DopisanyZMenuOkresOtwieraModulXADDlaDzialalnosciFirmy.
			foreach (string t in new[] { "XPKDPodmiot", "XPKD", "XPKDDzialy" })
				baza.PolBezW("delete from " + t + " where Rok=@0", odNowego.Year, DbType.Int16, 2);
		}

		static T Kontrolka<T>(Control c, string nazwa) where T : Control
		{
			// Find searches nested containers. Single fails if the name is missing or repeated,
			// and the cast fails on a wrong control type.
			return (T)c.Controls.Find(nazwa, true).Single();
		}

		[Fact]
		public void OknoOkresowBezLicencjiNieProponujeModulowIZwracaWybranyOkres()
		{
			// The licence list must be empty for the NFK-only assert below.
			Assert.Empty(CntrlXOkresy.licencje);
			string[] otworz = null, naglowki = null;
			// Starts true so Assert.False fails if the tick never read the button; the arrays
			// start null for the same reason.
			bool zamknij = true;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXOkresy okno = Application.OpenForms.OfType<FrmXOkresy>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// wybór wiersza okresu: pozycja listy okresów, za którą idzie pole numeru okresu
				BindingManagerBase lista = Kontrolka<TextBox>(okno, "txtOkres").DataBindings["Text"].BindingManagerBase;
				for (int i = 0; i < lista.Count; i++)
					if (Convert.ToInt32(((DataRowView)((CurrencyManager)lista).List[i])["OkresO"]) == okres)
						lista.Position = i;
				naglowki = Ekran.Naglowki(Kontrolka<Control>(okno, "dgMain"));
				otworz = Kontrolka<DropDownButton>(okno, "btnOtworz").Commands;
				zamknij = Kontrolka<DropDownButton>(okno, "btnZamknij").Enabled;
				// OK closes the window with the selected row, which Szukaj then returns.
				Kontrolka<Button>(okno, "btnOk").PerformClick();
			};
			zegar.Start();
			XOkresy wybrany = new CntrlXOkresy(upr).Szukaj(null, "test");
			zegar.Dispose();

			Assert.NotNull(wybrany);
			Assert.Equal(okres, wybrany.okresO);
			Assert.Equal("ROK TESTOWY", wybrany.opis);
			Assert.Equal(new[] { "NFK" }, otworz);
			Assert.Equal(new[] { "Okres", "Od dnia", "Do dnia", "Opis" }, naglowki.Take(4));
			Assert.False(zamknij);
		}

		[Fact]
		public void BezPrawaNowyOtwarcieOkresuModuluWylaczonePoWyborzeWiersza()
		{
			// Prawo NOWY (XX/ADMIN/XOKRESO) odebrane: przebudowa menu przy zmianie wiersza nie włącza "Otwórz".
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			prawa.Rows.Add("XX/ADMIN/XOKRESO/NOWY", "N");
			// Nullable, so Assert.False fails if the tick never ran.
			bool? otworz = null;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXOkresy okno = Application.OpenForms.OfType<FrmXOkresy>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				BindingManagerBase lista = Kontrolka<TextBox>(okno, "txtOkres").DataBindings["Text"].BindingManagerBase;
				for (int i = 0; i < lista.Count; i++)
					if (Convert.ToInt32(((DataRowView)((CurrencyManager)lista).List[i])["OkresO"]) == okres)
						lista.Position = i;
				otworz = Kontrolka<DropDownButton>(okno, "btnOtworz").Enabled;
				Kontrolka<Button>(okno, "btnOk").PerformClick();
			};
			zegar.Start();
			// Uses separate rights with NOWY denied and leaves the shared upr unchanged.
			new CntrlXOkresy(new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null)).Szukaj(null, "test");
			zegar.Dispose();

			Assert.False(otworz);
		}

		[Fact]
		public void DzialalnosciModuluBezOkresuOstrzegajaIDajaPusteSlownikiPKD()
		{
			// Słowniki PKD okna działalności firmy dla modułu bez okresu w okresie firmy: ostrzeżenie i puste listy.
			XPKD.SetBaza(baza);
			XPKDDzialy.SetBaza(baza);
			XOkresy biezacy = CntrlXOkresy.okresFirmy, bezModulu = new XOkresy();
			// Period nowy has no module period for modul; this test does not add it to XOkresy.
			bezModulu.okresO = nowy;
			List<string> komunikaty = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Records the title of each message form and closes it, so a message cannot block
				// GetDataDM.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) { komunikaty.Add(f.Text); f.Close(); }
			};
			DSXPKDPodmiotDM ds = new DSXPKDPodmiotDM();
			CntrlXOkresy.UstawOkresUzytkownika(bezModulu);
			zegar.Start();
			// The finally stops the timer and restores the user period even if GetDataDM throws.
			try { new CntrlXPKDPodmiot(CntrlXPKDPodmiot.Slownik.XFirmaCechy, upr, "XFC", "X", modul).GetDataDM(ds); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(biezacy); }

			// Exactly one warning, and neither PKD table got any rows.
			Assert.Single(komunikaty);
			Assert.Empty(ds.XPKD);
			Assert.Empty(ds.XPKDDzialy);
		}

		static Button Przycisk(Control c, string tekst)
		{
			// Checks direct child buttons first, then searches each child in turn. Texts compare
			// exactly, '&' included. Returns null when nothing matches.
			return c.Controls.OfType<Button>().FirstOrDefault(b => b.Text == tekst) ?? c.Controls.Cast<Control>().Select(k => Przycisk(k, tekst)).FirstOrDefault(b => b != null);
		}

		/// <summary>Po tyknięciu zegara (okno modalne nie może czekać w jego obsłudze): klika przycisk i robi resztę.</summary>
		static void Kliknij(Form okno, Button przycisk, Action potem)
		{
			// potem runs after PerformClick returns, that is after any modal window the click
			// opened has closed.
			okno.BeginInvoke((Action)delegate { przycisk.PerformClick(); potem(); });
		}

		[Fact]
		public void OtwarcieOkresuKopiujeZrodlaDanychKsiegowych()
		{
			// Kopiowanie tabel przy dopisaniu okresu: FKZrodloDanych przez NFK.dll (domena testów pod Mono ma bazę bez '/').
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			// Adds the '/' only when it is missing, so several tests in one run add it once.
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			// One active source row in the test period; KopiujTabele copies it into nowy.
			baza.PolBezW("insert into FKZrodloDanych (OkresO, SyDanych, SyZrodla, NzZrodla, Aktywne) values (@0, 'ZT', 'ZRT', 'Źródło testu', 1)", okres, DbType.Int16, 2);
			string bledy;
			int ile = new Infra.XInfra.OkresyObrachunkowe.KlasyUlotne.XInfraTabelaDoKopiowania("FKZrodloDanych", upr).KopiujTabele(okres, nowy, out bledy);
			Assert.Equal("", bledy);
			// One row copied and no error text.
			Assert.Equal(1, ile);
			Assert.Equal("Źródło testu", baza.PolDajStr("select NzZrodla from FKZrodloDanych where OkresO=@0 and SyDanych='ZT'", nowy, DbType.Int16, 2));
		}

		[Fact]
		public void OkresDopisanyWOknieDajeSieUsunac()
		{
			// Dopisanie okresu szuka XInfra.dll pod BaseDirectory; domena testów pod Mono ma bazę bez końcowego '/'.
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXOkresy).Assembly);
			menu.Inicjuj();
			List<string> komunikaty = new List<string>();
			string[] poDopisaniu = null, poUsunieciu = null;
			bool klikniete = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				// Message boxes are found as forms whose type is declared inside MessageBox; their
				// text is read from the private msgbox_text field.
				foreach (Form m in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
				{
					object tresc = m.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m);
					// Only the delete confirmation is answered Yes. Any other message is recorded
					// and closed, and that fails Assert.Empty.
					if ((string)tresc == "Czy usunąć wskazaną pozycję?")
						m.DialogResult = DialogResult.Yes;
					else
					{
						komunikaty.Add(m.Text + ": " + tresc);
						m.Close();
					}
					// Handles one message per tick; windows are handled on later ticks.
					return;
				}
				// The last visible top-level form is taken as the window on top.
				Form dialog = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.TopLevel).LastOrDefault();
				if (dialog != null && dialog.Text == "Dopisanie okresu obrachunkowego")
				{
					// The first text box gets the period number; the first two pickers get the
					// start and end of the year of odNowego.
					dialog.Controls.OfType<TextBox>().First().Text = nowy.ToString();
					DateTimePicker[] daty = dialog.Controls.OfType<DateTimePicker>().ToArray();
					daty[0].Value = odNowego;
					daty[1].Value = odNowego.AddYears(1).AddDays(-1);
					Przycisk(dialog, "&Ok").PerformClick();
				}
				else if (dialog is FrmXOkresy && !klikniete)
				{
					// klikniete keeps Dopisz from being posted again while the adding dialog is
					// open over FrmXOkresy.
					klikniete = true;
					Control siatka = Kontrolka<Control>(dialog, "dgMain");
					// Adds the period, reads the rows, then deletes; the message branch confirms
					// the delete. The rows after deleting are read once Delete returns.
					Kliknij(dialog, Kontrolka<Button>(dialog, "btnAdd"), delegate
					{
						poDopisaniu = Ekran.Wiersze(siatka);
						Kliknij(dialog, Kontrolka<Button>(dialog, "btnDel"), delegate
						{
							poUsunieciu = Ekran.Wiersze(siatka);
							dialog.Close();
						});
					});
				}
			};
			try
			{
				zegar.Start();
				menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXOkresy) && p.Opis == "Okresy obrachunkowe"), null);
			}
			finally
			{
				zegar.Dispose();
			}

			Assert.Empty(komunikaty);
			// Rows from Ekran.Wiersze are matched by the period number followed by '|'.
			Assert.Contains(poDopisaniu, w => w.StartsWith(nowy + "|"));
			Assert.DoesNotContain(poUsunieciu, w => w.StartsWith(nowy + "|"));
			// Deleting the period also removed its module periods.
			Assert.Equal(0, baza.PolDajInt("select count(*) from XOkresyModuly where OkresO=@0", nowy, DbType.Int16, 2));
		}

		[Fact]
		public void DopisanyZMenuOkresOtwieraModulXADDlaDzialalnosciFirmy()
		{
			upr.SetBaza(baza);
			// Dopisanie okresu szuka XInfra.dll pod BaseDirectory; domena testów pod Mono ma bazę bez końcowego '/'.
			AppDomainSetup folder = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			if (!folder.ApplicationBase.EndsWith("/")) folder.ApplicationBase += "/";
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXOkresy).Assembly);
			menu.Inicjuj();
			// Saved so the finally can restore the user period changed below.
			XOkresy biezacy = CntrlXOkresy.okresFirmy;
			List<string> komunikaty = new List<string>();
			string[] dzialalnosci = null;
			bool klikniete = false, wybrano = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				Form[] okna = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.TopLevel).ToArray();
				Form dialog = okna.LastOrDefault();
				if (dialog != null && dialog.Text == "Dopisanie okresu obrachunkowego")
				{
					dialog.Controls.OfType<TextBox>().First().Text = nowy.ToString();
					DateTimePicker[] daty = dialog.Controls.OfType<DateTimePicker>().ToArray();
					daty[0].Value = odNowego;
					daty[1].Value = odNowego.AddYears(1).AddDays(-1);
					Przycisk(dialog, "&Ok").PerformClick();
				}
				else if (dialog != null && dialog.Text == "Działalność PKD - dopisanie" && !wybrano)
				{
					wybrano = true;
					ComboBox pkd = dialog.Controls.OfType<ComboBox>().Single();
					pkd.SelectedValue = "62.01";
					// Chooses OK only when 62.01 is in the list; otherwise Anuluj, and the final
					// assert fails on the missing row.
					Kliknij(dialog, Przycisk(dialog, pkd.SelectedIndex < 0 ? "&Anuluj" : "&OK"), delegate { });
				}
				else if (dialog is FrmXOkresy && !klikniete)
				{
					klikniete = true;
					// Adds the period and closes FrmXOkresy as soon as Dopisz returns, which ends
					// the first Wywolaj.
					Kliknij(dialog, Kontrolka<Button>(dialog, "btnAdd"), dialog.Close);
				}
				else if (dialog is Infra.XInfra.DaneFirmy.FrmDaneFirmy && !klikniete)
				{
					// The flag is reset before the second Wywolaj, so this branch runs once, for
					// Dane firmy.
					klikniete = true;
					TabControl zakladki = Kontrolka<TabControl>(dialog, "tabControl1");
					zakladki.SelectedTab = zakladki.TabPages.Cast<TabPage>().Single(t => t.Text == "Działalności");
					Kliknij(dialog, Przycisk(zakladki.SelectedTab, "&Dopisz"), delegate
					{
						// Reads the PKD grid in the Działalności tab after Dopisz returns.
						dzialalnosci = Ekran.Wiersze(zakladki.SelectedTab.Controls.OfType<FrmXPKDPodmiot>().Single().Controls.OfType<DataGridView>().Single());
						dialog.Close();
					});
				}
			};
			try
			{
				using (Ekran.ZamykajKomunikaty(komunikaty))
				{
					zegar.Start();
					// First call: adds period nowy through the window.
					menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXOkresy) && p.Opis == "Okresy obrachunkowe"), null);
					// kody PKD roku okresu, jak je wpisują dane instalacyjne, i firma okresu
					baza.PolBezW("insert into XPKDDzialy (Rok, SyPKDDzial, NaPKDDzial) values (@0, 62, 'Informatyka')", odNowego.Year, DbType.Int16, 2);
					baza.PolBezW("insert into XPKD (Rok, SyPKD, NaPKD, SyPKDDzial) values (@0, '62.01', 'Programowanie', 62)", odNowego.Year, DbType.Int16, 2);
					XOkresy o = new XOkresy();
					o.okresO = nowy;
					// Makes nowy the user period, so Dane firmy works on it.
					CntrlXOkresy.UstawOkresUzytkownika(o);
					XFirmaCechy f = new XFirmaCechy();
					f.okresO = nowy; f.sySlow = "XFC"; f.syPodm = "TF1"; f.naSkrFirmy = "Firma TF1"; f.aktywny = true;
					// Adds a firm in period nowy; Dispose deletes it from XFirmaCechy.
					new Infra.XInfra.DaneFirmy.CntrlDaneFirmy(upr).DopiszInt(f);
					klikniete = false;
					// Second call: the FrmDaneFirmy branch of the tick adds the activity and reads
					// the rows.
					menu.Wywolaj(menu.DajPozycje().Single(p => p.Opis == "Dane firmy"), null);
				}
			}
			finally
			{
				zegar.Dispose();
				CntrlXOkresy.UstawOkresUzytkownika(biezacy);
			}

			Assert.Empty(komunikaty);
			// Each row is cut just after its last '|', dropping the final column, so only year,
			// code and name are compared; a 1775 row gives "1775|62.01|Programowanie|".
			Assert.Equal(new[] { odNowego.Year + "|62.01|Programowanie|" }, dzialalnosci.Select(w => w.Substring(0, w.LastIndexOf('|') + 1)));
		}
	}
}
