// Okno warunków rejestru list płac (CntrlListaPlac.PokazRejestrLPUmowyOPrace/...Cywilnoprawne):
// brakowało go w częściach. Wybór miesiąca obrachunku (domyślnie dzisiejszy, w granicach bieżącego
// okresu firmy); po OK miesiąc w DaneWprowadzoneRokMiesiac.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Typy;
using Infra.XInfra;

namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// The caller sets DaneWprowadzoneRejestr to change the label, shows the dialog, and after OK
    /// reads DaneWprowadzoneRokMiesiac. On cancel that property stays null.
    /// </summary>
    public class FrmWarunkiKPLpRejestr : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlListaPlac cntrl;
        private readonly DateTimePicker dtpMiesiac;
        private readonly Label lblRejestr;
        /// <summary>
        /// Starts as "P". The constructor also sets it through the property so that the label text
        /// gets filled in.
        /// </summary>
        private string rejestr = "P";

        public FrmWarunkiKPLpRejestr(Uprawnienia upr, CntrlListaPlac cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            lblRejestr = new Label { Location = new Point(8, 10), AutoSize = true };
            Controls.Add(new Label { Text = "Miesiąc obrachunku", Location = new Point(8, 40), AutoSize = true });
            // The custom year-month format with up-down arrows lets the user change only the year
            // and month.
            dtpMiesiac = new DateTimePicker { Location = new Point(140, 36), Size = new Size(100, 22), Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", ShowUpDown = true };
            DateTime dzis = DateTime.Today;
            // When today falls outside the company's current period, the proposal moves to the
            // period's start date. When no period is loaded, today is kept.
            if (CntrlXOkresy.okresFirmy != null && (dzis < CntrlXOkresy.okresFirmy.dataOd || dzis > CntrlXOkresy.okresFirmy.dataDo))
                dzis = CntrlXOkresy.okresFirmy.dataOd;
            // Normalised to the first day of the month, so only year and month matter.
            dtpMiesiac.Value = new DateTime(dzis.Year, dzis.Month, 1);
            Button btnOK = new Button { Text = "OK", Location = new Point(64, 72), Size = new Size(85, 26) };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(155, 72), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            // The month is saved only here. Cancel leaves it null.
            btnOK.Click += (s, e) => { DaneWprowadzoneRokMiesiac = new RokMiesiac(dtpMiesiac.Value); DialogResult = DialogResult.OK; };
            Controls.Add(lblRejestr);
            Controls.Add(dtpMiesiac);
            Controls.Add(btnOK);
            Controls.Add(btnAnuluj);
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(250, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Rejestr list płac";
            DaneWprowadzoneRejestr = "P";
        }

        /// <summary>Rejestr list płac: "P" - umowy o pracę, "C" - umowy cywilnoprawne.</summary>
        public string DaneWprowadzoneRejestr
        {
            get { return rejestr; }
            set
            {
                rejestr = value;
                // Any value other than "C" is labelled as employment contracts.
                lblRejestr.Text = value == "C" ? "Listy płac z umów cywilnoprawnych" : "Listy płac z umów o pracę";
            }
        }

        /// <summary>Miesiąc obrachunku wybrany przyciskiem OK (null - anulowano).</summary>
        public RokMiesiac? DaneWprowadzoneRokMiesiac { get; private set; }
    }
}
