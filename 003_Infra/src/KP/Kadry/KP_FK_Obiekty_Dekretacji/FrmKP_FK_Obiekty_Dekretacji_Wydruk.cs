/*
 * Prints a report through FrmWydruk. Drukuj passes it repDetale plus repZaslepka in the other
 * report slots, then, unless f.Anuluj is true, binds repDetale's three subreports to the given
 * binding sources and calls PokazSlownik. Both reports get their definitions from form resources
 * in InitializeComponent.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Infra.Bezpieczenstwo;
using C1.Win.C1List;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji
{
	public class FrmKP_FK_Obiekty_Dekretacji_Wydruk : Form
	{
        private CntrlKP_FK_Obiekty_Dekretacji cntrl;
        private Uprawnienia upr;
        DSKP_FK_Obiekty_Dekretacji ds;
        private C1.Win.C1Report.C1Report repZaslepka;
        private C1.Win.C1Report.C1Report repDetale;
        private System.ComponentModel.IContainer components = null;

		public FrmKP_FK_Obiekty_Dekretacji_Wydruk(CntrlKP_FK_Obiekty_Dekretacji cntrl, Uprawnienia upr)
		{
			InitializeComponent();     
            this.cntrl = cntrl;
            this.upr = upr;		
		}

        public void Drukuj(BindingSource bds1, BindingSource bds2, BindingSource bds3, DSKP_FK_Obiekty_Dekretacji ds)
        {
            FrmWydruk f = new FrmWydruk(this, upr, "NKP", "KP-FK-001", repZaslepka, repZaslepka, repZaslepka, repZaslepka, repDetale, repZaslepka,
                        bds1, new Dictionary<string, string>(), new string[] {});

            // Returning here leaves the subreports unbound and PokazSlownik uncalled.
            if (f.Anuluj == true) return;

            // Binding happens after FrmWydruk is built and before PokazSlownik runs. SubRep1 uses
            // bds1, the same source passed to FrmWydruk above.
            repDetale.Fields["SubRep1"].Subreport.DataSource.Recordset = (object)bds1;
            repDetale.Fields["SubRep2"].Subreport.DataSource.Recordset = (object)bds2;
            repDetale.Fields["SubRep3"].Subreport.DataSource.Recordset = (object)bds3;

            f.PokazSlownik();


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmKP_FK_Obiekty_Dekretacji_Wydruk));
            this.ds = new Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji.DSKP_FK_Obiekty_Dekretacji();
            this.repZaslepka = new C1.Win.C1Report.C1Report();
            this.repDetale = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repZaslepka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).BeginInit();
            this.SuspendLayout();
            // 
            // ds
            // 
            this.ds.DataSetName = "DSKP_FK_Obiekty_Dekretacji";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // repZaslepka
            // 
            this.repZaslepka.ReportDefinition = resources.GetString("repZaslepka.ReportDefinition");
            this.repZaslepka.ReportName = "New Report";
            // 
            // repDetale
            // 
            this.repDetale.ReportDefinition = resources.GetString("repDetale.ReportDefinition");
            this.repDetale.ReportName = "New Report";
            // 
            // FrmKP_FK_Obiekty_Dekretacji_Wydruk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 262);
            this.Name = "FrmKP_FK_Obiekty_Dekretacji_Wydruk";
            this.Text = "FrmKP_FK_Obiekty_Dekretacji_Wydruk";
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repZaslepka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}

}
