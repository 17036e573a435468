// Missing window of GenerSQL (its caller: GenerSQLMain.btnUmZlecUmPrace_Click): turns chosen
// civil contracts of mandate (KPKUPiC, TypUmowy '2') into employment contracts (TypUmowy '1') of
// the chosen kind (KPSlUmowy), with the contract's own records (KPKUPiCDaneUmowy, KPKHP,
// KPKUPiCUZUS, KPKUPiCStKosz), in one transaction like the contract number change (NrUmowyKPKUPiC).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bazy;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Zamiana umów zlecenia na umowy o pracę.
	/// </summary>
	public class FrmUmZlecUmPrace : Form
	{
		/// <summary>Tabele umowy, w których zmienia się typ umowy (klucz: TypUmowy, NrEwid, NrUmowy).</summary>
		static readonly string[] TabeleUmowy = { "KPKUPiC", "KPKUPiCDaneUmowy", "KPKHP", "KPKUPiCUZUS", "KPKUPiCStKosz" };

		DostepBd baza;
		/// <summary>
		/// Contracts of TypUmowy '2', held in the order they were added to lstUmowy, so a checked
		/// list index is also a row index here. Sorting or filtering one without the other breaks
		/// that mapping.
		/// </summary>
		DataTable umowy;
		private Label label1;
		private CheckedListBox lstUmowy;
		private Label label2;
		private ComboBox cbxKodUmowy;
		private Panel panel1;
		private Label lblSlad;
		private Button btnOK;
		private Button btnAnuluj;

		public FrmUmZlecUmPrace(DostepBd pBaza)
		{
			InitializeComponent();
			baza = pBaza;
			umowy = baza.PolDajDT_DA("select NrEwid, NrUmowy, DataUmowyOd, DataUmowyDo, KodUmowy from KPKUPiC where TypUmowy='2' order by NrEwid, DataUmowyOd");
			foreach (DataRow r in umowy.Rows)
				lstUmowy.Items.Add(r["NrEwid"].ToString().PadLeft(8) + "  " + r["NrUmowy"].ToString().PadRight(20)
					+ (r.IsNull("DataUmowyOd") ? "" : ((DateTime)r["DataUmowyOd"]).ToString("yyyy-MM-dd"))
					+ " - " + (r.IsNull("DataUmowyDo") ? "" : ((DateTime)r["DataUmowyDo"]).ToString("yyyy-MM-dd")));
			// Only kinds with TypUmowy '1' are listed. Each item begins with its code padded to 10
			// characters, so btnOK_Click can recover the code from the first 10 characters.
			DataTable kody = baza.PolDajDT_DA("select Kod, Nazwa from KPSlUmowy where TypUmowy='1' order by Kod");
			foreach (DataRow r in kody.Rows)
				cbxKodUmowy.Items.Add(r["Kod"].ToString().PadRight(10) + " " + r["Nazwa"].ToString());
			// With no kinds the index stays -1, and btnOK_Click refuses to run.
			if (cbxKodUmowy.Items.Count > 0)
				cbxKodUmowy.SelectedIndex = 0;
			lblSlad.Text = "";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (lstUmowy.CheckedIndices.Count == 0 || cbxKodUmowy.SelectedIndex < 0)
			{
				MessageBox.Show("Należy zaznaczyć umowy i wybrać rodzaj umowy o pracę", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (MessageBox.Show("Zamienić zaznaczone umowy zlecenia (" + lstUmowy.CheckedIndices.Count + ") na umowy o pracę?", "Zdecyduj",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// Example: Kod "UP" gives the item "UP" plus 8 spaces, a space and the name.
			// Substring(0, 10) followed by Trim gives "UP" again.
			string kodUmowy = cbxKodUmowy.SelectedItem.ToString().Substring(0, 10).Trim();
			// Holds the key of the contract being processed, so the error message names the one
			// that failed.
			string err = "";
			baza.OtworzPolaczenie();
			// All checked contracts change in one transaction, so a failure on any of them also
			// rolls back the ones already done.
			baza.OtworzTransakcje();
			try
			{
				int i = 0;
				foreach (int idx in lstUmowy.CheckedIndices)
				{
					DataRow r = umowy.Rows[idx];
					int nrEwid = (int)r["NrEwid"];
					string nrUmowy = r["NrUmowy"].ToString();
					err = "NrEwid=" + nrEwid + " NrUmowy=" + nrUmowy;
					// Shows progress such as "3/10". Refresh repaints the label at once because
					// the loop runs on the UI thread.
					lblSlad.Text = (++i).ToString() + "/" + lstUmowy.CheckedIndices.Count;
					lblSlad.Refresh();
					// The type is switched in every table of TabeleUmowy for this key. The
					// TypUmowy='2' condition leaves rows that are already of type '1' untouched.
					foreach (string tabela in TabeleUmowy)
						baza.PolBezW("update " + tabela + " set TypUmowy='1' where TypUmowy='2' and NrEwid=@0 and NrUmowy=@1",
							nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, nrUmowy.Length);
					// These updates find the rows by TypUmowy='1', so they must run after the type
					// change above.
					baza.PolBezW("update KPKUPiC set KodUmowy=@0, Oper='GenerSQL', DataCzas=getdate() where TypUmowy='1' and NrEwid=@1 and NrUmowy=@2",
						kodUmowy, DbType.AnsiString, kodUmowy.Length, nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, nrUmowy.Length);
					baza.PolBezW("update KPKHP set KodUmowy=@0 where TypUmowy='1' and NrEwid=@1 and NrUmowy=@2",
						kodUmowy, DbType.AnsiString, kodUmowy.Length, nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, nrUmowy.Length);
				}
			}
			catch (Exception ee)
			{
				// The rollback comes before the connection is closed. The form closes whether or
				// not the change succeeded.
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				MessageBox.Show("Zamiana nie powiodła się - dane są bez zmiany." + Environment.NewLine + err + Environment.NewLine + ee.Message,
					"Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			MessageBox.Show("Zamiana została wykonana.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
			Close();
		}

		private void btnAnuluj_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			lstUmowy = new CheckedListBox();
			label2 = new Label();
			cbxKodUmowy = new ComboBox();
			panel1 = new Panel();
			lblSlad = new Label();
			btnOK = new Button();
			btnAnuluj = new Button();
			panel1.SuspendLayout();
			SuspendLayout();
			label1.Location = new Point(12, 9);
			label1.Name = "label1";
			label1.Size = new Size(560, 20);
			label1.Text = "Zaznacz umowy zlecenia (nr ewid., nr umowy, okres) do zamiany na umowy o pracę:";
			lstUmowy.CheckOnClick = true;
			lstUmowy.Font = new Font(FontFamily.GenericMonospace, 9F);
			lstUmowy.Location = new Point(12, 32);
			lstUmowy.Name = "lstUmowy";
			lstUmowy.Size = new Size(560, 244);
			lstUmowy.TabIndex = 0;
			label2.Location = new Point(12, 288);
			label2.Name = "label2";
			label2.Size = new Size(160, 20);
			label2.Text = "Rodzaj umowy o pracę:";
			cbxKodUmowy.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxKodUmowy.Location = new Point(178, 285);
			cbxKodUmowy.Name = "cbxKodUmowy";
			cbxKodUmowy.Size = new Size(394, 21);
			cbxKodUmowy.TabIndex = 1;
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Controls.Add(lblSlad);
			panel1.Controls.Add(btnOK);
			panel1.Controls.Add(btnAnuluj);
			panel1.Dock = DockStyle.Bottom;
			panel1.Name = "panel1";
			panel1.Size = new Size(584, 50);
			lblSlad.AutoSize = true;
			lblSlad.Location = new Point(12, 17);
			lblSlad.Name = "lblSlad";
			btnOK.Location = new Point(400, 13);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(80, 23);
			btnOK.TabIndex = 2;
			btnOK.Text = "&Zamień";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			btnAnuluj.Location = new Point(490, 13);
			btnAnuluj.Name = "btnAnuluj";
			btnAnuluj.Size = new Size(80, 23);
			btnAnuluj.TabIndex = 3;
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.Click += new EventHandler(btnAnuluj_Click);
			AcceptButton = btnOK;
			CancelButton = btnAnuluj;
			ClientSize = new Size(584, 370);
			Controls.Add(label1);
			Controls.Add(lstUmowy);
			Controls.Add(label2);
			Controls.Add(cbxKodUmowy);
			Controls.Add(panel1);
			Name = "FrmUmZlecUmPrace";
			Text = "Zamiana umów zlecenia na umowy o pracę";
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
