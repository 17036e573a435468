// Akcja zbiorowa kartoteki składników stałych: dopisanie składnika wszystkim aktywnym umowom grupy albo zmiana
// jego wartości stałej z poprzedniej na nową od daty (FrmWyborOsobKPPLA; okno brakowało w częściach). Zapis robi
// kontroler: CntrlKPPla.DopiszZbiorowoSkladnikiStaleKPPlaStale / ZmienZbiorowoWartosciStaleKPPlaStale.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    /// <summary>
    /// One dialog serves both bulk actions; the OK click calls the controller with the field
    /// values, and the controller does all the writing.
    /// </summary>
    public class FrmPlaStaleZbioroweDM : OknoParametrowKPPLA
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPPla cntrl;
        /// <summary>
        /// The action is stored as a bool: true adds the component, false changes its fixed value,
        /// and Wykonaj branches on this value.
        /// </summary>
        private readonly ComboBox cmbAkcja = Lista(true, "Dopisanie składnika", false, "Zmiana wartości stałej");
        private readonly ComboBox cmbGrupaUmow = Lista(TypUmowyOPraceEnum.PODSTAWOWE, "Podstawowe", TypUmowyOPraceEnum.DODATKOWE, "Dodatkowe");
        private readonly TextBox txtSkladnik = new TextBox { Name = "txtSkladnik" };
        private readonly DateTimePicker dtpData = new DateTimePicker { Name = "dtpData", Format = DateTimePickerFormat.Short };
        private readonly TextBox txtKategoria = new TextBox { Name = "txtKategoria" };
        /// <summary>
        /// Only the add branch uses the by-table flag; the change branch ignores it.
        /// </summary>
        private readonly CheckBox chkWgTabeli = new CheckBox { Name = "chkWgTabeli" };
        private readonly TextBox txtWaluta = new TextBox { Name = "txtWaluta" };
        /// <summary>
        /// Only the change branch uses the previous value, as the amount to be replaced by
        /// nudWartosc.
        /// </summary>
        private readonly NumericUpDown nudPoprzednia = new NumericUpDown { Name = "nudPoprzednia", DecimalPlaces = 2, Maximum = 99999999 };
        private readonly NumericUpDown nudWartosc = new NumericUpDown { Name = "nudWartosc", DecimalPlaces = 2, Maximum = 99999999 };

        public FrmPlaStaleZbioroweDM(Uprawnienia upr, CntrlKPPla cntrl) : base("Składniki stałe - dopisanie / zmiana wartości")
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Dodaj("Akcja", cmbAkcja);
            Dodaj("Grupa umów", cmbGrupaUmow);
            Dodaj("Składnik", txtSkladnik);
            Dodaj("Od dnia", dtpData).Value = DateTime.Today;
            Dodaj("Kategoria", txtKategoria);
            Dodaj("Wartość wg tabeli", chkWgTabeli);
            Dodaj("Waluta", txtWaluta);
            Dodaj("Poprzednia wartość (zmiana)", nudPoprzednia);
            Dodaj("Wartość", nudWartosc);
            // Wykonaj runs on each OK click with no field checks here, so an empty component is
            // passed on as an empty string.
            btnOK.Click += delegate { Wykonaj(); };
        }

        /// <summary>
        /// Texts are trimmed and the date is cut to its date part in both branches, and nudWartosc
        /// goes to the controller as the new value either way.
        /// </summary>
        private void Wykonaj()
        {
            if ((bool)Wartosc(cmbAkcja))
                cntrl.DopiszZbiorowoSkladnikiStaleKPPlaStale((TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow), txtSkladnik.Text.Trim(), dtpData.Value.Date,
                    txtKategoria.Text.Trim(), chkWgTabeli.Checked, txtWaluta.Text.Trim(), nudWartosc.Value);
            else
                cntrl.ZmienZbiorowoWartosciStaleKPPlaStale((TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow), txtSkladnik.Text.Trim(), dtpData.Value.Date,
                    txtKategoria.Text.Trim(), txtWaluta.Text.Trim(), nudPoprzednia.Value, nudWartosc.Value);
        }
    }
}
