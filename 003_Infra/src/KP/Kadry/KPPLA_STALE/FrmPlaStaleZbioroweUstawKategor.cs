// Akcja zbiorowa kartoteki składników stałych: wpisanie kategorii składnikom bez kategorii (FrmWyborOsobKPPLA;
// okno brakowało w częściach). Zapis robi CntrlKPPla.ZmienZbiorowoWartosciStaleWpiszKategorie; okno podaje liczbę
// zmienionych składników.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPPLA_STALE
{
    /// <summary>
    /// The dialog only collects parameters; the OK click runs the controller update and reports how
    /// many components it changed.
    /// </summary>
    public class FrmPlaStaleZbioroweUstawKategor : OknoParametrowKPPLA
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPPla cntrl;
        private readonly ComboBox cmbGrupaUmow = Lista(TypUmowyOPraceEnum.PODSTAWOWE, "Podstawowe", TypUmowyOPraceEnum.DODATKOWE, "Dodatkowe");
        private readonly TextBox txtSkladnik = new TextBox { Name = "txtSkladnik" };
        /// <summary>
        /// Its value is passed as the third argument, the day that limits which components are
        /// taken, as the label "od dnia do" states.
        /// </summary>
        private readonly DateTimePicker dtpData = new DateTimePicker { Name = "dtpData", Format = DateTimePickerFormat.Short };
        private readonly TextBox txtKategoria = new TextBox { Name = "txtKategoria" };
        /// <summary>
        /// The date from which the new category applies, passed separately from the selection date
        /// above.
        /// </summary>
        private readonly DateTimePicker dtpDataZmiany = new DateTimePicker { Name = "dtpDataZmiany", Format = DateTimePickerFormat.Short };
        private readonly NumericUpDown nudWartosc = new NumericUpDown { Name = "nudWartosc", DecimalPlaces = 2, Maximum = 99999999 };

        public FrmPlaStaleZbioroweUstawKategor(Uprawnienia upr, CntrlKPPla cntrl) : base("Składniki stałe - wpisanie kategorii")
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Dodaj("Grupa umów", cmbGrupaUmow);
            Dodaj("Składnik", txtSkladnik);
            Dodaj("Składniki od dnia do", dtpData).Value = DateTime.Today;
            Dodaj("Kategoria", txtKategoria);
            Dodaj("Data zmiany kategorii", dtpDataZmiany).Value = DateTime.Today;
            Dodaj("Wartość od daty zmiany", nudWartosc);
            // The count returned by the controller is shown as it comes, so 0 means no component
            // matched the conditions.
            btnOK.Click += delegate
            {
                // Both dates are cut to their date part, so the time of day never affects the
                // selection or the change date.
                int ile = cntrl.ZmienZbiorowoWartosciStaleWpiszKategorie((TypUmowyOPraceEnum)Wartosc(cmbGrupaUmow), txtSkladnik.Text.Trim(), dtpData.Value.Date,
                    txtKategoria.Text.Trim(), dtpDataZmiany.Value.Date, nudWartosc.Value);
                MessageBox.Show(this, "Zmienionych składników: " + ile, Text);
            };
        }
    }
}
