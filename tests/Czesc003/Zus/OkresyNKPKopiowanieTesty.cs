// Test zadania "Okresy obrachunkowe - NKP" (CntrlKPOkresyObrachunkowe): "Otwórz okres" dla okresu firmy, który ma
// poprzedni okres, kopiuje do niego słowniki poprzedniego okresu; okno kopiowania pokazuje przy każdej tabeli
// "Zakończono" i liczbę skopiowanych wierszy (kopie zakładów, stanowisk kosztów i modeli struktur kończyły się
// w tym oknie "Błąd": zapytanie zwraca liczbę wierszy przez @@ROWCOUNT). Wiersze własne testu: dwa okresy firmy
// z dwóch kolejnych lat 1800-1999 (po latach okresów innych testów, by nie stać się ich poprzednim okresem),
// zakład i stanowisko kosztów pierwszego; usuwane na końcu. Okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.OkresyObrachunkowe;
using Infra.KP.OkresyObrachunkowe.DataSety;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class OkresyNKPKopiowanieTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int okres = new Random().Next(12000, 12999);

		public void Dispose()
		{
			foreach (string t in new[] { "KPOkresySprawRaporty", "KPOkresySprawozdawcze", "XOkresyModuly", "XZaklady", "XStanKosz", "XOkresy" })
				baza.PolBezW("delete from " + t + " where OkresO in (@0, @1)", okres, DbType.Int32, 4, okres + 1, DbType.Int32, 4);
		}

		[Fact]
		public void OtwarcieOkresuKopiujeZakladyIStanowiskaKosztowPoprzedniego()
		{
			int rok = 1800 + okres % 100 * 2;
			for (int i = 0; i < 2; i++)
				baza.PolBezW("insert into XOkresy (OkresO, DataOd, DataDo, Opis) values (@0, @1, @2, 'ROK TESTOWY KOPII')",
					okres + i, DbType.Int32, 4, new DateTime(rok + i, 1, 1), DbType.DateTime, 8, new DateTime(rok + i, 12, 31), DbType.DateTime, 8);
			baza.PolBezW("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, 'XSZ', 'ZK13', 'ZAKLAD KOPII')", okres, DbType.Int32, 4);
			baza.PolBezW("insert into XStanKosz (OkresO, SySlow, SyZak, SyStan, NaStan) values (@0, 'XSK', 'ZK13', 'SK13', 'STANOWISKO KOPII')", okres, DbType.Int32, 4);

			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlKPOkresyObrachunkowe).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPOkresyObrachunkowe) && p.Metoda.Name == "OkresyObrachunkoweNKP");

			// Okno okresów: wiersz drugiego okresu, "Otwórz okres"; okno kopiowania: wiersze (tabela, status, opis) po końcu kopiowania.
			Dictionary<string, string> kopie = null;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 }, komunikaty = new Timer { Interval = 200 };
			komunikaty.Tick += (s, e) =>
			{
				foreach (Form k in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) k.Close();
				Form kop = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmKPXOkresyModulyKopiowanieTabel");
				if (kop != null && kop.Controls.OfType<Label>().Single().Text == "Kopiowanie zakończone")
				{
					kopie = kop.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
						.ToDictionary(r => r.Cells[0].FormattedValue.ToString(), r => r.Cells[1].FormattedValue + " " + r.Cells[2].FormattedValue);
					kop.Close();
				}
			};
			zegar.Tick += (s, e) =>
			{
				FrmKPXOkresyModuly okno = Application.OpenForms.OfType<FrmKPXOkresyModuly>().FirstOrDefault();
				if (okno != null && okno.Visible)
				{
					zegar.Stop();
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => ((DSXOkresyModulyMod.XOkresyModulyRow)((DataRowView)r.DataBoundItem).Row).XOOkresO == okres + 1).Cells[0];
					try { okno.Controls.OfType<Button>().Single(b => b.Text == "Otwórz okres").PerformClick(); } finally { okno.Close(); }
				}
				else if (++tykniecia > 100) { zegar.Stop(); foreach (FrmKPXOkresyModuly o in Application.OpenForms.OfType<FrmKPXOkresyModuly>().ToArray()) o.Close(); }
			};
			zegar.Start();
			komunikaty.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); komunikaty.Dispose(); }

			Assert.NotNull(kopie);
			Assert.Equal("Zakończono Skopiowano 1 rekordów", kopie["Zakłady (XZaklady)"]);
			Assert.Equal("Zakończono Skopiowano 1 rekordów", kopie["Stanowiska kosztów (XStanKosz)"]);
			Assert.Equal("Zakończono Skopiowano 0 rekordów", kopie["Struktury organizacyjne (XSOWykaz, XSOModel, XSODef, XSOUser)"]);
			Assert.Equal("ZAKLAD KOPII", baza.PolDajDT_DA("select NaZak from XZaklady where OkresO=@0", okres + 1, DbType.Int32, 4).Rows[0][0]);
		}
	}
}
