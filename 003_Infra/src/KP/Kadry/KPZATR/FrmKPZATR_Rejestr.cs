// Okno zakładki rejestru zapisów osoby (kursy BHP, nagrody, kary) w oknie zatrudnienia: osoba z okna wyboru
// i jej zapisy z kontrolera CtrlKPZATR_Rejestr. Brakowało w częściach; układ jak w oknach zakładek (OknoWybranaOsobaXKOP).
using System.Windows.Forms;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Tab window showing one kind of register entry for the chosen person in a read-only grid
    /// bound to the controller's DaneOsoby.
    /// </summary>
    public class FrmKPZATR_Rejestr : OknoWybranaOsobaXKOP
    {
        private readonly CtrlKPZATR_Rejestr referencjaCtrl;
        private readonly InfraFlexGrid gridZapisy = new InfraFlexGrid();

        public FrmKPZATR_Rejestr(CtrlKPZATR_Rejestr ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = ctrl.OPISMENUElementKolekcji;
            // The name comes from the collection element's ID, so each register kind gets its own
            // form name.
            Name = "FrmKPZATR_" + ctrl.IDElementKolekcji;
            gridZapisy.Name = "gridZapisy";
            gridZapisy.Dock = DockStyle.Fill;
            gridZapisy.AllowEditing = false;
            gridZapisy.DataSource = ctrl.DaneOsoby;
            panelFormularz.Controls.Add(gridZapisy);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            // The controller reloads DaneOsoby for the new person before captions are set, because
            // the columns come from the loaded fields.
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            // podpisy kolumn rejestru (kolumny powstają z pól wczytanych zapisów)
            foreach (C1.Win.C1FlexGrid.Column k in gridZapisy.Cols) { string t; if (k.Name != null && Podpisy.TryGetValue(k.Name, out t)) k.Caption = t; }
        }

        /// <summary>
        /// Maps column names to display captions for all register kinds that share this window.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> Podpisy = new System.Collections.Generic.Dictionary<string, string> {
            { "NrEwid", "Nr ewidencyjny" }, { "TypUmowy", "Typ umowy" }, { "NrUmowy", "Nr umowy" }, { "Kwota", "Kwota" }, { "Uzasadnienie", "Uzasadnienie" },
            { "DataKursu", "Data kursu" }, { "KodKursu", "Kod kursu" }, { "DataNastKursu", "Data następnego kursu" }, { "KodNastKursu", "Kod następnego kursu" },
            { "NrSwiadectwa", "Nr świadectwa" }, { "NazwaPodmiotu", "Nazwa podmiotu" }, { "DataNagrody", "Data nagrody" }, { "RodzajNagrody", "Rodzaj nagrody" },
            { "KodNagrody", "Kod nagrody" }, { "DataKary", "Data kary" }, { "RodzajKary", "Rodzaj kary" }, { "KodKary", "Kod kary" }, { "DataPrzedawnienia", "Data przedawnienia" } };

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Always opens in browse mode. The single-argument overload passes false for all three
            // flags.
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.Przegladanie, showInTaskbar, dialog, ukryjMenu);
        }
    }
}
