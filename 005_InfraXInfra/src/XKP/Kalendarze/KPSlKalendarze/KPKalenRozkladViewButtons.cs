// Przyciski zakładki rozkładu dni w oknie kalendarzy (KPSlKalendarze): cykle, generowanie rozkładu, przeliczenie sum,
// słownik świąt. Okno podpina ich Click i wstawia kontrolkę w miejsce przycisków Dopisz/Zmień/Usuń.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class KPKalenRozkladViewButtons : UserControl
    {
        public Button buttonCykle;
        public Button buttonGeneruj;
        public Button buttonPrzelicz;
        public Button buttonSwieta;

        public KPKalenRozkladViewButtons()
        {
            buttonCykle = Przycisk("buttonCykle", "&Cykle", 0);
            buttonGeneruj = Przycisk("buttonGeneruj", "&Generuj", 1);
            buttonPrzelicz = Przycisk("buttonPrzelicz", "&Przelicz", 2);
            buttonSwieta = Przycisk("buttonSwieta", "Ś&więta", 3);
            this.Name = "KPKalenRozkladViewButtons";
            this.Size = new Size(4 * 81 + 3, 29);
            // Docked to fill the window's still hidden, narrow panel, the control keeps the width of its four buttons:
            // the window sizes that panel from it when the schedule tab is chosen.
            this.MinimumSize = this.Size;
        }

        private Button Przycisk(string nazwa, string tekst, int nr)
        {
            Button b = new Button();
            b.Name = nazwa;
            b.Text = tekst;
            b.Size = new Size(75, 23);
            b.Location = new Point(3 + nr * 81, 3);
            b.TabIndex = nr;
            this.Controls.Add(b);
            return b;
        }
    }
}
