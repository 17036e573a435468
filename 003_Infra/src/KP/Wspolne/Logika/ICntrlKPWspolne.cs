// Interfejs wspólnego kontrolera KP, spisany z jego implementacji (CntrlKPWspolne.cs).
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Slowniki;
using Infra.KP.Techniczne;
using Infra.KP.Wspolne.DostepDoDanych;
using Infra.KP.Wspolne.Model;
using Infra.Standardy;
using Infra.Testy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.XInfra;
using System.Collections.Generic;
using System;

namespace Infra.KP.Wspolne.Logika
{
    /// <summary>
    /// Usługi klasy CntrlKPWspolne (interfejs, przez który rozwiązuje ją IoC).
    /// </summary>
    public interface ICntrlKPWspolne
    {
        /// <summary>
        /// Returns an array of KPSlKOrg for the given dictionary symbol.
        /// </summary>
        KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow);
        SymbolOpis[] DajKomorkiOrganizacyjneSkrot();
        /// <summary>
        /// Returns nothing, so its only effect is on the list passed in. The other overload takes
        /// no dictionary symbol and works on a SymbolOpis list.
        /// </summary>
        void UsunKomorkiBezUprawnien(String sySlow, DateTime dataOd, List<KPSlKOrg> listaKomorek);
        void UsunKomorkiBezUprawnien(DateTime dataOd, List<SymbolOpis> listaKomorek);
        /// <summary>
        /// Checks one cell code under a dictionary symbol and a start date.
        /// </summary>
        bool CzyOperatorUprawnionyWyborKomorki(String sySlow, String komorka, DateTime dataOd);
        KrotkieDaneUmowy DajDomyslnaUmowe(WarunkiPropozycjiUmowy warunki);
        /// <summary>
        /// Fills the table passed in rather than returning a new one.
        /// </summary>
        void DajListeOsobDoWyboru(DSListaOsob.XKOPDataTable dt);
        /// <summary>
        /// Because nrEwid is a params array, callers may pass no number, several numbers, or a
        /// whole array.
        /// </summary>
        DSXKOPNazwiskoImiona DajNazwiskoImionaOsob(string sySlow, params int[] nrEwid);
    }
}
