/*
 * Tracks the contractor key pair (sySlow, syKlucz) for additional-info records, and sends loading,
 * adding and editing through forms and the entity class. With the BindingSource constructor, the
 * pair follows the grid's current row. Once GetData has been given a dataset, each row change
 * reloads that dataset. The other constructor keeps the pair fixed. Forms call back into the Int
 * methods to save changes.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    class CntrlXSlKthInfo
    {
        Uprawnienia upr = null;
        BindingSource bds = null;
        string sySlow = "";
        string syKlucz = "";
        /// <summary>
        /// Dataset last passed to GetData; it stays null until then, so row changes before that
        /// only update the keys.
        /// </summary>
        DSXSlKthInfo ds = null;

        public CntrlXSlKthInfo(Uprawnienia upr, BindingSource bds)
        {
            this.upr = upr;
            this.bds = bds;
            this.bds.CurrentChanged += new EventHandler(bds_CurrentChanged);
            // Runs once so the keys match the current row at once; ds is still null here, so
            // GetData throws and the inner catch discards it.
            bds_CurrentChanged(null, null);
        }

        public CntrlXSlKthInfo(Uprawnienia upr, string sySlow, string syKlucz)
        {
            this.upr = upr;
            this.sySlow = sySlow;
            this.syKlucz = syKlucz;
        }

        void bds_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // With no current row, or an item that is not a DataRowView, this throws and the
                // outer catch clears both keys.
                DataRow dr = (bds.Current as DataRowView).Row;
                sySlow = dr["SySlow"].ToString();
                syKlucz = dr["SyKth"].ToString();
                try { GetData(ds); }
                catch
                { }
            }
            catch
            {
                sySlow = "";
                syKlucz = "";
            }           
        }

        public FrmXSlKthInfo DajFrmXSlKthInfo(Form topForm)
        {
            return new FrmXSlKthInfo(upr, this, topForm); 
        }

        internal void GetData(DSXSlKthInfo ds)
        {
            this.ds = ds;
            ds.XSlKthInfo.Clear();
            XSlKthInfo.DajWszystkoXSlKth(ds, sySlow, syKlucz);
        }

        internal void GetDataDM(DSXSlKthInfoDM ds)
        {
            ds.XInfoInstal.Clear();
            XInfoInstal.DajWszystkoTablica(ds, "XSlKthInfo");
        }

        internal XSlKthInfo Dopisz(IWin32Window oknoRodzica)
        {
            // A positive count of unused info definitions for this contractor means something is
            // left to add; otherwise the user is warned and null is returned.
            if (XInfoInstal.IleNieuzytychDlakontrachenta("XSlKthInfo", sySlow, syKlucz) > 0)
            {
                FrmXSlKthInfoDM frm = new FrmXSlKthInfoDM(sySlow, syKlucz, this, upr);
                return frm.Dopisz(oknoRodzica);
            }
            Standardy.OknaDialogowe.AsteriskSzablon("Kontrahent ma już dopisany komplet informacji dodatkowych", "Uwaga");
            return null;
        }

        internal XSlKthInfo Modify(XSlKthInfo ent, IWin32Window oknoRodzica)
        {
            FrmXSlKthInfoDM frm = new FrmXSlKthInfoDM(sySlow, syKlucz, this, upr);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        internal void DopiszInt(XSlKthInfo ent)
        {
            ent.Dopisz();
        }
    
        internal void ModifyInternal(XSlKthInfo ent)
        {
            ent.Modyfikuj();
        }
        
        internal void UsunInt(XSlKthInfo ent)
        {
            ent.Usun();
        }
}
}
