// Część klasy KPKOPBadania: usunięcie wpisów umowy spoza jej okresu po zmianie dat umowy w oknie zatrudnienia (CtrlKPZATR_UP).
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKOPBadania
    {
        /// <summary>Usuwa wpisy umowy spoza okresu od-do.</summary>
        public static void UsunWpisyNieWOkresie(int nrEwid, char typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            baza.PolBezW("delete from KPKOPBadania where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND (DataBadania<@3 OR DataBadania>@4)",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime)));
        }

        /// <summary>Zapisuje wiersz zapisany dotąd pod datą i kodem badania dataPoprz/kodPoprz.</summary>
        public bool Modyfikuj(DateTime dataPoprz, string kodPoprz)
        {
            baza.PolBezW("delete from KPKOPBadania where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataBadania=@3 AND KodBadania=@4",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataPoprz, DbType.DateTime), P(kodPoprz, DbType.AnsiString)));
            return Dopisz();
        }

        /// <summary>Usuwa wiersz.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPKOPBadania where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataBadania=@3 AND KodBadania=@4",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataBadania, DbType.DateTime), P(kodBadania, DbType.AnsiString)));
            return true;
        }
    }
}
