/*
 * Prints a payroll transfer listing through the shared print form FrmWydruk. DrukujZPodgladem
 * binds the given BindingSource to the detail report, passes the header, detail and selection
 * reports to FrmWydruk, and shows it unless the user cancelled. When the selection report starts,
 * it takes the current detail row from the column manager and fills its text field with the payer
 * account, the target bank and the transfer title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Wydruki.Prezentacja;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.ListaPlac.Przelewy
{
    public partial class RptWydrukPrzelewow : System.Windows.Forms.Form
    {
        private Uprawnienia upr;

        /// <summary>
        /// A new one is made on each DrukujZPodgladem call. rptRaportWyboru_StartReport reads its
        /// current row, so the selection report must not start before a print call.
        /// </summary>
        private MenedzerKolumnRaportu menDetale = null;

        /// <summary>
        /// A null value means the listing covers all banks, as the selection text shows.
        /// </summary>
        private String bank;

        public RptWydrukPrzelewow(Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
        }

        public void DrukujZPodgladem(BindingSource bds, String bank, IWin32Window oknoRodzica)
        {
            this.bank    = bank;

            menDetale            = new MenedzerKolumnRaportu
                                   (this.rptDetail, SectionTypeEnum.Detail, null, false);

            C1Report rptNaglowek = this.rptTabelaNaglowkow;
            C1Report rptStopka   = null;

            C1Report rptDetale = this.rptDetail;
            rptDetale.DataSource.RecordSource = null;
            rptDetale.DataSource.Recordset = bds;

            Uprawnienia upr = this.upr;

            FrmWydruk frmWydruk
                = new FrmWydruk(
                    oknoRodzica, upr, "NKP", "KP-LP-PB2",
                    rptRaportWyboru, null, rptNaglowek,
                    rptStopka, rptDetale, null,
                    bds, new Dictionary<String,String> { },
                    new String[0]
            );
            // If the user cancelled in FrmWydruk, nothing is shown.
            if(frmWydruk.Anuluj)
            {
                return;
            }
            else
            {
                frmWydruk.PokazSlownik();
            }
        }

        private void WypelnijRaportWyboru
        (DSKPLpPrzelewy.KPWyplatyPrzelewyRow przelew)
        {
            Field pole = this.PoleRaportWyboru;
            // With no current row, the field is cleared so text from an earlier run does not stay.
            if(przelew == null)
            {
                pole.Text = "";
            }
            else
            {
                pole.Text =
                    "Z rachunku: " + przelew.RachunekPlatnika
                    + Environment.NewLine
                    
                    // if bank == null -> wszystkie
                    + (this.bank == null
                        ? "Do wszystkich banków"
                        : "Do banku " + this.bank)
                    + Environment.NewLine

                    + "Tytuł przelewu: " + przelew.TytulPrzelewu;
            }

        }

        private void rptRaportWyboru_StartReport
        (object sender, EventArgs e)
        {
            Object wiersz = menDetale.BiezaceDaneWiersza;
            DSKPLpPrzelewy.KPWyplatyPrzelewyRow przelew = null;

            // The current row is cast as a DataRowView over a transfer row; a row of any other
            // type makes the cast throw.
            if(wiersz != null)
            {
                przelew =
                    (DSKPLpPrzelewy.KPWyplatyPrzelewyRow)((DataRowView)wiersz).Row;
            }

            this.WypelnijRaportWyboru(przelew);
        }

        private Field PoleRaportWyboru
        {
            get { return this.rptRaportWyboru.Fields["txtRaportWyboru"]; }
        }

    }
}
