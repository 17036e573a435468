// Przycisk paska okna elektronicznej karty pracy (OknoWyborOsobKPEKP: Harmonogramy pracy); brakował w częściach, napisany jak
// przyciski okna zatrudnienia (Infra.KP.Komponent.KPZATR).
using System.Windows.Forms;

namespace Infra.KP.Komponent.KPEKP
{
	public class HarmonogramyPracyToolStripButton : ToolStripButton
	{
		public HarmonogramyPracyToolStripButton()
		{
			Name = "HarmonogramyPracyToolStripButton";
			Text = "&Harmonogramy\npracy";
			ImageTransparentColor = System.Drawing.Color.Magenta;
			TextImageRelation = TextImageRelation.ImageAboveText;
			base.Image = this.Image;
		}

		public override System.Drawing.Image Image
		{
			get { return Infra.KP.Properties.Resources.Harmonogramy_pracy_48; }
		}
	}
}
