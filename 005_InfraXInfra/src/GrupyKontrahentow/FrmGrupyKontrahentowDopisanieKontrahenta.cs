// FrmGrupyKontrahentowDopisanieKontrahenta: the window that adds a contractor to a contractor group,
// opened by CntrlGrupyKontrahentow.DopiszKontrahentaDoGrupy: the contractor dictionaries (category K)
// and their contractors (CntrlGrupyKontrahentow.GetDataDopisanieKontrahentaDoGrupy); saves through
// the controller and returns the added row.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.GrupyKontrahentow
{
	/// <summary>Okno dopisania kontrahenta do grupy kontrahentów.</summary>
	public class FrmGrupyKontrahentowDopisanieKontrahenta : Form
	{
		/// <summary>
		/// Controller that loads the dictionaries and contractors in Wczytaj and saves the new
		/// group member in Zapisz.
		/// </summary>
		private readonly CntrlGrupyKontrahentow cntrl;
		private readonly Uprawnienia upr;
		private readonly XGrKthNag grupa;
		private readonly DSGrupyKontrahentowDopisanieKontrahenta ds = new DSGrupyKontrahentowDopisanieKontrahenta();
		private readonly ComboBox cmbSlow = new ComboBox();
		private readonly DataGridView grid = new DataGridView();
		/// <summary>
		/// Stays null until Wczytaj loads the data, so Filtruj does nothing when it runs before
		/// loading or after a failed load.
		/// </summary>
		private DataView dvKth;
		/// <summary>
		/// Stays null unless Zapisz saves; Dopisz returns it, so Cancel or closing the window gives
		/// null.
		/// </summary>
		private XGrSyKth dopisany = null;

		internal FrmGrupyKontrahentowDopisanieKontrahenta(CntrlGrupyKontrahentow cntrl, Uprawnienia upr, XGrKthNag grupa)
		{
			this.cntrl = cntrl;
			this.upr = upr;
			this.grupa = grupa;
			// The contractor code is shown after the group code only when it differs, e.g. group
			// "G1" with contractor "K7" gives "G1 / K7".
			this.Text = "Dopisanie kontrahenta do grupy " + grupa.GroupCode + (grupa.ContractorCode != grupa.GroupCode ? " / " + grupa.ContractorCode : "");
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(520, 400);
			Label l = new Label(); l.Text = "Słownik"; l.SetBounds(5, 8, 70, 20);
			cmbSlow.SetBounds(80, 5, 250, 20);
			cmbSlow.DropDownStyle = ComboBoxStyle.DropDownList;
			grid.SetBounds(5, 32, 510, 325);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			// Each entry holds the bound column name, the header text and the width in pixels.
			foreach (string[] k in new string[][] { new[] { "SyKth", "Kontrahent", "110" }, new[] { "NaSkrKth", "Nazwa skrócona", "250" }, new[] { "NIP", "NIP", "110" } })
			{
				DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
				c.DataPropertyName = c.Name = k[0]; c.HeaderText = k[1]; c.Width = int.Parse(k[2]);
				grid.Columns.Add(c);
			}
			// Double-clicks on the header row come with RowIndex -1 and are ignored.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Zapisz(); };
			Button btnOk = new Button(); btnOk.Text = "&OK"; btnOk.SetBounds(355, 365, 75, 23); btnOk.Click += delegate { Zapisz(); };
			Button btnAnuluj = new Button(); btnAnuluj.Text = "&Anuluj"; btnAnuluj.SetBounds(440, 365, 75, 23); btnAnuluj.DialogResult = DialogResult.Cancel;
			btnOk.Anchor = btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Controls.AddRange(new Control[] { l, cmbSlow, grid, btnOk, btnAnuluj });
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			// Loading runs on Load, when ShowDialog first shows the window, so load errors appear
			// over this form.
			this.Load += delegate { Wczytaj(); };
		}

		/// <summary>Pokazuje okno; zwraca dopisany wiersz kontrahenta grupy albo null.</summary>
		internal XGrSyKth Dopisz(IWin32Window oknoRodzica)
		{
			this.ShowDialog(oknoRodzica);
			return dopisany;
		}

		private void Wczytaj()
		{
			// On a failed load the error is shown and the grid stays unbound, leaving an empty
			// window.
			try { cntrl.GetDataDopisanieKontrahentaDoGrupy(ds); }
			catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); return; }
			dvKth = new DataView(ds.XSlKth);
			grid.DataSource = dvKth;
			// Until ValueMember is set, SelectedValue is the row object, not a string, so a filter
			// run then hides every row; the Filtruj call at the end applies the real filter.
			cmbSlow.SelectedIndexChanged += delegate { Filtruj(); };
			cmbSlow.DataSource = ds.XNagObEw;
			cmbSlow.DisplayMember = "SySlow";
			cmbSlow.ValueMember = "SySlow";
			Filtruj();
		}

		private void Filtruj()
		{
			string sySlow = cmbSlow.SelectedValue as string;
			// With no dictionary chosen, "1=0" hides all rows; apostrophes are doubled for the
			// filter expression, e.g. O'K becomes SySlow='O''K'.
			if (dvKth != null) dvKth.RowFilter = sySlow == null ? "1=0" : "SySlow='" + sySlow.Replace("'", "''") + "'";
		}

		private void Zapisz()
		{
			// With no row selected, OK does nothing and the window stays open.
			if (grid.CurrentRow == null) return;
			DataRow r = ((DataRowView)grid.CurrentRow.DataBoundItem).Row;
			// Codes from the grid are trimmed before saving.
			XGrSyKth x = new XGrSyKth(grupa.GroupCode, grupa.ContractorCode, r["SySlow"].ToString().Trim(), r["SyKth"].ToString().Trim(), upr.Login, DateTime.Now);
			// If saving fails, the message is shown and the window stays open so another
			// contractor can be chosen.
			try { cntrl.DopiszKontrahentaDoGrupyInt(x); }
			catch (Exception ex) { OknaDialogowe.DodawanieNiePowiodloSie(this, ex); return; }
			dopisany = x;
			this.Close();
		}
	}
}
