// Test zadania "Słownik jednostek miary" (Infra.XInfra.CntrlXJeMiary.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno FrmXJeMiary pokazuje jednostki z bazy (tabela XJeMiary); oraz
// jednostka masy netto i opis jednostki GUS przez kontroler. Test używa własnych symboli i usuwa je na
// końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// In the "Okna" collection, so it runs one after another with the other window tests.
	/// </summary>
	[Collection("Okna")]
	public class JednostkiMiaryTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public JednostkiMiaryTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			// This class grants "EM" instead of the "XX" used by the other tests.
			prawa.Rows.Add("EM", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XJeMiary.SetBaza(baza);
			XJeMiary.SetUprawnienia(upr);
			XJeMiaryGUS.SetBaza(baza);
			XJeMiaryGUS.SetUprawnienia(upr);
			Usun();
			// GUS unit TJG1 is written before TJM1, which refers to it.
			new XJeMiaryGUS("TJG1", "Tonometr", "A", true, "", null).Dopisz();
			new XJeMiary("TJM1", "Jednostka pierwsza", "TJG1", false).Dopisz();
			// TJM2 has no GUS unit, so its row ends with an empty third part, "TJM2/Jednostka
			// druga/".
			new XJeMiary("TJM2", "Jednostka druga", null, false).Dopisz();
		}

		void Usun()
		{
			// Units are deleted before the GUS units they refer to.
			baza.PolBezW("delete from XJeMiary where SyJedn like @0", "TJM%", DbType.AnsiString, 4);
			baza.PolBezW("delete from XJeMiaryGUS where SyJmGUS like @0", "TJG%", DbType.AnsiString, 4);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeJednostki()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXJeMiary).Assembly);
			menu.Inicjuj();
			// The position is chosen by class and by method name PokazSlownik.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXJeMiary) && p.Metoda.Name == "PokazSlownik");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXJeMiary okno = Application.OpenForms.OfType<FrmXJeMiary>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["SyJedn"].Value + "/" + r.Cells["NaJedn"].Value + "/" + r.Cells["SyJmGUS"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// No sorting here: TJM1 is expected before TJM2 in grid order.
			Assert.Equal(new[] { "TJM1/Jednostka pierwsza/TJG1", "TJM2/Jednostka druga/" }, wiersze.Where(w => w.StartsWith("TJM")).ToArray());
		}

		[Fact]
		public void KontrolerDajeJednostkeMasyNettoIOpisGUS()
		{
			CntrlXJeMiary cntrl = CntrlXJeMiary.DajUchwyt(upr);
			XJeMiary x = XJeMiary.DajObiekt("TJM1");
			// The expected description is the GUS symbol, " - ", and the GUS name.
			Assert.Equal("TJG1 - Tonometr", cntrl.DajOpisJednostkiGUS(x));
			// Clears MasaNetto on every row of the table, so after ModyfikujInt TJM1 is the only
			// unit with net mass and DajJednostkeZMasaNetto has one candidate.
			baza.PolBezW("update XJeMiary set MasaNetto=0");
			x.masaNetto = true;
			cntrl.ModyfikujInt(x);
			Assert.Equal("TJM1", cntrl.DajJednostkeZMasaNetto().syJedn);
			Assert.Equal("TESTER", XJeMiary.DajObiekt("TJM1").oper);
		}
	}
}
