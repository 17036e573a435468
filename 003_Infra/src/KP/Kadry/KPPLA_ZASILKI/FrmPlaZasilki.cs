// Kartoteka zasiłkowa osoby (FrmWyborOsobKPPLA; brakowało w częściach): okno danych w kontekście wybranych osób -
// zasiłki wybranej osoby w typie i grupie umów z warunków początkowych (CntrlKPPla.DajDaneKPPlaZasilki).
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.OkresyObrachunkowe.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    /// <summary>
    /// Loads the selected person's benefits on Load and after each change of person, filtered by
    /// the contract type and group set on the window.
    /// </summary>
    public class FrmPlaZasilki : FrmDaneWKontekscie
    {
        private readonly CntrlKPPla cntrl;
        /// <summary>
        /// The same data set is reused for every load; only its KPZasChor table is cleared and
        /// shown.
        /// </summary>
        private readonly DSPlaZasilki ds = new DSPlaZasilki();
        private readonly DataGridView grid = new DataGridView { Name = "gridZasilki", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        /// <summary>
        /// Set by the caller after DajOknoWKontekscie and read by Wczytaj; until then they hold the
        /// enum defaults.
        /// </summary>
        public TypUmowyEnum TypUmowy { get; set; }
        public TypUmowyOPraceEnum GrupaUmow { get; set; }
        public KPOkresySprawozdawcze OkresSpraw { get; set; }
        public DSPlaZasilki Dane { get { return ds; } }

        private FrmPlaZasilki(KontekstWybranychOsob kontekst) : base(kontekst)
        {
            Text = "Kartoteka zasiłkowa";
            // Each window has its own controller, built from the permissions of the context.
            cntrl = new CntrlKPPla(kontekst.Uprawnienia);
            string[] kolumny = { "OkrZasOd", "OkrZasDo", "KodZasilku", "DniKalend", "StawkaDzZwalor", "KwotaZasilku" }, etykiety = { "Okres", "do", "Zasiłek", "Dni", "Stawka", "Kwota" };
            // widoczne pola i nagłówki (teksty wydruku kartoteki zasiłkowej)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            panelFormularz.Controls.Add(grid);
            // Loading waits for Load, so TypUmowy and GrupaUmow set after construction are already
            // in place.
            Load += delegate { Wczytaj(); };
        }

        public static FrmPlaZasilki DajOknoWKontekscie(KontekstWybranychOsob kontekst)
        {
            return new FrmPlaZasilki(kontekst);
        }

        /// <summary>
        /// Runs the base handling first, then reloads the benefits for the new person.
        /// </summary>
        public override void ZmianaOsoby() { base.ZmianaOsoby(); Wczytaj(); }

        /// <summary>Zasiłki wybranej osoby.</summary>
        public void Wczytaj()
        {
            // The table is cleared first, so with no selected person the grid shows no rows.
            ds.KPZasChor.Clear();
            if (zf.WybranaOsoba != null)
                cntrl.DajDaneKPPlaZasilki(zf.WybranaOsoba.NrEwid, TypUmowy, GrupaUmow, ds);
            // Rebinding after each load shows the refilled table.
            grid.DataSource = ds.KPZasChor;
        }
    }
}
