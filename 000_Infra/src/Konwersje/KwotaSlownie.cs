// Framework type (missing from the given parts): an amount written out in Polish words, for document markers
// (CntrlKPDOKPRAC: gross amount of a civil-contract bill in words, UCRBRUTTOS / UCBRUTTOS).
using System;
using System.Collections.Generic;

namespace Infra.Konwersje
{
    /// <summary>Kwota słownie.</summary>
    public static class KwotaSlownie
    {
        private static readonly string[] jednosci = { "", "jeden", "dwa", "trzy", "cztery", "pięć", "sześć", "siedem", "osiem", "dziewięć" };
        private static readonly string[] nastki = { "dziesięć", "jedenaście", "dwanaście", "trzynaście", "czternaście", "piętnaście", "szesnaście", "siedemnaście", "osiemnaście", "dziewiętnaście" };
        private static readonly string[] dziesiatki = { "", "", "dwadzieścia", "trzydzieści", "czterdzieści", "pięćdziesiąt", "sześćdziesiąt", "siedemdziesiąt", "osiemdziesiąt", "dziewięćdziesiąt" };
        private static readonly string[] setki = { "", "sto", "dwieście", "trzysta", "czterysta", "pięćset", "sześćset", "siedemset", "osiemset", "dziewięćset" };
        // Rdzeń i końcówki rzędu (1, 2-4, pozostałe): tysiąc, milion, miliard.
        private static readonly string[][] rzedy = { new[] { "tysi", "ąc", "ące", "ęcy" }, new[] { "milion", "", "y", "ów" }, new[] { "miliard", "", "y", "ów" } };

        /// <summary>Liczba 0..999 słownie (pusty tekst dla zera).</summary>
        private static string Trojka(int n)
        {
            List<string> s = new List<string> { setki[n / 100] };
            int r = n % 100;
            if (r >= 10 && r < 20) s.Add(nastki[r - 10]);
            else { s.Add(dziesiatki[r / 10]); s.Add(jednosci[r % 10]); }
            return string.Join(" ", s.FindAll(x => x != ""));
        }

        /// <summary>Liczba całkowita słownie ("zero" dla zera, "minus" przed ujemną).</summary>
        public static string DajLiczbeSlownie(long liczba)
        {
            if (liczba == 0) return "zero";
            List<string> s = new List<string>();
            long n = Math.Abs(liczba);
            int rzad = 0;
            while (n > 0)
            {
                int t = (int)(n % 1000);
                if (t > 0)
                {
                    string slowo = Trojka(t);
                    if (rzad > 0)
                    {
                        string[] r = rzedy[rzad - 1];
                        string nazwa = Strings.OdmienSlowoWgLiczebnika(t, r[0], r[1], r[2], r[3]);
                        slowo = t == 1 ? nazwa : slowo + " " + nazwa;
                    }
                    s.Insert(0, slowo);
                }
                n /= 1000;
                rzad++;
            }
            if (liczba < 0) s.Insert(0, "minus");
            return string.Join(" ", s);
        }

        /// <summary>Kwota słownie z symbolem waluty i groszami w setnych, np. "sto dwadzieścia trzy PLN 45/100".</summary>
        public static string DajKwoteSlownie(decimal kwota, string symbolWaluty)
        {
            decimal k = Math.Round(kwota, 2, MidpointRounding.AwayFromZero);
            long calosc = (long)Math.Truncate(k);
            int grosze = (int)Math.Abs(Math.Round((k - calosc) * 100));
            string wynik = (k < 0 && calosc == 0 ? "minus " : "") + DajLiczbeSlownie(calosc);
            if (!string.IsNullOrEmpty(symbolWaluty)) wynik += " " + symbolWaluty.Trim();
            return wynik + " " + grosze.ToString("00") + "/100";
        }
    }
}
