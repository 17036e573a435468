/*
 * Carries the settings for a payroll-list printout as settable properties, with no logic of its
 * own.
 */
using System;
using Infra.Typy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac.Wydruki
{
    public class WydrukListyPlacWarunki
    {
        public KPWyplatyRejestr ListaPlac { get; set; }

        /// <summary>
        /// Domyślnie false
        /// </summary>
        public bool PodzialWgMiejscaWyplaty { get; set; }

        public DodatkoweKryteriumPodzialuEnum KryteriumDodatkowe { get; set; }

        public RodzajWydrukuEnum RodzajWydruku { get; set; }

        public int NrDefModelu { get; set; }

        public int NrSegmentuDoPodzialuModelu { get; set; }

        public bool CzyDrukowacSumyKryteriumDodatkowego { get; set; }

        public bool CzySumaOgolemOdNowejStrony { get; set; }

        /// <summary>
        /// Domyśnie false
        /// </summary>
        public bool CzyDrukowacKwotePrzyPokwitowaniu { get; set; }

        public bool WalutaWydrukuBilansowa { get; set; }

        public string WalutaWydrukuSymbol { get; set; }

        /// <summary>
        /// This and the other nullable properties stay null unless set, so a reader can tell "not
        /// given" apart from a value. Non-nullable flags default to false.
        /// </summary>
        public DateTime? DataWyplaty { get; set; }

        public char RejestrLP { get; set; }

        public RokMiesiac? RokMiesiacObrachWyplaty { get; set; }

        public OkresSumowaniaJakoEnum? OkresSumowaniaJako { get; set; }

        public bool? TylkoPodsumowania { get; set; }

        public bool KazdyPasekOdNowejStrony { get; set; }

        public bool WydrukKopertowy { get; set; }

        public SposobWyplatyEnum? SposobWyplaty { get; set; }

        /// <summary>
        /// Stays null unless assigned. An empty array is a different state from null.
        /// </summary>
        public ListaPlacId[] WybraneListyPlac { get; set; }
    }
}
