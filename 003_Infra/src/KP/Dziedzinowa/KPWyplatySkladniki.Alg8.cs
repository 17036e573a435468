// Zapytania KPWyplatySkladniki dla algorytmu 8 (CntrlKPAlgorytmy: wypłaty osoby składników klucza zaliczania
// KPOpisKlZal należne za kwartał lub za rok).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Algorytm 8: wypłaty osoby (typ umowy, podst./dodat.) składników klucza kodKlucza (KPOpisKlZal) należne za kwartał.</summary>
        public static void DajWierszeKwartalDoAlg8(char typUmowy, int nrEwid, string kodKlucza, RokKwartal rk, char podstDodat, DataTable dt)
        {
            // The year goes in before the quarter, so ParametryAlg8 binds the year to @4 and the
            // quarter to @5, as the condition text expects. Swapping the two arguments would
            // compare RokNalezny with the quarter number.
            WierszeAlg8("RokNalezny=@4 AND KwartalNalezny=@5", ParametryAlg8(typUmowy, nrEwid, kodKlucza, podstDodat, rk.Rok, rk.Kwartal), dt);
        }

        /// <summary>Algorytm 8: wypłaty osoby składników klucza kodKlucza (KPOpisKlZal) należne za rok.</summary>
        public static void DajWierszeRokNalDoAlg8(char typUmowy, int nrEwid, string kodKlucza, int rokNal, char podstDodat, DataTable dt)
        {
            WierszeAlg8("RokNalezny=@4", ParametryAlg8(typUmowy, nrEwid, kodKlucza, podstDodat, rokNal), dt);
        }

        private static object[] ParametryAlg8(char typUmowy, int nrEwid, string kodKlucza, char podstDodat, params int[] liczby)
        {
            // A null key becomes empty, and spaces are trimmed before binding, so the declared
            // size is the trimmed length. For example, " 0000002 " binds as "0000002" with size 7.
            kodKlucza = (kodKlucza ?? "").Trim();
            // Math.Max keeps the size at least 1 when the key is empty. The char arguments are
            // sent as one-character strings of size 1.
            List<object> p = new List<object> { typUmowy.ToString(), DbType.AnsiStringFixedLength, 1, nrEwid, DbType.Int32, 4,
                kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length), podstDodat.ToString(), DbType.AnsiStringFixedLength, 1 };
            // Each number adds one Int32 triple of size 4, so two numbers fill @4 and @5.
            foreach (int l in liczby) p.AddRange(new object[] { l, DbType.Int32, 4 });
            return p.ToArray();
        }

        private static void WierszeAlg8(string warunek, object[] parametry, DataTable dt)
        {
            // The key is matched through an "in" subquery, so a component listed several times
            // under the key still yields each payout row once. A null WartoscBilansowa is returned
            // as 0.
            string sql = "select KodSkPl, RokObrach, McObrach, coalesce(WartoscBilansowa, 0) as WartoscBilansowa from KPWyplatySkladniki"
                + " where TypUmowy=@0 AND NrEwid=@1 AND PodstDodat=@3 AND KodSkPl in (select KodSkl from KPOpisKlZal where KodKlucza=@2) AND " + warunek;
            // If dt belongs to a DataSet, rows load into that set under dt's table name. Otherwise
            // a separate result table is merged into dt.
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, parametry);
            else dt.Merge(baza.PolDajDT_DA(sql, parametry));
        }
    }
}
