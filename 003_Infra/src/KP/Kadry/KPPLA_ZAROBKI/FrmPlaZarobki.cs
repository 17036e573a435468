// Kartoteka zarobkowa osoby (FrmWyborOsobKPPLA; brakowało w częściach): okno danych w kontekście wybranych osób -
// wypłaty wybranej osoby na listach płac roku (KPWyplatyOsoby, rejestr umów o pracę i cywilnoprawnych).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Widok;

namespace Infra.KP.Kadry.KPPLA_ZAROBKI
{
    public class FrmPlaZarobki : FrmDaneWKontekscie
    {
        private readonly DataGridView grid = new DataGridView { Name = "gridZarobki", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year, Dock = DockStyle.Top };

        public DataTable Dane { get; private set; }

        private FrmPlaZarobki(KontekstWybranychOsob kontekst) : base(kontekst)
        {
            Text = "Kartoteka zarobkowa";
            string[] kolumny = { "RejestrLP", "RokObrach", "McObrach", "NrListy", "Komorka", "Etap" }, etykiety = { "Rejestr", "Rok", "Miesiąc", "Nr", "Komórka", "Etap" };
            // widoczne pola i nagłówki (etykiety wydruku kartoteki zarobkowej i rejestru list)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, etykiety);
            panelFormularz.Controls.Add(grid);
            panelFormularz.Controls.Add(nudRok);
            nudRok.ValueChanged += delegate { Wczytaj(); };
            Load += delegate { Wczytaj(); };
        }

        public static FrmPlaZarobki DajOknoWKontekscie(KontekstWybranychOsob kontekst)
        {
            return new FrmPlaZarobki(kontekst);
        }

        public override void ZmianaOsoby() { base.ZmianaOsoby(); Wczytaj(); }

        /// <summary>Wypłaty wybranej osoby w miesiącach roku.</summary>
        public void Wczytaj()
        {
            Dane = new DataTable("KPWyplatyOsoby");
            if (zf.WybranaOsoba != null)
                foreach (char rejestr in new[] { 'P', 'C' })
                    for (int mc = 1; mc <= 12; mc++)
                        Dane.Merge(KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwid(rejestr, (int)nudRok.Value, mc, zf.WybranaOsoba.NrEwid));
            grid.DataSource = Dane;
        }
    }
}
