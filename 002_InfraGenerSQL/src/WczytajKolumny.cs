// Missing form of GenerSQL (its caller is GenerSQLMain.button2_Click): the choice of columns.
// It gets the list of column names by reference and leaves in it only the names the user ticks;
// closing without OK empties the list, so the caller writes nothing.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Wybór kolumn z listy nazw (SortedList: nazwa -> nazwa).
	/// </summary>
	public class WczytajKolumny : Form
	{
		private CheckedListBox kolumny;
		private Button btnOK;
		private Button btnAnuluj;
		private Button btnWszystkie;
		private SortedList lista;

		/// <summary>
		/// Okno wyboru kolumn; po zamknięciu w potrzebnePola zostają tylko wybrane nazwy.
		/// </summary>
		public WczytajKolumny(ref SortedList potrzebnePola)
		{
			InitializeComponent();
			lista = potrzebnePola;
			foreach (DictionaryEntry d in lista)
				kolumny.Items.Add(d.Key.ToString());
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ArrayList wybrane = new ArrayList();
			foreach (object o in kolumny.CheckedItems)
				wybrane.Add(o.ToString());
			lista.Clear();
			foreach (string nazwa in wybrane)
				lista[nazwa] = nazwa;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnAnuluj_Click(object sender, EventArgs e)
		{
			lista.Clear();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnWszystkie_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < kolumny.Items.Count; i++)
				kolumny.SetItemChecked(i, true);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// zamknięcie okna bez OK - nic nie wybrano
			if (DialogResult != DialogResult.OK)
				lista.Clear();
			base.OnFormClosing(e);
		}

		private void InitializeComponent()
		{
			this.kolumny = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnAnuluj = new System.Windows.Forms.Button();
			this.btnWszystkie = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// kolumny
			//
			this.kolumny.CheckOnClick = true;
			this.kolumny.Location = new System.Drawing.Point(8, 8);
			this.kolumny.Name = "kolumny";
			this.kolumny.Size = new System.Drawing.Size(300, 364);
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(316, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 25);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnAnuluj
			//
			this.btnAnuluj.Location = new System.Drawing.Point(316, 39);
			this.btnAnuluj.Name = "btnAnuluj";
			this.btnAnuluj.Size = new System.Drawing.Size(90, 25);
			this.btnAnuluj.Text = "Anuluj";
			this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
			//
			// btnWszystkie
			//
			this.btnWszystkie.Location = new System.Drawing.Point(316, 80);
			this.btnWszystkie.Name = "btnWszystkie";
			this.btnWszystkie.Size = new System.Drawing.Size(90, 25);
			this.btnWszystkie.Text = "Wszystkie";
			this.btnWszystkie.Click += new System.EventHandler(this.btnWszystkie_Click);
			//
			// WczytajKolumny
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnAnuluj;
			this.ClientSize = new System.Drawing.Size(414, 382);
			this.Controls.Add(this.kolumny);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAnuluj);
			this.Controls.Add(this.btnWszystkie);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WczytajKolumny";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wybierz kolumny";
			this.ResumeLayout(false);
		}
	}
}
