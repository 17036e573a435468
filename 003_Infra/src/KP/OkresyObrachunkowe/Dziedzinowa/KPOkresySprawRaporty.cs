// Klasa dziedzinowa tabeli KPOkresySprawRaporty (raporty otwarcia / zamknięcia miesięcy
// sprawozdawczych i zdarzeń list płac), w układzie klas dziedzinowych KP. Brakowała w częściach;
// pola z konstruktora wołanego w CntrlKPOkresyObrachunkowe i inicjalizatorów w CntrlListaPlac,
// metody z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.OkresyObrachunkowe.Dziedzinowa
{
    /// <summary>
    /// Wpis raportu; klucz: OkresO, Rok, Mies, Etap ('0' otwarcie, '4' zamknięcie), LpZapisu.
    /// </summary>
    [InitDb]
    public class KPOkresySprawRaporty
    {
        private static DostepBd baza;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "OkresO, Rok, Mies, Etap, LpZapisu, Komentarz256, NrBledu, RejestrLp, NrListy, NrEwid, Nazwisko, NrUmowy, IdPozycjiLp, Oper, DataCzas";

        public int okresO;
        public int rok;
        public int mies;
        public string etap;
        public int lpZapisu;
        public string komentarz256;
        public int nrBledu;
        public char rejestrLp = ' ';
        public int nrListy;
        public int nrEwid;
        public string nazwisko;
        public string nrUmowy;
        public string idPozycjiLp;
        public string oper;
        public DateTime dataCzas;

        public KPOkresySprawRaporty() { }

        public KPOkresySprawRaporty(int okresO, int rok, int mies, string etap, int lpZapisu, string komentarz256, int nrBledu, char rejestrLp,
            int nrListy, int nrEwid, string nazwisko, string nrUmowy, string idPozycjiLp, string oper, DateTime dataCzas)
        {
            this.okresO = okresO;
            this.rok = rok;
            this.mies = mies;
            this.etap = etap;
            this.lpZapisu = lpZapisu;
            this.komentarz256 = komentarz256;
            this.nrBledu = nrBledu;
            this.rejestrLp = rejestrLp;
            this.nrListy = nrListy;
            this.nrEwid = nrEwid;
            this.nazwisko = nazwisko;
            this.nrUmowy = nrUmowy;
            this.idPozycjiLp = idPozycjiLp;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        private static object[] Tekst(string s) { return P(s == null ? (object)DBNull.Value : s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }

        /// <summary>Następny numer zapisu w etapie miesiąca (największy dotąd + 1).</summary>
        public static int DajNumerKolejnyLpZapisu(int okresO, int rok, int mies, string etap)
        {
            return baza.PolDajInt("select coalesce(max(LpZapisu), 0) + 1 from KPOkresySprawRaporty where OkresO=@0 AND Rok=@1 AND Mies=@2 AND Etap=@3",
                Razem(Liczba(okresO), Liczba(rok), Liczba(mies), Tekst(etap)));
        }

        /// <summary>Raporty miesiąca do tabeli KPOkresySprawRaporty zbioru danych.</summary>
        public static DataSet DajWszystkoFiltr(DataSet ds, int okresO, int rok, int mies)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from KPOkresySprawRaporty where OkresO=@0 AND Rok=@1 AND Mies=@2 order by Etap, LpZapisu", "KPOkresySprawRaporty", ds,
                Razem(Liczba(okresO), Liczba(rok), Liczba(mies)));
        }

        /// <summary>Raporty miesiąca dotyczące listy płac rejestru.</summary>
        public static DataSet DajWszystkoFiltr(DataSet ds, int okresO, int rok, int mies, char rejestrLp, int nrListy)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from KPOkresySprawRaporty where OkresO=@0 AND Rok=@1 AND Mies=@2 AND RejestrLp=@3 AND NrListy=@4 order by Etap, LpZapisu", "KPOkresySprawRaporty", ds,
                Razem(Liczba(okresO), Liczba(rok), Liczba(mies), Tekst(rejestrLp.ToString()), Liczba(nrListy)));
        }

        /// <summary>Dopisuje wpis raportu; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPOkresySprawRaporty (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, GetDate())",
                Razem(Liczba(okresO), Liczba(rok), Liczba(mies), Tekst(etap), Liczba(lpZapisu), Tekst(komentarz256), Liczba(nrBledu),
                    Tekst(rejestrLp.ToString()), Liczba(nrListy), Liczba(nrEwid), Tekst(nazwisko), Tekst(nrUmowy), Tekst(idPozycjiLp), Tekst(oper)));
            return true;
        }
    }
}
