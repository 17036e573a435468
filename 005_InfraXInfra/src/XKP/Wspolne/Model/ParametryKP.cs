// Missing from the part: the KP module parameters that the KP windows and printouts read, taken
// from the parameter table (KPParGlob, period 0) once and read again by OdswiezParametry after
// a parameter is changed (CtrlKPParGlob). A parameter that is not set keeps its default.
using System;
using System.Drawing;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Wspolne.Model
{
    /// <summary>Parametry modułu KP (z KPParGlob).</summary>
    public static class ParametryKP
    {
        private static bool wczytane = false;
        private static WyliczanieNormyTygodniowejEnum gfMetodaNT;
        private static bool kolorEWOSTN, ikonaSkaluj, ikonaNapis;
        private static Color kolorEWOS;

        /// <summary>Metoda wyliczania normy tygodniowej (parametr GFMetodaNT: numer metody).</summary>
        public static WyliczanieNormyTygodniowejEnum GFMetodaNT { get { Wczytaj(); return gfMetodaNT; } }

        /// <summary>Czy tło danych osoby ma kolor z parametru KolorEWOS (parametr KolorEWOSTN: T/N).</summary>
        public static bool KolorEWOSTN { get { Wczytaj(); return kolorEWOSTN; } }

        /// <summary>Kolor tła danych osoby (parametr KolorEWOS: nazwa koloru albo #RRGGBB).</summary>
        public static Color KolorEWOS { get { Wczytaj(); return kolorEWOS; } }

        /// <summary>Czy ikony okna wyboru osób są skalowane (parametr IkonaSkaluj: T/N).</summary>
        public static bool IkonaSkaluj { get { Wczytaj(); return ikonaSkaluj; } }

        /// <summary>Czy ikony okna wyboru osób mają napisy (parametr IkonaNapis: T/N).</summary>
        public static bool IkonaNapis { get { Wczytaj(); return ikonaNapis; } }

        /// <summary>Wczytuje parametry ponownie (po zmianie w słowniku parametrów).</summary>
        public static void OdswiezParametry()
        {
            wczytane = false;
            Wczytaj();
        }

        private static void Wczytaj()
        {
            if (wczytane) return;
            int metoda;
            gfMetodaNT = int.TryParse(KPParGlob.DajWartosc("GFMetodaNT"), out metoda) ? (WyliczanieNormyTygodniowejEnum)metoda : WyliczanieNormyTygodniowejEnum.FCalend;
            kolorEWOSTN = TakNie(KPParGlob.DajWartosc("KolorEWOSTN"));
            string kolor = KPParGlob.DajWartosc("KolorEWOS");
            kolorEWOS = string.IsNullOrEmpty(kolor) ? SystemColors.Control : ColorTranslator.FromHtml(kolor.Trim());
            ikonaSkaluj = TakNie(KPParGlob.DajWartosc("IkonaSkaluj"));
            // Bez parametru przyciski okna wyboru osób mają napisy (domyślny sposób okna: ikona i napis).
            string napis = KPParGlob.DajWartosc("IkonaNapis");
            ikonaNapis = napis == null || TakNie(napis);
            wczytane = true;
        }

        private static bool TakNie(string wartosc)
        {
            return wartosc != null && (wartosc.Trim().ToUpper() == "T" || wartosc.Trim() == "1");
        }
    }
}
