// Klasa dziedzinowa tabeli XSlowSO (pozycja słownika struktury organizacyjnej w okresie (SySlow, np. SPI, kod)). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
    /// <summary>Pozycja słownika struktury organizacyjnej w okresie (SySlow, np. SPI, kod) (tabela XSlowSO); klucz: SySlow, OkresO, Kod.</summary>
    [InitDb]
    [InitUpr]
    public class XSlowSO : IKlasaDziedzinowa, IDajWszystko
    {
        /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
        public const string NazwaTabeli = "XSlowSO";
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XSlowSO w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, OkresO, Kod, NazwaSkr, Opis, Wirtualny, Oper, DataCzas";

        public string sySlow = "";
        public int? okresO = null;
        public string kod = "";
        public string nazwaSkr = "";
        public string opis = "";
        public bool? wirtualny = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        public XSlowSO() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Segment o kluczu; brak - null (CntrlRefleksja).</summary>
        public static XSlowSO DajObiekt(string sySlow, int okresO, string kod)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlowSO where SySlow=@0 AND OkresO=@1 AND Kod=@2",
                Razem(P(sySlow, DbType.AnsiString), P(okresO, DbType.Int16), P(kod, DbType.AnsiString)));
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            XSlowSO o = new XSlowSO();
            o.sySlow = Convert.ToString(r["SySlow"]).Trim();
            o.okresO = Convert.ToInt32(r["OkresO"]);
            o.kod = Convert.ToString(r["Kod"]).Trim();
            o.nazwaSkr = r.IsNull("NazwaSkr") ? "" : Convert.ToString(r["NazwaSkr"]);
            o.opis = r.IsNull("Opis") ? "" : Convert.ToString(r["Opis"]);
            return o;
        }

        /// <summary>Segmenty słownika w bieżącym okresie firmy do tabeli "XSlowSO".</summary>
        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from XSlowSO where SySlow=@0 AND OkresO=@1 order by Kod", "XSlowSO", ds,
                Razem(P(sySlow, DbType.AnsiString), P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16)));
        }

        public string I_DajKlucz() { return kod; }
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(sySlow, CntrlXOkresy.okresFirmy.okresO, klucz); }
        public bool I_SprawdzPoprawnosc(string klucz) { return I_PobierzObiekt(klucz) != null; }
        public string I_PobierzOpis(string klucz) { XSlowSO o = I_PobierzObiekt(klucz) as XSlowSO; return o == null ? "" : o.nazwaSkr; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, int? okresO, string kod)
        {
            return baza.PolDajInt("select count(*) from XSlowSO where SySlow=@0 AND OkresO=@1 AND Kod=@2", Razem(P(sySlow, DbType.AnsiString), P(okresO, DbType.Int32), P(kod, DbType.AnsiString))) > 0;
        }

        /// <summary>Kopiuje segmenty okresu popOkres, których brak w okresie okres (login operatora, bieżący czas).</summary>
        public static int KopiujWartosciZOkresuO(int popOkres, int okres)
        {
            return KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
        }

        /// <summary>Kopiuje segmenty okresu popOkres, których brak w okresie okres (login wołającego); zwraca liczbę dopisanych.</summary>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
        {
            return baza.PolBezW("insert into XSlowSO (" + Kolumny + ") select t1.SySlow, @0, t1.Kod, t1.NazwaSkr, t1.Opis, t1.Wirtualny, @1, GetDate() from XSlowSO t1"
                + " where t1.OkresO=@2 and not exists (select 1 from XSlowSO t2 where t2.OkresO=@0 and t2.SySlow=t1.SySlow and t2.Kod=t1.Kod)",
                Razem(P(okres, DbType.Int32), P(upr != null ? upr.Login : "", DbType.AnsiString), P(popOkres, DbType.Int32)));
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XSlowSO (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7)",
                Razem(P(sySlow, DbType.AnsiString), P(okresO, DbType.Int32), P(kod, DbType.AnsiString), P(nazwaSkr, DbType.AnsiString), P(opis, DbType.AnsiString), P(wirtualny, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
