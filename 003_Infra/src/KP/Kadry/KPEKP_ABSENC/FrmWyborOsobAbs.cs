/*
 * Lists one entry per row of the given table as "NrEwid - NazwiskoImiona", all checked at the
 * start. On OK it collects the NrEwid part of each checked entry into retLstNrewid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.CustomExtensions;
using System.Windows.Forms;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;

namespace Infra.KP.Kadry.KPEKP_ABSENC
{
    public partial class FrmWyborOsobAbs : Form
    {
        /// <summary>
        /// This is null until OK is clicked, so it stays null if the window is closed another way.
        /// After OK it is a new list, which is empty if nothing was checked.
        /// </summary>
        public List<string> retLstNrewid;
        public FrmWyborOsobAbs(DSRobAbsencje.ROBAbsencjeDataTable dtRob)
        {
            InitializeComponent();
            dtRob.AsEnumerable().ForEach(r => cklOsoby.Items.Add(r.NrEwid + " - " + r.NazwiskoImiona, true));
        }

        public void Wyswielt(IWin32Window oknoRodzica)
        {
            ShowDialog(oknoRodzica);


        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            retLstNrewid = new List<string>();
            if (cklOsoby.CheckedItems.Count>0)
            {
                foreach (var v in cklOsoby.CheckedItems)
                {
                    // Keeps the trimmed text before the first hyphen: "A12 - Nowak Jan" gives
                    // "A12".
                    retLstNrewid.Add( v.ToString().Split('-')[0].Trim());
                }
            }
        }

        private void btnZaznacz_Click(object sender, EventArgs e)
        {
            // Clears all items only when every item is checked, otherwise checks all. An empty
            // list counts as all checked.
            if (AreAllSelected())
                DeselectAll();
            else
                SelectAll();
        }
        private void SelectAll()
        {
            for (int i = 0; i < cklOsoby.Items.Count; i++)
            {
                cklOsoby.SetItemChecked(i, true);
            }
        }
        private void DeselectAll()
        {
            for (int i = 0; i < cklOsoby.Items.Count; i++)
            {
                cklOsoby.SetItemChecked(i, false);
            }
        }
        private bool AreAllSelected()
        {
            return cklOsoby.CheckedItems.Count == cklOsoby.Items.Count;
        }
    }
}
