// Część klasy KPKUPlace: daty zmian składników umowy wołane z okna zatrudnienia (nowa data zmiany w aneksie i
// angażu; przesunięcie daty umowy w CtrlKPZATR_UP - przeniesienie wpisów z początku umowy, usunięcie spoza okresu).
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPlace
    {
        /// <summary>Czy umowa ma jakikolwiek składnik zmieniony z datą dataZmiany.</summary>
        public static bool CzyIstniejeDataZmiany(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            return baza.PolDajInt("select count(*) from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataZmiany.Date, DbType.DateTime))) > 0;
        }

        /// <summary>Przenosi wpisy z dotychczasowej daty umowy na nową datę umowy.</summary>
        public static void ZmienDateUmowy(int nrEwid, char typUmowy, string nrUmowy, DateTime dataPoprz, DateTime dataNowa)
        {
            baza.PolBezW("update KPKUPlace set DataZmiany=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@4",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataNowa.Date, DbType.DateTime), P(dataPoprz.Date, DbType.DateTime)));
        }

        /// <summary>Usuwa wpisy umowy z datą zmiany przed data.</summary>
        public static void UsunWpisyPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            baza.PolBezW("delete from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany<@3",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(data.Date, DbType.DateTime)));
        }

        /// <summary>Usuwa wpisy umowy z datą zmiany po data.</summary>
        public static void UsunWpisyPoDacie(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            baza.PolBezW("delete from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany>@3",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(data.Date, DbType.DateTime)));
        }
    }
}
