// Wspólna logika walidacji kontrolek Infra.Formy: rejestracja na formularzu, pole wymagane,
// walidacja własna, ikony błędów (ErrorProvider) i wyróżnienie kolorem.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Stan walidacji jednej kontrolki. Kontrolka woła Sprawdz z informacją, czy jest pusta i czy
	/// jej wartość jest poprawna, a pomocnik dokłada walidację własną i pokazuje błędy.
	/// </summary>
	internal class PomocnikWalidacji : IDisposable
	{
		/// <summary>Komunikat pola wymaganego.</summary>
		public const string PoleWymagane = "To pole jest wymagane";

		private readonly Control kontrolka;
		private readonly ErrorProvider erpWymagane;
		private readonly ErrorProvider erpBlad;
		private readonly ErrorProvider erpInfo;
		private Color? kolorPrzedBledem;

		public string Blad = "";
		public Icon Ikona = null;
		public string NazwaPola = "";
		public bool WyswietlajBledy = true;
		public bool WyrozniajKolorem = false;
		/// <summary>Odstęp ikony błędu od prawej krawędzi kontrolki (np. za przyciskiem stojącym obok niej).</summary>
		public int OdstepIkony = 0;

		public PomocnikWalidacji(Control kontrolka)
		{
			this.kontrolka = kontrolka;
			erpWymagane = new ErrorProvider();
			erpWymagane.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			erpBlad = new ErrorProvider();
			erpBlad.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			erpInfo = new ErrorProvider();
			erpInfo.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			erpInfo.Icon = SystemIcons.Information;
			kontrolka.VisibleChanged += delegate { Rejestruj(); };
			kontrolka.ParentChanged += delegate { Rejestruj(); };
		}

		private bool CzyProjektowanie()
		{
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return true;
			ISite s = kontrolka.Site;
			return s != null && s.DesignMode;
		}

		/// <summary>
		/// Rejestruje kontrolkę na jej formularzu (zdejmuje z innych).
		/// </summary>
		public void Rejestruj()
		{
			IKontrolkaDoWalidacji k = kontrolka as IKontrolkaDoWalidacji;
			if (k == null || CzyProjektowanie()) return;
			try
			{
				InfraFormExtender.UsunZListy(k, null);
				InfraFormExtender.DodajDoListy(k, kontrolka.FindForm());
			}
			catch
			{
			}
		}

		/// <summary>
		/// Zdejmuje kontrolkę z list walidacji.
		/// </summary>
		public void Wyrejestruj()
		{
			IKontrolkaDoWalidacji k = kontrolka as IKontrolkaDoWalidacji;
			if (k != null) InfraFormExtender.UsunZListy(k, null);
		}

		/// <summary>
		/// Walidacja: pole wymagane i puste, potem błąd wartości (bladWartosci), potem walidacja
		/// własna. Zwraca false przy błędzie krytycznym.
		/// </summary>
		public bool Sprawdz(bool wymagane, bool pusta, string bladWartosci, ValidateControl custom, object nadawca)
		{
			Wyczysc();
			if (wymagane && pusta)
			{
				Pokaz(erpWymagane, PoleWymagane);
				return false;
			}
			if (!string.IsNullOrEmpty(bladWartosci))
			{
				Pokaz(erpBlad, bladWartosci);
				return false;
			}
			if (custom != null)
			{
				CustomValidationEventArgs e = new CustomValidationEventArgs();
				custom(nadawca, e);
				if (e.ErrorMessage != "")
				{
					if (e.CriticalError)
					{
						Pokaz(erpBlad, e.ErrorMessage);
						return false;
					}
					Pokaz(erpInfo, e.ErrorMessage);
				}
			}
			return true;
		}

		private void Pokaz(ErrorProvider erp, string tekst)
		{
			Blad = tekst;
			Ikona = erp.Icon;
			if (OdstepIkony > 0) erp.SetIconPadding(kontrolka, OdstepIkony);
			if (WyswietlajBledy) erp.SetError(kontrolka, tekst);
			if (WyrozniajKolorem && erp != erpInfo)
			{
				if (kolorPrzedBledem == null) kolorPrzedBledem = kontrolka.BackColor;
				kontrolka.BackColor = Color.MistyRose;
			}
		}

		/// <summary>
		/// Usuwa oznaczenia błędów.
		/// </summary>
		public void Wyczysc()
		{
			Blad = "";
			erpWymagane.SetError(kontrolka, "");
			erpBlad.SetError(kontrolka, "");
			erpInfo.SetError(kontrolka, "");
			if (kolorPrzedBledem != null)
			{
				kontrolka.BackColor = kolorPrzedBledem.Value;
				kolorPrzedBledem = null;
			}
		}

		/// <summary>
		/// Tekst do okna z listą błędów.
		/// </summary>
		public string Komunikat()
		{
			return NazwaPola + ": " + Blad;
		}

		public void Dispose()
		{
			Wyrejestruj();
			erpWymagane.Dispose();
			erpBlad.Dispose();
			erpInfo.Dispose();
		}
	}
}
