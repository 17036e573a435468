/*
 * Holds three integers identifying a list and renders them as one pipe-separated string.
 */
using System.Windows.Forms;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;
using Infra.Narzedzia;
using Wydruki;
using Infra.XInfra.XKP;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
    }

    internal class ListaIdentyfikator
    {
        public int RokOb { get; set; }
        public int McOb { get; set; }
        public int NrListy { get; set; }

        public override string ToString()
        {
            // Only NrListy is left-padded with spaces to width 10, so the values 5, 3 and 42 give
            // "5|3|        42".
            return RokOb.ToString() + "|" + McOb.ToString() + "|" + NrListy.ToString().PadLeft(10);
        }
    }
}
