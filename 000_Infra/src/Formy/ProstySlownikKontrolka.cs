// Kontrolka słownikowa: pole kodu, przycisk szukania i opis pozycji słownika odczytany przez
// klasę dziedzinową (IKlasaDziedzinowa) wskazaną nazwą; walidacja przez InfraFormExtender.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.Formy
{
	/// <summary>
	/// Pole kodu pozycji słownika z opisem obok. Klucz pozycji to CzlonPrzed, tekst pola i
	/// CzlonPo rozdzielone znakiem członów klucza ("\n", XKPConst.ZnakiCzlonyKluczaPSK); pozycję
	/// i opis daje klasa dziedzinowa KlasaDziedzinowa (nazwa typu).
	/// </summary>
	[DefaultEvent("OnSzukajClick")]
	public class ProstySlownikKontrolka : UserControl, IKontrolkaDoWalidacji
	{
		private const int SzerokoscPrzycisku = 22;

		private readonly TextBox txtKod;
		private readonly Button btnSzukaj;
		private readonly Label lblOpis;
		private readonly PomocnikWalidacji walidacja;

		private string klasaDziedzinowa = null;
		private string plikDLL = null;
		private string czlonPrzed = "";
		private string czlonPo = "";
		private string editMask = null;
		private string nullText = null;
		private bool maskaInfra = false;
		private bool wymagane = false;
		private bool tylkoPoprawne = true;
		private decimal stosunekDlugosci = 2;
		private StronaWyswietlania stronaOpisu = StronaWyswietlania.Prawa;
		private StronaWyswietlania stronaBledow = StronaWyswietlania.Prawa;
		private IKlasaDziedzinowa obiektKlasy = null;
		private IKlasaDziedzinowa wartosc = null;
		private bool wartoscAktualna = false;

		/// <summary>Kliknięcie przycisku szukania (F5 w polu).</summary>
		public event Szukaj OnSzukajClick;

		/// <summary>Zmiana tekstu pola kodu.</summary>
		public event TextChange OnTextChange;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		public ProstySlownikKontrolka()
		{
			txtKod = new TextBox();
			btnSzukaj = new Button();
			lblOpis = new Label();
			SuspendLayout();
			txtKod.TextChanged += TxtKod_TextChanged;
			txtKod.KeyDown += TxtKod_KeyDown;
			txtKod.Leave += delegate { if (!txtKod.ReadOnly) _IsOk(); };
			btnSzukaj.Text = "...";
			btnSzukaj.TabStop = false;
			btnSzukaj.Click += delegate { ZglosSzukaj(); };
			lblOpis.AutoEllipsis = true;
			lblOpis.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(txtKod);
			Controls.Add(btnSzukaj);
			Controls.Add(lblOpis);
			Size = new Size(300, 20);
			ResumeLayout(false);
			walidacja = new PomocnikWalidacji(this);
			Uloz();
		}

		#region właściwości

		/// <summary>Tekst pola kodu.</summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return txtKod.Text; }
			set { txtKod.Text = value ?? ""; }
		}

		/// <summary>Nazwa typu klasy dziedzinowej słownika (pełna albo sama nazwa klasy).</summary>
		[DefaultValue(null)]
		public string KlasaDziedzinowa
		{
			get { return klasaDziedzinowa; }
			set
			{
				klasaDziedzinowa = value;
				obiektKlasy = null;
				Odswiez();
			}
		}

		/// <summary>Plik biblioteki, w której leży klasa dziedzinowa (gdy nie ma jej w załadowanych).</summary>
		[DefaultValue(null)]
		public string PlikDLL
		{
			get { return plikDLL; }
			set
			{
				plikDLL = value;
				obiektKlasy = null;
			}
		}

		/// <summary>Część klucza przed tekstem pola.</summary>
		[DefaultValue("")]
		public string CzlonPrzed
		{
			get { return czlonPrzed; }
			set
			{
				czlonPrzed = value ?? "";
				Odswiez();
			}
		}

		/// <summary>Część klucza po tekście pola.</summary>
		[DefaultValue("")]
		public string CzlonPo
		{
			get { return czlonPo; }
			set
			{
				czlonPo = value ?? "";
				Odswiez();
			}
		}

		/// <summary>
		/// Pozycja słownika wskazana kodem (null, gdy jej nie ma). Ustawienie pozycji wpisuje jej kod.
		/// </summary>
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKlasaDziedzinowa Wartosc
		{
			get
			{
				if (!wartoscAktualna)
				{
					wartosc = PobierzObiekt();
					wartoscAktualna = true;
				}
				return wartosc;
			}
			set
			{
				if (value == null)
				{
					Text = "";
					return;
				}
				string klucz = value.I_DajKlucz() ?? "";
				if (czlonPrzed.Length > 0 && klucz.StartsWith(czlonPrzed)) klucz = klucz.Substring(czlonPrzed.Length).TrimStart('\n');
				if (czlonPo.Length > 0 && klucz.EndsWith(czlonPo)) klucz = klucz.Substring(0, klucz.Length - czlonPo.Length).TrimEnd('\n');
				Text = klucz;
				wartosc = value;
				wartoscAktualna = true;
			}
		}

		/// <summary>Największa długość kodu.</summary>
		[DefaultValue(32767)]
		public int MaxLength
		{
			get { return txtKod.MaxLength; }
			set { txtKod.MaxLength = value; }
		}

		/// <summary>Wielkość liter kodu.</summary>
		[DefaultValue(CharacterCasing.Normal)]
		public CharacterCasing CharacterCasing
		{
			get { return txtKod.CharacterCasing; }
			set { txtKod.CharacterCasing = value; }
		}

		/// <summary>Maska edycji kodu (zapamiętywana; pole przyjmuje dowolny tekst do MaxLength).</summary>
		[DefaultValue(null)]
		public string EditMask
		{
			get { return editMask; }
			set { editMask = value; }
		}

		/// <summary>Tekst pustej wartości.</summary>
		[DefaultValue(null)]
		public string NullText
		{
			get { return nullText; }
			set { nullText = value; }
		}

		/// <summary>Czy maskę pola ustala słownik (zapamiętywane).</summary>
		[DefaultValue(false)]
		public bool _MaskaInfra
		{
			get { return maskaInfra; }
			set { maskaInfra = value; }
		}

		/// <summary>Nazwa pola w komunikatach walidacji.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return walidacja.NazwaPola; }
			set { walidacja.NazwaPola = value ?? ""; }
		}

		/// <summary>Czy kod musi być wpisany.</summary>
		[DefaultValue(false)]
		public bool Wymagane
		{
			get { return wymagane; }
			set { wymagane = value; }
		}

		/// <summary>Czy kod spoza słownika jest błędem (inaczej tylko informacją).</summary>
		[DefaultValue(true)]
		public bool TylkoPoprawne
		{
			get { return tylkoPoprawne; }
			set { tylkoPoprawne = value; }
		}

		/// <summary>Ile razy opis jest szerszy od pola kodu.</summary>
		[DefaultValue(typeof(decimal), "2")]
		public decimal StosunekDlugosci
		{
			get { return stosunekDlugosci; }
			set
			{
				stosunekDlugosci = value < 0 ? 0 : value;
				Uloz();
			}
		}

		/// <summary>Po której stronie pola jest opis (Puste: bez opisu).</summary>
		[DefaultValue(StronaWyswietlania.Prawa)]
		public StronaWyswietlania StronaOpisu
		{
			get { return stronaOpisu; }
			set
			{
				stronaOpisu = value;
				Uloz();
			}
		}

		/// <summary>Po której stronie są ikony błędów (Puste: bez ikon).</summary>
		[DefaultValue(StronaWyswietlania.Prawa)]
		public StronaWyswietlania StronaBledow
		{
			get { return stronaBledow; }
			set
			{
				stronaBledow = value;
				walidacja.WyswietlajBledy = value != StronaWyswietlania.Puste;
			}
		}

		/// <summary>Tylko do odczytu: kodu nie można zmienić ani szukać.</summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return txtKod.ReadOnly; }
			set
			{
				txtKod.ReadOnly = value;
				UstawDostepnosc();
			}
		}

		/// <summary>Ustawia dostępność przycisków według stanu kontrolki.</summary>
		protected virtual void UstawDostepnosc()
		{
			btnSzukaj.Enabled = !txtKod.ReadOnly;
		}

		/// <summary>Kolor tła pola kodu.</summary>
		public Color EditorBackColor
		{
			get { return txtKod.BackColor; }
			set { txtKod.BackColor = value; }
		}

		#endregion

		#region klasa dziedzinowa

		/// <summary>
		/// Ustawia klasę dziedzinową słownika i części klucza.
		/// </summary>
		public void UstawKlaseDziedzinowa(string klasa, string plik, string czlonPrzed, string czlonPo)
		{
			this.klasaDziedzinowa = klasa;
			this.plikDLL = plik;
			this.czlonPrzed = czlonPrzed ?? "";
			this.czlonPo = czlonPo ?? "";
			obiektKlasy = null;
			Odswiez();
		}

		/// <summary>Klucz pozycji: CzlonPrzed, kod i CzlonPo rozdzielone "\n" (człon, który go już ma, dostaje go raz).</summary>
		public string Klucz
		{
			get { return Polacz(Polacz(czlonPrzed, Text), czlonPo); }
		}

		private static string Polacz(string a, string b)
		{
			return a.Length == 0 || b.Length == 0 || a.EndsWith("\n") || b.StartsWith("\n") ? a + b : a + "\n" + b;
		}

		private IKlasaDziedzinowa DajObiektKlasy()
		{
			if (obiektKlasy != null || string.IsNullOrEmpty(klasaDziedzinowa) || DesignMode) return obiektKlasy;
			Type typ = ZnajdzTyp(klasaDziedzinowa, plikDLL);
			if (typ != null && typeof(IKlasaDziedzinowa).IsAssignableFrom(typ) && !typ.IsAbstract)
			{
				obiektKlasy = (IKlasaDziedzinowa)Activator.CreateInstance(typ, true);
			}
			return obiektKlasy;
		}

		private static Type ZnajdzTyp(string nazwa, string plik)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(nazwa, false);
				if (t != null) return t;
			}
			// sama nazwa klasy: szukanie po nazwie bez przestrzeni
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] typy;
				try
				{
					typy = a.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					typy = ex.Types;
				}
				foreach (Type t in typy)
				{
					if (t != null && t.Name == nazwa && typeof(IKlasaDziedzinowa).IsAssignableFrom(t)) return t;
				}
			}
			if (!string.IsNullOrEmpty(plik))
			{
				try
				{
					string sciezka = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plik);
					if (System.IO.File.Exists(sciezka)) return Assembly.LoadFrom(sciezka).GetType(nazwa, false);
				}
				catch
				{
				}
			}
			return null;
		}

		private IKlasaDziedzinowa PobierzObiekt()
		{
			if (Text.Length == 0) return null;
			IKlasaDziedzinowa k = DajObiektKlasy();
			if (k == null) return null;
			try
			{
				return k.I_PobierzObiekt(Klucz);
			}
			catch
			{
				return null;
			}
		}

		private void Odswiez()
		{
			wartoscAktualna = false;
			string opis = "";
			if (Text.Length > 0 && !DesignMode)
			{
				IKlasaDziedzinowa k = DajObiektKlasy();
				if (k != null)
				{
					try
					{
						opis = k.I_PobierzOpis(Klucz) ?? "";
					}
					catch
					{
						opis = "";
					}
				}
			}
			lblOpis.Text = opis;
		}

		#endregion

		#region zdarzenia i układ

		private void TxtKod_TextChanged(object sender, EventArgs e)
		{
			Odswiez();
			if (OnTextChange != null) OnTextChange(this, EventArgs.Empty);
			OnTextChanged(EventArgs.Empty);
		}

		private void TxtKod_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5 && CzySzukanieDostepne)
			{
				e.Handled = true;
				ZglosSzukaj();
			}
		}

		/// <summary>Czy można szukać w słowniku (przycisk i F5).</summary>
		protected virtual bool CzySzukanieDostepne
		{
			get { return !txtKod.ReadOnly && Enabled; }
		}

		/// <summary>Przycisk szukania.</summary>
		protected Button PrzyciskSzukaj
		{
			get { return btnSzukaj; }
		}

		/// <summary>Pole kodu.</summary>
		protected TextBox PoleKodu
		{
			get { return txtKod; }
		}

		private void ZglosSzukaj()
		{
			if (!CzySzukanieDostepne) return;
			if (OnSzukajClick != null) OnSzukajClick(this, EventArgs.Empty);
			txtKod.Select();
		}

		/// <summary>
		/// Ustawia kursor w polu kodu.
		/// </summary>
		public void SelectPoleTekstowe()
		{
			txtKod.Select();
			txtKod.SelectAll();
		}

		/// <summary>
		/// Ustawia kursor w polu kodu i zaznacza podany fragment tekstu (długość 0: sam kursor na
		/// pozycji poczatek).
		/// </summary>
		public void SelectPoleTekstowe(int poczatek, int dlugosc)
		{
			txtKod.Select();
			txtKod.Select(poczatek, dlugosc);
		}

		private bool wejscie;

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			// Mono wywołuje Enter ponownie z wnętrza txtKod.Select() (ActiveControl ustawiany po zdarzeniach): bez tej blokady rekurencja bez końca.
			if (wejscie) return;
			wejscie = true;
			try { txtKod.Select(); }
			finally { wejscie = false; }
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Uloz();
		}

		/// <summary>Szerokość przycisków obok pola kodu.</summary>
		protected virtual int SzerokoscPrzyciskow
		{
			get { return SzerokoscPrzycisku; }
		}

		/// <summary>Układa przyciski w pasie od x (szerokość SzerokoscPrzyciskow).</summary>
		protected virtual void UlozPrzyciski(int x, int wysokosc)
		{
			btnSzukaj.SetBounds(x, 0, SzerokoscPrzycisku, wysokosc);
		}

		/// <summary>Rozmieszcza pole kodu, przyciski i opis.</summary>
		protected void Uloz()
		{
			if (txtKod == null) return;
			int wysokosc = txtKod.PreferredHeight;
			int przyciski = SzerokoscPrzyciskow;
			int dostepne = Math.Max(0, Width - przyciski - 4);
			int szerKodu = stronaOpisu == StronaWyswietlania.Puste
				? dostepne
				: (int)(dostepne / (1 + stosunekDlugosci));
			txtKod.SetBounds(0, 0, szerKodu, wysokosc);
			UlozPrzyciski(szerKodu + 1, wysokosc);
			lblOpis.SetBounds(szerKodu + przyciski + 4, 0, Math.Max(0, Width - szerKodu - przyciski - 4), wysokosc);
			lblOpis.Visible = stronaOpisu != StronaWyswietlania.Puste;
		}

		#endregion

		#region walidacja

		public bool _IsOk()
		{
			string blad = null;
			bool info = false;
			if (Text.Length > 0 && !string.IsNullOrEmpty(klasaDziedzinowa))
			{
				IKlasaDziedzinowa k = DajObiektKlasy();
				bool poprawny = false;
				try
				{
					poprawny = k != null && k.I_SprawdzPoprawnosc(Klucz);
				}
				catch
				{
					poprawny = false;
				}
				if (!poprawny)
				{
					if (tylkoPoprawne) blad = "Brak pozycji o kodzie '" + Text + "' w słowniku";
					else info = true;
				}
			}
			bool ok = walidacja.Sprawdz(wymagane, Text.Trim().Length == 0, blad, _CustomValidation, this);
			if (ok && info && walidacja.Blad == "")
			{
				// kod spoza słownika dopuszczony: tylko informacja
				walidacja.Sprawdz(false, false, null, delegate(object s, CustomValidationEventArgs e)
				{
					e.ErrorMessage = "Kod '" + Text + "' nie występuje w słowniku";
					e.CriticalError = false;
				}, this);
			}
			return ok;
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

		/// <summary>Zapisuje kontrolkę do walidacji formularza.</summary>
		public void RejestrujKontrolke()
		{
			walidacja.Rejestruj();
		}

		/// <summary>Wyłącza kontrolkę z walidacji formularza.</summary>
		public void WyrejestrujKontrolke()
		{
			walidacja.Wyrejestruj();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) walidacja.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
