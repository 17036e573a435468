using System;
using System.Windows.Forms;
using System.Reflection;

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Definicja wywołania pojedynczego okna.    
    /// </summary>
    /// <remarks>
    /// <para>Zawiera informację na temat pojedynczego okna: <br/>
    /// - nazwę z numerem seryjnym okna, który będzie pokazany w menu "Okno"<br/>
    /// - zdarzenie do obsługi na wywołanie tego okna<br/>
    /// <br/>
    /// </para>
    /// </remarks>
    public class WywolaniaOkienElementKolekcji : IWywolaniaOkienElementKolekcji
    {
        /// <summary>
        /// The ID becomes the Name of the generated menu item, and the menu text comes from
        /// OPISMENUElementKolekcji.
        /// </summary>
        public string IDElementKolekcji { get { return idElementKolekcji; } }
        public string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        public OtwarcieOknaDoEdycjiDelegate OtwarcieOknaDoEdycji { get { return otwarcieoknadoedycji; } set { otwarcieoknadoedycji = value; } }
        private string idElementKolekcji = null;
        private string opismenuElementKolekcji = "";
        private OtwarcieOknaDoEdycjiDelegate otwarcieoknadoedycji = null;
        public WywolaniaOkienElementKolekcji(string id, string opismenu)
        {
            idElementKolekcji=id;
            opismenuElementKolekcji=opismenu;
        }
        /// <summary>
        /// Attached as the Click handler of each generated menu item. With no delegate assigned, a
        /// click does nothing.
        /// </summary>
        public void ObslugaZdarzenia_Click(object sender, EventArgs e)
        {
            if (OtwarcieOknaDoEdycji == null) return;
            //znalezienie okna z którego przekazywane jest polecenie
            Form ownerform = null;
            ToolStripMenuItem tsmi = null;
            // Exact type match, so a subclass of ToolStripMenuItem takes the reflection branch
            // below instead.
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                tsmi = sender as ToolStripMenuItem;
                // The item sits in the dropdown of the "Okno" item, so this walks from its parent
                // item through that item's strip to the hosting control and its form. It assumes
                // the parent item is placed on a strip hosted in a form.
                ownerform = tsmi.OwnerItem.Owner.Parent.FindForm();
                // If that form has an owner, the owner becomes the owner of the new window
                // instead.
                if (ownerform.Owner != null) ownerform = ownerform.Owner;
            }
            else
            {
                MethodInfo mi = sender.GetType().GetMethod("FindForm");
                // Only a Control sender yields a form here. For any other sender, ownerform stays
                // null.
                if (mi != null && mi.ReturnType == typeof(Form) && sender is Control) 
                    ownerform = ((Control)sender).FindForm();
            }
            // A null owner is passed when no form could be found.
            if (ownerform == null) OtwarcieOknaDoEdycji(null);
            else OtwarcieOknaDoEdycji(ownerform);
        }
    }
}
