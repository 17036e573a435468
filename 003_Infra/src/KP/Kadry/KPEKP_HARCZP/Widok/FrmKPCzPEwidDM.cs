// Okno dopisania / zmiany jednego wpisu ewidencji czasu pracy umowy (KPCzPEwid) z karty czasu pracy
// (UCEwidencjaCzasuPracy; brakowało w częściach): dzień miesiąca, rodzaj godzin, numer zmiany, godzina rozpoczęcia
// i zakończenia (gg.mm; zakończenie nie później niż rozpoczęcie - następnego dnia) i przelicznik czasu wolnego.
// Czas pracy, kalendarz dnia, godziny nocne i niedzielno-świąteczne okno wylicza jak wpisy z harmonogramu;
// zapisuje wołający (Wartosc po OK).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Dialog that edits one time-record entry: the setter of Wartosc loads its fields into the
    /// controls, and OK computes the derived fields and writes everything back into that object, or
    /// into a new one for the contract in UmowaId.
    /// </summary>
    public class FrmKPCzPEwidDM : Form
    {
        private readonly Uprawnienia upr;
        private readonly NumericUpDown dzien = new NumericUpDown { Name = "dzien", Minimum = 1, Maximum = 31, Location = new Point(160, 12), Width = 60 };
        private readonly ComboBox rodzajGodzin = new ComboBox { Name = "rodzajGodzin", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 40), Width = 170 };
        /// <summary>
        /// One character at most; an empty box is stored as null on OK.
        /// </summary>
        private readonly TextBox nrZmiany = new TextBox { Name = "nrZmiany", MaxLength = 1, Text = "1", Location = new Point(160, 68), Width = 30 };
        /// <summary>
        /// Start and end times are entered as gg.mm decimals (hours before the point, minutes after
        /// it), from 0 up to 23.59.
        /// </summary>
        private readonly NumericUpDown godzRozp = Godzina("godzRozp", 96);
        private readonly NumericUpDown godzZak = Godzina("godzZak", 124);
        /// <summary>
        /// Free-time multiplier from 0 to 2 in steps of 0.5.
        /// </summary>
        private readonly NumericUpDown przelicznik = new NumericUpDown { Name = "przelicznik", DecimalPlaces = 1, Maximum = 2, Increment = 0.5m, Location = new Point(160, 152), Width = 60 };
        private KPCzPEwid wartosc;

        /// <summary>
        /// The first column holds the code whose first character is stored in rodzajGodzin, and the
        /// second holds the text shown; combo indexes match row indexes.
        /// </summary>
        private static readonly string[,] RodzajeGodzin = { { "0", "0 - podstawowe" }, { "1", "1 - nadl. płatne" }, { "2", "2 - nadl. za wolne" }, { "3", "3 - gotowość" } };

        private static NumericUpDown Godzina(string nazwa, int y)
        {
            return new NumericUpDown { Name = nazwa, DecimalPlaces = 2, Maximum = 23.59m, Increment = 0.30m, Location = new Point(160, y), Width = 70 };
        }

        public FrmKPCzPEwidDM(Uprawnienia upr)
        {
            this.upr = upr;
            Name = "FrmKPCzPEwidDM";
            Text = "Ewidencja czasu pracy";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(350, 225);
            string[] etykiety = { "dzień miesiąca", "rodzaj godzin", "nr zmiany", "godzina rozpoczęcia", "godzina zakończenia", "przelicznik czasu wolnego" };
            for (int i = 0; i < etykiety.Length; i++)
                Controls.Add(new Label { Text = etykiety[i], AutoSize = true, Location = new Point(12, 15 + i * 28) });
            for (int i = 0; i < RodzajeGodzin.GetLength(0); i++)
                rodzajGodzin.Items.Add(RodzajeGodzin[i, 1]);
            rodzajGodzin.SelectedIndex = 0;
            Button ok = new Button { Name = "buttonOK", Text = "&OK", Location = new Point(174, 188), Size = new Size(75, 23) };
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(255, 188), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            Controls.AddRange(new Control[] { dzien, rodzajGodzin, nrZmiany, godzRozp, godzZak, przelicznik, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        public RokMiesiac RokMiesiac { get; set; }

        public int DzienPoczatkowy
        {
            get { return (int)dzien.Value; }
            // Values are clamped to the control's range, so 0 becomes 1 and 40 becomes 31 instead
            // of throwing.
            set { dzien.Value = Math.Max(dzien.Minimum, Math.Min(dzien.Maximum, value)); }
        }

        public UmowaIdentyfikator UmowaId { get; set; }

        /// <summary>Wpis do zmiany (pola okna z niego) albo - po OK - wpis z wartościami okna.</summary>
        public KPCzPEwid Wartosc
        {
            get { return wartosc; }
            set
            {
                wartosc = value;
                if (value == null) return;
                // A code not found in RodzajeGodzin leaves the current selection; missing times
                // and multiplier become 0 and values above a control's maximum are cut to it.
                if (value.dataDD.HasValue) DzienPoczatkowy = value.dataDD.Value.Day;
                for (int i = 0; i < RodzajeGodzin.GetLength(0); i++)
                    if (value.rodzajGodzin.HasValue && RodzajeGodzin[i, 0] == value.rodzajGodzin.Value.ToString()) rodzajGodzin.SelectedIndex = i;
                nrZmiany.Text = value.nrZmiany.HasValue ? value.nrZmiany.Value.ToString() : "";
                godzRozp.Value = Math.Min(godzRozp.Maximum, value.godzRozpPracy ?? 0);
                godzZak.Value = Math.Min(godzZak.Maximum, value.godzZakPracy ?? 0);
                przelicznik.Value = Math.Min(przelicznik.Maximum, value.przelicznikCzasuWolnego ?? 0);
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // The day limit is narrowed to the real month length before the day is read, and
            // lowering Maximum pulls Value down with it, so day 31 in a 30-day month becomes 30.
            dzien.Maximum = DateTime.DaysInMonth(RokMiesiac.Rok, RokMiesiac.Miesiac);
            DateTime dataDD = RokMiesiac.PoczatekMiesiaca.AddDays((int)dzien.Value - 1);
            DateTime rozp = dataDD.Add(WymiarCzasuHMS.FromInfraSqlHM(godzRozp.Value));
            DateTime zak = dataDD.Add(WymiarCzasuHMS.FromInfraSqlHM(godzZak.Value));
            // An end not later than the start means the next day: 22.00 to 6.00 gives 22:00 on the
            // day and 06:00 on the following day, 8 hours in total.
            if (zak <= rozp) zak = zak.AddDays(1);
            PrzedzialCzasu okres = new PrzedzialCzasu(rozp, zak);
            // The contract's work calendar on that day is required; without it a warning is shown
            // and the dialog stays open with Wartosc unchanged.
            DSAbsencje.KPKHPRow kal = IoC.DajObiekt<ICntrlAbsencje>().KPJakiKalPrac(UmowaId, dataDD);
            if (kal == null || kal.IsKalendarzNull())
            {
                OknaDialogowe.WarningSzablon("Umowa nie ma kalendarza pracy w dniu " + dataDD.ToShortDateString() + ".", Text);
                return;
            }
            ICntrlHarmonogramy harm = IoC.DajObiekt<ICntrlHarmonogramy>();
            // A new entry gets the contract's keys, while an entry loaded through Wartosc is
            // updated in place.
            if (wartosc == null)
                wartosc = new KPCzPEwid { nrEwid = UmowaId.NrEwid, typUmowy = UmowaId.TypUmowy.DajKod()[0], nrUmowy = UmowaId.NrUmowy, liczycDodZmianowy = false };
            // Only the first character of the chosen code is stored.
            wartosc.rodzajGodzin = RodzajeGodzin[rodzajGodzin.SelectedIndex, 0][0];
            wartosc.dataDD = dataDD;
            wartosc.nrKal = kal.Kalendarz;
            // The start and end dates differ for an overnight entry.
            wartosc.dataRozpPracy = rozp.Date;
            wartosc.dataZakPracy = zak.Date;
            wartosc.godzRozpPracy = godzRozp.Value;
            wartosc.godzZakPracy = godzZak.Value;
            wartosc.nrZmiany = nrZmiany.Text.Trim().Length > 0 ? nrZmiany.Text.Trim()[0] : (char?)null;
            // Work time is the length of the interval, converted to gg.mm: 8 hours 30 minutes
            // becomes 8.30.
            wartosc.czasPracy = new WymiarCzasuHMS(zak - rozp).InfraSqlHM;
            // Night hours depend on the contract, and Sunday and holiday hours on the day's
            // calendar; both use the whole interval, including any part on the next day.
            wartosc.godzNocne = harm.WyliczGodzinyNocne(UmowaId, okres).InfraSqlHM;
            wartosc.godzSwiatNiedz = harm.WyliczGodzinySwiatINiedziel((short)kal.Kalendarz, okres).InfraSqlHM;
            wartosc.przelicznikCzasuWolnego = przelicznik.Value;
            // The day type is chosen from the work time just computed and the date, so this step
            // has to come after czasPracy.
            wartosc.rodzajDnia = harm.UstalRodzajDniaDlaHarmonogramow(wartosc.czasPracy.Value, dataDD);
            wartosc.dataCzas = DateTime.Now;
            // The result is only set here, so the caller saves Wartosc only after OK; Cancel or
            // Esc leaves the entry as it was before any changes on OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
