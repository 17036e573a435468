// Ramka stanu limitu absencji osoby w roku (przysługujący, wykorzystany, pozostały) w oknach limitów (KPZATR_LIMITYABS)
// i absencji karty pracy (KPEKP_ABSENC). Brakowała w częściach; stan liczy CntrlAbsencje.KPEKP_ABS_STAN.
using System.Windows.Forms;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Komponent.KPZATR
{
    public class KPLimitAbsStanGroupBox : GroupBox
    {
        private readonly Label labelPrzyslugujacy = new Label();
        private readonly Label labelWykorzystany = new Label();
        private readonly Label labelPozostaly = new Label();

        public KPLimitAbsStanGroupBox()
        {
            Text = "Stan limitu absencji w roku";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            foreach (Label l in new[] { labelPrzyslugujacy, labelWykorzystany, labelPozostaly })
            {
                l.AutoSize = true;
                panel.Controls.Add(l);
            }
            Controls.Add(panel);
            UstawPusteKPLimitAbsStan();
        }

        /// <summary>Tekst przysługującego limitu (dni).</summary>
        public string TekstPrzyslugujacy { get { return labelPrzyslugujacy.Text; } }

        /// <summary>Tekst pozostałego limitu (dni).</summary>
        public string TekstPozostaly { get { return labelPozostaly.Text; } }

        /// <summary>Ramka bez limitu (brak absencji lub umowy).</summary>
        public void UstawPusteKPLimitAbsStan()
        {
            labelPrzyslugujacy.Text = "Przysługuje: -";
            labelWykorzystany.Text = "Wykorzystano: -";
            labelPozostaly.Text = "Pozostało: -";
        }

        /// <summary>Liczy i pokazuje stan limitu absencji kodAbsencji osoby w roku (umowy podstawowe lub dodatkowe) i go zwraca.</summary>
        public KPLimitAbsStan2 OdswiezInformacjeOLimicie(int nrEwid, string typUmowy, string podstDodat, string kodAbsencji, int rok,
            Infra.KP.Kadry.KPZATR.CtrlKPZATR_LIMITYABS ctrl)
        {
            KPLimitAbsStan2 stan = new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(ctrl.CtrlKontekstowa.UprawnieniaOperatora)
                .KPEKP_ABS_STAN(rok, kodAbsencji, nrEwid, podstDodat);
            if (stan == null)
            {
                UstawPusteKPLimitAbsStan();
                return new KPLimitAbsStan2();
            }
            labelPrzyslugujacy.Text = "Przysługuje: " + (stan.LimitPrzyslugujacy.HasValue ? (stan.LimitPrzyslugujacy.Value.PrzysDni + stan.LimitPrzyslugujacy.Value.BODni).ToString("0.##") + " dni" : "brak limitu");
            labelWykorzystany.Text = "Wykorzystano: " + stan.LimitWykorzystany.LimitDni.ToString("0.##") + " dni";
            labelPozostaly.Text = "Pozostało: " + (stan.LimitPozostaly.HasValue ? stan.LimitPozostaly.Value.LimitDni.ToString("0.##") + " dni" : "-");
            return stan;
        }
    }
}
