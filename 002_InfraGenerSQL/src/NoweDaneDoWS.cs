/*
 * Imports code/name pairs from text files into two database tables, with one browse button and one
 * load button per table. Each browse button puts a path chosen in the shared openFileDialog into
 * its text box. Each load button reads that file line by line, splits every line at its first
 * space into a code and a name, and sends an insert-if-absent statement through
 * DaneInstallWS.DaneInst.WykonajSQL, which is built on the connection given to the constructor.
 * Both loaders use the licznik label as a progress counter. They report lines they skip in message
 * boxes and then carry on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Infra;
using Infra.Narzedzia;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Loads PKD data from text files into the web service database.
	/// </summary>
	public class NoweDaneDoWS : System.Windows.Forms.Form
	{
		DostepBd baza;  
		int L1;
		int L2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox plikPKD;
		private System.Windows.Forms.Button helpPKD;
		private System.Windows.Forms.Button pobierzPKD;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label licznik;
		private System.Windows.Forms.Button pobierzPKDDzialy;
		private System.Windows.Forms.Button helpPKDDzialy;
		private System.Windows.Forms.TextBox plikPKDDzialy;
		private System.Windows.Forms.Label label2;
        SplashDialog splash = new SplashDialog("Wczytanie danych instalacyjnych",
                                               "Sprawdzenie czy są nowe dane");
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Builds the controls first, then keeps the connection that both loaders pass to DaneInst.
		/// </summary>
		public NoweDaneDoWS(DostepBd pBaza, int pL1, int pL2)
		{
			InitializeComponent();
			baza = pBaza;
			L1 = pL1;
			L2 = pL2;
		}

		private void helpPKD_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				plikPKD.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Expected line layout is a code, one space, then the name, for example "01.11.Z Uprawa
		/// zbóż".
		/// </summary>
		private void pobierzPKD_Click(object sender, System.EventArgs e)
		{
			StreamReader sr = null;
			try
			{
				// Encoding.Default reads the file in the system ANSI code page. Any failure to
				// open it, such as an empty or missing path, shows a message and returns before
				// any database work.
				sr = new StreamReader(plikPKD.Text, System.Text.Encoding.Default);
			}
			catch
			{
				MessageBox.Show("Brak pliku z danymi", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            DaneInstallWS.DaneInst dane = new DaneInstallWS.DaneInst(baza);
			string linia, cmd, pkd, nazwa;
			int i = 0;

			try 
			{
				while ((linia = sr.ReadLine()) != null)
				{
					// The counter shows how many lines came before the current one, so it starts
					// at 0. Refresh repaints it at once because this loop runs on the UI thread
					// and never pumps messages.
					licznik.Text = i++.ToString();
					licznik.Refresh();
					// Apostrophes are removed because code and name are later wrapped in single
					// quotes inside the SQL text. Trimming afterwards stops leading spaces from
					// yielding an empty code.
					linia = linia.Replace("'", "");
					linia = linia.Trim();
					// A line with no space is reported as not loaded if it has text. A blank line
					// is skipped silently.
					if (linia.IndexOf(" ") < 0)
					{
						if (linia.Length > 0)
							MessageBox.Show(linia, "Nie wczytano");
						continue;
					}
					// The line splits at the first space only, so "01.11.Z Uprawa zbóż" gives pkd
					// '01.11.Z' and nazwa 'Uprawa zbóż', and any later spaces stay in the name.
					pkd = "'" + linia.Substring(0, linia.IndexOf(" ")) + "'";
					nazwa = "'" + linia.Substring(linia.IndexOf(" ") + 1) + "'";
					// The "if not exists" guard makes a re-run of the same file add nothing. A
					// code already present under Wersja 1 keeps its old name.
					cmd = "if not exists (select * from PKD_1 where Wersja=1 and SyPKD="+pkd+") insert into PKD_1 (Wersja, SyPKD, NaPKD) values ( 1, "+pkd+", "+nazwa+")";

					// Success is the string "true". Any other result is shown together with the
					// line, and the loop moves on to the next line.
					cmd = dane.WykonajSQL(cmd);
					if (cmd != "true")
                        MessageBox.Show(linia + " - " + cmd, "Nie wczytano");
				}
			}
			catch (Exception ee)
			{
				// An exception ends the loop at the current line. Lines handled before it are not
				// revisited.
				MessageBox.Show(ee.Message);
			}
			finally
			{
				// The reader is closed whether the loop ends normally or through the catch.
				sr.Close();
			}



		}

		private void helpPKDDzialy_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				plikPKDDzialy.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Same procedure as pobierzPKD_Click, but it targets PKDDzialy_1 with the SyPKDDzial and
		/// NaPKDDzial columns.
		/// </summary>
		private void pobierzPKDDzialy_Click(object sender, System.EventArgs e)
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(plikPKDDzialy.Text, System.Text.Encoding.Default);
			}
			catch
			{
				MessageBox.Show("Brak pliku z danymi", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            DaneInstallWS.DaneInst dane = new DaneInstallWS.DaneInst(baza);
			string linia, cmd, pkd, nazwa;
			int i = 0;

			try 
			{
				while ((linia = sr.ReadLine()) != null)
				{
					licznik.Text = i++.ToString();
					licznik.Refresh();
					linia = linia.Replace("'", "");
					linia = linia.Trim();
					if (linia.IndexOf(" ") < 0)
					{
						if (linia.Length > 0)
							MessageBox.Show(linia, "Nie wczytano");
						continue;
					}
					pkd = "'" + linia.Substring(0, linia.IndexOf(" ")) + "'";
					nazwa = "'" + linia.Substring(linia.IndexOf(" ") + 1) + "'";
					// The existence check is keyed on SyPKDDzial under Wersja 1, so existing rows
					// are left as they are.
					cmd = "if not exists (select * from PKDDzialy_1 where Wersja=1 and SyPKDDzial="+pkd+") insert into PKDDzialy_1 (Wersja, SyPKDDzial, NaPKDDzial) values ( 1, "+pkd+", "+nazwa+")";

					cmd = dane.WykonajSQL(cmd);
					if (cmd != "true")
                        MessageBox.Show(linia + " - " + cmd, "Nie wczytano");
				}
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.Message);
			}
			finally
			{
				sr.Close();
			}

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.plikPKD = new System.Windows.Forms.TextBox();
			this.helpPKD = new System.Windows.Forms.Button();
			this.pobierzPKD = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.licznik = new System.Windows.Forms.Label();
			this.pobierzPKDDzialy = new System.Windows.Forms.Button();
			this.helpPKDDzialy = new System.Windows.Forms.Button();
			this.plikPKDDzialy = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "PKD";
			// 
			// plikPKD
			// 
			this.plikPKD.Location = new System.Drawing.Point(117, 11);
			this.plikPKD.Name = "plikPKD";
			this.plikPKD.Size = new System.Drawing.Size(392, 20);
			this.plikPKD.TabIndex = 1;
			// 
			// helpPKD
			// 
			this.helpPKD.Location = new System.Drawing.Point(515, 8);
			this.helpPKD.Name = "helpPKD";
			this.helpPKD.Size = new System.Drawing.Size(26, 23);
			this.helpPKD.TabIndex = 2;
			this.helpPKD.Text = "...";
			this.helpPKD.UseVisualStyleBackColor = true;
			this.helpPKD.Click += new System.EventHandler(this.helpPKD_Click);
			// 
			// pobierzPKD
			// 
			this.pobierzPKD.Location = new System.Drawing.Point(547, 9);
			this.pobierzPKD.Name = "pobierzPKD";
			this.pobierzPKD.Size = new System.Drawing.Size(75, 23);
			this.pobierzPKD.TabIndex = 3;
			this.pobierzPKD.Text = "Wczytaj";
			this.pobierzPKD.UseVisualStyleBackColor = true;
			this.pobierzPKD.Click += new System.EventHandler(this.pobierzPKD_Click);
			// 
			// licznik
			// 
			this.licznik.AutoSize = true;
			this.licznik.Location = new System.Drawing.Point(556, 248);
			this.licznik.Name = "licznik";
			this.licznik.Size = new System.Drawing.Size(0, 13);
			this.licznik.TabIndex = 4;
			// 
			// pobierzPKDDzialy
			// 
			this.pobierzPKDDzialy.Location = new System.Drawing.Point(547, 49);
			this.pobierzPKDDzialy.Name = "pobierzPKDDzialy";
			this.pobierzPKDDzialy.Size = new System.Drawing.Size(75, 23);
			this.pobierzPKDDzialy.TabIndex = 8;
			this.pobierzPKDDzialy.Text = "Wczytaj";
			this.pobierzPKDDzialy.UseVisualStyleBackColor = true;
			this.pobierzPKDDzialy.Click += new System.EventHandler(this.pobierzPKDDzialy_Click);
			// 
			// helpPKDDzialy
			// 
			this.helpPKDDzialy.Location = new System.Drawing.Point(515, 48);
			this.helpPKDDzialy.Name = "helpPKDDzialy";
			this.helpPKDDzialy.Size = new System.Drawing.Size(26, 23);
			this.helpPKDDzialy.TabIndex = 7;
			this.helpPKDDzialy.Text = "...";
			this.helpPKDDzialy.UseVisualStyleBackColor = true;
			this.helpPKDDzialy.Click += new System.EventHandler(this.helpPKDDzialy_Click);
			// 
			// plikPKDDzialy
			// 
			this.plikPKDDzialy.Location = new System.Drawing.Point(117, 51);
			this.plikPKDDzialy.Name = "plikPKDDzialy";
			this.plikPKDDzialy.Size = new System.Drawing.Size(392, 20);
			this.plikPKDDzialy.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "PKD działy";
			// 
			// NoweDaneDoWS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(644, 273);
			this.Controls.Add(this.pobierzPKDDzialy);
			this.Controls.Add(this.helpPKDDzialy);
			this.Controls.Add(this.plikPKDDzialy);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.licznik);
			this.Controls.Add(this.pobierzPKD);
			this.Controls.Add(this.helpPKD);
			this.Controls.Add(this.plikPKD);
			this.Controls.Add(this.label1);
			this.Name = "NoweDaneDoWS";
			this.Text = "Pobranie danych z plików tekstowych i wpisanie ich do bazy danych Web Service-ów" +
				"";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


	}
}
