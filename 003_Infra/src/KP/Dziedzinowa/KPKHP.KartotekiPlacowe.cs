// Część klasy KPKHP dla wykazu składników stałych (CntrlKPPla.KPPLA_STALE_DRUK): ostatni zapis 'U'/'A' umowy do daty
// w wybranym zakładzie - zakład null (firma z jednym zakładem) nie zawęża. Brakowało w częściach; treść z wywołania.
using System;
using Infra.XInfra;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKHP
    {
        public static KPKHP DajObiektOstatniPrzedDataTylkoUA_Zaklad(int nrEwid, char typUmowy, string nrUmowy, DateTime data, XZaklady zaklad)
        {
            return zaklad == null ? DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy, nrUmowy, data)
                : DajObiektOstatniPrzedDataTylkoUA_Zaklad(nrEwid, typUmowy, nrUmowy, data, zaklad.syZak);
        }
    }
}
