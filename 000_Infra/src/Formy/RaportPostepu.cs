// Raportowanie postępu długiej pracy: okno postępu z paskiem i anulowaniem (RaportPostepuDialog)
// oraz BackgroundWorker raportujący postęp (RaportPostepuBGW); oba implementują IRaportPostepu.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.Formy
{
	/// <summary>
	/// Stan postępu przekazywany w ProgressChangedEventArgs.UserState.
	/// </summary>
	public class RaportPostepuBGWDane
	{
		/// <summary>Liczba kroków całej pracy.</summary>
		public int LiczbaKrokow { get; set; }

		/// <summary>Liczba wykonanych kroków.</summary>
		public int WykonanaLiczbaKrokow { get; set; }

		/// <summary>Ostatni komunikat pracy.</summary>
		public string OstatniaWiadomosc { get; set; }

		/// <summary>Postęp w procentach (0..100).</summary>
		public int Procent
		{
			get
			{
				if (LiczbaKrokow <= 0) return 0;
				return (int)Math.Min(100L, Math.Max(0L, 100L * WykonanaLiczbaKrokow / LiczbaKrokow));
			}
		}

		public RaportPostepuBGWDane Kopia()
		{
			return (RaportPostepuBGWDane)MemberwiseClone();
		}
	}

	/// <summary>
	/// BackgroundWorker, który jest raportem postępu dla pracy wykonywanej w DoWork: każde
	/// zgłoszenie zgłasza ReportProgress ze stanem RaportPostepuBGWDane, anulowanie to
	/// CancelAsync.
	/// </summary>
	public class RaportPostepuBGW : BackgroundWorker, IRaportPostepu
	{
		/// <summary>
		/// Praca raportująca postęp; wynik trafia do RaportPostepuDialog.Wynik.
		/// </summary>
		public delegate object PracaZRaportem(IRaportPostepu reporter);

		private readonly RaportPostepuBGWDane dane = new RaportPostepuBGWDane();
		private bool anulowaniePrzetworzone = false;

		public RaportPostepuBGW()
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		public RaportPostepuBGW(IContainer container) : this()
		{
			if (container != null) container.Add(this);
		}

		/// <summary>Bieżący stan postępu.</summary>
		public RaportPostepuBGWDane Dane
		{
			get { return dane; }
		}

		[DefaultValue(false)]
		public bool AnulowaniePrzetworzone
		{
			get { return anulowaniePrzetworzone; }
			set { anulowaniePrzetworzone = value; }
		}

		public void RaportPoczatekPracy(int liczbaKrokow)
		{
			dane.LiczbaKrokow = liczbaKrokow;
			dane.WykonanaLiczbaKrokow = 0;
			Zglos();
		}

		public void RaportPostep(int kroki)
		{
			dane.WykonanaLiczbaKrokow += kroki;
			Zglos();
		}

		public void RaportWiadomosc(string wiadomosc)
		{
			dane.OstatniaWiadomosc = wiadomosc;
			Zglos();
		}

		public void RaportKoniecPracy()
		{
			dane.WykonanaLiczbaKrokow = dane.LiczbaKrokow;
			Zglos();
		}

		public bool CzyAnulowano()
		{
			return CancellationPending;
		}

		private void Zglos()
		{
			if (WorkerReportsProgress && IsBusy) ReportProgress(dane.Procent, dane.Kopia());
		}
	}

	/// <summary>
	/// Okno postępu: ShowDialog wykonuje Logika, pokazując postęp i komunikaty, z możliwością
	/// anulowania. Po zamknięciu DialogResult: OK (praca skończona, wynik w Wynik), Cancel
	/// (anulowano), Abort (błąd w Blad).
	/// </summary>
	public class RaportPostepuDialog : Form, IRaportPostepu
	{
		private Label lblInformacja;
		private ProgressBar pasek;
		private Button btnAnuluj;

		private string informacjaFormat = "{0} (wykonano kroków: {1} z {2})";
		private string wiadomosc = "";
		private int liczbaKrokow = 0;
		private int wykonano = 0;
		private volatile bool anulowano = false;
		private bool anulowaniePrzetworzone = false;
		private bool praca = false;
		private DateTime ostatnieOdswiezenie = DateTime.MinValue;

		public RaportPostepuDialog()
		{
			lblInformacja = new Label();
			pasek = new ProgressBar();
			btnAnuluj = new Button();
			SuspendLayout();

			lblInformacja.Location = new Point(12, 9);
			lblInformacja.Size = new Size(420, 40);
			lblInformacja.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblInformacja.TextAlign = ContentAlignment.MiddleLeft;

			pasek.Location = new Point(12, 54);
			pasek.Size = new Size(420, 18);
			pasek.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			btnAnuluj.Text = "Anuluj";
			btnAnuluj.Location = new Point(357, 80);
			btnAnuluj.Size = new Size(75, 23);
			btnAnuluj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAnuluj.Click += delegate { Anuluj(); };

			ClientSize = new Size(444, 112);
			Controls.Add(lblInformacja);
			Controls.Add(pasek);
			Controls.Add(btnAnuluj);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}

		#region właściwości

		/// <summary>Praca do wykonania.</summary>
		public RaportPostepuBGW.PracaZRaportem Logika { get; set; }

		/// <summary>Wynik pracy.</summary>
		public object Wynik { get; private set; }

		/// <summary>Wyjątek, którym praca się skończyła (DialogResult.Abort).</summary>
		public Exception Blad { get; private set; }

		/// <summary>Tekst pokazywany przed pierwszym zgłoszeniem postępu.</summary>
		public string InformacjaPoczatkowa
		{
			get { return lblInformacja.Text; }
			set { lblInformacja.Text = value; }
		}

		/// <summary>
		/// Format komunikatu postępu: {0} ostatni komunikat pracy, {1} wykonane kroki, {2} liczba kroków.
		/// </summary>
		public string InformacjaFormat
		{
			get { return informacjaFormat; }
			set { informacjaFormat = value ?? ""; }
		}

		/// <summary>Czy można anulować pracę.</summary>
		[DefaultValue(true)]
		public bool MoznaAnulowac
		{
			get { return btnAnuluj.Visible; }
			set
			{
				btnAnuluj.Visible = value;
				ControlBox = value;
			}
		}

		/// <summary>Styl paska postępu (Marquee: praca bez znanej liczby kroków).</summary>
		public ProgressBarStyle StylPaskaPostepu
		{
			get { return pasek.Style; }
			set { pasek.Style = value; }
		}

		#endregion

		#region praca

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (praca) return;
			praca = true;
			Application.DoEvents();
			Cursor = Cursors.WaitCursor;
			try
			{
				Wynik = Logika != null ? Logika(this) : null;
				DialogResult = anulowano ? DialogResult.Cancel : DialogResult.OK;
			}
			catch (AnulujException)
			{
				DialogResult = DialogResult.Cancel;
			}
			catch (Exception ex)
			{
				Blad = ex;
				DialogResult = DialogResult.Abort;
			}
			finally
			{
				Cursor = Cursors.Default;
				praca = false;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (praca && e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.None)
			{
				// zamknięcie okna w trakcie pracy to prośba o anulowanie
				e.Cancel = true;
				if (MoznaAnulowac) Anuluj();
			}
			base.OnFormClosing(e);
		}

		private void Anuluj()
		{
			anulowano = true;
			btnAnuluj.Enabled = false;
		}

		private void Odswiez(bool zawsze)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate { Odswiez(zawsze); });
				return;
			}
			if (liczbaKrokow > 0 && pasek.Style != ProgressBarStyle.Marquee)
			{
				pasek.Maximum = liczbaKrokow;
				pasek.Value = Math.Max(0, Math.Min(wykonano, liczbaKrokow));
			}
			try
			{
				lblInformacja.Text = string.Format(informacjaFormat, wiadomosc, wykonano, liczbaKrokow);
			}
			catch (FormatException)
			{
				lblInformacja.Text = informacjaFormat;
			}
			DateTime teraz = DateTime.Now;
			if (zawsze || (teraz - ostatnieOdswiezenie).TotalMilliseconds > 100)
			{
				ostatnieOdswiezenie = teraz;
				Application.DoEvents();
			}
		}

		#endregion

		#region IRaportPostepu

		public void RaportPoczatekPracy(int liczbaKrokow)
		{
			this.liczbaKrokow = liczbaKrokow;
			wykonano = 0;
			Odswiez(true);
		}

		public void RaportPostep(int kroki)
		{
			wykonano += kroki;
			Odswiez(false);
		}

		public void RaportWiadomosc(string wiadomosc)
		{
			this.wiadomosc = wiadomosc ?? "";
			Odswiez(true);
		}

		public void RaportKoniecPracy()
		{
			wykonano = liczbaKrokow;
			Odswiez(true);
		}

		public bool CzyAnulowano()
		{
			if (!InvokeRequired) Application.DoEvents();
			return anulowano;
		}

		public bool AnulowaniePrzetworzone
		{
			get { return anulowaniePrzetworzone; }
			set { anulowaniePrzetworzone = value; }
		}

		#endregion
	}
}
