// Test zadania "Parametry modułu INFRA KADRY-PŁACE" części 003 (CtrlKPParGlob.PokazSlownik): menu programu
// (prawo XX-PAR-WYKAZ) otwiera okno parametrów globalnych, które pokazuje parametry modułu KP z tabeli KPParGlob;
// wartość zmieniona w oknie i zapisana przyciskiem OK jest w bazie. Wiersz własny testu: parametr o losowym symbolu.
// Okno testu to nowe okno typu FrmXParGlob, w którego danych jest ten wiersz; test czeka na nie, aż się pokaże
// z danymi (zegar, najwyżej 15 s), a gdy zamknie je coś innego, zanim test skończy, otwiera je jeszcze raz (do trzech
// razy). Przed OK test zostawia w tabeli okna tylko swój wiersz: baza jest wspólna z innymi przebiegami, a zapis okna
// zapisuje (i sprawdza) każdy wiersz tabeli. Wyjątki zgłoszone w oknie w czasie testu (Mono je tylko wypisuje)
// test zbiera i zgłasza. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kadry;
using Infra.Start;
using Infra.XInfra;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ParametryKPTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string symbol = "T9" + Guid.NewGuid().ToString("N").Substring(0, 12);

		public ParametryKPTesty()
		{
			baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, TabelaListaWartosci, Status, Aktywna) values (0, @0, 'S', 'Parametr testowy', 'T9G', 'Grupa testowa', 'wartość', '', '1', 1)",
				symbol, DbType.AnsiString, symbol.Length);
		}

		public void Dispose() { baza.PolBezW("delete from KPParGlob where SyParam=@0", symbol, DbType.AnsiString, symbol.Length); }

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("XX", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Wiersz parametru testu w danych okna (null - okno jeszcze bez danych).</summary>
		DataRow WierszWOknie(FrmXParGlob okno)
		{
			InfraFlexGrid siatka = okno.Controls.Find("dgMain", true).OfType<InfraFlexGrid>().FirstOrDefault();
			DataView dane = siatka == null ? null : siatka._DataView as DataView;
			return dane == null ? null : dane.Table.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r["SyParam"]).Trim() == symbol);
		}

		/// <summary>Ciemne piksele komórki "DIR_PP", jak siatka ją rysuje, w pasie znaku "_" (między szerokością "DIR" i "DIR_").</summary>
		static int PikselePodkreslenia(DataGridView siatka)
		{
			DataGridViewCell k = siatka.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).First(c => Convert.ToString(c.FormattedValue).Trim() == "DIR_PP");
			System.Drawing.Rectangle r = siatka.GetCellDisplayRectangle(k.ColumnIndex, k.RowIndex, false);
			using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(siatka.Width, siatka.Height))
			{
				siatka.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, siatka.Width, siatka.Height));
				Func<int, bool> ciemna = x => Enumerable.Range(r.Top, r.Height - 1).Any(y => b.GetPixel(x, y).GetBrightness() < 0.5f);
				Func<string, int> szerokosc = t => TextRenderer.MeasureText(t, k.InheritedStyle.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width;
				int x0 = Enumerable.Range(r.Left + 1, r.Width - 2).First(ciemna);
				return Enumerable.Range(x0 + szerokosc("DIR") + 1, szerokosc("DIR_") - szerokosc("DIR") - 2).Count(ciemna);
			}
		}

		[Fact]
		public void OknoZMenuPokazujeIZapisujeParametrKP()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CtrlKPParGlob).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPParGlob) && p.Metoda.Name == "PokazSlownik");
			Assert.Equal("Parametry modułu INFRA KADRY-PŁACE", poz.Opis);

			string przeczytana = null, folderZUS = null, kluczCW = null;
			int podkreslenie = 0;
			bool zapisano = false;
			List<Exception> bledy = new List<Exception>();
			ThreadExceptionEventHandler zbieraj = (s, e) => bledy.Add(e.Exception);
			Application.ThreadException += zbieraj;
			try
			{
				for (int proba = 0; proba < 3 && !zapisano; proba++)
				{
					HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<FrmXParGlob>());
					Timer zegar = new Timer { Interval = 100 };
					int tykniecia = 0;
					zegar.Tick += (s, e) =>
					{
						FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(o => !obce.Contains(o) && o.Visible);
						DataRow wiersz = okno == null ? null : WierszWOknie(okno);
						if (wiersz == null)
						{
							if (++tykniecia > 150) { zegar.Stop(); if (okno != null) okno.Close(); }
							return;
						}
						zegar.Stop();
						przeczytana = Convert.ToString(wiersz["TekstParam"]);
						// Folder plików ZUS (DIR_PP, czytany przez formularze KEDU) jest w oknie w grupie połączenia z programem ZUS.
						folderZUS = wiersz.Table.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["SyParam"]).Trim() == "DIR_PP").Select(r => Convert.ToString(r["NaGrupy"])).FirstOrDefault();
						kluczCW = wiersz.Table.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["SyParam"]).Trim() == "GFKZUSCW").Select(r => Convert.ToString(r["NaParam"])).FirstOrDefault();
						podkreslenie = PikselePodkreslenia(Ekran.Siatka(okno.Controls.Find("dgMain", true).Single()));
						okno.Controls.Find("dgMain", true).OfType<InfraFlexGrid>().Single().FinishEditing(true);
						foreach (DataRow r in wiersz.Table.Rows.Cast<DataRow>().Where(r => r != wiersz).ToArray())
							wiersz.Table.Rows.Remove(r);
						wiersz["TekstParam"] = "zmienione";
						okno.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
						zapisano = true;
						if (!okno.IsDisposed && okno.Visible) okno.Close();
					};
					zegar.Start();
					try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
				}
			}
			finally { Application.ThreadException -= zbieraj; }

			Assert.Empty(bledy);
			Assert.Equal("wartość", przeczytana);
			Assert.Equal("Połączenie z programem ZUS", folderZUS);
			Assert.Equal("Klucz podstawy składki chorobowej i wypadkowej", kluczCW);
			Assert.True(podkreslenie > 0, "symbol DIR_PP bez narysowanego znaku _");
			Assert.Equal("zmienione", baza.PolDajStr("select TekstParam from KPParGlob where OkresO=0 and SyParam=@0", symbol, DbType.AnsiString, symbol.Length));
		}
	}
}
