// Okno zakładki kartoteki osobowej z wykazem wierszy wybranej osoby (języki, niepełnosprawność, kursy, uprawnienia
// zawodowe, wykształcenie, inni pracodawcy, rodzina): okna FrmXKOPEWOS_* brakowały w częściach; każde pokazuje
// tabelę swojej zakładki z XKOPEWOSDataSet dla osoby wybranej w oknie (z przechodzeniem po osobach wybranych)
// i przekazuje dopisanie, zmianę, usunięcie i wydruk wiersza metodom swojego kontrolera zakładki.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>Okno zakładki kartoteki osobowej: siatka wierszy osoby i przyciski Dopisz, Zmień, Usuń, Drukuj.</summary>
    public abstract class FrmXKOPEWOSZakladka : OknoWybranaOsobaXKOP
    {
        protected readonly CtrlOknoWybranaOsobaXKOP ctrlZakladki;
        protected readonly BindingSource bdsZakladka = new BindingSource();
        protected readonly InfraFlexGrid gridZakladka = new InfraFlexGrid { Name = "gridZakladka", Dock = DockStyle.Fill };
        protected readonly ToolStrip toolZakladka = new ToolStrip { Name = "toolZakladka", Dock = DockStyle.Top };

        /// <summary>
        /// tabela may be null when a subclass binds its source later, as FrmXKOPEWOS_RODZINA does.
        /// </summary>
        protected FrmXKOPEWOSZakladka(CtrlOknoWybranaOsobaXKOP ctrl, string tytul, object tabela) : base(ctrl)
        {
            ctrlZakladki = ctrl;
            Text = tytul;
            bdsZakladka.DataSource = tabela;
            // The grid is bound through the BindingSource, so setting its Filter limits the rows
            // the grid shows.
            gridZakladka.SetDataBinding(bdsZakladka, null);
            Przycisk("btnDopisz", "Dopisz", delegate { Dopisz(); });
            // Zmień and Usuń do nothing without a current row, and deleting also needs
            // confirmation.
            Przycisk("btnZmien", "Zmień", delegate { DataRow r = BiezacyWiersz; if (r != null) Zmien(r); });
            Przycisk("btnUsun", "Usuń", delegate
            {
                DataRow r = BiezacyWiersz;
                if (r != null && OknaDialogowe.QuestionSzablon("Czy usunąć zaznaczony wiersz?", Text, this) == DialogResult.Yes) Usun(r);
            });
            Przycisk("btnDrukuj", "Drukuj", delegate { Drukuj(); });
            // The Fill grid is added before the Top toolbar, so the toolbar is docked first and
            // the grid takes the remaining space.
            panelFormularz.Controls.Add(gridZakladka);
            panelFormularz.Controls.Add(toolZakladka);
        }

        private void Przycisk(string nazwa, string tekst, Action akcja)
        {
            ToolStripButton b = new ToolStripButton(tekst) { Name = nazwa };
            b.Click += delegate
            {
                // The person's data is reloaded after every action that returns normally,
                // including print and cancelled dialogs. The error dialog is titled with the
                // button text.
                try { akcja(); WczytanieDanychWybranejOsoby(); }
                catch (BrakUprawnienException) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon(tekst, Text, this, ex); }
            };
            toolZakladka.Items.Add(b);
        }

        /// <summary>Siatka pokazuje pola okna edycji wiersza pod ich etykietami (pary pole, etykieta), inne kolumny ukryte.</summary>
        protected void Kolumny(string[] polaIEtykiety)
        {
            // All non-fixed columns are hidden first, and then only the listed fields are shown.
            for (int c = gridZakladka.Cols.Fixed; c < gridZakladka.Cols.Count; c++) gridZakladka.Cols[c].Visible = false;
            for (int i = 0; i + 1 < polaIEtykiety.Length; i += 2)
                for (int c = gridZakladka.Cols.Fixed; c < gridZakladka.Cols.Count; c++)
                    if (string.Equals(gridZakladka.Cols[c].Name, polaIEtykiety[i], StringComparison.OrdinalIgnoreCase))
                    {
                        gridZakladka.Cols[c].Caption = polaIEtykiety[i + 1];
                        gridZakladka.Cols[c].Visible = true;
                    }
        }

        /// <summary>Wiersz bieżący siatki; brak - null.</summary>
        protected DataRow BiezacyWiersz
        {
            // With no current item, for example when the filter leaves no rows, the result is
            // null.
            get { DataRowView v = bdsZakladka.Current as DataRowView; return v == null ? null : v.Row; }
        }

        /// <summary>Warunek wierszy wybranej osoby w tabeli zakładki.</summary>
        protected virtual string FiltrOsoby { get { return "NrEwid=" + WybranaOsoba.NrEwid; } }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            if (WybranaOsoba == null) return;
            // The data set is reloaded before the filter is set. The filter, for example
            // "NrEwid=123", then selects that person's rows.
            ctrlZakladki.WczytanieDanychWybranejOsobyDataSet();
            bdsZakladka.Filter = FiltrOsoby;
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate();
            else { Show(oknowywolujace); Activate(); } // aktywne nad oknem wyboru, jak Show na .NET (Mono pod menedżerem okien zostawia aktywne okno wyboru)
        }

        protected abstract void Dopisz();
        protected abstract void Zmien(DataRow wiersz);
        protected abstract void Usun(DataRow wiersz);
        protected abstract void Drukuj();
    }

    /// <summary>Języki obce osoby.</summary>
    public class FrmXKOPEWOS_JEZYKI : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_JEZYKI ctrl;
        /// <summary>
        /// Each subclass binds its table from EWOSDataSet and shows the columns listed in the
        /// matching _Dopisz window's Pola.
        /// </summary>
        public FrmXKOPEWOS_JEZYKI(CtrlXKOPEWOS_JEZYKI ctrl) : base(ctrl, "Kartoteka osobowa: JĘZYKI OBCE", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPKOPJezyki) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_JEZYKI_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPKOPJezyki.DataRow2KPKOPJezyki(w), this); }
        /// <summary>
        /// Rows are converted to domain objects before being passed to the controller, and deletion
        /// goes through UsunInt.
        /// </summary>
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPKOPJezyki.DataRow2KPKOPJezyki(w)); }
        /// <summary>
        /// Printing gets the grid and its BindingSource, so it works from the grid's visible
        /// columns and filtered rows.
        /// </summary>
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Okresy niepełnosprawności osoby.</summary>
    public class FrmXKOPEWOS_INWAL : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_INWAL ctrl;
        /// <summary>
        /// Same layout as the other tabs, bound to the KPKOPInwal table.
        /// </summary>
        public FrmXKOPEWOS_INWAL(CtrlXKOPEWOS_INWAL ctrl) : base(ctrl, "Kartoteka osobowa: NIEPEŁNOSPRAWNOŚĆ", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPKOPInwal) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_INWAL_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPKOPInwal.DataRow2KPKOPInwal(w), this); }
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPKOPInwal.DataRow2KPKOPInwal(w)); }
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Kursy i szkolenia osoby.</summary>
    public class FrmXKOPEWOS_KURSY : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_KURSY ctrl;
        /// <summary>
        /// Same layout, bound to KPKOPKursy.
        /// </summary>
        public FrmXKOPEWOS_KURSY(CtrlXKOPEWOS_KURSY ctrl) : base(ctrl, "Kartoteka osobowa: KURSY, SZKOLENIA", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPKOPKursy) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_KURSY_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPKOPKursy.DataRow2KPKOPKursy(w), this); }
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPKOPKursy.DataRow2KPKOPKursy(w)); }
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Uprawnienia zawodowe osoby.</summary>
    public class FrmXKOPEWOS_UPRZAWOD : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_UPRZAWOD ctrl;
        /// <summary>
        /// Same layout, bound to KPKOPUprZawod.
        /// </summary>
        public FrmXKOPEWOS_UPRZAWOD(CtrlXKOPEWOS_UPRZAWOD ctrl) : base(ctrl, "Kartoteka osobowa: UPRAWNIENIA ZAWODOWE", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPKOPUprZawod) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_UPRZAWOD_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPKOPUprZawod.DataRow2KPKOPUprZawod(w), this); }
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPKOPUprZawod.DataRow2KPKOPUprZawod(w)); }
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Wykształcenie osoby.</summary>
    public class FrmXKOPEWOS_WYKSZT : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_WYKSZT ctrl;
        /// <summary>
        /// Same layout, bound to KPKOPWykszt.
        /// </summary>
        public FrmXKOPEWOS_WYKSZT(CtrlXKOPEWOS_WYKSZT ctrl) : base(ctrl, "Kartoteka osobowa: WYKSZTAŁCENIE", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPKOPWykszt) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_WYKSZT_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPKOPWykszt.DataRow2KPKOPWykszt(w), this); }
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPKOPWykszt.DataRow2KPKOPWykszt(w)); }
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Okresy zatrudnienia osoby u innych pracodawców.</summary>
    public class FrmXKOPEWOS_OBCYPRAC : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_OBCYPRAC ctrl;
        /// <summary>
        /// Same layout, bound to KPObcyPrac.
        /// </summary>
        public FrmXKOPEWOS_OBCYPRAC(CtrlXKOPEWOS_OBCYPRAC ctrl) : base(ctrl, "Kartoteka osobowa: INNI PRACODAWCY", ctrl.CntrlXKOPEWOS.EWOSDataSet.KPObcyPrac) { this.ctrl = ctrl; Kolumny(FrmXKOPEWOS_OBCYPRAC_Dopisz.Pola); }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.KPObcyPrac.DataRow2KPObcyPrac(w), this); }
        protected override void Usun(DataRow w) { ctrl.UsunInt(KP.Dziedzinowa.KPObcyPrac.DataRow2KPObcyPrac(w)); }
        protected override void Drukuj() { ctrl.Drukuj(gridZakladka, bdsZakladka, this); }
    }

    /// <summary>Członkowie rodziny osoby (czytani z bazy przy każdym odświeżeniu).</summary>
    public class FrmXKOPEWOS_RODZINA : FrmXKOPEWOSZakladka
    {
        private readonly CtrlXKOPEWOS_RODZINA ctrl;
        /// <summary>
        /// The table is passed as null and bound on each reload instead.
        /// </summary>
        public FrmXKOPEWOS_RODZINA(CtrlXKOPEWOS_RODZINA ctrl, Uprawnienia upr) : base(ctrl, "Kartoteka osobowa: CZŁONKOWIE RODZINY", null) { this.ctrl = ctrl; }
        /// <summary>
        /// No filter: every row of ctrl.dsRodz.XKOPRodzina is shown.
        /// </summary>
        protected override string FiltrOsoby { get { return ""; } }
        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            // The source is set after the base reload on every refresh. Kolumny follows it, so
            // captions and visibility apply to the columns of the newly bound table.
            if (WybranaOsoba != null) { bdsZakladka.DataSource = ctrl.dsRodz.XKOPRodzina; Kolumny(FrmXKOPEWOS_RODZINA_Dopisz.Pola); }
        }
        protected override void Dopisz() { ctrl.Dopisz(this); }
        protected override void Zmien(DataRow w) { ctrl.Modyfikuj(KP.Dziedzinowa.XKOPRodzina.DataRow2XKOPRodzina(w), this); }
        /// <summary>
        /// Deletion here calls Usun rather than UsunInt.
        /// </summary>
        protected override void Usun(DataRow w) { ctrl.Usun(KP.Dziedzinowa.XKOPRodzina.DataRow2XKOPRodzina(w)); }
        /// <summary>
        /// Printing goes straight to a print preview of the grid, titled with the window text and
        /// owned by this window.
        /// </summary>
        protected override void Drukuj() { new DrukowanieGrida(gridZakladka, bdsZakladka) { Tytul = Text }.PokazPodgladWydruku(this); }
    }
}
