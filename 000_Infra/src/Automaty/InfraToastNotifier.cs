// Framework type (missing from the given parts): short non-modal notices ("toasts") shown in the
// bottom-right corner of the screen for a few seconds, coloured by kind (success, information,
// warning, error). The message is also written to the trace log.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Automaty
{
    /// <summary>
    /// Krótkie powiadomienia, które same znikają po kilku sekundach i nie blokują pracy.
    /// </summary>
    public static class InfraToastNotifier
    {
        /// <summary>Czas widoczności powiadomienia w milisekundach.</summary>
        public static int CzasWyswietlaniaMs = 4000;

        /// <summary>Powiadomienie o powodzeniu operacji.</summary>
        public static void Sukces(string tekst, string tytul)
        {
            Pokaz(tekst, tytul, "Sukces", Color.FromArgb(223, 240, 216), Color.FromArgb(60, 118, 61));
        }

        /// <summary>Powiadomienie informacyjne.</summary>
        public static void Informacja(string tekst, string tytul)
        {
            Pokaz(tekst, tytul, "Informacja", Color.FromArgb(217, 237, 247), Color.FromArgb(49, 112, 143));
        }

        /// <summary>Ostrzeżenie.</summary>
        public static void Ostrzezenie(string tekst, string tytul)
        {
            Pokaz(tekst, tytul, "Ostrzeżenie", Color.FromArgb(252, 248, 227), Color.FromArgb(138, 109, 59));
        }

        /// <summary>Powiadomienie o błędzie.</summary>
        public static void Blad(string tekst, string tytul)
        {
            Pokaz(tekst, tytul, "Błąd", Color.FromArgb(242, 222, 222), Color.FromArgb(169, 68, 66));
        }

        private static void Pokaz(string tekst, string tytul, string rodzaj, Color tlo, Color kolorTekstu)
        {
            string naglowek = string.IsNullOrEmpty(tytul) ? rodzaj : tytul;
            Trace.WriteLine(naglowek + ": " + tekst, "InfraToastNotifier");
            if (Application.OpenForms.Count == 0)
                return;
            Form wlasciciel = Application.OpenForms[0];
            if (wlasciciel.InvokeRequired)
            {
                wlasciciel.BeginInvoke(new Action(() => Utworz(naglowek, tekst, tlo, kolorTekstu)));
                return;
            }
            Utworz(naglowek, tekst, tlo, kolorTekstu);
        }

        private static void Utworz(string naglowek, string tekst, Color tlo, Color kolorTekstu)
        {
            Form okno = new OknoPowiadomienia(naglowek, tekst, tlo, kolorTekstu);
            Rectangle ekran = Screen.PrimaryScreen != null ? Screen.PrimaryScreen.WorkingArea : new Rectangle(0, 0, 800, 600);
            okno.Location = new Point(ekran.Right - okno.Width - 10, ekran.Bottom - okno.Height - 10);
            okno.Show();
            Timer zegar = new Timer();
            zegar.Interval = Math.Max(500, CzasWyswietlaniaMs);
            zegar.Tick += (s, e) =>
            {
                zegar.Stop();
                zegar.Dispose();
                // Dispose, not Close: under a window manager Mono ignores Close while a modal window runs.
                if (!okno.IsDisposed)
                    okno.Dispose();
            };
            zegar.Start();
        }

        /// <summary>Okno powiadomienia: bez ramki, na wierzchu, bez przejmowania fokusu.</summary>
        private sealed class OknoPowiadomienia : Form
        {
            public OknoPowiadomienia(string naglowek, string tekst, Color tlo, Color kolorTekstu)
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                BackColor = tlo;
                Width = 340;
                Padding = new Padding(10);

                Label lNaglowek = new Label();
                lNaglowek.Text = naglowek;
                lNaglowek.Font = new Font(Font, FontStyle.Bold);
                lNaglowek.ForeColor = kolorTekstu;
                lNaglowek.Dock = DockStyle.Top;
                lNaglowek.Height = 20;

                Label lTekst = new Label();
                lTekst.Text = tekst ?? "";
                lTekst.ForeColor = kolorTekstu;
                lTekst.Dock = DockStyle.Fill;

                Controls.Add(lTekst);
                Controls.Add(lNaglowek);
                Height = 20 + 20 + 20 + TextRenderer.MeasureText(tekst ?? "", Font, new Size(Width - 20, 0), TextFormatFlags.WordBreak).Height;
                Click += (s, e) => Close();
                lTekst.Click += (s, e) => Close();
                lNaglowek.Click += (s, e) => Close();
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
