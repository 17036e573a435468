/*
 * Replaces the analytic ending of one ledger account with another in four tables, for one
 * accounting period and an inclusive range of months. The button handler builds the old account by
 * joining tbxSynt and tbxAnalOld, and the new one by joining tbxSynt and tbxAnalNew. For each
 * table and column it first counts the rows that match the old account and then updates them, all
 * inside one transaction on the DostepBd passed to the constructor. The counts are reported only
 * after a successful commit; any error rolls everything back.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Infra.Bazy;

    public class FrmFKUtilAnal : Form
    {
        private DostepBd baza;
        private IContainer components = null;
        private Label label1;
        private Label label11;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label8;
        private Label label9;
        private Button btnOK;
        private TextBox tbxAnalNew;
        private TextBox tbxAnalOld;
        private TextBox tbxMcDo;
        private TextBox tbxMcOd;
        private TextBox tbxOkresO;
        private TextBox tbxSynt;

        public FrmFKUtilAnal(DostepBd pBaza)
        {
            this.InitializeComponent();
            this.baza = pBaza;
        }

        /// <summary>
        /// Example: tbxSynt "201-", tbxAnalOld "01" and tbxAnalNew "05" turn account "201-01" into
        /// "201-05". The match is exact equality, not a prefix, so only accounts equal to the
        /// joined string change.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            // Opened before the try block, so the catch below handles only failures after both the
            // connection and the transaction are open.
            this.baza.OtworzPolaczenie();
            this.baza.OtworzTransakcje();
            try
            {
                string textData = "select count(*) from FKDekrety where KontoWN=@0 and OkresO=@1 and Mies>=@2 and Mies<=@3";
                // Parameters go as a flat array of triples: value, DbType and size. Strings use
                // their own length as size; the period and months are parsed to int and sent as
                // Int16 with size 16. A non-numeric entry makes int.Parse throw here, after the
                // transaction is open.
                num = this.baza.PolDajInt(textData, new object[] { this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                // Each count runs before its update; after the update no rows would match the old
                // account, so the reported figure would be zero.
                textData = "update FKDekrety set KontoWN=@0 where KontoWN=@1 and OkresO=@2 and Mies>=@3 and Mies<=@4";
                this.baza.PolBezW(textData, new object[] { this.tbxSynt.Text + this.tbxAnalNew.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalNew.Text).Length, this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "SELECT COUNT(*) from FKDekrety where KontoMA=@0 and OkresO=@1 and Mies>=@2 and Mies<=@3";
                num2 = this.baza.PolDajInt(textData, new object[] { this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "update FKDekrety set KontoMA=@0 where KontoMA=@1 and OkresO=@2 and Mies>=@3 and Mies<=@4";
                this.baza.PolBezW(textData, new object[] { this.tbxSynt.Text + this.tbxAnalNew.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalNew.Text).Length, this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "select count(*) from FKRDekrety where OstatnieKonto=@0 and OkresO=@1 and Mies>=@2 and Mies<=@3";
                num3 = this.baza.PolDajInt(textData, new object[] { this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "update FKRDekrety set OstatnieKonto=@0 where OstatnieKonto=@1 and OkresO=@2 and Mies>=@3 and Mies<=@4";
                this.baza.PolBezW(textData, new object[] { this.tbxSynt.Text + this.tbxAnalNew.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalNew.Text).Length, this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "select count(*) from FKRDekretyRozliczenia where OstatnieKonto=@0 and OkresO=@1 and Mies>=@2 and Mies<=@3";
                num4 = this.baza.PolDajInt(textData, new object[] { this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                textData = "update FKRDekretyRozliczenia set OstatnieKonto=@0 where OstatnieKonto=@1 and OkresO=@2 and Mies>=@3 and Mies<=@4";
                this.baza.PolBezW(textData, new object[] { this.tbxSynt.Text + this.tbxAnalNew.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalNew.Text).Length, this.tbxSynt.Text + this.tbxAnalOld.Text, DbType.String, (this.tbxSynt.Text + this.tbxAnalOld.Text).Length, int.Parse(this.tbxOkresO.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcOd.Text), DbType.Int16, 0x10, int.Parse(this.tbxMcDo.Text), DbType.Int16, 0x10 });
                // Commits all four updates together before closing the connection.
                this.baza.ZamknijTransakcje(true);
                this.baza.ZamknijPolaczenie();
            }
            catch (Exception exception)
            {
                // Rolls back every update made so far and returns, so the summary below appears
                // only after a commit.
                this.baza.ZamknijTransakcje(false);
                this.baza.ZamknijPolaczenie();
                MessageBox.Show(exception.Message);
                return;
            }
            // Lists the four counts taken before the updates, one per table and column in
            // processing order.
            MessageBox.Show(("Wykonano." + Environment.NewLine + "FKDekrety KontoWN pozycji " + num.ToString()) + Environment.NewLine + "FKDekrety KontoMA pozycji " + num2.ToString() + Environment.NewLine + "FKRDekrety OstatnieKonto pozycji " + num3.ToString() + Environment.NewLine + "FKRDekretyRozliczenia OstatnieKonto pozycji " + num4.ToString());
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.tbxOkresO = new TextBox();
            this.label3 = new Label();
            this.tbxMcOd = new TextBox();
            this.tbxMcDo = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.tbxSynt = new TextBox();
            this.label6 = new Label();
            this.tbxAnalOld = new TextBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.tbxAnalNew = new TextBox();
            this.label11 = new Label();
            this.btnOK = new Button();
            base.SuspendLayout();
            this.label1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x261, 0x19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Program wykonuje zmianę kont analitycznych w plikach: FKDekrety, FKRDekrety i i FKRDekretyRozliczenia.";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x25, 0x30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x8e, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Nr okresu obrachunkowego:";
            this.tbxOkresO.Location = new Point(0xc7, 0x2d);
            this.tbxOkresO.Name = "tbxOkresO";
            this.tbxOkresO.Size = new Size(0x34, 20);
            this.tbxOkresO.TabIndex = 2;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(40, 0x4d);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x55, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Miesiące od - do";
            this.tbxMcOd.Location = new Point(0xc7, 0x4a);
            this.tbxMcOd.Name = "tbxMcOd";
            this.tbxMcOd.Size = new Size(0x1d, 20);
            this.tbxMcOd.TabIndex = 4;
            this.tbxMcDo.Location = new Point(0x105, 0x4a);
            this.tbxMcDo.Name = "tbxMcDo";
            this.tbxMcDo.Size = new Size(0x1d, 20);
            this.tbxMcDo.TabIndex = 5;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(240, 0x4d);
            this.label4.Name = "label4";
            this.label4.Size = new Size(10, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "-";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x2b, 0x6c);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x7f, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Początkowa część konta";
            this.tbxSynt.Location = new Point(0xc6, 0x69);
            this.tbxSynt.Name = "tbxSynt";
            this.tbxSynt.Size = new Size(0x83, 20);
            this.tbxSynt.TabIndex = 8;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x15d, 0x6c);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0xba, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "(ta część konta pozostaje bez zmiany)";
            this.tbxAnalOld.Location = new Point(0xc5, 0xdb);
            this.tbxAnalOld.Name = "tbxAnalOld";
            this.tbxAnalOld.Size = new Size(0x83, 20);
            this.tbxAnalOld.TabIndex = 11;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(4, 220);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0xa5, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Końcowa część konta (usuwana)";
            this.label9.Location = new Point(0xf3, 0x8a);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x180, 60);
            this.label9.TabIndex = 13;
            this.label9.Text = "UWAGA:\r\n Proszę pamiętać, że program będzie wykonywał zwykłe sumowanie \r\n poczatkowej i końcowej częśći konta. Dlatego początkową część konta \r\n należy zakończyć znakiem \"-\"";
            this.tbxAnalNew.Location = new Point(0xc5, 0xf5);
            this.tbxAnalNew.Name = "tbxAnalNew";
            this.tbxAnalNew.Size = new Size(0x83, 20);
            this.tbxAnalNew.TabIndex = 15;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(4, 0xf8);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0xbc, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "Końcowa część konta (wprowadzana)";
            this.btnOK.Location = new Point(0x1ba, 0x117);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(110, 0x17);
            this.btnOK.TabIndex = 0x10;
            this.btnOK.Text = "Wykonaj zmianę";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x27f, 0x148);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.tbxAnalNew);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.tbxAnalOld);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.tbxSynt);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.tbxMcDo);
            base.Controls.Add(this.tbxMcOd);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.tbxOkresO);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Name = "FrmFKUtilAnal";
            this.Text = "Zmiana numerów analityk";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
