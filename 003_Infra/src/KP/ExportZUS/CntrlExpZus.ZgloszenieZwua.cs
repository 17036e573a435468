/*
 * Builds a one-person dataset from a single insurance record and, if at least one of five checks
 * passes, generates ZWUA forms for it. The shared ds field is replaced with a new dataset, and one
 * marked row is added. KPSLSklZUS_JakiObUb is then called once per code (OE, OR, OC, OW, OZ), and
 * each result flag is stored on the row. If every call returns false, the row is deleted and the
 * user is told; otherwise form generation runs.
 */
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using System;
using C1.Win.C1Input;
using C1.Win.C1Report;
using C1.Win.C1TrueDBGrid;
using C1.Win.C1Preview;
using C1.Win.C1Chart;
using C1.C1Excel;
using System.Windows.Forms;
using Infra.KP.FormularzeZUS_2_1;
using Infra.KP.FormularzeZUS_2_2;
using Infra.KP.FormularzeZUS_2_10;
using System.IO.Compression;

namespace Infra.KP.ExportZUS
{
    internal partial class CntrlExpZus
    {

        internal void KPEXPZUS_Zgloszenia_ZWUA_z_FrmKPZUS_OKUB(KPKUPiCUZUS uzus, DateTime? dataZakoncz)
        {
            // Replacing the dataset drops earlier rows, so only the row added below is present.
            this.ds = new DSExportZus();
            bool wykonc_om = false;
            bool wykonc_or = false;
            bool wykonc_oc = false;
            bool wykonc_ow = false;
            bool wykonc_oz = false;

            DSExportZus.RetListaOsobRow obecny = this.ds.RetListaOsob.NewRetListaOsobRow();
            // Each .Value throws InvalidOperationException if its nullable field is null, so the
            // record must have them all set.
            obecny.NrEwid = uzus.nrEwid.Value;
            obecny.TypUmowy = uzus.typUmowy.Value.ToString();
            obecny.NrUmowy = uzus.nrUmowy;
            obecny.KodUbZUS = uzus.kodUbZUS;
            obecny.OkresOd = uzus.okresOd.Value;
            obecny.OkresDo = uzus.okresDo.Value;
            obecny.Zaznaczenie = true;
            obecny.StatusUb = uzus.statusUb.Value.ToString();
            // Without an end date, DataZakoncz stays unset.
            if (dataZakoncz != null)
                obecny.DataZakoncz = dataZakoncz.Value;

            this.ds.RetListaOsob.AddRetListaOsobRow(obecny);

            char om1; char om2;
            wykonc_om = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(obecny.NrEwid, obecny.TypUmowy, obecny.NrUmowy, obecny.KodUbZUS, obecny.OkresOd, obecny.StatusUb, "OE", obecny.OkresDo, out om1, out om2);
            // The first flag wins unless it is 'N'. For example, om1 = 'N' with om2 = 'T' stores
            // "T".
            obecny.ObowOE = ((om1 != 'N') ? om1 : om2).ToString();
            wykonc_or = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(obecny.NrEwid, obecny.TypUmowy, obecny.NrUmowy, obecny.KodUbZUS, obecny.OkresOd, obecny.StatusUb, "OR", obecny.OkresDo, out om1, out om2);
            obecny.ObowOR = ((om1 != 'N') ? om1 : om2).ToString();
            wykonc_oc = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(obecny.NrEwid, obecny.TypUmowy, obecny.NrUmowy, obecny.KodUbZUS, obecny.OkresOd, obecny.StatusUb, "OC", obecny.OkresDo, out om1, out om2);
            obecny.ObowOC = ((om1 != 'N') ? om1 : om2).ToString();
            wykonc_ow = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(obecny.NrEwid, obecny.TypUmowy, obecny.NrUmowy, obecny.KodUbZUS, obecny.OkresOd, obecny.StatusUb, "OW", obecny.OkresDo, out om1, out om2);
            obecny.ObowOW = ((om1 != 'N') ? om1 : om2).ToString();
            wykonc_oz = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(obecny.NrEwid, obecny.TypUmowy, obecny.NrUmowy, obecny.KodUbZUS, obecny.OkresOd, obecny.StatusUb, "OZ", obecny.OkresDo, out om1, out om2);
            obecny.ObowOZ = ((om1 != 'N') ? om1 : om2).ToString();

            // One true call is enough to go on.
            bool wykonac = wykonc_om || wykonc_or || wykonc_oc || wykonc_ow || wykonc_oz;
            if (!wykonac)
            {
                obecny.Delete();
                MessageBox.Show("Brak spełnionych warunków");
                return;
            }

            // Passes the first character of TypUmowy, so the contract type must convert to a
            // non-empty string.
            GenerujFormularzeZgloszeniowe("ZWUA", DateTime.Now, "1", obecny.TypUmowy[0]);

            MessageBox.Show("Zakończono generowanie formularzy");
        }
    }
}
