// Proste pola tekstowe z walidacją InfraFormExtender: pole wymagane (RequiredTextBox), pole
// przyjmujące tylko wskazane znaki (ValidCharactersTextBox) i pole liczbowe (NumbersTextBox).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Pole tekstowe, które domyślnie musi być wypełnione.
	/// </summary>
	public class RequiredTextBox : TextBox, IKontrolkaDoWalidacji
	{
		private readonly PomocnikWalidacji walidacja;
		private bool required;
		private string fieldReference = "";

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		public RequiredTextBox()
		{
			required = DomyslnieWymagane;
			walidacja = new PomocnikWalidacji(this);
		}

		/// <summary>Czy pole domyślnie jest wymagane.</summary>
		protected virtual bool DomyslnieWymagane
		{
			get { return true; }
		}

		/// <summary>Czy pole musi być wypełnione.</summary>
		public bool Required
		{
			get { return required; }
			set { required = value; }
		}

		private bool ShouldSerializeRequired()
		{
			return required != DomyslnieWymagane;
		}

		/// <summary>Nazwa pola w komunikatach walidacji.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return walidacja.NazwaPola; }
			set { walidacja.NazwaPola = value ?? ""; }
		}

		/// <summary>Nazwa pola danych, które kontrolka pokazuje (informacyjnie).</summary>
		[DefaultValue("")]
		public string FieldReference
		{
			get { return fieldReference; }
			set { fieldReference = value ?? ""; }
		}

		/// <summary>Błąd wartości wykryty przez pochodną kontrolkę ("" gdy brak).</summary>
		protected virtual string BladWartosci()
		{
			return null;
		}

		public bool _IsOk()
		{
			return walidacja.Sprawdz(required, Text.Trim().Length == 0, BladWartosci(), _CustomValidation, this);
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
			if (!ReadOnly) _IsOk();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) walidacja.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Pole tekstowe przyjmujące tylko znaki z ValidText (po zamianie wielkości liter według
	/// CharacterCasing). Pusty ValidText: każdy znak.
	/// </summary>
	public class ValidCharactersTextBox : RequiredTextBox
	{
		private string validText = "";

		protected override bool DomyslnieWymagane
		{
			get { return false; }
		}

		/// <summary>Dozwolone znaki.</summary>
		[DefaultValue("")]
		public virtual string ValidText
		{
			get { return validText; }
			set { validText = value ?? ""; }
		}

		private char Znormalizuj(char c)
		{
			if (CharacterCasing == CharacterCasing.Upper) return char.ToUpper(c);
			if (CharacterCasing == CharacterCasing.Lower) return char.ToLower(c);
			return c;
		}

		/// <summary>Czy znak jest dozwolony.</summary>
		protected bool CzyDozwolony(char c)
		{
			return ValidText.Length == 0 || ValidText.IndexOf(Znormalizuj(c)) >= 0;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !CzyDozwolony(e.KeyChar))
			{
				e.Handled = true;
				return;
			}
			base.OnKeyPress(e);
		}

		protected override string BladWartosci()
		{
			foreach (char c in Text)
			{
				if (!CzyDozwolony(c)) return "Niedozwolony znak '" + c + "'";
			}
			return null;
		}
	}

	/// <summary>
	/// Pole przyjmujące tylko cyfry.
	/// </summary>
	public class NumbersTextBox : ValidCharactersTextBox
	{
		private const string Cyfry = "0123456789";

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string ValidText
		{
			get { return Cyfry; }
			set { }
		}
	}
}
