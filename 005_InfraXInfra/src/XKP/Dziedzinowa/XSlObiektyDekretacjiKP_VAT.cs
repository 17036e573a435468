// Klasa dziedzinowa tabeli XSlObiektyDekretacjiKP_VAT (pozycja VAT obiektu dekretacji KP okresu:
// rodzaj kosztów = kod klucza zaliczania -> pozycja VAT eksportu do FK). Brakowała w częściach;
// członkowie z wywołań: CntrlKPOkresyObrachunkowe (kopiowanie do nowego okresu), CntrlSAP (DajObiekt, pozVAT),
// FrmKP_FK_Obiekty_DekretacjiKPDM (Zapisz: stawka VAT wybrana w oknie obiektu dekretacji).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    /// <summary>Pozycja VAT obiektu dekretacji KP (tabela XSlObiektyDekretacjiKP_VAT); klucz: OkresO, KodKlucza.</summary>
    [InitDb]
    [InitUpr]
    public class XSlObiektyDekretacjiKP_VAT
    {
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Nazwa tabeli słownika.</summary>
        public const string NazwaTabeli = "XSlObiektyDekretacjiKP_VAT";

        public int okresO = 0;
        public string kodKlucza = "";
        public string pozVAT = "";
        public string oper = "";
        public DateTime dataCzas = DateTime.Now;

        /// <summary>Pozycja VAT rodzaju kosztów (kodu klucza) w okresie; null, gdy jej nie ma.</summary>
        public static XSlObiektyDekretacjiKP_VAT DajObiekt(int okresO, string kodKlucza)
        {
            DataTable dt = baza.PolDajDT_DA("select OkresO, KodKlucza, PozVAT, Oper, DataCzas from XSlObiektyDekretacjiKP_VAT where OkresO=@0 AND KodKlucza=@1",
                okresO, DbType.Int16, 2, kodKlucza ?? "", DbType.AnsiString, Math.Max(1, (kodKlucza ?? "").Length));
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            XSlObiektyDekretacjiKP_VAT o = new XSlObiektyDekretacjiKP_VAT();
            o.okresO = Convert.ToInt32(dr["OkresO"]);
            o.kodKlucza = Convert.ToString(dr["KodKlucza"]).Trim();
            o.pozVAT = dr.IsNull("PozVAT") ? "" : Convert.ToString(dr["PozVAT"]);
            o.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje pozycję VAT rodzaju kosztów w okresie: zmienia istniejącą, a bez niej dopisuje.</summary>
        public void Zapisz()
        {
            object[] w = { okresO, DbType.Int16, 2, kodKlucza ?? "", DbType.AnsiString, Math.Max(1, (kodKlucza ?? "").Length), pozVAT ?? "", DbType.AnsiString, Math.Max(1, (pozVAT ?? "").Length),
                oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), dataCzas, DbType.DateTime, 8 };
            if (baza.PolBezW("update XSlObiektyDekretacjiKP_VAT set PozVAT=@2, Oper=@3, DataCzas=@4 where OkresO=@0 AND KodKlucza=@1", w) == 0)
                baza.PolBezW("insert into XSlObiektyDekretacjiKP_VAT (OkresO, KodKlucza, PozVAT, Oper, DataCzas) values (@0, @1, @2, @3, @4)", w);
        }

        /// <summary>
        /// Kopiuje do nowego okresu pozycje okresu poprzedniego, których w nowym jeszcze nie ma;
        /// zwraca liczbę skopiowanych.
        /// </summary>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
        {
            return baza.PolBezW("insert into XSlObiektyDekretacjiKP_VAT (OkresO, KodKlucza, PozVAT, Oper, DataCzas) select @0, t1.KodKlucza, t1.PozVAT, @1, GetDate() from XSlObiektyDekretacjiKP_VAT t1 " +
                "where t1.OkresO=@2 and not exists (select 1 from XSlObiektyDekretacjiKP_VAT t2 where t2.OkresO=@0 and t2.KodKlucza=t1.KodKlucza)",
                okres, DbType.Int16, 2, upr.Login, DbType.AnsiString, Math.Max(1, upr.Login.Length), popOkres, DbType.Int16, 2);
        }
    }
}
