// Przycisk paska okna wyboru osób zatrudnienia (OknoWyborOsobKPZATR); brakował w częściach, napisany jak UmowyOPraceToolStripButton.
using System.Windows.Forms;
using System.Drawing;

namespace Infra.KP.Komponent.KPZATR
{
	/// <summary>
	/// Toolbar button whose constructor first sets name, text and layout, then copies the fixed
	/// resource picture into the base item's stored image.
	/// </summary>
	public class BadaniaToolStripButton : ToolStripButton
	{
		private System.ComponentModel.IContainer components = null;
		public BadaniaToolStripButton()
		{
			InitializeComponent();
			base.Image = this.Image;
		}
		
		public override System.Drawing.Image Image
		{
			get
			{
				return Infra.KP.Properties.Resources.Badania_lekarskie_48;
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




		/// <summary>
		/// "&amp;" makes B the Alt mnemonic, "\n" breaks the label into two lines, and the text
		/// sits under the picture, whose magenta pixels are drawn transparent.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "BadaniaToolStripButton";
			this.Text = "&Badania\nlekarskie";
			this.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
		}

	}
}
