// Uzupełnienie okna wyboru osób (OknoWyborOsobXKOP) o początkowe zaznaczenie drzewa statusów, które ustawiają
// okna pochodne (lista osobowa OKPEWOS: wszystkie osoby zatrudnione, nie tylko pracownicy).
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    public partial class OknoWyborOsobXKOP
    {
        private bool domyslnieZaznaczTylkoPracownikow = true;

        /// <summary>
        /// Zaznaczenie statusów osób: true - tylko status "Pracownik", false - wszystkie statusy osób zatrudnionych;
        /// ustawienie zmienia zaznaczenie drzewa statusów (i filtr siatki).
        /// </summary>
        public bool DomyslnieZaznaczTylkoPracownikow
        {
            get { return domyslnieZaznaczTylkoPracownikow; }
            set
            {
                domyslnieZaznaczTylkoPracownikow = value;
                TreeNode zatrudnieni = treeStatus.Nodes[0];
                zatrudnieni.Checked = !value;
                foreach (TreeNode n in zatrudnieni.Nodes)
                    n.Checked = !value || n.Name == "PracownikNode";
            }
        }
    }
}
