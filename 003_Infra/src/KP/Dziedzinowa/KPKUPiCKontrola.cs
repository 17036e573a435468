// Klasa dziedzinowa tabeli KPKUPiCKontrola (brakowała w częściach): zapisy raportu błędów kadrowych (CntrlKPKUPICKontrola,
// alert PPK AlertPPKNoweOsoby) - dzień weryfikacji, osoba, umowa, numer procedury sprawdzającej i opis braku.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Zapis raportu błędów kadrowych; klucz: DataZapisu, NrEwid, TypUmowy, NrUmowy, NrProcedury.</summary>
    [InitDb]
    [InitUpr]
    public class KPKUPiCKontrola
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKUPiCKontrola w kolejności zapytań.</summary>
        internal const string Kolumny = "DataZapisu, NrEwid, TypUmowy, NrUmowy, NrProcedury, PodstDodat, Komentarz256, IleDni, OperKadr, OperPlac, Oper, DataCzas";

        public DateTime dataZapisu;
        public int nrEwid;
        public char typUmowy;
        public string nrUmowy;
        public int nrProcedury;
        public char podstDodat;
        public string komentarz256;
        public int ileDni;
        public string operKadr;
        public string operPlac;
        public string oper;
        public DateTime dataCzas;

        public KPKUPiCKontrola(DateTime dataZapisu, int nrEwid, char typUmowy, string nrUmowy, int nrProcedury, char podstDodat, string komentarz256, int ileDni, string operKadr, string operPlac, string oper, DateTime dataCzas)
        {
            this.dataZapisu = dataZapisu;
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.nrProcedury = nrProcedury;
            this.podstDodat = podstDodat;
            this.komentarz256 = komentarz256;
            this.ileDni = ileDni;
            this.operKadr = operKadr;
            this.operPlac = operPlac;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] Liczba(int w) { return new object[] { w, DbType.Int32, 4 }; }
        private static object[] Znak(char w) { return new object[] { w.ToString(), DbType.StringFixedLength, 1 }; }
        private static object[] Tekst(string w) { return new object[] { w ?? "", DbType.AnsiString, Math.Max(1, (w ?? "").Length) }; }
        private static object[] Data(DateTime w) { return new object[] { w, DbType.DateTime, 8 }; }

        /// <summary>Czy zapis o kluczu już jest.</summary>
        public static bool CzyIstnieje(DateTime dataZapisu, int nrEwid, char typUmowy, string nrUmowy, int nrProcedury)
        {
            return baza.PolDajInt("select count(*) from KPKUPiCKontrola where DataZapisu=@0 AND NrEwid=@1 AND TypUmowy=@2 AND NrUmowy=@3 AND NrProcedury=@4",
                Razem(Data(dataZapisu), Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(nrProcedury))) > 0;
        }

        /// <summary>Dopisuje zapis (opis przycięty do 256 znaków).</summary>
        public void Dopisz()
        {
            string opis = komentarz256 ?? "";
            if (opis.Length > 256) opis = opis.Substring(0, 256);
            baza.PolBezW("insert into KPKUPiCKontrola (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)",
                Razem(Data(dataZapisu), Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(nrProcedury), Znak(podstDodat), Tekst(opis), Liczba(ileDni),
                    Tekst(operKadr), Tekst(operPlac), Tekst(oper), Data(dataCzas)));
        }

        /// <summary>Usuwa wszystkie zapisy raportu (przed nową weryfikacją).</summary>
        public static void UsunWszystkieZapisy()
        {
            baza.PolBezW("delete from KPKUPiCKontrola");
        }

        /// <summary>Usuwa zapisy raportu osoby (przed ponownym sprawdzeniem jej danych).</summary>
        public static void UsunNrEwidencyjny(int nrEwid)
        {
            baza.PolBezW("delete from KPKUPiCKontrola where NrEwid=@0", Liczba(nrEwid));
        }

        /// <summary>Wszystkie zapisy do tabeli "KPKUPiCKontrola" zbioru.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKUPiCKontrola order by NrEwid, NrProcedury", "KPKUPiCKontrola", ds);
            return ds;
        }

        private const string Widok = "select k.DataZapisu, k.NrEwid, o.Nazwisko, o.Imie1, k.TypUmowy, k.NrUmowy, k.NrProcedury, k.PodstDodat, k.Komentarz256, k.IleDni,"
            + " k.OperKadr, k.OperPlac, k.Oper, k.DataCzas from KPKUPiCKontrola k left join XKOP o on o.SySlow='XKP' AND o.NrEwid=k.NrEwid";

        /// <summary>Zapisy z nazwiskiem i imieniem osoby do tabeli "KPKUPiCKontrolaView" zbioru (wg nazwiska i numeru procedury).</summary>
        public static DataSet DajWszystkoView(DataSet ds)
        {
            baza.PolDajDS_DA(Widok + " order by o.Nazwisko, o.Imie1, k.NrEwid, k.NrProcedury", "KPKUPiCKontrolaView", ds);
            return ds;
        }

        /// <summary>Zapisy osoby z jej nazwiskiem i imieniem do tabeli "KPKUPiCKontrolaView" zbioru.</summary>
        public static DataSet DajNrEwidView(DataSet ds, int nrEwid)
        {
            baza.PolDajDS_DA(Widok + " where k.NrEwid=@0 order by k.NrProcedury", "KPKUPiCKontrolaView", ds, Liczba(nrEwid));
            return ds;
        }

        /// <summary>Różne numery ewidencyjne osób z zapisami raportu (tylkoDzisiaj - z weryfikacji z dnia dzisiejszego).</summary>
        public static DataTable DajUnikalneNrEwid(bool tylkoDzisiaj)
        {
            return tylkoDzisiaj
                ? baza.PolDajDT_DA("select distinct NrEwid from KPKUPiCKontrola where DataZapisu>=@0 order by NrEwid", Data(DateTime.Today))
                : baza.PolDajDT_DA("select distinct NrEwid from KPKUPiCKontrola order by NrEwid");
        }
    }
}
