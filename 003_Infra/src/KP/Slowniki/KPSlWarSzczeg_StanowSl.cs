// Słownik warunków szczególnych pracy przypisanych stanowiskom pracy (tabela KPSlWarSzczeg_StanowSl:
// stanowisko, warunek ze słownika różnych SymbSlow/Kod, okres obowiązywania, metoda liczenia dni, źródło
// danych). Brakował w częściach; metoda z wywołania w CntrlHarmonogramy.WarunkiSzczegolne (naliczenie wg stanowisk).
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    [InitDb]
    [InitUpr]
    public class KPSlWarSzczeg_StanowSl
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Wszystkie przypisania warunków do stanowisk danego źródła danych ('S' - stanowiska), wg stanowiska i daty początku.</summary>
        public static void DajWszystkoStanowiskaPr(DSKPSlWarSzczeg_StanowSl ds, char zrodloDanych)
        {
            baza.PolDajDS_DA("select KodStPr, SymbSlow, Kod, OdDnia, DoDnia, MetodaObliczDni, ZrodloDanych from KPSlWarSzczeg_StanowSl where ZrodloDanych=@0 order by KodStPr, OdDnia",
                ds.KPSlWarSzczeg_StanowSl.TableName, ds, zrodloDanych.ToString(), DbType.AnsiStringFixedLength, 1);
        }
    }
}
