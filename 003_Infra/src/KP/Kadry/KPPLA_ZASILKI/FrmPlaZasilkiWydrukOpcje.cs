// Opcje wydruku wykazu zasiłków dla ZUS (CntrlKPPla.WydrukZbiorowyKPPlaZasilki; okno brakowało w częściach): rok
// i wariant wykazu (znak przekazywany do KPZasChor.DajWszystkoWydruk).
using System;
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    public class FrmPlaZasilkiWydrukOpcje : OknoParametrowKPPLA
    {
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year };
        private readonly ComboBox cmbWariant = Lista('A', "Zasiłki absencji roku", 'W', "Zasiłki wypłacone w roku");

        public FrmPlaZasilkiWydrukOpcje() : base("Wykaz zasiłków - opcje")
        {
            Dodaj("Rok", nudRok);
            Dodaj("Wariant", cmbWariant);
        }

        public int Rok { get { return (int)nudRok.Value; } set { nudRok.Value = value; } }
        public char Wariant { get { return (char)Wartosc(cmbWariant); } set { Ustaw(cmbWariant, value); } }
    }
}
