// Przycisk paska okna elektronicznej karty pracy (OknoWyborOsobKPEKP: Absencje); brakował w częściach, napisany jak
// przyciski okna zatrudnienia (Infra.KP.Komponent.KPZATR).
using System.Windows.Forms;

namespace Infra.KP.Komponent.KPEKP
{
	public class AbsencjeToolStripButton : ToolStripButton
	{
		public AbsencjeToolStripButton()
		{
			Name = "AbsencjeToolStripButton";
			Text = "&Absencje";
			ImageTransparentColor = System.Drawing.Color.Magenta;
			TextImageRelation = TextImageRelation.ImageAboveText;
			base.Image = this.Image;
		}

		public override System.Drawing.Image Image
		{
			get { return Infra.KP.Properties.Resources.Absencje_48; }
		}
	}
}
