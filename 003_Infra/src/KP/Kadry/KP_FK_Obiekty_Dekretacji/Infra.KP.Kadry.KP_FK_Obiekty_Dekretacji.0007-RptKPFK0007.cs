/*
 * Prints a document through the shared FrmWydruk preview form. DrukujZPodgladem picks a detail
 * report, binds it to the caller's BindingSource, stores the number/date text and builds
 * FrmWydruk. When the selection report starts, its handler copies that stored text into the
 * report's txtRaportWyboru field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji
{
    // KPFK0007

    public partial class RptKPFK0007 : Form
    {
        private C1.Win.C1Report.C1Report repNaglowek;
        private C1.Win.C1Report.C1Report repDetale;
        private C1.Win.C1Report.C1Report repRaportWyboru;
        private C1.Win.C1Report.C1Report repDetale56; private Infra.Bezpieczenstwo.Uprawnienia upr;

        public RptKPFK0007(Infra.Bezpieczenstwo.Uprawnienia up)
        {
            InitializeComponent();

            upr = up;
        }



        string txtNrDok_Data = "";

 

        /// <summary>
        /// Wydruk Dokumentu MC
        /// </summary>
        public void DrukujZPodgladem(BindingSource bds, string txtNr_Data, string symbolW, IWin32Window oknoRodzica, bool czyZbiorczyMc = false)
        {
            C1.Win.C1Report.C1Report repNaglowek = null;
            C1.Win.C1Report.C1Report repDetale = null;


            // When czyZbiorczyMc is true, the KP-FK-0056 layout (repDetale56) is used; otherwise
            // the KP-FK-0034 layout is used.
            if (!czyZbiorczyMc)
                repDetale = this.repDetale;
            else
                repDetale = this.repDetale56;





            C1.Win.C1Report.C1Report repRaportWyboru = this.repRaportWyboru;


            this.txtNrDok_Data = txtNr_Data;




            // RecordSource is cleared first so the report reads its rows from bds.
            repDetale.DataSource.RecordSource = null;
            repDetale.DataSource.Recordset = bds;



            Wydruki.Prezentacja.FrmWydruk fWyd = new FrmWydruk(oknoRodzica,
            upr, "NKP", symbolW,
            repRaportWyboru, null,
            repNaglowek, null,
            repDetale,
            null,
            bds,
            new Dictionary<string, string>(),
            new string[] { });

            // Anuluj is read right after construction; when it is set, the method returns without
            // calling PokazSlownik.
            if (fWyd.Anuluj)
            {
                return;
            }
            else
            {
                fWyd.PokazSlownik();
            }
        }


        #region RepRaportWyboru

        private C1.Win.C1Report.Field PoleRaportWyboru
        {
            get
            {
                return this.repRaportWyboru.Fields["txtRaportWyboru"];
            }
        }
        /// <summary>
        /// Uses the text stored by the most recent DrukujZPodgladem call.
        /// </summary>
        private void repRaportWyboru_StartReport(object sender, EventArgs e)
        {
            C1.Win.C1Report.Field fldWybor = PoleRaportWyboru;

            fldWybor.Text = this.txtNrDok_Data; ;
        }
        #endregion
    }
}
