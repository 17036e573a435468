// Część klasy KPKUPlace: składniki płacowe umowy do znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPlace
    {
        /// <summary>Składniki umowy w brzmieniu z ostatniej zmiany umowy do daty (włącznie) do tabeli KPKUPlace zbioru ds.</summary>
        public static DataSet DajWszystkoNrEwidTypUmowyNrUmowyDataZmiany(int nrEwid, char typUmowy, string nrUmowy, DateTime data, DataSet ds)
        {
            string cmd = "select NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn, KwotaBazowa, ProcPodstawy, Kateg, Waluta, Wartosc from KPKUPlace"
                + " where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=(select max(p.DataZmiany) from KPKUPlace p where p.NrEwid=@0 AND p.TypUmowy=@1 AND p.NrUmowy=@2 AND p.DataZmiany<=@3) order by KodSkladn";
            return baza.PolDajDS_DA(cmd, "KPKUPlace", ds, nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.AnsiStringFixedLength, 1,
                nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length), data, DbType.DateTime, 8);
        }
    }
}
