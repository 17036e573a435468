/*
 * Shared KP controller. It forwards org-unit and person lookups to an IKPWspolneDane and filters
 * org-unit lists down to those the logged-in operator may choose, checking each through
 * ICntrlXSlowOperator. It also gets a default contract from the ICntrlZatrudnienie registered in
 * IoC. The short constructor builds the default data and rights objects from the Uprawnienia. The
 * long one accepts any implementations.
 */
using System;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.XInfra;
using Infra.KP.Techniczne;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Wspolne.DostepDoDanych;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.Standardy;
using Infra.Formy;
using Infra.KP.Kadry.KPZATR.Logika;
using System.Collections.Generic;
using Infra.Testy;
using Infra.XInfra.XKP.Wspolne.Model;

namespace Infra.KP.Wspolne.Logika
{
    public class CntrlKPWspolne : ICntrlKPWspolne
    {
        #region Pola prywatne

        private Uprawnienia upr = null;
        private IKPWspolneDane bazaDanych = null;
        private ICntrlXSlowOperator cntrlOperator = null;

        #endregion Pola prywatne

        /// <summary>
        /// upr must not be null, because both default collaborators are built from it.
        /// </summary>
        public CntrlKPWspolne(Uprawnienia upr)
            : this(upr, new KPWspolneDane(upr.DajDostepBd()), new CntrlXSlowOperator(upr))
        {
        }

        public CntrlKPWspolne(Uprawnienia upr, IKPWspolneDane bazaDanych, ICntrlXSlowOperator cntrlOperator)
        {
            this.upr = upr;
            this.bazaDanych = bazaDanych;
            this.cntrlOperator = cntrlOperator;
        }

        #region ICntrlKPWspolne implementation

        public KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow)
        {
            return this.bazaDanych.DajKomorkiOrganizacyjne(sySlow);
        }

        public SymbolOpis[] DajKomorkiOrganizacyjneSkrot()
        {
            return this.bazaDanych.DajKomorkiOrganizacyjneSkrot();
        }

        public void UsunKomorkiBezUprawnien(String sySlow, DateTime dataOd, List<KPSlKOrg> listaKomorek)
        {
            // idx advances only when a unit is kept, because RemoveAt shifts the next unit into
            // idx. Example: for [A,B,C] with B refused, A is kept and idx becomes 1. B is removed,
            // C moves to index 1 and is checked next.
            for (int idx = 0; idx < listaKomorek.Count;)
            {
                KPSlKOrg komorka = listaKomorek[idx];
                if (!CzyOperatorUprawnionyWyborKomorki(sySlow, komorka.kod, dataOd))
                {
                    listaKomorek.RemoveAt(idx);
                }
                else
                {
                    idx++;
                }
            }
        }

        /// <summary>
        /// Same filtering, but for the org-unit dictionary named by XKPConst.SymbolSlKOrg. The unit
        /// code comes from SymbolOpis.Symbol.
        /// </summary>
        public void UsunKomorkiBezUprawnien(DateTime dataOd, List<SymbolOpis> listaKomorek)
        {
            for (int idx = 0; idx < listaKomorek.Count;)
            {
                SymbolOpis komorka = listaKomorek[idx];
                if (!CzyOperatorUprawnionyWyborKomorki(XKPConst.SymbolSlKOrg, komorka.Symbol, dataOd))
                {
                    listaKomorek.RemoveAt(idx);
                }
                else
                {
                    idx++;
                }
            }
        }

        public bool CzyOperatorUprawnionyWyborKomorki(String sySlow, String komorka, DateTime dataOd)
        {
            // Asks whether the current login holds the "Wybor" right on "KPSLKORG" for this
            // dictionary, unit code and date.
            return this.cntrlOperator.CzyUprawniony("KPSLKORG", sySlow, upr.Login, "Wybor", komorka, dataOd);
        }

        public KrotkieDaneUmowy DajDomyslnaUmowe(WarunkiPropozycjiUmowy warunki)
        {
            // The contract controller is resolved from IoC on each call rather than stored.
            ICntrlZatrudnienie cntrlZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
            return cntrlZatr.DajDomyslnaUmowe(warunki);
        }

        #endregion ICntrlKPWspolne implementation

        public void DajListeOsobDoWyboru(DSListaOsob.XKOPDataTable dt)
        {
            bazaDanych.DajOsobyDoListyOsob(dt);
        }

        public DSXKOPNazwiskoImiona DajNazwiskoImionaOsob(string sySlow, params int[] nrEwid)
        {
            return this.bazaDanych.DajNazwiskoImionaOsob(sySlow, nrEwid);
        }
    }
}
