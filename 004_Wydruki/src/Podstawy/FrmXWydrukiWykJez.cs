// Wydruki.Podstawy.FrmXWydrukiWykJez: okno tłumaczenia wydruku (tytuły i teksty wydruku obok
// polskich, w wybranym języku), sterowane przez PrintTranslationController (GetData, GetTlum,
// ZapiszTeksty). Napisane według wywołań w PrintTranslationController.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Infra.Standardy;

	/// <summary>
	/// Tłumaczenie wydruku: wybór języka, tytuły (skrócony i linie 1-4) oraz teksty wydruku z
	/// polskim oryginałem i tłumaczeniem do wpisania; Zapisz zapisuje tłumaczenie w jednej transakcji.
	/// </summary>
	public class FrmXWydrukiWykJez : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlJezyk;
		private System.Windows.Forms.Label lblJezyk;
		private System.Windows.Forms.ComboBox cmbJezyk;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.DataGridView dgTytuly;
		private System.Windows.Forms.DataGridView dgTeksty;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnZapisz;
		private System.Windows.Forms.Button btnZamknij;
		/// <summary>
		/// bdsTytuly binds dgTytuly to the XWydrukiWykJezDoTab table and bdsTeksty binds dgTeksty
		/// to XJezykiTeksty, both in dsWydruki.
		/// </summary>
		private System.Windows.Forms.BindingSource bdsTytuly;
		private System.Windows.Forms.BindingSource bdsTeksty;
		/// <summary>
		/// One DataSet serves the whole form: GetData and GetTlum fill it, the grids edit it and
		/// ZapiszTeksty saves from it.
		/// </summary>
		private Wydruki.Podstawy.DSWydruki dsWydruki;
		private System.ComponentModel.IContainer components = null;

		// nasze zmienne
		private PrintTranslationController cntrl = null;
		private Infra.Bezpieczenstwo.Uprawnienia upr = null;
		/// <summary>Symbol języka, na który się tłumaczy ("" - nie wybrano).</summary>
		private string jezyk = "";
		/// <summary>Czy okno osadzone w innym nie może być zamknięte przez użytkownika.</summary>
		private bool nieZamykaj = false;
		/// <summary>Blokuje obsługę zmiany wyboru w liście języków, gdy wybór zmienia kod.</summary>
		private bool ustawianieJezyka = false;

		#region Nasze metody

		internal FrmXWydrukiWykJez(PrintTranslationController cntrl, Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			InitializeComponent();
			this.cntrl = cntrl;
			this.upr = upr;
			// After SetData no language is chosen, so jezyk stays empty and Zapisz refuses until
			// ZmienJezyk runs, from the list or from the caller.
			SetData();
		}

		/// <summary>
		/// Wczytuje polskie tytuły i teksty wydruku oraz listę języków (bez polskiego).
		/// </summary>
		private void SetData()
		{
			cntrl.GetData(dsWydruki);
			// Clearing the items can raise SelectedIndexChanged; the flag makes the handler
			// return, and finally clears it even when filling fails.
			ustawianieJezyka = true;
			try
			{
				cmbJezyk.Items.Clear();
				// The symbol is compared upper-cased, so "PL", "pl" or "Pl" are all left out of
				// the list.
				foreach (DSWydruki.XJezykiRow r in dsWydruki.XJezyki)
					if (r.SyJezyka.ToUpper() != "PL")
						cmbJezyk.Items.Add(r.SyJezyka);
			}
			finally
			{
				ustawianieJezyka = false;
			}
		}

		/// <summary>
		/// Ustawia język tłumaczenia i wczytuje zapisane w nim tytuły i teksty wydruku.
		/// </summary>
		/// <param name="syJezyka">Symbol języka.</param>
		public void ZmienJezyk(string syJezyka)
		{
			ustawianieJezyka = true;
			try
			{
				// A symbol not in the list, for example "PL", is appended so the list can still
				// show it.
				int i = cmbJezyk.Items.IndexOf(syJezyka);
				if (i < 0)
					i = cmbJezyk.Items.Add(syJezyka);
				// Setting SelectedIndex raises SelectedIndexChanged; with the flag set the handler
				// returns instead of calling ZmienJezyk again.
				cmbJezyk.SelectedIndex = i;
			}
			finally
			{
				ustawianieJezyka = false;
			}
			// jezyk is the symbol btnZapisz passes to ZapiszTeksty.
			jezyk = syJezyka;
			cntrl.GetTlum(dsWydruki, syJezyka);
			DSWydruki.XJezykiRow rj = dsWydruki.XJezyki.FindBySyJezyka(syJezyka);
			// Shows the language name from XJezyki, or just "Język:" when the symbol has no row
			// there.
			lblJezyk.Text = rj != null ? "Język: " + rj.Nazwa : "Język:";
		}

		/// <summary>
		/// Blokuje zmianę języka (okno osadzone, język ustala wywołujący).
		/// </summary>
		public void ZablokujJezyk()
		{
			// Only the list is disabled; ZmienJezyk can still be called from code.
			cmbJezyk.Enabled = false;
		}

		/// <summary>
		/// Okno osadzone w innym: bez przycisku Zamknij, użytkownik go nie zamyka.
		/// </summary>
		public void DontClose()
		{
			// Read by FrmXWydrukiWykJez_FormClosing to cancel closes the user starts.
			nieZamykaj = true;
			btnZamknij.Visible = false;
			this.ControlBox = false;
		}

		#endregion

		#region Event handlery

		private void cmbJezyk_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns while code sets the selection and when nothing is selected, as after
			// Items.Clear.
			if (ustawianieJezyka || cmbJezyk.SelectedIndex < 0)
				return;
			try
			{
				ZmienJezyk(cmbJezyk.SelectedItem.ToString());
			}
			catch (Exception ex)
			{
				// A load error is shown and the form stays open.
				OknaDialogowe.ErrorSzablon("Nie udało się wczytać tłumaczenia wydruku", "Błąd tłumaczenia", ex);
			}
		}

		private void btnZapisz_Click(object sender, EventArgs e)
		{
			if (jezyk == "")
			{
				OknaDialogowe.AsteriskSzablon("Wybierz język tłumaczenia", "Brak języka", this);
				return;
			}
			// Validate and both EndEdit calls move pending cell edits into the DataSet rows before
			// ZapiszTeksty reads them.
			this.Validate();
			bdsTytuly.EndEdit();
			bdsTeksty.EndEdit();
			if (cntrl.ZapiszTeksty(dsWydruki, jezyk))
			{
				// Accepting only after a successful save keeps the changes of a failed save in the
				// rows, so the user can retry.
				dsWydruki.AcceptChanges();
				OknaDialogowe.AsteriskSzablon("Tłumaczenie zostało zapisane", "Zapis tłumaczenia", this);
			}
			else
				OknaDialogowe.ModyfikacjaNiePowiodlaSie(this);
		}

		private void btnZamknij_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FrmXWydrukiWykJez_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only closes with CloseReason.UserClosing are cancelled; other reasons, such as
			// Windows shutdown, still close the form.
			if (nieZamykaj && e.CloseReason == CloseReason.UserClosing)
				e.Cancel = true;
		}

		#endregion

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
			this.pnlJezyk = new System.Windows.Forms.Panel();
			this.lblJezyk = new System.Windows.Forms.Label();
			this.cmbJezyk = new System.Windows.Forms.ComboBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.dgTytuly = new System.Windows.Forms.DataGridView();
			this.dgTeksty = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnZapisz = new System.Windows.Forms.Button();
			this.btnZamknij = new System.Windows.Forms.Button();
			this.bdsTytuly = new System.Windows.Forms.BindingSource(this.components);
			this.bdsTeksty = new System.Windows.Forms.BindingSource(this.components);
			this.dsWydruki = new Wydruki.Podstawy.DSWydruki();
			((System.ComponentModel.ISupportInitialize)(this.dgTytuly)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgTeksty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTytuly)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTeksty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWydruki)).BeginInit();
			this.pnlJezyk.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dsWydruki
			// 
			this.dsWydruki.DataSetName = "DSWydruki";
			// 
			// bdsTytuly
			// 
			this.bdsTytuly.AllowNew = false;
			this.bdsTytuly.DataMember = "XWydrukiWykJezDoTab";
			this.bdsTytuly.DataSource = this.dsWydruki;
			// 
			// bdsTeksty
			// 
			this.bdsTeksty.AllowNew = false;
			this.bdsTeksty.DataMember = "XJezykiTeksty";
			this.bdsTeksty.DataSource = this.dsWydruki;
			// 
			// lblJezyk
			// 
			this.lblJezyk.AutoSize = true;
			this.lblJezyk.Location = new System.Drawing.Point(3, 8);
			this.lblJezyk.Name = "lblJezyk";
			this.lblJezyk.Text = "Język:";
			// 
			// cmbJezyk
			// 
			this.cmbJezyk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbJezyk.Location = new System.Drawing.Point(160, 4);
			this.cmbJezyk.Name = "cmbJezyk";
			this.cmbJezyk.Size = new System.Drawing.Size(80, 21);
			this.cmbJezyk.TabIndex = 0;
			this.cmbJezyk.SelectedIndexChanged += new System.EventHandler(this.cmbJezyk_SelectedIndexChanged);
			// 
			// pnlJezyk
			// 
			this.pnlJezyk.Controls.Add(this.lblJezyk);
			this.pnlJezyk.Controls.Add(this.cmbJezyk);
			this.pnlJezyk.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlJezyk.Name = "pnlJezyk";
			this.pnlJezyk.Size = new System.Drawing.Size(640, 29);
			this.pnlJezyk.TabIndex = 0;
			// 
			// dgTytuly
			// 
			UstawSiatke(this.dgTytuly, this.bdsTytuly);
			this.dgTytuly.Columns.Add(Kolumna("Pozycja", "Pozycja", 100, true));
			this.dgTytuly.Columns.Add(Kolumna("TekstPL", "Tekst polski", 250, true));
			this.dgTytuly.Columns.Add(Kolumna("TekstTlumaczony", "Tłumaczenie", 250, false));
			this.dgTytuly.Name = "dgTytuly";
			this.dgTytuly.TabIndex = 0;
			// 
			// dgTeksty
			// 
			UstawSiatke(this.dgTeksty, this.bdsTeksty);
			this.dgTeksty.Columns.Add(Kolumna("LpTekstu", "Lp", 40, true));
			this.dgTeksty.Columns.Add(Kolumna("Tekst250", "Tekst polski", 290, true));
			this.dgTeksty.Columns.Add(Kolumna("TekstTlumaczony", "Tłumaczenie", 290, false));
			this.dgTeksty.Name = "dgTeksty";
			this.dgTeksty.TabIndex = 0;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.dgTytuly);
			this.splitContainer1.Panel2.Controls.Add(this.dgTeksty);
			this.splitContainer1.Size = new System.Drawing.Size(640, 380);
			this.splitContainer1.SplitterDistance = 140;
			this.splitContainer1.TabIndex = 1;
			// 
			// btnZapisz
			// 
			this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZapisz.Location = new System.Drawing.Point(479, 3);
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
			this.btnZamknij.Location = new System.Drawing.Point(560, 3);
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
			this.panel1.Size = new System.Drawing.Size(640, 29);
			this.panel1.TabIndex = 2;
			// 
			// FrmXWydrukiWykJez
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 438);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.pnlJezyk);
			this.Controls.Add(this.panel1);
			this.Name = "FrmXWydrukiWykJez";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tłumaczenie wydruku";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmXWydrukiWykJez_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dgTytuly)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgTeksty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTytuly)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bdsTeksty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsWydruki)).EndInit();
			this.pnlJezyk.ResumeLayout(false);
			this.pnlJezyk.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Wspólne ustawienia obu siatek: bez dodawania i usuwania wierszy, związane ze źródłem.
		/// </summary>
		private static void UstawSiatke(DataGridView dg, BindingSource bds)
		{
			dg.AllowUserToAddRows = false;
			dg.AllowUserToDeleteRows = false;
			// With AutoGenerateColumns off only the columns built by Kolumna appear; in both grids
			// just TekstTlumaczony is editable.
			dg.AutoGenerateColumns = false;
			dg.RowHeadersVisible = false;
			dg.Dock = System.Windows.Forms.DockStyle.Fill;
			dg.DataSource = bds;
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
			k.ReadOnly = tylkoDoOdczytu;
			return k;
		}

		#endregion
	}
}
