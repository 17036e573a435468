// Test zadania "KPEKP Elektroniczna karta pracy - okno wyboru osób" części 003 (CtrlKPEKP.OknoWyboruOsobKPEKP): menu programu
// otwiera okno wyboru osób karty pracy, które pokazuje pracowników rejestru kadrowego (XKP), wśród nich osobę testu.
// Wiersz własny testu: osoba XKP o losowym numerze i nazwisku. Okno potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
// Oraz wydruk absencji osoby za rok (przycisk Drukuj okna absencji, KPEKP_Absencje_Druk): z kodem i bez kodu absencji.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KartaPracyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int nrEwid = 960000 + new Random().Next(30000);
		readonly string nazwisko = "T9K" + Guid.NewGuid().ToString("N").Substring(0, 10);

		public KartaPracyTesty()
		{
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = nazwisko, imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPAbsenc where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XSlSkPl where KodSkl in ('T9KU', 'T9KC')");
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			return upr;
		}

		[Fact]
		public void OknoZMenuPokazujePracownikowRejestru()
		{
			Uprawnienia upr = Prawa();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			string tytul = null;
			bool jest = false;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible);
				if (okno == null) { if (++tykniecia > 60) zegar.Stop(); return; }
				zegar.Stop();
				tytul = okno.Text;
				jest = ((BindingSource)okno.GridOknoWyboruKP.DataSource).Cast<DataRowView>().Any(v => Convert.ToString(v["Nazwisko"]) == nazwisko);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal("INFRA Elektroniczna karta czasu pracy", tytul);
			Assert.True(jest);
		}

		/// <summary>
		/// Wydruk absencji okna absencji karty pracy (przycisk Drukuj): absencje osoby w roku z nazwą składnika; z kodem
		/// absencji tylko absencje tego kodu, bez kodu - wszystkie absencje roku.
		/// </summary>
		[Fact]
		public void WydrukAbsencjiRokuZKodemIBezKodu()
		{
			Uprawnienia upr = Prawa();
			new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly).Inicjuj();
			baza.PolBezW("insert into XSlSkPl (KodSkl, NazwaSkr) values ('T9KU', 'Urlop testowy'), ('T9KC', 'Choroba testowa')");
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, KodAbsencji, DataOd, DataDo, DniKalend) values "
				+ "('1', @0, 1, 'K1', 'T9KU', '2031-03-02', '2031-03-04', 3), ('1', @0, 2, 'K1', 'T9KC', '2031-12-30', '2032-01-05', 7), ('1', @0, 3, 'K1', 'T9KU', '2030-05-04', '2030-05-04', 1)",
				nrEwid, DbType.Int32, 4);
			Timer zegar = new Timer { Interval = 200 };
			int tykniecia = 0;
			zegar.Tick += delegate
			{
				Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
				if (parametry != null) parametry.DialogResult = DialogResult.OK;
				foreach (Form podglad in Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().ToArray()) podglad.Close();
				if (++tykniecia > 100) zegar.Stop();
			};
			zegar.Start();
			KPEKP_Absencje_Druk zKodem, wszystkie;
			try
			{
				zKodem = new KPEKP_Absencje_Druk(upr, "XKP", nrEwid, 2031, nazwisko + " Ewa", "T9KU", null);
				wszystkie = new KPEKP_Absencje_Druk(upr, "XKP", nrEwid, 2031, nazwisko + " Ewa", "", null);
			}
			finally { zegar.Dispose(); }

			Assert.Equal("Urlop testowy", Assert.Single(zKodem.Pozycje.Rows.Cast<DataRow>())["NazwaAbsencji"]);
			Assert.Equal(new[] { "T9KU", "T9KC" }, wszystkie.Pozycje.Rows.Cast<DataRow>().Select(r => (string)r["KodAbsencji"]).ToArray());
			Assert.Equal(nazwisko, wszystkie.Dane.XKOP.Single().Nazwisko);
		}
	}
}
