// Przycisk paska okna elektronicznej karty pracy (OknoWyborOsobKPEKP: Ewidencja czasu pracy); brakował w częściach, napisany jak
// przyciski okna zatrudnienia (Infra.KP.Komponent.KPZATR).
using System.Windows.Forms;

namespace Infra.KP.Komponent.KPEKP
{
	public class EwidencjaCzasuPracyToolStripButton : ToolStripButton
	{
		public EwidencjaCzasuPracyToolStripButton()
		{
			Name = "EwidencjaCzasuPracyToolStripButton";
			Text = "&Ewidencja\nczasu pracy";
			ImageTransparentColor = System.Drawing.Color.Magenta;
			TextImageRelation = TextImageRelation.ImageAboveText;
			base.Image = this.Image;
		}

		public override System.Drawing.Image Image
		{
			get { return Infra.KP.Properties.Resources.Ewidencja_czasu_pracy_48; }
		}
	}
}
