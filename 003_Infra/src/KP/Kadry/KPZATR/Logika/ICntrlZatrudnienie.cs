// Interfejs kontrolera zatrudnienia, spisany z jego implementacji (CntrlZatrudnienie.cs).
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Infra.KP.Kadry.KPZATR.Logika
{
    /// <summary>
    /// Usługi klasy CntrlZatrudnienie (interfejs, przez który rozwiązuje ją IoC).
    /// </summary>
    public interface ICntrlZatrudnienie
    {
        /// <summary>
        /// Suspends a contract from odDnia to doDnia with the given absence code, writing or
        /// updating the work history row for odDnia. Throws ArgumentException when that day already
        /// holds a change other than a suspension or a contract start.
        /// </summary>
        void KPZawieszenieUmowy(UmowaIdentyfikator umowaId, DateTime odDnia, DateTime doDnia, string kodAbsencji);
        /// <summary>
        /// Removes the suspension row registered exactly on dataZawieszenia; the date must be the
        /// day the suspension starts, not any day inside it.
        /// </summary>
        void KPCofnijZawieszenieUmowy(UmowaIdentyfikator umowaId, DateTime dataZawieszenia);
        KPKUPiC DajUmowe(UmowaIdentyfikator umowaId);
        /// <summary>
        /// Metoda pobiera krotkie dane umowy: nr ewid, typ umowy, nr umowy, daty: od, do, zawarcia, rozwiązania (lub null)
        /// Wymagane w BROG, TERM itp.
        /// </summary>
        KrotkieDaneUmowy DajUmoweKrotkieDane(UmowaIdentyfikator umowaId);
        /// <summary>
        /// 04.10.2011 - metoda nie powinna mieć miejsca; z góry określanie podstawa dodatkowa nie pozadzaje sensu
        /// </summary>
        UmowaIdentyfikator DajUmoweWaznaNaDzien(UmowaIdentyfikator umowaZrodlowa, DateTime dzien);
        /// <summary>
        /// Metoda zwraca najnowszą umowę starszą niż umowa wzorcowa przy zachowaniu tego samego typu umowy.
        /// </summary>
        UmowaIdentyfikator DajPoprzedniaUmowe(UmowaIdentyfikator umowaWzorcowa);
        /// <summary>
        /// Metoda zwraca najstarszą umowę nowszą niż umowa wzorcowa przy zachowaniu tego samego typu umowy.
        /// </summary>
        UmowaIdentyfikator DajNastepnaUmowe(UmowaIdentyfikator umowaWzorcowa);
        /// <summary>
        /// Metoda zwraca wymiary etatu w podanym okresie
        /// </summary>
        WymiarEtatuOkres[] DajWymiaryEtatuWOkresie(int nrEwid, char typUmowy, char podstDodat, PrzedzialCzasu okres);
        /// <summary>
        /// Metoda zwraca pierwszą umowę w ciągłości umów.
        /// </summary>
        UmowaIdentyfikator DajPierwszaUmoweWCiaglosci(UmowaIdentyfikator umowaWzorcowa);
        UmowaIdentyfikator DajUmoweWaznaNaDzien(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, DateTime dzien);
        UmowaIdentyfikator DajOstatniaUmoweWRoku(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, int rok);
        /// <summary>
        /// Metoda zwraca określoną na podstawie danych okreslających warunki propozycji umowy zlecenie lub o pracę i daającą się
        /// utworzyoć w ORG wg przyjętych w biurze ustaleń/zwyczajów dotychczasowej współpracy (w tym sek. o pracę dla nauczycieli >KPNOORG(<<<KP:Body<<<KPDFormularzPrzyjecieDoPracy))
        /// jako krotkie dane umowy.
        /// Metoda wyznacza z góry typ i podstawę dodatkową umowy, które dotędy algorytm tworzonej propozycji umowy
        /// </summary>
        KrotkieDaneUmowy DajDomyslnaUmowe(WarunkiPropozycjiUmowy warunki);
        KrotkieDaneUmowy[] DajDomyslneUmowy(TypUmowyEnum? typUmowyFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, PrzedzialCzasu przedzialCzasuFiltr);
        UmowaIdentyfikator[] DajUmowyOplacajaceSkladkiEmerytalne(PrzedzialCzasu okresWaznosciUmow);
        /// <summary>
        /// Metoda pobiera krótkie dane wszystkich umów patrudnionej osoby w określonym przedziale czasu lub wszystkich umów.
        /// Metoda wymagana np. w formularzach (karta wynagrodzen i) rozliczenia składek ZUS
        /// </summary>
        /// <param name="typUmowyOPraceFiltr">typ umowy o pracę, będący filtrem, lub null (wszystkie)</param>
        KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(int nrEwid, PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr);
        KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr);
        bool CzyOsobaMaUmowe(int nrEwid);
        /// <summary>
        /// Finds the newest contract of the given type valid up to dataStart and walks back to the
        /// first contract of its continuous run. Returns null when no such contract exists.
        /// </summary>
        KrotkieDaneUmowy DajPierwszaUmoweWCiaglosci(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataStart);
        Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo, char typUmowy);
        Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo);
    }
}
