// Klasa dziedzinowa tabeli KPSlRodzPrzy (słownik rodzajów przychodów: kod i nazwa przychodu, rejestr
// wypłat P/C, typ kosztów uzyskania P procentowe, S stałe, B bez, typ podatku Z zaliczka, R ryczałt,
// składniki płac procentu i kwoty kosztów i podatku, tablica podatku ryczałtowego). Brakowała w częściach;
// pola z konstruktora (GenerSQL ImportMagic.GenRODZPRZY) i z wiersza wydruku podatków
// (FrmKPPLA_Podatki_DRUK_01_Wydruk), metody z wywołań (CntrlKPSlRodzPrzy, listy płac, algorytmy KP).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Rodzaj przychodu (tabela KPSlRodzPrzy); klucz: KodPrzych.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPSlRodzPrzy
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "KodPrzych, Nazwa, RejestrLP, TypKUP, TypPodatku, SklProcKUP, SklProcPodatku, KodSklKUP, KodSklPodatku, NrTablicyKPPodR, Oper, DataCzas";

        public string kodPrzych = "";
        public string nazwa = "";
        /// <summary>Rejestr wypłat: P umowy o pracę, C umowy cywilnoprawne.</summary>
        public char? rejestrLP = null;
        /// <summary>Koszty uzyskania: P procentowe, S stałe, B bez.</summary>
        public char? typKUP = null;
        /// <summary>Podatek: Z zaliczka, R ryczałt.</summary>
        public char? typPodatku = null;
        public string sklProcKUP = "";
        public string sklProcPodatku = "";
        public string kodSklKUP = "";
        public string kodSklPodatku = "";
        public int? nrTablicyKPPodR = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPSlRodzPrzy() { }

        public KPSlRodzPrzy(string kodPrzych, string nazwa, char rejestrLP, char typKUP, char typPodatku, string sklProcKUP, string sklProcPodatku,
            string kodSklKUP, string kodSklPodatku, int nrTablicyKPPodR, string oper, DateTime dataCzas)
        {
            this.kodPrzych = kodPrzych;
            this.nazwa = nazwa;
            this.rejestrLP = rejestrLP;
            this.typKUP = typKUP;
            this.typPodatku = typPodatku;
            this.sklProcKUP = sklProcKUP;
            this.sklProcPodatku = sklProcPodatku;
            this.kodSklKUP = kodSklKUP;
            this.kodSklPodatku = kodSklPodatku;
            this.nrTablicyKPPodR = nrTablicyKPPodR;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public override string ToString()
        {
            return kodPrzych + " " + nazwa;
        }

        /// <summary>Klucz rodzaju przychodu (kod przychodu).</summary>
        public string I_DajKlucz()
        {
            return kodPrzych;
        }

        #region Zapytania

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }
        private static object[] Znak(char? c) { return c.HasValue ? new object[] { c.Value.ToString(), DbType.AnsiString, 1 } : new object[] { DBNull.Value, DbType.AnsiString, 1 }; }

        private static DataSet UstawKlucz(DataSet ds)
        {
            DataTable t = ds.Tables["KPSlRodzPrzy"];
            if (t != null && t.Columns.Contains("KodPrzych") && t.PrimaryKey.Length == 0)
                t.PrimaryKey = new DataColumn[] { t.Columns["KodPrzych"] };
            return ds;
        }

        /// <summary>Wczytuje cały słownik do tabeli "KPSlRodzPrzy" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlRodzPrzy order by KodPrzych", "KPSlRodzPrzy", ds);
            return UstawKlucz(ds);
        }

        /// <summary>Wczytuje cały słownik do okna słownika (opisy typów z tabel podręcznych zbioru).</summary>
        public static DataSet DajWszystkoZOpisem(DataSet ds)
        {
            return DajWszystko(ds);
        }

        /// <summary>Rodzaje przychodów rejestru wypłat z podatkiem zaliczkowym (Z).</summary>
        public static DataTable DajObiektyDlaRejestruTypPodatkuZ(string rejestrLP)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPSlRodzPrzy where RejestrLP=@0 AND TypPodatku='Z' order by KodPrzych", Tekst(rejestrLP));
        }

        /// <summary>Rodzaj przychodu o kodzie; brak - null.</summary>
        public static KPSlRodzPrzy DajObiekt(string kodPrzych)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlRodzPrzy where KodPrzych=@0", Tekst(kodPrzych));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlRodzPrzy(dt.Rows[0]);
        }

        public static bool CzyIstnieje(string kodPrzych)
        {
            return baza.PolDajInt("select count(*) from KPSlRodzPrzy where KodPrzych=@0", Tekst(kodPrzych)) > 0;
        }

        /// <summary>Czy składnik płacy jest składnikiem kosztów lub podatku (kwoty albo procentu) któregoś rodzaju przychodu.</summary>
        public static bool CzyIstniejeKodSkladnika(string kodSkl)
        {
            return baza.PolDajInt("select count(*) from KPSlRodzPrzy where KodSklKUP=@0 OR KodSklPodatku=@0 OR SklProcKUP=@0 OR SklProcPodatku=@0", Tekst(kodSkl)) > 0;
        }

        private static string Str(DataRow dr, string k) { return dr.Table.Columns.Contains(k) && !dr.IsNull(k) ? Convert.ToString(dr[k]).Trim() : ""; }
        private static char? Zn(DataRow dr, string k) { string s = Str(dr, k); return s.Length > 0 ? s[0] : (char?)null; }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPSlRodzPrzy); brakujące kolumny zostawiają pole puste.</summary>
        public static KPSlRodzPrzy DataRow2KPSlRodzPrzy(DataRow dr)
        {
            KPSlRodzPrzy k = new KPSlRodzPrzy();
            k.kodPrzych = Str(dr, "KodPrzych"); k.nazwa = Str(dr, "Nazwa");
            k.rejestrLP = Zn(dr, "RejestrLP"); k.typKUP = Zn(dr, "TypKUP"); k.typPodatku = Zn(dr, "TypPodatku");
            k.sklProcKUP = Str(dr, "SklProcKUP"); k.sklProcPodatku = Str(dr, "SklProcPodatku");
            k.kodSklKUP = Str(dr, "KodSklKUP"); k.kodSklPodatku = Str(dr, "KodSklPodatku");
            if (dr.Table.Columns.Contains("NrTablicyKPPodR") && !dr.IsNull("NrTablicyKPPodR")) k.nrTablicyKPPodR = Convert.ToInt32(dr["NrTablicyKPPodR"]);
            k.oper = Str(dr, "Oper");
            if (dr.Table.Columns.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        #endregion

        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        private object[] Wartosci()
        {
            return Razem(Tekst(nazwa), Znak(rejestrLP), Znak(typKUP), Znak(typPodatku), Tekst(sklProcKUP), Tekst(sklProcPodatku),
                Tekst(kodSklKUP), Tekst(kodSklPodatku),
                nrTablicyKPPodR.HasValue ? new object[] { nrTablicyKPPodR.Value, DbType.Int32, 4 } : new object[] { DBNull.Value, DbType.Int32, 4 },
                Tekst(Operator));
        }

        /// <summary>Dopisuje rodzaj przychodu; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPSlRodzPrzy (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())",
                Razem(Tekst(kodPrzych), Wartosci()));
            return true;
        }

        /// <summary>Zapisuje zmiany rodzaju przychodu o kodzie obiektu.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPSlRodzPrzy set Nazwa=@0, RejestrLP=@1, TypKUP=@2, TypPodatku=@3, SklProcKUP=@4, SklProcPodatku=@5, KodSklKUP=@6, "
                + "KodSklPodatku=@7, NrTablicyKPPodR=@8, Oper=@9, DataCzas=GetDate() where KodPrzych=@10", Razem(Wartosci(), Tekst(kodPrzych)));
            return true;
        }

        /// <summary>Usuwa rodzaj przychodu o kodzie obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPSlRodzPrzy where KodPrzych=@0", Tekst(kodPrzych));
            return true;
        }
    }
}
