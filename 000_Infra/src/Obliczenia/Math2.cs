// Framework type (missing from the given parts): calculation helpers - minimum/maximum of dates
// and numbers (with a rule for empty dates) and rounding to a given precision.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.Obliczenia
{
    /// <summary>
    /// Jak traktować brak daty (null) przy wyznaczaniu minimum i maksimum.
    /// </summary>
    public enum PorownywanieDatyNullEnum
    {
        /// <summary>Null jest pomijany; wynik null tylko gdy wszystkie daty są puste.</summary>
        PomijajNull = 0,
        /// <summary>Null jest mniejszy od każdej daty.</summary>
        NullJakoNajmniejsza = 1,
        /// <summary>To samo co <see cref="NullJakoNajmniejsza"/>.</summary>
        TraktujNullJakoNajmniejsza = NullJakoNajmniejsza,
        /// <summary>Null jest większy od każdej daty.</summary>
        NullJakoNajwieksza = 2,
    }

    /// <summary>
    /// Funkcje obliczeniowe uzupełniające <see cref="System.Math"/>.
    /// </summary>
    public static partial class Math2
    {
        /// <summary>Mniejsza z dwóch wartości.</summary>
        public static T Min<T>(T a, T b) where T : IComparable<T>
        {
            return a.CompareTo(b) <= 0 ? a : b;
        }

        /// <summary>Większa z dwóch wartości.</summary>
        public static T Max<T>(T a, T b) where T : IComparable<T>
        {
            return a.CompareTo(b) >= 0 ? a : b;
        }

        /// <summary>Mniejsza z dat; brak daty jest pomijany (null, gdy obu brak).</summary>
        public static DateTime? Min(DateTime? a, DateTime? b)
        {
            return Min(a, b, PorownywanieDatyNullEnum.PomijajNull);
        }

        /// <summary>Większa z dat; brak daty jest pomijany (null, gdy obu brak).</summary>
        public static DateTime? Max(DateTime? a, DateTime? b)
        {
            return Max(a, b, PorownywanieDatyNullEnum.PomijajNull);
        }

        /// <summary>Najmniejsza z dat; brak daty wg reguły <paramref name="porownywanie"/>.</summary>
        public static DateTime? Min(DateTime? a, DateTime? b, PorownywanieDatyNullEnum porownywanie)
        {
            return Min(new[] { a, b }, porownywanie);
        }

        /// <summary>Największa z dat; brak daty wg reguły <paramref name="porownywanie"/>.</summary>
        public static DateTime? Max(DateTime? a, DateTime? b, PorownywanieDatyNullEnum porownywanie)
        {
            return Max(new[] { a, b }, porownywanie);
        }

        /// <summary>Najmniejsza z dat; brak daty wg reguły <paramref name="porownywanie"/>.</summary>
        public static DateTime? Min(IEnumerable<DateTime?> daty, PorownywanieDatyNullEnum porownywanie)
        {
            return Wybierz(daty, porownywanie, true);
        }

        /// <summary>Największa z dat; brak daty wg reguły <paramref name="porownywanie"/>.</summary>
        public static DateTime? Max(IEnumerable<DateTime?> daty, PorownywanieDatyNullEnum porownywanie)
        {
            return Wybierz(daty, porownywanie, false);
        }

        private static DateTime? Wybierz(IEnumerable<DateTime?> daty, PorownywanieDatyNullEnum porownywanie, bool minimum)
        {
            if (daty == null)
                return null;
            List<DateTime?> lista = daty.ToList();
            bool saPuste = lista.Any(d => !d.HasValue);
            List<DateTime> wartosci = lista.Where(d => d.HasValue).Select(d => d.Value).ToList();
            if (saPuste)
            {
                // Null wygrywa, gdy jest "najmniejszy" przy minimum albo "największy" przy maksimum.
                if (porownywanie == PorownywanieDatyNullEnum.NullJakoNajmniejsza && minimum)
                    return null;
                if (porownywanie == PorownywanieDatyNullEnum.NullJakoNajwieksza && !minimum)
                    return null;
            }
            if (wartosci.Count == 0)
                return null;
            return minimum ? wartosci.Min() : wartosci.Max();
        }

        /// <summary>Zaokrąglenie matematyczne do wielokrotności dokładności (np. 0.01); połówki od zera.</summary>
        public static decimal ZaokraglijMat(decimal wartosc, decimal dokladnosc)
        {
            if (dokladnosc == 0)
                return wartosc;
            return Math.Round(wartosc / dokladnosc, 0, MidpointRounding.AwayFromZero) * dokladnosc;
        }

        /// <summary>Zaokrąglenie w górę do wielokrotności dokładności.</summary>
        public static decimal ZaokraglijWGore(decimal wartosc, decimal dokladnosc)
        {
            if (dokladnosc == 0)
                return wartosc;
            return Math.Ceiling(wartosc / dokladnosc) * dokladnosc;
        }

        /// <summary>Zaokrąglenie w dół do wielokrotności dokładności.</summary>
        public static decimal ZaokraglijWDol(decimal wartosc, decimal dokladnosc)
        {
            if (dokladnosc == 0)
                return wartosc;
            return Math.Floor(wartosc / dokladnosc) * dokladnosc;
        }
    }
}
