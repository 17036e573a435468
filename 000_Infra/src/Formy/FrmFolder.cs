// Okno wskazania folderu: etykieta z opisem, pole ze ścieżką, przycisk wyboru (FolderBrowserDialog),
// przyciski OK/Anuluj; OK tylko dla istniejącego folderu. Folder - wskazana ścieżka.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Okno wyboru folderu (np. źródła importu albo miejsca zapisu eksportu).
	/// </summary>
	public class FrmFolder : Form
	{
		private readonly Label lblOpis = new Label();
		private readonly TextBox txtFolder = new TextBox();
		private readonly Button btnWybierz = new Button();
		private readonly Button btnOK = new Button();
		private readonly Button btnAnuluj = new Button();

		/// <param name="opis">Opis nad ścieżką.</param>
		/// <param name="folder">Folder początkowy (null - pusty).</param>
		/// <param name="tytul">Tytuł okna.</param>
		public FrmFolder(string opis, string folder, string tytul)
		{
			SuspendLayout();
			lblOpis.Text = opis;
			lblOpis.Location = new Point(12, 12);
			lblOpis.Size = new Size(420, 20);
			txtFolder.Location = new Point(12, 36);
			txtFolder.Size = new Size(384, 20);
			txtFolder.Text = folder ?? "";
			btnWybierz.Text = "...";
			btnWybierz.Location = new Point(402, 35);
			btnWybierz.Size = new Size(30, 22);
			btnWybierz.Click += BtnWybierz_Click;
			btnOK.Text = "&OK";
			btnOK.Location = new Point(276, 68);
			btnOK.Size = new Size(75, 23);
			btnOK.Click += BtnOK_Click;
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.Location = new Point(357, 68);
			btnAnuluj.Size = new Size(75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			ClientSize = new Size(444, 103);
			Controls.AddRange(new Control[] { lblOpis, txtFolder, btnWybierz, btnOK, btnAnuluj });
			AcceptButton = btnOK;
			CancelButton = btnAnuluj;
			Text = tytul;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}

		/// <summary>Wskazany folder.</summary>
		public string Folder
		{
			get { return txtFolder.Text.Trim(); }
			set { txtFolder.Text = value ?? ""; }
		}

		/// <summary>Pokazuje okno modalnie; OK - Folder wskazuje istniejący folder.</summary>
		public DialogResult Pokaz()
		{
			return ShowDialog();
		}

		private void BtnWybierz_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = lblOpis.Text;
				if (Directory.Exists(Folder)) dlg.SelectedPath = Folder;
				if (dlg.ShowDialog(this) == DialogResult.OK) Folder = dlg.SelectedPath;
			}
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(Folder))
			{
				MessageBox.Show(this, "Folder nie istnieje: " + Folder, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
