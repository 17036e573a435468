// Kartoteka składników stałych osoby (wołana z FrmWyborOsobKPPLA; brakowało w częściach): okno danych w kontekście
// wybranych osób - składniki stałe wybranej umowy osoby (CntrlKPPla.DajDaneKPPlaStale), ograniczone do składnika
// z warunków początkowych.
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    public class FrmPlaStale : FrmDaneWKontekscie
    {
        private readonly CntrlKPPla cntrl;
        private readonly DSPlaStale ds = new DSPlaStale();
        private readonly DataGridView grid = new DataGridView { Name = "gridStale", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public TypUmowyEnum TypUmowy { get; set; }
        public TypUmowyOPraceEnum GrupaUmow { get; set; }
        public string WybranySkladnik { get; set; }
        public DSPlaStale Dane { get { return ds; } }

        private FrmPlaStale(KontekstWybranychOsob kontekst) : base(kontekst)
        {
            Text = "Kartoteka składników stałych";
            cntrl = new CntrlKPPla(kontekst.Uprawnienia);
            panelFormularz.Controls.Add(grid);
            Load += delegate { Wczytaj(); };
        }

        public override void ZmianaOsoby() { base.ZmianaOsoby(); Wczytaj(); }

        public override void ZmianaUmowy() { Wczytaj(); }

        public static FrmPlaStale DajOknoWKontekscie(KontekstWybranychOsob kontekst)
        {
            return new FrmPlaStale(kontekst);
        }

        /// <summary>Składniki stałe wybranej umowy osoby.</summary>
        public void Wczytaj()
        {
            ds.KPStaleSkladniki.Clear();
            UmowaIdentyfikator umowa = zf.WybranaUmowaId;
            if (umowa != null)
                cntrl.DajDaneKPPlaStale(umowa, string.IsNullOrEmpty(WybranySkladnik) ? null : WybranySkladnik, ds);
            grid.DataSource = ds.KPStaleSkladniki;
        }
    }
}
