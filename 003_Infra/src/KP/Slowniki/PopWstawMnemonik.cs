using System;
using System.Windows.Forms;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Menu podręczne wstawiania mnemonika do wyrażenia wagi algorytmu (okno FrmKPAlgorytmyDM): wybór pozycji
    /// zgłasza zdarzenie WstawMnemonik z jej mnemonikiem. Mnemoniki jak w pomocy wagi tego okna.
    /// </summary>
    public class PopWstawMnemonik
    {
        private static readonly string[] Mnemoniki = { "DKW", "DKO", "DKN", "DRW", "DRO", "DRN", "DNO", "DNW", "DNN",
            "GKW", "GKO", "GKN", "GRW", "GRO", "GRN", "GNO", "GNW", "GNN", "WE" };

        public event EventHandler<MnemonikEventArgs> WstawMnemonik;

        /// <summary>Pokazuje menu pod kontrolką; zamkniecie wywołuje podaną obsługę.</summary>
        public void PokazPopup(Control kontrolka, ToolStripDropDownClosedEventHandler poZamknieciu)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (string m in Mnemoniki)
            {
                string mn = m;
                menu.Items.Add(mn, null, (s, a) => { if (WstawMnemonik != null) WstawMnemonik(this, new MnemonikEventArgs(mn)); });
            }
            if (poZamknieciu != null)
                menu.Closed += poZamknieciu;
            menu.Show(kontrolka, 0, kontrolka.Height);
        }
    }
}
