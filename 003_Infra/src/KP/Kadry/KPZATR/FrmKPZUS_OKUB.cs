// Okno okresów ubezpieczeń (zakładka "Okresy ubezpieczenia" okna zatrudnienia, kontroler CtrlKPZUS_OKUB): okresy
// ubezpieczeń ZUS umów wybranej osoby (tabela KPKUPiCUZUS zbioru KPZATRDataSet) z dopisaniem okresu podstawowego lub
// dodatkowego, zmianą, podglądem, przerwą, usunięciem i wydrukiem przez metody kontrolera. Brakowało w częściach;
// człony z wywołań kontrolera, układ jak w oknach zakładek (OknoWybranaOsobaXKOP).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class FrmKPZUS_OKUB : OknoWybranaOsobaXKOP
    {
        private readonly CtrlKPZUS_OKUB referencjaCtrl;
        private readonly BindingSource bindingOkresy = new BindingSource();
        private readonly InfraFlexGrid gridOkresy = new InfraFlexGrid();
        private readonly CheckBox checkWybranaUmowa = new CheckBox { Name = "checkWybranaUmowa", Text = "Tylko wybrana umowa", AutoSize = true };
        // Umowa, której okresy się dopisuje (także cywilnoprawna), wybierana jak w oknie limitów: przycisk "..." panelu warunków umowy.
        private readonly Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel panelUmowa = new Infra.KP.Komponent.KPZATR.WarunkiUmowyPanel { Name = "panelUmowa", Dock = DockStyle.Top };

        public FrmKPZUS_OKUB(CtrlKPZUS_OKUB ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = CtrlKPZUS_OKUB.opismenuElementKolekcji;
            Name = "FrmKPZUS_OKUB";
            gridOkresy.Name = "gridOkresy";
            gridOkresy.Dock = DockStyle.Fill;
            gridOkresy.AllowEditing = false;
            gridOkresy.AutoGenerateColumns = false;
            gridOkresy.ColumnInfo = "10,1,0,0,0,85,Columns:0{Width:15;}\t1{Name:\"NrUmowy\";Caption:\"Nr umowy\";}\t2{Name:\"UbPodstDodat\";Caption:\"Podst./dod.\";}\t"
                + "3{Name:\"KodUbZUS\";Caption:\"Tytuł ubezpieczenia\";Width:110;}\t4{Name:\"OkresOd\";Caption:\"Okres od\";}\t5{Name:\"OkresDo\";Caption:\"Okres do\";}\t"
                + "6{Name:\"StatusUb\";Caption:\"Status ubezpieczonego\";Width:130;}\t7{Name:\"KodNFZ\";Caption:\"Kod NFZ\";}\t8{Name:\"DataDokZglosz\";Caption:\"Data dok. zgłoszenia\";Width:120;}\t"
                + "9{Name:\"DataDokWyrej\";Caption:\"Data dok. wyrejestrowania\";Width:140;}\t";
            bindingOkresy.DataSource = ctrl.CntrlKPZATR.ZATRDataSet;
            bindingOkresy.DataMember = ctrl.CntrlKPZATR.ZATRDataSet.KPKUPiCUZUS.TableName;
            bindingOkresy.Sort = "NrUmowy, UbPodstDodat, OkresOd";
            gridOkresy.DataSource = bindingOkresy;
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            przyciski.Controls.Add(Przycisk("buttonDopiszP", "Dopisz podstawowy", (s, e) => Dopisz('P')));
            przyciski.Controls.Add(Przycisk("buttonDopiszD", "Dopisz dodatkowy", (s, e) => Dopisz('D')));
            przyciski.Controls.Add(Przycisk("buttonZmien", "Zmień", (s, e) => ZOkresem(o => Akcja(() => Zmien(o, false)))));
            przyciski.Controls.Add(Przycisk("buttonPokaz", "Podgląd", (s, e) => ZOkresem(o => Akcja(() => Zmien(o, true)))));
            przyciski.Controls.Add(Przycisk("buttonPrzerwa", "Przerwa", (s, e) => ZOkresem(o => Akcja(() => referencjaCtrl.KPZUS_Przerwa_Dopisz(o, this)))));
            przyciski.Controls.Add(Przycisk("buttonUsun", "Usuń", (s, e) => ZOkresem(o =>
            {
                if (OknaDialogowe.QuestionSzablon("Usunąć okres ubezpieczenia od " + o.okresOd.Value.ToShortDateString() + "?", "Usuwanie") == DialogResult.Yes)
                    Akcja(() => referencjaCtrl.UsunInt(o));
            })));
            przyciski.Controls.Add(Przycisk("buttonDrukuj", "Drukuj", (s, e) => Akcja(() => referencjaCtrl.Drukuj(gridOkresy, bindingOkresy, checkWybranaUmowa.Checked, this))));
            przyciski.Controls.Add(checkWybranaUmowa);
            checkWybranaUmowa.CheckedChanged += (s, e) => Filtruj();
            panelFormularz.Controls.Add(gridOkresy);
            panelFormularz.Controls.Add(przyciski);
            panelUmowa.InicjowanieKomponentu(ctrl.CntrlKPZATR.ZATRDataSet);
            panelUmowa.TrybWyborUmowy = true;
            panelUmowa.OsobaUmowa_Changed += (s, e) =>
            {
                if (panelUmowa.RefWybranaOsobaUmowa != null && panelUmowa.RefWybranaOsobaUmowa.RefKPKUPiC != null)
                    referencjaCtrl.CntrlKPZATR.WybranaUmowa = panelUmowa.RefWybranaOsobaUmowa.RefKPKUPiC;
                Filtruj();
            };
            panelFormularz.Controls.Add(panelUmowa);
        }

        private static Button Przycisk(string nazwa, string tekst, EventHandler klik)
        {
            Button b = new Button { Name = nazwa, Text = tekst, AutoSize = true };
            b.Click += klik;
            return b;
        }

        /// <summary>Okres ubezpieczenia bieżącego wiersza siatki; brak - null.</summary>
        private KPKUPiCUZUS WybranyOkres
        {
            get
            {
                DataRowView w = bindingOkresy.Current as DataRowView;
                return w == null ? null : KPKUPiCUZUS.DataRow2KPKUPiCUZUS(w.Row);
            }
        }

        private void ZOkresem(Action<KPKUPiCUZUS> akcja)
        {
            KPKUPiCUZUS okres = WybranyOkres;
            if (okres != null) akcja(okres);
        }

        /// <summary>Okres dopisuje się do wybranej umowy (kontroler czyta ją bez sprawdzenia); osoba bez umowy o pracę
        /// (bez umów lub tylko z cywilnoprawną) - prośba o wybór umowy przyciskiem "...", jak w oknie badań.</summary>
        private void Dopisz(char podstDodat)
        {
            if (referencjaCtrl.CntrlKPZATR.WybranaUmowa == null) { OknaDialogowe.AsteriskSzablon("Wybierz umowę osoby."); return; }
            Akcja(() => referencjaCtrl.KPZUS_OKUB_Dopisz(podstDodat, new RokMiesiac(), this));
        }

        /// <summary>Przerwa w ubezpieczeniu (UbezpieczPrzerwa '1') zmienia się oknem przerwy, inny okres - oknem okresu.</summary>
        private void Zmien(KPKUPiCUZUS okres, bool tylkoPodglad)
        {
            if (okres.ubezpieczPrzerwa == '1') referencjaCtrl.KPZUS_Przerwa_Zmien(okres, tylkoPodglad, this);
            else referencjaCtrl.KPZUS_OKUB_Zmien(okres, tylkoPodglad, this);
        }

        /// <summary>Wykonuje akcję kontrolera, pokazuje jej błąd i wczytuje okresy osoby na nowo.</summary>
        private void Akcja(Action akcja)
        {
            try
            {
                akcja();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(ex.Message, ex);
            }
            OknaModalne.Przywroc(); // okno okresów (nie okno wyboru pod nim) aktywne po dialogu pod Mono
            WczytanieDanychWybranejOsoby();
        }

        /// <summary>Okresy wybranej osoby (lub tylko jej wybranej umowy).</summary>
        private void Filtruj()
        {
            int nrEwid = referencjaCtrl.WybranaOsoba == null ? 0 : referencjaCtrl.WybranaOsoba.NrEwid;
            string f = "NrEwid=" + nrEwid;
            KPKUPiC umowa = referencjaCtrl.CntrlKPZATR.WybranaUmowa;
            if (checkWybranaUmowa.Checked && umowa != null && umowa.nrEwid == nrEwid)
                f += " AND TypUmowy='" + umowa.typUmowy + "' AND NrUmowy='" + (umowa.nrUmowy ?? "").Replace("'", "''") + "'";
            bindingOkresy.Filter = f;
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            panelUmowa.RefXKOP = referencjaCtrl.WybranyXKOP;
            panelUmowa.SetOsobaUmowa(referencjaCtrl.WybranyXKOP, referencjaCtrl.CntrlKPZATR.WybranaUmowa);
            Filtruj();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.EDYCJA, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>Okno przygotowane do osadzenia w oknie wołającym (bez pokazywania): dane wybranej osoby w trybie pracy.</summary>
        public FrmKPZUS_OKUB ZwrocOknoDoEdycji(Form oknowywolujace, TrybPracyOknaEnum tryb, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            WczytanieDanychWybranejOsoby();
            TrybPracyOkna = tryb == TrybPracyOknaEnum.wgInterfejs ? TrybPracyOknaEnum.EDYCJA : tryb;
            ShowInTaskbar = showInTaskbar;
            menuStrip.Enabled = !ukryjMenu;
            return this;
        }
    }
}
