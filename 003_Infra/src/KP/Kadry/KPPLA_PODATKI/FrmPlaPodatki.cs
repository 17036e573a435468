// Karta podatkowa osoby (FrmWyborOsobKPPLA; brakowało w częściach): okno danych w kontekście wybranych osób -
// zapisy podatkowe wybranej osoby w roku podatkowym i źródle przychodów (CntrlKPPla.DajDanePodatki).
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_PODATKI
{
    /// <summary>
    /// Shows the tax entries of the person selected in the context. RokPodatkowy and
    /// ZrodloPrzychodow are read on each reload; if left unset, year 0 is used and a null source is
    /// passed as an empty string.
    /// </summary>
    public class FrmPlaPodatki : FrmDaneWKontekscie
    {
        private readonly CntrlKPPla cntrl;
        private readonly KPPodatkiDS ds = new KPPodatkiDS();
        private readonly DataGridView grid = new DataGridView { Name = "gridPodatki", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public int RokPodatkowy { get; set; }
        public string ZrodloPrzychodow { get; set; }
        public KPPodatkiDS Dane { get { return ds; } }

        /// <summary>
        /// The constructor is private, so instances come from DajOknoWKontekscie; the controller is
        /// built with the context's rights.
        /// </summary>
        private FrmPlaPodatki(KontekstWybranychOsob kontekst) : base(kontekst)
        {
            Text = "Karta podatkowa";
            cntrl = new CntrlKPPla(kontekst.Uprawnienia);
            string[] kolumny = { "DataPrzychodu", "KodPrzych", "TypPodatku", "Przychod", "KosztyUzyskania", "Ulga", "SkladkiZUS", "SkladkiUZOdlicz", "StopaPodatku", "PodatekPobrany", "PodatekZaniechany" }, etykiety = { "Data przychodu", "Kod przychodu", "Typ podatku", "Kwota przychodu", "Koszty uzyskania", "Ulga - kwota", "Składki ZUS", "Odliczenie NFZ", "Stopa podatku", "Podatek pobrany", "Podatek zaniechany" };
            // widoczne pola i nagłówki (etykiety okna edycji zapisu podatkowego)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            panelFormularz.Controls.Add(grid);
            // The first load waits for Load, so a caller can set the year and source after
            // construction.
            Load += delegate { Wczytaj(); };
        }

        public static FrmPlaPodatki DajOknoWKontekscie(KontekstWybranychOsob kontekst)
        {
            return new FrmPlaPodatki(kontekst);
        }

        /// <summary>
        /// A person change reloads the entries after the base handling.
        /// </summary>
        public override void ZmianaOsoby() { base.ZmianaOsoby(); Wczytaj(); }

        /// <summary>Zapisy podatkowe wybranej osoby w roku.</summary>
        public void Wczytaj()
        {
            // The table is cleared first, so with no selected person the grid ends up empty
            // instead of showing the previous person's entries.
            ds.KPPodatki.Clear();
            if (zf.WybranaOsoba != null)
                cntrl.DajDanePodatki(new KluczXKOP(XKPConst.SymbolXNagObEw, zf.WybranaOsoba.NrEwid), RokPodatkowy, ZrodloPrzychodow ?? "", "", ds);
            grid.DataSource = ds.KPPodatki;
        }
    }
}
