// Wydruki.Podstawy.FrmXWydrukiPar: okno parametrów wydruku (grupa, symbol, opis, typ i wartość do
// zmiany), sterowane przez CntrlXWydrukiPar.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Infra.Standardy;

	/// <summary>
	/// Parametry wydruku; zmienia się tylko kolumnę Wartość, Zapisz zapisuje zmienione wiersze.
	/// </summary>
	public class FrmXWydrukiPar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dgMain;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnZapisz;
		private System.Windows.Forms.Button btnZamknij;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The controller that loaded the parameters; btnZapisz hands the edited table back to its
		/// Zapisz.
		/// </summary>
		private CntrlXWydrukiPar cntrl = null;
		/// <summary>
		/// The same DataTable the controller passed in and the grid shows, so grid edits mark its
		/// rows Modified and Zapisz writes only those rows.
		/// </summary>
		private DataTable dtParametry = null;

		internal FrmXWydrukiPar(CntrlXWydrukiPar cntrl, DataTable dtParametry, string tytul)
		{
			InitializeComponent();
			this.cntrl = cntrl;
			this.dtParametry = dtParametry;
			this.Text = tytul;
			dgMain.DataSource = dtParametry;
		}

		private void btnZapisz_Click(object sender, EventArgs e)
		{
			// Validate and EndEdit push the value still in the cell editor into its DataRow;
			// without them the last typed value would not be Modified and would not be saved.
			this.Validate();
			dgMain.EndEdit();
			// On success Zapisz has called AcceptChanges, so saved rows stop counting as Modified;
			// on failure the rows keep their changes and the user can click again.
			if (cntrl.Zapisz(dtParametry))
				OknaDialogowe.AsteriskSzablon("Parametry zostały zapisane", "Zapis parametrów", this);
			else
				OknaDialogowe.ModyfikacjaNiePowiodlaSie(this);
		}

		private void btnZamknij_Click(object sender, EventArgs e)
		{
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgMain = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnZapisz = new System.Windows.Forms.Button();
			this.btnZamknij = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgMain
			// 
			this.dgMain.AllowUserToAddRows = false;
			this.dgMain.AllowUserToDeleteRows = false;
			this.dgMain.AutoGenerateColumns = false;
			this.dgMain.RowHeadersVisible = false;
			this.dgMain.Columns.Add(Kolumna("Uzytkownik", "Użytkownik", 80, true));
			this.dgMain.Columns.Add(Kolumna("SymbolGrupy", "Grupa", 50, true));
			this.dgMain.Columns.Add(Kolumna("SymbolParametru", "Parametr", 100, true));
			this.dgMain.Columns.Add(Kolumna("Opis", "Opis", 220, true));
			this.dgMain.Columns.Add(Kolumna("TypParametru", "Typ", 35, true));
			this.dgMain.Columns.Add(Kolumna("Wartosc", "Wartość", 120, false));
			this.dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgMain.Name = "dgMain";
			this.dgMain.Size = new System.Drawing.Size(620, 300);
			this.dgMain.TabIndex = 0;
			// 
			// btnZapisz
			// 
			this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZapisz.Location = new System.Drawing.Point(459, 3);
			this.btnZapisz.Name = "btnZapisz";
			this.btnZapisz.Size = new System.Drawing.Size(75, 23);
			this.btnZapisz.TabIndex = 0;
			this.btnZapisz.Text = "&Zapisz";
			this.btnZapisz.UseVisualStyleBackColor = true;
			this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
			// 
			// btnZamknij
			// 
			this.btnZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnZamknij.Location = new System.Drawing.Point(540, 3);
			this.btnZamknij.Name = "btnZamknij";
			this.btnZamknij.Size = new System.Drawing.Size(75, 23);
			this.btnZamknij.TabIndex = 1;
			this.btnZamknij.Text = "Za&mknij";
			this.btnZamknij.UseVisualStyleBackColor = true;
			this.btnZamknij.Click += new System.EventHandler(this.btnZamknij_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnZapisz);
			this.panel1.Controls.Add(this.btnZamknij);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(620, 29);
			this.panel1.TabIndex = 1;
			// 
			// FrmXWydrukiPar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnZamknij;
			this.ClientSize = new System.Drawing.Size(620, 329);
			this.Controls.Add(this.dgMain);
			this.Controls.Add(this.panel1);
			this.Name = "FrmXWydrukiPar";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parametry wydruku";
			((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Kolumna tekstowa siatki związana z kolumną tabeli.
		/// </summary>
		private static DataGridViewTextBoxColumn Kolumna(string pole, string naglowek, int szerokosc, bool tylkoDoOdczytu)
		{
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			k.DataPropertyName = pole;
			k.Name = pole;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			// Only the Wartosc column is created editable.
			k.ReadOnly = tylkoDoOdczytu;
			return k;
		}

		#endregion
	}
}
