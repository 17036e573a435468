// Okno wyboru wydruku podstaw składek PPK (CntrlListaPlac.KPLPEtap32_PPK): brakowało go w częściach.
// Zaznaczenia: osoby z podstawą co najmniej minimalną (DaneWprowadzoneTak) i niższą (DaneWprowadzoneNie).
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// Both checkboxes are returned as they are, and OK closes through the button's DialogResult
    /// without any check. Both may be left unchecked.
    /// </summary>
    public class KPLPEtap32WydrukWybor : Form
    {
        private readonly CheckBox chkTak, chkNie;

        public KPLPEtap32WydrukWybor()
        {
            chkTak = new CheckBox { Text = "Osoby z podstawą PPK co najmniej minimalną", Location = new Point(8, 8), AutoSize = true };
            // Only the below-minimum group is checked at the start.
            chkNie = new CheckBox { Text = "Osoby z podstawą PPK niższą od minimalnej", Location = new Point(8, 34), AutoSize = true, Checked = true };
            Button btnOK = new Button { Text = "OK", Location = new Point(120, 66), Size = new Size(85, 26), DialogResult = DialogResult.OK };
            Button btnAnuluj = new Button { Text = "Anuluj", Location = new Point(211, 66), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { chkTak, chkNie, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new Size(304, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wydruk podstaw składek PPK";
        }

        /// <summary>
        /// Read after the dialog closes; the value is taken live from the checkbox.
        /// </summary>
        public bool DaneWprowadzoneTak { get { return chkTak.Checked; } }

        public bool DaneWprowadzoneNie { get { return chkNie.Checked; } }
    }
}
