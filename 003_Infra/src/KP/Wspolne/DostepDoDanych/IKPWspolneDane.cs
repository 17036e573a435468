// Interfejs wspólnego dostępu do danych KP, spisany z jego implementacji (KPWspolneDane.cs).
using Infra.Bazy;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKP;
using System.Collections.Generic;
using System.Data;

namespace Infra.KP.Wspolne.DostepDoDanych
{
    /// <summary>
    /// Usługi klasy KPWspolneDane (interfejs, przez który rozwiązuje ją IoC).
    /// </summary>
    public interface IKPWspolneDane
    {
        /// <summary>
        /// Reads through static KPSlKOrg calls, not through baza. Rows are taken only when exactly
        /// one table comes back; otherwise the result is an empty array, never null.
        /// </summary>
        KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow);
        SymbolOpis[] DajKomorkiOrganizacyjneSkrot();
        void DajOsobyDoListyOsob(DSListaOsob.XKOPDataTable dt);
        DSXKOPNazwiskoImiona DajNazwiskoImionaOsob(string sySlow, params int[] nrEwid);
    }
}
