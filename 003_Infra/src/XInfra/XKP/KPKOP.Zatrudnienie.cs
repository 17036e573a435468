// Część klasy KPKOP: status umowy osoby ustawiany przez okno zatrudnienia (CtrlKPZATR_UP: nowa i zakończona umowa).
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP
{
    public partial class KPKOP
    {
        /// <summary>Wpisuje status umowy (StatusUm) osoby rejestru KP.</summary>
        public static void UstawStatusUmowy(string sySlow, int nrEwid, string status)
        {
            baza.PolBezW("update KPKOP set StatusUm=@0 where SySlow=@1 AND NrEwid=@2",
                Razem(P(status, DbType.AnsiString), P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32)));
        }
    }
}
