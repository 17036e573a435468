// Uzupełnienie DSProstyWyborOsob (DSProstyWyborOsob.xsd) o interfejs IWYBOROSOBDataSet (jak
// WYBOROSOBXKOPDataSet), dla kontekstu ProstyWyborOsobKontekst.
using System.Data;
using Infra.Formy;

namespace Infra.XInfra.XKP.WyborOsobXKOP
{
    public partial class DSProstyWyborOsob : IWYBOROSOBDataSet
    {
        /// <summary>
        /// Hands the typed set itself to callers that see it only through IWYBOROSOBDataSet, so
        /// binding by ObiektDataSet and by the typed tables uses the same tables and rows.
        /// </summary>
        public DataSet ObiektDataSet { get { return this; } }
        public IXKOPforWYBOROSOBDataTable XKOPforWYBOROSOB { get { return XKOP; } }
        public IXKOPWybraneOsobyDataTable XKOPWybraneOsobyforWYBOROSOB { get { return XKOPWybraneOsoby; } }

        /// <summary>
        /// Only the register table XKOP is emptied before a reload; XKOPWybraneOsoby keeps its
        /// rows, so the selection made before the reload stays in place.
        /// </summary>
        public void CzyszczeniePrzedWczytaniemDanych() { XKOP.Clear(); }

        /// <summary>
        /// Fills XKOPWybraneOsoby from the grid through WyborOsobPomoc and returns that same table,
        /// not a copy, so later reads see the rows it wrote.
        /// </summary>
        public IXKOPWybraneOsobyDataTable WybraneOsoby(InfraFlexGrid grid)
        {
            WyborOsobPomoc.WybraneOsoby(grid, XKOPWybraneOsoby);
            return XKOPWybraneOsoby;
        }

        /// <summary>
        /// Same as the grid overload, but the selected persons are found by their numbers in XKOP.
        /// </summary>
        public IXKOPWybraneOsobyDataTable WybraneOsoby(params int[] numeryEwid)
        {
            WyborOsobPomoc.WybraneOsoby(XKOP, numeryEwid, XKOPWybraneOsoby);
            return XKOPWybraneOsoby;
        }

        public partial class XKOPDataTable : IXKOPforWYBOROSOBDataTable
        {
            public DataRow FindByNREWID(int nrewid) { return WyborOsobPomoc.ZnajdzNrEwid(this, nrewid); }
            public DataRow DajPoIndeksie(int indeks) { return Rows[indeks]; }
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop) { WyborOsobPomoc.AktualizujRekord(this, xkop); }
        }

        public partial class XKOPWybraneOsobyDataTable : IXKOPWybraneOsobyDataTable
        {
            /// <summary>
            /// Updates a selected person only when its (sySlow, nrEwid) key is already among the
            /// selected rows; a null xkop or an unselected person leaves the table unchanged.
            /// </summary>
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop)
            {
                if (xkop != null && Rows.Find(new object[] { xkop.sySlow, xkop.nrEwid }) != null)
                    WyborOsobPomoc.AktualizujRekord(this, xkop);
            }
        }
    }
}
