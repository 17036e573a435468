// Okno umów cywilnoprawnych wybranej osoby (kontroler CntrlFrmUC): lista umów (rodzaj, okres, zakończenie, przedmiot)
// i przejście do wzoru płac i rachunków wybranej umowy; nowa umowa, zmiana i zakończenie umowy w oknie umowy (FrmUCUmowa).
// Brakowało w częściach; układ jak w oknach zakładek (OknoWybranaOsobaXKOP).
using System.Data;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPUC.Widok
{
    public class FrmUC : OknoWybranaOsobaXKOP
    {
        private readonly CntrlFrmUC referencjaCtrl;
        private readonly BindingSource bindingUmowy = new BindingSource();
        private readonly InfraFlexGrid gridUmowy = new InfraFlexGrid();

        public FrmUC(CntrlFrmUC ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = CntrlFrmUC.opismenuElementKolekcji;
            Name = "FrmUC";
            // Binds to the controller's DSFrmUC, which is the same instance on every reload.
            // Refilling it through WczytanieDanychWybranejOsobyDataSet therefore refreshes the
            // grid without rebinding.
            bindingUmowy.DataSource = ctrl.Dane;
            bindingUmowy.DataMember = ctrl.Dane.KPKUPiC.TableName;
            gridUmowy.Name = "gridUmowy";
            gridUmowy.Dock = DockStyle.Fill;
            gridUmowy.AllowEditing = false;
            // Columns are not generated, so only the columns named in ColumnInfo below are shown;
            // each binds by Name to a column of the KPKUPiC table.
            gridUmowy.AutoGenerateColumns = false;
            // Defines 8 columns: column 0 is a narrow leading column, and columns 1 to 7 carry the
            // KPKUPiC column names with Polish captions.
            gridUmowy.ColumnInfo = "8,1,0,0,0,85,Columns:0{Width:15;}\t1{Name:\"NrUmowy\";Caption:\"Nr umowy\";Width:90;}\t2{Name:\"NzUm\";Caption:\"Rodzaj umowy\";Width:150;}\t"
                + "3{Name:\"DataUmowyOd\";Caption:\"Data od\";}\t4{Name:\"DataUmowyDo\";Caption:\"Data do\";}\t5{Name:\"DataZakoncz\";Caption:\"Data zakończenia\";Width:100;}\t"
                + "6{Name:\"SpZak\";Caption:\"Sposób zakończenia\";Width:150;}\t7{Name:\"PrzedmUC\";Caption:\"Przedmiot umowy\";Width:200;}\t";
            gridUmowy.DataSource = bindingUmowy;
            Button buttonWzor = new Button { Name = "buttonWzor", Text = "Wzór płac i rachunki", AutoSize = true, Dock = DockStyle.Bottom };
            // Opens the pay template and bills of the row under the cursor.
            buttonWzor.Click += (s, e) =>
            {
                // Current is not a DataRowView when the list is empty, so the click does nothing
                // then.
                DataRowView w = bindingUmowy.Current as DataRowView;
                // The contract type goes over as a string; PokazWzorIRachunki uses its first
                // character as the type.
                if (w != null) referencjaCtrl.PokazWzorIRachunki(w["TypUmowy"].ToString(), w["NrUmowy"].ToString(), this);
            };
            panelFormularz.Controls.Add(gridUmowy);
            panelFormularz.Controls.Add(buttonWzor);
            // Nowa umowa, zmiana i zakończenie wybranej umowy w oknie umowy (FrmUCUmowa), zapis przez CntrlUC.
            FlowLayoutPanel panelUmowa = new FlowLayoutPanel { Name = "panelUmowa", AutoSize = true, Dock = DockStyle.Bottom };
            // Each pair is button name and caption. The name later selects the mode in OknoUmowy.
            foreach (string[] p in new[] { new[] { "buttonNowa", "Nowa umowa" }, new[] { "buttonZmien", "Zmień" }, new[] { "buttonZakoncz", "Zakończ" } })
            {
                Button b = new Button { Name = p[0], Text = p[1], AutoSize = true };
                // The lambda captures b, which is declared inside the loop, so each button passes
                // its own name.
                b.Click += (s, e) => OknoUmowy(b.Name);
                panelUmowa.Controls.Add(b);
            }
            panelFormularz.Controls.Add(panelUmowa);
        }

        /// <summary>
        /// "buttonNowa" opens a new contract and "buttonZakoncz" opens ending mode; any other name
        /// opens a change of the selected contract.
        /// </summary>
        private void OknoUmowy(string przycisk)
        {
            DataRowView w = bindingUmowy.Current as DataRowView;
            // A new contract always starts from null, whatever row is selected. Otherwise the
            // selected row is looked up by the first character of its type, its person number and
            // its contract number.
            KPKUPiC umowa = przycisk == "buttonNowa" || w == null ? null : KPKUPiC.DajObiekt(w["TypUmowy"].ToString()[0], (int)w["NrEwid"], w["NrUmowy"].ToString());
            // For a change or an end with no selected row, or with a row that cannot be found,
            // nothing opens. The restore call at the end is then not reached either.
            if (przycisk != "buttonNowa" && umowa == null) return;
            // The last argument is true only for the end button. The using block disposes the
            // dialog once ShowDialog returns.
            using (FrmUCUmowa okno = new FrmUCUmowa(referencjaCtrl.UC, referencjaCtrl.UprawnieniaOperatora, referencjaCtrl.WybranaOsoba.ObiektXKOP, umowa, przycisk == "buttonZakoncz"))
                if (okno.ShowDialog(this) == DialogResult.OK)
                {
                    // Contracts are reloaded only after OK, so Cancel leaves the grid as it was.
                    referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
                    // Umowy wczytane od nowa: wybrana zostaje umowa zmieniona lub zakończona (nie pierwsza w siatce).
                    for (int i = 0; umowa != null && i < bindingUmowy.Count; i++)
                        if (((DataRowView)bindingUmowy[i])["TypUmowy"].ToString() == umowa.typUmowy.ToString() && ((DataRowView)bindingUmowy[i])["NrUmowy"].ToString() == umowa.nrUmowy) bindingUmowy.Position = i;
                }
            // Runs after the dialog whether it returned OK or Cancel.
            OknaModalne.Przywroc(); // okno umów (nie okno wyboru pod nim) aktywne po dialogu pod Mono
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            // The base class loads the person first, then the contracts are loaded through the
            // controller into the bound dataset.
            base.WczytanieDanychWybranejOsoby();
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // Defaults: not shown in the taskbar, not modal, menu visible.
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // The window always opens in browse mode; changes go through the FrmUCUmowa dialog
            // instead of the grid.
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.Przegladanie, showInTaskbar, dialog, ukryjMenu);
        }
    }
}
