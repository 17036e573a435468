// Okno warunków akcji grupowej na harmonogramach (miesiąc, kalendarz, grupa umów, komórki organizacyjne):
// brakowało w częściach; wołane przez KPEKP_HARCZP.Widok.CntrlMenu (otwarcie / zamknięcie harmonogramów
// za miesiąc), które czyta WybraneWarunki po zatwierdzeniu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Widok
{
    /// <summary>
    /// Collects a month, an optional or required calendar, a contract group and checked units into
    /// WybraneWarunki. The caller sets WymaganyKalendarz before showing the form, Load fills the
    /// lists, and Zatwierdz validates the choices and closes with OK.
    /// </summary>
    public class FrmWarunkiAkcjiGrupowej : Form
    {
        private readonly Uprawnienia upr;
        private readonly NumericUpDown nudRok = new NumericUpDown { Left = 130, Top = 12, Width = 70, Minimum = 1990, Maximum = 2100 };
        private readonly NumericUpDown nudMiesiac = new NumericUpDown { Left = 210, Top = 12, Width = 50, Minimum = 1, Maximum = 12 };
        private readonly ComboBox cmbKalendarz = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 40, Width = 250 };
        private readonly ComboBox cmbGrupa = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 68, Width = 250 };
        private readonly CheckedListBox clbKomorki = new CheckedListBox { Left = 130, Top = 96, Width = 250, Height = 150, CheckOnClick = true };
        /// <summary>
        /// Both lists run parallel to their controls: komorki[i] is the unit behind clbKomorki item
        /// i, and kalendarze[i] is the calendar number behind cmbKalendarz item i, including null
        /// for the all-calendars entry.
        /// </summary>
        private readonly List<KPSlKOrg> komorki = new List<KPSlKOrg>();
        private readonly List<int?> kalendarze = new List<int?>();

        /// <summary>Czy kalendarz musi być wybrany (bez niego okno nie przyjmie warunków).</summary>
        public bool WymaganyKalendarz { get; set; }

        /// <summary>Status miesięcy, na których działa akcja.</summary>
        public StatusMiesiacaEnum StatusMiesiecy { get; set; }

        /// <summary>Warunki przyjęte w oknie (null do zatwierdzenia).</summary>
        public WarunkiAkcjiGrupowej WybraneWarunki { get; private set; }

        public FrmWarunkiAkcjiGrupowej(Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Warunki akcji grupowej";
            Width = 410;
            Height = 330;
            StartPosition = FormStartPosition.CenterScreen;
            // The default is the current month.
            nudRok.Value = DateTime.Today.Year;
            nudMiesiac.Value = DateTime.Today.Month;
            // Zatwierdz maps index 0 to Podstawowa and any other index to Dodatkowa, so this item
            // order must match that mapping.
            cmbGrupa.Items.AddRange(new object[] { "P - umowy podstawowe", "D - umowy dodatkowe" });
            cmbGrupa.SelectedIndex = 0;
            Button btnOK = new Button { Text = "OK", Left = 210, Top = 255, Width = 80 };
            Button btnAnuluj = new Button { Text = "Anuluj", Left = 300, Top = 255, Width = 80, DialogResult = DialogResult.Cancel };
            // OK sets no DialogResult itself; Zatwierdz sets it only after both checks pass.
            btnOK.Click += (s, e) => Zatwierdz();
            Controls.AddRange(new Control[] {
                new Label { Text = "Rok / miesiąc", Left = 12, Top = 15, Width = 110 }, nudRok, nudMiesiac,
                new Label { Text = "Kalendarz", Left = 12, Top = 43, Width = 110 }, cmbKalendarz,
                new Label { Text = "Grupa umów", Left = 12, Top = 71, Width = 110 }, cmbGrupa,
                new Label { Text = "Komórki", Left = 12, Top = 99, Width = 110 }, clbKomorki, btnOK, btnAnuluj });
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            // The lists are filled on Load rather than in the constructor, so a WymaganyKalendarz
            // value set after construction but before the form is shown still decides whether the
            // all-calendars entry appears.
            Load += (s, e) => Wczytaj();
        }

        private void Wczytaj()
        {
            // The null entry is added at index 0 in both the combo box and kalendarze, so their
            // indices stay aligned.
            if (!WymaganyKalendarz)
            {
                cmbKalendarz.Items.Add("(wszystkie)");
                kalendarze.Add(null);
            }
            foreach (DataRow r in KPSlKalen.DajWszystko(new DataSet()).Tables[0].Rows)
            {
                KPSlKalen k = KPSlKalen.DataRow2KPSlKalen(r);
                cmbKalendarz.Items.Add(k.nrKal + " - " + k.nazwaSkr);
                kalendarze.Add(k.nrKal);
            }
            // With a required calendar and an empty dictionary nothing is selected, and Zatwierdz
            // then rejects the form.
            if (cmbKalendarz.Items.Count > 0)
                cmbKalendarz.SelectedIndex = 0;
            foreach (DataRow r in KPSlKOrg.DajObszarSlownika("XSK", new DataSet()).Tables[0].Rows)
            {
                KPSlKOrg k = KPSlKOrg.DataRow2KPSlKOrg(r);
                komorki.Add(k);
                // Every unit starts checked, so accepting the defaults selects all units.
                clbKomorki.Items.Add(k.kod + " - " + k.nazwaSkr, true);
            }
        }

        /// <summary>Przyjmuje warunki z okna; bez wymaganego kalendarza albo bez komórek zostaje otwarte z komunikatem.</summary>
        public bool Zatwierdz()
        {
            // SelectedIndex indexes the parallel list. For example, index 0 without a required
            // calendar gives null, meaning all calendars, which the next check rejects only when a
            // calendar is required.
            int? nrKal = cmbKalendarz.SelectedIndex < 0 ? null : kalendarze[cmbKalendarz.SelectedIndex];
            if (WymaganyKalendarz && !nrKal.HasValue)
            {
                OknaDialogowe.ErrorSzablon("Wybierz kalendarz.", Text);
                return false;
            }
            // CheckedIndices come in ascending order, so the chosen units keep their dictionary
            // order.
            List<KPSlKOrg> wybrane = clbKomorki.CheckedIndices.Cast<int>().Select(i => komorki[i]).ToList();
            if (wybrane.Count == 0)
            {
                OknaDialogowe.ErrorSzablon("Wybierz co najmniej jedną komórkę organizacyjną.", Text);
                return false;
            }
            // WybraneWarunki is assigned only here, after both checks, so it stays null after a
            // cancel or a rejected attempt.
            WybraneWarunki = new WarunkiAkcjiGrupowej
            {
                RokMiesiac = new RokMiesiac((int)nudRok.Value, (int)nudMiesiac.Value),
                NrKalendarza = nrKal,
                GrupaUmow = cmbGrupa.SelectedIndex == 0 ? TypUmowyOPraceEnum.Podstawowa : TypUmowyOPraceEnum.Dodatkowa,
                WybraneKomorki = wybrane
            };
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
