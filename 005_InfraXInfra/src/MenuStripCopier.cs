// Missing from the part: the copy of a window's menu for a child window (CntrlXSlKth hands the
// contractors window's menu to the contractor edit window): the same items, each click running the
// click of the original item.
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Kopiowanie paska menu okna.</summary>
	public static class MenuStripCopier
	{
		/// <summary>Nowy pasek z kopią pozycji menu (kliknięcie kopii klika oryginał); brak menu - null.</summary>
		public static MenuStrip Copy(MenuStrip menu)
		{
			if (menu == null) return null;
			MenuStrip kopia = new MenuStrip();
			foreach (ToolStripItem p in menu.Items) kopia.Items.Add(Kopiuj(p));
			return kopia;
		}

		private static ToolStripItem Kopiuj(ToolStripItem p)
		{
			ToolStripMenuItem z = p as ToolStripMenuItem;
			if (z == null) return new ToolStripSeparator();
			ToolStripMenuItem k = new ToolStripMenuItem(z.Text, z.Image);
			k.Enabled = z.Enabled;
			k.Click += delegate { z.PerformClick(); };
			foreach (ToolStripItem d in z.DropDownItems) k.DropDownItems.Add(Kopiuj(d));
			return k;
		}
	}
}
