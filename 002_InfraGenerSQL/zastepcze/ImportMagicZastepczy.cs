// Temporary stand-in for the Magic import window (src/ImportMagic*.cs) while src/ImportMagic.cs is
// out of the build (it waits for classes of other parts): only the constructor that the main window's button calls
// (GenerSQLMain.importMagic_Click). GenerSQL.csproj compiles this file only while poza_budowa.txt
// lists src/ImportMagic.cs; it drops out by itself when the real class comes in.
using System.Windows.Forms;

namespace Infra.GenerSQL
{
	public partial class ImportMagic : Form
	{
		public ImportMagic(Infra.Bazy.DostepBd pBaza)
		{
			Text = "Import Magic";
		}
	}
}
