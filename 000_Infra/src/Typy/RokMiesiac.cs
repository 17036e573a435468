// Framework type (missing from the given parts): a calendar month given as year and month,
// with month arithmetic, comparison and the month's first and last day.
using System;
using System.Globalization;

namespace Infra.Typy
{
    /// <summary>
    /// Miesiąc kalendarzowy (rok i numer miesiąca 1..12). Rok i miesiąc można też ustawić
    /// (inicjator obiektu).
    /// </summary>
    [Serializable]
    public struct RokMiesiac : IComparable<RokMiesiac>, IComparable, IEquatable<RokMiesiac>
    {
        private int rok;
        private int miesiac;

        /// <summary>
        /// Tworzy miesiąc z roku i numeru miesiąca. Numer spoza 1..12 przenosi się na sąsiednie lata
        /// (np. miesiąc 0 to grudzień roku poprzedniego).
        /// </summary>
        public RokMiesiac(int rok, int miesiac)
        {
            int indeks = rok * 12 + (miesiac - 1);
            this.rok = FloorDiv(indeks, 12);
            this.miesiac = indeks - this.rok * 12 + 1;
        }

        /// <summary>Miesiąc, w którym leży podana data.</summary>
        public RokMiesiac(DateTime data) : this(data.Year, data.Month)
        {
        }

        /// <summary>Rok.</summary>
        public int Rok { get { return rok; } set { rok = value; } }

        /// <summary>Numer miesiąca 1..12.</summary>
        public int Miesiac { get { return miesiac; } set { miesiac = value; } }

        /// <summary>Pierwszy dzień miesiąca.</summary>
        public DateTime PoczatekMiesiaca
        {
            get { return new DateTime(rok, miesiac, 1); }
        }

        /// <summary>Ostatni dzień miesiąca (bez części godzinowej).</summary>
        public DateTime KoniecMiesiaca
        {
            get { return new DateTime(rok, miesiac, LiczbaDni); }
        }

        /// <summary>Liczba dni kalendarzowych miesiąca.</summary>
        public int LiczbaDni
        {
            get { return DateTime.DaysInMonth(rok, miesiac); }
        }

        /// <summary>Miesiąc przesunięty o podaną liczbę miesięcy (ujemna cofa).</summary>
        public RokMiesiac DodajMiesiace(int liczbaMiesiecy)
        {
            return new RokMiesiac(rok, miesiac + liczbaMiesiecy);
        }

        /// <summary>Przedział od pierwszego do ostatniego dnia miesiąca.</summary>
        public PrzedzialCzasu JakoPrzedzialCzasu()
        {
            return new PrzedzialCzasu(PoczatekMiesiaca, KoniecMiesiaca);
        }

        /// <summary>Czy data leży w tym miesiącu.</summary>
        public bool Zawiera(DateTime data)
        {
            return data.Year == rok && data.Month == miesiac;
        }

        /// <summary>Liczba porządkowa miesiąca (rok * 12 + miesiąc - 1).</summary>
        private int Indeks
        {
            get { return rok * 12 + miesiac - 1; }
        }

        private static int FloorDiv(int a, int b)
        {
            int q = a / b;
            if ((a % b != 0) && ((a < 0) != (b < 0)))
                q--;
            return q;
        }

        /// <summary>Porządek chronologiczny.</summary>
        public int CompareTo(RokMiesiac other)
        {
            return Indeks.CompareTo(other.Indeks);
        }

        int IComparable.CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            if (!(obj is RokMiesiac))
                throw new ArgumentException("Oczekiwano RokMiesiac", "obj");
            return CompareTo((RokMiesiac)obj);
        }

        public bool Equals(RokMiesiac other)
        {
            return rok == other.rok && miesiac == other.miesiac;
        }

        public override bool Equals(object obj)
        {
            return obj is RokMiesiac && Equals((RokMiesiac)obj);
        }

        public override int GetHashCode()
        {
            return Indeks;
        }

        /// <summary>Postać tekstowa "rrrr-mm", np. "2015-01".</summary>
        public override string ToString()
        {
            return rok.ToString("0000", CultureInfo.InvariantCulture) + "-" + miesiac.ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>Odczyt postaci "rrrr-mm", "rrrr/mm", "mm.rrrr" lub "mm/rrrr".</summary>
        public static RokMiesiac Parse(string tekst)
        {
            if (tekst == null)
                throw new ArgumentNullException("tekst");
            string[] czesci = tekst.Trim().Split('-', '/', '.');
            if (czesci.Length != 2)
                throw new FormatException("Niepoprawny miesiąc: " + tekst);
            int a = int.Parse(czesci[0], CultureInfo.InvariantCulture);
            int b = int.Parse(czesci[1], CultureInfo.InvariantCulture);
            RokMiesiac wynik = czesci[0].Length == 4 ? new RokMiesiac(a, b) : new RokMiesiac(b, a);
            if ((czesci[0].Length == 4 ? b : a) < 1 || (czesci[0].Length == 4 ? b : a) > 12)
                throw new FormatException("Niepoprawny miesiąc: " + tekst);
            return wynik;
        }

        public static bool operator ==(RokMiesiac a, RokMiesiac b) { return a.Equals(b); }
        public static bool operator !=(RokMiesiac a, RokMiesiac b) { return !a.Equals(b); }
        public static bool operator <(RokMiesiac a, RokMiesiac b) { return a.Indeks < b.Indeks; }
        public static bool operator >(RokMiesiac a, RokMiesiac b) { return a.Indeks > b.Indeks; }
        public static bool operator <=(RokMiesiac a, RokMiesiac b) { return a.Indeks <= b.Indeks; }
        public static bool operator >=(RokMiesiac a, RokMiesiac b) { return a.Indeks >= b.Indeks; }
    }
}
