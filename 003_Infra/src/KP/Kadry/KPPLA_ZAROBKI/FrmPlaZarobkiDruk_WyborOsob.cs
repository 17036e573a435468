// Wybór osób do wydruku kartotek zarobkowych (CntrlKPPla.KPPLA_WYPLATY_AkcjeZbiorowe_DRUK_Wykonaj; okno brakowało
// w częściach): osoby tabeli (kolumna Zaznaczony) w siatce do odznaczenia; DtXKOP - ta sama tabela po OK.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPPLA_ZAROBKI
{
    public class FrmPlaZarobkiDruk_WyborOsob : Form
    {
        private readonly DataGridView grid = new DataGridView { Name = "gridOsoby", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public FrmPlaZarobkiDruk_WyborOsob()
        {
            Text = "Kartoteka zarobkowa - wybór osób";
            ClientSize = new Size(600, 420);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            przyciski.Controls.Add(btnAnuluj);
            przyciski.Controls.Add(btnOK);
            string[] kolumny = { "NrEwid", "Nazwisko", "Imie1", "Zaznaczony" }, naglowki = { "Nr ewidencyjny", "Nazwisko", "Imię", "Wybór" };
            // widoczne pola i nagłówki (jak w oknie wyboru osób kartotek płacowych)
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, kolumny, naglowki);
            Controls.Add(grid);
            Controls.Add(przyciski);
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
        }

        public DataTable DtXKOP { get; private set; }

        public DialogResult PokazOkno(IWin32Window oknoRodzica, DataTable dt)
        {
            DtXKOP = dt;
            grid.DataSource = dt;
            DialogResult wynik = ShowDialog(oknoRodzica);
            grid.EndEdit();
            return wynik;
        }
    }
}
