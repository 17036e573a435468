// Budowanie drzew okien słowników KP z ich zbiorów danych (XKPTreeNodeCollectionBuilder): brakowało w częściach;
// członkowie z wywołań okna słownika miejsc pracy (Infra.KP.Slowniki.SlMPracy): węzeł główny każdego miejsca pracy
// (wiersz MiejscaPracy), pod nim jego znaczniki (wiersze Znaczniki o tym samym IdRodzica); nazwa węzła
// "IdRodzica#IdMPracy" (miejsce pracy: IdMPracy = IdRodzica), z której okno odczytuje klucz wybranego węzła.
using System.Data;
using System.Windows.Forms;

namespace Infra.XInfra.XKP.Pomocnicze
{
    public static class XKPTreeNodeCollectionBuilder
    {
        /// <summary>Drzewo słownika miejsc pracy (KPSLMPRACYDataSet: tabele MiejscaPracy i Znaczniki).</summary>
        public static class MiejscaPracy
        {
            /// <summary>Nazwa węzła elementu o kluczu (IdRodzica, IdMPracy).</summary>
            public static string TreeNodeName(int idMPracy, int idRodzica)
            {
                return idRodzica + "#" + idMPracy;
            }

            /// <summary>Buduje drzewo na nowo; false, gdy zbioru nie ma.</summary>
            public static bool Build(TreeNodeCollection wezly, DataSet ds)
            {
                wezly.Clear();
                if (ds == null || !ds.Tables.Contains("MiejscaPracy")) return false;
                foreach (DataRow mp in ds.Tables["MiejscaPracy"].Select("", "IdRodzica"))
                {
                    int idRodzica = System.Convert.ToInt32(mp["IdRodzica"]);
                    TreeNode w = wezly.Add(TreeNodeName(idRodzica, idRodzica), System.Convert.ToString(mp["Znacznik"]));
                    if (!ds.Tables.Contains("Znaczniki")) continue;
                    foreach (DataRow z in ds.Tables["Znaczniki"].Select("IdRodzica=" + idRodzica, "IdMPracy"))
                        w.Nodes.Add(TreeNodeName(System.Convert.ToInt32(z["IdMPracy"]), idRodzica), System.Convert.ToString(z["Znacznik"]));
                }
                return true;
            }
        }
    }
}
