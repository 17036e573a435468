// Klasa dziedzinowa tabeli KPAbsencStaz (okres absencji odliczany od rodzaju stażu pracy). Brakowała w częściach; kolumny
// z wywołań (CntrlKPDOKPRAC, CtrlKPZATR_STAZ, CtrlKPZATR_UP, przeliczenie stażu po absencji w KPEKP_ABSENC: konstruktor i DajObiekt).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Okres absencji odliczany od stażu danego rodzaju (tabela KPAbsencStaz); klucz: RodzStazu, NrEwid, PodstDodat, KodAbsencji, OdlOkrOd.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPAbsencStaz
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPAbsencStaz w kolejności zapytań.</summary>
        internal const string Kolumny = "RodzStazu, NrEwid, PodstDodat, KodAbsencji, OdlOkrOd, OdlOkrDo, Odlicz, TypUmowy, NrUmowy, LLMMDD, Oper, DataCzas";

        public int rodzStazu = 0;
        public int nrEwid = 0;
        public char? podstDodat = null;
        public string kodAbsencji = "";
        public DateTime? odlOkrOd = null;
        public DateTime? odlOkrDo = null;
        public char? odlicz = null;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public string lLMMDD = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPAbsencStaz() { }

        public KPAbsencStaz(int rodzStazu, int nrEwid, char podstDodat, string kodAbsencji, DateTime odlOkrOd, DateTime odlOkrDo, char odlicz, char typUmowy, string nrUmowy, string lLMMDD, string oper, DateTime dataCzas)
        {
            this.rodzStazu = rodzStazu;
            this.nrEwid = nrEwid;
            this.podstDodat = podstDodat;
            this.kodAbsencji = kodAbsencji;
            this.odlOkrOd = odlOkrOd;
            this.odlOkrDo = odlOkrDo;
            this.odlicz = odlicz;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.lLMMDD = lLMMDD;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static char? Znak(DataRow r, string k) { return r.IsNull(k) ? (char?)null : (Convert.ToString(r[k]) + " ")[0]; }

        /// <summary>Trójki parametrów (wartość, DbType, rozmiar).</summary>
        private static object[] Liczba(int w) { return new object[] { w, DbType.Int32, 4 }; }
        private static object[] Znak(char? w) { return new object[] { w == null ? DBNull.Value : (object)w.Value.ToString(), DbType.StringFixedLength, 1 }; }
        private static object[] Tekst(string w) { return new object[] { w ?? "", DbType.AnsiString, Math.Max(1, (w ?? "").Length) }; }
        private static object[] Data(DateTime? w) { return new object[] { w == null ? DBNull.Value : (object)w.Value, DbType.DateTime, 8 }; }

        /// <summary>Obiekt z wiersza o kolumnach tabeli KPAbsencStaz.</summary>
        public static KPAbsencStaz DataRow2KPAbsencStaz(DataRow r)
        {
            return new KPAbsencStaz
            {
                rodzStazu = Convert.ToInt32(r["RodzStazu"]), nrEwid = Convert.ToInt32(r["NrEwid"]), podstDodat = Znak(r, "PodstDodat"), kodAbsencji = Convert.ToString(r["KodAbsencji"]),
                odlOkrOd = r.IsNull("OdlOkrOd") ? (DateTime?)null : Convert.ToDateTime(r["OdlOkrOd"]), odlOkrDo = r.IsNull("OdlOkrDo") ? (DateTime?)null : Convert.ToDateTime(r["OdlOkrDo"]),
                odlicz = Znak(r, "Odlicz"), typUmowy = Znak(r, "TypUmowy") ?? ' ', nrUmowy = Convert.ToString(r["NrUmowy"]),
                lLMMDD = Convert.ToString(r["LLMMDD"]), oper = Convert.ToString(r["Oper"]), dataCzas = r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"])
            };
        }

        /// <summary>Okres o kluczu (rodzaj stażu, osoba, umowa podstawowa/dodatkowa, kod absencji, początek okresu); brak - null.</summary>
        public static KPAbsencStaz DajObiekt(int rodzStazu, int nrEwid, char podstDodat, string kodAbsencji, DateTime odlOkrOd)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsencStaz where RodzStazu=@0 AND NrEwid=@1 AND PodstDodat=@2 AND KodAbsencji=@3 AND OdlOkrOd=@4",
                Razem(Liczba(rodzStazu), Liczba(nrEwid), Znak(podstDodat), Tekst(kodAbsencji), Data(odlOkrOd)));
            return dt.Rows.Count == 0 ? null : DataRow2KPAbsencStaz(dt.Rows[0]);
        }

        /// <summary>Pola obiektu w kolejności kolumn (parametry @0..@11).</summary>
        private object[] Parametry()
        {
            return Razem(Liczba(rodzStazu), Liczba(nrEwid), Znak(podstDodat), Tekst(kodAbsencji), Data(odlOkrOd), Data(odlOkrDo), Znak(odlicz),
                Znak(typUmowy), Tekst(nrUmowy), Tekst(lLMMDD), Tekst(oper), Data(dataCzas));
        }

        /// <summary>Dopisuje okres do tabeli.</summary>
        public void Dopisz()
        {
            baza.PolBezW("insert into KPAbsencStaz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)", Parametry());
        }

        /// <summary>Zapisuje pola okresu o kluczu obiektu.</summary>
        public void Modyfikuj()
        {
            baza.PolBezW("update KPAbsencStaz set OdlOkrDo=@5, Odlicz=@6, TypUmowy=@7, NrUmowy=@8, LLMMDD=@9, Oper=@10, DataCzas=@11"
                + " where RodzStazu=@0 AND NrEwid=@1 AND PodstDodat=@2 AND KodAbsencji=@3 AND OdlOkrOd=@4", Parametry());
        }

        /// <summary>Suma dni (obie granice włącznie) odliczonych ('T') okresów absencji kodAbs umowy dla rodzaju stażu.</summary>
        public static int SumujAbsencStaz(char typUmowy, int nrEwid, string nrUmowy, string kodAbs, int rodzStazu)
        {
            DataTable dt = baza.PolDajDT_DA("select OdlOkrOd, OdlOkrDo from KPAbsencStaz where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodAbsencji=@3 AND RodzStazu=@4 AND Odlicz='T'",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Tekst(kodAbs), Liczba(rodzStazu)));
            int suma = 0;
            foreach (DataRow r in dt.Rows)
                if (!r.IsNull("OdlOkrOd") && !r.IsNull("OdlOkrDo"))
                    suma += (Convert.ToDateTime(r["OdlOkrDo"]).Date - Convert.ToDateTime(r["OdlOkrOd"]).Date).Days + 1;
            return suma;
        }

        /// <summary>Usuwa okresy absencji kodAbs umowy zapisane dla rodzaju stażu.</summary>
        public static void UsunAbsencStaz(char typUmowy, int nrEwid, string nrUmowy, string kodAbs, int rodzStazu)
        {
            baza.PolBezW("delete from KPAbsencStaz where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodAbsencji=@3 AND RodzStazu=@4",
                Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Tekst(kodAbs), Liczba(rodzStazu)));
        }

        /// <summary>Okresy osoby zapisane dla rodzaju stażu, zaczęte od dataOd do dataDo, do tabeli nazwaTabeli zbioru (wg początku okresu).</summary>
        public static DataSet DajWszystkoDlaKPStazeGenerujKrok1(int nrEwid, int rodzStazu, DateTime dataOd, DateTime dataDo, DataSet ds, string nazwaTabeli)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsencStaz where NrEwid=@0 AND RodzStazu=@1 AND OdlOkrOd>=@2 AND OdlOkrOd<=@3 order by OdlOkrOd", nazwaTabeli, ds,
                Razem(Liczba(nrEwid), Liczba(rodzStazu), Data(dataOd.Date), Data(dataDo.Date)));
            return ds;
        }

        /// <summary>Okresy osoby odliczane ('T') od stażu danego rodzaju, zaczęte do dataStop, do tabeli "KPAbsencStaz" zbioru.</summary>
        public static DataSet DajAbsencjeDlaNrEwidRodzStazDataOdOdliczTrue(int nrEwid, int rodzStazu, DateTime dataStop, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsencStaz where NrEwid=@0 AND RodzStazu=@1 AND OdlOkrOd<=@2 AND Odlicz='T' order by OdlOkrOd", "KPAbsencStaz", ds,
                Razem(Liczba(nrEwid), Liczba(rodzStazu), Data(dataStop)));
            return ds;
        }

        /// <summary>Okresy osoby odliczane ('T') od stażu danego rodzaju z umów danego typu, podstawowych albo dodatkowych, zaczęte do dataStop, do tabeli "KPAbsencStaz".</summary>
        public static DataSet DajAbsencjeDlaNrEwidRodzStazDataOdPodstDodOdliczTrueTypUmowy(int nrEwid, int rodzStazu, DateTime dataStop, char podstDodat, char typUmowy, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPAbsencStaz where NrEwid=@0 AND RodzStazu=@1 AND OdlOkrOd<=@2 AND PodstDodat=@3 AND TypUmowy=@4 AND Odlicz='T' order by OdlOkrOd", "KPAbsencStaz", ds,
                Razem(Liczba(nrEwid), Liczba(rodzStazu), Data(dataStop), Znak(podstDodat), Znak(typUmowy)));
            return ds;
        }

        /// <summary>Przepisuje znacznik umowy podstawowej/dodatkowej na okresy umowy (zmiana umowy w oknie zatrudnienia).</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            baza.PolBezW("update KPAbsencStaz set PodstDodat=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Znak(podstDodat)));
        }

        /// <summary>Absencje osoby odliczane ('T') od stażu danego rodzaju, wg początku odliczonego okresu.</summary>
        public static KPAbsencStaz[] DajAbsencjeRodzStazuOdliczTrue(int rodzStazu, int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsencStaz where NrEwid=@0 AND RodzStazu=@1 AND Odlicz='T' order by OdlOkrOd",
                Razem(Liczba(nrEwid), Liczba(rodzStazu)));
            List<KPAbsencStaz> w = new List<KPAbsencStaz>();
            foreach (DataRow r in dt.Rows) w.Add(DataRow2KPAbsencStaz(r));
            return w.ToArray();
        }
    }
}
