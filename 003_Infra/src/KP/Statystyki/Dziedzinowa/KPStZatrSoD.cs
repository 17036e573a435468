// Klasa dziedzinowa tabeli KPStZatrSoD: przypisanie umowy stanu dnia do elementu słownika modelu
// struktury (procedura KPGenStanSOData). Brakowała w częściach; metody z wywołań CntrlKPStatystyki.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Statystyki.Dziedzinowa
{
    [InitDb]
    public class KPStZatrSoD
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void UsunNaliczenia(string sySlow, DateTime dataStanu)
        {
            baza.PolBezW("delete from KPStZatrSoD where SySlow=@0 AND DataStanu=@1", sySlow, DbType.AnsiString, 20, dataStanu.Date, DbType.DateTime, 8);
        }
    }
}
