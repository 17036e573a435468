// Parametry poleceń (trójki wartość, DbType, rozmiar) i odczyty wierszy wspólne dla klas
// dziedzinowych PPK (XFirmaCechyPPK, KPKOP_PPK, KPKOP_PPKInfo, PPKSkladki, PPKKorekty).
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.KP.PPK
{
    internal static class PolaPPK
    {
        /// <summary>
        /// A null value becomes DBNull.Value, so a missing field is sent as SQL NULL rather than
        /// left unset.
        /// </summary>
        private static object[] P(object w, DbType t, int r) { return new object[] { w ?? DBNull.Value, t, r }; }
        /// <summary>
        /// The size is the string length but never below 1: "ABC" gives 3, while null and "" both
        /// give 1.
        /// </summary>
        internal static object[] Tekst(string s) { return P(s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        /// <summary>
        /// A char is sent as a one-character fixed-length string; a null char becomes DBNull with
        /// size 1.
        /// </summary>
        internal static object[] Znak(char? c) { return P(c.HasValue ? (object)c.Value.ToString() : null, DbType.AnsiStringFixedLength, 1); }
        internal static object[] Liczba(int? i) { return P(i, DbType.Int32, 4); }
        internal static object[] Kwota(decimal? d) { return P(d, DbType.Decimal, 16); }
        internal static object[] Bit(bool? b) { return P(b, DbType.Boolean, 1); }
        internal static object[] Data(DateTime? d) { return P(d, DbType.DateTime, 8); }
        /// <summary>
        /// Example: Razem(Tekst("X"), Liczba(5)) gives { "X", AnsiString, 1, 5, Int32, 4 }, one
        /// flat array of triples in argument order.
        /// </summary>
        internal static object[] Razem(params object[][] czesci)
        {
            List<object> w = new List<object>();
            foreach (object[] c in czesci) w.AddRange(c);
            return w.ToArray();
        }

        /// <summary>
        /// TrimEnd strips the padding of fixed-length columns. A value of only spaces becomes "",
        /// so the char reader below returns null for it as well.
        /// </summary>
        internal static string Napis(DataRow dr, string k) { return !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? null : Convert.ToString(dr[k]).TrimEnd(); }
        internal static char? Znak(DataRow dr, string k) { string s = Napis(dr, k); return string.IsNullOrEmpty(s) ? (char?)null : s[0]; }
        /// <summary>
        /// A missing column returns null instead of throwing, so a partial select still maps,
        /// leaving the absent fields null.
        /// </summary>
        internal static int? Int(DataRow dr, string k) { return !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]); }
        internal static decimal? Dec(DataRow dr, string k) { return !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]); }
        internal static bool? Bool(DataRow dr, string k) { return !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? (bool?)null : Convert.ToBoolean(dr[k]); }
        internal static DateTime? Dt(DataRow dr, string k) { return !dr.Table.Columns.Contains(k) || dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]); }

        /// <summary>Lista parametrów @0..@n-1 do wstawienia.</summary>
        internal static string Parametry(int n)
        {
            // Example: n = 3 gives "@0, @1, @2"; n = 0 gives an empty string.
            string[] p = new string[n];
            for (int i = 0; i < n; i++) p[i] = "@" + i;
            return string.Join(", ", p);
        }
    }
}
