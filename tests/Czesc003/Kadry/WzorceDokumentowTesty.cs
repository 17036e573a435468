// Test zadania "Definicje wzorców dokumentów" części 003 (CntrlKPDOKPRAC.DefinujWzorce; wchodzi do tests/Czesc003/Kadry/
// razem z CntrlKPDOKPRAC): menu programu (prawo KP-DOK-DEF) pyta o kategorię i typ dokumentu (FrmTypUmowy), a po wyborze
// umów o pracę i nowej umowy (U) pokazuje okno wzorców tej kategorii i typu biblioteki dokumentów (zastępnik ObInfDOK),
// wśród nich wzorzec testu. Wiersze i pliki własne testu: wzorzec o losowym symbolu, parametr 10ConStr okresu firmy
// dopisany tylko wtedy, gdy go nie ma. Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPDOKPRAC;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class WzorceDokumentowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string symbol = "T9W" + Guid.NewGuid().ToString("N").Substring(0, 10) + ".doc";
		bool dopisanoParametr;
		string plik;

		public void Dispose()
		{
			if (plik != null && File.Exists(plik)) File.Delete(plik);
			if (dopisanoParametr) baza.PolBezW("delete from XParGlob where OkresO=@0 and SyParam='10ConStr' and Oper='T9W'", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
		}

		[Fact]
		public void WyborTypuPokazujeWzorceKategoriiITypu()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlKPDOKPRAC).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPDOKPRAC) && p.Metoda.Name == "DefinujWzorce");
			short okresO = (short)CntrlXOkresy.okresFirmy.okresO;
			if (XParGlob.DajObiekt(okresO, "10ConStr") == null)
			{
				baza.PolBezW("insert into XParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, TekstParam, Oper) values (@0, '10ConStr', 'S', 'Połączenie', '600IDK', '', 'T9W')", okresO, DbType.Int16, 2);
				dopisanoParametr = true;
			}
			ObInfDOK.Start.UstawSrodowisko("", Application.StartupPath);
			plik = ObInfDOK.Wzorce.DajDokument("NKPDOK", "U", symbol);
			Directory.CreateDirectory(Path.GetDirectoryName(plik));
			File.WriteAllText(plik, "wzorzec testu");

			string[] wzorce = null;
			Timer zegar = new Timer { Interval = 200 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmTypUmowy typ = Application.OpenForms.OfType<FrmTypUmowy>().FirstOrDefault(f => f.Visible);
				if (typ != null) { typ.DialogResult = DialogResult.OK; return; }
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "WybierzWzorzec" && f.Text.Contains("NKPDOK - U") && f.Visible);
				if (okno != null)
				{
					zegar.Stop();
					wzorce = okno.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
					okno.Close();
				}
				else if (++tykniecia > 100) zegar.Stop();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Contains(symbol, wzorce);
		}
	}
}
