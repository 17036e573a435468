/*
 * Sends the typed SySlowRdAnal, SlAnal, first name, surname and e-mail to DaneInfraWWW.FKDajHaslo,
 * then shows the returned string as the password, with a login built from the names, in a group
 * box that starts hidden.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DaneInstallWS;

    public class ZalozKontrahenta : Form
    {
        private Button wykonaj;
        private Panel panel1;
        private Label hasloLabel;
        private GroupBox hasloBox;
        private TextBox eMail;
        private Label label2;
        private TextBox sySlowRdAnal;
        private Label label1;
        private TextBox slAnal;
        private Label label3;
        private TextBox imie;
        private Label labelI;
        private Label loginLabel;
        private TextBox nazwisko;
        private Label label4;
        private CheckBox administratorCheckBox;
        private IContainer components = null;

        public ZalozKontrahenta()
        {
            InitializeComponent();
        }

        private void wykonaj_Click(object sender, EventArgs e)
        {
            // The box is hidden during the call, so if FKDajHaslo throws, the box stays hidden
            // instead of showing an earlier result.
            hasloBox.Visible = false;
            String has = DaneInfraWWW.FKDajHaslo(sySlowRdAnal.Text, slAnal.Text, imie.Text, nazwisko.Text, eMail.Text);
            hasloLabel.Text = has;
            // The login joins first name and surname with no separator, so X and Y give XY; it is
            // built here, not returned by the call.
            loginLabel.Text = imie.Text + nazwisko.Text;

            hasloBox.Visible = true;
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
            wykonaj = new Button();
            panel1 = new Panel();
            hasloLabel = new Label();
            hasloBox = new GroupBox();
            loginLabel = new Label();
            eMail = new TextBox();
            label2 = new Label();
            sySlowRdAnal = new TextBox();
            label1 = new Label();
            slAnal = new TextBox();
            label3 = new Label();
            imie = new TextBox();
            labelI = new Label();
            nazwisko = new TextBox();
            label4 = new Label();
            administratorCheckBox = new CheckBox();
            panel1.SuspendLayout();
            hasloBox.SuspendLayout();
            SuspendLayout();
            // 
            // wykonaj
            // 
            wykonaj.Location = new Point(161, 22);
            wykonaj.Name = "wykonaj";
            wykonaj.Size = new Size(75, 23);
            wykonaj.TabIndex = 0;
            wykonaj.Text = "&Wykonaj";
            wykonaj.UseVisualStyleBackColor = true;
            wykonaj.Click += new EventHandler(wykonaj_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(wykonaj);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 300);
            panel1.Name = "panel1";
            panel1.Size = new Size(464, 68);
            panel1.TabIndex = 3;
            // 
            // hasloLabel
            // 
            hasloLabel.Dock = DockStyle.Bottom;
            hasloLabel.Location = new Point(3, 53);
            hasloLabel.Name = "hasloLabel";
            hasloLabel.Size = new Size(273, 27);
            hasloLabel.TabIndex = 0;
            hasloLabel.Text = "hasloLabel";
            hasloLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hasloBox
            // 
            hasloBox.Controls.Add(loginLabel);
            hasloBox.Controls.Add(hasloLabel);
            hasloBox.Location = new Point(67, 193);
            hasloBox.Name = "hasloBox";
            hasloBox.Size = new Size(279, 83);
            hasloBox.TabIndex = 6;
            hasloBox.TabStop = false;
            hasloBox.Text = "Wygenerowany login i hasło";
            hasloBox.Visible = false;
            // 
            // loginLabel
            // 
            loginLabel.Dock = DockStyle.Bottom;
            loginLabel.Location = new Point(3, 26);
            loginLabel.Name = "loginLabel";
            loginLabel.Size = new Size(273, 27);
            loginLabel.TabIndex = 1;
            loginLabel.Text = "loginLabel";
            loginLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // eMail
            // 
            eMail.Location = new Point(209, 120);
            eMail.Name = "eMail";
            eMail.Size = new Size(134, 20);
            eMail.TabIndex = 10;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(61, 127);
            label2.Name = "label2";
            label2.Size = new Size(38, 13);
            label2.TabIndex = 9;
            label2.Text = "e-Mail:";
            // 
            // sySlowRdAnal
            // 
            sySlowRdAnal.Location = new Point(209, 16);
            sySlowRdAnal.Name = "sySlowRdAnal";
            sySlowRdAnal.Size = new Size(134, 20);
            sySlowRdAnal.TabIndex = 8;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(61, 23);
            label1.Name = "label1";
            label1.Size = new Size(80, 13);
            label1.TabIndex = 7;
            label1.Text = "SySlowRdAnal:";
            // 
            // slAnal
            // 
            slAnal.Location = new Point(209, 42);
            slAnal.Name = "slAnal";
            slAnal.Size = new Size(134, 20);
            slAnal.TabIndex = 12;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(61, 49);
            label3.Name = "label3";
            label3.Size = new Size(40, 13);
            label3.TabIndex = 11;
            label3.Text = "SlAnal:";
            // 
            // imie
            // 
            imie.Location = new Point(209, 68);
            imie.Name = "imie";
            imie.Size = new Size(134, 20);
            imie.TabIndex = 14;
            // 
            // labelI
            // 
            labelI.AutoSize = true;
            labelI.Location = new Point(61, 75);
            labelI.Name = "labelI";
            labelI.Size = new Size(29, 13);
            labelI.TabIndex = 13;
            labelI.Text = "Imię:";
            // 
            // nazwisko
            // 
            nazwisko.Location = new Point(209, 94);
            nazwisko.Name = "nazwisko";
            nazwisko.Size = new Size(134, 20);
            nazwisko.TabIndex = 16;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(61, 101);
            label4.Name = "label4";
            label4.Size = new Size(56, 13);
            label4.TabIndex = 15;
            label4.Text = "Nazwisko:";
            // 
            // administratorCheckBox
            // 
            administratorCheckBox.AutoSize = true;
            administratorCheckBox.Location = new Point(209, 147);
            administratorCheckBox.Name = "administratorCheckBox";
            administratorCheckBox.Size = new Size(86, 17);
            administratorCheckBox.TabIndex = 17;
            administratorCheckBox.Text = "Administrator";
            administratorCheckBox.UseVisualStyleBackColor = true;
            // 
            // ZalozKontrahenta
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 368);
            Controls.Add(administratorCheckBox);
            Controls.Add(nazwisko);
            Controls.Add(label4);
            Controls.Add(imie);
            Controls.Add(labelI);
            Controls.Add(slAnal);
            Controls.Add(label3);
            Controls.Add(eMail);
            Controls.Add(label2);
            Controls.Add(sySlowRdAnal);
            Controls.Add(label1);
            Controls.Add(hasloBox);
            Controls.Add(panel1);
            Name = "ZalozKontrahenta";
            Text = "ZalozKontrahenta";
            panel1.ResumeLayout(false);
            hasloBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
