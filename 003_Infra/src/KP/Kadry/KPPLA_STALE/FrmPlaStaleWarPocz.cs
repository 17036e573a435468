// Okno warunków początkowych kartoteki składników stałych (wołane z FrmWyborOsobKPPLA; brakowało w częściach):
// typ umowy, grupa umów i opcjonalnie jeden składnik, którym kartoteka się ogranicza.
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    /// <summary>
    /// Holds no logic of its own: it maps the two combo boxes and the text box to typed properties
    /// read after the dialog closes.
    /// </summary>
    public class FrmPlaStaleWarPocz : OknoParametrowKPPLA
    {
        private readonly Uprawnienia upr;
        /// <summary>
        /// Lista takes value and label pairs, and Wartosc returns the value of the selected entry,
        /// which TypUmowy casts back to TypUmowyEnum.
        /// </summary>
        private readonly ComboBox cmbTypUmowy = Lista(TypUmowyEnum.UMOWA, "Umowy o pracę", TypUmowyEnum.UmowaZlecenie, "Umowy zlecenia",
            TypUmowyEnum.UmowaODzielo, "Umowy o dzieło", TypUmowyEnum.Inne, "Inne cywilnoprawne");
        private readonly ComboBox cmbGrupaUmow = Lista(TypUmowyOPraceEnum.PODSTAWOWE, "Podstawowe", TypUmowyOPraceEnum.DODATKOWE, "Dodatkowe");
        private readonly TextBox txtSkladnik = new TextBox { Name = "txtSkladnik" };

        public FrmPlaStaleWarPocz(Uprawnienia upr) : base("Składniki stałe - warunki początkowe")
        {
            this.upr = upr;
            Dodaj("Typ umowy", cmbTypUmowy);
            Dodaj("Grupa umów", cmbGrupaUmow);
            Dodaj("Składnik (puste - wszystkie)", txtSkladnik);
        }

        public TypUmowyEnum TypUmowy { get { return (TypUmowyEnum)Wartosc(cmbTypUmowy); } set { Ustaw(cmbTypUmowy, value); } }
        public TypUmowyOPraceEnum GrupaUmow { get { return (TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow); } set { Ustaw(cmbGrupaUmow, value); } }
        /// <summary>
        /// Unlike the listing dialog, a blank entry here gives an empty string rather than null, so
        /// callers must test for "".
        /// </summary>
        public string WybranySkladnik { get { return txtSkladnik.Text.Trim(); } set { txtSkladnik.Text = value; } }
    }
}
