/*
 * Prints the contractors of one group. PokazWydruk copies that group's rows from the dataset given
 * to the constructor into a fresh dataset. It binds the copy to the header, number and detail
 * reports, and a one-row parameter table to the legend report, then opens the shared print preview
 * form. The podgrupy flag picks which of the two detail reports is used.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.CustomExtensions;
using System.Windows.Forms;

namespace Infra.XInfra.GrupyKontrahentow
{
    public partial class FrmGrupyKontrachentówWydruk : Form
    {
        Bezpieczenstwo.Uprawnienia upr;

        DSGrupyKontrahentow d = null;
        DSGrupyKontrahentow ds = null;
        int lp = 0;
        bool podraport = false;

        /// <summary>
        /// The caller's dataset is kept as d and is only read from, when rows are copied for
        /// printing.
        /// </summary>
        public FrmGrupyKontrachentówWydruk(Bezpieczenstwo.Uprawnienia upr, DSGrupyKontrahentow ds)
        {
            InitializeComponent();
            this.upr = upr;
            d = ds;
        }

        public void PokazWydruk(IWin32Window oknoRodzica, string syGrKth, bool podgrupy)
        {
            // A new dataset is built on every call, so repeated prints of different groups never
            // mix rows.
            ds = new DSGrupyKontrahentow();
            BindingSource source = new BindingSource(d, d.XGrSyKth.TableName);
            BindingSource sourceParam = new BindingSource(ds, ds.Params.TableName);
            BindingSource sourceDane = new BindingSource(ds, ds.XGrSyKth.TableName);
            source.Filter = "SyGrKth='"+syGrKth+"'";
            d.XGrSyKth.AsEnumerable().ForEach(a =>
             {
                 if (a.SyGrKth == syGrKth)
                 {
                     // Null text columns are copied as empty strings, so the reports get no null
                     // values.
                     ds.XGrSyKth.AddXGrSyKthRow(a.SyGrKth, a.SyGrKth2, a.SySlow, a.SyKth, a.IsNzSkrNull() ? "" : a.NzSkr, a.IsMiejscowoscNull() ? "" : a.Miejscowosc, a.IsUlicaNull() ? "" : a.Ulica, a.IsNIPNull() ? "" : a.NIP, a.IsNaKth1Null() ? "" : a.NaKth1, a.IsNaKth2Null() ? "" : a.NaKth2, a.IsNaKth3Null() ? "" : a.NaKth3, a.IsNaKth4Null() ? "" : a.NaKth4, a.IsNaKth5Null() ? "" : a.NaKth5, a.IsNaKth6Null() ? "" : a.NaKth6, a.Oper, a.DataCzas);
                 }
             });
            lp = 1;
            rptDetale.DataSource.Recordset = sourceDane;
            rptDetaleNoSubgroups.DataSource.Recordset = sourceDane;
            rptNaglowki.DataSource.Recordset = sourceDane;
            rptNumery.DataSource.Recordset = sourceDane;
            rptLegenda.DataSource.Recordset = sourceParam;
            
            bool hasSubgroups = ds.XGrSyKth.Any(row => row.SyGrKth2 != "" && row.SyGrKth == syGrKth);
            // The group code goes into the Params row that the legend report reads.
            ds.Params.AddParamsRow(syGrKth);
            Wydruki.Prezentacja.FrmWydruk w = new Wydruki.Prezentacja.FrmWydruk(oknoRodzica, upr, "XAD", "XX-SL-GRKTH-KTH", rptLegenda, null, rptNaglowki, rptNumery, podgrupy ? rptDetale : rptDetaleNoSubgroups, null, null, false, (Infra.Formy.WyborParametrowCallback)null, sourceDane, new Dictionary<string, string>(), new string[0]);
            // If the print form already reports cancellation after construction, the dialog is
            // skipped, but the form is still disposed.
            if (!w.Anuluj)
            {
                w.ShowDialog(this);
            }
            w.Dispose();
        }
    }
}
