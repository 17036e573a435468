// Uzupełnienie WYBOROKPEWOSDataSet (z WYBOROKPEWOSDataSet.xsd) o interfejs IWYBOROSOBDataSet okien wyboru osób
// (jak WYBOROSOBXKOPDataSet) i dopisanie miejscowości osób, z których relacja XSlMiast_XKOP bierze nazwę.
using System.Data;
using Infra.Formy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.OKPEWOS
{
    public partial class WYBOROKPEWOSDataSet : IWYBOROSOBDataSet
    {
        public DataSet ObiektDataSet { get { return this; } }
        public IXKOPforWYBOROSOBDataTable XKOPforWYBOROSOB { get { return XKOP; } }
        public IXKOPWybraneOsobyDataTable XKOPWybraneOsobyforWYBOROSOB { get { return XKOPWybraneOsoby; } }

        /// <summary>Czyści osoby rejestru i nazwy komórek; osoby wybrane i miejscowości zostają dla otwartych okien.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            XKOP.Clear();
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
                // Osoba spoza wybranych (nowa osoba kartoteki) zostaje jedyną osobą wybraną.
                if (xkop != null && Rows.Find(new object[] { xkop.sySlow, xkop.nrEwid }) == null) Clear();
                WyborOsobPomoc.AktualizujRekord(this, xkop);
            }
        }

        public partial class XSlMiastDataTable
        {
            /// <summary>Dopisuje miejscowość o numerze, gdy jej nie ma (istniejącej nie zmienia).</summary>
            public void DopiszJesliBrakuje(short nrMiasta, string nazwa)
            {
                if (FindByNrMiasta(nrMiasta) == null) AddXSlMiastRow(nrMiasta, nazwa);
            }
        }
    }
}
