using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1List;
using C1.Win.C1TrueDBGrid;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Infra.Bezpieczenstwo;
using Infra.KP.Wspolne.Model;
using Infra.Standardy;


namespace Infra.KP.Wspolne.Widok
{
  public class FrmWyborOsobTest : FrmWyborOsob
  {
    public FrmWyborOsobTest()
    {
      InitializeComponent();
    }

    public FrmWyborOsobTest(Uprawnienia upr):base(upr)
    {
      // InitializeComponent reconfigures the grid that the base form creates, so it must run after
      // base(upr).
      InitializeComponent();
      ToolStripButton btn = new ToolStripButton("Okno 1");
      btn.Click += btnOkno1_Click;
      // Appended to the inherited toolbar, after the items already on it.
      toolPasekNarzedzi.Items.Add(btn);
    }

    private void btnOkno1_Click(object sender, EventArgs e)
    {
      KontekstWybranychOsob kontekst = DajKontekst();
      // With nobody selected, only a warning is shown and no personal-data window opens.
      if (kontekst.LiczbaOsob == 0)
      {
        OknaDialogowe.WarningSzablon("Nie wybrano żadnej osoby", "Uwaga");
      }
      else
      {
        FrmDaneOsoboweTest okno = FrmDaneOsoboweTest.DajOknoWKontekscie(kontekst);
        // Opened non-modally, owned by the context's parent window.
        okno.Show(kontekst.OknoNadrzedne);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Kod generowany przez Projektanta składników

    // Wymagana zmienna projektanta.
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
    /// jej zawartości w edytorze kodu.
    /// </summary>
    private void InitializeComponent()
    {
      // Konfigurujemy FlexGrid'a
      ((System.ComponentModel.ISupportInitialize)(gridOknoWyboruKP)).BeginInit();
      this.SuspendLayout();

      // trvStatus
      trvStatus.LineColor = System.Drawing.Color.Black;
      // Obowiązkowe zmiany w FlexGridzie
      // Dodajemy jeszcze jeden wiersz stały na początku (bo Fixed = 2)
      gridOknoWyboruKP.Rows.Count = 2;
      // Ustawiamy domyślną wysokość wierszy
      gridOknoWyboruKP.Rows.DefaultSize = 17;
      // Zmieniamy właściwość Fixed na wartość 2.
      // Definiuje ona liczbę utrwalonych wierszy u góry tabeli.
      gridOknoWyboruKP.Rows.Fixed = 2;

      // FrmWyborOsobTest
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(786, 459);
      this.Name = "FrmWyborOsobTest";
      ((System.ComponentModel.ISupportInitialize)(this.gridOknoWyboruKP)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

  }
}
