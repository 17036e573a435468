// Okno warunków wydruków bilansu czasu pracy i bilansu godzin nadliczbowych za wolne: brakowało w
// częściach; wołane przez KPEKP_HARCZP.Widok.CntrlMenu. Bilanse okresu z CntrlHarmonogramy
// (DajDaneOBilansieCzasuPracyWydruk), wydruk RptWariantZbiorczy albo RptBilansGodzNadl.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    /// <summary>
    /// Conditions window shared by two printouts: each Pokaz method sets godzinyNadliczbowe and the
    /// title before opening the window modally, and Drukuj later uses that flag to choose the
    /// report, so one instance can serve either printout; both paths read the chosen conditions
    /// through Parametry and the balances through Wczytaj.
    /// </summary>
    public class FrmWydrukBilansu : Form
    {
        /// <summary>
        /// Rights handed on to the report object created in Drukuj.
        /// </summary>
        private readonly Uprawnienia upr;
        private readonly ComboBox cmbKalendarz = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 12, Width = 250 };
        private readonly DateTimePicker dtpOd = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 130, Top = 40, Width = 110 };
        private readonly DateTimePicker dtpDo = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 250, Top = 40, Width = 110 };
        private readonly ComboBox cmbGrupa = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 68, Width = 250 };
        private readonly ComboBox cmbStatus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 96, Width = 250 };
        private readonly ComboBox cmbWariant = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 124, Width = 250 };
        private readonly ComboBox cmbPoziom = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 152, Width = 250 };
        /// <summary>
        /// False by default; true selects RptBilansGodzNadl in Drukuj, false selects
        /// RptWariantZbiorczy.
        /// </summary>
        private bool godzinyNadliczbowe;

        /// <summary>Bilanse czasu pracy okresu po ostatnim wydruku.</summary>
        public DSHarmonogramy.KPCzPBilansDataTable Dane { get; private set; }

        public FrmWydrukBilansu(Uprawnienia upr)
        {
            this.upr = upr;
            Width = 410;
            Height = 250;
            StartPosition = FormStartPosition.CenterScreen;
            DateTime dzis = DateTime.Today;
            dtpOd.Value = new DateTime(dzis.Year, dzis.Month, 1);
            // The first day of the current month plus one month is the first day of the next
            // month, and minus one day is the last day of the current month, so a 30-day month
            // gives the 1st to the 30th.
            dtpDo.Value = dtpOd.Value.AddMonths(1).AddDays(-1);
            // Only the index counts: Parametry maps index 0 to Podstawowa and any other index to
            // Dodatkowa, so these texts are display only.
            cmbGrupa.Items.AddRange(new object[] { "P - umowy podstawowe", "D - umowy dodatkowe" });
            cmbStatus.Items.AddRange(new object[] { StatusUmowyEnum.Wszystkie, StatusUmowyEnum.Realizacja, StatusUmowyEnum.Zakończona });
            cmbWariant.Items.AddRange(new object[] { WariantRaportuEnum.Imienny, WariantRaportuEnum.Statystyczny });
            cmbPoziom.Items.AddRange(new object[] { PoziomSumEnum.Ogolem, PoziomSumEnum.WgKomorek });
            // Selects P, Wszystkie, Imienny and Ogolem, so the casts of SelectedItem in Parametry
            // have a value from the start.
            cmbGrupa.SelectedIndex = cmbStatus.SelectedIndex = cmbWariant.SelectedIndex = cmbPoziom.SelectedIndex = 0;
            // Opisy wartości jak na wydruku bilansu i w raportach zatrudnienia (ToString daje nazwy zastępcze tej samej wartości: "Passive", "TylkoSumyCalosciowe").
            cmbStatus.FormattingEnabled = cmbWariant.FormattingEnabled = cmbPoziom.FormattingEnabled = true;
            // The Format handlers change only the shown text; SelectedItem stays the enum value
            // that Parametry casts.
            cmbStatus.Format += (s, e) => e.Value = ((StatusUmowyEnum)e.ListItem).DajOpis();
            cmbWariant.Format += (s, e) => e.Value = Infra.KP.RaportyZatrudnienia.Model.PrzyjZwolRaportMiesiecznyWarunki.DajOpisSlowny((WariantRaportuEnum)e.ListItem);
            cmbPoziom.Format += (s, e) => e.Value = Infra.KP.RaportyZatrudnienia.Model.PrzyjZwolRaportMiesiecznyWarunki.DajOpisSlowny((PoziomSumEnum)e.ListItem);
            Button btnDrukuj = new Button { Text = "Drukuj", Left = 210, Top = 182, Width = 80 };
            // Its Cancel result closes the modal window, while Drukuj has no result, so the window
            // stays open and several printouts can be made in a row.
            Button btnZamknij = new Button { Text = "Zamknij", Left = 300, Top = 182, Width = 80, DialogResult = DialogResult.Cancel };
            btnDrukuj.Click += (s, e) => Drukuj();
            Controls.AddRange(new Control[] {
                new Label { Text = "Kalendarz", Left = 12, Top = 15, Width = 110 }, cmbKalendarz,
                new Label { Text = "Okres od - do", Left = 12, Top = 43, Width = 110 }, dtpOd, dtpDo,
                new Label { Text = "Grupa umów", Left = 12, Top = 71, Width = 110 }, cmbGrupa,
                new Label { Text = "Status osób", Left = 12, Top = 99, Width = 110 }, cmbStatus,
                new Label { Text = "Wariant", Left = 12, Top = 127, Width = 110 }, cmbWariant,
                new Label { Text = "Sumy", Left = 12, Top = 155, Width = 110 }, cmbPoziom, btnDrukuj, btnZamknij });
            // Lets the Escape key close the window like the Zamknij button.
            CancelButton = btnZamknij;
            // Each calendar row becomes an item whose Symbol is the calendar number as text,
            // parsed back to short in Parametry.
            foreach (DataRow r in KPSlKalen.DajWszystko(new DataSet()).Tables[0].Rows)
            {
                KPSlKalen k = KPSlKalen.DataRow2KPSlKalen(r);
                cmbKalendarz.Items.Add(new SymbolOpis(k.nrKal.ToString(), k.nazwaSkr));
            }
            // With no calendars nothing is selected, and Parametry then gives NrKal 0 and a null
            // Kalendarz.
            if (cmbKalendarz.Items.Count > 0)
                cmbKalendarz.SelectedIndex = 0;
        }

        /// <summary>Okno warunków wydruku bilansu czasu pracy w godzinach.</summary>
        public void PokazWydrukBilansuCzasuPracy()
        {
            godzinyNadliczbowe = false;
            Text = "Wydruk bilansu czasu pracy w godzinach";
            ShowDialog();
        }

        /// <summary>Okno warunków wydruku bilansu godzin nadliczbowych za wolne.</summary>
        public void PokazWydrukBilansuGodzNadlZaWolne()
        {
            godzinyNadliczbowe = true;
            Text = "Wydruk bilansu godzin nadliczbowych za wolne";
            ShowDialog();
        }

        /// <summary>Warunki wydruku wybrane w oknie.</summary>
        public ParametryWydrukuBilansu Parametry
        {
            // Builds a new object from the current state of the controls on each read, so later
            // changes in the window are reflected.
            get
            {
                // The as-cast gives null when nothing is selected, which the next line handles.
                SymbolOpis kal = cmbKalendarz.SelectedItem as SymbolOpis;
                return new ParametryWydrukuBilansu
                {
                    NrKal = kal == null ? (short)0 : short.Parse(kal.Symbol),
                    Kalendarz = kal,
                    OkresRaportu = new PrzedzialCzasu(dtpOd.Value.Date, dtpDo.Value.Date),
                    GrupaUmow = cmbGrupa.SelectedIndex == 0 ? TypUmowyOPraceEnum.Podstawowa : TypUmowyOPraceEnum.Dodatkowa,
                    StatusOsob = (StatusUmowyEnum)cmbStatus.SelectedItem,
                    WariantRaportu = (WariantRaportuEnum)cmbWariant.SelectedItem,
                    PoziomSum = (PoziomSumEnum)cmbPoziom.SelectedItem
                };
            }
        }

        /// <summary>Czyta bilanse okresu wg warunków okna.</summary>
        public ParametryWydrukuBilansu Wczytaj()
        {
            // Takes the conditions once so that the query and the returned parameters use the same
            // values.
            ParametryWydrukuBilansu parametry = Parametry;
            // A new empty table on each call replaces the previous Dane, so rows of an earlier
            // printout do not accumulate.
            Dane = new DSHarmonogramy().KPCzPBilans;
            // Only the period and the contract group reach the query; the calendar, status,
            // variant and sum level travel to the report inside parametry.
            IoC.DajObiekt<ICntrlHarmonogramy>().DajDaneOBilansieCzasuPracyWydruk(Dane, parametry.OkresRaportu, parametry.GrupaUmow);
            return parametry;
        }

        private void Drukuj()
        {
            // Reads the data again on each click, so conditions changed between printouts take
            // effect.
            ParametryWydrukuBilansu parametry = Wczytaj();
            // Both reports get the same parameters and table, along with this window.
            if (godzinyNadliczbowe)
                new RptBilansGodzNadl(upr).DrukujZPodgladem(parametry, Dane, this);
            else
                new RptWariantZbiorczy(upr).DrukujZPodgladem(parametry, Dane, this);
        }
    }
}
