// Okno zaświadczeń o wypłatach pracownika (CntrlKPPLAWYPLATYDOK.PokazSlownik): lista dokumentów typu R4 osoby
// (CntrlKPPLAWYPLATYDOK.GetData) i ich obsługa przez kontroler: nowe zaświadczenie (wybór raportu płacowego i okno
// FrmKPPlaWyplatyDokD), edycja, podgląd, druk, akceptacja, szczegóły, usunięcie. Brakowało w części; z wywołań
// konstruktora i metod kontrolera, w układzie okna dokumentów kadrowych FrmKPDOKPRAC.
namespace Infra.KP.Kadry.KPPLA_WYPLATY_DOK
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;

    public class FrmKPPlaWyplatyDok : Form
    {
        private readonly CntrlKPPLAWYPLATYDOK cntrl;
        private readonly DataSet ds = new DataSet();
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        /// <param name="edycja">false - tylko podgląd i druk dokumentów.</param>
        public FrmKPPlaWyplatyDok(Uprawnienia upr, CntrlKPPLAWYPLATYDOK cntrl, bool edycja, string sySlow, int nrEwid)
        {
            this.cntrl = cntrl;
            Name = "FrmKPPlaWyplatyDok";
            Text = "Zaświadczenia o wypłatach pracownika " + nrEwid + " (" + sySlow + ")";
            ClientSize = new System.Drawing.Size(760, 400);
            ds.Tables.Add("KPDokPrac");
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            if (edycja)
            {
                Dodaj(przyciski, "Nowy", () => cntrl.NowyDok(this) != null);
                Dodaj(przyciski, "Edycja", () => Biezacy(d => !d.blokadaEdycji && cntrl.Edycja(d, this) != null));
            }
            Dodaj(przyciski, "Podgląd", () => Biezacy(d => cntrl.Podglad(d, this) == null));
            Dodaj(przyciski, "Drukuj", () => Biezacy(d => { cntrl.DrukujDokument(d.typDok, cntrl.DajKategorie(), d.nazwaDok, null); return false; }));
            if (edycja)
            {
                Dodaj(przyciski, "Akceptuj", () => Biezacy(d => !d.blokadaEdycji && cntrl.Akceptacja(d) != null));
                Dodaj(przyciski, "Szczegóły", () => Biezacy(d => cntrl.Szczegoly(d, this) != null));
                Dodaj(przyciski, "Usuń", () => Biezacy(d =>
                {
                    if (d.blokadaEdycji || MessageBox.Show(this, "Usunąć dokument " + d.nazwaDok + "?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
                    cntrl.Usun(d);
                    return true;
                }));
            }
            Controls.Add(grid);
            Controls.Add(przyciski);
            Load += (s, e) => Odswiez();
        }

        private void Dodaj(FlowLayoutPanel panel, string tekst, Func<bool> akcja)
        {
            Button b = new Button { Text = tekst, AutoSize = true };
            b.Click += (s, e) => { if (akcja()) Odswiez(); };
            panel.Controls.Add(b);
        }

        /// <summary>Wykonuje akcję na dokumencie bieżącego wiersza (false bez wiersza).</summary>
        private bool Biezacy(Func<KPDokPrac, bool> akcja)
        {
            DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (v == null) return false;
            KPDokPrac d = KPDokPrac.DajObiekt(Convert.ToString(v["TypDok"]), Convert.ToString(v["SymbolDok"]), Convert.ToString(v["NazwaDok"]));
            return d != null && akcja(d);
        }

        private void Odswiez()
        {
            grid.DataSource = null;
            cntrl.GetData(ds);
            grid.DataSource = ds.Tables["KPDokPrac"];
        }
    }
}
