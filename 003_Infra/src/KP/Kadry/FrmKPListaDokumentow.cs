// Wspólna część okien z listą dokumentów pracownika (KPDokPrac) obsługiwanych przez kontroler (FrmKPDOKPRAC: dokumenty
// kadrowe, FrmKPPlaWyplatyDok: zaświadczenia o wypłatach): siatka dokumentów z danych kontrolera i pasek przycisków;
// akcja przycisku na dokumencie bieżącego wiersza, po udanej akcji lista jest wczytywana ponownie. Okno listy podaje
// swoje przyciski i odczyt danych.
namespace Infra.KP.Kadry
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.KP.Dziedzinowa;

    public abstract class FrmKPListaDokumentow : Form
    {
        private readonly DataSet ds = new DataSet();
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };

        protected FrmKPListaDokumentow(string nazwa, string tytul)
        {
            Name = nazwa;
            Text = tytul;
            ClientSize = new System.Drawing.Size(760, 400);
            ds.Tables.Add("KPDokPrac");
            // widoczne pola dokumentu pod etykietami okien nowego dokumentu i szczegółów dokumentu
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "TypDok", "SymbolDok", "NazwaDok", "SymbolDziennika", "DataDokumentu", "DataAkcept", "OpisDok" },
                new[] { "Typ dokumentu", "Wzorzec", "Dokument", "Dziennik", "Data dokumentu", "Data akceptacji", "Opis" });
            Controls.Add(grid);
            Controls.Add(przyciski);
            Load += (s, e) => Odswiez();
        }

        /// <summary>Dokumenty do tabeli KPDokPrac zbioru danych (GetData kontrolera).</summary>
        protected abstract void PobierzDane(DataSet ds);

        /// <summary>Przycisk akcji; po akcji zwracającej true lista jest wczytywana ponownie.</summary>
        protected void Dodaj(string tekst, Func<bool> akcja)
        {
            Button b = new Button { Text = tekst, AutoSize = true };
            b.Click += (s, e) => { if (akcja()) Odswiez(); };
            przyciski.Controls.Add(b);
        }

        /// <summary>Przycisk "Usuń": usuwa dokument bieżącego wiersza (bez blokady edycji) po potwierdzeniu.</summary>
        protected void DodajUsun(Action<KPDokPrac> usun)
        {
            Dodaj("Usuń", () => Biezacy(d =>
            {
                if (d.blokadaEdycji || MessageBox.Show(this, "Usunąć dokument " + d.nazwaDok + "?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
                usun(d);
                return true;
            }));
        }

        /// <summary>Wykonuje akcję na dokumencie bieżącego wiersza (false bez wiersza).</summary>
        protected bool Biezacy(Func<KPDokPrac, bool> akcja)
        {
            DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (v == null) return false;
            KPDokPrac d = KPDokPrac.DajObiekt(Convert.ToString(v["TypDok"]), Convert.ToString(v["SymbolDok"]), Convert.ToString(v["NazwaDok"]));
            return d != null && akcja(d);
        }

        private void Odswiez()
        {
            grid.DataSource = null;
            PobierzDane(ds);
            grid.DataSource = ds.Tables["KPDokPrac"];
        }
    }
}
