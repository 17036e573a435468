// Wydruki.Wykaz.FrmTlumaczenia: okno wykonanych tłumaczeń jednego wydruku (tytuły w językach innych
// niż polski), otwierane z wykazu wydruków (kolumna "Tłumaczenia wykonane"); dane daje
// CntrlWykazWydrukow.GetDataTlumaczenia. Napisane według wywołania w
// FrmWykazWydrukow.
namespace Wydruki.Wykaz
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Lista tłumaczeń wydruku: język, tytuł skrócony i linie tytułu, operator i data zapisu.
	/// </summary>
	public class FrmTlumaczenia : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dgTlumaczenia;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnZamknij;
		private System.Windows.Forms.BindingSource bdsTlumaczenia;
		/// <summary>
		/// The grid reads this dataset's XWydrukiWykJez table through the binding source, matching
		/// its columns by table column name.
		/// </summary>
		private Wydruki.Wykaz.DSTlumaczenia dsTlumaczenia;
		private System.ComponentModel.IContainer components = null;

		private CntrlWykazWydrukow cntrl = null;

		#region Nasze metody

		/// <summary>
		/// InitializeComponent must run first, because it creates dsTlumaczenia. The controller,
		/// which takes the module symbol before the printout symbol, then fills the table that the
		/// grid shows.
		/// </summary>
		internal FrmTlumaczenia(string symbolWydruku, string symbolModulu, CntrlWykazWydrukow cntrl)
		{
			InitializeComponent();
			this.cntrl = cntrl;
			this.Text = "Tłumaczenia wydruku " + symbolWydruku + " (moduł " + symbolModulu + ")";
			cntrl.GetDataTlumaczenia(dsTlumaczenia, symbolModulu, symbolWydruku);
		}

		#endregion

		private void btnZamknij_Click(object sender, EventArgs e)
		{
			// Close also ends a non-modal Show, where the button's DialogResult alone would not
			// close the form.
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
		/// With AutoGenerateColumns off, only the nine listed columns appear in the grid.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgTlumaczenia = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnZamknij = new System.Windows.Forms.Button();
			this.bdsTlumaczenia = new System.Windows.Forms.BindingSource(this.components);
			this.dsTlumaczenia = new Wydruki.Wykaz.DSTlumaczenia();
			((System.ComponentModel.ISupportInitialize)(this.dgTlumaczenia)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTlumaczenia)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTlumaczenia)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dsTlumaczenia
			// 
			this.dsTlumaczenia.DataSetName = "DSTlumaczenia";
			// 
			// bdsTlumaczenia
			// 
			this.bdsTlumaczenia.AllowNew = false;
			this.bdsTlumaczenia.DataMember = "XWydrukiWykJez";
			this.bdsTlumaczenia.DataSource = this.dsTlumaczenia;
			// 
			// dgTlumaczenia
			// 
			this.dgTlumaczenia.AllowUserToAddRows = false;
			this.dgTlumaczenia.AllowUserToDeleteRows = false;
			this.dgTlumaczenia.AutoGenerateColumns = false;
			this.dgTlumaczenia.ReadOnly = true;
			this.dgTlumaczenia.RowHeadersVisible = false;
			this.dgTlumaczenia.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgTlumaczenia.Columns.Add(Kolumna("SyJezyka", "Język", 45));
			this.dgTlumaczenia.Columns.Add(Kolumna("NazwaJezyka", "Nazwa języka", 90));
			this.dgTlumaczenia.Columns.Add(Kolumna("TytulSkrot", "Tytuł skrócony", 160));
			this.dgTlumaczenia.Columns.Add(Kolumna("Tytul1", "Tytuł linia 1", 160));
			this.dgTlumaczenia.Columns.Add(Kolumna("Tytul2", "Tytuł linia 2", 120));
			this.dgTlumaczenia.Columns.Add(Kolumna("Tytul3", "Tytuł linia 3", 120));
			this.dgTlumaczenia.Columns.Add(Kolumna("Tytul4", "Tytuł linia 4", 120));
			this.dgTlumaczenia.Columns.Add(Kolumna("Oper", "Operator", 80));
			this.dgTlumaczenia.Columns.Add(Kolumna("DataCzas", "Data zapisu", 110));
			this.dgTlumaczenia.DataSource = this.bdsTlumaczenia;
			this.dgTlumaczenia.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgTlumaczenia.Location = new System.Drawing.Point(0, 0);
			this.dgTlumaczenia.Name = "dgTlumaczenia";
			this.dgTlumaczenia.Size = new System.Drawing.Size(640, 280);
			this.dgTlumaczenia.TabIndex = 0;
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
			// FrmTlumaczenia
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnZamknij;
			this.ClientSize = new System.Drawing.Size(640, 309);
			this.Controls.Add(this.dgTlumaczenia);
			this.Controls.Add(this.panel1);
			this.Name = "FrmTlumaczenia";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tłumaczenia wydruku";
			((System.ComponentModel.ISupportInitialize)(this.dgTlumaczenia)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTlumaczenia)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTlumaczenia)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Kolumna tekstowa siatki związana z kolumną tabeli.
		/// </summary>
		private static DataGridViewTextBoxColumn Kolumna(string pole, string naglowek, int szerokosc)
		{
			// Name and DataPropertyName share the field name, so Kolumna("Oper", "Operator", 80)
			// binds table column Oper under the header Operator, 80 pixels wide.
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
