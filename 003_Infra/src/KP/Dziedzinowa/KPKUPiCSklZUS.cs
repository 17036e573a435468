// Klasa dziedzinowa tabeli KPKUPiCSklZUS (obowiązek składek ZUS ustalony dla umowy: osoba, umowa, tytuł
// ubezpieczenia i początek jego okresu, typ składki, od daty zmiany; obowiązek ubezpieczonego i płatnika
// O/D/N). Brakowała w częściach; metody i pola z wywołań (CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb, eksport ZUS).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    public partial class KPKUPiCSklZUS
    {
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public string kodUbZUS = "";
        public DateTime? okresOd;
        public string typSkladki = "";
        public DateTime dataZmiany;
        public char? obowUbezp = null;
        public char? obowPlatnik = null;

        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w ?? "", t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>
        /// Obowiązek zapisany dla umowy, tytułu (od początku okresu) i typu składki, z najpóźniejszą datą zmiany nie
        /// późniejszą niż data; brak - null.
        /// </summary>
        public static KPKUPiCSklZUS DajObiekt_EksportZus(int nrEwid, char typUmowy, string nrUmowy, string kodUbZUS, DateTime? okresOd, string typSkladki, DateTime data)
        {
            List<object> p = new List<object>();
            p.AddRange(P(nrEwid, DbType.Int32)); p.AddRange(P(typUmowy, DbType.AnsiString)); p.AddRange(P(nrUmowy, DbType.AnsiString));
            p.AddRange(P(kodUbZUS, DbType.AnsiString)); p.AddRange(P(okresOd, DbType.DateTime)); p.AddRange(P(typSkladki, DbType.AnsiString));
            p.AddRange(P(data, DbType.DateTime));
            DataTable dt = baza.PolDajDT_DA("select NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik from KPKUPiCSklZUS "
                + "where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4 AND TypSkladki=@5 AND DataZmiany<=@6 order by DataZmiany desc", p.ToArray());
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            Func<string, char?> zn = k => r.IsNull(k) || Convert.ToString(r[k]).Length == 0 ? (char?)null : Convert.ToString(r[k])[0];
            return new KPKUPiCSklZUS
            {
                nrEwid = Convert.ToInt32(r["NrEwid"]), typUmowy = Convert.ToString(r["TypUmowy"])[0], nrUmowy = Convert.ToString(r["NrUmowy"]).Trim(),
                kodUbZUS = Convert.ToString(r["KodUbZUS"]).Trim(), okresOd = Convert.ToDateTime(r["OkresOd"]), typSkladki = Convert.ToString(r["TypSkladki"]).Trim(),
                dataZmiany = Convert.ToDateTime(r["DataZmiany"]), obowUbezp = zn("ObowUbezp"), obowPlatnik = zn("ObowPlatnik")
            };
        }
        /// <summary>Obowiązki składek umowy dla tytułu ubezpieczenia od początku okresu, wg typu składki i daty zmiany.</summary>
        public static DataTable DajWiersze(int nrEwid, char typUmowy, string nrUmowy, string kodUbZUS, DateTime okresOd)
        {
            List<object> p = new List<object>();
            p.AddRange(P(nrEwid, DbType.Int32)); p.AddRange(P(typUmowy, DbType.AnsiString)); p.AddRange(P(nrUmowy, DbType.AnsiString));
            p.AddRange(P(kodUbZUS, DbType.AnsiString)); p.AddRange(P(okresOd, DbType.DateTime));
            return baza.PolDajDT_DA("select NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik from KPKUPiCSklZUS "
                + "where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4 order by TypSkladki, DataZmiany", p.ToArray());
        }
    }
}
