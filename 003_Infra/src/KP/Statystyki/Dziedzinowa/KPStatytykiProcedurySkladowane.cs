// Wywołania procedur składowanych naliczeń statystyk zatrudnienia (procedury w 000_Infra/sql/064_kp_zus.sql).
// Brakowała w częściach; sygnatury z wywołań CntrlKPStatystyki.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    internal static class KPStatytykiProcedurySkladowane
    {
        /// <summary>Stan zatrudnienia na dzień (KPStZatrD) i jego nagłówek (KPStArchD).</summary>
        internal static void KPGenStanZatrData(DostepBd baza, Uprawnienia upr, DateTime data)
        {
            baza.PolBezW("call KPGenStanZatrData(@0, @1)", data.Date, DbType.DateTime, 8, upr.Login, DbType.AnsiString, 30);
        }

        /// <summary>Stan zatrudnienia w miesiącu (KPStZatrS) i jego nagłówek (KPStArchS).</summary>
        internal static void KPGenStanZatrMc(DostepBd baza, Uprawnienia upr, int lpNaliczenia, int rok, int miesiac)
        {
            baza.PolBezW("call KPGenStanZatrMc(@0, @1, @2, @3)", lpNaliczenia, DbType.Int32, 4, rok, DbType.Int32, 4,
                miesiac, DbType.Int32, 4, upr.Login, DbType.AnsiString, 30);
        }

        /// <summary>Przypisania umów stanu dziennego do słowników modelu struktury nrDef (KPStZatrSoD).</summary>
        internal static void KPGenStanSOData(DostepBd baza, Uprawnienia upr, DateTime data, int nrDef, int okresO)
        {
            baza.PolBezW("call KPGenStanSOData(@0, @1, @2)", data.Date, DbType.DateTime, 8, nrDef, DbType.Int32, 4, okresO, DbType.Int32, 4);
        }

        /// <summary>Przypisania umów stanu miesięcznego do słowników modelu struktury nrDef (KPStZatrSoS).</summary>
        internal static void KPGenStanSOMc(DostepBd baza, Uprawnienia upr, int lpNaliczenia, int rok, int miesiac, int nrDef, int okresO)
        {
            baza.PolBezW("call KPGenStanSOMc(@0, @1, @2, @3, @4)", lpNaliczenia, DbType.Int32, 4, rok, DbType.Int32, 4,
                miesiac, DbType.Int32, 4, nrDef, DbType.Int32, 4, okresO, DbType.Int32, 4);
        }
    }
}
