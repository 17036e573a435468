/*
 * Modal read-only view of the monthly or yearly values of one limit table. The controller is given
 * at construction. Each open method sets the title from the header's progression flag, shows the
 * table number, lets `KPLimityView` fill the values from the controller, and then blocks in
 * `ShowDialog`.
 */
namespace Infra.XInfra.XKPSlowniki {
  using System.Windows.Forms;
  using Infra.Formy;
  public class SlLimityWartosci : Form {
    private KPLimityView kontrolkaLimityView;
    private InfraFormExtender infraFormExtender;

    /// <summary>
    /// Set only by the constructor that takes a controller. The parameterless constructor leaves it
    /// null and skips `ExtendForm`.
    /// </summary>
    public readonly CtrlKPLimity RefCtrlKPLimity = null;

    private System.ComponentModel.IContainer components = null;
    public SlLimityWartosci() {
      this.InitializeComponent();
    }

    public SlLimityWartosci(CtrlKPLimity ctrl) {
      this.InitializeComponent();
      this.RefCtrlKPLimity = ctrl;
      this.infraFormExtender.ExtendForm();
    }

    /// <summary>
    /// The title says thresholds when `czyProgresja` is true and limits otherwise; `.Value`
    /// requires the flag to be set. The number field is made writable just long enough to show the
    /// number, then locked again.
    /// </summary>
    public void OtworzOknoLimityMC(IWin32Window form, KPLimityNaglowki kpsl) {
      this.SuspendLayout();
      if (kpsl.czyProgresja.Value)
        this.Text = "Tablica progów miesięcznych";
      else this.Text = "Tablica limitów miesięcznych";
      this.kontrolkaLimityView.nrtablicyProstySlownik.ReadOnly = false;
      this.kontrolkaLimityView.nrtablicyProstySlownik.Text = kpsl.nrTablicyKP.ToString();
      this.kontrolkaLimityView.nrtablicyProstySlownik.ReadOnly = true;
      this.kontrolkaLimityView.UstawLimityMC(this.RefCtrlKPLimity);
      this.kontrolkaLimityView.groupboxTablicaLimitow.Text = "dla wybranego numeru z tabeli";
      this.ResumeLayout();
      this.ShowDialog(form);
    }

    /// <summary>
    /// Same steps as the monthly view, but loads the yearly values.
    /// </summary>
    public void OtworzOknoLimityROK(IWin32Window form, KPLimityNaglowki kpsl) {
      this.SuspendLayout();
      if (kpsl.czyProgresja.Value)
        this.Text = "Tablica progów rocznych";
      else this.Text = "Tablica limitów rocznych";
      this.kontrolkaLimityView.nrtablicyProstySlownik.ReadOnly = false;
      this.kontrolkaLimityView.nrtablicyProstySlownik.Text = kpsl.nrTablicyKP.ToString();
      this.kontrolkaLimityView.nrtablicyProstySlownik.ReadOnly = true;
      this.kontrolkaLimityView.UstawLimityROK(this.RefCtrlKPLimity);
      this.kontrolkaLimityView.groupboxTablicaLimitow.Text = "dla wybranego numeru z tabeli";
      this.ResumeLayout();
      this.ShowDialog(form);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.kontrolkaLimityView = new KPLimityView();
      this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
      this.SuspendLayout();
      this.kontrolkaLimityView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kontrolkaLimityView.Location = new System.Drawing.Point(0, 10);
      this.kontrolkaLimityView.Name = "kontrolkaLimityView";
      this.kontrolkaLimityView.NrTablicyKP = null;
      this.kontrolkaLimityView.ReadOnly = false;
      this.kontrolkaLimityView.Size = new System.Drawing.Size(388, 444);
      this.kontrolkaLimityView.TabIndex = 0;

      this.infraFormExtender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.infraFormExtender.Location = new System.Drawing.Point(12, 426);
      this.infraFormExtender.Name = "infraFormExtender";
      this.infraFormExtender.Size = new System.Drawing.Size(78, 16);
      this.infraFormExtender.SupressKeyEvents = false;
      this.infraFormExtender.TabIndex = 1;
      this.infraFormExtender.TabStop = false;

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(388, 454);
      this.Controls.Add(this.infraFormExtender);
      this.Controls.Add(this.kontrolkaLimityView);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SlLimityWartosci";
      this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "SlLimityWartosci";
      this.ResumeLayout(false);
    }
  }
}
