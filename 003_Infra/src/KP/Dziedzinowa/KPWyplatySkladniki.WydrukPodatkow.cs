// Część klasy KPWyplatySkladniki dla wydruku podatków za okres (FrmKPPLA_Podatki_DRUK_01_Wydruk): podatek odroczony -
// suma składnika podatku odroczonego (parametr GFSPODODROCZ) z list płac wypłaconych w okresie. Brakowało w częściach.
using System;
using System.Data;
using Infra.XInfra.XKP.Dziedzinowa;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Podatek odroczony z list płac o dacie wypłaty od-do (włącznie); bez składnika w parametrach - 0.</summary>
        public static decimal DajPodatekOdroczony(DateTime okresOd, DateTime okresDo)
        {
            string kodSkl = KPParGlob.DajWartosc("GFSPODODROCZ");
            if (string.IsNullOrEmpty(kodSkl)) return 0m;
            DataTable dt = baza.PolDajDT_DA("select coalesce(sum(s.WartoscLP), 0) from KPWyplatySkladniki s join KPWyplatyRejestr r on r.OkresO=s.OkresO AND r.RejestrLP=s.RejestrLP"
                + " AND r.RokObrach=s.RokObrach AND r.McObrach=s.McObrach AND r.NrListy=s.NrListy where s.KodSkPl=@0 AND r.DataWyplaty>=@1 AND r.DataWyplaty<=@2",
                kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length), okresOd.Date, DbType.DateTime, 8, okresDo.Date, DbType.DateTime, 8);
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? 0m : Convert.ToDecimal(dt.Rows[0][0]);
        }
    }
}
