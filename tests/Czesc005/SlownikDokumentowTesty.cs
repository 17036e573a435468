// Test zadania "Słownik dokumentów" (CntrlXSDok.PokazSlownik): start programu (MenuProgramu) uruchamia
// zadanie, okno FrmXSDok pokazuje typy dokumentów okresu z nazwą operacji (XParDok) i opisem działania; oraz
// reguły typu dokumentu: działanie zapisane jako funkcja przychodu / rozchodu / specjalna wraca tym samym
// opisem (też w oknie zmiany), autogenerowanie tylko dla zwiększenia przy operacjach przesunięcia i zużycia. Test używa własnego
// okresu i usuwa swoje wiersze na końcu;
// dopisanie w bieżącym okresie firmy podaje operacje, które zna kod (wiersze XParDok schematu). Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// Checks document types both through their window and through CntrlXSDok directly. The
	/// constructor sets the user to the fixed period 9738, clears that period, and stores two
	/// XParDok operations and one XSDok type, MM. Dispose removes them and restores the earlier
	/// period. OknoTypuDokumentu opens the list window through the menu, invokes a non-public list
	/// action by reflection, and hands the caller a field reader for the detail form that opens.
	/// The current-period test switches instead to the period whose date range contains today.
	/// </summary>
	[Collection("Okna")]
	public class SlownikDokumentowTesty : IDisposable
	{
		const int OkresTestu = 9738;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Captured by the field initializer, before the constructor changes the period.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		public SlownikDokumentowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			XSDok.SetBaza(baza);
			XSDok.SetUprawnienia(upr);
			UstawOkres();
			Usun();
			// The single parameter fills @0 in both rows. PRZMAG has Przych and Rozch set to 1,
			// PRODUK only Przych. Only PRZMAG gets a document type below.
			baza.PolBezW("insert into XParDok (OkresO, SyOperacji, NaOperacji, Przych, Rozch, Specj, Aktywny) values (@0, 'PRZMAG', 'Przesunięcie między magazynami', 1, 1, 0, 1), (@0, 'PRODUK', 'Produkcja', 1, 0, 0, 1)", OkresTestu, DbType.Int16, 2);
			// A blank przychFun with rozchFun '+' is the combination the window later shows as
			// Zwiększa rozchody. The auto field stores the AutoMagazyny code, and the change test
			// expects chkAuto checked for it.
			new XSDok { okresO = OkresTestu, syDok = "MM", naDok = "Przesunięcie", symbolModulu = "NEM", syOperacji = "PRZMAG", przychFun = ' ', rozchFun = '+', specj = false, auto = CntrlXSDok.AutoMagazyny, aktywny = true }.Dopisz();
		}

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			baza.PolBezW("delete from XSDok where OkresO=@0", OkresTestu, DbType.Int16, 2);
			baza.PolBezW("delete from XParDok where OkresO=@0", OkresTestu, DbType.Int16, 2);
		}

		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void ZadanieZMenuPokazujeTypyDokumentowZDzialaniem()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSDok).Assembly);
			menu.Inicjuj();
			// Set again after Inicjuj, so period 9738 is the one in force when the window opens,
			// whatever Inicjuj leaves behind.
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSDok));
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSDok okno = Application.OpenForms.OfType<FrmXSDok>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["SyDok"].Value + "/" + r.Cells["NaOperacji"].Value + "/" + r.Cells["DzialanieOpis"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Exactly one row: MM is the only type stored in the period, and PRODUK without a type
			// adds none.
			Assert.Equal(new[] { "MM/Przesunięcie między magazynami/Zwiększa rozchody" }, wiersze.ToArray());
		}

		[Fact]
		public void DzialanieIAutogenerowanieTypuDokumentu()
		{
			CntrlXSDok cntrl = CntrlXSDok.DajUchwyt(upr);
			char przych, rozch;
			bool specj;
			// A round trip: the description is split into przych, rozch and specj, then turned
			// back into a description, which must be the same.
			cntrl.UstalParametryDzialania(CntrlXSDok.PrzychZmniejszaPrzychodyOpis, out przych, out rozch, out specj);
			Assert.Equal(CntrlXSDok.PrzychZmniejszaPrzychodyOpis, cntrl.DajDzialanieOpis(new XSDok { przychFun = przych, rozchFun = rozch, specj = specj }));
			// All three blank matches no description and throws.
			Assert.Throws<ArgumentException>(() => cntrl.DajDzialanieOpis(new XSDok { przychFun = ' ', rozchFun = ' ', specj = false }));

			// Reads the PRZMAG row stored for period 9738, which has both flags set.
			DocumentParameter przesuniecie = DocumentParameter.GetByKey(OkresTestu, "PRZMAG");
			// Auto-generation is allowed when the operation increases expenses but not when it
			// decreases them.
			Assert.True(cntrl.CzyMozliwaAutoGeneracja(CntrlXSDok.RozchZwiekszaRozchodyOpis, przesuniecie));
			Assert.False(cntrl.CzyMozliwaAutoGeneracja(CntrlXSDok.RozchZmniejszaRozchodyOpis, przesuniecie));
			Assert.Equal(CntrlXSDok.AutoMagazyny, cntrl.DajKodAutogenerowania("PRZMAG"));
		}

		/// <summary>"Słownik dokumentów" z menu (okres ustawiony po starcie menu), w nim Dopisz albo Zmień; czytaj odczytuje pola
		/// otwartego okna typu dokumentu.</summary>
		void OknoTypuDokumentu(string akcja, Action okres, Action<Func<string, Control>> czytaj)
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSDok).Assembly);
			menu.Inicjuj();
			okres();
			// Two timers: zegar waits for the list window, zegarDM for the detail form that the
			// list action opens.
			Timer zegar = new Timer { Interval = 200 }, zegarDM = new Timer { Interval = 200 };
			zegarDM.Tick += delegate
			{
				FrmXSDokDM dm = Application.OpenForms.OfType<FrmXSDokDM>().FirstOrDefault(f => f.Visible);
				if (dm == null) return;
				zegarDM.Stop();
				// The reader looks up a non-public instance field by name, declared on FrmXSDokDM
				// itself. GetField does not return private fields of base types, and an unknown
				// name yields null, so GetValue then throws.
				czytaj(n => (Control)typeof(FrmXSDokDM).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dm));
				dm.Close();
			};
			zegar.Tick += delegate
			{
				FrmXSDok okno = Application.OpenForms.OfType<FrmXSDok>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Stopped before the invoke: the list window stays visible, and a later tick would
				// otherwise run the action again.
				zegar.Stop();
				// zegarDM starts before the synchronous Invoke, so it can find the detail form
				// while the invoked action is still running.
				zegarDM.Start();
				// The method is looked up on the generic base FrmXSlownikLista<XSDok>, so akcja
				// must name a non-public instance method declared there.
				typeof(FrmXSlownikLista<XSDok>).GetMethod(akcja, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(okno, null);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSDok)), null); }
			finally { zegar.Dispose(); zegarDM.Dispose(); }
		}

		[Fact]
		public void ZmianaPokazujeZapisaneDzialanie()
		{
			string dzialanie = null;
			// Builds operation text/action text/auto checked. For the MM row this must be the
			// PRZMAG name, the Zwiększa rozchody description and True.
			OknoTypuDokumentu("Zmien", UstawOkres, pole => dzialanie = pole("cmbOperacja").Text + "/" + pole("cmbDzialanie").Text + "/" + ((CheckBox)pole("chkAuto")).Checked);
			Assert.Equal("Przesunięcie między magazynami/" + CntrlXSDok.RozchZwiekszaRozchodyOpis + "/True", dzialanie);
		}

		[Fact]
		public void DopisanieWOkresieFirmyPodajeOperacjeKodu()
		{
			XOkresy biezacy = new XOkresy();
			// Picks the period whose DataOd..DataDo range contains today; the rows stored in
			// period 9738 play no part here.
			biezacy.okresO = baza.PolDajInt("select OkresO from XOkresy where DataOd<=CURDATE() and DataDo>=CURDATE()");
			List<string> operacje = new List<string>();
			OknoTypuDokumentu("Dopisz", () => CntrlXOkresy.UstawOkresUzytkownika(biezacy), pole => { ComboBox cmb = (ComboBox)pole("cmbOperacja"); foreach (object o in cmb.Items) operacje.Add(cmb.GetItemText(o)); });
			// The window's combo items must include all seven codes; extra items are allowed.
			Assert.Superset(new HashSet<string> { "PRZMAG", "PRZFIL", "PRZSTO", "ZUZWYP", "ZUZBHP", "ZUZWEW", "PRODUK" }, new HashSet<string>(operacje));
		}
	}
}
