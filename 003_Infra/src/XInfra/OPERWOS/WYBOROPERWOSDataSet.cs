// Uzupełnienie WYBOROPERWOSDataSet (z WYBOROPERWOSDataSet.xsd) o interfejs IWYBOROSOBDataSet okien wyboru osób
// (jak WYBOROSOBXKOPDataSet) i dane kadrowe osoby (KPKOPRow) wiersza osoby.
using System.Data;
using Infra.Formy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.OPERWOS
{
    public partial class WYBOROPERWOSDataSet : IWYBOROSOBDataSet
    {
        public DataSet ObiektDataSet { get { return this; } }
        public IXKOPforWYBOROSOBDataTable XKOPforWYBOROSOB { get { return XKOP; } }
        public IXKOPWybraneOsobyDataTable XKOPWybraneOsobyforWYBOROSOB { get { return XKOPWybraneOsoby; } }

        /// <summary>Czyści osoby rejestru, ich dane kadrowe i nazwy komórek; osoby wybrane zostają dla otwartych okien.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            XKOP.Clear();
            KPKOP.Clear();
            KPSlKOrg.Clear();
        }

        public IXKOPWybraneOsobyDataTable WybraneOsoby(InfraFlexGrid grid)
        {
            WyborOsobPomoc.WybraneOsoby(grid, XKOPWybraneOsoby);
            return XKOPWybraneOsoby;
        }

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

        public partial class XKOPWybraneOsobyRow : IKluczXKOP { }

        public partial class XKOPWybraneOsobyDataTable : IXKOPWybraneOsobyDataTable
        {
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop)
            {
                // Osoba spoza wybranych nie jest dopisywana do wybranych.
                if (xkop != null && Rows.Find(new object[] { xkop.sySlow, xkop.nrEwid }) != null)
                    WyborOsobPomoc.AktualizujRekord(this, xkop);
            }
        }

        public partial class XKOPRow
        {
            /// <summary>Dane kadrowe osoby (wiersz nadrzędny relacji KPKOP_XKOP); brak - null.</summary>
            public KPKOPRow KPKOPRow { get { return KPKOPRowParent; } }
        }
    }
}
