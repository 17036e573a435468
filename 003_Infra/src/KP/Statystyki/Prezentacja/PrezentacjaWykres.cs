// Statystyka na wykresie (brakowało w części; tworzy ją FrmWarunkiPrezentacji): okno z kontrolką
// UCStatystykiWykres, jednostka i nazwy kryteriów z danych prezentacji.
using System.Drawing;
using System.Windows.Forms;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.KlasyUlotne;

namespace Infra.KP.Statystyki.Prezentacja
{
    internal class PrezentacjaWykres : IStatystykiPrezentacja
    {
        private readonly DanePrezentacji dane;

        public PrezentacjaWykres(DanePrezentacji dane) { this.dane = dane; }

        public void Pokaz(DSStatystykiPrezentacja statystyki, IWin32Window oknoRodzica)
        {
            using (Form okno = new Form { Text = dane.Naglowek, ClientSize = new Size(800, 600), StartPosition = FormStartPosition.CenterParent })
            {
                UCStatystykiWykres wykres = new UCStatystykiWykres { Dock = DockStyle.Fill };
                wykres.JednostkaSumowania = dane.JednostkaSumowania == CntrlKPStatystyki.JednostkaEtatyKod ? JednostkaSumowania.Etaty : JednostkaSumowania.Osoby;
                wykres.NazwaKrytPodst = dane.KryteriumPodstawoweNazwa;
                wykres.NazwaKrytDod = dane.KryteriumDodatkoweNazwa;
                wykres.Statystyki = statystyki;
                // Zastępca wykresu nie czyta układu z projektanta (PropBag): serie domyślnego zestawu (etat i płeć)
                // wiąże z danymi kontrolka przy zmianie zestawu.
                wykres.SeriaDanych = SeriaDanych.Plec;
                wykres.SeriaDanych = SeriaDanych.EtatIPlec;
                okno.Controls.Add(wykres);
                okno.ShowDialog(oknoRodzica);
            }
        }
    }
}
