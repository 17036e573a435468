// Wydruk wykazu składników stałych (CntrlKPPla.KPPLA_STALE_DRUK; definicji raportu brakowało w częściach): linie
// warunków i wiersze ROBStale (lp. osoby, numer, nazwisko i imię, składnik, kategoria, wartość, waluta, data do,
// konto kosztów) w oknie wydruku.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    public class RptPlaStaleDruk
    {
        private readonly Uprawnienia upr;

        public RptPlaStaleDruk(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Okno wydruku ostatniego wykazu.</summary>
        public FrmWydruk Wydruk { get; private set; }

        public void DrukujZPodgladem(BindingSource bs, params string[] linieWyboru)
        {
            Wydruk = RaportKolumnowyKPPLA.Utworz(null, upr, "KPPLA_STALE_DRUK", linieWyboru, new string[,] {
                { "LPNazImieSort", "Lp." }, { "NrEwidStr", "Nr ewid." }, { "NazwiskoImie", "Nazwisko i imię" }, { "KodNazwaSkl", "Składnik" },
                { "Kategoria", "Kategoria" }, { "Wartosc", "Wartość" }, { "SyWaluty", "Waluta" }, { "DataDo", "Data do" }, { "KontoKosztow", "Konto kosztów" } }, bs);
            Wydruk.PokazSlownik();
        }
    }
}
