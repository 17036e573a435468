// Okno warunków początkowych karty podatkowej (FrmWyborOsobKPPLA; brakowało w częściach): rok podatkowy i źródło
// przychodów (P - stosunek pracy, C - poza stosunkiem pracy, puste - wszystkie).
using System;
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;

namespace Infra.KP.Kadry.KPPLA_PODATKI
{
    public class FrmPlaPodatkiWarPocz : OknoParametrowKPPLA
    {
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year };
        private readonly ComboBox cmbZrodlo = Lista("", "Wszystkie", "P", "Stosunek pracy", "C", "Poza stosunkiem pracy");

        public FrmPlaPodatkiWarPocz() : base("Karta podatkowa - warunki początkowe")
        {
            Dodaj("Rok podatkowy", nudRok);
            Dodaj("Źródło przychodów", cmbZrodlo);
        }

        public int RokPodatkowy { get { return (int)nudRok.Value; } set { nudRok.Value = value; } }
        public string ZrodloPrzychodow { get { return (string)Wartosc(cmbZrodlo); } set { Ustaw(cmbZrodlo, value); } }
    }
}
