// Lista rozwijana z kolumnami (na C1Combo) formularzy Infra: walidacja, pozycja wybierana na
// start, opis wybranej pozycji w kontrolce obok, kolory trybu tylko do odczytu, przycisk szukania.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1List;

namespace Infra.Formy
{
	/// <summary>
	/// C1Combo z walidacją InfraFormExtender. KontrolkaOpisu pokazuje wartość kolumny KolumnaOpisu
	/// wybranej pozycji.
	/// </summary>
	public class InfraC1Combo : C1Combo, IKontrolkaDoWalidacji, ISupportInitialize
	{
		private readonly PomocnikWalidacji walidacja;
		private bool wymagane = false;
		private int pierwszaWartosc = -1;
		private bool pozwalajNaPustyWybor = true;
		private string kolumnaOpisu = null;
		private Control kontrolkaOpisu = null;
		private bool kontrolkaOpisEdytowalna = false;
		private Color readOnlyBackColor = SystemColors.Control;
		private Color readOnlyForeColor = SystemColors.WindowText;
		private Color? backColorEdycji;
		private Color? foreColorEdycji;
		private Button btnSzukaj;
		private bool btnSzukajVisible = false;
		private float skala = 0;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		/// <summary>Kliknięcie przycisku szukania obok listy.</summary>
		public event EventHandler BtnSzukajClick;

		/// <summary>Zmiana trybu tylko do odczytu.</summary>
		public event EventHandler ReadOnlyChanged;

		public InfraC1Combo()
		{
			walidacja = new PomocnikWalidacji(this);
		}

		#region właściwości

		/// <summary>Czy trzeba wybrać pozycję.</summary>
		[DefaultValue(false)]
		public bool _Wymagane
		{
			get { return wymagane; }
			set { wymagane = value; }
		}

		/// <summary>Nazwa pola w komunikatach walidacji.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return walidacja.NazwaPola; }
			set { walidacja.NazwaPola = value ?? ""; }
		}

		/// <summary>Indeks pozycji wybieranej po podłączeniu danych (-1: żadna).</summary>
		[DefaultValue(-1)]
		public int _PierwszaWartosc
		{
			get { return pierwszaWartosc; }
			set
			{
				pierwszaWartosc = value;
				UstawPierwszaWartosc();
			}
		}

		/// <summary>Czy pusty tekst (brak wyboru) jest dozwolony, gdy lista ogranicza wpisy.</summary>
		[DefaultValue(true)]
		public bool _PozwalajNaPustyWybor
		{
			get { return pozwalajNaPustyWybor; }
			set { pozwalajNaPustyWybor = value; }
		}

		/// <summary>Czy pokazywać ikony błędów przy polu.</summary>
		[DefaultValue(true)]
		public bool _WyswietlajBledy
		{
			get { return walidacja.WyswietlajBledy; }
			set { walidacja.WyswietlajBledy = value; }
		}

		/// <summary>Kolumna danych, której wartość pokazuje KontrolkaOpisu.</summary>
		[DefaultValue(null)]
		public string KolumnaOpisu
		{
			get { return kolumnaOpisu; }
			set
			{
				kolumnaOpisu = value;
				PokazOpis();
			}
		}

		/// <summary>Kontrolka z opisem wybranej pozycji.</summary>
		[DefaultValue(null)]
		public Control KontrolkaOpisu
		{
			get { return kontrolkaOpisu; }
			set
			{
				kontrolkaOpisu = value;
				UstawEdycjeOpisu();
				PokazOpis();
			}
		}

		/// <summary>Czy opis można zmieniać ręcznie (inaczej kontrolka opisu jest tylko do odczytu).</summary>
		[DefaultValue(false)]
		public bool _KontrolkaOpisEdytowalna
		{
			get { return kontrolkaOpisEdytowalna; }
			set
			{
				kontrolkaOpisEdytowalna = value;
				UstawEdycjeOpisu();
			}
		}

		/// <summary>Tylko do odczytu (z kolorami ReadOnlyBackColor/ReadOnlyForeColor).</summary>
		[DefaultValue(false)]
		public new bool ReadOnly
		{
			get { return base.ReadOnly; }
			set
			{
				if (base.ReadOnly == value) return;
				base.ReadOnly = value;
				if (value)
				{
					backColorEdycji = BackColor;
					foreColorEdycji = ForeColor;
					BackColor = readOnlyBackColor;
					ForeColor = readOnlyForeColor;
				}
				else
				{
					if (backColorEdycji != null) BackColor = backColorEdycji.Value;
					if (foreColorEdycji != null) ForeColor = foreColorEdycji.Value;
				}
				if (btnSzukaj != null) btnSzukaj.Enabled = Enabled && !value;
				if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Kolor tła w trybie tylko do odczytu.</summary>
		public Color ReadOnlyBackColor
		{
			get { return readOnlyBackColor; }
			set
			{
				readOnlyBackColor = value;
				if (base.ReadOnly) BackColor = value;
			}
		}

		/// <summary>Kolor tekstu w trybie tylko do odczytu.</summary>
		public Color ReadOnlyForeColor
		{
			get { return readOnlyForeColor; }
			set
			{
				readOnlyForeColor = value;
				if (base.ReadOnly) ForeColor = value;
			}
		}

		/// <summary>Czy obok listy jest przycisk szukania.</summary>
		[DefaultValue(false)]
		public bool BtnSzukajVisible
		{
			get { return btnSzukajVisible; }
			set
			{
				int szerokosc = Width + SzerokoscPrzycisku;
				btnSzukajVisible = value;
				Width = szerokosc;
				UlozPrzycisk();
			}
		}

		/// <summary>Miejsce przycisku szukania: szerokość z projektanta obejmuje listę i przycisk.</summary>
		private int SzerokoscPrzycisku
		{
			get { return btnSzukajVisible ? Height + 2 : 0; }
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Skalowana jest lista z przyciskiem: przycisk zostaje przy swojej szerokości, lista bierze resztę.
			if ((specified & BoundsSpecified.Width) != 0)
				width += skala > 0 ? (int)Math.Round(SzerokoscPrzycisku * skala) - SzerokoscPrzycisku : -SzerokoscPrzycisku;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			skala = factor.Width;
			try { base.ScaleControl(factor, specified); }
			finally { skala = 0; }
		}

		#endregion

		#region opis, pierwsza wartość, przycisk

		private void UstawEdycjeOpisu()
		{
			TextBoxBase t = kontrolkaOpisu as TextBoxBase;
			if (t != null) t.ReadOnly = !kontrolkaOpisEdytowalna;
		}

		private void PokazOpis()
		{
			if (kontrolkaOpisu == null || string.IsNullOrEmpty(kolumnaOpisu)) return;
			object element = SelectedIndex >= 0 ? SelectedItem : null;
			string opis = "";
			if (element != null)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(element).Find(kolumnaOpisu, true);
				object v = pd != null ? pd.GetValue(element) : null;
				opis = v == null || v == DBNull.Value ? "" : v.ToString();
			}
			if (!kontrolkaOpisEdytowalna || element != null) kontrolkaOpisu.Text = opis;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			PokazOpis();
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			UstawPierwszaWartosc();
		}

		private void UstawPierwszaWartosc()
		{
			if (pierwszaWartosc < Items.Count && (base.DataSource == null || pierwszaWartosc >= 0))
			{
				try
				{
					SelectedIndex = pierwszaWartosc;
				}
				catch (ArgumentException)
				{
				}
			}
		}

		private void UlozPrzycisk()
		{
			if (!btnSzukajVisible || Parent == null)
			{
				if (btnSzukaj != null) btnSzukaj.Visible = false;
				walidacja.OdstepIkony = 0;
				return;
			}
			if (btnSzukaj == null)
			{
				btnSzukaj = new Button();
				btnSzukaj.Text = "...";
				// Przycisk jest tak wysoki jak lista: podpis mniejszym pismem, by zmieścił się w nim i był narysowany.
				btnSzukaj.Font = new Font(btnSzukaj.Font.FontFamily, 7F);
				btnSzukaj.TabStop = false;
				btnSzukaj.Click += delegate
				{
					if (BtnSzukajClick != null) BtnSzukajClick(this, EventArgs.Empty);
				};
			}
			if (btnSzukaj.Parent != Parent)
			{
				if (btnSzukaj.Parent != null) btnSzukaj.Parent.Controls.Remove(btnSzukaj);
				Parent.Controls.Add(btnSzukaj);
			}
			btnSzukaj.Bounds = new Rectangle(Right + 2, Top, Height, Height);
			// Ikona błędu staje za przyciskiem, nie pod nim.
			walidacja.OdstepIkony = Height + 2;
			btnSzukaj.Visible = Visible;
			btnSzukaj.Enabled = Enabled && !base.ReadOnly;
			btnSzukaj.BringToFront();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UlozPrzycisk();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		#endregion

		#region walidacja

		public bool _IsOk()
		{
			bool pusta = SelectedIndex < 0 && Text.Trim().Length == 0;
			string blad = null;
			if (Text.Trim().Length > 0 && LimitToList && FindStringExact(Text) < 0)
				blad = "Wpisanej wartości nie ma na liście";
			else if (pusta && !pozwalajNaPustyWybor && LimitToList)
				blad = PomocnikWalidacji.PoleWymagane;
			return walidacja.Sprawdz(wymagane, pusta, blad, _CustomValidation, this);
		}

		public void _ClearErrors()
		{
			walidacja.Wyczysc();
		}

		public string _GetDialogBoxErrorMessage()
		{
			return walidacja.Komunikat();
		}

		public Icon DajIkoneBledu()
		{
			return walidacja.Ikona;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (!base.ReadOnly) _IsOk();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				walidacja.Dispose();
				if (btnSzukaj != null) btnSzukaj.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
