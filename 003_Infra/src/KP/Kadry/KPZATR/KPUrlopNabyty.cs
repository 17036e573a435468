// Wymiar urlopu nabyty w dniu zmiany (wynik CtrlKPZATR_LIMITYABS.Oblicz_KP_URLOP_NABYTY, czytany przez zbiorowe
// wyliczenie urlopów CtrlWyliczUrlop): tablica i rodzaj stażu, etat, staż, wymiar wg stażu i wg etatu, następny próg.
// Brakował w częściach; pola z wywołań.
using System;

namespace Infra.KP.Kadry.KPZATR
{
    public class KPUrlopNabyty
    {
        /// <summary>Numer tablicy stażowej, z której pochodzi wymiar.</summary>
        public int NrTablicySt;
        /// <summary>Rodzaj stażu użyty do wymiaru.</summary>
        public int RodzStazu;
        /// <summary>Wymiar etatu umowy (zapis "licznik/mianownik").</summary>
        public string WymEtatu = "";
        /// <summary>Staż do dnia zmiany (lata.miesiące).</summary>
        public decimal Staz;
        /// <summary>Wymiar urlopu wg stażu (pełny etat).</summary>
        public decimal WymNabytyStaz;
        /// <summary>Wymiar urlopu wg stażu przeliczony na etat.</summary>
        public decimal WymNabytyEtat;
        /// <summary>Staż, od którego przysługuje następny wymiar.</summary>
        public decimal StazNast;
        /// <summary>Dzień, w którym przysługuje następny wymiar.</summary>
        public DateTime StazNastData;
    }
}
