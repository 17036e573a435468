// Wydruk planu urlopów wielu osób w okresie: brakował w częściach; wołany przez
// KPEKP_HARCZP.Widok.CntrlMenu.KPEKP_PlanUrlopu_ALL_Druk. Plany urlopów z IDaneHarmonogramy
// (DajPlanyUrlopowWOkresie) przez okno wydruku FrmWydruk (KP-EKP-PLAN): najpierw wybór parametrów
// i kolejności (wg nazwisk, komórek albo dat), potem podgląd z okresem i komórką w raporcie wyboru.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.Testy;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    public class RptPlanUrlopuWielu : Form
    {
        private static readonly string[,] Kolumny = { { "NrEwid", "Nr ewid." }, { "Nazwisko", "Nazwisko" }, { "Imie1", "Imię" }, { "Komorka", "Komórka" },
            { "KodAbsencji", "Absencja" }, { "OkresOd", "Od dnia" }, { "OkresDo", "Do dnia" } };

        private readonly Uprawnienia upr;
        private readonly BindingSource bdsPlany = new BindingSource();
        private readonly C1Report rptRaportWyboru = new C1Report { ReportName = "RptPlanUrlopuWyboru" };
        private readonly C1Report rptTabelaNaglowkow;
        private readonly C1Report rptDetale;
        private FrmWydruk cWydruk;

        /// <summary>Plany urlopów po ostatnim wydruku.</summary>
        public DataTable Dane { get; private set; }

        public RptPlanUrlopuWielu(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Plan urlopów";
            rptDetale = FrmWydruk.RaportKolumn("RptPlanUrlopuDetale", Kolumny, k => k == "Nazwisko" ? 2000 : 1300, k => k.StartsWith("Okres"), out rptTabelaNaglowkow);
            rptRaportWyboru.Fields.Add("txtRaportWyboru", "", 0, 0, 10000, 255).Section = SectionTypeEnum.Header;
        }

        /// <summary>Okno wydruku z wyborem języka, kolejności i parametrów; false po anulowaniu.</summary>
        public bool PokazWyborParamtrow()
        {
            Dictionary<string, string> nazwyPol = new Dictionary<string, string>();
            for (int i = 0; i < Kolumny.GetLength(0); i++)
                nazwyPol.Add(Kolumny[i, 0], Kolumny[i, 1]);
            cWydruk = new FrmWydruk(null, upr, "NKP", "KP-EKP-PLAN", rptRaportWyboru, null, rptTabelaNaglowkow, null, rptDetale, null,
                bdsPlany, nazwyPol, "Nazwisko", "Komorka", "OkresOd");
            return !cWydruk.Anuluj;
        }

        /// <summary>Czyta plany urlopów okresu (komórka pusta - wszystkie) i pokazuje podgląd wydruku.</summary>
        public void PokazWydruk(DateTime okresOd, DateTime okresDo, string komorka)
        {
            if (cWydruk == null)
                throw new InvalidOperationException("Przed wydrukowaniem trzeba wywołać PokazWyborParametrow!");
            Dane = IoC.DajObiekt<IDaneHarmonogramy>().DajPlanyUrlopowWOkresie(okresOd, okresDo, komorka);
            bdsPlany.DataSource = Dane;
            rptRaportWyboru.Fields["txtRaportWyboru"].Text = "Plan urlopów w okresie " + okresOd.ToString("yyyy-MM-dd") + " - " + okresDo.ToString("yyyy-MM-dd")
                + (string.IsNullOrEmpty(komorka) ? "" : ", komórka " + komorka);
            cWydruk.PokazSlownik();
        }
    }
}
