// Warunki wydruku kartotek zarobkowych (CntrlKPPla.KPPLA_WYPLATY_AkcjeZbiorowe_DRUK; okno brakowało w częściach):
// raport płacowy R4 (kolumny wydruku), rejestr (W - wszystkie, P - umowy o pracę, C - cywilnoprawne), okres
// zestawienia i sumowanie (kody WarunkiWydruku); układ wydruku jak w oknie raportów płacowych;
// OK przekazuje warunki raportu płacowego do CntrlKPPla.KPPLA_WYPLATY_AkcjeZbiorowe_DRUK_Wykonaj.
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.RaportyPlacowe;

namespace Infra.KP.Kadry.KPPLA_ZAROBKI
{
    /// <summary>
    /// OK builds a WarunkiWydruku from the chosen report's layout, overwrites the register, period
    /// and summing fields, and hands it to the controller.
    /// </summary>
    public class FrmPlaZarobkiDruk : OknoParametrowKPPLA
    {
        private readonly CntrlKPPla cntrl;
        /// <summary>
        /// The char code of the selected register goes straight into RejestrLp.
        /// </summary>
        private readonly ComboBox cmbRejestr = Lista('W', "Wszystkie umowy", 'P', "Umowy o pracę", 'C', "Umowy cywilnoprawne");
        /// <summary>
        /// The period defaults to the whole current year, 1 January to 31 December.
        /// </summary>
        private readonly DateTimePicker dtpOd = new DateTimePicker { Name = "dtpOd", Format = DateTimePickerFormat.Short, Value = new DateTime(DateTime.Today.Year, 1, 1) };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Name = "dtpDo", Format = DateTimePickerFormat.Short, Value = new DateTime(DateTime.Today.Year, 12, 31) };
        private readonly ComboBox cmbSumowanie = Lista('O', "Obrachunkowo", 'D', "Daty wypłaty", 'N', "Należnego miesiąca");
        private readonly ComboBox cmbRaport;

        public FrmPlaZarobkiDruk(Uprawnienia upr, CntrlKPPla cntrl) : base("Kartoteka zarobkowa - wydruk")
        {
            this.cntrl = cntrl;
            var raporty = new RaportyOZatrudnionych.DSRaportyWykaz();
            CntrlRaportyPlacowe.DajUchwyt(upr).DajDaneWykaz(raporty);
            // SelectMany turns each report row into a value and label pair for Lista; for example,
            // report 12 titled "Lista" gives 12 and "12 Lista".
            cmbRaport = Dodaj("Raport płacowy", Lista(raporty.KPRaportyTytuly.SelectMany(r => new object[] { r.NrRaportu, r.NrRaportu + " " + r["TytulRaportu"] }).ToArray()));
            Dodaj("Rejestr", cmbRejestr);
            Dodaj("Okres od", dtpOd);
            Dodaj("Okres do", dtpDo);
            Dodaj("Sumowanie", cmbSumowanie);
            btnOK.Click += delegate
            {
                // The layout comes from the selected report number, and layout 0 is asked for if
                // Wartosc gives null; the fields set below replace those of the layout.
                WarunkiWydruku w = FrmRaportyPlacoweWykaz.Uklad((int?)Wartosc(cmbRaport) ?? 0);
                w.RejestrLp = (char)Wartosc(cmbRejestr);
                w.OkresZestawieniaOd = dtpOd.Value.Date;
                w.OkresZestawieniaDo = dtpDo.Value.Date;
                w.SumowanieWg = (char)Wartosc(cmbSumowanie);
                // This dialog is passed as the owner for whatever the controller shows next.
                cntrl.KPPLA_WYPLATY_AkcjeZbiorowe_DRUK_Wykonaj(w, this);
            };
        }
    }
}
