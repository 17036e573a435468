// Framework type (missing from the given parts): a calendar quarter given as year and quarter
// number, with quarter arithmetic and the quarter's first and last day.
using System;

namespace Infra.Typy
{
    /// <summary>
    /// Kwartał kalendarzowy (rok i numer kwartału 1..4). Wartość niezmienna.
    /// </summary>
    [Serializable]
    public struct RokKwartal : IComparable<RokKwartal>, IEquatable<RokKwartal>
    {
        private readonly int rok;
        private readonly int kwartal;

        /// <summary>
        /// Kwartał z roku i numeru. Numer spoza 1..4 przenosi się na sąsiednie lata.
        /// </summary>
        public RokKwartal(int rok, int kwartal)
        {
            int indeks = rok * 4 + (kwartal - 1);
            int r = indeks / 4;
            if (indeks % 4 != 0 && indeks < 0)
                r--;
            this.rok = r;
            this.kwartal = indeks - r * 4 + 1;
        }

        /// <summary>Kwartał, w którym leży data.</summary>
        public RokKwartal(DateTime data) : this(data.Year, (data.Month - 1) / 3 + 1)
        {
        }

        /// <summary>Rok.</summary>
        public int Rok { get { return rok; } }

        /// <summary>Numer kwartału 1..4.</summary>
        public int Kwartal { get { return kwartal; } }

        /// <summary>Pierwszy dzień kwartału.</summary>
        public DateTime PoczatekKwartalu
        {
            get { return new DateTime(rok, (kwartal - 1) * 3 + 1, 1); }
        }

        /// <summary>Ostatni dzień kwartału.</summary>
        public DateTime KoniecKwartalu
        {
            get { return PoczatekKwartalu.AddMonths(3).AddDays(-1); }
        }

        /// <summary>Kwartał przesunięty o podaną liczbę kwartałów (ujemna cofa).</summary>
        public RokKwartal DodajKwartaly(int liczba)
        {
            return new RokKwartal(rok, kwartal + liczba);
        }

        public int CompareTo(RokKwartal other)
        {
            return (rok * 4 + kwartal).CompareTo(other.rok * 4 + other.kwartal);
        }

        public bool Equals(RokKwartal other)
        {
            return rok == other.rok && kwartal == other.kwartal;
        }

        public override bool Equals(object obj)
        {
            return obj is RokKwartal && Equals((RokKwartal)obj);
        }

        public override int GetHashCode()
        {
            return rok * 4 + kwartal;
        }

        /// <summary>Postać "rrrr/k", np. "2024/3".</summary>
        public override string ToString()
        {
            return rok.ToString("0000") + "/" + kwartal;
        }

        public static bool operator ==(RokKwartal a, RokKwartal b) { return a.Equals(b); }
        public static bool operator !=(RokKwartal a, RokKwartal b) { return !a.Equals(b); }
        public static bool operator <(RokKwartal a, RokKwartal b) { return a.CompareTo(b) < 0; }
        public static bool operator >(RokKwartal a, RokKwartal b) { return a.CompareTo(b) > 0; }
        public static bool operator <=(RokKwartal a, RokKwartal b) { return a.CompareTo(b) <= 0; }
        public static bool operator >=(RokKwartal a, RokKwartal b) { return a.CompareTo(b) >= 0; }
    }
}
