// Część klasy KPKOPNagrody: usunięcie wpisów umowy spoza jej okresu po zmianie dat umowy w oknie zatrudnienia (CtrlKPZATR_UP).
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPNagrody
    {
        /// <summary>Usuwa wpisy umowy spoza okresu od-do.</summary>
        public static void UsunWpisyNieWOkresie(int nrEwid, char typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            baza.PolBezW("delete from KPKOPNagrody where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND (DataNagrody<@3 OR DataNagrody>@4)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime)));
        }
    }
}
