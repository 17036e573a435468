// Klasa dziedzinowa tabeli KPSlUmowy (słownik rodzajów umów: typ umowy, kod, nazwa, status
// zatrudnienia, limity i przerwy, sposób numeracji), w układzie pozostałych słowników KP (KPSlKOrg).
// Brakowała w częściach; pola z przypisań (GenerSQL ImportMagic, okna KPZATR, KPUC), metody z
// wywołań (CntrlKPZDokU, CntrlKPKUPICKontrola, CntrlKPDOKPRAC, CtrlKPZATR, DanePrezentacji, CntrlUC).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Rodzaj umowy (tabela KPSlUmowy); klucz: TypUmowy, Kod.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPSlUmowy : IKlasaDziedzinowa
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlUmowy w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, Kod, Nazwa, LimitIlosc, MaxPrzerwaMce, MaxPrzerwaDni, StatusZatrud, SposNumeracji, Oper, DataCzas";

        public char typUmowy = ' ';
        public string kod = "";
        public string nazwa = "";
        public int limitIlosc = 0;
        public int maxPrzerwaMce = 0;
        public int maxPrzerwaDni = 0;
        public string statusZatrud = "";
        public char sposNumeracji = ' ';
        public string oper = "";
        public DateTime dataCzas = DateTime.MinValue;

        public KPSlUmowy() { }

        #region Zapytania

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }
        private static object[] Znak(char c) { return new object[] { c.ToString(), DbType.AnsiStringFixedLength, 1 }; }
        private static object[] Liczba(int i) { return new object[] { i, DbType.Int32, 4 }; }

        /// <summary>Klucz tabeli KPSlUmowy (TypUmowy, Kod) w tabeli zbioru danych, żeby działało Rows.Find.</summary>
        private static DataSet UstawKlucz(DataSet ds)
        {
            DataTable t = ds.Tables["KPSlUmowy"];
            if (t != null && t.Columns.Contains("TypUmowy") && t.Columns.Contains("Kod") && t.PrimaryKey.Length == 0)
                t.PrimaryKey = new DataColumn[] { t.Columns["TypUmowy"], t.Columns["Kod"] };
            return ds;
        }

        /// <summary>Wczytuje cały słownik rodzajów umów do tabeli "KPSlUmowy" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlUmowy order by TypUmowy, Kod", "KPSlUmowy", ds);
            return UstawKlucz(ds);
        }

        /// <summary>Wczytuje rodzaje umów jednego typu (np. "1" - umowy o pracę) do tabeli "KPSlUmowy".</summary>
        public static DataSet DajWszystkoTypUmowy(DataSet ds, string typUmowy)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlUmowy where TypUmowy=@0 order by Kod", "KPSlUmowy", ds, Tekst(typUmowy));
            return UstawKlucz(ds);
        }

        /// <summary>Rodzaj umowy o kluczu; brak - null.</summary>
        public static KPSlUmowy DajObiekt(char typUmowy, string kod)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlUmowy where TypUmowy=@0 AND Kod=@1", Razem(Znak(typUmowy), Tekst(kod)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlUmowy(dt.Rows[0]);
        }

        /// <summary>Czy istnieje rodzaj umowy o kluczu.</summary>
        public static bool CzyIstnieje(char typUmowy, string kod)
        {
            return baza.PolDajInt("select count(*) from KPSlUmowy where TypUmowy=@0 AND Kod=@1", Razem(Znak(typUmowy), Tekst(kod))) > 0;
        }

        /// <summary>Nazwa rodzaju umowy; brak w słowniku - pusty tekst.</summary>
        public static string DajNazwe(char typUmowy, string kod)
        {
            KPSlUmowy u = DajObiekt(typUmowy, kod);
            return u == null ? "" : u.nazwa;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPSlUmowy); brakujące kolumny zostawiają pole puste.</summary>
        public static KPSlUmowy DataRow2KPSlUmowy(DataRow dr)
        {
            KPSlUmowy k = new KPSlUmowy();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) k.typUmowy = (Convert.ToString(dr["TypUmowy"]) + " ")[0];
            if (c.Contains("Kod") && !dr.IsNull("Kod")) k.kod = Convert.ToString(dr["Kod"]).Trim();
            if (c.Contains("Nazwa") && !dr.IsNull("Nazwa")) k.nazwa = Convert.ToString(dr["Nazwa"]).Trim();
            if (c.Contains("LimitIlosc") && !dr.IsNull("LimitIlosc")) k.limitIlosc = Convert.ToInt32(dr["LimitIlosc"]);
            if (c.Contains("MaxPrzerwaMce") && !dr.IsNull("MaxPrzerwaMce")) k.maxPrzerwaMce = Convert.ToInt32(dr["MaxPrzerwaMce"]);
            if (c.Contains("MaxPrzerwaDni") && !dr.IsNull("MaxPrzerwaDni")) k.maxPrzerwaDni = Convert.ToInt32(dr["MaxPrzerwaDni"]);
            if (c.Contains("StatusZatrud") && !dr.IsNull("StatusZatrud")) k.statusZatrud = Convert.ToString(dr["StatusZatrud"]);
            if (c.Contains("SposNumeracji") && !dr.IsNull("SposNumeracji")) k.sposNumeracji = (Convert.ToString(dr["SposNumeracji"]) + " ")[0];
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        #endregion

        /// <summary>Login zapisywany w kolumnie Oper: operatora z uprawnień, a bez nich - pole oper.</summary>
        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        /// <summary>Dopisuje rodzaj umowy; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPSlUmowy (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate())",
                Razem(Znak(typUmowy), Tekst(kod), Tekst(nazwa), Liczba(limitIlosc), Liczba(maxPrzerwaMce), Liczba(maxPrzerwaDni),
                    Tekst(statusZatrud), Znak(sposNumeracji), Tekst(Operator)));
            return true;
        }

        #region IKlasaDziedzinowa

        /// <summary>Klucz obiektu: typ umowy (jeden znak) i kod.</summary>
        public string I_DajKlucz()
        {
            return typUmowy.ToString() + kod;
        }

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return string.IsNullOrEmpty(klucz) ? null : DajObiekt(klucz[0], klucz.Substring(1).TrimStart('\n'));
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return !string.IsNullOrEmpty(klucz) && CzyIstnieje(klucz[0], klucz.Substring(1).TrimStart('\n'));
        }

        public string I_PobierzOpis(string klucz)
        {
            KPSlUmowy k = I_PobierzObiekt(klucz) as KPSlUmowy;
            return k == null ? "" : k.nazwa;
        }

        #endregion
    }
}
