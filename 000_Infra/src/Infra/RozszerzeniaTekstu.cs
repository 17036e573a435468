// Framework type (missing from the given parts): extension methods on strings used across the
// parts (first/last characters, a substring that never runs past the end, optionally padded to a
// fixed width, removal of white space). In the root namespace Infra, so every part namespace
// (Infra.*) sees them without a using; other namespaces take them with `using Infra;`.
using System;
using System.Text;

namespace Infra
{
    /// <summary>
    /// Operacje na tekstach bezpieczne dla krótkich tekstów (nie rzucają, gdy tekst jest krótszy).
    /// </summary>
    public static class RozszerzeniaTekstu
    {
        /// <summary>Pierwsze znaki tekstu (cały tekst, gdy jest krótszy; null zostaje null).</summary>
        public static string Left(this string tekst, int dlugosc)
        {
            if (tekst == null) return null;
            if (dlugosc <= 0) return "";
            return tekst.Length <= dlugosc ? tekst : tekst.Substring(0, dlugosc);
        }

        /// <summary>Ostatnie znaki tekstu (cały tekst, gdy jest krótszy; null zostaje null).</summary>
        public static string Right(this string tekst, int dlugosc)
        {
            if (tekst == null) return null;
            if (dlugosc <= 0) return "";
            return tekst.Length <= dlugosc ? tekst : tekst.Substring(tekst.Length - dlugosc);
        }

        /// <summary>
        /// Fragment tekstu od podanej pozycji o długości co najwyżej podanej (krótszy, gdy tekst się
        /// kończy; pusty, gdy pozycja jest za końcem; null zostaje null).
        /// </summary>
        public static string Substr(this string tekst, int poczatek, int dlugosc)
        {
            if (tekst == null) return null;
            if (poczatek < 0) poczatek = 0;
            if (poczatek >= tekst.Length || dlugosc <= 0) return "";
            return tekst.Substring(poczatek, Math.Min(dlugosc, tekst.Length - poczatek));
        }

        /// <summary>
        /// Fragment tekstu od podanej pozycji do końca (pusty, gdy pozycja jest za końcem; null
        /// zostaje null).
        /// </summary>
        public static string Substr(this string tekst, int poczatek)
        {
            if (tekst == null) return null;
            return Substr(tekst, poczatek, tekst.Length);
        }

        /// <summary>
        /// Fragment tekstu jak <see cref="Substr(string, int, int)"/>; gdy <paramref name="dopelnij"/>,
        /// krótszy fragment jest dopełniany spacjami do podanej długości (pole o stałej szerokości).
        /// </summary>
        public static string Substr(this string tekst, int poczatek, int dlugosc, bool dopelnij)
        {
            string wynik = Substr(tekst, poczatek, dlugosc);
            return dopelnij && wynik != null ? wynik.PadRight(Math.Max(dlugosc, 0)) : wynik;
        }

        /// <summary>Tekst bez białych znaków (spacji, tabulatorów, końców wierszy).</summary>
        public static string RemoveWhiteSpace(this string tekst)
        {
            if (tekst == null) return null;
            StringBuilder sb = new StringBuilder(tekst.Length);
            foreach (char z in tekst)
            {
                if (!char.IsWhiteSpace(z)) sb.Append(z);
            }
            return sb.ToString();
        }
    }
}
