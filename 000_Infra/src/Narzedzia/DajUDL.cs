// Framework type (missing from the given parts): the admin tool's start dialog that lets the user
// pick the database connection - one of the data-link (.udl) files found beside the program, or
// the connection stored in the registry.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Okno wyboru połączenia z bazą: pliki UDL albo połączenie z rejestru.
    /// </summary>
    public class DajUDL : Form
    {
        /// <summary>Pozycja listy oznaczająca połączenie zapisane w rejestrze.</summary>
        public const string PozycjaRejestru = "OBIADEK(rejestr)";

        /// <summary>
        /// Wybrane połączenie: pełna ścieżka pliku UDL albo <see cref="PozycjaRejestru"/>; pusty,
        /// gdy okno zamknięto bez wyboru.
        /// </summary>
        public static string connection = "";

        private readonly ListBox lista = new ListBox();
        private readonly FileInfo[] pliki;

        /// <summary>
        /// Tworzy okno z listą plików i (gdy jest) połączeniem z rejestru.
        /// </summary>
        /// <param name="pliki">Pliki UDL do wyboru.</param>
        /// <param name="polaczenieZRejestru">Połączenie z rejestru (pusty - brak pozycji rejestru).</param>
        public DajUDL(FileInfo[] pliki, string polaczenieZRejestru)
        {
            this.pliki = pliki ?? new FileInfo[0];
            connection = "";
            Text = "Wybierz połączenie z bazą danych";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 260);

            lista.Location = new Point(12, 12);
            lista.Size = new Size(396, 200);
            foreach (FileInfo f in this.pliki)
                lista.Items.Add(f.Name);
            if (!string.IsNullOrWhiteSpace(polaczenieZRejestru))
                lista.Items.Add(PozycjaRejestru);
            if (lista.Items.Count > 0)
                lista.SelectedIndex = 0;
            lista.DoubleClick += (s, e) => Wybierz();

            Button bOk = new Button { Text = "OK", Location = new Point(242, 222), Width = 80 };
            bOk.Click += (s, e) => Wybierz();
            Button bAnuluj = new Button { Text = "Anuluj", Location = new Point(328, 222), Width = 80, DialogResult = DialogResult.Cancel };
            AcceptButton = bOk;
            CancelButton = bAnuluj;
            Controls.AddRange(new Control[] { lista, bOk, bAnuluj });
        }

        private void Wybierz()
        {
            string wybrana = lista.SelectedItem as string;
            if (wybrana == null)
                return;
            FileInfo plik = pliki.FirstOrDefault(f => f.Name == wybrana);
            connection = plik != null ? plik.FullName : wybrana;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
