/*
 * Passes the text typed into the box to DaneInst.WykonajSQL for the database given at
 * construction, and shows any reply other than the exact string "true" as an error.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Bazy;
    using DaneInstallWS;

    public class WykonajKomendeSqlWBazieWS : Form
    {
        private DostepBd baza;

        private Panel panel1;
        private Button wykonaj;
        private TextBox komenda;
        private IContainer components = null;

        public WykonajKomendeSqlWBazieWS(DostepBd pBaza)
        {
            InitializeComponent();
            baza = pBaza;

        }

        private void wykonaj_Click(object sender, EventArgs e)
        {
            // A new DaneInst is built over the same baza on each click.
            DaneInst danein = new DaneInst(baza);

            String s = komenda.Text;

            s = danein.WykonajSQL(s);
            // The comparison is exact and case-sensitive, so a reply of "True" is reported as an
            // error.
            if (s != "true")
               MessageBox.Show(s, "Błąd");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            wykonaj = new Button();
            komenda = new TextBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(wykonaj);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 373);
            panel1.Name = "panel1";
            panel1.Size = new Size(643, 59);
            panel1.TabIndex = 0;
            // 
            // wykonaj
            // 
            wykonaj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            wykonaj.Location = new Point(556, 24);
            wykonaj.Name = "wykonaj";
            wykonaj.Size = new Size(75, 23);
            wykonaj.TabIndex = 0;
            wykonaj.Text = "&Wykonaj";
            wykonaj.UseVisualStyleBackColor = true;
            wykonaj.Click += new EventHandler(wykonaj_Click);
            // 
            // komenda
            // 
            komenda.AcceptsReturn = true;
            komenda.Dock = DockStyle.Fill;
            komenda.Location = new Point(0, 0);
            komenda.Multiline = true;
            komenda.Name = "komenda";
            komenda.ScrollBars = ScrollBars.Both;
            komenda.Size = new Size(643, 373);
            komenda.TabIndex = 1;
            // 
            // WykonajKomendeSqlWBazieWS
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(643, 432);
            Controls.Add(komenda);
            Controls.Add(panel1);
            Name = "WykonajKomendeSqlWBazieWS";
            Text = "WykonajKomendeSqlWBazieWS";
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
