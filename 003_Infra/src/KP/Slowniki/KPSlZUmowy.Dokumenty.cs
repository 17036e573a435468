// Część klasy KPSlZUmowy: tryb zakończenia umowy osoby do znaczników wzorców dokumentów pracownika (CntrlKPDOKPRAC).
using System;
using System.Data;

namespace Infra.KP.Slowniki
{
    public partial class KPSlZUmowy
    {
        /// <summary>Wersja kodu zakończenia obowiązująca w dniu zakończenia umowy osoby zakończonej tym kodem (najpóźniej zakończonej); brak - null.</summary>
        public static KPSlZUmowy DajObiektKodNrEwid(string kod, int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select z.TypUmowy, z.Kod, z.DataZmUstawy, z.Nazwa, z.PodstPrawna from KPSlZUmowy z, KPKUPiC k"
                + " where k.NrEwid=@1 AND k.KodZakoncz=@0 AND z.TypUmowy=k.TypUmowy AND z.Kod=k.KodZakoncz AND z.DataZmUstawy<=k.DataZakoncz order by k.DataZakoncz desc, z.DataZmUstawy desc",
                kod ?? "", DbType.AnsiString, Math.Max(1, (kod ?? "").Length), nrEwid, DbType.Int32, 4);
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            return new KPSlZUmowy { typUmowy = Znak(r["TypUmowy"]), kod = Convert.ToString(r["Kod"]), dataZmUstawy = Convert.ToDateTime(r["DataZmUstawy"]), nazwa = Convert.ToString(r["Nazwa"]), podstPrawna = Convert.ToString(r["PodstPrawna"]) };
        }
    }
}
