// Klasa dziedzinowa tabeli KPObcyPracStaz (rodzaj stażu zaliczany z zatrudnienia u poprzedniego pracodawcy). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Rodzaj stażu zaliczany z zatrudnienia u poprzedniego pracodawcy (tabela KPObcyPracStaz); klucz: NrEwid, LpZapisu, RodzStazu, PodstDodat, ZaOkrOd.</summary>
    [InitDb]
    [InitUpr]
    public class KPObcyPracStaz
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPObcyPracStaz w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, LpZapisu, RodzStazu, PodstDodat, ZaOkrOd, ZaOkrDo, CzyZalicz, LLMMDD, Oper, DataCzas";

        public int? nrEwid = null;
        public int? lpZapisu = null;
        public int? rodzStazu = null;
        public char? podstDodat = null;
        public DateTime? zaOkrOd = null;
        public DateTime? zaOkrDo = null;
        public char? czyZalicz = null;
        public string lLMMDD = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPObcyPracStaz() { }

        public KPObcyPracStaz(int? nrEwid, int? lpZapisu, int? rodzStazu, char? podstDodat, DateTime? zaOkrOd, DateTime? zaOkrDo, char? czyZalicz, string lLMMDD, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid;
            this.lpZapisu = lpZapisu;
            this.rodzStazu = rodzStazu;
            this.podstDodat = podstDodat;
            this.zaOkrOd = zaOkrOd;
            this.zaOkrDo = zaOkrDo;
            this.czyZalicz = czyZalicz;
            this.lLMMDD = lLMMDD;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? lpZapisu, int? rodzStazu, char? podstDodat, DateTime? zaOkrOd)
        {
            return baza.PolDajInt("select count(*) from KPObcyPracStaz where NrEwid=@0 AND LpZapisu=@1 AND RodzStazu=@2 AND PodstDodat=@3 AND ZaOkrOd=@4", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32), P(rodzStazu, DbType.Int32), P(podstDodat, DbType.AnsiStringFixedLength), P(zaOkrOd, DbType.DateTime))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPObcyPracStaz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32), P(rodzStazu, DbType.Int32), P(podstDodat, DbType.AnsiStringFixedLength), P(zaOkrOd, DbType.DateTime), P(zaOkrDo, DbType.DateTime), P(czyZalicz, DbType.AnsiStringFixedLength), P(lLMMDD, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        /// <summary>Usuwa okresy stażu osoby wyliczone z zatrudnienia u innych pracodawców.</summary>
        public static void UsunWszystkieDlaPrac(int nrEwid)
        {
            baza.PolBezW("delete from KPObcyPracStaz where NrEwid=@0", P(nrEwid, DbType.Int32));
        }

        /// <summary>Usuwa okresy stażu wyliczone z jednego okresu zatrudnienia u innego pracodawcy.</summary>
        public static void UsunWszystkieDlaKPObcyPrac(int nrEwid, int lpZapisu)
        {
            baza.PolBezW("delete from KPObcyPracStaz where NrEwid=@0 AND LpZapisu=@1", Razem(P(nrEwid, DbType.Int32), P(lpZapisu, DbType.Int32)));
        }

        /// <summary>Okresy stażu osoby danego rodzaju (wg początku okresu).</summary>
        public static KPObcyPracStaz[] DajWszystkoDlaPracIStazu(int nrEwid, int rodzStazu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPObcyPracStaz where NrEwid=@0 AND RodzStazu=@1 order by ZaOkrOd",
                Razem(P(nrEwid, DbType.Int32), P(rodzStazu, DbType.Int32)));
            List<KPObcyPracStaz> w = new List<KPObcyPracStaz>();
            foreach (DataRow r in dt.Rows)
                w.Add(new KPObcyPracStaz(Convert.ToInt32(r["NrEwid"]), Convert.ToInt32(r["LpZapisu"]), Convert.ToInt32(r["RodzStazu"]),
                    r.IsNull("PodstDodat") ? (char?)null : (Convert.ToString(r["PodstDodat"]) + " ")[0],
                    r.IsNull("ZaOkrOd") ? (DateTime?)null : Convert.ToDateTime(r["ZaOkrOd"]), r.IsNull("ZaOkrDo") ? (DateTime?)null : Convert.ToDateTime(r["ZaOkrDo"]),
                    r.IsNull("CzyZalicz") ? (char?)null : (Convert.ToString(r["CzyZalicz"]) + " ")[0], Convert.ToString(r["LLMMDD"]),
                    Convert.ToString(r["Oper"]), r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"])));
            return w.ToArray();
        }
    }
}
