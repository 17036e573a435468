// Okno zbiorowego przeniesienia osób do archiwum (CtrlKPEWOS.OknoGrupowegoPrzenoszeniaDoArchiwumOsob; brakowało
// w częściach): data, do której osoby zostały zwolnione, i czy brać pod uwagę umowy cywilnoprawne; OK przenosi
// osoby (CtrlKPEWOS.KPEWOS_AKCJE_ZBIOROWE_DO_ARCHIWUM).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPEWOS
{
    /// <summary>
    /// Fixed-size dialog that collects a release cutoff date and a civil-law-contracts flag; the
    /// archiving itself runs in the OK click handler.
    /// </summary>
    public class OknoGrupowoDoArchiwum : Form
    {
        private readonly DateTimePicker dtpDataZwolnienia = new DateTimePicker { Name = "dtpDataZwolnienia", Format = DateTimePickerFormat.Short, Location = new Point(230, 12), Width = 120 };
        private readonly CheckBox chkUmowyCywilnoprawne = new CheckBox { Name = "chkUmowyCywilnoprawne", Text = "Uwzględniaj umowy cywilnoprawne", Location = new Point(12, 44), Width = 330 };

        public OknoGrupowoDoArchiwum(CtrlKPEWOS ctrl, string sySlow)
        {
            Text = "Przeniesienie osób zwolnionych do archiwum";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(370, 120);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 80) };
            Button btnAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(275, 80) };
            Controls.Add(new Label { Text = "Zwolnieni najpóźniej w dniu", Location = new Point(12, 15), Width = 210 });
            Controls.AddRange(new Control[] { dtpDataZwolnienia, chkUmowyCywilnoprawne, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            // The cutoff date starts at today.
            dtpDataZwolnienia.Value = DateTime.Today;
            // The handler passes sySlow through unchanged, along with the date without its time
            // part. Because btnOK has DialogResult.OK, the form closes with OK after the call.
            // Enter fires the same click through AcceptButton, while Anuluj or Escape close with
            // Cancel and archive nothing.
            btnOK.Click += delegate { ctrl.KPEWOS_AKCJE_ZBIOROWE_DO_ARCHIWUM(sySlow, dtpDataZwolnienia.Value.Date, chkUmowyCywilnoprawne.Checked); };
        }
    }
}
