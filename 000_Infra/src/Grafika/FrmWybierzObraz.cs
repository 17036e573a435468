// Okno wyboru obrazu (brakowało w częściach; woła je FrmXParGlob dla parametrów typu obraz): pokazuje obraz
// zapisany w XPliki (DaneWprowadzoneIdObrazkaXPliki) albo wskazany plik (DaneWprowadzoneWybranyPlik),
// pozwala wskazać inny plik; po OK wybrany plik jest w DaneWprowadzoneWybranyPlik.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.Grafika
{
	public class FrmWybierzObraz : Form
	{
		private readonly Uprawnienia upr;
		private readonly PictureBox obraz = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
		private int? idObrazka;
		private string wybranyPlik;

		public FrmWybierzObraz(Uprawnienia upr)
		{
			this.upr = upr;
			Text = "Wybór obrazu";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 320);
			Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			Button btnPlik = new Button { Text = "&Wybierz plik...", Left = 8, Top = 6, Width = 110 };
			Button btnOk = new Button { Text = "OK", Left = 230, Top = 6, Width = 75, DialogResult = DialogResult.OK };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 315, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
			btnPlik.Click += delegate { WybierzPlik(); };
			dol.Controls.AddRange(new Control[] { btnPlik, btnOk, btnAnuluj });
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.Add(obraz);
			Controls.Add(dol);
		}

		/// <summary>Identyfikator obrazu zapisanego w XPliki (pokazywany na starcie).</summary>
		public int DaneWprowadzoneIdObrazkaXPliki
		{
			get { return idObrazka ?? 0; }
			set { idObrazka = value; obraz.Image = CntrlXPliki.DajUchwyt(upr).DajObraz(value); }
		}

		/// <summary>Wybrany plik obrazu.</summary>
		public string DaneWprowadzoneWybranyPlik
		{
			get { return wybranyPlik; }
			set { wybranyPlik = value; obraz.Image = string.IsNullOrEmpty(value) ? null : Image.FromFile(value); }
		}

		private void WybierzPlik()
		{
			using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Obrazy|*.bmp;*.jpg;*.jpeg;*.gif;*.png|Wszystkie pliki|*.*" })
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					DaneWprowadzoneWybranyPlik = dlg.FileName;
			}
		}
	}
}
