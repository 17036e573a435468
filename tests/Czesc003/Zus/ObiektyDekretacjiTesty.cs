// Okna obiektów dekretacji list płac do FK (nic w częściach ich nie otwiera, więc test woła je wprost): okno dopisania
// zapisuje obiekt z kodem klucza zaliczania i przepisuje schematy okresu; okno modyfikacji zapisuje odznaczony rozdzielnik kosztów; wydruk daje wypełnione pola trzech
// podraportów (obiekty dekretacji, pozycje VAT, grupy kosztów) przez zastępstwo C1Report, pod nagłówkiem aktywnej firmy.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Opens the dekretacja object windows directly with a period private to the test. A Windows
	/// Forms timer waits for each window to become visible, fills or unticks a control, presses OK
	/// and closes the window if it is still open. The tests then check the rows written to
	/// XSlObiektyDekretacjiKP and KPFK_Schematy. The print test fills DSKP_FK_Obiekty_Dekretacji in
	/// memory and sets a temporary user period with its own XFirmaCechy row. It confirms the
	/// parameter dialog, renders the preview and searches the rendered text. Each test deletes its
	/// rows and restores state in finally.
	/// </summary>
	[Collection("Czesc003")]
	public class ObiektyDekretacjiTesty
	{
		readonly Uprawnienia upr;
		/// <summary>
		/// "T" plus six digits, for example T482913: seven characters, within the declared size of
		/// 10.
		/// </summary>
		readonly string klucz = "T" + new Random().Next(100000, 999999);

		public ObiektyDekretacjiTesty()
		{
			DostepBd baza = Baza.Dostep();
			// The permission table has columns but no rows.
			upr = new Uprawnienia(new DataTable { Columns = { "Permission", "Given" } }, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(CntrlKP_FK_Obiekty_Dekretacji).Assembly).Inicjuj();
		}

		[Fact]
		public void DopisanieZapisujeObiektISchematOkresu()
		{
			DostepBd baza = Baza.Dostep();
			// Periods 20000–29999 fit the Int16 parameter, whose maximum is 32767.
			int okres = new Random().Next(20000, 30000);
			// The settlement key the window's pskKodZal field refers to; it must exist before the
			// window opens.
			baza.PolBezW("insert into KPSlKlZal (KodKlucza, NazwaSkr) values (@0, 'Klucz testu')", klucz, DbType.AnsiString, 10);
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// The timer stops as soon as the window is visible, so its fields are filled
				// exactly once.
				FrmKP_FK_Obiekty_DekretacjiKPDM f = Application.OpenForms.OfType<FrmKP_FK_Obiekty_DekretacjiKPDM>().FirstOrDefault(o => o.Visible);
				if (f == null) return;
				zegar.Stop();
				f.Controls.Find("pskKodZal", true).Single().Text = klucz;
				((Button)f.Controls.Find("btnOK", true).Single()).PerformClick();
				// If OK leaves the window open, closing it lets Dopisz return instead of blocking
				// the test.
				if (f.Visible) f.Close();
			};
			zegar.Start();
			try
			{
				// Dopisz blocks until the window closes; a non-null result means something was
				// saved.
				using (FrmKP_FK_Obiekty_DekretacjiKPDM f = new FrmKP_FK_Obiekty_DekretacjiKPDM(new CntrlKP_FK_Obiekty_Dekretacji(upr, okres, 'P'), upr))
					Assert.NotNull(f.Dopisz(null));
				Assert.Equal(klucz, baza.PolDajStr("select KodKlucza from XSlObiektyDekretacjiKP where OkresO=@0 and RejestrLP='P'", okres, DbType.Int16, 2));
				// The period's schema row must carry the same key as the saved object.
				Assert.Equal(klucz, baza.PolDajStr("select KodKlucza from KPFK_Schematy where OkresO=@0 and RejestrLP='P'", okres, DbType.Int16, 2));
			}
			finally
			{
				zegar.Dispose();
				// Both tables are cleared by period whether the test passed or not.
				foreach (string t in new[] { "XSlObiektyDekretacjiKP", "KPFK_Schematy" })
					baza.PolBezW("delete from " + t + " where OkresO=@0", okres, DbType.Int16, 2);
				baza.PolBezW("delete from KPSlKlZal where KodKlucza=@0", klucz, DbType.AnsiString, 10);
			}
		}

		[Fact]
		public void ModyfikacjaOdznaczaRozdzielnikKosztow()
		{
			// Obiekt zapisany z rozdzielnikiem kosztów (wzór konta Wn): w oknie modyfikacji rozdzielnik odznaczony, OK:
			// obiekt zapisany bez rozdzielnika i bez wzoru.
			DostepBd baza = Baza.Dostep();
			int okres = new Random().Next(20000, 30000);
			baza.PolBezW("insert into KPSlKlZal (KodKlucza, NazwaSkr) values (@0, 'Klucz testu')", klucz, DbType.AnsiString, 10);
			// Stored with a cost distributor and an account pattern, so the modify window starts
			// with the box ticked.
			Infra.XInfra.XKP.Dziedzinowa.XSlObiektyDekretacjiKP ent = new Infra.XInfra.XKP.Dziedzinowa.XSlObiektyDekretacjiKP(okres, 'P', 1, klucz, false, false, "", "", "", true, "4*", "", "TEST", DateTime.Now);
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				FrmKP_FK_Obiekty_DekretacjiKPDM f = Application.OpenForms.OfType<FrmKP_FK_Obiekty_DekretacjiKPDM>().FirstOrDefault(o => o.Visible);
				if (f == null) return;
				// Stopping first means the untick and OK run only once, even though the window may
				// stay open for one more tick.
				zegar.Stop();
				((CheckBox)f.Controls.Find("chkRozdzielnik", true).Single()).Checked = false;
				((Button)f.Controls.Find("btnOK", true).Single()).PerformClick();
				if (f.Visible) f.Close();
			};
			zegar.Start();
			try
			{
				// The entity is written before the window opens, because Modyfikuj edits an
				// existing row.
				ent.Dopisz();
				using (FrmKP_FK_Obiekty_DekretacjiKPDM f = new FrmKP_FK_Obiekty_DekretacjiKPDM(new CntrlKP_FK_Obiekty_Dekretacji(upr, okres, 'P'), upr))
					Assert.NotNull(f.Modyfikuj(ent, null));
				// Rows[0] assumes the modified row still exists for this period and register.
				DataRow r = baza.PolDajDT_DA("select RozdzielnikKosztow, KontoKosztowWNWzor from XSlObiektyDekretacjiKP where OkresO=@0 and RejestrLP='P'", okres, DbType.Int16, 2).Rows[0];
				Assert.False(Convert.ToBoolean(r[0]));
				// Trim lets a padded empty value compare equal to "".
				Assert.Equal("", Convert.ToString(r[1]).Trim());
			}
			finally
			{
				zegar.Dispose();
				foreach (string t in new[] { "XSlObiektyDekretacjiKP", "KPFK_Schematy" })
					baza.PolBezW("delete from " + t + " where OkresO=@0", okres, DbType.Int16, 2);
				baza.PolBezW("delete from KPSlKlZal where KodKlucza=@0", klucz, DbType.AnsiString, 10);
			}
		}

		[Fact]
		public void WydrukDajePodrapotyObiektowVatIGrup()
		{
			// Nagłówek: aktywna firma okresu (własnego okresu testu) z adresem i data wydruku w kulturze polskiej.
			DostepBd baza = Baza.Dostep();
			// The current company period is saved and put back in finally, so later tests see the
			// same period.
			Infra.XInfra.XOkresy poprzedni = Infra.XInfra.CntrlXOkresy.okresFirmy;
			// Range 30000–31999 keeps this period apart from the 20000–29999 range of the other
			// two tests.
			int okres = new Random().Next(30000, 32000);
			Infra.XInfra.CntrlXOkresy.UstawOkresUzytkownika(new Infra.XInfra.XOkresy { okresO = okres });
			baza.PolBezW("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, NaFirmy1, KodPoczt, Ulica, NrDomu, Aktywny) values (@0, 'XFC', 'TF', 'Firma T', 'Firma Testowa', '00-950', 'Prosta', '1', 1)",
				okres, DbType.Int16, 2);
			DSKP_FK_Obiekty_Dekretacji ds = new DSKP_FK_Obiekty_Dekretacji();
			// The object, VAT and cost-group rows share klucz, so each subreport can be found by
			// the key alone.
			ds.XSlObiektyDekretacjiKP.AddXSlObiektyDekretacjiKPRow(1, klucz, "401-01", "231-01", "", "PP");
			ds.XSlObiektyDekretacjiKP_VAT.AddXSlObiektyDekretacjiKP_VATRow(klucz, "V23");
			ds.GrupyIKoszty.AddGrupyIKosztyRow(1, "Produkcja", 1, klucz, "Koszty testu");
			string[] wydruk = null;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// The parameter dialog is matched by type name; setting DialogResult closes it as
				// if OK were pressed. If neither window shows up within 61 ticks, about 18
				// seconds, all forms are closed so Drukuj returns, and wydruk stays null.
				Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
				Wydruki.Prezentacja.FrmWydruk podglad = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault(f => f.Visible);
				if (parametry != null)
					parametry.DialogResult = DialogResult.OK;
				else if (podglad != null)
				{
					zegar.Stop();
					// Render is called before Tekst is read, so the text lines exist.
					podglad.RaportGlowny.Render();
					wydruk = podglad.RaportGlowny.Tekst.ToArray();
					podglad.Close();
				}
				else if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
			};
			zegar.Start();
			try
			{
				// The controller gets period 1 and register 'P'; the header firm comes from the
				// user period set above.
				using (FrmKP_FK_Obiekty_Dekretacji_Wydruk f = new FrmKP_FK_Obiekty_Dekretacji_Wydruk(new CntrlKP_FK_Obiekty_Dekretacji(upr, 1, 'P'), upr))
					f.Drukuj(new BindingSource(ds, "XSlObiektyDekretacjiKP"), new BindingSource(ds, "XSlObiektyDekretacjiKP_VAT"), new BindingSource(ds, "GrupyIKoszty"), ds);
			}
			finally
			{
				zegar.Dispose();
				baza.PolBezW("delete from XFirmaCechy where OkresO=@0", okres, DbType.Int16, 2);
				Infra.XInfra.CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
			}

			// Null means the preview never appeared before the timer gave up.
			Assert.NotNull(wydruk);
			Assert.Contains(wydruk, l => l.Contains("Firma Testowa"));
			Assert.Contains(wydruk, l => l.Contains("Prosta 1, 00-950"));
			Assert.Contains(wydruk, l => l.Contains("Data wydruku: " + DateTime.Now.ToString("dd.MM.yyyy")));
			// One line must carry the key with both accounts and the register code.
			Assert.Contains(wydruk, l => l.Contains(klucz) && l.Contains("401-01") && l.Contains("231-01") && l.Contains("PP"));
			Assert.Contains(wydruk, l => l.Contains(klucz) && l.Contains("V23"));
			Assert.Contains(wydruk, l => l.Contains("Produkcja") && l.Contains("Koszty testu"));
		}
	}
}
