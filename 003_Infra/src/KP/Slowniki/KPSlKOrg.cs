// Klasa dziedzinowa tabeli KPSlKOrg (słownik komórek organizacyjnych: obszar słownika SySlow, np.
// XSK, kod komórki, nazwa pełna i skrócona, lokalizacja), w układzie pozostałych słowników KP
// (KPSlSysPl). Brakowała w częściach; pola z przypisań (GenerSQL ImportMagic, okna KPZATR), metody z
// wywołań (CtrlKPSlKOrg, KPWspolneDane, KPSlMPracy, CtrlKPZATR, OknoWyborOsobKPEKP, statystyki).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Komórka organizacyjna (tabela KPSlKOrg); klucz: SySlow, Kod.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPSlKOrg : IKlasaDziedzinowa, IDajWszystko, INazwaSkr
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPSlKOrg w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, Kod, Nazwa, NazwaSkr, Lokalizacja, Oper, DataCzas";

        public string sySlow = "";
        public string kod = "";

        /// <summary>Komórki są równe, gdy mają ten sam klucz (SySlow, Kod).</summary>
        public override bool Equals(object obj)
        {
            KPSlKOrg k = obj as KPSlKOrg;
            return k != null && k.sySlow == sySlow && k.kod == kod;
        }

        public override int GetHashCode()
        {
            return ((sySlow ?? "") + "|" + (kod ?? "")).GetHashCode();
        }
        public string nazwa = "";
        public string nazwaSkr = "";
        public string lokalizacja = "";
        public string oper = "";
        public DateTime dataCzas = XKPConst.DataZerowa;

        public KPSlKOrg() { }

        public KPSlKOrg(string sySlow, string kod, string nazwa, string nazwaSkr, string lokalizacja, string oper, DateTime dataCzas)
        {
            this.sySlow = sySlow;
            this.kod = kod;
            this.nazwa = nazwa;
            this.nazwaSkr = nazwaSkr;
            this.lokalizacja = lokalizacja;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        #region Zapytania

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>Klucz tabeli KPSlKOrg (SySlow, Kod) w tabeli zbioru danych, żeby działało Rows.Find.</summary>
        private static DataSet UstawKlucz(DataSet ds)
        {
            DataTable t = ds.Tables["KPSlKOrg"];
            if (t != null && t.Columns.Contains("SySlow") && t.Columns.Contains("Kod") && t.PrimaryKey.Length == 0)
                t.PrimaryKey = new DataColumn[] { t.Columns["SySlow"], t.Columns["Kod"] };
            return ds;
        }

        /// <summary>Wczytuje cały słownik komórek do tabeli "KPSlKOrg" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlKOrg order by SySlow, Kod", "KPSlKOrg", ds);
            return UstawKlucz(ds);
        }

        /// <summary>Wczytuje komórki obszaru słownika do tabeli "KPSlKOrg" zbioru danych.</summary>
        public static DataSet DajObszarSlownika(string sySlow, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlKOrg where SySlow=@0 order by Kod", "KPSlKOrg", ds, Tekst(sySlow));
            return UstawKlucz(ds);
        }

        /// <summary>Komórki obszaru słownika (IDajWszystko: tablica konwersji, CntrlRefleksja.DajWszystko("XSK")); klucz SySlow, Kod.</summary>
        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
        {
            return DajObszarSlownika(sySlow, ds);
        }

        /// <summary>Wczytuje kody i nazwy komórek obszaru słownika do tabeli "KPSlKOrg" zbioru danych (do opisów kodów).</summary>
        public static DataSet DajNazwyObszarSlownika(string sySlow, DataSet ds)
        {
            baza.PolDajDS_DA("select SySlow, Kod, Nazwa, NazwaSkr from KPSlKOrg where SySlow=@0 order by Kod", "KPSlKOrg", ds, Tekst(sySlow));
            return UstawKlucz(ds);
        }

        /// <summary>Komórki obszaru słownika jako pary kod - nazwa skrócona, wg kodu.</summary>
        public static SymbolOpis[] DajObszarSlownikaSkrot(string sySlow)
        {
            DataTable dt = baza.PolDajDT_DA("select Kod, NazwaSkr from KPSlKOrg where SySlow=@0 order by Kod", Tekst(sySlow));
            List<SymbolOpis> w = new List<SymbolOpis>();
            foreach (DataRow r in dt.Rows)
                w.Add(new SymbolOpis(Convert.ToString(r["Kod"]).Trim(), r.IsNull("NazwaSkr") ? "" : Convert.ToString(r["NazwaSkr"]).Trim()));
            return w.ToArray();
        }

        /// <summary>Komórka o kluczu; brak - null.</summary>
        public static KPSlKOrg DajObiekt(string sySlow, string kod)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlKOrg where SySlow=@0 AND Kod=@1", Razem(Tekst(sySlow), Tekst(kod)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlKOrg(dt.Rows[0]);
        }

        /// <summary>Czy istnieje komórka o kluczu.</summary>
        public static bool CzyIstnieje(string sySlow, string kod)
        {
            return baza.PolDajInt("select count(*) from KPSlKOrg where SySlow=@0 AND Kod=@1", Razem(Tekst(sySlow), Tekst(kod))) > 0;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPSlKOrg); brakujące kolumny zostawiają pole puste.</summary>
        public static KPSlKOrg DataRow2KPSlKOrg(DataRow dr)
        {
            KPSlKOrg k = new KPSlKOrg();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("SySlow") && !dr.IsNull("SySlow")) k.sySlow = Convert.ToString(dr["SySlow"]).Trim();
            if (c.Contains("Kod") && !dr.IsNull("Kod")) k.kod = Convert.ToString(dr["Kod"]).Trim();
            if (c.Contains("Nazwa") && !dr.IsNull("Nazwa")) k.nazwa = Convert.ToString(dr["Nazwa"]).Trim();
            if (c.Contains("NazwaSkr") && !dr.IsNull("NazwaSkr")) k.nazwaSkr = Convert.ToString(dr["NazwaSkr"]).Trim();
            if (c.Contains("Lokalizacja") && !dr.IsNull("Lokalizacja")) k.lokalizacja = Convert.ToString(dr["Lokalizacja"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        #endregion

        /// <summary>Login zapisywany w kolumnie Oper: operatora z uprawnień, a bez nich - pole oper.</summary>
        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        /// <summary>Dopisuje komórkę; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPSlKOrg (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, GetDate())",
                Razem(Tekst(sySlow), Tekst(kod), Tekst(nazwa), Tekst(nazwaSkr), Tekst(lokalizacja), Tekst(Operator)));
            return true;
        }

        /// <summary>Zapisuje zmiany komórki o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPSlKOrg set Nazwa=@0, NazwaSkr=@1, Lokalizacja=@2, Oper=@3, DataCzas=GetDate() where SySlow=@4 AND Kod=@5",
                Razem(Tekst(nazwa), Tekst(nazwaSkr), Tekst(lokalizacja), Tekst(Operator), Tekst(sySlow), Tekst(kod)));
            return true;
        }

        /// <summary>Usuwa komórkę o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPSlKOrg where SySlow=@0 AND Kod=@1", Razem(Tekst(sySlow), Tekst(kod)));
            return true;
        }

        #region IKlasaDziedzinowa

        /// <summary>Klucz obiektu: SySlow i Kod rozdzielone XKPConst.ZnakiCzlonyKluczaPSK.</summary>
        public string I_DajKlucz()
        {
            return sySlow + XKPConst.ZnakiCzlonyKluczaPSK[0] + kod;
        }

        private static string[] Czlony(string klucz)
        {
            return (klucz ?? "").Split(XKPConst.ZnakiCzlonyKluczaPSK, 2, StringSplitOptions.None);
        }

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            string[] c = Czlony(klucz);
            return c.Length < 2 ? null : DajObiekt(c[0], c[1]);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            string[] c = Czlony(klucz);
            return c.Length == 2 && CzyIstnieje(c[0], c[1]);
        }

        public string I_PobierzOpis(string klucz)
        {
            KPSlKOrg k = I_PobierzObiekt(klucz) as KPSlKOrg;
            return k == null ? "" : k.nazwaSkr;
        }

        /// <summary>Nazwa skrócona (analityka w tablicy konwersji obiekty - konto).</summary>
        public string DajNazweSkr() { return nazwaSkr.Trim(); }

        #endregion
    }
}
