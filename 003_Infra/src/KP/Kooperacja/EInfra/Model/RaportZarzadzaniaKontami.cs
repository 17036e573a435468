using System;

using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kooperacja.EInfra.Model {
    /// <summary>
    /// Klasa reprezentuje dokonaną akcję.
    /// </summary>
    public class RaportZarzadzaniaKontami {
        /// <summary>
        /// Numer ewidencyjny pracownika.
        /// </summary>
        public int NrEwid { get; set; }
        /// <summary>
        /// Nazwisko pracownika.
        /// </summary>
        public string Nazwisko { get; set; }
        /// <summary>
        /// Imiona pracownika.
        /// </summary>
        public string Imiona { get; set; }
        /// <summary>
        /// Hasło startowe.
        /// </summary>
        public string HasloStartowe { get; set; }
        /// <summary>
        /// Wyonana akcja.
        /// </summary>
        public EUslugiRaportAkcjaEnum Akcja { get; set; }
        /// <summary>
        /// Opis wykonanej akcji.
        /// </summary>
        public string AkcjaOpis { get { return KPEnumRozszerzenia.DajOpis(Akcja); } }
        /// <summary>
        /// Data wykonania akcji.
        /// </summary>
        public DateTime DataAkcji { get; set; }
        /// <summary>
        /// URL do systemu EInfra.
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// Tworzy wystąpienie obiektu.
        /// </summary>
        public RaportZarzadzaniaKontami() {}
    }
}
