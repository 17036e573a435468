// Część klasy KPAbsenc: absencje osoby do znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPAbsenc
    {
        private static object[] Trojka(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Trojki(params object[] pary) { object[] w = new object[pary.Length / 2 * 3]; for (int i = 0; i < pary.Length / 2; i++) Array.Copy(Trojka(pary[2 * i], (DbType)pary[2 * i + 1]), 0, w, 3 * i, 3); return w; }

        /// <summary>Absencje wykorzystane w okresie wg kodu (znaczniki KPUDAWRZ, KPUGAWRZ): dni i godziny robocze absencji rodzaju umowy,
        /// dni i godziny ekwiwalentu (limity z akcją WE) i bilansu otwarcia (akcja BO) z dniem uprawnienia w okresie; bez umowy - null.</summary>
        public static DataTable Daj_KPU_AWRZ(KPKUPiC umowa, DateTime dataOd, DateTime dataDo)
        {
            if (umowa == null) return null;
            return baza.PolDajDT_DA("select k.KodAbsencji, sum(k.DniRobocze) as DniRobocze, sum(k.GodzRobocze) as GodzRobocze, sum(k.DniEkw) as DniEkw, sum(k.GodzEkw) as GodzEkw, sum(k.DniBO) as DniBO, sum(k.GodzBO) as GodzBO from ("
                + " select KodAbsencji, DniRobocze, GodzRobocze, 0 as DniEkw, 0 as GodzEkw, 0 as DniBO, 0 as GodzBO from KPAbsenc where NrEwid=@0 AND PodstDodat=@1 AND DataOd>=@2 AND DataOd<=@3"
                + " union all select KodSkl, 0, 0, case when Akcja3='WE' then LimitDni else 0 end, case when Akcja3='WE' then LimitGodz else 0 end, case when Akcja3='BO' then LimitDni else 0 end, case when Akcja3='BO' then LimitGodz else 0 end"
                + " from KPLimityAbsPrac where NrEwid=@0 AND PodstDodat=@1 AND DataUprawn>=@2 AND DataUprawn<=@3 AND Akcja3 in ('WE', 'BO')) k group by k.KodAbsencji",
                Trojki(umowa.nrEwid, DbType.Int32, umowa.podstDodat, DbType.AnsiStringFixedLength, dataOd, DbType.DateTime, dataDo, DbType.DateTime));
        }

        /// <summary>Absencje umowy w okresie (znaczniki KPUOAOZ, KPUOAOZT): DataOd, DataDo, DniKalend, kod, typ i nazwa składnika, wg początku.</summary>
        public static DataTable Daj_KPU_OAOZ(int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo)
        {
            return baza.PolDajDT_DA("select a.KodAbsencji, s.TypSkPl, s.NazwaSkr, a.DataOd, a.DataDo, a.DniKalend from KPAbsenc a left outer join XSlSkPl s on s.KodSkl=a.KodAbsencji"
                + " where a.NrEwid=@0 AND a.TypUmowy=@1 AND a.PodstDodat=@2 AND a.DataOd<=@4 AND a.DataDo>=@3 order by a.DataOd",
                Trojki(nrEwid, DbType.Int32, typUmowy, DbType.AnsiStringFixedLength, podstDodat, DbType.AnsiStringFixedLength, dataOd, DbType.DateTime, dataDo, DbType.DateTime));
        }

        /// <summary>Okresy nieskładkowe w okresie (znacznik KPUONIESER): absencje, za które wypłacono zasiłek (KPZasChor), wg początku.</summary>
        public static DataTable Daj_KPU_ONIESER(int nrEwid, char podstDodat, DateTime dataOd, DateTime dataDo)
        {
            return baza.PolDajDT_DA("select a.DataOd, a.DataDo, s.NazwaSkr, a.DniKalend from KPAbsenc a left outer join XSlSkPl s on s.KodSkl=a.KodAbsencji"
                + " where a.NrEwid=@0 AND a.PodstDodat=@1 AND a.DataOd<=@3 AND a.DataDo>=@2"
                + " AND exists (select 1 from KPZasChor z where z.TypUmowy=a.TypUmowy AND z.NrEwid=a.NrEwid AND z.NrAbsencji=a.NrAbsencji) order by a.DataOd",
                Trojki(nrEwid, DbType.Int32, podstDodat, DbType.AnsiStringFixedLength, dataOd, DbType.DateTime, dataDo, DbType.DateTime));
        }

        /// <summary>Suma dni i godzin roboczych absencji o trybie udzielenia i typie składnika w roku (znacznik KPURLOPNZW).</summary>
        public static DniGodzRobocze DajSumeDniGodzRoboczhychDlaNrEwidTrybUdzieleniaTypAbs(int nrEwid, char podstDodat, char trybUdzielenia, string typAbs, int rok)
        {
            DataTable dt = baza.PolDajDT_DA("select a.DniRobocze, a.GodzRobocze from KPAbsenc a join XSlSkPl s on s.KodSkl=a.KodAbsencji"
                + " where a.NrEwid=@0 AND a.PodstDodat=@1 AND a.TrybUdzielenia=@2 AND s.TypSkPl=@3 AND a.DataOd>=@4 AND a.DataOd<@5",
                Trojki(nrEwid, DbType.Int32, podstDodat, DbType.AnsiStringFixedLength, trybUdzielenia, DbType.AnsiStringFixedLength, typAbs ?? "", DbType.AnsiString,
                    new DateTime(rok, 1, 1), DbType.DateTime, new DateTime(rok + 1, 1, 1), DbType.DateTime));
            DniGodzRobocze suma = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            foreach (DataRow r in dt.Rows)
            {
                suma.DniRobocze += r.IsNull("DniRobocze") ? 0 : Convert.ToInt32(r["DniRobocze"]);
                suma.GodzinyRobocze += WymiarCzasuHMS.FromInfraSqlHM(r.IsNull("GodzRobocze") ? 0M : Convert.ToDecimal(r["GodzRobocze"]));
            }
            return suma;
        }

        /// <summary>Suma dni kalendarzowych absencji o kodzie od początku roku daty do daty (znacznik KPUDAKWRZ).</summary>
        public static int DajSumeDniKalendDlaNrEwidTrybUdzieleniaKodAbs(int nrEwid, char podstDodat, string kodAbs, DateTime data)
        {
            return baza.PolDajInt("select coalesce(sum(DniKalend), 0) from KPAbsenc where NrEwid=@0 AND PodstDodat=@1 AND KodAbsencji=@2 AND DataOd>=@3 AND DataOd<=@4",
                Trojki(nrEwid, DbType.Int32, podstDodat, DbType.AnsiStringFixedLength, kodAbs ?? "", DbType.AnsiString, new DateTime(data.Year, 1, 1), DbType.DateTime, data, DbType.DateTime));
        }

        /// <summary>Suma dni kalendarzowych absencji o typie składnika od początku roku daty do daty (znacznik KPUDAKWRZT).</summary>
        public static int DajSumeDniKalendDlaNrEwidTrybUdzieleniaTypAbs(int nrEwid, char podstDodat, string typAbs, DateTime data)
        {
            return baza.PolDajInt("select coalesce(sum(a.DniKalend), 0) from KPAbsenc a join XSlSkPl s on s.KodSkl=a.KodAbsencji where a.NrEwid=@0 AND a.PodstDodat=@1 AND s.TypSkPl=@2 AND a.DataOd>=@3 AND a.DataOd<=@4",
                Trojki(nrEwid, DbType.Int32, podstDodat, DbType.AnsiStringFixedLength, typAbs ?? "", DbType.AnsiString, new DateTime(data.Year, 1, 1), DbType.DateTime, data, DbType.DateTime));
        }
    }
}
