// Framework type (missing from the given parts): conversion of Polish letters between the
// Windows text of the program and the Mazovia code page of old DOS data files, and removal of
// Polish diacritics.
using System;
using System.Collections.Generic;
using System.Text;

namespace Infra.Konwersje
{
    /// <summary>
    /// Konwersje polskich liter: Windows - Mazovia - bez polskich znaków.
    /// Pliki w stronie Mazovia program czyta i pisze kodowaniem Windows (1250), więc bajt litery
    /// Mazovii występuje w tekście jako znak, na który ten bajt daje strona 1250.
    /// </summary>
    public static class Mazowia
    {
        private const string Polskie = "ąćęłńóśźżĄĆĘŁŃÓŚŹŻ";
        private const string BezPolskich = "acelnoszzACELNOSZZ";
        // Bajty liter w stronie Mazovia, w kolejności jak w Polskie.
        private static readonly byte[] BajtyMazovii =
        {
            0x86, 0x8D, 0x91, 0x92, 0xA4, 0xA2, 0x9E, 0xA6, 0xA7,
            0x8F, 0x95, 0x90, 0x9C, 0xA5, 0xA3, 0x98, 0xA0, 0xA1,
        };

        private static readonly Dictionary<char, char> winNaMaz = new Dictionary<char, char>();
        private static readonly Dictionary<char, char> mazNaWin = new Dictionary<char, char>();

        static Mazowia()
        {
            Encoding cp1250;
            try
            {
                cp1250 = Encoding.GetEncoding(1250);
            }
            catch (Exception)
            {
                cp1250 = null;
            }
            for (int i = 0; i < Polskie.Length; i++)
            {
                byte b = BajtyMazovii[i];
                // Znak, którym bajt jest po odczycie w stronie 1250 (tak zapisuje i czyta program).
                char z1250 = cp1250 != null ? cp1250.GetString(new[] { b })[0] : (char)b;
                // Bajt bez znaku w stronie 1250 zostaje znakiem o tym samym kodzie.
                if (z1250 == '?' || z1250 == '\uFFFD')
                    z1250 = (char)b;
                winNaMaz[Polskie[i]] = z1250;
                mazNaWin[z1250] = Polskie[i];
                // Bajt odczytany jako Latin-1 (znak o tym samym kodzie).
                mazNaWin[(char)b] = Polskie[i];
            }
        }

        /// <summary>Zamienia polskie litery na znaki strony Mazovia (do zapisu w stronie 1250).</summary>
        public static string WinToMaz(this string tekst)
        {
            return Zamien(tekst, winNaMaz);
        }

        /// <summary>Zamienia znaki strony Mazovia (odczytane w stronie 1250 lub Latin-1) na polskie litery.</summary>
        public static string MazToWin(string tekst)
        {
            return Zamien(tekst, mazNaWin);
        }

        /// <summary>Zamienia polskie litery na litery bez znaków diakrytycznych (ą na a, Ł na L ...).</summary>
        public static string WinToBezPl(string tekst)
        {
            if (tekst == null)
                return null;
            StringBuilder sb = new StringBuilder(tekst.Length);
            foreach (char z in tekst)
            {
                int i = Polskie.IndexOf(z);
                sb.Append(i >= 0 ? BezPolskich[i] : z);
            }
            return sb.ToString();
        }

        private static string Zamien(string tekst, Dictionary<char, char> mapa)
        {
            if (tekst == null)
                return null;
            StringBuilder sb = new StringBuilder(tekst.Length);
            foreach (char z in tekst)
            {
                char n;
                sb.Append(mapa.TryGetValue(z, out n) ? n : z);
            }
            return sb.ToString();
        }
    }
}
