// Test słownika miejsc wypłaty w trybie wyboru z okien umów (CtrlKPSlMWyp.WywolanieSlMWypPomocZPelnaObsluga):
// nowe miejsce dostaje następny numer, zapisuje się i OK zwraca je oknu wywołującemu. Wiersze własne testu:
// numery '990..'. Okno potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class MiejscaWyplatyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public MiejscaWyplatyTesty()
		{
			// Remove rows left by an interrupted earlier run first, so the seed insert below
			// starts from a known set of '990%' numbers.
			Dispose();
			KPSlMWyp.SetBaza(baza);
			// Seed 9901 so the test can expect the place created in the window to get 9902, the
			// number after it.
			baza.PolBezW("insert into KPSlMWyp (NrMWyp, NazwaSkr) values ('9901', 'Kasa główna')");
		}

		/// <summary>
		/// The pattern '990%' matches every number either test uses: 9901, 9902, 9909 and 99010.
		/// </summary>
		public void Dispose() { baza.PolBezW("delete from KPSlMWyp where NrMWyp like '990%'"); }

		[Fact]
		public void NoweMiejsceDostajeNastepnyNumerIWracaDoOknaUmowy()
		{
			// The permission table has columns but no rows, so the operator holds no granted
			// permissions. The login "KADRY" is what the Oper column of the saved row is checked
			// against.
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			string[] naglowki = null;
			Timer zegar = new Timer { Interval = 300 };
			// The dialog call below blocks until the window closes, so the timer polls from inside
			// its message loop until the window is visible and then drives it.
			zegar.Tick += (s, e) =>
			{
				SlMWyp okno = Application.OpenForms.OfType<SlMWyp>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Stop before clicking, so later ticks do not act on the same window a second
				// time.
				zegar.Stop();
				naglowki = Ekran.Naglowki(okno.Controls.Find("grid", false)[0]);
				Button przycisk(string tekst) => okno.Controls.OfType<Button>().Single(b => b.Text == tekst);
				przycisk("Nowe").PerformClick();
				okno.Controls.Find("textNazwa", false)[0].Text = "Kasa oddziału";
				przycisk("Zapisz").PerformClick();
				przycisk("OK").PerformClick();
			};
			zegar.Start();
			KPSlMWyp wybrane;
			// Dispose the timer in finally, so a throwing call leaves no ticking timer behind for
			// later tests.
			try { wybrane = CtrlKPSlMWyp.DajUchwyt(u).WywolanieSlMWypPomocZPelnaObsluga(0, null); } finally { zegar.Dispose(); }

			Assert.Equal("9902", wybrane.nrMWyp);
			Assert.Equal(new[] { "Numer", "Nazwa", "Lokalizacja", "Od dnia", "Do dnia", "Operator", "Data zmiany" }, naglowki);
			Assert.Equal("Kasa oddziału", KPSlMWyp.DajObiekt("9902").nazwaSkr);
			Assert.Equal("KADRY", baza.PolDajStr("select Oper from KPSlMWyp where NrMWyp='9902'"));
		}

		[Fact]
		public void NastepnyNumerLiczonyOdNajwiekszegoNumeruJakoLiczby()
		{
			// Tekstowo '9909' > '99010'; liczbowo największy jest 99010.
			baza.PolBezW("insert into KPSlMWyp (NrMWyp, NazwaSkr) values ('9909', 'Kasa 9'), ('99010', 'Kasa 10')");
			// As text, the highest value would be '9909'. The assertion requires the maximum to be
			// taken numerically.
			Assert.Equal(99010, KPSlMWyp.NrMWypMax());
		}
	}
}
