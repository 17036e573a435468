// CntrlRejestry: rejestry (dzienniki) księgowe modułu FK; brakowało w częściach. Członek z wywołania okna obiektów
// dekretacji KP (FrmKP_FK_Obiekty_DekretacjiKPDM): SzukajRdRejestru - wybór rejestru danego rodzaju z rejestrów FK
// bieżącego okresu firmy (tabela FKRejestry).
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.NFK.Rejestry
{
    public class CntrlRejestry
    {
        private readonly Uprawnienia upr;

        public CntrlRejestry(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Pokazuje rejestry FK rodzaju rdRejestru z okresu firmy do wyboru; zwraca wybrany rejestr albo null
        /// (rezygnacja, brak rejestrów).
        /// </summary>
        public FKRejestry SzukajRdRejestru(string rdRejestru, IWin32Window oknoRodzica)
        {
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            DostepBd baza = upr.DajDostepBd();
            DataTable rejestry = baza.PolDajDT_DA("select SyRejestru, NzRejestru from FKRejestry where OkresO=@0 AND RdRejestru=@1 order by SyRejestru",
                okresO, DbType.Int32, 4, rdRejestru, DbType.AnsiString, System.Math.Max(rdRejestru.Length, 1));
            using (Form f = new Form { Name = "FrmSzukajRdRejestru", Text = "Rejestry FK - " + rdRejestru, Width = 500, Height = 350, StartPosition = FormStartPosition.CenterParent })
            {
                DataGridView dg = new DataGridView { Name = "dgRejestry", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, DataSource = rejestry };
                FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
                Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
                Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
                pnl.Controls.AddRange(new Control[] { btnAnuluj, btnOK });
                dg.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) f.DialogResult = DialogResult.OK; };
                f.Controls.Add(dg);
                f.Controls.Add(pnl);
                f.AcceptButton = btnOK;
                f.CancelButton = btnAnuluj;
                if (f.ShowDialog(oknoRodzica) != DialogResult.OK || dg.CurrentRow == null)
                    return null;
                DataRowView w = dg.CurrentRow.DataBoundItem as DataRowView;
                return w == null ? null : FKRejestry.DajObiekt(okresO, (string)w["SyRejestru"]);
            }
        }
    }
}
