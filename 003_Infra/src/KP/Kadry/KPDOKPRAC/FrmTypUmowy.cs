// Okno wyboru kategorii (umowy o pracę NKPDOK, umowy cywilnoprawne NKCDOK) i typu dokumentu, których wzorce
// definiuje CntrlKPDOKPRAC.DefinujWzorce2. Brakowało w częściach; z wywołania Pokaz(out kategoria, out typ, okno):
// po rezygnacji typ jest pusty. Typy: zmiany historii pracy (TypZmianyHistoriaPracy), staż ("S") i wydanie ("W").
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System.Windows.Forms;
    using Infra.XInfra.XKP.StrukturyDanychKP;

    public class FrmTypUmowy : Form
    {
        private readonly ComboBox cmbKategoria = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 120, Top = 12, Width = 220 };
        private readonly ComboBox cmbTyp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 120, Top = 42, Width = 220 };

        public FrmTypUmowy()
        {
            Name = "FrmTypUmowy";
            Text = "Wzorce dokumentów - typ umowy i dokumentu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 115);
            cmbKategoria.DisplayMember = cmbTyp.DisplayMember = "Opis";
            cmbKategoria.Items.AddRange(new object[] { new SymbolOpis("NKPDOK", "umowy o pracę"), new SymbolOpis("NKCDOK", "umowy cywilnoprawne") });
            cmbTyp.Items.AddRange(new object[] { TypZmianyHistoriaPracy.Umowa, TypZmianyHistoriaPracy.Aneks, TypZmianyHistoriaPracy.Zawieszona,
                TypZmianyHistoriaPracy.Kalendarz, TypZmianyHistoriaPracy.Place, TypZmianyHistoriaPracy.ZakonczenieUmowy,
                new SymbolOpis("S", "staż"), new SymbolOpis("W", "wydanie") });
            cmbKategoria.SelectedIndex = 0;
            cmbTyp.SelectedIndex = 0;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 184, Top = 80 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 265, Top = 80 };
            Controls.AddRange(new Control[] { new Label { Text = "Kategoria:", Left = 12, Top = 15, Width = 100 }, cmbKategoria,
                new Label { Text = "Typ dokumentu:", Left = 12, Top = 45, Width = 100 }, cmbTyp, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        /// <summary>Pokazuje okno; zwraca kategorię i symbol typu dokumentu, po rezygnacji puste.</summary>
        public void Pokaz(out string kategoria, out string typ, IWin32Window oknoRodzica)
        {
            kategoria = "";
            typ = "";
            if (ShowDialog(oknoRodzica) == DialogResult.OK)
            {
                kategoria = ((SymbolOpis)cmbKategoria.SelectedItem).Symbol;
                typ = ((SymbolOpis)cmbTyp.SelectedItem).Symbol;
            }
        }
    }
}
