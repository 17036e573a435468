// Zadania tablic limitów KP (CtrlKPLimity: "Tabele limitów i wskaźników", "Tabele limitów", "Tabele
// progresywne") ze startu programu (MenuProgramu): okno SlLimity pokazuje nagłówki tablic z bazy -
// wszystkie, tylko tablice limitów albo tylko progresywne - a Dopisz (okno SlLimityDopisz) dopisuje
// tablicę pod nowym numerem. Test dopisuje własne tablice (numery losowe) i usuwa je na końcu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class TabeleLimitowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly int limity, progresja;

		public TabeleLimitowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("KP", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			KPLimityNaglowki.SetBaza(baza);
			KPLimityNaglowki.SetUprawnienia(upr);
			limity = 20000 + new Random().Next(5000);
			progresja = limity + 1;
			Dispose();
			new KPLimityNaglowki(limity, "LIMIT TEST", false, false, false, false, "", "", null, "", null, "TESTER", DateTime.Now).Dopisz();
			new KPLimityNaglowki(progresja, "PROGRES TEST", false, false, false, true, "", "", null, "", '1', "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPLimityNaglowki where NrTablicyKP in (@0, @1) or NazwaSkr=@2", limity, DbType.Int16, 2, limity + 1, DbType.Int16, 2,
				"NOWA TEST " + limity, DbType.AnsiString, 20);
		}

		/// <summary>Tablice pokazane przez zadanie opis; z nazwaNowej najpierw dopisuje tablicę (Dopisz, okno SlLimityDopisz).</summary>
		List<int> Tablice(MenuProgramu menu, string opis, string nazwaNowej = null)
		{
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPLimity) && p.Opis == opis);
			List<int> numery = new List<int>();
			Timer zegar = new Timer(), zegarDopisz = new Timer();
			zegar.Interval = zegarDopisz.Interval = 200;
			// okno dopisania jest modalne: obsługuje je drugi zegar
			zegarDopisz.Tick += delegate
			{
				SlLimityDopisz dopisz = Application.OpenForms.OfType<SlLimityDopisz>().FirstOrDefault();
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("nazwaTextBox", true).Single().Text = nazwaNowej;
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegar.Tick += delegate
			{
				SlLimity okno = Application.OpenForms.OfType<SlLimity>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				if (nazwaNowej != null)
				{
					zegarDopisz.Start();
					((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				}
				foreach (DataGridViewRow r in ((DataGridView)okno.Controls.Find("grid", true).Single()).Rows)
					numery.Add(Convert.ToInt32(r.Cells["NrTablicyKP"].Value));
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			zegarDopisz.Dispose();
			return numery;
		}

		[Fact]
		public void ZadaniaZMenuPokazujaTabliceWgRodzaju()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPLimity).Assembly);
			menu.Inicjuj();

			List<int> wszystkie = Tablice(menu, "Tabele limitów i wskaźników");
			Assert.Contains(limity, wszystkie);
			Assert.Contains(progresja, wszystkie);

			List<int> tylkoLimity = Tablice(menu, "Tabele limitów", "NOWA TEST " + limity);
			Assert.Contains(limity, tylkoLimity);
			Assert.DoesNotContain(progresja, tylkoLimity);
			DataTable nowa = baza.PolDajDT_DA("select NrTablicyKP, CzyProgresja from KPLimityNaglowki where NazwaSkr=@0", "NOWA TEST " + limity, DbType.AnsiString, 20);
			Assert.Equal(1, nowa.Rows.Count);
			Assert.False(Convert.ToBoolean(nowa.Rows[0]["CzyProgresja"]));
			Assert.Contains(Convert.ToInt32(nowa.Rows[0]["NrTablicyKP"]), tylkoLimity);

			List<int> tylkoProgresywne = Tablice(menu, "Tabele progresywne");
			Assert.Contains(progresja, tylkoProgresywne);
			Assert.DoesNotContain(limity, tylkoProgresywne);
		}
	}
}
