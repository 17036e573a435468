// Wydruk planu urlopów wielu osób w okresie: brakował w częściach; wołany przez
// KPEKP_HARCZP.Widok.CntrlMenu.KPEKP_PlanUrlopu_ALL_Druk. Plany urlopów z IDaneHarmonogramy
// (DajPlanyUrlopowWOkresie), kolejność wybrana w oknie parametrów, wydruk siatki przez DrukowanieGrida.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.Testy;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    public class RptPlanUrlopuWielu : Form
    {
        private readonly Uprawnienia upr;
        private readonly InfraFlexGrid grid = new InfraFlexGrid { Dock = DockStyle.Fill };
        private readonly BindingSource bdsPlany = new BindingSource();
        private string sortowanie = "Nazwisko, Imie1, OkresOd";

        /// <summary>Plany urlopów po ostatnim wydruku.</summary>
        public DataTable Dane { get; private set; }

        public RptPlanUrlopuWielu(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Plan urlopów";
            Controls.Add(grid);
            grid.DataSource = bdsPlany;
        }

        /// <summary>Wybór kolejności wydruku (wg nazwisk albo wg komórek); false po anulowaniu.</summary>
        public bool PokazWyborParamtrow()
        {
            using (Form f = new Form { Text = "Parametry wydruku planu urlopów", Width = 320, Height = 150, StartPosition = FormStartPosition.CenterScreen })
            {
                RadioButton rbNazwiska = new RadioButton { Text = "wg nazwisk", Left = 12, Top = 12, Width = 200, Checked = true };
                RadioButton rbKomorki = new RadioButton { Text = "wg komórek organizacyjnych", Left = 12, Top = 36, Width = 250 };
                Button btnOK = new Button { Text = "OK", Left = 120, Top = 70, Width = 80, DialogResult = DialogResult.OK };
                Button btnAnuluj = new Button { Text = "Anuluj", Left = 210, Top = 70, Width = 80, DialogResult = DialogResult.Cancel };
                f.Controls.AddRange(new Control[] { rbNazwiska, rbKomorki, btnOK, btnAnuluj });
                f.AcceptButton = btnOK;
                f.CancelButton = btnAnuluj;
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                sortowanie = rbKomorki.Checked ? "Komorka, Nazwisko, Imie1, OkresOd" : "Nazwisko, Imie1, OkresOd";
                return true;
            }
        }

        /// <summary>Czyta plany urlopów okresu (komórka pusta - wszystkie) i pokazuje podgląd wydruku.</summary>
        public void PokazWydruk(DateTime okresOd, DateTime okresDo, string komorka)
        {
            Dane = IoC.DajObiekt<IDaneHarmonogramy>().DajPlanyUrlopowWOkresie(okresOd, okresDo, komorka);
            bdsPlany.DataSource = Dane;
            bdsPlany.Sort = sortowanie;
            DrukowanieGrida druk = new DrukowanieGrida(grid, bdsPlany);
            druk.Tytul = "Plan urlopów";
            druk.Podtytul = "Okres: " + okresOd.ToShortDateString() + " - " + okresDo.ToShortDateString() + (string.IsNullOrEmpty(komorka) ? "" : ", komórka " + komorka);
            druk.PokazPodgladWydruku(null);
        }
    }
}
