// Klasa dziedzinowa tabeli KPObcyPrac (zatrudnienie pracownika u poprzednich pracodawców). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Zatrudnienie pracownika u poprzednich pracodawców (tabela KPObcyPrac); klucz: NrEwid, LpZapisu.</summary>
    [InitDb]
    [InitUpr]
    public class KPObcyPrac
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPObcyPrac w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, LpZapisu, DzZatrOd, DzZatrDo, NZaklad, KodZwoln, LLMMDD, StPracy, Etat, KodZawodu, SyKraj, Oper, DataCzas";

        public int? nrEwid = null;
        public int? lpZapisu = null;
        public DateTime? dzZatrOd = null;
        public DateTime? dzZatrDo = null;
        public string nZaklad = "";
        public string kodZwoln = "";
        public string lLMMDD = "";
        public string stPracy = "";
        public string etat = "";
        public string kodZawodu = "";
        public string syKraj = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPObcyPrac() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? lpZapisu)
        {
            return baza.PolDajInt("select count(*) from KPObcyPrac where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32))) > 0;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPObcyPrac DajObiekt(int? nrEwid, int? lpZapisu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPObcyPrac where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2KPObcyPrac(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPObcyPrac).</summary>
        public static KPObcyPrac DataRow2KPObcyPrac(DataRow dr)
        {
            KPObcyPrac o = new KPObcyPrac();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("NrEwid") && !dr.IsNull("NrEwid")) o.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            if (c.Contains("LpZapisu") && !dr.IsNull("LpZapisu")) o.lpZapisu = Convert.ToInt32(dr["LpZapisu"]);
            if (c.Contains("DzZatrOd") && !dr.IsNull("DzZatrOd")) o.dzZatrOd = Convert.ToDateTime(dr["DzZatrOd"]);
            if (c.Contains("DzZatrDo") && !dr.IsNull("DzZatrDo")) o.dzZatrDo = Convert.ToDateTime(dr["DzZatrDo"]);
            if (c.Contains("NZaklad") && !dr.IsNull("NZaklad")) o.nZaklad = Convert.ToString(dr["NZaklad"]).Trim();
            if (c.Contains("KodZwoln") && !dr.IsNull("KodZwoln")) o.kodZwoln = Convert.ToString(dr["KodZwoln"]).Trim();
            if (c.Contains("LLMMDD") && !dr.IsNull("LLMMDD")) o.lLMMDD = Convert.ToString(dr["LLMMDD"]).Trim();
            if (c.Contains("StPracy") && !dr.IsNull("StPracy")) o.stPracy = Convert.ToString(dr["StPracy"]).Trim();
            if (c.Contains("Etat") && !dr.IsNull("Etat")) o.etat = Convert.ToString(dr["Etat"]).Trim();
            if (c.Contains("KodZawodu") && !dr.IsNull("KodZawodu")) o.kodZawodu = Convert.ToString(dr["KodZawodu"]).Trim();
            if (c.Contains("SyKraj") && !dr.IsNull("SyKraj")) o.syKraj = Convert.ToString(dr["SyKraj"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Następny numer zapisu pracownika (największy + 1).</summary>
        public static int DajKolejnyLpZapisu(int nrEwid)
        {
            return baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPObcyPrac where NrEwid=@0", P(nrEwid, DbType.Int32));
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPObcyPrac (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)",
                Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32), P(dzZatrOd, DbType.DateTime), P(dzZatrDo, DbType.DateTime), P(nZaklad, DbType.AnsiString), P(kodZwoln, DbType.AnsiString), P(lLMMDD, DbType.AnsiString), P(stPracy, DbType.AnsiString), P(etat, DbType.AnsiString), P(kodZawodu, DbType.AnsiString), P(syKraj, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
