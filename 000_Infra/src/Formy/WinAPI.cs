// Framework helper (missing from the given parts): showing a window of the program by its handle, as
// FrmWczytajKonto brings itself to the front. Done with Windows Forms on the window that owns the
// handle (the program's own windows), so it works where the system window functions are not there.
using System;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>Operacje na oknach programu wg uchwytu.</summary>
	public static class WinAPI
	{
		/// <summary>Sposób pokazania okna.</summary>
		public enum WindowShowStyle
		{
			/// <summary>okno pokazane w zwykłym rozmiarze (przywrócone z minimalizacji)</summary>
			ShowNormal = 1
		}

		/// <summary>Pokazuje okno programu o uchwycie; false - uchwyt nie należy do okna programu.</summary>
		public static bool ShowWindow(IntPtr hWnd, WindowShowStyle sposob)
		{
			Form okno = Control.FromHandle(hWnd) as Form;
			if (okno == null) return false;
			if (sposob == WindowShowStyle.ShowNormal) okno.WindowState = FormWindowState.Normal;
			okno.Show();
			return true;
		}
	}
}
