// Test zadania "Grupy notatek" (Infra.XInfra.CntrlXGrNotatek.PokazSlownik): start programu (MenuProgramu)
// uruchamia zadanie, okno FrmXGrNotatek pokazuje grupy z bazy (tabela XGrNotatek); oraz dopisanie,
// zmiana i usunięcie grupy przez kontroler. Test używa własnych symboli grup i usuwa je na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// In the same "Okna" collection as the other window tests, so it never runs at the same time
	/// as them.
	/// </summary>
	[Collection("Okna")]
	public class GrupyNotatekTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public GrupyNotatekTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XGrNotatek.SetBaza(baza);
			XGrNotatek.SetUprawnienia(upr);
			Usun();
			// Two groups whose rows the menu test expects in the grid.
			new XGrNotatek("TGN1", "Grupa notatek pierwsza", "", null).Dopisz();
			new XGrNotatek("TGN2", "Grupa notatek druga", "", null).Dopisz();
		}

		void Usun()
		{
			// The "TGN%" prefix covers TGN1, TGN2 and TGN9 from the controller test.
			baza.PolBezW("delete from XGrNotatek where GrNotatek like @0", "TGN%", DbType.AnsiString, 4);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeGrupy()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXGrNotatek).Assembly);
			menu.Inicjuj();
			// The position is chosen by class and by the description "Grupy notatek"; Single
			// throws unless exactly one matches.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXGrNotatek) && p.Opis == "Grupy notatek");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXGrNotatek okno = Application.OpenForms.OfType<FrmXGrNotatek>().FirstOrDefault();
				if (okno == null) return;
				// The grid is read as soon as the window exists, without waiting for a row count.
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["GrNotatek"].Value + "/" + r.Cells["NaGrNotatek"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Only TGN rows are kept, so other groups in the database do not matter, and sorting
			// removes any dependence on grid order.
			Assert.Equal(new[] { "TGN1/Grupa notatek pierwsza", "TGN2/Grupa notatek druga" }, wiersze.Where(w => w.StartsWith("TGN")).OrderBy(w => w).ToArray());
		}

		[Fact]
		public void KontrolerDopisujeZmieniaIUsuwaGrupe()
		{
			CntrlXGrNotatek cntrl = CntrlXGrNotatek.GetHandle(upr);
			cntrl.DopiszInt(new XGrNotatek("TGN9", "Nowa grupa", "", null));
			// UpdateInternal receives a new object with the same key TGN9 and only a changed name.
			cntrl.UpdateInternal(new XGrNotatek("TGN9", "Zmieniona grupa", "", null));
			XGrNotatek odczytana = XGrNotatek.DajObiekt("TGN9");
			Assert.Equal("Zmieniona grupa", odczytana.naGrNotatek);
			// oper is expected to be "TESTER", the login given to Uprawnienia.
			Assert.Equal("TESTER", odczytana.oper);
			cntrl.Usun(odczytana);
			Assert.False(XGrNotatek.CzyIstnieje("TGN9"));
		}
	}
}
