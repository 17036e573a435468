// Przycisk paska okna elektronicznej karty pracy (OknoWyborOsobKPEKP: Planowanie urlopów); brakował w częściach, napisany jak
// przyciski okna zatrudnienia (Infra.KP.Komponent.KPZATR).
using System.Windows.Forms;

namespace Infra.KP.Komponent.KPEKP
{
	public class PlanowanieUrlopowToolStripButton : ToolStripButton
	{
		public PlanowanieUrlopowToolStripButton()
		{
			Name = "PlanowanieUrlopowToolStripButton";
			Text = "&Planowanie\nurlopów";
			ImageTransparentColor = System.Drawing.Color.Magenta;
			TextImageRelation = TextImageRelation.ImageAboveText;
			base.Image = this.Image;
		}

		public override System.Drawing.Image Image
		{
			get { return Infra.KP.Properties.Resources.Planowanie_urlopow_48; }
		}
	}
}
