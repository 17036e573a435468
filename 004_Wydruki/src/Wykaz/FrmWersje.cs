// Wydruki.Wykaz.FrmWersje: okno wersji jednego wydruku, otwierane z wykazu wydruków (kliknięcie w
// kolumnę "Wersje"); dane daje CntrlWykazWydrukow.GetDataWersje. Napisane według wywołania w
// FrmWykazWydrukow.
namespace Wydruki.Wykaz
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Lista wersji wydruku: wersja, data, opis zmian, operator i data zapisu.
	/// </summary>
	public class FrmWersje : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dgWersje;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnZamknij;
		private System.Windows.Forms.BindingSource bdsWersje;
		/// <summary>
		/// The grid reads this dataset's XWydrukiWersje table through the binding source, matching
		/// its columns by table column name.
		/// </summary>
		private Wydruki.Wykaz.DSWersje dsWersje;
		private System.ComponentModel.IContainer components = null;

		private CntrlWykazWydrukow cntrl = null;

		#region Nasze metody

		/// <summary>
		/// InitializeComponent must run first, because it creates dsWersje. The controller, which
		/// takes the module symbol before the printout symbol, then loads the versions that the
		/// grid shows.
		/// </summary>
		internal FrmWersje(string symbolWydruku, string symbolModulu, CntrlWykazWydrukow cntrl)
		{
			InitializeComponent();
			this.cntrl = cntrl;
			this.Text = "Wersje wydruku " + symbolWydruku + " (moduł " + symbolModulu + ")";
			cntrl.GetDataWersje(dsWersje, symbolModulu, symbolWydruku);
		}

		#endregion

		private void btnZamknij_Click(object sender, EventArgs e)
		{
			// Close is needed when the form is shown non-modally; in a modal dialog the button's
			// DialogResult already closes it.
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// With AutoGenerateColumns off, only the five listed columns appear, for example Opis512
		/// as the 300-pixel "Opis zmian" column.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgWersje = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnZamknij = new System.Windows.Forms.Button();
			this.bdsWersje = new System.Windows.Forms.BindingSource(this.components);
			this.dsWersje = new Wydruki.Wykaz.DSWersje();
			((System.ComponentModel.ISupportInitialize)(this.dgWersje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsWersje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWersje)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dsWersje
			// 
			this.dsWersje.DataSetName = "DSWersje";
			// 
			// bdsWersje
			// 
			this.bdsWersje.AllowNew = false;
			this.bdsWersje.DataMember = "XWydrukiWersje";
			this.bdsWersje.DataSource = this.dsWersje;
			// 
			// dgWersje
			// 
			this.dgWersje.AllowUserToAddRows = false;
			this.dgWersje.AllowUserToDeleteRows = false;
			this.dgWersje.AutoGenerateColumns = false;
			this.dgWersje.ReadOnly = true;
			this.dgWersje.RowHeadersVisible = false;
			this.dgWersje.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgWersje.Columns.Add(Kolumna("Wersja", "Wersja", 60));
			this.dgWersje.Columns.Add(Kolumna("DataWersji", "Data wersji", 80));
			this.dgWersje.Columns.Add(Kolumna("Opis512", "Opis zmian", 300));
			this.dgWersje.Columns.Add(Kolumna("Oper", "Operator", 80));
			this.dgWersje.Columns.Add(Kolumna("DataCzas", "Data zapisu", 110));
			this.dgWersje.DataSource = this.bdsWersje;
			this.dgWersje.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgWersje.Location = new System.Drawing.Point(0, 0);
			this.dgWersje.Name = "dgWersje";
			this.dgWersje.Size = new System.Drawing.Size(640, 280);
			this.dgWersje.TabIndex = 0;
			// 
			// btnZamknij
			// 
			this.btnZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnZamknij.Location = new System.Drawing.Point(560, 3);
			this.btnZamknij.Name = "btnZamknij";
			this.btnZamknij.Size = new System.Drawing.Size(75, 23);
			this.btnZamknij.TabIndex = 0;
			this.btnZamknij.Text = "&Zamknij";
			this.btnZamknij.UseVisualStyleBackColor = true;
			this.btnZamknij.Click += new System.EventHandler(this.btnZamknij_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnZamknij);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 280);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(640, 29);
			this.panel1.TabIndex = 1;
			// 
			// FrmWersje
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnZamknij;
			this.ClientSize = new System.Drawing.Size(640, 309);
			this.Controls.Add(this.dgWersje);
			this.Controls.Add(this.panel1);
			this.Name = "FrmWersje";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wersje wydruku";
			((System.ComponentModel.ISupportInitialize)(this.dgWersje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsWersje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWersje)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Kolumna tekstowa siatki związana z kolumną tabeli.
		/// </summary>
		private static DataGridViewTextBoxColumn Kolumna(string pole, string naglowek, int szerokosc)
		{
			// The column is both bound and named by the field name exactly as given.
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			k.DataPropertyName = pole;
			k.Name = pole;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			return k;
		}

		#endregion
	}
}
