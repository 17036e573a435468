namespace Infra.KP.Kadry.KPPLA
{
partial class FrmWyborOsobKPPLA
{
	/// <summary>
	/// Wymagana zmienna projektanta.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Wyczyść wszystkie używane zasoby.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Kod generowany przez Projektanta składników

	/// <summary>
	/// Metoda wymagana dla obsługi projektanta — nie należy modyfikować 
	/// zawartość tej metody z edytorem kodu.
	/// </summary>
	private void InitializeComponent()
	{
		((System.ComponentModel.ISupportInitialize)this.gridOknoWyboruKP).BeginInit();
		this.SuspendLayout();
		// 
		// trvStatus
		// 
		this.trvStatus.LineColor = System.Drawing.Color.Black;
		// 
		// gridOknoWyboruKP
		// 
		this.gridOknoWyboruKP.Rows.Count = 2;
		this.gridOknoWyboruKP.Rows.DefaultSize = 17;
		this.gridOknoWyboruKP.Rows.Fixed = 2;
		// 
		// FrmWyborOsobKPPLA
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.ClientSize = new System.Drawing.Size(786, 459);
		this.Name = "FrmWyborOsobKPPLA";
		this.Text = "Płacowe kartoteki";
		((System.ComponentModel.ISupportInitialize)this.gridOknoWyboruKP).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
}
