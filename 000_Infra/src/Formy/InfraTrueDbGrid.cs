// Siatka danych (na C1TrueDBGrid) formularzy Infra: szukanie wiersza po wartościach kolumn,
// ustawianie na wierszu i szukanie przyrostowe wpisywanym tekstem.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;

namespace Infra.Formy
{
	/// <summary>
	/// C1TrueDBGrid z szukaniem wierszy: _SzukajWiersza, _UstawNaWierszu i (gdy
	/// _SzukanieInkrementacyjne) szukaniem w bieżącej kolumnie tekstu wpisywanego z klawiatury.
	/// </summary>
	public class InfraTrueDbGrid : C1TrueDBGrid
	{
		private const int PrzerwaSzukaniaMs = 1000;

		private bool szukanieInkrementacyjne = true;
		private bool rozwijajWiersze = false;
		private int poziomRozwijaniaAutomatycznego = 0;
		private string szukanyTekst = "";
		private DateTime ostatniKlawisz = DateTime.MinValue;

		/// <summary>Czy wpisywany tekst szuka wiersza w bieżącej kolumnie.</summary>
		[DefaultValue(true)]
		public bool _SzukanieInkrementacyjne
		{
			get { return szukanieInkrementacyjne; }
			set { szukanieInkrementacyjne = value; }
		}

		/// <summary>Czy wiersze grup/hierarchii rozwijają się (ta siatka pokazuje wiersze płasko).</summary>
		[DefaultValue(false)]
		public bool _RozwijajWiersze
		{
			get { return rozwijajWiersze; }
			set { rozwijajWiersze = value; }
		}

		/// <summary>Do którego poziomu grupy rozwijają się same (ta siatka pokazuje wiersze płasko).</summary>
		[DefaultValue(0)]
		public int _PoziomRozwijaniaAutomatycznego
		{
			get { return poziomRozwijaniaAutomatycznego; }
			set { poziomRozwijaniaAutomatycznego = value; }
		}

		/// <summary>
		/// Numer wybranego (bieżącego, zaznaczonego) wiersza; -1, gdy żaden wiersz nie jest zaznaczony.
		/// </summary>
		[Browsable(false)]
		public int SelectionStart
		{
			get
			{
				if (SelectedRows.Count == 0) return -1;
				return Row >= 0 && Row < RowCount ? Row : -1;
			}
		}

		/// <summary>
		/// Numer pierwszego wiersza, w którym kolumny mają podane wartości (tablica: nazwa kolumny,
		/// wartość, ...; porównanie tekstowe); -1, gdy go nie ma.
		/// </summary>
		public int _SzukajWiersza(string[] kolumnyIWartosci)
		{
			if (kolumnyIWartosci == null || kolumnyIWartosci.Length < 2) return -1;
			for (int r = 0; r < RowCount; r++)
			{
				bool zgodny = true;
				for (int i = 0; i + 1 < kolumnyIWartosci.Length && zgodny; i += 2)
				{
					object v = WartoscPola(r, kolumnyIWartosci[i]);
					string s = v == null || v == DBNull.Value ? "" : Convert.ToString(v);
					zgodny = s == (kolumnyIWartosci[i + 1] ?? "");
				}
				if (zgodny) return r;
			}
			return -1;
		}

		private object WartoscPola(int wiersz, string kolumna)
		{
			object element = RowBookmark(wiersz);
			if (element != null)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(element).Find(kolumna, true);
				if (pd != null) return pd.GetValue(element);
			}
			try
			{
				return this[wiersz, kolumna];
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Ustawia siatkę na pierwszym wierszu, w którym kolumna ma podaną wartość; false, gdy go nie ma.
		/// </summary>
		public bool _UstawNaWierszu(string kolumna, string wartosc)
		{
			return _UstawNaWierszu(new string[] { kolumna, wartosc });
		}

		/// <summary>
		/// Ustawia siatkę na pierwszym wierszu zgodnym z parami (kolumna, wartość); false, gdy go nie ma.
		/// </summary>
		public bool _UstawNaWierszu(string[] kolumnyIWartosci)
		{
			int r = _SzukajWiersza(kolumnyIWartosci);
			if (r < 0) return false;
			Row = r;
			return true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!szukanieInkrementacyjne || e.Handled || char.IsControl(e.KeyChar) || AllowUpdate) return;
			DateTime teraz = DateTime.Now;
			if ((teraz - ostatniKlawisz).TotalMilliseconds > PrzerwaSzukaniaMs) szukanyTekst = "";
			ostatniKlawisz = teraz;
			szukanyTekst += e.KeyChar;
			int kolumna = Col;
			if (kolumna < 0) return;
			for (int r = 0; r < RowCount; r++)
			{
				object v;
				try
				{
					v = this[r, kolumna];
				}
				catch (Exception)
				{
					return;
				}
				string s = v == null || v == DBNull.Value ? "" : Convert.ToString(v);
				if (s.StartsWith(szukanyTekst, StringComparison.CurrentCultureIgnoreCase))
				{
					Row = r;
					e.Handled = true;
					return;
				}
			}
		}
	}
}
