/*
 * A modal dialog changes the day type of one calendar date and saves it through the calendar
 * controller. OtworzOkno stores the edited record and its norm period in fields, builds the
 * day-type list and shows the dialog. The combo handler reads the stored holiday to show or hide
 * the holiday panel. The OK handler writes the chosen type and nominal hours back to the record
 * and asks the controller to persist it. Editing needs the constructor that takes the controller,
 * because the holiday lookup and the save both go through it.
 */
using System;
using System.Windows.Forms;
using Infra.XInfra.XKPSlowniki;
using Infra.Standardy;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKP.Kalendarze.KPSlKalendarze
{
    public partial class KPKalenDatyEdycja : Form
    {
        #region Pola klasy 

        private readonly string NazwaObiektuEdycji = "DZIEŃ KALENDARZA";
        /// <summary>
        /// Stays null with the parameterless constructor, which also attaches no OK or combo
        /// handlers.
        /// </summary>
        private readonly CtrlKPKalendarze refCtrlKPKalendarze = null;
        /// <summary>
        /// Set only when the date has a holiday row and its norm day type starts with the holiday
        /// symbol; otherwise null.
        /// </summary>
        private XSwieta swieto = null;
        private RodzajDniaList rodzajdnialist = null;
        private KPKalenDaty refKPKalenDaty = null;
        private KPKalenNorOkres refKPKalenNorOkres = null;

        #endregion Pola klasy

        #region Konstruktory

        public KPKalenDatyEdycja()
        {
            InitializeComponent();
        }

        /// <summary>
        /// KPKalenDatyEdycja
        /// </summary>
        /// <param name="ctrlkpkalendarze">Ctrl slownika</param>
        public KPKalenDatyEdycja(CtrlKPKalendarze ctrlkpkalendarze)
        {
            InitializeComponent();

            this.Text = "Edycja wybranego dnia kalendarza.";
            this.refCtrlKPKalendarze = ctrlkpkalendarze;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            rodzajdniaCombo.SelectedValueChanged += new EventHandler(rodzajdniaCombo_SelectedValueChanged);
            this.infraFormExtender.ExtendForm();
        }

        private void rodzajdniaCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            // A null or empty value, as during rebinding, leaves the panel as it is.
            if (rodzajdniaCombo.SelectedValue == null 
                || rodzajdniaCombo.SelectedValue.ToString().Length < 1) return;

            // The holiday panel appears only when a holiday was loaded. Any other day type clears
            // and hides it.
            if (rodzajdniaCombo.SelectedValue.ToString()[0] == 'S')
            {
                if (this.swieto != null)
                {
                    nazwaswietaText.Text = swieto.nazwaSwieta;
                    opisswietaLabel.Text = this.swieto.obnizaWymCZP ? "obiża wymiar czasu pracy" : "";
                    groupboxSwieto.Visible = true;
                }
            }
            else
            {
                nazwaswietaText.Text="";
                opisswietaLabel.Text = "";
                groupboxSwieto.Visible = false;
            }
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            if (!InfraFormExtender.Validate(this)) return;
            // A null selection closes the dialog without changing or saving the record.
            if (rodzajdniaCombo.SelectedValue == null) { Close(); return; } 
            refKPKalenDaty.rodzajDnia = rodzajdniaCombo.SelectedValue.ToString();
            refKPKalenDaty.typZapisu = TypZapisu.ModyfUzytk.Symbol[0];
            // A working day takes the daily norm for its weekday from the norm period. Any other
            // type, or a missing norm period, sets zero hours.
            if (refKPKalenDaty.rodzajDnia == RodzajDnia.Roboczy.Symbol && refKPKalenNorOkres != null)
                refKPKalenDaty.godzNom = refKPKalenNorOkres.NormaDobowa_DzienTygodnia(XKPDate.DzienTygodnia(refKPKalenDaty.dataDD));
            else
                refKPKalenDaty.godzNom = default(decimal);
            refCtrlKPKalendarze.ZapamietanieDanychDataSet(refKPKalenDaty);
            // Saves the range dataDD to dataDD, so only this one date. On failure the dialog stays
            // open and shows a message.
            if (refCtrlKPKalendarze.ZapisanieKPKalenDatyDoBazy(refKPKalenDaty.nrKal, refKPKalenDaty.dataDD, refKPKalenDaty.dataDD))
                Close();
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020(NazwaObiektuEdycji));
        }

        #endregion Konstruktory

        #region Metody klasy

        public void OtworzOkno(KPKalenDaty kpkalendaty, KPKalenNorOkres kpkalennorokres, IWin32Window owner)
        {
            // A null record shows a message and the dialog is never shown.
            if (kpkalendaty == null) { OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP027(NazwaObiektuEdycji)); return; }

            refKPKalenDaty = kpkalendaty;
            refKPKalenNorOkres = kpkalennorokres;
            // The handler is detached while the selection is reset, so clearing it cannot toggle
            // the holiday panel.
            rodzajdniaCombo.SelectedValueChanged -= rodzajdniaCombo_SelectedValueChanged;
            rodzajdniaCombo.SelectedIndex = -1;
            rodzajdniaCombo.SelectedValueChanged += rodzajdniaCombo_SelectedValueChanged;

            rodzajdnialist = RodzajDniaList.RodzajDniaListNRW(rodzajdnialist);
            KPKALENDDataSet.XSwietaRow swietarow = refCtrlKPKalendarze.RefKPKALENDDataSet.XSwieta.FindByDataDD(kpkalendaty.dataDD);
            // The length check keeps an empty norm day type from failing on index 0. The holiday's
            // own type is inserted at position 2 of the list.
            if (swietarow != null && kpkalendaty.rodzajDniaNorma.Length >= 1 && kpkalendaty.rodzajDniaNorma[0] == RodzajDnia.Swieto.Symbol[0])
            {
                this.swieto = XSwieta.DataRow2XSwieta(swietarow);   
                rodzajdnialist.Insert(2, RodzajDnia.RodzajDniaSymbol(swieto.rodzajSwieta));
            }
            else
                this.swieto = null;
            dataInfraDate.Value = kpkalendaty.dataDD;
            // Items cannot be cleared while the combo is data-bound, so DataSource is set to null
            // first.
            rodzajdniaCombo.DataSource = null;
            rodzajdniaCombo.Items.Clear();
            rodzajdniaCombo.DataSource = rodzajdnialist; 
            rodzajdniaCombo.DisplayMember = "Opis";  
            rodzajdniaCombo.ValueMember = "Symbol";
            // Setting this after the members are bound lets the re-attached handler match the
            // holiday panel to the stored day type.
            rodzajdniaCombo.SelectedValue = kpkalendaty.rodzajDnia; 
            this.ShowDialog(owner);

        }

        #endregion Metody klasy
    }
}
