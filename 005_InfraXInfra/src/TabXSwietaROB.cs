// Okno uzupełnienia dat świąt ruchomych (CtrlXSwieta.WywolanieTabXSwietaROB_UzupDatySwiat): brakowało go
// w części. Dla lat, w których daty Wielkanocy się nie wylicza, pokazuje tabelę roboczą XSwietaROB
// (święta ruchome roku z datami z roku poprzedniego); użytkownik poprawia daty, OK zapisuje je
// (CtrlXSwieta.ZapamietanieXSwietaROB).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
    public class TabXSwietaROB : Form
    {
        /// <summary>
        /// Set by OtworzOkno_UzupDatySwiat; the OK handler uses it to store the edited dates.
        /// </summary>
        private CtrlXSwieta ctrl;
        private readonly DataGridView grid;

        public TabXSwietaROB()
        {
            Text = "Uzupełnienie dat świąt ruchomych";
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Name = "grid", Location = new Point(8, 8), Size = new Size(504, 250), AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            // The visible columns and their read-only state are set again after binding, in
            // OtworzOkno_UzupDatySwiat.
            Infra.Formy.SiatkaDanych.PokazujKolumny(grid, new[] { "DataDD", "NazwaSwieta", "ObnizaWymCZP" }, new[] { "Data", "Nazwa święta", "Obniża wymiar" });
            Controls.Add(grid);
            Button ok = new Button { Name = "buttonOK", Text = "OK", Location = new Point(340, 266), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // EndEdit commits any cell still being edited before ZapamietanieXSwietaROB stores the
            // data, so the last typed date is kept. Setting DialogResult closes the dialog.
            ok.Click += (s, e) => { grid.EndEdit(); ctrl.ZapamietanieXSwietaROB(); DialogResult = DialogResult.OK; };
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(428, 266), Size = new Size(84, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(anuluj);
            CancelButton = anuluj;
        }

        public void OtworzOkno_UzupDatySwiat(IWin32Window owner, CtrlXSwieta ctrl, int rok)
        {
            this.ctrl = ctrl;
            Text = "Uzupełnienie dat świąt ruchomych - " + rok.ToString();
            // The grid is bound directly to the controller's working table, so edits land in it at
            // once. Anuluj closes without calling ZapamietanieXSwietaROB.
            grid.DataSource = ctrl.RefKPKALENDDataSet.XSwietaROB;
            foreach (DataGridViewColumn c in grid.Columns)
            {
                c.Visible = c.Name == "DataDD" || c.Name == "NazwaSwieta" || c.Name == "ObnizaWymCZP";
                // Only the holiday name is locked. The date and the reduces-working-time flag stay
                // editable.
                c.ReadOnly = c.Name == "NazwaSwieta";
            }
            ShowDialog(owner);
        }
    }
}
