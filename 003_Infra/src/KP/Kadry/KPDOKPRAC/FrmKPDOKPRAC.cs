// Okno dokumentów kadrowych pracownika (CntrlKPDOKPRAC.PokazSlownik): lista dokumentów umowy (albo jednej zmiany, gdy
// wołający podał typ i datę dokumentu) i ich obsługa przez kontroler: nowy (także dokument stażu przy umowie o pracę),
// edycja, podgląd, akceptacja, szczegóły, usunięcie. Brakowało w częściach; z wywołań konstruktora i metod kontrolera.
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;

    public class FrmKPDOKPRAC : Form
    {
        private readonly CntrlKPDOKPRAC cntrl;
        private readonly DataSet ds = new DataSet();
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public FrmKPDOKPRAC(Uprawnienia upr, CntrlKPDOKPRAC cntrl, bool jednaZmiana, CntrlKPDOKPRAC.TypUmowy typUmowyEnum)
        {
            this.cntrl = cntrl;
            Name = "FrmKPDOKPRAC";
            Text = jednaZmiana ? "Dokumenty zmiany umowy pracownika" : "Dokumenty pracownika";
            ClientSize = new System.Drawing.Size(760, 400);
            ds.Tables.Add("KPDokPrac");
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            Dodaj(przyciski, "Nowy", () => cntrl.NowyDok(this) != null);
            if (typUmowyEnum == CntrlKPDOKPRAC.TypUmowy.UP) Dodaj(przyciski, "Nowy - staż", () => cntrl.NowyDok(this, true) != null);
            Dodaj(przyciski, "Edycja", () => Biezacy(d => !d.blokadaEdycji && cntrl.Edycja(d, this) != null));
            Dodaj(przyciski, "Podgląd", () => Biezacy(d => cntrl.Podglad(d, this) == null));
            Dodaj(przyciski, "Akceptuj", () => Biezacy(d => !d.blokadaEdycji && cntrl.Akceptacja(d) != null));
            Dodaj(przyciski, "Szczegóły", () => Biezacy(d => cntrl.Szczegoly(d, this) != null));
            Dodaj(przyciski, "Usuń", () => Biezacy(d =>
            {
                if (d.blokadaEdycji || MessageBox.Show(this, "Usunąć dokument " + d.nazwaDok + "?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
                cntrl.Usun(d);
                return true;
            }));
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
