// Framework type (missing from the given parts): text helpers - length limit, wildcard compare,
// Polish plural forms, NIP and address formatting, conversion of INFRA edit masks.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Infra.Konwersje
{
    /// <summary>
    /// Operacje na tekstach.
    /// </summary>
    public static class Strings
    {
        /// <summary>Obcina tekst do podanej długości (null zostaje null).</summary>
        public static string LimitLength(this string tekst, int maksDlugosc)
        {
            if (tekst == null || tekst.Length <= maksDlugosc)
                return tekst;
            return tekst.Substring(0, Math.Max(0, maksDlugosc));
        }

        /// <summary>Uzupełnia tekst zerami z lewej do podanej długości.</summary>
        public static string DopZerami(string tekst, int dlugosc)
        {
            return (tekst ?? "").PadLeft(dlugosc, '0');
        }

        /// <summary>Łączy teksty separatorem, pomijając puste (null lub same spacje).</summary>
        public static string JoinBezPustych(string separator, params string[] teksty)
        {
            if (teksty == null)
                return "";
            return string.Join(separator, teksty.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()));
        }

        /// <summary>
        /// Porównanie z wzorcem ze znakami wieloznacznymi: '*' lub '%' - dowolny ciąg znaków,
        /// '?' - jeden dowolny znak. Wzorzec musi pasować do całego tekstu.
        /// </summary>
        public static bool PorownajWildcard(string wzorzec, string tekst, bool ignorujWielkoscLiter)
        {
            if (wzorzec == null || tekst == null)
                return false;
            StringBuilder re = new StringBuilder("^");
            foreach (char z in wzorzec)
            {
                if (z == '*' || z == '%')
                    re.Append(".*");
                else if (z == '?')
                    re.Append('.');
                else
                    re.Append(Regex.Escape(z.ToString()));
            }
            re.Append('$');
            RegexOptions opcje = RegexOptions.Singleline | RegexOptions.CultureInvariant;
            if (ignorujWielkoscLiter)
                opcje |= RegexOptions.IgnoreCase;
            return Regex.IsMatch(tekst, re.ToString(), opcje);
        }

        /// <summary>
        /// Odmiana słowa po liczebniku wg reguł polskich: rdzeń + końcówka dla 1, dla 2-4
        /// (bez 12-14) albo dla pozostałych liczb. Np. (5, "wiersz", "", "e", "y") daje "wierszy".
        /// </summary>
        public static string OdmienSlowoWgLiczebnika(long liczba, string rdzen, string koncowka1, string koncowka2do4, string koncowka5)
        {
            long n = Math.Abs(liczba);
            string koncowka;
            if (n == 1)
                koncowka = koncowka1;
            else if (n % 10 >= 2 && n % 10 <= 4 && (n % 100 < 12 || n % 100 > 14))
                koncowka = koncowka2do4;
            else
                koncowka = koncowka5;
            return (rdzen ?? "") + (koncowka ?? "");
        }

        /// <summary>
        /// Numer NIP bez separatorów i bez przedrostka kraju (same znaki numeru); null, gdy pusty.
        /// </summary>
        public static string DajNumerNIP(string nip)
        {
            return DajNumerNIP(nip, null, "PL", true, true, null);
        }

        /// <summary>
        /// Numer NIP w postaci do wydruku lub pliku.
        /// </summary>
        /// <param name="nip">NIP w dowolnej postaci (z kreskami, spacjami, przedrostkiem kraju).</param>
        /// <param name="kodKraju">Kod kraju NIP-u; null - przedrostek z numeru albo kraj domyślny.</param>
        /// <param name="kodKrajuDomyslny">Kraj przyjmowany, gdy numer nie ma przedrostka.</param>
        /// <param name="bezSeparatorow">true - same znaki numeru; false - NIP polski jako XXX-XXX-XX-XX.</param>
        /// <param name="bezPrzedrostka">true - bez kodu kraju; false - z kodem kraju na początku.</param>
        /// <param name="gdyPusty">Wartość zwracana dla pustego NIP-u.</param>
        public static string DajNumerNIP(string nip, string kodKraju, string kodKrajuDomyslny, bool bezSeparatorow, bool bezPrzedrostka, string gdyPusty)
        {
            if (string.IsNullOrWhiteSpace(nip))
                return gdyPusty;
            string znaki = new string(nip.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            string przedrostek = null;
            if (znaki.Length >= 2 && char.IsLetter(znaki[0]) && char.IsLetter(znaki[1]))
            {
                przedrostek = znaki.Substring(0, 2);
                znaki = znaki.Substring(2);
            }
            if (znaki.Length == 0)
                return gdyPusty;
            string kraj = kodKraju ?? przedrostek ?? kodKrajuDomyslny;
            string numer = znaki;
            if (!bezSeparatorow && (kraj == null || kraj == "PL") && numer.Length == 10 && numer.All(char.IsDigit))
                numer = numer.Substring(0, 3) + "-" + numer.Substring(3, 3) + "-" + numer.Substring(6, 2) + "-" + numer.Substring(8, 2);
            if (!bezPrzedrostka && !string.IsNullOrEmpty(kraj))
                numer = kraj + numer;
            return numer;
        }

        /// <summary>
        /// Adres w dwóch lub trzech wierszach: ulica z numerem (i miejscowość, gdy poczta jest
        /// w innej), kod pocztowy z pocztą, a dla kraju innego niż PL - nazwa kraju.
        /// </summary>
        public static string DajAdres(string miejscowosc, string poczta, string kodPocztowy, string ulica,
            string nrDomu, string nrLokalu, string kodKraju, string nazwaKraju)
        {
            string numer = string.IsNullOrWhiteSpace(nrDomu) ? "" : nrDomu.Trim();
            if (!string.IsNullOrWhiteSpace(nrLokalu))
                numer = numer + "/" + nrLokalu.Trim();
            string pocztaLubMiejscowosc = string.IsNullOrWhiteSpace(poczta) ? miejscowosc : poczta;
            bool innaPoczta = !string.IsNullOrWhiteSpace(miejscowosc) && !string.IsNullOrWhiteSpace(poczta)
                && !string.Equals(miejscowosc.Trim(), poczta.Trim(), StringComparison.CurrentCultureIgnoreCase);

            string wiersz1;
            if (!string.IsNullOrWhiteSpace(ulica))
                wiersz1 = JoinBezPustych(", ", JoinBezPustych(" ", ulica, numer), innaPoczta ? miejscowosc : null);
            else
                wiersz1 = JoinBezPustych(" ", innaPoczta ? miejscowosc : null, numer);
            string wiersz2 = JoinBezPustych(" ", kodPocztowy, pocztaLubMiejscowosc);
            string wiersz3 = null;
            if (!string.IsNullOrWhiteSpace(kodKraju) && !string.Equals(kodKraju.Trim(), "PL", StringComparison.OrdinalIgnoreCase))
                wiersz3 = string.IsNullOrWhiteSpace(nazwaKraju) ? kodKraju.Trim() : nazwaKraju;
            if (string.IsNullOrWhiteSpace(ulica) && !innaPoczta && string.IsNullOrWhiteSpace(kodPocztowy))
            {
                // Bez ulicy i kodu: miejscowość z numerem w jednym wierszu.
                wiersz1 = JoinBezPustych(" ", pocztaLubMiejscowosc, numer);
                wiersz2 = null;
            }
            return JoinBezPustych(Environment.NewLine, wiersz1, wiersz2, wiersz3);
        }

        /// <summary>
        /// Zamienia maskę INFRA na maskę pola edycyjnego Windows Forms (MaskedTextBox):
        /// '9' - cyfra, 'A' - litera, 'X' - litera lub cyfra, 'Z' - dowolny znak; pozostałe znaki
        /// są stałymi.
        /// </summary>
        public static string InfraMask2WinFormsMask(string maskaInfra)
        {
            return Przetlumacz(maskaInfra);
        }

        /// <summary>
        /// Zamienia maskę INFRA na maskę EditMask kontrolek wprowadzania (te same znaczenia znaków
        /// co <see cref="InfraMask2WinFormsMask"/>).
        /// </summary>
        public static string InfraMask2C1Mask(string maskaInfra)
        {
            return Przetlumacz(maskaInfra);
        }

        private static string Przetlumacz(string maskaInfra)
        {
            if (maskaInfra == null)
                return null;
            StringBuilder sb = new StringBuilder(maskaInfra.Length * 2);
            foreach (char z in maskaInfra)
            {
                switch (z)
                {
                    case '9': sb.Append('0'); break;
                    case 'A': sb.Append('L'); break;
                    case 'X': sb.Append('A'); break;
                    case 'Z': sb.Append('&'); break;
                    default: sb.Append('\\').Append(z); break;
                }
            }
            return sb.ToString();
        }
    }
}
