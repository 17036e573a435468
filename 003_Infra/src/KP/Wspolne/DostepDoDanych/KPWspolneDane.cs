/*
 * Serves the shared KP data interface by handing org-unit dictionary and person lookups to static
 * helpers on KPSlKOrg and XKOP. Results come back either as arrays or by filling a table the
 * caller passes in.
 */
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP.Wspolne.Model;

namespace Infra.KP.Wspolne.DostepDoDanych
{
    public class KPWspolneDane : IKPWspolneDane
    {
        private DostepBd baza = null;

        public KPWspolneDane(DostepBd baza)
        {
            this.baza = baza;
        }

        public KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow)
        {
            List<KPSlKOrg> lista = new List<KPSlKOrg>();
            DataSet dataset = new DataSet();
            // The dictionary area is loaded into the dataset. Rows are converted only when exactly
            // one table came back; otherwise an empty array is returned.
            KPSlKOrg.DajObszarSlownika(sySlow, dataset);
            if (dataset.Tables.Count == 1)
            {
                foreach (DataRow row in dataset.Tables[0].Rows)
                {
                    lista.Add(KPSlKOrg.DataRow2KPSlKOrg(row));
                }
            }
            return lista.ToArray();
        }

        public SymbolOpis[] DajKomorkiOrganizacyjneSkrot()
        {
            // Always reads the org-unit dictionary named by XKPConst.SymbolSlKOrg, not a
            // caller-chosen one.
            return KPSlKOrg.DajObszarSlownikaSkrot(XKPConst.SymbolSlKOrg);
        }

        public void DajOsobyDoListyOsob(DSListaOsob.XKOPDataTable dt)
        {
            // Fills the caller's table in place; nothing is returned.
            XKOP.DajOsobyDoListyOsob(dt);
        }


        public DSXKOPNazwiskoImiona DajNazwiskoImionaOsob(string sySlow, params int[] nrEwid)
        {
            return XKOP.DajNazwiskoImiona(sySlow, nrEwid);
        }
    }
}
