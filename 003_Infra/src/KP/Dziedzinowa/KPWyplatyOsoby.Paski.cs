// Część klasy dziedzinowej KPWyplatyOsoby: zapytania wydruków pasków listy płac, których brakowało w częściach
// (wołają CntrlListaPlac.WydrukListy): osoby pasków (dane osoby, miejsce wypłaty i komórka z listy z nazwą ze słownika komórek, nazwa rodzaju umowy,
// kod NFZ z okresów ubezpieczenia umowy) i daty wypłat list,
// na które liczy się statystyki zatrudnienia do podziału wydruku. Wydruki zbiorcze i skumulowane dają jedną
// pozycję na osobę i umowę (z pierwszej listy). Podziału wg segmentów modelu organizacyjnego zapytania nie
// wypełniają (kolumny segmentu puste).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatyOsoby
    {
        /// <summary>
        /// Joins each person row to its list in KPWyplatyRejestr by the five-part list key. The
        /// left joins add person data from XKOP rows with SySlow 'XKP' and the unit name from
        /// KPSlKOrg. The text ends in "where ", so the condition built by Warunki follows it
        /// directly.
        /// </summary>
        private const string ZListami = " from KPWyplatyOsoby o join KPWyplatyRejestr r on r.OkresO=o.OkresO AND r.RejestrLP=o.RejestrLP AND r.RokObrach=o.RokObrach"
            + " AND r.McObrach=o.McObrach AND r.NrListy=o.NrListy left join XKOP x on x.SySlow='XKP' AND x.NrEwid=o.NrEwid left join KPSlKOrg g on g.Kod=o.Komorka where ";

        /// <summary>
        /// Used with group by NrEwid, TypUmowy, NrUmowyWyplaty, so a person with one contract on
        /// several selected lists gives one row, and each list-key column takes its own minimum
        /// over those rows. Missing names, identifiers, unit and contract name become "". KodNFZ
        /// stays null when no insurance period of the contract has a non-empty code.
        /// </summary>
        private const string KolumnyPaska = "min(o.OkresO) as OkresO, min(o.RejestrLP) as RejestrLP, min(o.RokObrach) as RokObrach, min(o.McObrach) as McObrach,"
            + " min(o.NrListy) as NrListy, o.NrEwid, o.TypUmowy, o.NrUmowyWyplaty, max(x.Nazwisko) as Nazwisko, max(x.Imie1) as Imie1, coalesce(max(x.Imie2), '') as Imie2,"
            + " coalesce(max(x.PESEL), '') as PESEL, coalesce(max(x.NIP), '') as NIP, coalesce(max(o.Komorka), '') as Komorka, coalesce(max(g.Nazwa), '') as NazwaKomorki,"
            + " coalesce((select max(u.Nazwa) from KPKUPiC k join KPSlUmowy u on u.TypUmowy=k.TypUmowy AND u.Kod=k.KodUmowy where k.TypUmowy=o.TypUmowy AND k.NrEwid=o.NrEwid AND k.NrUmowy=o.NrUmowyWyplaty), '') as NazwaUmowy, max(o.MiejsceWypl) as MiejsceWypl, max(o.NzMiejsceWypl) as NazwaMiejscaWypl,"
            + " (select max(z.KodNFZ) from KPKUPiCUZUS z where z.TypUmowy=o.TypUmowy AND z.NrEwid=o.NrEwid AND z.NrUmowy=o.NrUmowyWyplaty AND z.KodNFZ<>'') as KodNFZ";

        /// <summary>Warunek list (bez warunków - listy rejestru) i jego parametry.</summary>
        private static string Warunki(List<object> p, char rejestr, string dodatkowe, bool walutaBilansowa, string walutaSymbol, ListaPlacId[] wybrane, params object[] wartosci)
        {
            // Appends a value, type, size triple to p and returns its @ number as p.Count / 3 - 1:
            // the first call leaves 3 items and gives "@0", the next gives "@1". Non-strings get
            // size 8; strings get their length, at least 1.
            Func<object, DbType, string> par = (w, t) => { p.AddRange(new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }); return "@" + (p.Count / 3 - 1); };
            // The register is always the first parameter, @0, and every caller passes a fresh,
            // empty p.
            string sql = "o.RejestrLP=" + par(rejestr.ToString(), DbType.AnsiStringFixedLength);
            // Each ? in dodatkowe is replaced by the next value in wartosci. ListaPaska splits
            // into five parts: the first four get @1-@4 and the empty last part gets none.
            // DateTime values are sent as DbType.DateTime and everything else as Int32.
            string[] czesci = dodatkowe.Split('?');
            for (int i = 0; i < czesci.Length; i++)
                sql += czesci[i] + (i < wartosci.Length ? par(wartosci[i], wartosci[i] is DateTime ? DbType.DateTime : DbType.Int32) : "");
            // Currency filter applies only when the base currency is not wanted and a symbol is
            // given.
            if (!walutaBilansowa && !string.IsNullOrEmpty(walutaSymbol)) sql += " AND r.SyWaluty=" + par(walutaSymbol, DbType.AnsiString);
            // Each selected list adds four parameters and one bracketed group, joined with OR; two
            // lists add eight parameters after those already in p.
            if (wybrane != null && wybrane.Length > 0)
                sql += " AND (" + string.Join(" OR ", wybrane.Select(l => "(o.OkresO=" + par(l.OkresO, DbType.Int32) + " AND o.RokObrach=" + par(l.RokObrach, DbType.Int32)
                    + " AND o.McObrach=" + par(l.McObrach, DbType.Int32) + " AND o.NrListy=" + par(l.NrListy, DbType.Int32) + ")").ToArray()) + ")";
            return sql;
        }

        private static void Osoby(string warunek, List<object> p, DataTable dt)
        {
            string sql = "select " + KolumnyPaska + ZListami + warunek + " group by o.NrEwid, o.TypUmowy, o.NrUmowyWyplaty order by max(x.Nazwisko), max(x.Imie1), o.NrEwid";
            // A table that belongs to a DataSet is filled through that DataSet under its table
            // name; a stand-alone table has the result merged into it.
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, p.ToArray());
            else dt.Merge(baza.PolDajDT_DA(sql, p.ToArray()));
        }

        private static DateTime[] Daty(string warunek, List<object> p)
        {
            // SQL distinct compares full date-times, so the time is cut off in C# and Distinct is
            // applied again: payouts at 10:00 and 14:00 on one day give one date.
            return baza.PolDajDT_DA("select distinct r.DataWyplaty" + ZListami + warunek + " AND r.DataWyplaty is not null", p.ToArray())
                .Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r[0]).Date).Distinct().ToArray();
        }

        /// <summary>
        /// Each ? becomes the next value passed to Warunki, in the order written.
        /// </summary>
        private const string ListaPaska = " AND o.OkresO=? AND o.RokObrach=? AND o.McObrach=? AND o.NrListy=?";
        private const string McObrach = " AND o.RokObrach=? AND o.McObrach=?";
        private const string McWyplaty = " AND Year(r.DataWyplaty)=? AND Month(r.DataWyplaty)=?";
        private const string DzienWyplaty = " AND r.DataWyplaty=?";

        /// <summary>
        /// Passes true for walutaBilansowa, so a single list is never filtered by currency. Warunki
        /// fills p before Daty reads it because C# evaluates arguments left to right.
        /// </summary>
        public static DateTime[] DajDatyNaliczeniaStatystykDoWydrukuPaskaListyPlac(int okresO, char rejestr, RokMiesiac rm, int nrListy)
        {
            List<object> p = new List<object>();
            return Daty(Warunki(p, rejestr, ListaPaska, true, null, null, okresO, rm.Rok, rm.Miesiac, nrListy), p);
        }

        public static DateTime[] DajDatyNaliczeniaStatystykDoWydrukuPaskaZbiorczegoZaMcObrach(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol)
        {
            List<object> p = new List<object>();
            return Daty(Warunki(p, rejestr, McObrach, walutaBilansowa, walutaSymbol, null, rm.Rok, rm.Miesiac), p);
        }

        public static DateTime[] DajDatyNaliczeniaStatystykDoWydrukuPaskaZbiorczegoZaMcWyplaty(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol)
        {
            List<object> p = new List<object>();
            return Daty(Warunki(p, rejestr, McWyplaty, walutaBilansowa, walutaSymbol, null, rm.Rok, rm.Miesiac), p);
        }

        public static DateTime[] DajDatyNaliczeniaStatystykDoWydrukuPaskaSkumulowanego(char rejestr, DateTime dataWyplaty, bool walutaBilansowa, string walutaSymbol)
        {
            List<object> p = new List<object>();
            // The time part of dataWyplaty is dropped before comparing with r.DataWyplaty.
            return Daty(Warunki(p, rejestr, DzienWyplaty, walutaBilansowa, walutaSymbol, null, dataWyplaty.Date), p);
        }

        public static void DajOsobyDoWydrukuPaskaListyPlac(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrDefModelu, int nrSegmentu, DataTable dt)
        {
            List<object> p = new List<object>();
            Osoby(Warunki(p, rejestr, ListaPaska, true, null, null, okresO, rm.Rok, rm.Miesiac, nrListy), p, dt);
        }

        public static void DajOsobyDoWydrukuPaskaSkumulowanego(char rejestr, DateTime dataWyplaty, bool walutaBilansowa, string walutaSymbol,
            int nrDefModelu, int nrSegmentu, ListaPlacId[] wybrane, DataTable dt)
        {
            List<object> p = new List<object>();
            // wybrane narrows the day's lists to the chosen ones; null or an empty array keeps all
            // of them.
            Osoby(Warunki(p, rejestr, DzienWyplaty, walutaBilansowa, walutaSymbol, wybrane, dataWyplaty.Date), p, dt);
        }

        public static void DajOsobyDoWydrukuPaskaZbiorczoZaMiesiacObrach(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol,
            int nrDefModelu, int nrSegmentu, ListaPlacId[] wybrane, DataTable dt)
        {
            List<object> p = new List<object>();
            Osoby(Warunki(p, rejestr, McObrach, walutaBilansowa, walutaSymbol, wybrane, rm.Rok, rm.Miesiac), p, dt);
        }

        public static void DajOsobyDoWydrukuPaskaZbiorczoZaMiesiacWyplaty(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol,
            int nrDefModelu, int nrSegmentu, ListaPlacId[] wybrane, DataTable dt)
        {
            List<object> p = new List<object>();
            Osoby(Warunki(p, rejestr, McWyplaty, walutaBilansowa, walutaSymbol, wybrane, rm.Rok, rm.Miesiac), p, dt);
        }
    }
}
