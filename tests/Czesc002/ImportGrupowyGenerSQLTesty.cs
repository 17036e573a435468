// Test of GenerSQL's group import from text files (button "importGrupowy", ImportGrupowyTXT): a file
// named after one of its tables (here XWYKAZWALUT.TXT, as its window names it: the column list, then SQL value lists) is
// inserted row by row; a row whose key is already there is rejected without a line in IMPORT.LOG,
// other errors are written there. At the end the program opens IMPORT.LOG with its associated
// program, which Mono cannot do (Win32Exception): the import is done before. The test's currency
// ("Q9x") is removed at the end.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class ImportGrupowyGenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string waluta = "Q9" + (char)('A' + new Random().Next(26));

		public void Dispose()
		{
			baza.PolBezW("delete from XWykazWalut where SyWaluty=@0", waluta, System.Data.DbType.AnsiString, 3);
		}

		[Fact]
		public void PlikTabeliWczytanyPowtorzonyKluczOdrzucony()
		{
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				File.WriteAllLines(Path.Combine(gs.Katalog, "XWYKAZWALUT.TXT"), new[] {
					"SyWaluty,NaWaluty,JePrzelicz,ISO,Aktywny,Status",
					"'" + waluta + "','Waluta testowa',1,999,1,''",
					"'" + waluta + "','Powtórzona',1,999,1,''",
					"'" + waluta + "','Za mało wartości'" });
				Exception blad = Record.Exception(() => gs.Klik("importGrupowy", f =>
				{
					OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == "folderPlikow").Text = gs.Katalog;
					OknoGenerSQL.Nacisnij(f, "Wykonaj");
					return false;
				}));
				Assert.True(blad == null || blad is Win32Exception, blad == null ? "" : blad.ToString());

				Assert.Equal("Waluta testowa", baza.PolDajStr("select NaWaluty from XWykazWalut where SyWaluty=@0", waluta, System.Data.DbType.AnsiString, 3));
				string[] log = File.ReadAllLines(Path.Combine(gs.Katalog, "IMPORT.LOG"));
				Assert.Contains("Tabela: XWYKAZWALUT.TXT", log);
				Assert.Contains("Ilość wierszy do wczytania: 3", log);
				Assert.Contains(" w tym wierszy odrzuconych: 2", log);
				Assert.Single(log, w => w.StartsWith("Wiersz: "));
				Assert.StartsWith("Wiersz: 3 błąd:", log.Single(w => w.StartsWith("Wiersz: ")));
			}
		}
	}
}
