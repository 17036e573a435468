/*
 * A toolbar button that always shows a fixed resource bitmap above a two-line caption, where the
 * ampersand makes the next letter the access key and Magenta pixels draw transparent.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Infra.KP.Komponent.KPZATR
{
	public class UmowyCywilnoprToolStripButton : ToolStripButton
	{
		private System.ComponentModel.IContainer components = null;
		public UmowyCywilnoprToolStripButton()
		{
			InitializeComponent();
			// Only the getter is overridden, so this also pushes the bitmap through the base
			// setter.
			base.Image = this.Image;
		}
		
		public override System.Drawing.Image Image
		{
			get
			{
				return Infra.KP.Properties.Resources.Umowy_cywilnoprawne_48;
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
			this.Name = "UmowyCywilnoprToolStripButton";
			this.Text = "Umowy\n&cywilnoprawne";
			this.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
		}

	}
}
