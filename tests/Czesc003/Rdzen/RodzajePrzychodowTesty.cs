// Test zadania "Słownik rodzajów przychodów" części 003 (Infra.KP.Slowniki.CntrlKPSlRodzPrzy.PokazSlownik):
// menu otwiera okno z rodzajami z bazy, nowy rodzaj wpisany w oknie zapisuje się, a rodzaju, do którego
// należy składnik płac, nie wolno usunąć. Wiersze własne testu: kody 'T9P..', składnik 'T9S01'. Okno
// potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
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
	/// <summary>
	/// Tests in one xUnit collection run one after another, so they do not share the database or
	/// the open windows at once.
	/// </summary>
	[Collection("Czesc003")]
	public class RodzajePrzychodowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Removes every income kind whose code starts with T9P, which also covers T9P02 saved
		/// through the window, and the test's pay component; it runs both in the constructor and in
		/// Dispose.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPSlRodzPrzy where KodPrzych like 'T9P%'");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9S01'");
		}

		public RodzajePrzychodowTesty()
		{
			Usun();
			baza.PolBezW("insert into KPSlRodzPrzy (KodPrzych, Nazwa, RejestrLP, TypKUP, TypPodatku) values ('T9P01', 'Premia testowa', 'P', 'P', 'Z')");
			// This component refers to T9P01 through KodPrzych, and that reference is why
			// CheckDelete must refuse T9P01 at the end.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, KodPrzych) values ('T9S01', 'W', 'Składnik testu', 'T9P01')");
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void OknoPokazujeIZapisujeRodzajeARodzajuZeSkladnikiemNieWolnoUsunac()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			// PLACE is the login that the row saved through the window must carry in Oper.
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, u, typeof(CntrlKPSlRodzPrzy).Assembly);
			menu.Inicjuj();
			// Single takes only the class into account, so it fails unless the assembly yields
			// exactly one position for CntrlKPSlRodzPrzy.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSlRodzPrzy));
			Assert.Equal("Słownik rodzajów przychodów", poz.Opis);

			string[] kody = null;
			string naglowki = null, rejestr = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<SlRodzPrzy>().FirstOrDefault();
				// The handler waits with no limit until the window is open.
				if (okno == null) return;
				zegar.Stop();
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				// Only T9P codes are kept, and they are read before the new kind is saved, so
				// T9P01 alone is expected.
				kody = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["KodPrzych"].Value).Where(k => k.StartsWith("T9P")).ToArray();
				naglowki = string.Join("|", grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));
				// Selecting T9P01 first makes the register combo show that row's register, checked
				// as "P - umowy o pracę".
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["KodPrzych"].Value == "T9P01").Cells["KodPrzych"];
				// Find with false searches only controls placed directly on the form.
				rejestr = okno.Controls.Find("comboRejestrwypłat", false)[0].Text;
				Button przycisk(string tekst) => okno.Controls.OfType<Button>().Single(b => b.Text == tekst);
				przycisk("Nowy").PerformClick();
				okno.Controls.Find("textKodprzychodu", false)[0].Text = "T9P02";
				okno.Controls.Find("textNazwa", false)[0].Text = "Nagroda testowa";
				((ComboBox)okno.Controls.Find("comboPodatek", false)[0]).SelectedIndex = 1;
				// Index 1 of the tax combo, set above, is expected back as typPodatku 'R'.
				przycisk("Zapisz").PerformClick();
				// Closing the window lets Wywolaj return to the asserts.
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "T9P01" }, kody);
			// Nagłówki siatki z etykiet pól okna; rejestr wypłat raz z kodem.
			Assert.Equal("Kod przychodu|Nazwa|Rejestr wypłat|Koszty uzyskania|Podatek", naglowki);
			Assert.Equal("P - umowy o pracę", rejestr);
			// CheckDelete must give false for T9P01, which the component uses, and true for the
			// freshly saved T9P02, which nothing uses.
			CntrlKPSlRodzPrzy cntrl = new CntrlKPSlRodzPrzy(u);
			Assert.False(cntrl.CheckDelete(KPSlRodzPrzy.DajObiekt("T9P01")));
			KPSlRodzPrzy nowy = KPSlRodzPrzy.DajObiekt("T9P02");
			Assert.Equal("Nagroda testowa", nowy.nazwa);
			Assert.Equal('R', nowy.typPodatku);
			Assert.Equal("PLACE", baza.PolDajStr("select Oper from KPSlRodzPrzy where KodPrzych='T9P02'"));
			Assert.True(cntrl.CheckDelete(nowy));
		}
	}
}
