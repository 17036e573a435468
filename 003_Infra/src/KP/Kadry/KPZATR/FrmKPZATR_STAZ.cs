// Okno zakładki stażu pracy osoby w oknie zatrudnienia (kontroler CtrlKPZATR_STAZ): staże zapisane dla umów osoby
// (KPUPStaz: rodzaj stażu, data ciągłości, staż LL:MM:DD, tablica wymiarów - wpisywana w siatce) i ich ponowne wyliczenie
// dla wybranej umowy (bez niej: umowy bieżącego wiersza, bez wiersza: ostatniej umowy osoby).
// Brakowało w częściach; układ jak FrmKPZATR_Rejestr (OknoWybranaOsobaXKOP).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class FrmKPZATR_STAZ : OknoWybranaOsobaXKOP
    {
        private readonly CtrlKPZATR_STAZ referencjaCtrl;
        private readonly InfraFlexGrid gridStaze = new InfraFlexGrid();
        private readonly BindingSource bindsourceStaze = new BindingSource();
        private readonly DataSet dsStaze = new DataSet();
        private readonly Label labelWyliczenie = new Label { Name = "labelWyliczenie", AutoSize = true };

        public FrmKPZATR_STAZ(CtrlKPZATR_STAZ ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = ctrl.OPISMENUElementKolekcji;
            Name = "FrmKPZATR_STAZ";
            gridStaze.Name = "gridStaze";
            gridStaze.Dock = DockStyle.Fill;
            gridStaze.AllowEditing = true;
            gridStaze.DataSource = bindsourceStaze;
            // W siatce wpisuje się tylko numer tablicy wymiarów stażu (NrTablicySt); zapis od razu.
            gridStaze.BeforeEdit += (s, e) => e.Cancel = gridStaze.Cols[e.Col].Name != "NrTablicySt";
            gridStaze.AfterEdit += (s, e) => ZapiszTablice();
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            Button wylicz = new Button { Name = "buttonWylicz", Text = "Wylicz staże", Size = new Size(110, 26) };
            wylicz.Click += (s, e) => Wylicz();
            przyciski.Controls.Add(wylicz);
            przyciski.Controls.Add(labelWyliczenie);
            panelFormularz.Controls.Add(gridStaze);
            panelFormularz.Controls.Add(przyciski);
        }

        /// <summary>Staże wszystkich umów wybranej osoby pobrane z bazy.</summary>
        private void Odswiez()
        {
            if (dsStaze.Tables.Contains("KPUPStaz")) dsStaze.Tables["KPUPStaz"].Clear();
            KPUPStaz.DajWszystko(dsStaze);
            string[] podpisy = { "NrEwid", "Nr ewid.", "TypUmowy", "Typ umowy", "NrUmowy", "Nr umowy", "RodzStazu", "Rodzaj stażu", "Zalicz", "Zaliczać",
                "ZalOkrOd", "Zaliczany od", "ZalOkrDo", "Zaliczany do", "LLMMDD", "Staż LL:MM:DD", "DataCiagl", "Data ciągłości", "OkresyZaliczDni", "Dni zaliczone",
                "OkresyOdliczDni", "Dni odliczone", "KorektaDni", "Korekta dni", "NrTablicySt", "Tablica wymiarów", "DataUprWyplaty", "Data uprawnienia", "Oper", "Operator", "DataCzas", "Data zmiany" };
            for (int i = 0; i < podpisy.Length; i += 2)
                dsStaze.Tables["KPUPStaz"].Columns[podpisy[i]].Caption = podpisy[i + 1];
            bindsourceStaze.DataSource = dsStaze.Tables["KPUPStaz"];
            bindsourceStaze.Filter = "NrEwid=" + referencjaCtrl.WybranaOsoba.NrEwid;
            bindsourceStaze.Sort = "NrUmowy, RodzStazu";
        }

        /// <summary>Zapisuje numer tablicy wymiarów stażu wpisany w bieżącym wierszu.</summary>
        private void ZapiszTablice()
        {
            DataRowView v = bindsourceStaze.Current as DataRowView;
            if (v == null) return;
            KPUPStaz staz = KPUPStaz.DataRow2KPUPStaz(v.Row);
            staz.oper = referencjaCtrl.CntrlKPZATR.UprawnieniaOperatora.Login;
            staz.dataCzas = DateTime.Now;
            staz.Modyfikuj();
        }

        /// <summary>Wylicza staże (wszystkie rodzaje) umowy wybranej w oknie zatrudnienia (bez niej: umowy bieżącego wiersza, bez wiersza: ostatniej umowy osoby) i zapisuje je.</summary>
        private void Wylicz()
        {
            KPKUPiC umowa = referencjaCtrl.CntrlKPZATR.WybranaUmowa;
            DataRowView biezacy = bindsourceStaze.Current as DataRowView;
            if ((umowa == null || umowa.nrEwid != referencjaCtrl.WybranaOsoba.NrEwid) && biezacy != null)
                umowa = KPKUPiC.DajObiekt((Convert.ToString(biezacy["TypUmowy"]) + " ")[0], Convert.ToInt32(biezacy["NrEwid"]), Convert.ToString(biezacy["NrUmowy"]));
            // Bez wiersza stażu (osoba bez wyliczonych staży): ostatnia umowa osoby, jak w oknach badań i okresów ubezpieczeń.
            if ((umowa == null || umowa.nrEwid != referencjaCtrl.WybranaOsoba.NrEwid) && biezacy == null && referencjaCtrl.CntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_Umowy())
                umowa = CtrlKPZATR.FindOstatniaUmowaOkres(referencjaCtrl.WybranaOsoba.NrEwid, "P", DateTime.MinValue, DateTime.Now, referencjaCtrl.CntrlKPZATR.ZATRDataSet.KPKUPiC)
                    ?? CtrlKPZATR.FindOstatniaUmowaOkres(referencjaCtrl.WybranaOsoba.NrEwid, "D", DateTime.MinValue, DateTime.Now, referencjaCtrl.CntrlKPZATR.ZATRDataSet.KPKUPiC);
            if (umowa == null || umowa.nrEwid != referencjaCtrl.WybranaOsoba.NrEwid)
            {
                OknaDialogowe.AsteriskSzablon("Wybierz umowę osoby.");
                return;
            }
            DateTime dataNaDzien, dataBazowa;
            referencjaCtrl.WyliczStaze(new DSFrmKPZATR_STAZ(), umowa.typUmowy, umowa.nrEwid, umowa.nrUmowy, out dataNaDzien, out dataBazowa);
            labelWyliczenie.Text = "Umowa " + umowa.nrUmowy + ": staże na dzień " + dataNaDzien.ToShortDateString();
            Odswiez();
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            Odswiez();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.Przegladanie, showInTaskbar, dialog, ukryjMenu);
        }
    }
}
