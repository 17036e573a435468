/*
 * Renumbers every KPKUPiC contract whose TypUmowy is not '1', using one of three schemes chosen
 * with radio buttons, and copies each new number into the tables that refer to it. After the user
 * confirms, btnOK_Click stores the scheme index in the GFNUMERUC parameter, calls
 * AnalizaBazySql.UsunFKMiedzyTabelami for KPWyplatyOsoby and KPWyplatySkladniki, and opens a
 * transaction. It then walks the contracts in the scheme's sort order and gives each one a
 * sequence number within its group. An exception in that walk rolls the transaction back, hands
 * the list back to DodajFK and closes the form. Otherwise source-document numbers are rebuilt, the
 * transaction is committed and DodajFK is called the same way. DajTypUmowyLitera supplies the type
 * letter used by scheme 3.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Infra.Bazy;
using Infra.Narzedzia;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Renumbers contracts in KPKUPiC.
	/// </summary>
	public class NrUmowyKPKUPiC : System.Windows.Forms.Form
	{
		DostepBd baza;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbtSchemat1;
		private System.Windows.Forms.RadioButton rbtSchemat2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnAnuluj;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblSlad;
        private RadioButton rbtSchemat3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public NrUmowyKPKUPiC(DostepBd pBaza)
		{
			InitializeComponent();
			baza = pBaza;
		}

		private void btnAnuluj_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Any answer except Yes leaves the database untouched.
			if (MessageBox.Show("Dopisać parametr 'GFNUMERUC' o podanej wartości i wykonać przenumerowanie?", "zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			AnalizaBazySql an = new AnalizaBazySql(baza);
			ArrayList FK = new ArrayList();
			// Both buttons stay disabled for the rest of the run. Both paths that finish the run
			// close the form.
			btnAnuluj.Enabled = false;
			btnOK.Enabled = false;

			DaneInstalacyjne.DopiszDane(baza);
			string TP = "";
			// TP becomes "0", "1" or "2" for schemes 1 to 3. rbtSchemat2 starts checked and the
			// radios exclude each other, so one value is set.
			if (rbtSchemat1.Checked)
				TP = "0";
			else if (rbtSchemat2.Checked)
				TP = "1";
			else if (rbtSchemat3.Checked)
				TP = "2";

            
			// This parameter update runs before OtworzTransakcje is called.
			baza.PolBezW("update KPParGlob set TekstParam=@0 where SyParam='GFNUMERUC'", TP, DbType.String, TP.Length);

			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			DataTable Umowy = new DataTable();
			DataTable DaneUmowy = new DataTable();
			string sort = " order by ";


			// The list returned here is passed to an.DodajFK for KPWyplatySkladniki on both the
			// failure path and the success path.
			FK = an.UsunFKMiedzyTabelami("KPWyplatyOsoby", "KPWyplatySkladniki");
			// The sort must keep each numbering group contiguous, because the sequence restarts
			// whenever the group key changes. Scheme 1 groups by NrEwid and year, scheme 2 by
			// year, and scheme 3 by type and year.
			if (rbtSchemat1.Checked)
			{
				sort += "NrEwid, DataUmowyOd";
			}
            else if (rbtSchemat2.Checked)
            {
                sort += "DataUmowyOd";
            }
            else
            {
                sort += "TypUmowy, DataUmowyOd";
            }
			string OdWersja = "";
			// ktory is the running number within the current group. OdWersja holds the previous
			// group key and starts empty, so the first row always starts at 1.
			int ktory = 0;
			Umowy = baza.PolDajDT_DA("select * from KPKUPiC where TypUmowy<>'1'" + sort);
            string err = "";
			try
			{
				for (int u = 0; u < Umowy.Rows.Count; u++)
				{
					lblSlad.Text = (u + 1).ToString() + "/" + Umowy.Rows.Count.ToString();
					lblSlad.Refresh();
					ktory++;
					string Rodzaj = Umowy.Rows[u]["TypUmowy"].ToString();
					string StaryNr = Umowy.Rows[u]["NrUmowy"].ToString();
					// int.Parse and the DateTime cast throw on bad or null values, which sends
					// control to the rollback catch. err keeps the NrEwid of the current row for
					// the error message.
					int NrEwid = int.Parse(Umowy.Rows[u]["NrEwid"].ToString());
					int Rok = ((DateTime)Umowy.Rows[u]["DataUmowyOd"]).Year;
                    err = "NrEwid=" + NrEwid.ToString();
					// Before renumbering, KPKUPiCDaneUmowy must hold a row under the old key with
					// the old number kept in NrWlasnyUmowy. The row is inserted if missing, or the
					// field is filled if it is empty. Parameters are passed as value, DbType and
					// size triples.
					DaneUmowy = baza.PolDajDT_DA("select * from KPKUPiCDaneUmowy where TypUmowy=@0 and NrEwid=@1 and NrUmowy=@2", Rodzaj, DbType.StringFixedLength, 1, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length);
					if (DaneUmowy.Rows.Count == 0)
					{
                        baza.PolBezW("insert into KPKUPiCDaneUmowy (TypUmowy, NrEwid, NrUmowy, NrWlasnyUmowy, DataZawarcia, CzyOdInnegoPracodawcy, NazwaInnegoPracodawcy, PodstawaPrawnaPrzekaz, Oper, DataCzas) values (@0, @1, @2, @3, @4, 0, '', '', 'GenerSQL', getdate())", Rodzaj, DbType.StringFixedLength, 1, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length, StaryNr, DbType.String, StaryNr.Length, (DateTime)Umowy.Rows[u]["DataUmowyOd"], DbType.DateTime, 10);
					}
					else
					{
						if (string.IsNullOrEmpty(DaneUmowy.Rows[0]["NrWlasnyUmowy"].ToString()))
						{
							baza.PolBezW("update KPKUPiCDaneUmowy set NrWlasnyUmowy=@3, oper='GenerSQL', DataCzas=getdate() where TypUmowy=@0 and NrEwid=@1 and NrUmowy=@2", Rodzaj, DbType.StringFixedLength, 1, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length, StaryNr, DbType.String, StaryNr.Length);
						}
					}
					string NowyNr = "";
					string wersja = "";

					if (rbtSchemat1.Checked)
					{
						wersja = NrEwid.ToString() + Rok.ToString();
					}
					else if (rbtSchemat2.Checked)
					{
						wersja = Rok.ToString();
					}
                    else
                    {
                        // Scheme 3 keys groups by year plus type letter. DajTypUmowyLitera throws
                        // for types outside 2–5, which aborts and rolls back the whole run.
                        wersja = Rok.ToString() + DajTypUmowyLitera(Rodzaj);
                    }

					if (wersja != OdWersja)
					{
						ktory = 1;
						OdWersja = wersja;
					}

                    if (rbtSchemat1.Checked || rbtSchemat2.Checked)
					{
						// Example: under scheme 2, the third contract dated 2015 becomes
						// "2015000003". Scheme 1 uses the same format, but the count restarts for
						// each NrEwid.
						NowyNr = Rok.ToString() + ktory.ToString("000000");
					}
                    else if (rbtSchemat3.Checked)
                    {
                        // Example: the second type "3" contract of 2015 becomes "2015D00002". Both
                        // formats are 10 characters long.
                        NowyNr = Rok.ToString() + DajTypUmowyLitera(Rodzaj) + ktory.ToString("00000");
                    }

                    // Rows that still carry the old number are moved to the new one in three
                    // tables. XKPRozdKo is matched on NrEwid and number only, without TypUmowy.
                    baza.PolBezW("update KPKUPiC set NrUmowy=@0 where TypUmowy=@1 and NrEwid=@2 and NrUmowy=@3", NowyNr, DbType.String, NowyNr.Length, Rodzaj, DbType.StringFixedLength, 1, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length);

                    baza.PolBezW("update KPWyplatySkladniki set NrUmowyWyplaty=@0 where TypUmowy=@1 and NrEwid=@2 and NrUmowyWyplaty=@3", NowyNr, DbType.String, NowyNr.Length, Rodzaj, DbType.StringFixedLength, 1, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length);

                    baza.PolBezW("update XKPRozdKo set NrUmowy=@0 where NrEwid=@1 and NrUmowy=@2", NowyNr, DbType.String, NowyNr.Length, NrEwid, DbType.Int32, 32, StaryNr, DbType.String, StaryNr.Length);
				}
			}
            catch (Exception ee)
            {
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				an.DodajFK("KPWyplatySkladniki", FK);
                MessageBox.Show("Aktualizacja nie powiodła się - dane są bez zmiany." + Environment.NewLine + err + Environment.NewLine + ee.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // For 14-character NrDokumZrodlo values, the first 10 characters are replaced with the
            // row's current NrUmowy and characters 11–14 are kept. For example, "2014000007/001"
            // becomes "2015000003/001".
            baza.PolBezW("update KPUCRachunki set NrDokumZrodlo=NrUmowy+SUBSTRING(NrDokumZrodlo,11,4) where TypUmowy>'1' and LEN(nrDokumZrodlo)=14");
            baza.PolBezW("update KPWyplatySkladniki set NrDokumZrodlo=NrUmowy+SUBSTRING(NrDokumZrodlo,11,4) where TypUmowy>'1' and LEN(nrDokumZrodlo)=14 and RejestrLP='C'");


			// The transaction is committed before DodajFK is called.
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			an.DodajFK("KPWyplatySkladniki", FK);
            MessageBox.Show("Aktualizacja została wykonana.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();

		}

        private string DajTypUmowyLitera(string pTypUmowy)
        {
            if (pTypUmowy == "2") return "Z";
            else if (pTypUmowy == "3") return "D";
            else if (pTypUmowy == "4") return "I";
            else if (pTypUmowy == "5") return "P";
            else throw new Exception("Błędny typ umowy");
        }

		/// <summary>
		/// Clears the "Ślad" placeholder text set in the designer, so the progress label starts
		/// blank.
		/// </summary>
		private void NrUmowyKPKUPiC_Shown(object sender, System.EventArgs e)
		{
			lblSlad.Text = "";
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NrUmowyKPKUPiC));
            this.label1 = new System.Windows.Forms.Label();
            this.rbtSchemat1 = new System.Windows.Forms.RadioButton();
            this.rbtSchemat2 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSlad = new System.Windows.Forms.Label();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.rbtSchemat3 = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(656, 199);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // rbtSchemat1
            // 
            this.rbtSchemat1.AutoSize = true;
            this.rbtSchemat1.Location = new System.Drawing.Point(138, 215);
            this.rbtSchemat1.Name = "rbtSchemat1";
            this.rbtSchemat1.Size = new System.Drawing.Size(240, 17);
            this.rbtSchemat1.TabIndex = 1;
            this.rbtSchemat1.Text = "Nowy numer zakładany według schematu 1. ";
            this.rbtSchemat1.UseVisualStyleBackColor = true;
            // 
            // rbtSchemat2
            // 
            this.rbtSchemat2.AutoSize = true;
            this.rbtSchemat2.Checked = true;
            this.rbtSchemat2.Location = new System.Drawing.Point(138, 239);
            this.rbtSchemat2.Name = "rbtSchemat2";
            this.rbtSchemat2.Size = new System.Drawing.Size(237, 17);
            this.rbtSchemat2.TabIndex = 2;
            this.rbtSchemat2.TabStop = true;
            this.rbtSchemat2.Text = "Nowy numer zakładany według schematu 2.";
            this.rbtSchemat2.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblSlad);
            this.panel1.Controls.Add(this.btnAnuluj);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 310);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(681, 58);
            this.panel1.TabIndex = 3;
            // 
            // lblSlad
            // 
            this.lblSlad.AutoSize = true;
            this.lblSlad.Location = new System.Drawing.Point(16, 19);
            this.lblSlad.Name = "lblSlad";
            this.lblSlad.Size = new System.Drawing.Size(28, 13);
            this.lblSlad.TabIndex = 2;
            this.lblSlad.Text = "Ślad";
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(563, 19);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 1;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(482, 19);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&O.K.";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbtSchemat3
            // 
            this.rbtSchemat3.AutoSize = true;
            this.rbtSchemat3.Location = new System.Drawing.Point(138, 262);
            this.rbtSchemat3.Name = "rbtSchemat3";
            this.rbtSchemat3.Size = new System.Drawing.Size(237, 17);
            this.rbtSchemat3.TabIndex = 4;
            this.rbtSchemat3.Text = "Nowy numer zakładany według schematu 3.";
            this.rbtSchemat3.UseVisualStyleBackColor = true;
            // 
            // NrUmowyKPKUPiC
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(681, 368);
            this.Controls.Add(this.rbtSchemat3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rbtSchemat2);
            this.Controls.Add(this.rbtSchemat1);
            this.Controls.Add(this.label1);
            this.Name = "NrUmowyKPKUPiC";
            this.Text = "Zmiana NrUmowy w KPKUPiC";
            this.Shown += new System.EventHandler(this.NrUmowyKPKUPiC_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


	}
}
