// Framework type (missing from the given parts): conversion of the Polish letters of the
// program's Windows text to the Latin-2 (ISO 8859-2) code page for files that a reader expects
// in Latin-2 while the program writes them with the Windows encoding (1250).
using System;
using System.Collections.Generic;
using System.Text;

namespace Infra.Konwersje
{
    /// <summary>
    /// Konwersja polskich liter: Windows (1250) - Latin-2 (ISO 8859-2). Plik program pisze
    /// kodowaniem Windows, więc bajt litery Latin-2 występuje w tekście jako znak, na który ten
    /// bajt daje strona 1250.
    /// </summary>
    public static class Latin
    {
        private const string Polskie = "ąćęłńóśźżĄĆĘŁŃÓŚŹŻ";
        // Bajty liter w stronie ISO 8859-2, w kolejności jak w Polskie.
        private static readonly byte[] BajtyLatin2 =
        {
            0xB1, 0xE6, 0xEA, 0xB3, 0xF1, 0xF3, 0xB6, 0xBC, 0xBF,
            0xA1, 0xC6, 0xCA, 0xA3, 0xD1, 0xD3, 0xA6, 0xAC, 0xAF,
        };

        private static readonly Dictionary<char, char> winNaLat = new Dictionary<char, char>();

        static Latin()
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
                byte b = BajtyLatin2[i];
                // Znak, którym bajt jest w stronie 1250 (tak go zapisze program).
                char z1250 = cp1250 != null ? cp1250.GetString(new[] { b })[0] : (char)b;
                if (z1250 == '?' || z1250 == '\uFFFD')
                    z1250 = (char)b;
                winNaLat[Polskie[i]] = z1250;
            }
        }

        /// <summary>Zamienia polskie litery na znaki strony Latin-2 (do zapisu w stronie 1250).</summary>
        public static string WinToLat(string tekst)
        {
            if (tekst == null)
                return null;
            StringBuilder sb = new StringBuilder(tekst.Length);
            foreach (char z in tekst)
            {
                char n;
                sb.Append(winNaLat.TryGetValue(z, out n) ? n : z);
            }
            return sb.ToString();
        }
    }
}
