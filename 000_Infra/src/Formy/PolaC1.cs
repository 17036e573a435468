// Pola edycyjne formularzy Infra na kontrolkach C1Input: tekst/liczba z maską (InfraTextBox),
// data (InfraDateEdit) i liczba z zakresem (InfraNumericEdit), z walidacją InfraFormExtender.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Input;

namespace Infra.Formy
{
	/// <summary>
	/// Pole tekstowe (lub liczbowe, według DataType): pole wymagane, błąd niepoprawnej wartości
	/// (_ErrorText), wielka pierwsza litera, walidacja własna.
	/// </summary>
	public class InfraTextBox : C1TextBox, IKontrolkaDoWalidacji, ISupportInitialize
	{
		private readonly PomocnikWalidacji walidacja;
		private bool poleWymagane = false;
		private string errorText = "Proszę wypełnić poprawną wartością.";
		private bool powiekszajPierwszaLitere = false;
		private bool aktualizujWartosc = true;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		public InfraTextBox()
		{
			walidacja = new PomocnikWalidacji(this);
		}

		/// <summary>Czy pole musi być wypełnione.</summary>
		[DefaultValue(false)]
		public bool _PoleWymagane
		{
			get { return poleWymagane; }
			set { poleWymagane = value; }
		}

		/// <summary>Komunikat, gdy tekstu nie da się zamienić na wartość.</summary>
		public string _ErrorText
		{
			get { return errorText; }
			set { errorText = value ?? ""; }
		}

		/// <summary>Nazwa pola w komunikatach walidacji.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return walidacja.NazwaPola; }
			set { walidacja.NazwaPola = value ?? ""; }
		}

		/// <summary>Czy po wyjściu z pola pierwsza litera zmienia się na wielką.</summary>
		[DefaultValue(false)]
		public bool _PowiekszajPierwszaLitere
		{
			get { return powiekszajPierwszaLitere; }
			set { powiekszajPierwszaLitere = value; }
		}

		/// <summary>Czy walidacja przepisuje tekst do Value.</summary>
		[DefaultValue(true)]
		public bool _AktualizujWartosc
		{
			get { return aktualizujWartosc; }
			set { aktualizujWartosc = value; }
		}

		/// <summary>Czy pokazywać ikony błędów przy polu.</summary>
		[DefaultValue(true)]
		public bool _WyswietlajBledy
		{
			get { return walidacja.WyswietlajBledy; }
			set { walidacja.WyswietlajBledy = value; }
		}

		/// <summary>Czy błędne pole dostaje wyróżniający kolor tła.</summary>
		[DefaultValue(false)]
		public bool _WyrozniajBledyKolorem
		{
			get { return walidacja.WyrozniajKolorem; }
			set { walidacja.WyrozniajKolorem = value; }
		}

		protected override void OnLeave(EventArgs e)
		{
			if (powiekszajPierwszaLitere && !ReadOnly && Text.Length > 0 && char.IsLower(Text[0]))
			{
				int start = SelectionStart;
				Text = char.ToUpper(Text[0]) + Text.Substring(1);
				SelectionStart = start;
			}
			base.OnLeave(e);
			if (!ReadOnly) _IsOk();
		}

		public bool _IsOk()
		{
			string blad = null;
			bool pusta = Text.Trim().Length == 0;
			if (!pusta && aktualizujWartosc && !TextDetached && !UpdateValueWithCurrentText())
				blad = string.IsNullOrEmpty(errorText) ? "Niepoprawna wartość" : errorText;
			return walidacja.Sprawdz(poleWymagane, pusta, blad, _CustomValidation, this);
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

		protected override void Dispose(bool disposing)
		{
			if (disposing) walidacja.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Pole daty. Value jest datą: puste pole to 1753-01-01 (najmniejsza data bazy), a data nie
	/// późniejsza niż 1753-01-01 czyści pole. ObcinajCzas: wartość bez godziny.
	/// </summary>
	public class InfraDateEdit : C1DateEdit, IKontrolkaDoWalidacji, ISupportInitialize, ICustomTypeDescriptor
	{
		/// <summary>Dla wiązań Value jest typu object: pusta data z bazy (NULL) i null z BindingFormatting czyszczą pole, a nie
		/// zatrzymują wiązania na konwersji do DateTime.</summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ZWartosciaObiektem(TypeDescriptor.GetProperties(this, true)); }
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return ZWartosciaObiektem(TypeDescriptor.GetProperties(this, attributes, true)); }

		private static PropertyDescriptorCollection ZWartosciaObiektem(PropertyDescriptorCollection wlasciwosci)
		{
			PropertyDescriptor[] lista = new PropertyDescriptor[wlasciwosci.Count];
			for (int i = 0; i < lista.Length; i++)
				lista[i] = wlasciwosci[i].Name == "Value" && wlasciwosci[i].PropertyType == typeof(DateTime) ? new WartoscDaty(wlasciwosci[i]) : wlasciwosci[i];
			return new PropertyDescriptorCollection(lista);
		}

		private sealed class WartoscDaty : PropertyDescriptor
		{
			private readonly PropertyDescriptor wlasciwosc;
			public WartoscDaty(PropertyDescriptor wlasciwosc) : base(wlasciwosc) { this.wlasciwosc = wlasciwosc; }
			public override Type ComponentType { get { return wlasciwosc.ComponentType; } }
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return typeof(object); } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }
			public override object GetValue(object component) { return wlasciwosc.GetValue(component); }
			public override void SetValue(object component, object value)
			{
				wlasciwosc.SetValue(component, value == null || value == DBNull.Value ? DataPusta : Convert.ToDateTime(value));
			}
		}
		/// <summary>Data pustego pola.</summary>
		public static readonly DateTime DataPusta = new DateTime(1753, 1, 1);

		private readonly PomocnikWalidacji walidacja;
		private bool wymagane = false;
		private bool obcinajCzas = true;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		public InfraDateEdit()
		{
			walidacja = new PomocnikWalidacji(this);
			EmptyAsNull = true;
		}

		/// <summary>Data w polu (1753-01-01, gdy pole jest puste).</summary>
		[Bindable(true)]
		public new DateTime Value
		{
			get
			{
				object v = base.Value;
				if (v == null || v == DBNull.Value) return DataPusta;
				DateTime d = v is DateTime ? (DateTime)v : Convert.ToDateTime(v, CultureInfo);
				return obcinajCzas ? d.Date : d;
			}
			set
			{
				if (value <= DataPusta) base.Value = DBNull.Value;
				else base.Value = obcinajCzas ? value.Date : value;
			}
		}

		/// <summary>Czyści pole.</summary>
		public new void Clear()
		{
			base.Value = DBNull.Value;
			base.Clear();
		}

		/// <summary>Czy wartość jest bez godziny.</summary>
		[DefaultValue(true)]
		public bool ObcinajCzas
		{
			get { return obcinajCzas; }
			set { obcinajCzas = value; }
		}

		/// <summary>Czy data musi być podana.</summary>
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

		/// <summary>Czy błędne pole dostaje wyróżniający kolor tła.</summary>
		[DefaultValue(false)]
		public bool _WyrozniajBledyKolorem
		{
			get { return walidacja.WyrozniajKolorem; }
			set { walidacja.WyrozniajKolorem = value; }
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (!ReadOnly) _IsOk();
		}

		public bool _IsOk()
		{
			string blad = null;
			if (Text.Trim().Length > 0 && !UpdateValueWithCurrentText()) blad = "Niepoprawna data";
			return walidacja.Sprawdz(wymagane, ValueIsDbNull, blad, _CustomValidation, this);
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

		protected override void Dispose(bool disposing)
		{
			if (disposing) walidacja.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Pole liczbowe: zakres (MinimalnaWartosc..MaksymalnaWartosc, pilnowany albo ograniczany),
	/// liczba cyfr po przecinku, pole wymagane, walidacja własna.
	/// </summary>
	public class InfraNumericEdit : C1NumericEdit, IKontrolkaDoWalidacji, ISupportInitialize
	{
		private readonly PomocnikWalidacji walidacja;
		private bool wymagane = false;
		private int cyfrPoPrzecinku = 2;
		private int cyfrPrzedPrzecinkiem = 15;
		private decimal minimalnaWartosc = decimal.MinValue;
		private decimal maksymalnaWartosc = decimal.MaxValue;
		private bool ograniczWartosc = false;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		public InfraNumericEdit()
		{
			walidacja = new PomocnikWalidacji(this);
		}

		/// <summary>Czy liczba musi być podana.</summary>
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

		/// <summary>Liczba cyfr po przecinku (wartość jest do niej zaokrąglana).</summary>
		[DefaultValue(2)]
		public int _CyfrPoPrzecinku
		{
			get { return cyfrPoPrzecinku; }
			set { cyfrPoPrzecinku = Math.Max(0, value); }
		}

		/// <summary>
		/// Największa liczba cyfr przed przecinkiem (sprawdzana, gdy zakres nie jest ograniczany).
		/// </summary>
		[DefaultValue(15)]
		public int _CyfrPrzedPrzecinkiem
		{
			get { return cyfrPrzedPrzecinkiem; }
			set { cyfrPrzedPrzecinkiem = Math.Max(1, value); }
		}

		/// <summary>Najmniejsza dopuszczalna wartość.</summary>
		public decimal MinimalnaWartosc
		{
			get { return minimalnaWartosc; }
			set { minimalnaWartosc = value; }
		}

		/// <summary>Największa dopuszczalna wartość.</summary>
		public decimal MaksymalnaWartosc
		{
			get { return maksymalnaWartosc; }
			set { maksymalnaWartosc = value; }
		}

		/// <summary>
		/// Czy wartość spoza zakresu jest zamieniana na najbliższą granicę (zamiast błędu).
		/// </summary>
		[DefaultValue(false)]
		public bool OgraniczWartoscDoMinimalnejIMaksymalnej
		{
			get { return ograniczWartosc; }
			set { ograniczWartosc = value; }
		}

		/// <summary>Czy pokazywać ikony błędów przy polu.</summary>
		[DefaultValue(true)]
		public bool _WyswietlajBledy
		{
			get { return walidacja.WyswietlajBledy; }
			set { walidacja.WyswietlajBledy = value; }
		}

		/// <summary>Czy błędne pole dostaje wyróżniający kolor tła.</summary>
		[DefaultValue(false)]
		public bool _WyrozniajBledyKolorem
		{
			get { return walidacja.WyrozniajKolorem; }
			set { walidacja.WyrozniajKolorem = value; }
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (!ReadOnly) _IsOk();
		}

		/// <summary>
		/// Sprawdza i poprawia wartość: zaokrągla, ogranicza do zakresu albo zgłasza błąd zakresu.
		/// </summary>
		private string SprawdzWartosc()
		{
			if (Text.Trim().Length > 0 && !UpdateValueWithCurrentText()) return "Niepoprawna liczba";
			if (ValueIsDbNull) return null;
			decimal v;
			try
			{
				v = Convert.ToDecimal(base.Value, CultureInfo);
			}
			catch (Exception)
			{
				return "Niepoprawna liczba";
			}
			decimal poprawiona = Math.Round(v, Math.Min(cyfrPoPrzecinku, 28), MidpointRounding.AwayFromZero);
			if (ograniczWartosc)
			{
				if (poprawiona < minimalnaWartosc) poprawiona = minimalnaWartosc;
				if (poprawiona > maksymalnaWartosc) poprawiona = maksymalnaWartosc;
			}
			else
			{
				if (poprawiona < minimalnaWartosc || poprawiona > maksymalnaWartosc)
					return "Wartość spoza zakresu " + minimalnaWartosc.ToString(CultureInfo) + " - " + maksymalnaWartosc.ToString(CultureInfo);
				decimal calkowita = Math.Abs(decimal.Truncate(poprawiona));
				if (calkowita.ToString(CultureInfo.InvariantCulture).Length > cyfrPrzedPrzecinkiem && calkowita != 0)
					return "Za dużo cyfr przed przecinkiem (najwyżej " + cyfrPrzedPrzecinkiem + ")";
			}
			if (poprawiona != v)
			{
				object nowa = poprawiona;
				try
				{
					nowa = Convert.ChangeType(poprawiona, DataType ?? typeof(decimal), CultureInfo);
				}
				catch (Exception)
				{
				}
				base.Value = nowa;
			}
			return null;
		}

		public bool _IsOk()
		{
			string blad = SprawdzWartosc();
			return walidacja.Sprawdz(wymagane, ValueIsDbNull && Text.Trim().Length == 0, blad, _CustomValidation, this);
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

		protected override void Dispose(bool disposing)
		{
			if (disposing) walidacja.Dispose();
			base.Dispose(disposing);
		}
	}
}
