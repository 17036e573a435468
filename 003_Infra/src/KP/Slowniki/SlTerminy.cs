// Okno terminów kadr i płac (CtrlKPTerminy.WywolanieTerminyKP*): brakowało go w częściach. Siatka terminów
// z KPTERMINYDataSet kontrolera; Dopisz otwiera okno dopisania (CtrlKPTerminy.WywolanieOknoDopisywanie, które
// zapisuje termin), Usuń usuwa termin wiersza bieżącego przez kontroler.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Modal list of terms. The grid is bound to the controller's dataset only when the window
    /// loads. Dopisz and Usuń hand all changes to the controller, with this window as the parent of
    /// any further dialog.
    /// </summary>
    public class SlTerminy : Form, IObslugaWywolaniaInfraMenu
    {
        private readonly CtrlKPTerminy ctrl;
        private readonly BindingSource bs = new BindingSource();
        /// <summary>
        /// Read-only, single, whole-row selection, so bs.Current is exactly the row that Usuń acts
        /// on.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        private SlTerminy(CtrlKPTerminy ctrl)
        {
            this.ctrl = ctrl;
            Text = "Terminy";
            ClientSize = new Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(grid);
            // With right-to-left flow, the first button added sits at the right edge: Zamknij on
            // the right, then Usuń, then Dopisz on the left.
            FlowLayoutPanel pasek = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button zamknij = new Button { Text = "Zamknij", AutoSize = true };
            Button usun = new Button { Text = "Usuń", AutoSize = true };
            Button dopisz = new Button { Text = "Dopisz", AutoSize = true };
            zamknij.Click += (s, e) => Close();
            dopisz.Click += (s, e) => ctrl.WywolanieOknoDopisywanie(this);
            usun.Click += (s, e) =>
            {
                System.Data.DataRowView v = bs.Current as System.Data.DataRowView;
                // With no current row, nothing happens. Otherwise the row is turned into a
                // KPTerminy and passed to the controller together with this window.
                if (v != null) ctrl.WywolanieSLTERMINY_KPTerminy_Usun(KPTerminy.DataRow2KPTerminy(v.Row), this);
            };
            pasek.Controls.Add(zamknij); pasek.Controls.Add(usun); pasek.Controls.Add(dopisz);
            Controls.Add(pasek);
            CancelButton = zamknij;
            // Binding happens in Load, not in the constructor, so the grid reads the controller's
            // dataset as it is when the window first opens.
            Load += (s, e) =>
            {
                bs.DataSource = ctrl.KPTERMINYDataSet;
                bs.DataMember = ctrl.KPTERMINYDataSet.KPTerminy.TableName;
                // Terms appear ordered by the _AkcjaTerminIndex column, not in table order.
                bs.Sort = "_AkcjaTerminIndex";
                grid.DataSource = bs;
            };
        }

        /// <summary>Okno kontrolera.</summary>
        public static SlTerminy InitSlTerminy(CtrlKPTerminy ctrl)
        {
            return new SlTerminy(ctrl);
        }

        public void WywolanieInfraMenu(IWin32Window oknoRodzica)
        {
            // Opens the window modally over the given parent and ignores the dialog result.
            ShowDialog(oknoRodzica);
        }
    }
}
