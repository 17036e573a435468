// Okno warunków początkowych kartoteki zasiłkowej (FrmWyborOsobKPPLA; brakowało w częściach): typ i grupa umów.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    public class FrmPlaZasilkiWarPocz : OknoParametrowKPPLA
    {
        /// <summary>
        /// Arguments alternate value and caption, and the TypUmowy getter casts the selected value
        /// back to TypUmowyEnum.
        /// </summary>
        private readonly ComboBox cmbTypUmowy = Lista(TypUmowyEnum.UMOWA, "Umowy o pracę", TypUmowyEnum.UmowaZlecenie, "Umowy zlecenia", TypUmowyEnum.Inne, "Inne cywilnoprawne");
        /// <summary>
        /// Lists only the two groups of employment contracts. GrupaUmow casts the selected value
        /// back to TypUmowyOPraceEnum, so only that enum may appear here.
        /// </summary>
        private readonly ComboBox cmbGrupaUmow = Lista(TypUmowyOPraceEnum.PODSTAWOWE, "Podstawowe", TypUmowyOPraceEnum.DODATKOWE, "Dodatkowe");

        public FrmPlaZasilkiWarPocz(Uprawnienia upr) : base("Kartoteka zasiłkowa - warunki początkowe")
        {
            Dodaj("Typ umowy", cmbTypUmowy);
            Dodaj("Grupa umów", cmbGrupaUmow);
        }

        /// <summary>
        /// The setter selects the item whose value matches; the getter depends on the list holding
        /// only TypUmowyEnum values.
        /// </summary>
        public TypUmowyEnum TypUmowy { get { return (TypUmowyEnum)Wartosc(cmbTypUmowy); } set { Ustaw(cmbTypUmowy, value); } }
        public TypUmowyOPraceEnum GrupaUmow { get { return (TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow); } set { Ustaw(cmbGrupaUmow, value); } }
    }
}
