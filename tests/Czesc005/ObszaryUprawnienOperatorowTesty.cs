// Testy ograniczeń operatorów do obszarów danych słowników (Infra.XInfra.CntrlXSlowOperator): zadanie
// "Obszary uprawnień dla zakładów" ze startu programu (MenuProgramu) pokazuje operatorów programu i tych
// z regułami dla zakładów (XSlowOperator) ze znacznikami działań; reguła sprawdzania (CzyUprawniony):
// bez reguł wolno wszystko, z regułami decyduje pierwsza pasująca wg priorytetu, a symbol spoza reguł
// jest zabroniony. Test dopisuje własne reguły (operator TOPER1, okres 1) i nagłówek XSZ, gdy go nie ma,
// i usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	[Collection("Okna")]
	public class ObszaryUprawnienOperatorowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly bool dopisanyNaglowek;
		readonly XOkresy poprzedni;

		public ObszaryUprawnienOperatorowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XSlowOperator.SetBaza(baza);
			XSlowOperator.SetUprawnienia(upr);
			XNagObEw.SetBaza(baza);
			Usun();
			if (XNagObEw.DajXNagObEw("XSZ") == null)
			{
				new XNagObEw("XSZ", 'X', 'N', 99, "Zakłady", "", "", 'A', 20, 20, false, "", "", "", false, true, "XZaklady", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', false).Dodaj();
				dopisanyNaglowek = true;
			}
			poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = 1;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Regula(int lp, int priorytet, string kod, string od, string @do, bool dozwolone)
		{
			new XSlowOperator("TOPER1", "XSZ", "XZaklady", kod, 1, lp, od, @do, false, dozwolone, null, null, CntrlXSlowOperator.DzialanieWybor, priorytet, "TESTER", DateTime.Now).Dopisz();
		}

		void Usun() { baza.PolBezW("delete from XSlowOperator where Operator=@0", "TOPER1", DbType.AnsiString, 6); }

		public void Dispose()
		{
			Usun();
			if (dopisanyNaglowek) baza.PolBezW("delete from XNagObEw where SySlow=@0", "XSZ", DbType.String, 3);
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void ZadanieZMenuPokazujeOperatorowZRegulami()
		{
			Regula(1, 1, "Z1", "", "", true);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlowOperator).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlowOperator) && p.Opis == "Obszary uprawnień dla zakładów");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlowOperatorWyborOperatora okno = Application.OpenForms.OfType<FrmXSlowOperatorWyborOperatora>().FirstOrDefault();
				if (okno == null) return;
				FrmXSlowOperator reguly = Application.OpenForms.OfType<FrmXSlowOperator>().FirstOrDefault();
				if (reguly != null)
				{
					// Okno ograniczeń operatora (przycisk Ograniczenia): reguła "dozwolone" też polem wyboru.
					zegar.Stop();
					DataGridViewRow w = reguly.Controls.OfType<DataGridView>().Single().Rows[0];
					wiersze.Add(w.Cells["Kod32"].Value + "/" + (w.Cells["Dozwolone"] is DataGridViewCheckBoxCell));
					reguly.Close();
					okno.BeginInvoke(new Action(okno.Close));
					return;
				}
				if (wiersze.Count > 0) return;
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["Operator"].Value + "/" + r.Cells["Wybor"].Value + "/" + r.Cells["Dopisz"].Value + "/" + (r.Cells["Dopisz"] is DataGridViewCheckBoxCell));
				siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["Operator"].Value) == "TOPER1").Cells["Operator"];
				okno.BeginInvoke(new Action(okno.Controls.OfType<Button>().Single(b => b.Text == "&Ograniczenia").PerformClick));
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Uprawnienia pokazane polami wyboru, nie tekstem "True"/"False".
			Assert.Equal(new[] { "TESTER/False/False/True", "TOPER1/True/False/True", "Z1/True" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZadanieDlaStanowiskKosztowOtwieraOknoOperatorow()
		{
			// Nagłówek XST ze skryptu bazy: bez niego zadanie kończyło się komunikatem o braku definicji nagłówka.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlowOperator).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlowOperator) && p.Opis == "Obszary uprawnień dla stanowisk kosztów");
			List<string> komunikaty = new List<string>();
			string tytul = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXSlowOperatorWyborOperatora okno = Application.OpenForms.OfType<FrmXSlowOperatorWyborOperatora>().FirstOrDefault();
				if (okno == null || !okno.Visible) return;
				zegar.Stop();
				tytul = okno.Text;
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			Assert.Equal("Obszary uprawnień - Stanowiska kosztów", tytul);
		}

		[Fact]
		public void PierwszaPasujacaRegulaDecydujeASymbolSpozaRegulJestZabroniony()
		{
			CntrlXSlowOperator cntrl = new CntrlXSlowOperator(upr);
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "Z1"));
			Regula(1, 1, "Z1", "", "", false);
			Regula(2, 2, "", "A", "Z", true);
			Assert.False(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "Z1"));
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "B7"));
			Assert.False(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "ZZ"));
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieDopisz, "ZZ"));
		}
	}
}
