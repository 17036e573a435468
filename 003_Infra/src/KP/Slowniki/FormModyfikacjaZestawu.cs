// Okno zestawu składników płac rodzaju przychodu (CntrlKPSlRodzPrzy.EdycjaZestawu): brakowało go
// w częściach. Po lewej składniki bez rodzaju przychodu, po prawej składniki rodzaju; przyciski
// przenoszą zaznaczone; OK zostawia zestaw w dtSklAkt i isOK = true.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.XInfra;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Both lists are filled from private copies of the tables passed in, so the caller's tables
    /// stay untouched. The caller should read dtSklAkt only when isOK is true.
    /// </summary>
    public class FormModyfikacjaZestawu : Form
    {
        /// <summary>Czy zatwierdzono zestaw (OK).</summary>
        public bool isOK = false;
        /// <summary>Składniki zestawu po zmianach.</summary>
        public KPSKLPLDataSet.XSlSkPlDataTable dtSklAkt;
        /// <summary>
        /// Holds the rows shown in the left list. Rows move between this table and dtSklAkt, and
        /// list position i shows row i of its table.
        /// </summary>
        private readonly KPSKLPLDataSet.XSlSkPlDataTable dtWolne;
        private ListBox listWolne, listZestaw;

        public FormModyfikacjaZestawu(KPSKLPLDataSet.XSlSkPlDataTable dtSkAll, KPSKLPLDataSet.XSlSkPlDataTable dt, KPSlRodzPrzy ent, CntrlKPSlRodzPrzy cntrl)
        {
            dtWolne = (KPSKLPLDataSet.XSlSkPlDataTable)dtSkAll.Copy();
            dtSklAkt = (KPSKLPLDataSet.XSlSkPlDataTable)dt.Copy();
            Text = "Składniki płac rodzaju przychodu " + ent.kodPrzych + " " + ent.nazwa;
            ClientSize = new Size(620, 360);
            StartPosition = FormStartPosition.CenterParent;
            listWolne = new ListBox { Name = "listWolne", Location = new Point(8, 8), Size = new Size(260, 300), SelectionMode = SelectionMode.MultiExtended };
            listZestaw = new ListBox { Name = "listZestaw", Location = new Point(352, 8), Size = new Size(260, 300), SelectionMode = SelectionMode.MultiExtended };
            Controls.Add(listWolne);
            Controls.Add(listZestaw);
            // Each arrow moves the selected rows of its own list from that list's table into the
            // other table.
            Przycisk(">", new Point(280, 100), (s, e) => Przenies(listWolne, dtWolne, dtSklAkt));
            Przycisk("<", new Point(280, 140), (s, e) => Przenies(listZestaw, dtSklAkt, dtWolne));
            // Only this button sets isOK. Anuluj, Escape through CancelButton and closing the
            // window all leave it false.
            Przycisk("OK", new Point(440, 322), (s, e) => { isOK = true; Close(); });
            CancelButton = Przycisk("Anuluj", new Point(528, 322), (s, e) => Close());
            Pokaz();
        }

        private Button Przycisk(string tekst, Point p, EventHandler klik)
        {
            // Single-character labels (the arrows) get width 60 and longer ones get 84, so "OK",
            // with two characters, gets 84.
            Button b = new Button { Text = tekst, Location = p, Size = new Size(tekst.Length == 1 ? 60 : 84, 26) };
            b.Click += klik;
            Controls.Add(b);
            return b;
        }

        private void Pokaz()
        {
            listWolne.Items.Clear();
            // Each entry is the code, a space and the short name. A null short name leaves the
            // code followed by a lone space.
            foreach (KPSKLPLDataSet.XSlSkPlRow r in dtWolne) listWolne.Items.Add(r.KodSkl + " " + (r.IsNazwaSkrNull() ? "" : r.NazwaSkr));
            listZestaw.Items.Clear();
            foreach (KPSKLPLDataSet.XSlSkPlRow r in dtSklAkt) listZestaw.Items.Add(r.KodSkl + " " + (r.IsNazwaSkrNull() ? "" : r.NazwaSkr));
        }

        /// <summary>Przenosi zaznaczone składniki listy z tabeli do tabeli.</summary>
        private void Przenies(ListBox lista, KPSKLPLDataSet.XSlSkPlDataTable z, KPSKLPLDataSet.XSlSkPlDataTable doTabeli)
        {
            // The selected indices are read from last to first. With the list's ascending order,
            // higher rows go first, so the lower indices still to be read keep pointing at the
            // same rows.
            for (int i = lista.SelectedIndices.Count - 1; i >= 0; i--)
            {
                // The list index is used directly as a row index. This holds because Pokaz adds
                // the items in the table's row order.
                KPSKLPLDataSet.XSlSkPlRow r = (KPSKLPLDataSet.XSlSkPlRow)z.Rows[lista.SelectedIndices[i]];
                // ImportRow copies the row into the target table before the row is removed from
                // the source.
                doTabeli.ImportRow(r);
                z.Rows.Remove(r);
            }
            // Both lists are rebuilt so that their indices match the tables again before the next
            // move.
            Pokaz();
        }
    }
}
