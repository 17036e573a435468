/*
 * Loads and edits the PKD records attached to one subject, in one of two modes chosen by Slownik.
 * The BindingSource constructor subscribes to row changes: on each change it reads the dictionary
 * code and key from the current row and reloads the data set last given to GetData. The other
 * constructor takes the code and key directly. Forms call back into this controller to load rows,
 * build a subject's display name and open the add or edit dialog. The *Int methods pass one record
 * to its own Dopisz, Modyfikuj or Usun.
 */
using System;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    public class CntrlXPKDPodmiot
    {
        public enum Slownik { XSlKth, XFirmaCechy }

        /// <summary>
        /// Selects which columns supply the key, which loader GetData calls and which lookup
        /// DajNazwe uses.
        /// </summary>
        Slownik tryb;

        Uprawnienia upr = null;
        BindingSource bds = null;

        string sySlow = "";
        string syKlucz = "";

        /// <summary>
        /// Assigned only by GetData; until then it is null, so the reload in bds_CurrentChanged
        /// throws and is swallowed by the inner catch.
        /// </summary>
        DSXPKDPodmiot ds = null;

        internal string modul = "";

        public CntrlXPKDPodmiot(Slownik tryb, Uprawnienia upr, BindingSource bds, String modul)
        {
            this.tryb = tryb;
            this.upr = upr;
            this.bds = bds;
            this.modul = modul;
            bds.CurrentChanged += new EventHandler(bds_CurrentChanged);
            // Calling the handler once fills sySlow and syKlucz from the row that is current at
            // construction time.
            bds_CurrentChanged(null, null);
        }

        public CntrlXPKDPodmiot(Slownik tryb, Uprawnienia upr, String sySlow, String syKlucz, String modul)
        {
            this.tryb = tryb;
            this.upr = upr;
            this.modul = modul;
            this.sySlow = sySlow;
            this.syKlucz = syKlucz;
        }

        private void bds_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // If Current is null, is not a DataRowView, or the row lacks a column read below,
                // the outer catch resets both keys to empty strings.
                System.Data.DataRow dr = ((System.Data.DataRowView)bds.Current).Row;
                switch (tryb)
                {
                    case Slownik.XFirmaCechy:
                        sySlow = dr["SySlow"].ToString();
                        // In XFirmaCechy mode the key comes from SyPodm; in XSlKth mode it comes
                        // from SyKth.
                        syKlucz = dr["SyPodm"].ToString();
                        break;
                    case Slownik.XSlKth:
                        sySlow = dr["SySlow"].ToString();
                        syKlucz = dr["SyKth"].ToString();
                        break;
                }
                // A failed reload is ignored here, so the keys just read are kept even when no
                // data could be loaded.
                try
                {
                    GetData(ds);
                }
                catch { }
            }
            catch
            {
                sySlow = "";
                syKlucz = "";
            }
        }

        public FrmXPKDPodmiot DajFrmXPKDPodmiot(Form topForm)
        {
            return new FrmXPKDPodmiot(upr, this, tryb, topForm);
        }

        internal void GetData(DSXPKDPodmiot ds)
        {
            this.ds = ds;
            // Clearing first stops rows of the previously selected subject from mixing with the
            // new ones.
            this.ds.XPKDPodmiot.Clear();
            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // Only the key is passed here; sySlow is used in XSlKth mode only.
                    XPKDPodmiot.DajWszystkoXFirmaCechy(ds, syKlucz);
                    break;
                case Slownik.XSlKth:
                    XPKDPodmiot.DajWszystkoXSlKth(ds, sySlow, syKlucz);
                    break;
            }
        }

        internal void GetDataDM(DSXPKDPodmiotDM ds)
        {
            // Both tables are emptied before reloading, so repeated calls do not duplicate rows.
            ds.XPKD.Clear();
            ds.XPKDDzialy.Clear();

            XPKDDzialy.DajWszystkoRok(ds, modul);
            XPKD.DajWszystkoRok(ds, modul);
        }

        internal String DajNazwe(XPKDPodmiot ent)
        {
            String nPodm = "";
            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // The name is the short name, a space and the city name. If the city lookup
                    // fails, only the short name is returned. Errors from the first lookup are not
                    // caught here.
                    XFirmaCechy xFirmaCechy = XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, ent.sySlow, ent.syPodm);
                    nPodm = xFirmaCechy.naSkrFirmy;
                    try
                    {
                        XSlMiast xSlMiast = XSlMiast.DajObiekt(xFirmaCechy.idMiejscowosc);
                        nPodm += " " + xSlMiast.nMiasta;
                    }
                    catch
                    {
                    }
                    break;
                case Slownik.XSlKth:
                    XSlKth xSlKth = XSlKth.DajObiekt(ent.sySlow, ent.syKth);
                    nPodm = xSlKth.naSkrKth;
                    try
                    {
                        XSlMiast xSlMiast = XSlMiast.DajObiekt(xSlKth.idMiejscowosc);
                        nPodm += " " + xSlMiast.nMiasta;
                    }
                    catch
                    {
                    }
                    break;
            }
            return nPodm;
        }

        internal XPKDPodmiot Dopisz(IWin32Window oknoRodzica)
        {
            // Dopisz and Modyfikuj pass the keys current at call time, so the dialog works on
            // whichever subject is selected at that moment.
            FrmXPKDPodmiotDM frm = new FrmXPKDPodmiotDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Dopisz(oknoRodzica);
        }

        internal XPKDPodmiot Modyfikuj(XPKDPodmiot ent, IWin32Window oknoRodzica)
        {
            FrmXPKDPodmiotDM frm = new FrmXPKDPodmiotDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        internal void DopiszInt(XPKDPodmiot ent)
        {
            ent.Dopisz();
        }

        internal void ModyfikujInt(XPKDPodmiot ent)
        {
            ent.Modyfikuj();
        }

        internal void UsunInt(XPKDPodmiot ent)
        {
            ent.Usun();
        }

    }    
}
