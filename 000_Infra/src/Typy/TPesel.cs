// Framework type (missing from the given parts): the PESEL number (Polish personal identity
// number) and what can be read from it; callers take the sex of the person.
using System;

namespace Infra.Typy
{
    /// <summary>
    /// Numer PESEL: 11 cyfr (data urodzenia, numer serii, płeć, cyfra kontrolna).
    /// </summary>
    public static class TPesel
    {
        /// <summary>
        /// Płeć osoby wg numeru PESEL: dziesiąta cyfra parzysta - kobieta ("K"), nieparzysta -
        /// mężczyzna ("M"). Pusty tekst, gdy numer nie składa się z 11 cyfr.
        /// </summary>
        public static string DajPlec(string pesel)
        {
            string p = (pesel ?? "").Trim();
            if (p.Length != 11)
                return "";
            foreach (char z in p)
            {
                if (z < '0' || z > '9')
                    return "";
            }
            return (p[9] - '0') % 2 == 0 ? "K" : "M";
        }
    }
}
