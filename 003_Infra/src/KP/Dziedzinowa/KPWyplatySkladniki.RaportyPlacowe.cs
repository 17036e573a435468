// Zapytania KPWyplatySkladniki dla raportów płacowych R4 (CntrlRaportyPlacowe.KPRaportyR4_Generuj_MC): składniki
// list płac miesiąca obrachunkowego z danymi osoby i kryteriów porządkowania oraz miesiące należne wcześniejsze niż
// miesiąc raportu (wypłaty po zakończeniu umowy), dla których trzeba przeliczyć statystykę miesięczną.
// Warunki: rejestr (W - wszystkie), wybrane listy płac, zakład, miejsce wypłaty, węzeł struktury organizacyjnej
// (model i pozycja), kod umowy, waluta, osoba.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.RaportyPlacowe;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Warunek SQL i parametry (od @2) dla list płac miesiąca; @0 - rok, @1 - miesiąc obrachunkowy.</summary>
        private static string WarunekRaportuPlacowego(WarunkiWydruku w, RokMiesiac rm, string[] skladniki, List<object> p)
        {
            // Appends one triple to p and returns its placeholder, numbered from how many triples
            // p holds. After the first call p.Count is 3, so it returns "@0". Because of this, p
            // must start empty and be filled only through par.
            Func<object, DbType, string> par = (v, t) =>
            {
                if (v is char) v = v.ToString();
                p.Add(v); p.Add(t); p.Add(v is string ? Math.Max(1, ((string)v).Length) : 8);
                return "@" + (p.Count / 3 - 1);
            };
            // These two calls must come first so that the year and month get @0 and @1. Both the
            // base condition and the earlier-month comparison in
            // DajMiesiaceZakonczeniaUmowyWyplatyJezeliPrzedWarunkami refer to those two names.
            par(rm.Rok, DbType.Int16);
            par(rm.Miesiac, DbType.Int16);
            string s = " where s.RokObrach=@0 AND s.McObrach=@1";
            // Both 'W' and an unset '\0' mean no register filter.
            if (w.RejestrLp != 'W' && w.RejestrLp != '\0')
                s += " AND s.RejestrLP=" + par(w.RejestrLp, DbType.AnsiStringFixedLength);
            // Each selected list adds five parameters, and the lists are joined with OR. With no
            // register filter, two lists take @2..@11; with one, they take @3..@12.
            if (w.ListyPlac != null && w.ListyPlac.Length > 0)
                s += " AND (" + string.Join(" OR ", w.ListyPlac.Select(l => "(s.OkresO=" + par(l.OkresO, DbType.Int16) + " AND s.RejestrLP=" + par(l.RejestrLP, DbType.AnsiStringFixedLength)
                    + " AND s.RokObrach=" + par(l.RokObrach, DbType.Int16) + " AND s.McObrach=" + par(l.McObrach, DbType.Int16) + " AND s.NrListy=" + par(l.NrListy, DbType.Int16) + ")")) + ")";
            if (!string.IsNullOrEmpty(w.Zaklad))
                s += " AND o.Zaklad=" + par(w.Zaklad, DbType.AnsiString);
            if (!string.IsNullOrEmpty(w.MiejsceWyplaty))
                s += " AND o.MiejsceWypl=" + par(w.MiejsceWyplaty, DbType.AnsiString);
            // The position in the model is filtered only when the model number is also given.
            // Without the model, LpPozGaleziModeluSO is ignored.
            if (w.NrDefModeluSO.HasValue)
                s += " AND o.NrDefSO=" + par((int)w.NrDefModeluSO.Value, DbType.Int32) + (w.LpPozGaleziModeluSO.HasValue ? " AND o.LpPozSO=" + par((int)w.LpPozGaleziModeluSO.Value, DbType.Int32) : "");
            if (!string.IsNullOrEmpty(w.RodzajUmowy))
                s += " AND u.KodUmowy=" + par(w.RodzajUmowy, DbType.AnsiString);
            if (!string.IsNullOrEmpty(w.SymbolWaluty))
                s += " AND s.SyWaluty=" + par(w.SymbolWaluty, DbType.AnsiString);
            if (w.NrEwid.HasValue)
                s += " AND s.NrEwid=" + par(w.NrEwid.Value, DbType.Int32);
            // A null array means no component filter. An empty array produces "in ('')", which
            // restricts to an empty code instead of dropping the filter.
            if (skladniki != null)
                s += " AND s.KodSkPl in (" + (skladniki.Length == 0 ? "''" : string.Join(", ", skladniki.Select(k => par(k, DbType.AnsiString)))) + ")";
            return s;
        }

        /// <summary>
        /// The inner join to KPWyplatyOsoby drops components that have no matching person row on
        /// that list. The contract, contract dictionary and personal data are left joins, so a
        /// missing entry leaves those columns null.
        /// </summary>
        private const string ZrodloRaportuPlacowego = " from KPWyplatySkladniki s"
            + " join KPWyplatyOsoby o on o.OkresO=s.OkresO AND o.RejestrLP=s.RejestrLP AND o.RokObrach=s.RokObrach AND o.McObrach=s.McObrach AND o.NrListy=s.NrListy"
            + " AND o.NrEwid=s.NrEwid AND o.NrUmowyWyplaty=s.NrUmowyWyplaty AND o.TypUmowy=s.TypUmowy"
            + " left outer join KPKUPiC u on u.NrEwid=s.NrEwid AND u.TypUmowy=s.TypUmowy AND u.NrUmowy=s.NrUmowyWyplaty"
            + " left outer join KPSlUmowy n on n.TypUmowy=s.TypUmowy AND n.Kod=u.KodUmowy"
            + " left outer join XKOP k on k.SySlow='XKP' AND k.NrEwid=s.NrEwid";

        /// <summary>
        /// Sumy składników (kody skladnikiDoRaportu) osób z list płac miesiąca spełniających warunki, po osobie, składniku
        /// i walucie, wg osób, do tabeli tab (KPWyplatySkladniki zbioru DSRaportyPlacoweWydruk); kod umowy z nazwą ze słownika
        /// umów, etat - z ostatniej zmiany
        /// umowy do końca miesiąca.
        /// </summary>
        public static void DajDaneRaportyPlacowe(WarunkiWydruku warunki, RokMiesiac rokMiesiac, string[] skladnikiDoRaportu, DSRaportyPlacoweWydruk.KPWyplatySkladnikiDataTable tab)
        {
            List<object> p = new List<object>();
            string warunek = WarunekRaportuPlacowego(warunki, rokMiesiac, skladnikiDoRaportu, p);
            // Rows are grouped by person, component and currency. The person and contract columns
            // come through max, and the result is read by position, indexes 0 to 13 in select
            // order.
            DataTable t = baza.PolDajDT_DA("select s.NrEwid, max(k.Nazwisko), max(k.Imie1), max(k.Imie2), s.KodSkPl, s.SyWaluty, sum(s.WartoscLP), sum(s.WartoscBilansowa),"
                + " max(o.MiejsceWypl), max(o.NzMiejsceWypl), max(u.KodUmowy), max(s.TypUmowy), max(s.NrUmowyWyplaty), max(n.Nazwa)"
                + ZrodloRaportuPlacowego + warunek + " group by s.NrEwid, s.KodSkPl, s.SyWaluty order by s.NrEwid, s.KodSkPl", p.ToArray());
            foreach (DataRow r in t.Rows)
            {
                var w = tab.NewKPWyplatySkladnikiRow();
                w.NrEwid = Convert.ToInt32(r[0]);
                w.Nazwisko = r.IsNull(1) ? "" : Convert.ToString(r[1]).Trim();
                w.Imie1 = r.IsNull(2) ? "" : Convert.ToString(r[2]).Trim();
                w.Imie2 = r.IsNull(3) ? "" : Convert.ToString(r[3]).Trim();
                w.KodSkPl = Convert.ToString(r[4]).Trim();
                // A blank or null currency is left unset instead of being stored as spaces.
                if (!r.IsNull(5) && Convert.ToString(r[5]).Trim() != "") w.SyWaluty = Convert.ToString(r[5]);
                // A sum over only null values comes back null and is stored as 0.
                w.WartoscLp = r.IsNull(6) ? 0 : Convert.ToDecimal(r[6]);
                w.WartoscBilansowa = r.IsNull(7) ? 0 : Convert.ToDecimal(r[7]);
                if (!r.IsNull(8)) w.MiejsceWypl = Convert.ToString(r[8]);
                if (!r.IsNull(9)) w.NazwaMiejscaWypl = Convert.ToString(r[9]);
                if (!r.IsNull(10)) w.KodUmowy = Convert.ToString(r[10]);
                if (!r.IsNull(13)) w.KodUmowyNazwa = Convert.ToString(r[13]);
                // The position (etat) lookup needs both contract type and contract number. The
                // type's first character is passed, and each row runs its own lookup at the end of
                // the report month.
                if (!r.IsNull(11) && !r.IsNull(12))
                {
                    KPKHP khp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(w.NrEwid, Convert.ToString(r[11])[0], Convert.ToString(r[12]), rokMiesiac.KoniecMiesiaca);
                    // If no contract change is found, or its position is empty, Etat stays unset.
                    if (khp != null && !string.IsNullOrEmpty(khp.etat)) w.Etat = khp.etat;
                }
                tab.AddKPWyplatySkladnikiRow(w);
            }
        }

        /// <summary>
        /// Miesiące należne wcześniejsze niż miesiąc raportu, za które listy płac miesiąca spełniające warunki wypłaciły
        /// składniki raportu (wypłaty po zakończeniu umowy), rosnąco.
        /// </summary>
        public static RokMiesiac[] DajMiesiaceZakonczeniaUmowyWyplatyJezeliPrzedWarunkami(WarunkiWydruku warunki, RokMiesiac rokMiesiac, string[] skladnikiDoRaportu)
        {
            List<object> p = new List<object>();
            string warunek = WarunekRaportuPlacowego(warunki, rokMiesiac, skladnikiDoRaportu, p);
            // Reuses the report condition and its parameters, then compares months as
            // year*12+month. For a report in month 3 of year R, a due month 12 of year R-1 gives
            // R*12, which is below R*12+3, so it is included. A null year or a month outside 1..12
            // is excluded.
            DataTable t = baza.PolDajDT_DA("select distinct s.RokNalezny, s.McNalezny" + ZrodloRaportuPlacowego + warunek
                + " AND s.RokNalezny is not null AND s.McNalezny between 1 and 12 AND (s.RokNalezny*12 + s.McNalezny) < (@0*12 + @1) order by s.RokNalezny, s.McNalezny", p.ToArray());
            // distinct and the order by give unique (year, month) pairs in ascending order.
            return t.Rows.Cast<DataRow>().Select(r => new RokMiesiac(Convert.ToInt32(r[0]), Convert.ToInt32(r[1]))).ToArray();
        }
    }
}
