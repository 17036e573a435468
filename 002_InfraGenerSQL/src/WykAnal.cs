/*
 * Shows a caller's DataTable in an editable grid and accepts it only if every row's SySlowObNag
 * value has a definition that CntrlXNagObEw.DajXNagObEw can find. The grid and the OK check share
 * one table, so the check reads what the grid shows. OK walks the rows and sets DialogResult only
 * once the outcome is final. The Anuluj button cancels outright.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Bazy;
    using Infra.Formy;
    using Infra.XInfra;
    using Narzedzia;

    public class WykAnal : Form
    {
        private DataTable dtWykAnal;

        private Panel panel1;
        private Button buttonAnuluj;
        private Button buttonOK;
        private InfraFlexGrid infraFlexGridWykanal;
        private IContainer components = null;


        public WykAnal(DataTable dtw)
        {
            this.InitializeComponent();

            this.dtWykAnal = dtw;
            this.infraFlexGridWykanal.DataSource = this.dtWykAnal;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CntrlXNagObEw  cntrlXNagObEw = new CntrlXNagObEw(null);

            String sl;
            foreach (DataRow wiersz in this.dtWykAnal.Rows)
            {
                sl = wiersz["SySlowObNag"].ToString();
                // The loop stops at the first row with no definition, and later rows go unchecked.
                // Yes returns without setting DialogResult, so the form stays open for correction;
                // No sets Cancel.
                if (cntrlXNagObEw.DajXNagObEw(sl) == null)
                {
                    DialogResult dRes = MessageBox.Show("Brak definicji słownika - " + sl + " w tabeli XNAGOBEW -nie można kontynuować, Poprawiasz",
                                                        "Błąd - brak definicji",                                                       
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Hand);

                    if (dRes == DialogResult.No)
                    {
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }

                    return;
                }
            }

            // Reached only when no row failed the check, which includes an empty table.
            this.DialogResult = DialogResult.OK;
            return;
        }

        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WykAnal));
            this.panel1 = new Panel();
            this.buttonAnuluj = new Button();
            this.buttonOK = new Button();
            this.infraFlexGridWykanal = new InfraFlexGrid();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGridWykanal)).BeginInit();
            base.SuspendLayout();
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonAnuluj);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0xd1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x25c, 0x26);
            this.panel1.TabIndex = 0;
            this.buttonAnuluj.DialogResult = DialogResult.Cancel;
            this.buttonAnuluj.Location = new Point(0x203, 8);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new Size(0x4b, 0x17);
            this.buttonAnuluj.TabIndex = 1;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            this.buttonAnuluj.Click += new EventHandler(this.buttonAnuluj_Click);
            this.buttonOK.Location = new Point(0x1a9, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x4b, 0x17);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.infraFlexGridWykanal.AllowEditing = true;
            this.infraFlexGridWykanal.DoubleClickAkceptujeOkno = false; // a double click edits the cell; OK checks the dictionaries
            this.infraFlexGridWykanal.AutoSearchDelay = 5.0;
            this.infraFlexGridWykanal.ColumnInfo = resources.GetString("infraFlexGridWykanal.ColumnInfo");
            this.infraFlexGridWykanal.Dock = DockStyle.Fill;
            this.infraFlexGridWykanal.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.infraFlexGridWykanal.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.infraFlexGridWykanal.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.infraFlexGridWykanal.Location = new Point(0, 0);
            this.infraFlexGridWykanal.Name = "infraFlexGridWykanal";
            this.infraFlexGridWykanal.OriginalFilter = "";
            this.infraFlexGridWykanal.Rows.DefaultSize = 0x11;
            this.infraFlexGridWykanal.Rows.Fixed = 2;
            this.infraFlexGridWykanal.Size = new Size(0x25c, 0xd1);
            this.infraFlexGridWykanal.StyleInfo = resources.GetString("infraFlexGridWykanal.StyleInfo");
            this.infraFlexGridWykanal.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x25c, 0xf7);
            base.Controls.Add(this.infraFlexGridWykanal);
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "WykAnal";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = @"Zmiana  typu kontrahentów i symbolu Ob. ew. ";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGridWykanal)).EndInit();
            base.ResumeLayout(false);
        }

    }
}
