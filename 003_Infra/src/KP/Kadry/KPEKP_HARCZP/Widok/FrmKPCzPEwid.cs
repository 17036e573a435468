// Okno karty (ewidencji) czasu pracy osoby za miesiąc (CntrlFrmKPCzPEwid; brakowało w częściach): okno wybranej osoby
// z miesiącem, umową zaproponowaną przez kontroler (do wyboru z umów osoby w okresie i grupie wyboru umów od kontrolera),
// widokiem ewidencji umowy w miesiącu (UCEwidencjaCzasuPracy: zapisy DSHarmonogramy.KPCzPEwid z przyciskami otwarcia /
// zamknięcia miesiąca, dopisania, zmiany, usunięcia, odbioru wolnego i wydruku) i wskaźnikami; po wczytaniu danych
// zgłasza kontrolerowi OdswiezonoDane, po zmianie miesiąca - ZmianaRokMiesiac.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Window for a person's monthly time card; the month picker and the contract list in the top
    /// bar decide which records the embedded UCEwidencjaCzasuPracy shows, and the controller is
    /// told about reloads and month changes.
    /// </summary>
    public class FrmKPCzPEwid : OknoWybranaOsobaXKOP
    {
        private readonly CntrlFrmKPCzPEwid cntrl;
        private readonly Uprawnienia upr;
        /// <summary>
        /// The embedded view does not refresh itself; this form sets its contract and month and
        /// then calls its refresh in OdswiezDane.
        /// </summary>
        private readonly UCEwidencjaCzasuPracy ucEwidencja = new UCEwidencjaCzasuPracy { Name = "ucEwidencja", Dock = DockStyle.Fill, AutoodswiezanieDanych = false };
        private readonly DateTimePicker dtpMiesiac = new DateTimePicker { Name = "dtpMiesiac", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", Width = 90 };
        private readonly ComboBox cmbUmowa = new ComboBox { Name = "cmbUmowa", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly Label lblKomunikat = new Label { Name = "lblKomunikat", AutoSize = true, ForeColor = Color.Firebrick };
        private readonly Label lblWskazniki = new Label { Name = "lblWskazniki", AutoSize = true };
        private KrotkieDaneUmowy wybranaUmowa;
        /// <summary>
        /// autoodswiezanie controls whether changing the month or the contract reloads data, and
        /// ustawianieUmowy is true only while the contract list is being refilled, so the selection
        /// handler ignores those changes.
        /// </summary>
        private bool autoodswiezanie = true, ustawianieUmowy;

        public FrmKPCzPEwid(CntrlFrmKPCzPEwid cntrl, Uprawnienia upr) : base(cntrl)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            Text = "Karta czasu pracy";
            FlowLayoutPanel pasek = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, WrapContents = false };
            pasek.Controls.AddRange(new Control[] { new Label { Text = "Miesiąc", AutoSize = true, Margin = new Padding(3, 8, 3, 3) }, dtpMiesiac, cmbUmowa, lblKomunikat });
            // okno na szerokość widoku ewidencji: jego przyciski, zakotwiczone z prawej, nie wychodzą za lewą krawędź
            ClientSize = new Size(Math.Max(ClientSize.Width, ucEwidencja.Width + 16), ClientSize.Height);
            ucEwidencja.Uprawnienia = upr;
            // Each reload inside the view is passed on to the controller.
            ucEwidencja.OdswiezonoDane += delegate { cntrl.OdswiezonoDane(); };
            panelFormularz.Controls.Add(ucEwidencja);
            panelFormularz.Controls.Add(pasek);
            panelFormularz.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 24, Controls = { lblWskazniki } });
            // Only a month change made while automatic refresh is on notifies the controller and
            // then reloads, in that order; the WybranyRokMiesiac setter turns the flag off to
            // change the month without either.
            dtpMiesiac.ValueChanged += delegate { if (autoodswiezanie) { cntrl.ZmianaRokMiesiac(); OdswiezDane(); } };
            // Umowa wybrana przez użytkownika: ewidencja tej umowy w miesiącu.
            cmbUmowa.SelectedIndexChanged += delegate
            {
                // Refilling the list and a cleared selection (index -1) are skipped; each list
                // item is a DataRowView whose "Umowa" column holds the contract.
                if (ustawianieUmowy || cmbUmowa.SelectedIndex < 0) return;
                wybranaUmowa = (KrotkieDaneUmowy)((DataRowView)cmbUmowa.SelectedItem)["Umowa"];
                lblKomunikat.Text = "";
                OdswiezDane();
            };
        }

        /// <summary>
        /// Order matters: the controller prepares the view first, then the person's data is loaded,
        /// and only then the window is shown, or activated if it is already open.
        /// </summary>
        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            cntrl.InicjalizujWidok();
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate();
            else Show(oknowywolujace);
        }

        /// <summary>
        /// The base class loads the person first, then the controller fills its data set, and the
        /// card is refreshed last.
        /// </summary>
        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            cntrl.WczytanieDanychWybranejOsobyDataSet();
            OdswiezDane();
        }

        public bool AutoodswiezanieDanych { get { return autoodswiezanie; } set { autoodswiezanie = value; } }

        public RokMiesiac? WybranyRokMiesiac
        {
            // The getter always returns the picker's month, so the nullable value is never empty.
            get { return new RokMiesiac(dtpMiesiac.Value); }
            set
            {
                // Null leaves the month as it is; automatic refresh is turned off only while the
                // picker is set, so setting the month from code neither notifies the controller
                // nor reloads, and the previous flag is then restored.
                if (!value.HasValue) return;
                bool a = autoodswiezanie;
                autoodswiezanie = false;
                dtpMiesiac.Value = value.Value.PoczatekMiesiaca;
                autoodswiezanie = a;
            }
        }

        public PrzedzialCzasu OkresWyboruUmow { get; set; }
        public TypUmowyOPraceEnum TypUmowyOPRaceWyboruUmow { get; set; }

        public KrotkieDaneUmowy WybranaUmowa
        {
            get { return wybranaUmowa; }
            set
            {
                // The field is set before the list is refilled, and the refill runs with
                // ustawianieUmowy set so the selection handler cannot overwrite it. The list is
                // built from WybranaOsoba's contracts for OkresWyboruUmow and the type set above,
                // with the new value passed in as well.
                wybranaUmowa = value;
                ustawianieUmowy = true;
                FrmHarCzP.WypelnijUmowy(cmbUmowa, WybranaOsoba, OkresWyboruUmow, TypUmowyOPRaceWyboruUmow, value);
                ustawianieUmowy = false;
                lblKomunikat.Text = "";
                if (autoodswiezanie) OdswiezDane();
            }
        }

        public DSHarmonogramy.KPCzPEwidDataTable DataTable { get { return ucEwidencja.DataTable; } }

        public DSHarmonogramy.KPCzPEwidRow WybranyWierszEwidencji { get { return ucEwidencja.WybranyWiersz; } }

        /// <summary>Zapisy ewidencji wybranej umowy w wybranym miesiącu (widok ewidencji; po odświeżeniu kontroler liczy wskaźniki).</summary>
        public void OdswiezDane()
        {
            // The view gets the current contract and month before its refresh, so it reloads what
            // this form shows; the contract may be null after UstawOsobe.
            ucEwidencja.Umowa = wybranaUmowa;
            ucEwidencja.RokMiesiac = WybranyRokMiesiac.Value;
            ucEwidencja.OdswiezDane();
        }

        public void WybierzWierszZDnia(DateTime dzien)
        {
            // Only the date is passed, so the time of day has no effect on which row is selected.
            ucEwidencja.WybierzWierszZDnia(dzien.Date);
        }

        public void UstawOsobe()
        {
            // Clearing the contract refills the list for the current person and, when automatic
            // refresh is on, reloads the card.
            WybranaUmowa = null;
        }

        public void UstawWskazniki(WskaznikiHarmonogramu wsk)
        {
            // Null clears the label; hours are shown with two decimals, for example 160 hours as
            // 160.00.
            lblWskazniki.Text = wsk == null ? "" : string.Format("Dni robocze {0} (norma {1}), godziny {2:0.00} (norma {3:0.00}), absencje {4:0.00} h",
                wsk.DniRobocze, wsk.DniRobNorma, wsk.GodzRobocze, wsk.GodzRobNorma, wsk.GodzAbsencji);
        }

        /// <summary>
        /// Both messages use the same label, which is cleared again when a contract is chosen or
        /// set.
        /// </summary>
        public void UstawKomunikatBrakUmowKryteria() { lblKomunikat.Text = "Osoba nie ma umowy spełniającej kryteria w wybranym miesiącu."; }
        public void UstawKomunikatBrakUmow() { lblKomunikat.Text = "Osoba nie ma umowy."; }
    }
}
