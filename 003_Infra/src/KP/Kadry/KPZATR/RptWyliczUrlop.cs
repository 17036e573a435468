// Wydruk wygenerowanych limitów urlopów (CtrlWyliczUrlop.WywolajObliczenia; definicji raportu brakowało w częściach):
// linia warunków (Txt) i wiersze TabWydruk (numer, nazwisko i imię, data, umowa, zdarzenie, wymiar) w oknie wydruku.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPZATR
{
    public class RptWyliczUrlop : IDisposable
    {
        private readonly Uprawnienia upr;
        private readonly IWin32Window oknoRodzica;

        public RptWyliczUrlop(Uprawnienia upr, IWin32Window oknoRodzica)
        {
            this.upr = upr;
            this.oknoRodzica = oknoRodzica;
        }

        /// <summary>Opis warunków generowania (linie rozdzielone końcem wiersza).</summary>
        public string Txt { get; set; }

        /// <summary>Okno wydruku ostatniego wykazu.</summary>
        public FrmWydruk Wydruk { get; private set; }

        public void DrukujZPodgladem(BindingSource bs)
        {
            Wydruk = RaportKolumnowyKPPLA.Utworz(oknoRodzica, upr, "KPZATR_WYLICZ_URLOP", (Txt ?? "").Split(new[] { Environment.NewLine }, StringSplitOptions.None),
                new string[,] { { "Nrewid", "Nr ewid." }, { "NazwiskoImie", "Nazwisko i imię" }, { "Data", "Data" }, { "Umowa", "Umowa" },
                    { "Zdarzenie", "Zdarzenie" }, { "Wymiar", "Wymiar" } }, bs);
            Wydruk.PokazSlownik(oknoRodzica);
        }

        public void Dispose()
        {
            if (Wydruk != null) Wydruk.Dispose();
        }
    }
}
