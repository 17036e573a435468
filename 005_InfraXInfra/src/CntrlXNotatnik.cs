/*
 * Links a note list to one record of a chosen dictionary kind, identified by a symbol and a key.
 * Those come either from the current row of a BindingSource, read column by column according to
 * the mode, or straight from the second constructor. GetData remembers the dataset it is given,
 * reloads its note table through the XNotatnik loader that matches the mode, then strips
 * confidential notes owned by other operators. Each time the binding source moves to another row,
 * the symbol and key are re-read and the remembered dataset is reloaded. The forms built here
 * receive this controller, the mode and the permissions.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra.XKP;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
    public class CntrlXNotatnik
    {
        /// <summary>
        /// Selects which row columns are read, which loader GetData calls and which dictionary
        /// GetName looks up.
        /// </summary>
        Slownik tryb;
        Uprawnienia upr = null;
        BindingSource bds = null;
        /// <summary>
        /// Symbol and key of the current dictionary record. Both are reset to empty when the
        /// current row cannot be read.
        /// </summary>
        string sySlow = "";
        string syKlucz = "";
        /// <summary>
        /// Dataset from the last GetData call, reused on every row change. It stays null until
        /// GetData is first called.
        /// </summary>
        DSXNotatnik ds = null;
        public enum Slownik { KthDict, XFirmaCechy, Kop, XSlBank, UsDict };

        public CntrlXNotatnik(Slownik tryb, Uprawnienia upr, BindingSource bds)
        {
            this.tryb = tryb;
            this.upr = upr;
            this.bds = bds;
            this.bds.CurrentChanged += new EventHandler(bds_CurrentChanged);
            // Runs once at construction so the keys match the current row. Here ds is still null,
            // so the inner GetData throws and the exception is swallowed; only the keys get set.
            bds_CurrentChanged(null, null);
        }

        /// <summary>
        /// No binding source is involved here, so the symbol and key stay fixed for the
        /// controller's lifetime.
        /// </summary>
        public CntrlXNotatnik(Slownik tryb, Uprawnienia upr, string sySlow, string syKlucz)
        {
            this.tryb = tryb;
            this.upr = upr;
            this.sySlow = sySlow;
            this.syKlucz = syKlucz;
        }

        void bds_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // A null Current, a row that is not a DataRowView, or a missing column all land in
                // the outer catch, which clears both keys.
                DataRow dr = ((DataRowView)bds.Current).Row;
                switch (tryb)
                {
                    case Slownik.XFirmaCechy:
                        sySlow = dr["SySlow"].ToString();
                        syKlucz = dr["SyPodm"].ToString();
                        break;
                    case Slownik.Kop:
                        sySlow = dr["SySlow"].ToString();
                        syKlucz = dr["NrEwid"].ToString();
                        break;
                    case Slownik.XSlBank:
                        syKlucz = dr["NrBanku"].ToString();
                        // For XSlBank and UsDict the symbol is a fixed literal, and only the key
                        // comes from the row.
                        sySlow = "XBA";
                        break;
                    case Slownik.KthDict:
                        sySlow = dr["SySlow"].ToString();
                        syKlucz = dr["SyKth"].ToString();
                        break;
                    case Slownik.UsDict:
                        sySlow = "XUS";
                        syKlucz = dr["NrUS"].ToString();
                        break;
                }
                // A failed reload is swallowed separately, so the keys just read are kept.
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
        public FrmXNotatnik DajFrmXNotatnik(Form topForm)
        {
            return new FrmXNotatnik(upr, this, tryb, topForm);
        }

        internal void GetData(DSXNotatnik ds)
        {
            // Stored so that later row changes refresh this same dataset.
            this.ds = ds;
            ds.XNotatnik.Clear();
            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // XFirmaCechy, XSlBank and UsDict load by key alone, while Kop and KthDict
                    // also pass the symbol.
                    XNotatnik.DajWszystkoXFirmaCechy(ds, syKlucz);
                    break;
                case Slownik.Kop:
                    XNotatnik.DajWszystkoXKOP(ds, sySlow, syKlucz);
                    break;
                case Slownik.XSlBank:
                    XNotatnik.DajWszystkoXSlBank(ds, syKlucz);
                    break;
                case Slownik.KthDict:
                    XNotatnik.DajWszystkoXSlKth(ds, sySlow, syKlucz);
                    break;
                case Slownik.UsDict:
                    XNotatnik.DajWszystkoXSlUS(ds, syKlucz);
                    break;
            }
            //usunięcie w ds informacji poufnych nie należących do aktualnego operatora
            for (int i = ds.XNotatnik.Rows.Count - 1; i >= 0; i--)
            {
                // A row is dropped only when it is marked confidential and its confidential
                // operator differs from upr.Login. The loop runs downward so that RemoveAt(i)
                // shifts only rows already checked. With rows 0 to 4, removing row 3 leaves rows 0
                // to 2 where they were.
                if (ds.XNotatnik[i].Poufna && ds.XNotatnik[i].OperPoufny != upr.Login)
                {
                    ds.XNotatnik.Rows.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Fills the separate note-group dataset and leaves the remembered ds untouched.
        /// </summary>
        internal void GetDataDM(DSXNotatnikDM ds)
        {
            ds.XGrNotatek.Clear();
            XGrNotatek.DajWszystko(ds);
        }
        /// <summary>
        /// Builds a display label from the dictionary object that the note's own key fields point
        /// to, then appends a space and the city name. A failed city lookup leaves the label
        /// without the city, but a failed main lookup propagates. A mode with no matching case
        /// returns "".
        /// </summary>
        internal string GetName(XNotatnik ent)
        {
            string nazwa = "";
            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // The lookup uses the period taken from CntrlXOkresy.okresFirmy as well as the
                    // note's symbol and key.
                    XFirmaCechy xFC = XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, ent.sySlow, ent.syPodm);
                    nazwa = xFC.naSkrFirmy;
                    try
                    {
                        XSlMiast xSM = XSlMiast.DajObiekt(xFC.idMiejscowosc);
                        nazwa += " " + xSM.nMiasta;
                    }
                    catch { }
                    break;
                case Slownik.Kop:
                    XKOP xK = XKOP.DajObiekt(ent.sySlow, (int)ent.nrEwid);
                    nazwa = xK.nazwisko + " " + xK.imie1;
                    try
                    {
                        XSlMiast xSM = XSlMiast.DajObiekt(xK.adStNrMiasta);
                        nazwa += " " + xSM.nMiasta;
                    }
                    catch { }
                    break;
                case Slownik.XSlBank:
                    XSlBank xSB = XSlBank.DajObiekt(ent.nrBanku);
                    nazwa = xSB.nzBank1 + " " + xSB.nzBank2;
                    try
                    {
                        XSlMiast xSM = XSlMiast.DajObiekt(xSB.nrMiasta);
                        nazwa += " " + xSM.nMiasta;
                    }
                    catch { }
                    break;
                case Slownik.KthDict:
                    XSlKth xK2 = XSlKth.DajObiekt(ent.sySlow, ent.syKth);
                    nazwa = xK2.naSkrKth;
                    try
                    {
                        XSlMiast xSM = XSlMiast.DajObiekt(xK2.idMiejscowosc);
                        nazwa += " " + xSM.nMiasta;
                    }
                    catch { }
                    break;
                case Slownik.UsDict:
                    XSlUS xUS = XSlUS.DajObiekt(ent.nrUS);
                    nazwa = xUS.nzUS1 + " " + xUS.nzUS2;
                    try
                    {
                        XSlMiast xSM = XSlMiast.DajObiekt((int)xUS.nrMiasta);
                        nazwa += " " + xSM.nMiasta;
                    }
                    catch { }
                    break;
            }
            return nazwa;

        }

        /// <summary>
        /// Opens the detail form seeded with the current symbol and key and returns whatever its
        /// Dopisz returns. Edit does the same through Modyfikuj.
        /// </summary>
        internal XNotatnik Dopisz(IWin32Window oknoRodzica)
        {
            FrmXNotatnikDM frm = new FrmXNotatnikDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Dopisz(oknoRodzica);
        }

        internal XNotatnik Edit(XNotatnik ent, IWin32Window oknoRodzica)
        {
            FrmXNotatnikDM frm = new FrmXNotatnikDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// DopiszInt, EditItem and UsunInt hand off straight to the entity's own persistence
        /// methods, with no checks here.
        /// </summary>
        internal void DopiszInt(XNotatnik ent)
        {
            ent.Dopisz();
        }

        internal void EditItem(XNotatnik ent)
        {
            ent.Modyfikuj();
        }

        internal void UsunInt(XNotatnik ent)
        {
            ent.Usun();
        }
    }
}
