// Daty zbiorowego dopisania uczestników po uruchomieniu PPK (brakowało w części; otwiera je
// FrmUczestnicyPPK): data przystąpienia (domyślnie data uruchomienia instytucji) i data pierwszej
// wpłaty (domyślnie według CntrlPPK.DajDomyslnaDate1Wplaty dla rejestracji).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.KP.PPK
{
    public class FrmUczestnicyPPKDopiszWstapienie : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlPPK cntrl;
        private readonly DateTimePicker dtpDataPrzystapienia = new DateTimePicker { Name = "dtpDataPrzystapienia", Format = DateTimePickerFormat.Short, Left = 200, Top = 12 };
        private readonly DateTimePicker dtpData1Wplaty = new DateTimePicker { Name = "dtpData1Wplaty", Format = DateTimePickerFormat.Short, Left = 200, Top = 44 };
        private XFirmaCechyPPK instytucja;

        /// <summary>Instytucja PPK; jej data uruchomienia staje się domyślną datą przystąpienia.</summary>
        public XFirmaCechyPPK InstytucjaPPK
        {
            get { return instytucja; }
            set
            {
                instytucja = value;
                dtpDataPrzystapienia.Value = value?.dataUruchomienia ?? DateTime.Today;
                dtpData1Wplaty.Value = cntrl.DajDomyslnaDate1Wplaty(dtpDataPrzystapienia.Value.Date, true);
            }
        }
        public DateTime DaneWprowadzoneDataPrzystapienia { get { return dtpDataPrzystapienia.Value.Date; } }
        public DateTime DaneWprowadzoneData1Wplaty { get { return dtpData1Wplaty.Value.Date; } }

        public FrmUczestnicyPPKDopiszWstapienie(Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Dopisanie uczestników PPK po przystąpieniu";
            Width = 400;
            Height = 160;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Data przystąpienia do PPK", Left = 12, Top = 16, AutoSize = true });
            Controls.Add(new Label { Text = "Data pierwszej wpłaty", Left = 12, Top = 48, AutoSize = true });
            Controls.Add(dtpDataPrzystapienia);
            Controls.Add(dtpData1Wplaty);
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Left = 200, Top = 80 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 285, Top = 80 };
            Controls.Add(ok);
            Controls.Add(anuluj);
            AcceptButton = ok;
            CancelButton = anuluj;
        }
    }
}
