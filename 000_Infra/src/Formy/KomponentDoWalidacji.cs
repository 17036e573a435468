// Komponenty walidacji bez własnego pola: KomponentDoWalidacji sprawdza wskazaną kontrolkę
// (pole wymagane + walidacja własna), WalidacjaFormy zgłasza walidację całego formularza.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Walidacja kontrolki, która sama nie walidacji nie ma (np. para przycisków opcji): zdarzenie
	/// _WymaganeValidation ustawia CriticalError, gdy pole nie jest wypełnione (komunikat
	/// _WiadomoscPoleWymagane), a _CustomValidation zgłasza inne błędy. Komponent rejestruje się
	/// na formularzu kontrolki, gdy ta się pokaże.
	/// </summary>
	[ToolboxItem(true)]
	public class KomponentDoWalidacji : Component, IKontrolkaDoWalidacji
	{
		private Control kontrolka;
		private string nazwaKontrolki = "";
		private string wiadomoscPoleWymagane = "To pole jest wymagane";
		private string blad = "";
		private Icon ikona = null;
		private ErrorProvider erpBlad;
		private ErrorProvider erpInfo;

		/// <summary>Wymagane: procedura ustawia CriticalError, gdy pole nie jest wypełnione.</summary>
		public event ValidateControl _WymaganeValidation;

		/// <summary>Walidacja własna: procedura ustawia komunikat i CriticalError.</summary>
		public event ValidateControl _CustomValidation;

		public KomponentDoWalidacji()
		{
			erpBlad = new ErrorProvider();
			erpBlad.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			erpInfo = new ErrorProvider();
			erpInfo.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			erpInfo.Icon = SystemIcons.Information;
		}

		public KomponentDoWalidacji(IContainer container) : this()
		{
			if (container != null) container.Add(this);
		}

		/// <summary>
		/// Walidowana kontrolka; przy niej pokazuje się ikona błędu.
		/// </summary>
		[DefaultValue(null)]
		public Control _Kontrolka
		{
			get { return kontrolka; }
			set
			{
				if (kontrolka == value) return;
				if (kontrolka != null)
				{
					kontrolka.VisibleChanged -= Kontrolka_Zmiana;
					kontrolka.ParentChanged -= Kontrolka_Zmiana;
					InfraFormExtender.UsunZListy(this, null);
				}
				kontrolka = value;
				if (kontrolka != null)
				{
					kontrolka.VisibleChanged += Kontrolka_Zmiana;
					kontrolka.ParentChanged += Kontrolka_Zmiana;
					Rejestruj();
				}
			}
		}

		/// <summary>Nazwa pola w komunikacie błędu.</summary>
		[DefaultValue("")]
		public string _NazwaKontrolki
		{
			get { return nazwaKontrolki; }
			set { nazwaKontrolki = value ?? ""; }
		}

		/// <summary>Komunikat, gdy wymagane pole nie jest wypełnione.</summary>
		public string _WiadomoscPoleWymagane
		{
			get { return wiadomoscPoleWymagane; }
			set { wiadomoscPoleWymagane = value ?? ""; }
		}

		private void Kontrolka_Zmiana(object sender, EventArgs e)
		{
			Rejestruj();
		}

		private void Rejestruj()
		{
			if (DesignMode || kontrolka == null) return;
			InfraFormExtender.UsunZListy(this, null);
			InfraFormExtender.DodajDoListy(this, kontrolka.FindForm());
		}

		public bool _IsOk()
		{
			_ClearErrors();
			if (_WymaganeValidation != null)
			{
				CustomValidationEventArgs e = new CustomValidationEventArgs();
				_WymaganeValidation(this, e);
				if (e.CriticalError)
				{
					blad = e.ErrorMessage != "" ? e.ErrorMessage : wiadomoscPoleWymagane;
					PokazBlad(erpBlad);
					return false;
				}
			}
			if (_CustomValidation != null)
			{
				CustomValidationEventArgs e = new CustomValidationEventArgs();
				_CustomValidation(this, e);
				if (e.ErrorMessage != "")
				{
					blad = e.ErrorMessage;
					if (e.CriticalError)
					{
						PokazBlad(erpBlad);
						return false;
					}
					PokazBlad(erpInfo);
				}
			}
			return true;
		}

		private void PokazBlad(ErrorProvider erp)
		{
			ikona = erp.Icon;
			if (kontrolka != null) erp.SetError(kontrolka, blad);
		}

		public void _ClearErrors()
		{
			blad = "";
			if (kontrolka != null)
			{
				erpBlad.SetError(kontrolka, "");
				erpInfo.SetError(kontrolka, "");
			}
		}

		public string _GetDialogBoxErrorMessage()
		{
			return nazwaKontrolki + ": " + blad;
		}

		public Icon DajIkoneBledu()
		{
			return ikona;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				InfraFormExtender.UsunZListy(this, null);
				erpBlad.Dispose();
				erpInfo.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Walidacja całego formularza: przy walidacji formularza Forma (InfraFormExtender.Validate)
	/// zgłasza _CustomValidation; błąd krytyczny blokuje zatwierdzenie.
	/// </summary>
	[ToolboxItem(true)]
	public class WalidacjaFormy : Component, IKontrolkaDoWalidacji
	{
		private Form forma;
		private string blad = "";
		private Icon ikona = null;

		/// <summary>Walidacja formularza: procedura ustawia komunikat i CriticalError.</summary>
		public event ValidateControl _CustomValidation;

		public WalidacjaFormy()
		{
		}

		public WalidacjaFormy(IContainer container) : this()
		{
			if (container != null) container.Add(this);
		}

		/// <summary>
		/// Walidowany formularz; ustawienie rejestruje walidację na nim.
		/// </summary>
		[DefaultValue(null)]
		public Form Forma
		{
			get { return forma; }
			set
			{
				if (forma != null) InfraFormExtender.UsunZListy(this, forma);
				forma = value;
				if (forma != null && !DesignMode) InfraFormExtender.DodajDoListy(this, forma);
			}
		}

		public bool _IsOk()
		{
			_ClearErrors();
			if (_CustomValidation == null) return true;
			CustomValidationEventArgs e = new CustomValidationEventArgs();
			_CustomValidation(this, e);
			if (e.ErrorMessage == "") return true;
			blad = e.ErrorMessage;
			ikona = e.CriticalError ? SystemIcons.Error : SystemIcons.Information;
			if (!e.CriticalError && forma != null)
				MessageBox.Show(forma, blad, forma.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return !e.CriticalError;
		}

		public void _ClearErrors()
		{
			blad = "";
		}

		public string _GetDialogBoxErrorMessage()
		{
			return blad;
		}

		public Icon DajIkoneBledu()
		{
			return ikona;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && forma != null) InfraFormExtender.UsunZListy(this, forma);
			base.Dispose(disposing);
		}
	}
}
