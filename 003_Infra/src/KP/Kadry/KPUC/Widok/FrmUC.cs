// Okno umów cywilnoprawnych wybranej osoby (kontroler CntrlFrmUC): lista umów (rodzaj, okres, zakończenie, przedmiot)
// i przejście do wzoru płac i rachunków wybranej umowy. Brakowało w częściach; układ jak w oknach zakładek (OknoWybranaOsobaXKOP).
using System.Data;
using System.Windows.Forms;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPUC.Widok
{
    public class FrmUC : OknoWybranaOsobaXKOP
    {
        private readonly CntrlFrmUC referencjaCtrl;
        private readonly BindingSource bindingUmowy = new BindingSource();
        private readonly InfraFlexGrid gridUmowy = new InfraFlexGrid();

        public FrmUC(CntrlFrmUC ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = CntrlFrmUC.opismenuElementKolekcji;
            Name = "FrmUC";
            bindingUmowy.DataSource = ctrl.Dane;
            bindingUmowy.DataMember = ctrl.Dane.KPKUPiC.TableName;
            gridUmowy.Name = "gridUmowy";
            gridUmowy.Dock = DockStyle.Fill;
            gridUmowy.AllowEditing = false;
            gridUmowy.DataSource = bindingUmowy;
            Button buttonWzor = new Button { Name = "buttonWzor", Text = "Wzór płac i rachunki", AutoSize = true, Dock = DockStyle.Bottom };
            buttonWzor.Click += (s, e) =>
            {
                DataRowView w = bindingUmowy.Current as DataRowView;
                if (w != null) referencjaCtrl.PokazWzorIRachunki(w["TypUmowy"].ToString(), w["NrUmowy"].ToString(), this);
            };
            panelFormularz.Controls.Add(gridUmowy);
            panelFormularz.Controls.Add(buttonWzor);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.Przegladanie, showInTaskbar, dialog, ukryjMenu);
        }
    }
}
