// Test zadania "Parametry modułu INFRA KADRY-PŁACE" części 003 (CtrlKPParGlob.PokazSlownik): menu programu
// (prawo XX-PAR-WYKAZ) otwiera okno parametrów globalnych, które pokazuje parametry modułu KP z tabeli KPParGlob.
// Wiersz własny testu: parametr o losowym symbolu (ten sam test może biec w tej chwili w innym procesie na tej samej
// bazie i usuwać swój wiersz). Okno testu to okno FrmXParGlob z tym wierszem, czytane zaraz po wczytaniu
// danych (zegar co 50 ms): zegar innego testu, który nie zatrzymał się po błędzie (np. zamykający każde okno
// modalne widziane dwa razy w odstępie 300 ms), może zamknąć okno chwilę po otwarciu - wtedy zadanie jest
// uruchamiane ponownie. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kadry;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ParametryKPTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string symbol = "T9" + Guid.NewGuid().ToString("N").Substring(0, 12);

		void Usun() { baza.PolBezW("delete from KPParGlob where SyParam=@0", symbol, DbType.AnsiString, symbol.Length); }

		public ParametryKPTesty()
		{
			baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, Aktywna) values (0, @0, 'S', 'Parametr testowy', 'T9G', 'Grupa testowa', 'wartość', 1)",
				symbol, DbType.AnsiString, symbol.Length);
		}

		public void Dispose() { Usun(); }

		Uprawnienia Prawa(string modul)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add(modul, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Wartość parametru testu w oknie parametrów (null - okna jeszcze nie ma lub nie ma danych).</summary>
		string WartoscWOknie(FrmXParGlob okno)
		{
			InfraFlexGrid siatka = okno.Controls.Find("dgMain", true).OfType<InfraFlexGrid>().FirstOrDefault();
			DataView dane = siatka == null ? null : siatka._DataView as DataView;
			if (dane == null) return null;
			return dane.Table.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["SyParam"]).Trim() == symbol).Select(r => Convert.ToString(r["TekstParam"])).FirstOrDefault();
		}

		[Fact]
		public void OknoZMenuPokazujeParametryKP()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("XX"), typeof(CtrlKPParGlob).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPParGlob) && p.Metoda.Name == "PokazSlownik");
			Assert.Equal("Parametry modułu INFRA KADRY-PŁACE", poz.Opis);

			string wartosc = null;
			for (int proba = 0; proba < 3 && wartosc == null; proba++)
			{
				HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<FrmXParGlob>());
				Timer zegar = new Timer { Interval = 50 };
				int tykniecia = 0;
				zegar.Tick += (s, e) =>
				{
					foreach (FrmXParGlob okno in Application.OpenForms.OfType<FrmXParGlob>().Where(o => !obce.Contains(o)).ToArray())
					{
						wartosc = WartoscWOknie(okno);
						if (wartosc != null || ++tykniecia > 200) { zegar.Stop(); okno.Close(); }
					}
				};
				zegar.Start();
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			}
			Assert.Equal("wartość", wartosc);
		}
	}
}
