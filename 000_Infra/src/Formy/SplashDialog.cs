// Okienko "proszę czekać" pokazywane (niemodalnie) na czas długiej pracy wykonywanej w wątku
// okien: tytuł, napis zmieniany w trakcie pracy, ukrycie i ponowne pokazanie.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Okno informujące o trwającej pracy. Praca idzie w wątku okien, więc każda zmiana napisu
	/// odrysowuje okno od razu.
	/// </summary>
	public class SplashDialog : Form
	{
		private static readonly List<SplashDialog> otwarte = new List<SplashDialog>();

		private Label lblNapis;
		private ProgressBar pasek;

		/// <summary>
		/// Okno z tytułem i napisem.
		/// </summary>
		public SplashDialog(string tytul, string napis)
		{
			this.lblNapis = new Label();
			this.pasek = new ProgressBar();
			this.SuspendLayout();

			this.lblNapis.Location = new Point(12, 12);
			this.lblNapis.Size = new Size(376, 40);
			this.lblNapis.TextAlign = ContentAlignment.MiddleCenter;
			this.lblNapis.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			this.pasek.Location = new Point(12, 60);
			this.pasek.Size = new Size(376, 16);
			this.pasek.Style = ProgressBarStyle.Marquee;
			this.pasek.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			this.ClientSize = new Size(400, 88);
			this.Controls.Add(this.lblNapis);
			this.Controls.Add(this.pasek);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Text = tytul;
			this.lblNapis.Text = napis;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Napis w oknie; zmiana odrysowuje okno od razu.
		/// </summary>
		public string Napis
		{
			get { return lblNapis.Text; }
			set
			{
				lblNapis.Text = value;
				Odswiez();
			}
		}

		/// <summary>
		/// Zmienia napis w oknie (jak Napis).
		/// </summary>
		public void ChangeText(string napis)
		{
			Napis = napis;
		}

		/// <summary>
		/// Pokazuje okno (niemodalnie) i odrysowuje je.
		/// </summary>
		public new void Show()
		{
			if (!otwarte.Contains(this)) otwarte.Add(this);
			base.Show();
			Odswiez();
		}

		/// <summary>
		/// Pokazuje ponownie okno ukryte przez Hide.
		/// </summary>
		public void UnHide()
		{
			Show();
		}

		/// <summary>
		/// Zamyka okno. Mono pomija zamknięcie okna niemodalnego, gdy aktywne jest okno modalne (okno oczekiwania
		/// pokazane z okna dialogowego zostawałoby na ekranie); okno, które się nie zamknęło, jest zwalniane.
		/// </summary>
		public new void Close()
		{
			base.Close();
			if (!IsDisposed)
			{
				otwarte.Remove(this);
				Dispose();
			}
		}

		/// <summary>
		/// Ukrywa wszystkie otwarte okna oczekiwania (np. gdy nad nimi ma się pokazać inne okno).
		/// </summary>
		public static void UkryjWszystkie()
		{
			foreach (SplashDialog s in otwarte.ToArray())
			{
				if (!s.IsDisposed) s.Hide();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			otwarte.Remove(this);
			base.OnFormClosed(e);
		}

		private void Odswiez()
		{
			if (Visible)
			{
				Refresh();
				Application.DoEvents();
			}
		}
	}
}
