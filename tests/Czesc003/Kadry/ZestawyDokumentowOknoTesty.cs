// Test zadania "Zestawy dokumentów do umowy" części 003 (CntrlKPZDokU.PokazZestawyDokumentow): menu programu
// otwiera okno (prawo KP-DOK-DEF), które czyta rodzaje umów typu z bazy. Wiersze własne testu: rodzaj umowy
// 'T9Z9'. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZDOKU;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZestawyDokumentowOknoTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun() { baza.PolBezW("delete from KPSlUmowy where Kod='T9Z9'"); }

		public ZestawyDokumentowOknoTesty()
		{
			Usun();
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', 'T9Z9', 'Umowa testowa')");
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

		[Fact]
		public void OknoZMenuCzytaRodzajeUmowZBazy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZDokU).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZDokU) && p.Metoda.Name == "PokazZestawyDokumentow");
			Assert.Equal("Zestawy dokumentów do umowy", poz.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlKPZDokU).Assembly).CzyDozwolona(poz));

			string[] rodzaje = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPZDokU okno = Application.OpenForms.OfType<FrmKPZDokU>().FirstOrDefault();
				if (okno == null)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				rodzaje = okno.Controls.OfType<ComboBox>().SelectMany(c => c.Items.OfType<DataRowView>())
					.Where(r => r.Row.Table.Columns.Contains("Kod")).Select(r => Convert.ToString(r["Kod"]).Trim()).ToArray();
				// Okno wypełnia słowniki przy Load: do tego czasu próbuje się dalej.
				if (rodzaje.Length == 0 && ++tykniecia <= 30) return;
				zegar.Stop();
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Contains("T9Z9", rodzaje);
		}
	}
}
