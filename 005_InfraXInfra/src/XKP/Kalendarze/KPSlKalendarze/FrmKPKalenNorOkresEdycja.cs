// Okno uzupełnienia godzin okresów normy kalendarza (KPKalenNorOkres): godziny rozpoczęcia 1. zmiany i pory nocnej
// podanych okresów jednego kalendarza. Otwiera je karta czasu pracy (UCEwidencjaCzasuPracy), gdy okresom
// nachodzącym na miesiąc brak tych godzin; OK zapisuje godziny wszystkich okresów, Anuluj nic nie zapisuje.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public class FrmKPKalenNorOkresEdycja : Form
    {
        /// <summary>Dzień, na którym zapisywane są same godziny (jak w KPKalenNorOkres).</summary>
        private static readonly DateTime DzienGodzin = new DateTime(1900, 1, 1);
        /// <summary>
        /// Permissions of the current user; their Login is stamped as the operator on every period
        /// saved by OK.
        /// </summary>
        private readonly Uprawnienia upr;
        /// <summary>
        /// Holds only the periods that were found; entry i here matches picker i in godziny1Zm and
        /// godzinyNoc, because the constructor loop fills all three lists together.
        /// </summary>
        private readonly List<KPKalenNorOkres> okresy = new List<KPKalenNorOkres>();
        private readonly List<DateTimePicker> godziny1Zm = new List<DateTimePicker>();
        private readonly List<DateTimePicker> godzinyNoc = new List<DateTimePicker>();

        /// <summary>
        /// Builds one row per identifier in normy whose period loads for kalendarz nrKal, so the
        /// rows can be fewer than normy. Rows start at y = 32 and step 28 pixels. For three periods
        /// the rows sit at 32, 60 and 88, y ends at 116, the buttons sit at 126 and the client
        /// height is 161.
        /// </summary>
        public FrmKPKalenNorOkresEdycja(Uprawnienia upr, KPKanelNorOkresIdentyfikator[] normy, short nrKal)
        {
            this.upr = upr;
            Name = "FrmKPKalenNorOkresEdycja";
            Text = "Godziny rozpoczęcia zmiany i pory nocnej";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "okres normy", AutoSize = true, Location = new Point(12, 10) });
            Controls.Add(new Label { Text = "rozpoczęcie 1. zmiany", AutoSize = true, Location = new Point(200, 10) });
            Controls.Add(new Label { Text = "rozpoczęcie pory nocnej", AutoSize = true, Location = new Point(340, 10) });
            int y = 32;
            foreach (KPKanelNorOkresIdentyfikator id in normy)
            {
                KPKalenNorOkres okres = KPKalenNorOkres.DajObiekt(nrKal, id.Rok, id.OkresNormy);
                // A missing period gets no row and no list entry, which keeps the three lists
                // aligned by index.
                if (okres == null) continue;
                okresy.Add(okres);
                Controls.Add(new Label { Text = okres.okresNOd.ToShortDateString() + " - " + okres.okresNDo.ToShortDateString(), AutoSize = true, Location = new Point(12, y + 3) });
                // The name is built from okresy.Count after the Add, so picker names are numbered
                // from 1.
                godziny1Zm.Add(Godzina("godzRozp1Zm" + okresy.Count, 200, y, okres.gRoz1Zm));
                godzinyNoc.Add(Godzina("godzRozpNoc" + okresy.Count, 340, y, okres.grozNoc));
                y += 28;
            }
            Button ok = new Button { Name = "buttonOK", Text = "&OK", Location = new Point(300, y + 10), Size = new Size(75, 23) };
            // Anuluj closes through its DialogResult alone and never reaches the code that saves,
            // so the periods keep their stored hours.
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(385, y + 10), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            Controls.AddRange(new Control[] { ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
            // The height follows the last row: 45 pixels below y leaves room for the buttons
            // placed at y + 10.
            ClientSize = new Size(480, y + 45);
        }

        /// <summary>Godzina rozpoczęcia 1. zmiany musi być podana (pole bez zaznaczenia nie przejdzie OK).</summary>
        public bool WymaganaGodzinaRozp1Zm { get; set; }

        /// <summary>Godzina rozpoczęcia pory nocnej musi być podana.</summary>
        public bool WymaganaGodzinaRozpNoc { get; set; }

        /// <summary>
        /// Creates a checkable HH:mm picker. A stored value later than XKPConst.DataMinimalna
        /// counts as given: the box is ticked and its time of day is shown. Otherwise the box is
        /// unticked and the picker shows 00:00. The value always lies on DzienGodzin, so only its
        /// time part carries meaning.
        /// </summary>
        private DateTimePicker Godzina(string nazwa, int x, int y, DateTime wartosc)
        {
            DateTimePicker p = new DateTimePicker { Name = nazwa, Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, ShowCheckBox = true, Location = new Point(x, y), Width = 100 };
            bool jest = wartosc > XKPConst.DataMinimalna;
            p.Value = DzienGodzin.Add(jest ? wartosc.TimeOfDay : TimeSpan.Zero);
            p.Checked = jest;
            Controls.Add(p);
            return p;
        }

        /// <summary>
        /// Works in two passes. Every row is validated first, so nothing is saved when any row
        /// lacks a required hour. Only then is each period written.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < okresy.Count; i++)
            {
                // Each required hour must be ticked in every row; an unticked picker counts as not
                // given, whatever time it shows.
                if ((WymaganaGodzinaRozp1Zm && !godziny1Zm[i].Checked) || (WymaganaGodzinaRozpNoc && !godzinyNoc[i].Checked))
                {
                    // The warning keeps the dialog open, so the user can fill in the hours and
                    // press OK again.
                    Standardy.OknaDialogowe.WarningSzablon("Podaj godzinę rozpoczęcia 1. zmiany i pory nocnej w każdym okresie.", Text, this);
                    return;
                }
            }
            for (int i = 0; i < okresy.Count; i++)
            {
                // A ticked picker stores its time on DzienGodzin; for example 06:30 becomes
                // 1900-01-01 06:30. An unticked picker stores XKPConst.DataZerowa.
                okresy[i].gRoz1Zm = godziny1Zm[i].Checked ? DzienGodzin.Add(godziny1Zm[i].Value.TimeOfDay) : XKPConst.DataZerowa;
                okresy[i].grozNoc = godzinyNoc[i].Checked ? DzienGodzin.Add(godzinyNoc[i].Value.TimeOfDay) : XKPConst.DataZerowa;
                okresy[i].oper = upr.Login;
                okresy[i].dataCzas = DateTime.Now;
                // Each period is saved on its own call, after the operator and the time of change
                // have been set on it.
                okresy[i].Modyfikuj();
            }
            // An OK result tells the opening window that the hours of all shown periods were
            // written.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
