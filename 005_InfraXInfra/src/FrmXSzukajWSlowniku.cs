// FrmXSzukajWSlowniku: the plain search window of a dictionary table (tax offices, cost positions,
// organisational-structure segments) that the controllers CntrlXSlUS, CntrlXStanKosz and CntrlXSlowSO
// open for CntrlRefleksja and the KP windows: a read-only grid of the given columns, OK (or a double
// click) returns the chosen row, Anuluj returns null.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Okno wyboru pozycji słownika.</summary>
	public class FrmXSzukajWSlowniku : Form
	{
		private readonly DataGridView grid = new DataGridView();
		private DataRow wybrany = null;

		/// <param name="kolumny">Pary: kolumna tabeli, nagłówek.</param>
		internal FrmXSzukajWSlowniku(string tytul, DataTable tabela, params string[] kolumny)
		{
			this.Text = tytul;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(560, 380);
			grid.SetBounds(8, 8, 544, 328);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AutoGenerateColumns = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			for (int i = 0; i + 1 < kolumny.Length; i += 2)
			{
				DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
				k.Name = k.DataPropertyName = kolumny[i];
				k.HeaderText = kolumny[i + 1];
				k.Width = i == 0 ? 100 : 380;
				grid.Columns.Add(k);
			}
			grid.DataSource = tabela;
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Wybierz(); };
			Button ok = new Button(), anuluj = new Button();
			ok.Text = "&OK"; ok.SetBounds(384, 346, 80, 26); ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += delegate { Wybierz(); };
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(472, 346, 80, 26); anuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { grid, ok, anuluj });
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
		}

		private void Wybierz()
		{
			DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
			if (v == null) return;
			wybrany = v.Row;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>Pokazuje okno; zwraca wybrany wiersz albo null.</summary>
		internal DataRow Szukaj(IWin32Window oknoRodzica)
		{
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}
	}
}
