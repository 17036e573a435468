// Framework class (the accounting module Infra.NFK is missing from the given parts): the definition
// of the analytic level below an account of the chart of accounts (table FKTPKDefinicjaKonta):
// the dictionary (SySlow) whose symbols make the next segment, the kind of symbol (N numeric),
// its length and picture. Members from their callers: KontrolkaKonto (DajObiekt, sySlow, obraz,
// typSymb) and GenerSQL's import of the chart of accounts (fields, CzyIstnieje, Dopisz).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.NFK
{
    /// <summary>Definicja analityki konta (tabela FKTPKDefinicjaKonta); klucz: OkresO, Konto.</summary>
    [InitDb]
    [InitUpr]
    public class FKTPKDefinicjaKonta
    {
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        private const string Kolumny = "OkresO, Konto, Poziom, RodzDefAnal, SySlow, TypSymb, DlSymb, Obraz, RodzAktWgListy, OperZaloz, DataCzasZaloz, Oper, DataCzas";

        public int okresO = 0;
        public string konto = "";
        public int poziom = 0;
        public char rodzDefAnal = ' ';
        public string sySlow = "";
        public char typSymb = ' ';
        public int dlSymb = 0;
        public string obraz = "";
        public char rodzAktWgListy = ' ';
        public string operZaloz = "";
        public DateTime dataCzasZaloz = DateTime.Now;
        public string oper = "";
        public DateTime dataCzas = DateTime.Now;

        /// <summary>Definicja konta w okresie; brak - null.</summary>
        public static FKTPKDefinicjaKonta DajObiekt(int okresO, string konto)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from FKTPKDefinicjaKonta where OkresO=@0 AND Konto=@1",
                okresO, DbType.Int16, 2, konto, DbType.AnsiString, Math.Max(1, konto.Length));
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            FKTPKDefinicjaKonta d = new FKTPKDefinicjaKonta();
            d.okresO = Convert.ToInt32(r["OkresO"]);
            d.konto = Convert.ToString(r["Konto"]);
            d.poziom = r.IsNull("Poziom") ? 0 : Convert.ToInt32(r["Poziom"]);
            d.rodzDefAnal = Znak(r["RodzDefAnal"]);
            d.sySlow = r.IsNull("SySlow") ? "" : Convert.ToString(r["SySlow"]).Trim();
            d.typSymb = Znak(r["TypSymb"]);
            d.dlSymb = r.IsNull("DlSymb") ? 0 : Convert.ToInt32(r["DlSymb"]);
            d.obraz = r.IsNull("Obraz") ? "" : Convert.ToString(r["Obraz"]);
            d.rodzAktWgListy = Znak(r["RodzAktWgListy"]);
            d.operZaloz = r.IsNull("OperZaloz") ? "" : Convert.ToString(r["OperZaloz"]);
            if (!r.IsNull("DataCzasZaloz")) d.dataCzasZaloz = Convert.ToDateTime(r["DataCzasZaloz"]);
            d.oper = r.IsNull("Oper") ? "" : Convert.ToString(r["Oper"]);
            if (!r.IsNull("DataCzas")) d.dataCzas = Convert.ToDateTime(r["DataCzas"]);
            return d;
        }

        /// <summary>Czy konto ma definicję w okresie.</summary>
        public static bool CzyIstnieje(int okresO, string konto)
        {
            return baza.PolDajInt("select count(*) from FKTPKDefinicjaKonta where OkresO=@0 AND Konto=@1",
                okresO, DbType.Int16, 2, konto, DbType.AnsiString, Math.Max(1, konto.Length)) > 0;
        }

        /// <summary>Zapisuje nową definicję.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into FKTPKDefinicjaKonta(" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)",
                okresO, DbType.Int16, 2, konto, DbType.AnsiString, Math.Max(1, konto.Length), poziom, DbType.Int16, 2,
                rodzDefAnal.ToString(), DbType.StringFixedLength, 1, sySlow ?? "", DbType.AnsiString, Math.Max(1, (sySlow ?? "").Length),
                typSymb.ToString(), DbType.StringFixedLength, 1, dlSymb, DbType.Int16, 2, obraz ?? "", DbType.AnsiString, Math.Max(1, (obraz ?? "").Length),
                rodzAktWgListy.ToString(), DbType.StringFixedLength, 1, operZaloz ?? "", DbType.AnsiString, Math.Max(1, (operZaloz ?? "").Length),
                dataCzasZaloz, DbType.DateTime, 8, oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), dataCzas, DbType.DateTime, 8);
            return true;
        }

        private static char Znak(object o)
        {
            string s = o == DBNull.Value ? "" : Convert.ToString(o);
            return s.Length == 0 ? ' ' : s[0];
        }
    }
}
