/*
 * Checks that invoice lines priced under the 'EMAT' price list for a chosen sale month and year
 * have matching quantities in the [tran] table of a second database. The connection string for
 * that database is read from FAParGlob. Invoice lines are grouped and summed, and each group's key
 * is matched against [tran] by the same keys plus month and year. Missing entries, quantity
 * mismatches and, optionally, WZ numbers that disagree with invoice numbers are each reported in
 * their own message box. The work runs on the UI thread, with a label showing which row is being
 * checked.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Infra;

namespace GenerSQL {
	public class FrmFaPozWZ:Form {
		Infra.Bazy.DostepBd baza;
		Infra.Bazy.DostepBd bazaEMAT;
		int vMiesiacSprzedazy, vRokSprzedazy;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbxMies;
		private System.Windows.Forms.TextBox tbxRok;
		private System.Windows.Forms.Label lblSlad;
		private System.Windows.Forms.CheckBox cbxValtanex;
		private System.ComponentModel.IContainer components = null;

		public FrmFaPozWZ(Infra.Bazy.DostepBd pBaza) {
			InitializeComponent();
			baza=pBaza;
			lblSlad.Text="";
		}

		void btnOK_Click(object sender, EventArgs e) {
			// The EMAT connection string is reread on every click, so a changed parameter takes
			// effect without reopening the form.
			string stb=baza.PolDajStr("select WartoscParam from FAParGlob where syparam='EMATSQL'");
			bazaEMAT=Infra.Bazy.FabrykaDostepu.DajDostepBd(stb);
			// If TryParse fails, the field is set to 0 and the queries run with that value.
			int.TryParse(tbxMies.Text, out vMiesiacSprzedazy);
			int.TryParse(tbxRok.Text, out vRokSprzedazy);
			DataTable dfpz=new DataTable();
			DataTable dt=new DataTable();
			dfpz=baza.PolDajDT_DA
				(@"select distinct sum(Ilosc) Ilosc, KodPozycjiCennikowej, SyZak, SyMag, SyMat, WyrCen, RejestrFaktur, NrFaktury
					from fafaktpoz where KodCennika='EMAT' and RokSprzedazy=@0 and MiesiacSprzedazy=@1 
					group by KodPozycjiCennikowej, SyZak, SyMag, SyMat, WyrCen, RejestrFaktur, NrFaktury",
					vRokSprzedazy,DbType.Int32,32,
					vMiesiacSprzedazy,DbType.Int32,32);
			// Each grouped row yields a separate [tran] query and may raise several message boxes.
			foreach(DataRow rw in dfpz.Rows) {
				int vSyZak=int.Parse(rw["SyZak"].ToString());
				int vSyMag=int.Parse(rw["SyMag"].ToString());
				// The first three characters of the price position code give the document symbol,
				// and the text from offset 3 is parsed as the document number.
				string vSyDok=rw["KodPozycjiCennikowej"].ToString().Substring(0,3).Trim();
				int vNrDok=int.Parse(rw["KodPozycjiCennikowej"].ToString().Substr(3,5));
				decimal vIlo=decimal.Parse(rw["Ilosc"].ToString());
				string vSyMat=rw["SyMat"].ToString().Trim();
				int vWyrCen=int.Parse(rw["WyrCen"].ToString());
				dt=bazaEMAT.PolDajDT_DA
					(@"select sum(Ilo) Ilo from [tran] where SyZak=@0 and SyMag=@1 and SyDok=@2 and NrDok=@3 and 
																				SyMat=@4 and WyrCen=@5 and Mies=@6 and Rok=@7",
											vSyZak,DbType.Int32,32,
											vSyMag,DbType.Int32,32,
											vSyDok,DbType.String,vSyDok.Length,
											vNrDok,DbType.Int64,64,
											vSyMat,DbType.String,vSyMat.Length,
											vWyrCen,DbType.Int32,32,
											vMiesiacSprzedazy,DbType.Int32,32,
											vRokSprzedazy,DbType.Int32,32);
				lblSlad.Text="Zak="+vSyZak.ToString()+" Mag="+vSyMag.ToString()+" Dok="+vSyDok+vNrDok.ToString()+" SyMat="+vSyMat+" "+vWyrCen.ToString();
				// Refresh repaints the label immediately, because the loop blocks the message
				// pump.
				lblSlad.Refresh();
				if(cbxValtanex.Checked) {
					// With Valtanex checked, the WZ number is expected to equal the invoice number
					// plus 1000 times the month; for example, invoice 45 in month 3 expects WZ
					// 3045.
					if(!(int.Parse(rw["NrFaktury"].ToString())+1000*vMiesiacSprzedazy==vNrDok))
						MessageBox.Show("Błędny numer WZ: Zak="+vSyZak.ToString()+" Mag="+vSyMag.ToString()+" Dok="+vSyDok+" "+
							vNrDok.ToString()+" SyMat="+vSyMat+" "+vWyrCen.ToString()+" Fakt="+rw["RejestrFaktur"].ToString()+" "+rw["NrFaktury"].ToString());
				}
				// SUM over no matching rows returns one row with a NULL value, which shows as an
				// empty string, so this is reported as a missing entry rather than parsed.
				if(dt.Rows.Count<=0 || string.IsNullOrWhiteSpace(dt.Rows[0]["Ilo"].ToString()))
					MessageBox.Show("Brak pozycji w TRAN dla Zak="+vSyZak.ToString()+" Mag="+vSyMag.ToString()+" Dok="+vSyDok+" "+
						vNrDok.ToString()+" SyMat="+vSyMat+" "+vWyrCen.ToString()+" Fakt="+rw["RejestrFaktur"].ToString()+" "+rw["NrFaktury"].ToString());
				else if(decimal.Parse(dt.Rows[0]["Ilo"].ToString())!=vIlo)
					MessageBox.Show("Błędna ilość dla Zak="+vSyZak.ToString()+" Mag="+vSyMag.ToString()+" Dok="+vSyDok+" "+
						vNrDok.ToString()+" SyMat="+vSyMat+" "+vWyrCen.ToString()+" ilość TRAN="+decimal.Parse(dt.Rows[0]["Ilo"].ToString()).ToString()+" ilość FAKT="+
						vIlo.ToString()+" Fakt="+rw["RejestrFaktur"].ToString()+" "+rw["NrFaktury"].ToString());
			}
			// The trace label is cleared only after the loop finishes, so an exception leaves the
			// last processed key visible.
			lblSlad.Text="";
			lblSlad.Refresh();
			MessageBox.Show("Funkcja zakończona");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxMies = new System.Windows.Forms.TextBox();
            this.tbxRok = new System.Windows.Forms.TextBox();
            this.lblSlad = new System.Windows.Forms.Label();
            this.cbxValtanex = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(514, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Program wykona sprawdzenie czy wszystkie pozycje faktur dla cennika \'EMAT\' mają odpowiedn" +
    "ik w TRAN \r\ni czy mają zgodne symbole indeksów i ilosci.";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(472, 115);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(136, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Wykonaj sprawdzenie";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Miesiąc / rok sprzedaży";
            // 
            // tbxMies
            // 
            this.tbxMies.Location = new System.Drawing.Point(149, 61);
            this.tbxMies.Name = "tbxMies";
            this.tbxMies.Size = new System.Drawing.Size(32, 20);
            this.tbxMies.TabIndex = 1;
            // 
            // tbxRok
            // 
            this.tbxRok.Location = new System.Drawing.Point(187, 61);
            this.tbxRok.Name = "tbxRok";
            this.tbxRok.Size = new System.Drawing.Size(56, 20);
            this.tbxRok.TabIndex = 2;
            // 
            // lblSlad
            // 
            this.lblSlad.AutoSize = true;
            this.lblSlad.Location = new System.Drawing.Point(24, 127);
            this.lblSlad.Name = "lblSlad";
            this.lblSlad.Size = new System.Drawing.Size(28, 13);
            this.lblSlad.TabIndex = 11;
            this.lblSlad.Text = "Ślad";
            // 
            // cbxValtanex
            // 
            this.cbxValtanex.AutoSize = true;
            this.cbxValtanex.Location = new System.Drawing.Point(325, 63);
            this.cbxValtanex.Name = "cbxValtanex";
            this.cbxValtanex.Size = new System.Drawing.Size(70, 17);
            this.cbxValtanex.TabIndex = 12;
            this.cbxValtanex.Text = "Valtanex";
            this.cbxValtanex.UseVisualStyleBackColor = true;
            // 
            // FrmFaPozWZ
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 150);
            this.Controls.Add(this.cbxValtanex);
            this.Controls.Add(this.lblSlad);
            this.Controls.Add(this.tbxRok);
            this.Controls.Add(this.tbxMies);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Name = "FrmFaPozWZ";
            this.Text = "Pozycje faktur - WZ-tki";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
