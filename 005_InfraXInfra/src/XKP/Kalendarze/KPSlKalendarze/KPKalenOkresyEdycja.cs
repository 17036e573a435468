// Okno edycji okresu normy kalendarza (KPKalenNorOkres): daty okresu w granicach, które wyznacza CtrlKPKalendarze
// (OtworzOknoOkresyEdycja: rok albo przerwa między sąsiednimi okresami), rodzaj normy, normy dobowe dni tygodnia
// i przerwa. Zwraca okres z wpisanymi wartościami albo null po Anuluj; zapisuje go wołający.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class KPKalenOkresyEdycja : Form
    {
        private readonly CtrlKPKalendarze refCtrlKPKalendarze = null;
        /// <summary>
        /// The period passed to OtworzOkno; the OK click writes the window's values straight into
        /// this object.
        /// </summary>
        private KPKalenNorOkres refKPKalenNorOkres = null;
        private DateTimePicker okresOdDate;
        private DateTimePicker okresDoDate;
        private CheckBox podstawowaCheck;
        /// <summary>
        /// Index 0..6 maps to nD1..nD7 and to the values 1..7 of DniTygodniaEnum, in the order
        /// given by DniTygodniaPLList.
        /// </summary>
        private NumericUpDown[] normyDobowe = new NumericUpDown[7];
        private NumericUpDown przerwaNumeric;
        private Button buttonOK;
        private Button buttonAnuluj;

        public KPKalenOkresyEdycja(CtrlKPKalendarze ctrlkpkalendarze)
        {
            refCtrlKPKalendarze = ctrlkpkalendarze;
            InitializeComponent();
            buttonOK.Click += new EventHandler(buttonOK_Click);
        }

        private void InitializeComponent()
        {
            this.Name = "KPKalenOkresyEdycja";
            this.Text = "Okres normy kalendarza";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 330);
            Etykieta("okres od", 12, 15);
            okresOdDate = new DateTimePicker { Name = "okresOdDate", Format = DateTimePickerFormat.Short, Location = new Point(150, 12), Width = 160 };
            Etykieta("okres do", 12, 42);
            okresDoDate = new DateTimePicker { Name = "okresDoDate", Format = DateTimePickerFormat.Short, Location = new Point(150, 39), Width = 160 };
            podstawowaCheck = new CheckBox { Name = "podstawowaCheck", Text = "norma dobowa podstawowa", Location = new Point(12, 66), Width = 300 };
            this.Controls.AddRange(new Control[] { okresOdDate, okresDoDate, podstawowaCheck });
            int i = 0;
            foreach (DniTygodniaPL dzien in new DniTygodniaPLList())
            {
                Etykieta("norma dobowa - " + dzien.Opis, 12, 97 + i * 25);
                normyDobowe[i] = Liczba("normaND" + (i + 1).ToString(), 97 + i * 25 - 3);
                i++;
            }
            Etykieta("godziny przerw", 12, 97 + 7 * 25);
            przerwaNumeric = Liczba("przerwaNumeric", 97 + 7 * 25 - 3);
            buttonOK = new Button { Name = "buttonOK", Text = "&OK", Location = new Point(154, 295), Size = new Size(75, 23) };
            buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(235, 295), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { buttonOK, buttonAnuluj });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonAnuluj;
        }

        private void Etykieta(string tekst, int x, int y)
        {
            this.Controls.Add(new Label { Text = tekst, Location = new Point(x, y), AutoSize = true });
        }

        private NumericUpDown Liczba(string nazwa, int y)
        {
            // Hours from the default minimum of 0 up to 24, with two decimals and a step of 0.5.
            NumericUpDown n = new NumericUpDown { Name = nazwa, DecimalPlaces = 2, Maximum = 24, Increment = 0.5m, Location = new Point(230, y), Width = 80 };
            this.Controls.Add(n);
            return n;
        }

        /// <summary>
        /// Pokazuje okres do edycji w granicach dodnia-doDnia; nowy okres (bez norm) dostaje normy dobowe wg norm roku kalendarza.
        /// Zwraca okres z wartościami okna albo null po Anuluj.
        /// </summary>
        public KPKalenNorOkres OtworzOkno(DateTime dodnia, DateTime doDnia, KPKalenNorOkres kpkalennorokres, IWin32Window owner)
        {
            refKPKalenNorOkres = kpkalennorokres;
            // A period with no number (okresNormy < 1) whose seven daily norms sum to zero is
            // treated as new. Its norms are filled from the year norms when those exist. It is
            // marked as the basic norm even when no year norms are found.
            if (kpkalennorokres.okresNormy < 1 && kpkalennorokres.nD1 + kpkalennorokres.nD2 + kpkalennorokres.nD3 + kpkalennorokres.nD4 + kpkalennorokres.nD5 + kpkalennorokres.nD6 + kpkalennorokres.nD7 == 0)
            {
                KPKalenNorRok normyRoku = refCtrlKPKalendarze.WyszukajNormyRok(kpkalennorokres.rok, kpkalennorokres.nrKal);
                if (normyRoku != null)
                    kpkalennorokres.UstawNormyDobowe(normyRoku.srNorDobPelnyWym, normyRoku.wolnyDT);
                kpkalennorokres.czyNDPodstawowa = true;
            }
            // The limits are widened before Value is set, so the new value cannot clash with
            // limits left from an earlier opening.
            okresOdDate.MinDate = okresDoDate.MinDate = DateTimePicker.MinimumDateTime;
            okresOdDate.MaxDate = okresDoDate.MaxDate = DateTimePicker.MaximumDateTime;
            // A stored date inside dodnia..doDnia is kept; otherwise the boundary is used. For
            // example, a new period whose start lies outside the range starts on dodnia and ends
            // on doDnia.
            okresOdDate.Value = kpkalennorokres.okresNOd >= dodnia && kpkalennorokres.okresNOd <= doDnia ? kpkalennorokres.okresNOd : dodnia;
            okresDoDate.Value = kpkalennorokres.okresNDo >= dodnia && kpkalennorokres.okresNDo <= doDnia ? kpkalennorokres.okresNDo : doDnia;
            // The limits then hold both dates within the range the controller allowed.
            okresOdDate.MinDate = okresDoDate.MinDate = dodnia;
            okresOdDate.MaxDate = okresDoDate.MaxDate = doDnia;
            podstawowaCheck.Checked = kpkalennorokres.czyNDPodstawowa;
            for (int i = 0; i < 7; i++)
                normyDobowe[i].Value = Math.Min(normyDobowe[i].Maximum, kpkalennorokres.NormaDobowa_DzienTygodnia((DniTygodniaEnum)(i + 1)));
            przerwaNumeric.Value = Math.Min(przerwaNumeric.Maximum, kpkalennorokres.ilGodzPrzerw);
            // Returns the same object that was passed in, changed in place. After Anuluj it
            // returns null, but any defaults set by the new-period branch remain on the object.
            return this.ShowDialog(owner) == DialogResult.OK ? refKPKalenNorOkres : null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An end date before the start date is refused and the window stays open. Equal dates
            // pass, which gives a one-day period.
            if (okresDoDate.Value.Date < okresOdDate.Value.Date)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP033("- OKRES NORMY: DATA KOŃCA PRZED DATĄ POCZĄTKU"));
                return;
            }
            // Only the date part is stored. Nothing is saved here; the caller writes the returned
            // period.
            refKPKalenNorOkres.okresNOd = okresOdDate.Value.Date;
            refKPKalenNorOkres.okresNDo = okresDoDate.Value.Date;
            refKPKalenNorOkres.czyNDPodstawowa = podstawowaCheck.Checked;
            refKPKalenNorOkres.nD1 = normyDobowe[0].Value;
            refKPKalenNorOkres.nD2 = normyDobowe[1].Value;
            refKPKalenNorOkres.nD3 = normyDobowe[2].Value;
            refKPKalenNorOkres.nD4 = normyDobowe[3].Value;
            refKPKalenNorOkres.nD5 = normyDobowe[4].Value;
            refKPKalenNorOkres.nD6 = normyDobowe[5].Value;
            refKPKalenNorOkres.nD7 = normyDobowe[6].Value;
            refKPKalenNorOkres.ilGodzPrzerw = przerwaNumeric.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
