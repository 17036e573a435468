/*
 * A toolbar button whose Image getter always returns a fixed resource bitmap, drawn above a
 * two-line caption with U as access key and Magenta treated as transparent.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Infra.KP.Komponent.KPZATR
{
	public class UmowyOPraceToolStripButton : ToolStripButton
	{
		private System.ComponentModel.IContainer components = null;
		public UmowyOPraceToolStripButton()
		{
			InitializeComponent();
			// Later writes to Image reach only the base setter, so the getter keeps returning the
			// resource bitmap.
			base.Image = this.Image;
		}
		
		public override System.Drawing.Image Image
		{
			get
			{
				return Infra.KP.Properties.Resources.Umowy_o_prace_48;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}




		private void InitializeComponent()
		{
			this.Name = "UmowyOPraceToolStripButton";
			this.Text = "&Umowy\no pracę";
			this.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
		}

	}
}
