// Test słownika komórek organizacyjnych (KPSlKOrg), z którego biorą komórki okna wyboru osób,
// zestawienia absencji i statystyki: obszar słownika daje tylko swoje komórki, wg kodu, a klucz
// obiektu (obszar i kod) wskazuje komórkę; zadanie "Słownik komórek organizacyjnych z pełną obsługą"
// (CtrlKPSlKOrg) pokazuje komórki obszaru XSK i zapisuje nowe. Wiersze własne testu: obszary 'T9A', 'T9B',
// kody 'T9K..' obszaru XSK. Okno potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KomorkiOrganizacyjneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Removes both test areas and every XSK code with the T9K prefix. That includes T9K02,
		/// which the window test saves.
		/// </summary>
		void Usun() { baza.PolBezW("delete from KPSlKOrg where SySlow in ('T9A', 'T9B') or (SySlow='XSK' and Kod like 'T9K%')"); }

		public KomorkiOrganizacyjneTesty()
		{
			Usun();
			// KPSlKOrg keeps its database in a static field, so the field must be set before the
			// Dopisz calls below.
			KPSlKOrg.SetBaza(baza);
			KPSlKOrg.SetUprawnienia(null);
			// K20 is added before K10, so the expected order K10, K20 shows that the area is
			// sorted by code and not by insertion order.
			new KPSlKOrg("T9A", "K20", "Dział płac", "Płace", "", "TEST", DateTime.Now).Dopisz();
			new KPSlKOrg("T9A", "K10", "Dział kadr", "Kadry", "", "TEST", DateTime.Now).Dopisz();
			// T9B has its own K10. The key is area plus code, so asking for area T9A must not
			// return this row.
			new KPSlKOrg("T9B", "K10", "Magazyn", "Magazyn", "", "TEST", DateTime.Now).Dopisz();
			new KPSlKOrg("XSK", "T9K01", "Dział testów", "Testy", "", "TEST", DateTime.Now).Dopisz();
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ObszarSlownikaDajeSwojeKomorkiWgKodu()
		{
			// SymbolIOpis joins the code with the short name: "Kadry", not "Dział kadr".
			Assert.Equal(new[] { "K10 Kadry", "K20 Płace" }, KPSlKOrg.DajObszarSlownikaSkrot("T9A").Select(s => s.SymbolIOpis).ToArray());

			DataSet ds = KPSlKOrg.DajObszarSlownika("T9B", new DataSet());
			// Find with two values works because the table's key is (SySlow, Kod).
			Assert.Equal("Magazyn", ds.Tables["KPSlKOrg"].Rows.Find(new object[] { "T9B", "K10" })["Nazwa"]);

			KPSlKOrg k = KPSlKOrg.DajObiekt("T9A", "K20");
			k.nazwa = "Dział płac i wynagrodzeń";
			k.Modyfikuj();
			Assert.Equal("Dział płac i wynagrodzeń", KPSlKOrg.DajObiekt("T9A", "K20").nazwa);
			// The description is the short name, so it stays "Płace" after the full name has been
			// changed.
			Assert.Equal("Płace", new KPSlKOrg().I_PobierzOpis(k.I_DajKlucz()));
			// The key text is the area and the code joined by "\n". T9B has no K20, so the check
			// fails.
			Assert.False(new KPSlKOrg().I_SprawdzPoprawnosc("T9B" + "\n" + "K20"));
		}
	
		[Fact]
		public void ZadanieSlownikaKomorekPokazujeObszarXSKIZapisujeNowaKomorke()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, u, typeof(CtrlKPSlKOrg).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPSlKOrg));
			Assert.Equal("Słownik komórek organizacyjnych z pełną obsługą", poz.Opis);

			string[] kody = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SlKOrg okno = Application.OpenForms.OfType<SlKOrg>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				// Keeps only the T9K codes, because area XSK can hold other rows.
				kody = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Kod"].Value).Where(k => k.StartsWith("T9K")).ToArray();
				okno.Controls.OfType<Button>().Single(b => b.Text == "Nowa").PerformClick();
				okno.Controls.Find("textKod", false)[0].Text = "T9K02";
				okno.Controls.Find("textNazwa", false)[0].Text = "Dział próbny";
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "T9K01" }, kody);
			Assert.Equal("Dział próbny", KPSlKOrg.DajObiekt("XSK", "T9K02").nazwa);
			// The operator stamped on the new row comes from the rights object ("KADRY").
			Assert.Equal("KADRY", baza.PolDajStr("select Oper from KPSlKOrg where SySlow='XSK' and Kod='T9K02'"));
		}
	}
}
