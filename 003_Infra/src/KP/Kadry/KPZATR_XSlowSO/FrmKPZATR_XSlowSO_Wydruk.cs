/*
 * Sets up printing of the segment assignment list: the constructor binds the four list reports to
 * the caller's BindingSource, writes legend rows into the selection report, and passes everything
 * with column captions to FrmWydruk, which displays it.
 */
using Infra;
using Infra.Bezpieczenstwo;
using System.Collections.Generic;
using System.Windows.Forms;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPZATR_XSlowSO
{
    public partial class FrmKPZATR_XSlowSO_Wydruk : Form
    {
        DSKPZATR_SlowSO ds;
        public FrmKPZATR_XSlowSO_Wydruk(DSKPZATR_SlowSO ds, BindingSource bds, Uprawnienia upr)
        {
            InitializeComponent();
            this.ds = ds;
            // Maps data column names to the captions shown for those columns in the printout.
            Dictionary<string, string> nazwyPol = new Dictionary<string, string>();
            nazwyPol.Add("NREWID", "Nr ewid.");
            nazwyPol.Add("KODUMOWY", "Kod umowy");
            nazwyPol.Add("PODSTDODAT", "Grupa umów");
            nazwyPol.Add("IMIENAZWISKO", "Nazwisko i imię");
            nazwyPol.Add("KODSO", "Kod");
            nazwyPol.Add("NAZWASKRSO", "Nazwa segmentu");
            nazwyPol.Add("DATAZMIANYSO", "Data zmiany");
            nazwyPol.Add("KOMORKA", "Komórka");
            nazwyPol.Add("STANOWPR", "Stanowisko służbowe");

            // Binding to bds makes the reports print rows as the caller's BindingSource presents
            // them.
            repDetale.DataSource.Recordset = bds;
            repFiltr.DataSource.Recordset = bds;
            repNaglowki.DataSource.Recordset = bds;
            repNumery.DataSource.Recordset = bds;

            // Cleared first because the loop appends; each legend row adds one line of Opis, a
            // space, then Tekst.
            rptRaportWyboru.Fields["txtRaportWyboru"].Text = "";

            foreach (DSKPZATR_SlowSO.LegendaRow lr in ds.Legenda.Rows)
            {
                rptRaportWyboru.Fields["txtraportWyboru"].Text += lr.Opis + " " + lr.Tekst + "\n";
            }
              // The final array sets column order, using the same keys as nazwyPol.
              FrmWydruk f = new FrmWydruk(this, upr, "NKP", "KP-RK-XSO", rptRaportWyboru, null, repNaglowki, repNumery, repDetale, repFiltr, bds, nazwyPol,
                    new string[] { "NREWID", "KODUMOWY", "PODSTDODAT", "IMIENAZWISKO", "KODSO", "NAZWASKRSO", "DATAZMIANYSO","KOMORKA","STANOWPR" });
            f.PokazSlownik();
        }
    }
}
