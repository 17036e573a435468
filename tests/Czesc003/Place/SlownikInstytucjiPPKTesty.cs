// Test zadania "PPK: Słownik instytucji PPK" (Infra.KP.PPK.CntrlPPK.PokazSlownik): identyfikator instytucji, która już
// jest, wpisany w nowym wierszu siatki i Zapisz: komunikat o powtórzonym identyfikatorze, a siatka pokazuje dalej
// instytucje. Wiersz własny testu: instytucja o losowym identyfikatorze Z19..., usuwana po teście. Okno potrzebuje ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PPK;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class SlownikInstytucjiPPKTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string id = "Z19" + new Random().Next(10000, 99999);

		public SlownikInstytucjiPPKTesty()
		{
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja Z19 testu', '2031-01-01', 1)", id, DbType.AnsiString, id.Length);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XFirmaCechyPPK where IdPPK=@0", id, DbType.AnsiString, id.Length);
		}

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("PPK", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void PowtorzonyIdentyfikatorNieNiszczySiatki()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlPPK).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlPPK) && p.Metoda.Name == "PokazSlownik");
			List<string> komunikaty = new List<string>();
			string[] przed = null, po = null;
			Exception blad = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmPPK okno = Application.OpenForms.OfType<FrmPPK>().FirstOrDefault();
				if (okno == null || !okno.Visible || ++tykniecia < 2) { if (tykniecia > 100) zegar.Stop(); return; }
				zegar.Stop();
				try
				{
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					przed = Ekran.Wiersze(siatka);
					// Nowy wiersz: identyfikator instytucji, która już jest, i nazwa; potem klik w Zapisz (siatka traci fokus).
					int nowy = siatka.NewRowIndex;
					for (int i = 0; i < 60 && !siatka.Focused; i++) { siatka.Focus(); Application.DoEvents(); System.Threading.Thread.Sleep(50); }
					foreach (string[] p in new[] { new[] { "IdPPK", id }, new[] { "NazwaPPK", "Duplikat Z19" } })
					{
						siatka.CurrentCell = siatka.Rows[nowy].Cells[p[0]];
						siatka.BeginEdit(true);
						siatka.EditingControl.Text = p[1];
						siatka.NotifyCurrentCellDirty(true);
					}
					// Klik w Zapisz: fokus klawiatury przechodzi z siatki do przycisku.
					Button zapisz = okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz");
					for (int i = 0; i < 60 && !zapisz.Focused; i++) { zapisz.Focus(); Application.DoEvents(); System.Threading.Thread.Sleep(50); }
					zapisz.PerformClick();
					Application.DoEvents();
					po = Ekran.Wiersze(siatka);
				}
				catch (Exception ex) { blad = ex; }
				okno.Close();
			};
			System.Threading.ThreadExceptionEventHandler nieobsluzony = (s, e) => { if (blad == null) blad = e.Exception; };
			Application.ThreadException += nieobsluzony;
			using (Ekran.ZamykajKomunikaty(komunikaty))
			{
				zegar.Start();
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); Application.ThreadException -= nieobsluzony; }
			}
			if (blad != null) throw new Exception("Błąd w oknie; komunikaty: " + string.Join(" / ", komunikaty), blad);
			// Jeden komunikat: o powtórzonym identyfikatorze; siatka pokazuje dalej te same instytucje.
			Assert.Single(komunikaty);
			Assert.Contains(id, komunikaty[0]);
			Assert.Equal(przed, po);
		}
	}
}
