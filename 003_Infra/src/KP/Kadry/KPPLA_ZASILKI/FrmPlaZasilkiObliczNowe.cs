// Parametry zbiorowego obliczania nowych zasiłków (CntrlKPPla.PokazZbioroweObliczanieKPPlaZasilki; okno brakowało
// w częściach): typ umowy, miesiąc absencji i miesiące list płac wypłaty absencji i zasiłku.
using System;
using System.Windows.Forms;
using Infra.KP.Kadry.KPPLA;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    public class FrmPlaZasilkiObliczNowe : OknoParametrowKPPLA
    {
        /// <summary>
        /// Arguments alternate value and caption. TypUmowy casts whatever Wartosc returns back to
        /// TypUmowyEnum, so only values of that enum may be listed here.
        /// </summary>
        private readonly ComboBox cmbTypUmowy = Lista(TypUmowyEnum.UMOWA, "Umowy o pracę", TypUmowyEnum.UmowaZlecenie, "Umowy zlecenia", TypUmowyEnum.Inne, "Inne cywilnoprawne");
        private readonly DateTimePicker dtpAbsencji = Miesiac("dtpAbsencji");
        private readonly DateTimePicker dtpLpAbsencji = Miesiac("dtpLpAbsencji");
        private readonly DateTimePicker dtpLpZasilku = Miesiac("dtpLpZasilku");

        public FrmPlaZasilkiObliczNowe() : base("Zbiorowe obliczanie nowych zasiłków")
        {
            Dodaj("Typ umowy", cmbTypUmowy);
            Dodaj("Miesiąc absencji", dtpAbsencji);
            Dodaj("Lista płac absencji (miesiąc)", dtpLpAbsencji);
            Dodaj("Lista płac zasiłku (miesiąc)", dtpLpZasilku);
        }

        /// <summary>
        /// One factory gives all three pickers the same month-only format and a start value of
        /// today.
        /// </summary>
        private static DateTimePicker Miesiac(string nazwa)
        {
            return new DateTimePicker { Name = nazwa, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", Value = DateTime.Today };
        }

        public TypUmowyEnum TypUmowy { get { return (TypUmowyEnum)Wartosc(cmbTypUmowy); } set { Ustaw(cmbTypUmowy, value); } }
        /// <summary>
        /// The setter moves all three pickers through UstawMiesiac, while the getter reads only the
        /// absence picker.
        /// </summary>
        public RokMiesiac RokMiesiacAbsencji { get { return new RokMiesiac(dtpAbsencji.Value); } set { UstawMiesiac(value); } }
        /// <summary>
        /// Has no setter; it changes only through the user or through the RokMiesiacAbsencji
        /// setter.
        /// </summary>
        public RokMiesiac RokMiesiacRozlizceniaAbsencji { get { return new RokMiesiac(dtpLpAbsencji.Value); } }
        public RokMiesiac RokMiesiacRozliczeniaZasilku { get { return new RokMiesiac(dtpLpZasilku.Value); } }

        /// <summary>Miesiąc absencji, a za nim (do zmiany) miesiące list płac.</summary>
        private void UstawMiesiac(RokMiesiac rm)
        {
            // The day is fixed to 1. A month outside 1..12 (for example 0) makes the DateTime
            // constructor throw ArgumentOutOfRangeException.
            DateTime d = new DateTime(rm.Rok, rm.Miesiac, 1);
            dtpAbsencji.Value = d;
            // Both payroll-list months start equal to the absence month, and the user can still
            // move them before confirming.
            dtpLpAbsencji.Value = d;
            dtpLpZasilku.Value = d;
        }
    }
}
