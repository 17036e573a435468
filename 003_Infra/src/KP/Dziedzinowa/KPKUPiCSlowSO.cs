// Klasa dziedzinowa tabeli KPKUPiCSlowSO (przydział umowy do segmentu struktury organizacyjnej
// słownika XSlowSO w okresie firmy, obowiązujący od daty zmiany), w układzie pozostałych klas
// dziedzinowych KP. Brakowała w częściach; metody z wywołań (CntrlKPZATR_XSlowSO, FrmKPZATR_XSlowSO,
// CntrlKPStatystyki, CntrlKPOkresyObrachunkowe).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Kadry.KPZATR_XSlowSO;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Przydział umowy do segmentu struktury organizacyjnej (tabela KPKUPiCSlowSO); klucz: NrEwid,
    /// TypUmowy, NrUmowy, OkresO, SySlow, DataZmiany.
    /// </summary>
    [InitDb, InitUpr]
    public class KPKUPiCSlowSO
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Nazwa tabeli (komunikaty kopiowania okresu).</summary>
        public const string NazwaTabeli = "KPKUPiCSlowSO";

        /// <summary>Kolumny tabeli KPKUPiCSlowSO w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, OkresO, SySlow, DataZmiany, KodSO, Oper, DataCzas";

        public int nrEwid;
        public char typUmowy;
        public string nrUmowy = null;
        public int okresO;
        public string sySlow = null;
        public DateTime dataZmiany;
        public string kodSO = null;
        public string oper = null;
        public DateTime dataCzas;

        public KPKUPiCSlowSO() { }

        public KPKUPiCSlowSO(int nrEwid, char typUmowy, string nrUmowy, int okresO, string sySlow, DateTime dataZmiany, string kodSO, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.okresO = okresO;
            this.sySlow = sySlow;
            this.dataZmiany = dataZmiany;
            this.kodSO = kodSO;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        private static object[] Tekst(string s) { return P(s == null ? (object)DBNull.Value : s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c.ToString(), DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        private static string Napis(DataRow dr, string kolumna)
        {
            return dr.IsNull(kolumna) ? null : Convert.ToString(dr[kolumna]).Trim();
        }

        /// <summary>
        /// Umowy osób (KPKUPiC) z komórką i stanowiskiem z historii pracy oraz przydziałem do segmentu
        /// słownika obowiązującymi w dniu, w okresie firmy. Bez "wszystkie" - tylko umowy trwające
        /// w dniu; tylkoTypUmowy1 - tylko umowy o pracę; tylkoBrakujace - tylko umowy bez przydziału.
        /// </summary>
        public static void DajUmowyXSlowSO(DSKPZATR_SlowSO ds, int okresO, string sySlow, DateTime dataZmiany, bool tylkoTypUmowy1, bool tylkoBrakujace, bool wszystkie)
        {
            string sql = "select u.NrEwid, u.TypUmowy, u.NrUmowy, u.KodUmowy, u.PodstDodat, x.Nazwisko, x.Imie1, h.Komorka, h.StanowPr,"
                + " s.KodSO, so.NazwaSkr NazwaSkrSO, s.DataZmiany DataZmianySO"
                + " from KPKUPiC u left join XKOP x on x.SySlow='XKP' AND x.NrEwid=u.NrEwid"
                + " left join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=u.NrEwid AND h2.TypUmowy=u.TypUmowy AND h2.NrUmowy=u.NrUmowy AND h2.DataZmiany<=@0)"
                + " left join KPKUPiCSlowSO s on s.NrEwid=u.NrEwid AND s.TypUmowy=u.TypUmowy AND s.NrUmowy=u.NrUmowy AND s.OkresO=@1 AND s.SySlow=@2 AND s.DataZmiany="
                + "(select max(s2.DataZmiany) from KPKUPiCSlowSO s2 where s2.NrEwid=u.NrEwid AND s2.TypUmowy=u.TypUmowy AND s2.NrUmowy=u.NrUmowy AND s2.OkresO=@1 AND s2.SySlow=@2 AND s2.DataZmiany<=@0)"
                + " left join XSlowSO so on so.SySlow=s.SySlow AND so.OkresO=s.OkresO AND so.Kod=s.KodSO"
                + " where 1=1";
            if (!wszystkie) sql += " AND u.DataUmowyOd<=@0 AND coalesce(u.DataZakoncz, u.DataUmowyDo, '9999-12-31')>=@0";
            if (tylkoTypUmowy1) sql += " AND u.TypUmowy='1'";
            if (tylkoBrakujace) sql += " AND s.NrEwid is null";
            DataTable dt = baza.PolDajDT_DA(sql + " order by x.Nazwisko, x.Imie1, u.NrEwid, u.DataUmowyOd", Razem(Data(dataZmiany.Date), Liczba(okresO), Tekst(sySlow ?? "")));
            foreach (DataRow r in dt.Rows)
            {
                DSKPZATR_SlowSO.KPKUPiCSlowSORow w = ds.KPKUPiCSlowSO.NewKPKUPiCSlowSORow();
                w.NrEwid = Convert.ToInt32(r["NrEwid"]);
                w.TypUmowy = Napis(r, "TypUmowy");
                w.NrUmowy = Napis(r, "NrUmowy");
                w.KodUmowy = Napis(r, "KodUmowy");
                w.PodstDodat = Napis(r, "PodstDodat");
                w.ImieNazwisko = ((Napis(r, "Nazwisko") ?? "") + " " + (Napis(r, "Imie1") ?? "")).Trim();
                // Umowa bez komórki w historii (komórka nie jest wymagana): pusta, bo kontroler sprawdza uprawnienie do komórki każdej umowy.
                w.Komorka = Napis(r, "Komorka") ?? "";
                w.StanowPr = Napis(r, "StanowPr");
                w.KodSO = Napis(r, "KodSO");
                w.NazwaSkrSO = Napis(r, "NazwaSkrSO");
                if (!r.IsNull("DataZmianySO")) w.DataZmianySO = Convert.ToDateTime(r["DataZmianySO"]);
                ds.KPKUPiCSlowSO.AddKPKUPiCSlowSORow(w);
            }
            ds.KPKUPiCSlowSO.AcceptChanges();
        }

        /// <summary>Czy umowa ma przydział z tą datą zmiany w okresie i słowniku.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, int okresO, string sySlow, DateTime dataZmiany)
        {
            return baza.PolDajInt("select count(*) from KPKUPiCSlowSO where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND OkresO=@3 AND SySlow=@4 AND DataZmiany=@5",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Tekst(sySlow), Data(dataZmiany))) > 0;
        }

        /// <summary>Dopisuje przydział; Oper - login operatora (bez uprawnień - podany w obiekcie), DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKUPiCSlowSO (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, GetDate())",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Tekst(sySlow), Data(dataZmiany), Tekst(kodSO), Tekst(upr != null ? upr.Login : (oper ?? " "))));
            return true;
        }

        /// <summary>Zapisuje zmieniony segment przydziału (klucz bez zmian).</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPKUPiCSlowSO set KodSO=@6, Oper=@7, DataCzas=GetDate() where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND OkresO=@3 AND SySlow=@4 AND DataZmiany=@5",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Tekst(sySlow), Data(dataZmiany), Tekst(kodSO), Tekst(upr != null ? upr.Login : (oper ?? " "))));
            return true;
        }

        /// <summary>Czy w okresie firmy są przydziały.</summary>
        public static bool CzyIstniejaWierszeWOkresie(int okresO)
        {
            return baza.PolDajInt("select count(*) from KPKUPiCSlowSO where OkresO=@0", Liczba(okresO)) > 0;
        }

        /// <summary>Kopiuje przydziały okresu poprzedniego do okresu (operator z uprawnień); zwraca liczbę skopiowanych wierszy.</summary>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okresO, int poprzedniOkresO)
        {
            return baza.PolBezW("insert into KPKUPiCSlowSO (" + Kolumny + ") select NrEwid, TypUmowy, NrUmowy, @0, SySlow, DataZmiany, KodSO, @2, GetDate() from KPKUPiCSlowSO where OkresO=@1",
                Razem(Liczba(okresO), Liczba(poprzedniOkresO), Tekst(upr != null ? upr.Login : " ")));
        }
    }
}
