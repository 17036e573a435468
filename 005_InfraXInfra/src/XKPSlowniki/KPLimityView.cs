// Okno (kontrolka) tablicy progów KPLimityView: progi miesięczne (siatka lewa) albo roczne (siatka prawa)
// jednej tablicy limitów KP ze zbioru danych kontrolera CtrlKPLimity, z przyciskami Dopisz, Zmień i Usuń
// (okno progu KPLimityViewDopiszP). Jego główna część brakowała w części (są KPLimityView_CollectionHelper.cs
// i okna, które go używają: SlLimityWartosci, KPLimityViewDopiszP); tu tylko to, czego one używają, i rodzaje
// widoku, według których CtrlKPLimity zapisuje wiersz tablicy limitów albo tablicy progresywnej.
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKPSlowniki
{
    public partial class KPLimityView : Form
    {
        /// <summary>Widok tablicy: limity (DopiszLimit) albo progi progresywne (DopiszProgres, kategoria = Lp).</summary>
        public enum WidokKontrolkiEnum { TablicaLimitow, TablicaProgres }

        /// <summary>Dane zdarzenia zmiany numeru tablicy KP przez użytkownika (obsługuje je okno kalendarzy KPSlKalendarze).</summary>
        public class UserChangedNrTablicyKPEventArgs : System.EventArgs { }

        /// <summary>Progi obsługiwane w oknie: miesięczne (siatka lewa) albo roczne (siatka prawa).</summary>
        public enum TrybObslugiKPLimityEnum { OMiesieczne, ORoczne }

        /// <summary>Numer tablicy (nagłówek KPLimityNaglowki), której progi okno pokazuje.</summary>
        public ProstySlownikKontrolka nrtablicyProstySlownik;
        public GroupBox groupboxTablicaLimitow;
        private C1TrueDBGrid teTrueDBGridLewa, teTrueDBGridPrawa;
        private readonly BindingSource kplimitymcCollectionBindingSource = new BindingSource(), kplimityrokCollectionBindingSource = new BindingSource();
        private Panel panelPrzyciski;
        private Button buttonDopisz, buttonZmien, buttonUsun;

        private CtrlKPLimity refCtrl;
        private TrybObslugiKPLimityEnum trybObslugi = TrybObslugiKPLimityEnum.OMiesieczne;
        private KPLimityMcCollection kplimitymcCollection, kplimitymcCollectionFiltered;
        private KPLimityRokCollection kplimityrokCollection, kplimityrokCollectionFiltered;
        private bool readOnly;

        public KPLimityView()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            SuspendLayout();
            nrtablicyProstySlownik = new ProstySlownikKontrolka { Name = "nrtablicyProstySlownik", Location = new Point(12, 18), Size = new Size(360, 20),
                KlasaDziedzinowa = typeof(KPLimityNaglowki).FullName, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            groupboxTablicaLimitow = new GroupBox { Name = "groupboxTablicaLimitow", Dock = DockStyle.Top, Height = 48, Text = "Tablica" };
            groupboxTablicaLimitow.Controls.Add(nrtablicyProstySlownik);
            teTrueDBGridLewa = new C1TrueDBGrid { Name = "teTrueDBGridLewa", Dock = DockStyle.Fill, MultiSelect = MultiSelectEnum.Extended };
            teTrueDBGridPrawa = new C1TrueDBGrid { Name = "teTrueDBGridPrawa", Dock = DockStyle.Fill, MultiSelect = MultiSelectEnum.Extended, Visible = false };
            // kolumny siatek z nagłówkami (bez pól "indeks" i "NrTablicyKP" listy progów), zachowane przy powiązaniu
            teTrueDBGridLewa.PropBag = Kolumny("MinMc", "MaxMc");
            teTrueDBGridPrawa.PropBag = Kolumny("MinRok", "MaxRok");
            teTrueDBGridLewa.SetDataBinding(kplimitymcCollectionBindingSource, "", true);
            teTrueDBGridPrawa.SetDataBinding(kplimityrokCollectionBindingSource, "", true);
            panelPrzyciski = new Panel { Name = "panelPrzyciski", Dock = DockStyle.Bottom, Height = 34 };
            buttonDopisz = Przycisk("Dopisz", 96, (s, e) => Dopisz());
            buttonZmien = Przycisk("Zmień", 184, (s, e) => Zmien());
            buttonUsun = Przycisk("Usuń", 272, (s, e) => Usun());
            Controls.Add(teTrueDBGridLewa);
            Controls.Add(teTrueDBGridPrawa);
            Controls.Add(panelPrzyciski);
            Controls.Add(groupboxTablicaLimitow);
            ResumeLayout(false);
        }

        /// <summary>
        /// Okno osadzone w oknie nadrzędnym (SlLimityWartosci) pokazuje się, gdy ono się pokaże: pokazane wcześniej
        /// byłoby jednym z okien, które okno modalne wyłącza na czas swojej pracy.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form okno = Parent as Form ?? (Parent == null ? null : Parent.FindForm());
            if (okno != null) okno.Shown += (s, a) => Show();
        }

        private static string Kolumny(string min, string max)
        {
            return "<Blob><DataCols><C1DataColumn DataField=\"DataZmiany\" Caption=\"Data zmiany\" /><C1DataColumn DataField=\"Lp\" Caption=\"Lp\" />"
                + "<C1DataColumn DataField=\"Stopa\" Caption=\"Stopa\" /><C1DataColumn DataField=\"" + min + "\" Caption=\"Minimum\" />"
                + "<C1DataColumn DataField=\"" + max + "\" Caption=\"Maksimum\" /><C1DataColumn DataField=\"PozostaleLimity\" Caption=\"Pozostałe limity\" /></DataCols></Blob>";
        }

        private Button Przycisk(string tekst, int x, EventHandler klik)
        {
            Button b = new Button { Name = "button" + tekst, Text = tekst, Location = new Point(x, 4), Size = new Size(84, 26) };
            b.Click += klik;
            panelPrzyciski.Controls.Add(b);
            return b;
        }

        /// <summary>Kontroler tablic limitów, z którego zbioru danych okno bierze progi i który je zapisuje.</summary>
        public CtrlKPLimity RefCtrlKPLimity { get { return refCtrl; } }

        /// <summary>Numer pokazywanej tablicy (null - wszystkie).</summary>
        public int? NrTablicyKP { get; set; }

        /// <summary>Tylko przegląd: bez przycisków Dopisz, Zmień, Usuń.</summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; panelPrzyciski.Visible = !value; }
        }

        /// <summary>Pokazuje progi miesięczne tablicy o numerze z pola numeru.</summary>
        public void UstawLimityMC(CtrlKPLimity ctrl) { Ustaw(ctrl, TrybObslugiKPLimityEnum.OMiesieczne); }

        /// <summary>Pokazuje progi roczne tablicy o numerze z pola numeru.</summary>
        public void UstawLimityROK(CtrlKPLimity ctrl) { Ustaw(ctrl, TrybObslugiKPLimityEnum.ORoczne); }

        private void Ustaw(CtrlKPLimity ctrl, TrybObslugiKPLimityEnum tryb)
        {
            refCtrl = ctrl;
            trybObslugi = tryb;
            int nr;
            NrTablicyKP = int.TryParse(nrtablicyProstySlownik.Text, out nr) ? nr : (int?)null;
            teTrueDBGridLewa.Visible = tryb == TrybObslugiKPLimityEnum.OMiesieczne;
            teTrueDBGridPrawa.Visible = tryb == TrybObslugiKPLimityEnum.ORoczne;
            Odswiez();
        }

        /// <summary>Buduje kolekcje progów od nowa ze zbioru danych i pokazuje progi tablicy (od najnowszej daty zmiany).</summary>
        private void Odswiez()
        {
            PrepareKPLimityCollections();
            string filtr = NrTablicyKP.HasValue ? "NrTablicyKP=" + NrTablicyKP.Value : null;
            foreach (BindingSource bs in new[] { kplimitymcCollectionBindingSource, kplimityrokCollectionBindingSource })
            {
                if (bs.DataSource == null) continue;
                bs.Filter = null;
                bs.Filter = filtr;
                bs.Sort = "DataZmiany DESC, Lp";
            }
        }

        private bool Miesieczne { get { return trybObslugi == TrybObslugiKPLimityEnum.OMiesieczne; } }

        private void Dopisz()
        {
            if (refCtrl == null || !NrTablicyKP.HasValue) return;
            using (KPLimityViewDopiszP okno = new KPLimityViewDopiszP(this))
            {
                // data zmiany DateTime.MinValue: okno proponuje dzisiejszą
                if (Miesieczne)
                {
                    KPLimityMc nowy = okno.OtworzMiesieczneDoEdycji(new KPLimityMc(NrTablicyKP.Value) { dataZmiany = DateTime.MinValue }, TrybPracyDopiszModyfikujEnum.Dopisz, this);
                    if (nowy != null && nowy.lp > 0) refCtrl.KPSlLimityDataSet.KPLimityMcDataZmiany.DopiszJesliBrakuje(nowy);
                }
                else
                {
                    KPLimityRok nowy = okno.OtworzRoczneDoEdycji(new KPLimityRok { nrTablicyKP = NrTablicyKP.Value, dataZmiany = DateTime.MinValue }, TrybPracyDopiszModyfikujEnum.Dopisz, this);
                    if (nowy != null && nowy.lp > 0) refCtrl.KPSlLimityDataSet.KPLimityRokDataZmiany.DopiszJesliBrakuje(nowy);
                }
            }
            Odswiez();
        }

        private void Zmien()
        {
            if (refCtrl == null || Macierz_TrybZbieraniaRekordow(true) != TrybZbieraniaRekordow.Zaznaczone) return;
            using (KPLimityViewDopiszP okno = new KPLimityViewDopiszP(this))
            {
                if (Miesieczne)
                {
                    KPLimityMcCollection wybrane = Macierz_ZaznaczoneObiekty_KPLimityMcCollection();
                    if (wybrane == null || wybrane.Count == 0) return;
                    okno.OtworzMiesieczneDoEdycji(wybrane[0], TrybPracyDopiszModyfikujEnum.Modyfikuj, this);
                }
                else
                {
                    KPLimityRokCollection wybrane = Macierz_ZaznaczoneObiekty_KPLimityRokCollection();
                    if (wybrane == null || wybrane.Count == 0) return;
                    okno.OtworzRoczneDoEdycji(wybrane[0], TrybPracyDopiszModyfikujEnum.Modyfikuj, this);
                }
            }
            Odswiez();
        }

        private void Usun()
        {
            if (refCtrl == null || Macierz_TrybZbieraniaRekordow(true) != TrybZbieraniaRekordow.Zaznaczone) return;
            if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            bool udane = true;
            if (Miesieczne)
            {
                KPLimityMcCollection wybrane = Macierz_ZaznaczoneObiekty_KPLimityMcCollection();
                if (wybrane != null) foreach (KPLimityMc l in wybrane) udane &= refCtrl.UsuniecieZapisu(l, this);
            }
            else
            {
                KPLimityRokCollection wybrane = Macierz_ZaznaczoneObiekty_KPLimityRokCollection();
                if (wybrane != null) foreach (KPLimityRok l in wybrane) udane &= refCtrl.UsuniecieZapisu(l, this);
            }
            if (!udane) OknaDialogowe.UsuniecieNiePowiodloSie(this);
            Odswiez();
        }
    }
}
