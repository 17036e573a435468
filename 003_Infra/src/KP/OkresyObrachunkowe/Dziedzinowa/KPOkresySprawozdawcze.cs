// Klasa dziedzinowa tabeli KPOkresySprawozdawcze (miesiące sprawozdawcze modułu NKP w okresie
// obrachunkowym), w układzie klas dziedzinowych KP. Brakowała w częściach; pola z konstruktora
// wołanego w CntrlKPOkresyObrachunkowe i odczytów (kontroler, harmonogramy, CntrlKPPla), metody z
// wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.OkresyObrachunkowe.Dziedzinowa
{
    /// <summary>
    /// Miesiąc sprawozdawczy NKP; klucz: OkresO, Rok, Mies. Status 'O' otwarty, 'Z' zamknięty,
    /// 'OZ' ponownie otwarty. Miesiąc 0 roku 0 przechowuje raporty błędów kopiowania tabel i nie
    /// jest liczony jako miesiąc okresu.
    /// </summary>
    [InitDb, InitUpr]
    public class KPOkresySprawozdawcze
    {
        private static DostepBd baza;
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "OkresO, Rok, Mies, SymbolModulu, Status, CzyPonowneOtwarcie, CzyArchiwum, OperOtw, DataOtw, DataZamkn, OperZamkn, DataPonowneOtw, OperPonowneOtw, DataArch, OperArch, DataOstOper, Oper, DataCzas";

        public int? okresO;
        public int? rok;
        public int? mies;
        public string symbolModulu;
        public string status;
        public bool? czyPonowneOtwarcie;
        public bool? czyArchiwum;
        public string operOtw;
        public DateTime? dataOtw;
        public DateTime? dataZamkn;
        public string operZamkn;
        public DateTime? dataPonowneOtw;
        public string operPonowneOtw;
        public DateTime? dataArch;
        public string operArch;
        public DateTime? dataOstOper;
        public string oper;
        public DateTime? dataCzas;

        public KPOkresySprawozdawcze() { }

        public KPOkresySprawozdawcze(int okresO, int rok, int mies, string symbolModulu, string status, bool czyPonowneOtwarcie, bool czyArchiwum,
            string operOtw, DateTime? dataOtw, DateTime? dataZamkn, string operZamkn, DateTime? dataPonowneOtw, string operPonowneOtw,
            DateTime? dataArch, string operArch, DateTime? dataOstOper, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.rok = rok;
            this.mies = mies;
            this.symbolModulu = symbolModulu;
            this.status = status;
            this.czyPonowneOtwarcie = czyPonowneOtwarcie;
            this.czyArchiwum = czyArchiwum;
            this.operOtw = operOtw;
            this.dataOtw = dataOtw;
            this.dataZamkn = dataZamkn;
            this.operZamkn = operZamkn;
            this.dataPonowneOtw = dataPonowneOtw;
            this.operPonowneOtw = operPonowneOtw;
            this.dataArch = dataArch;
            this.operArch = operArch;
            this.dataOstOper = dataOstOper;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        private static object[] Tekst(string s) { return P(s == null ? (object)DBNull.Value : s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Liczba(int? i) { return P(i.HasValue ? (object)i.Value : DBNull.Value, DbType.Int32, 4); }
        private static object[] Bit(bool? b) { return P(b.HasValue ? (object)b.Value : DBNull.Value, DbType.Boolean, 1); }
        private static object[] Data(DateTime? d) { return P(d.HasValue ? (object)d.Value : DBNull.Value, DbType.DateTime, 8); }

        private static string Napis(DataRow dr, string k) { return dr.IsNull(k) ? null : Convert.ToString(dr[k]).Trim(); }
        private static int? Int(DataRow dr, string k) { return dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]); }
        private static bool? Bool(DataRow dr, string k) { return dr.IsNull(k) ? (bool?)null : Convert.ToBoolean(dr[k]); }
        private static DateTime? Dt(DataRow dr, string k) { return dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]); }

        /// <summary>Obiekt z wiersza tabeli KPOkresySprawozdawcze.</summary>
        public static KPOkresySprawozdawcze DataRow2KPOkresySprawozdawcze(DataRow dr)
        {
            KPOkresySprawozdawcze k = new KPOkresySprawozdawcze();
            k.okresO = Int(dr, "OkresO");
            k.rok = Int(dr, "Rok");
            k.mies = Int(dr, "Mies");
            k.symbolModulu = Napis(dr, "SymbolModulu");
            k.status = Napis(dr, "Status");
            k.czyPonowneOtwarcie = Bool(dr, "CzyPonowneOtwarcie");
            k.czyArchiwum = Bool(dr, "CzyArchiwum");
            k.operOtw = Napis(dr, "OperOtw");
            k.dataOtw = Dt(dr, "DataOtw");
            k.dataZamkn = Dt(dr, "DataZamkn");
            k.operZamkn = Napis(dr, "OperZamkn");
            k.dataPonowneOtw = Dt(dr, "DataPonowneOtw");
            k.operPonowneOtw = Napis(dr, "OperPonowneOtw");
            k.dataArch = Dt(dr, "DataArch");
            k.operArch = Napis(dr, "OperArch");
            k.dataOstOper = Dt(dr, "DataOstOper");
            k.oper = Napis(dr, "Oper");
            k.dataCzas = Dt(dr, "DataCzas");
            return k;
        }

        private static KPOkresySprawozdawcze Pierwszy(string warunek, params object[] parametry)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPOkresySprawozdawcze where " + warunek, parametry);
            return dt.Rows.Count == 0 ? null : DataRow2KPOkresySprawozdawcze(dt.Rows[0]);
        }

        /// <summary>Miesiąc okresu; brak - null.</summary>
        public static KPOkresySprawozdawcze DajObiekt(int okresO, int rok, int mies)
        {
            return Pierwszy("OkresO=@0 AND Rok=@1 AND Mies=@2", Razem(Liczba(okresO), Liczba(rok), Liczba(mies)));
        }

        /// <summary>Najpóźniejszy miesiąc okresu; brak - null.</summary>
        public static KPOkresySprawozdawcze DajOstatniMiesiacOkresu(int okresO)
        {
            return Pierwszy("OkresO=@0 AND Rok<>0 order by Rok desc, Mies desc", Liczba(okresO));
        }

        /// <summary>Najwcześniejszy miesiąc okresu o podanym statusie; brak - null.</summary>
        public static KPOkresySprawozdawcze DajPierwszyMiesiacOkresuOStatusie(int okresO, string status)
        {
            return Pierwszy("OkresO=@0 AND Rok<>0 AND Status=@1 order by Rok, Mies", Razem(Liczba(okresO), Tekst(status)));
        }

        /// <summary>Liczba miesięcy okresu, które nie są zamknięte.</summary>
        public static int IleNiezamknietychMiesiecyOkresu(int okresO)
        {
            return baza.PolDajInt("select count(*) from KPOkresySprawozdawcze where OkresO=@0 AND Rok<>0 AND (Status IS NULL OR Status<>'Z')", Liczba(okresO));
        }

        /// <summary>Miesiące okresu do tabeli KPOkresySprawozdawcze zbioru danych.</summary>
        public static DataSet DajWszystkoOkresO(DataSet ds, int okresO)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from KPOkresySprawozdawcze where OkresO=@0 order by Rok, Mies", "KPOkresySprawozdawcze", ds, Liczba(okresO));
        }

        /// <summary>Dopisuje miesiąc; Oper - login operatora, DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPOkresySprawozdawcze (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, GetDate())",
                Razem(Liczba(okresO), Liczba(rok), Liczba(mies), Tekst(symbolModulu), Tekst(status), Bit(czyPonowneOtwarcie), Bit(czyArchiwum),
                    Tekst(operOtw), Data(dataOtw), Data(dataZamkn), Tekst(operZamkn), Data(dataPonowneOtw), Tekst(operPonowneOtw),
                    Data(dataArch), Tekst(operArch), Data(dataOstOper), Tekst(upr != null ? upr.Login : oper)));
            return true;
        }

        /// <summary>Dopisuje miesiąc jako otwarty teraz (DataOtw - czas serwera).</summary>
        public bool DopiszOtworz()
        {
            dataOtw = null;
            Dopisz();
            baza.PolBezW("update KPOkresySprawozdawcze set DataOtw=GetDate() where OkresO=@0 AND Rok=@1 AND Mies=@2", Razem(Liczba(okresO), Liczba(rok), Liczba(mies)));
            return true;
        }

        /// <summary>Zapisuje zamknięcie miesiąca: status, operatora i datę zamknięcia.</summary>
        public void ModyfikujZamknijOkres()
        {
            baza.PolBezW("update KPOkresySprawozdawcze set Status=@0, OperZamkn=@1, DataZamkn=@2, DataOstOper=GetDate(), Oper=@3, DataCzas=GetDate() where OkresO=@4 AND Rok=@5 AND Mies=@6",
                Razem(Tekst(status), Tekst(operZamkn), Data(dataZamkn), Tekst(upr != null ? upr.Login : oper), Liczba(okresO), Liczba(rok), Liczba(mies)));
        }

        /// <summary>Zapisuje ponowne otwarcie miesiąca: status, znacznik, operatora i datę.</summary>
        public void ModyfikujOtworzPonownieOkres()
        {
            baza.PolBezW("update KPOkresySprawozdawcze set Status=@0, CzyPonowneOtwarcie=@1, OperPonowneOtw=@2, DataPonowneOtw=@3, DataOstOper=GetDate(), Oper=@4, DataCzas=GetDate() where OkresO=@5 AND Rok=@6 AND Mies=@7",
                Razem(Tekst(status), Bit(czyPonowneOtwarcie), Tekst(operPonowneOtw), Data(dataPonowneOtw), Tekst(upr != null ? upr.Login : oper), Liczba(okresO), Liczba(rok), Liczba(mies)));
        }
    }
}
