// Kontrolka słownikowa elementu struktury organizacyjnej: jak ProstySlownikKontrolka, z
// dodatkowym przyciskiem wyboru ze struktury; BlokujSlownik zostawia tylko wybór ze struktury.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Pole kodu elementu struktury (zakład, komórka, stanowisko) z przyciskiem szukania w słowniku
	/// i przyciskiem wyboru ze struktury organizacyjnej (OnStrukturaClick). Gdy element należy do
	/// modelu struktury (BlokujSlownik), kodu nie można wpisać ani wybrać ze słownika.
	/// </summary>
	public class ProstySlownikStruktKontrolka : ProstySlownikKontrolka
	{
		/// <summary>Kliknięcie przycisku wyboru ze struktury.</summary>
		public delegate void Struktura(object sender, EventArgs args);

		/// <summary>Wybór ze struktury organizacyjnej.</summary>
		public event Struktura OnStrukturaClick;

		private const int SzerokoscPrzycisku = 22;
		private readonly Button btnStruktura;
		private bool blokujSlownik = false;

		public ProstySlownikStruktKontrolka()
		{
			btnStruktura = new Button();
			btnStruktura.Text = "S";
			btnStruktura.TabStop = false;
			btnStruktura.Click += delegate
			{
				if (ReadOnly || !Enabled) return;
				if (OnStrukturaClick != null) OnStrukturaClick(this, EventArgs.Empty);
				PoleKodu.Select();
			};
			Controls.Add(btnStruktura);
			// przy zablokowanym słowniku kodu nie można wpisywać ani kasować
			PoleKodu.KeyPress += delegate(object s, KeyPressEventArgs e) { if (blokujSlownik) e.Handled = true; };
			PoleKodu.KeyDown += delegate(object s, KeyEventArgs e)
			{
				if (blokujSlownik && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || e.Control && (e.KeyCode == Keys.V || e.KeyCode == Keys.X)))
					e.SuppressKeyPress = true;
			};
			Uloz();
		}

		/// <summary>
		/// Czy słownik jest zablokowany: kod wybiera się tylko ze struktury (pole kodu tylko do
		/// odczytu, szukanie w słowniku wyłączone).
		/// </summary>
		[DefaultValue(false)]
		public bool BlokujSlownik
		{
			get { return blokujSlownik; }
			set
			{
				blokujSlownik = value;
				UstawDostepnosc();
			}
		}

		protected override bool CzySzukanieDostepne
		{
			get { return base.CzySzukanieDostepne && !blokujSlownik; }
		}

		protected override void UstawDostepnosc()
		{
			base.UstawDostepnosc();
			PrzyciskSzukaj.Enabled = !ReadOnly && !blokujSlownik;
			if (btnStruktura != null) btnStruktura.Enabled = !ReadOnly;
		}

		protected override int SzerokoscPrzyciskow
		{
			get { return 2 * SzerokoscPrzycisku + 1; }
		}

		protected override void UlozPrzyciski(int x, int wysokosc)
		{
			base.UlozPrzyciski(x, wysokosc);
			if (btnStruktura != null) btnStruktura.SetBounds(x + SzerokoscPrzycisku + 1, 0, SzerokoscPrzycisku, wysokosc);
		}
	}
}
