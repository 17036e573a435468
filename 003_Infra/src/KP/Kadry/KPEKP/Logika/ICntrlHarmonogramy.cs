// Interfejs kontrolera harmonogramów i ewidencji czasu pracy, spisany z jego implementacji (CntrlHarmonogramy*.cs).
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using static Infra.KP.Kadry.KPEKP.Model.DSAbsencje;
using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Slowniki.KPTPowEKPLp.Logika;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne.Model;
using Infra.Narzedzia;
using Infra.Obliczenia;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    /// <summary>
    /// Usługi klasy CntrlHarmonogramy (interfejs, przez który rozwiązuje ją IoC).
    /// </summary>
    public interface ICntrlHarmonogramy
    {
        /// <summary>
        /// Metoda zwraca 1 obiekt z wynikiem sumowania
        /// </summary>
        /// <param name="dane"></param>
        /// <returns>jeden obiekt, w którym pola są wynikami sumowania</returns>
        BilGodzNadlWydrukDane SumujZbiorDanychBilGodzNadlWydruk(IEnumerable<BilGodzNadlWydrukDane> dane);
        /// <summary>
        /// umożliwia uzyskanie informacji o skladniku plac
        /// </summary>
        /// <param name="kodSkl"></param>
        /// <returns></returns>
        XSlSkPl DajSkladnikPlac(string kodSkl);
        /// <summary>
        /// umożliwia uzyskanie informacji o normie dobowej
        /// </summary>
        /// <param name="nrKal"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        XInfra.XKPSlowniki.KPKalenNorOkres DajNormeDobowaNaDzien(int nrKal, DateTime data);
        /// <summary>
        /// Naliczenie/odlicznie składnika(tylko godzinowego)
        /// </summary>
        /// <param name="rok">rok okresu wyliczeniowego</param>
        /// <param name="mc">miesiąc okresu wyliczeniowego</param>
        /// <param name="kluczOdlicz">klucz gdzie określono odliczanie składników; z tych składników będzie wyliczane</param>
        /// <returns></returns>
        int KPKOPWarunkiSzcezgolne_WyliczS(int rok, int mc, string kluczOdlicz);
        /// <summary>
        /// Zmienia wpis w ewidencji czasu pracy.
        /// </summary>
        /// <param name="kpCzPEwid">Wiersz z tabelki KPCzPEwid.</param>
        /// <exception cref="ArgumentException">Rzucany jak nie można zmienić wiersza w ewidencji czasu pracy.</exception>
        void ZmienEwidencjeCzasuPracy(KPCzPEwid kpCzPEwid);
        /// <summary>
        /// Sprawdza czy podany okres pracy jest zgodny z harmonogramem lub kalendarzem.
        /// </summary>
        /// <param name="okresPracy">Okres czasu pracy.</param>
        /// <param name="nrZmiany">Nr zmiany.</param>
        /// <param name="data">Data na jaki ma nastapic sprawdzenie.</param>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <returns>True - jak zgodny, False - w przeciwnym wypadku.</returns>
        bool CzyOkresPracyINrZmianyZgodnyZHarmLubKal(PrzedzialCzasu okresPracy, char nrZmiany, DateTime data, UmowaIdentyfikator umowaId);
        /// <summary>
        /// Zwraca wiersz z tabeli KPCzPEwid.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="lpZapisu">Lp zapisu.</param>
        /// <returns>Wiersz z tabeli KPCzPEwid.</returns>
        KPCzPEwid DajWierszKPCzPEwid(UmowaIdentyfikator umowaId, int lpZapisu);
        /// <summary>
        /// Usuwa wpis w ewidencji czasu pracy.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="lpZapisu">Lp zapisu.</param>
        void UsunEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, int lpZapisu);
        /// <summary>
        /// Sprawdza czy podane dane ewidencji czasu pracy sa w okresie pracy wczesniejszym, jak jest - to zwraca ten okres.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="okresPracy">Okres pracy.</param>
        /// <param name="lpZapisuDoPominiecia">Lp zapisu ewiencji czasu pracy do pominiecia.</param>
        /// <returns>Okres czasu jaki nie pasuje z wczesniejszymi obiektami ewidencji czasu pracy.</returns>
        PrzedzialCzasu DajOkresNakladajasySieEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy, int? lpZapisuDoPominiecia);
        /// <summary>
        /// Zwraca godzine rozpoczecia i zakonczenia pracy z harmonogramu lub kalendarza.
        /// </summary>
        /// <param name="data">Data na jaki ma zostac co zwrocone.</param>
        /// <param name="umowaId">Identyfiaktor umowy.</param>
        /// <param name="nrZmiany">Zwraca Nr zmiany.</param>
        /// <param name="czasPracy">Zwraca czas pracy od kiedy do kiedy.</param>
        void DajGodzineRozpIZakPracyZHarmLubKal(DateTime data, UmowaIdentyfikator umowaId, out char nrZmiany, out PrzedzialCzasu czasPracy);
        /// <summary>
        /// Zwraca godzine rozpoczecia i zakonczenia pracy z harmonogramu lub kalendarza.
        /// </summary>
        /// <param name="data">Data na jaki ma zostac co zwrocone.</param>
        /// <param name="umowaId">Identyfiaktor umowy.</param>
        /// <param name="dniGodzRobocze">Dniowka na daną datę.</param>
        /// <param name="kalendarzNorma">Kalendarz na dany okres.</param>
        /// <param name="nrZmiany">Zwraca Nr zmiany.</param>
        /// <param name="czasPracy">Zwraca czas pracy od kiedy do kiedy.</param>
        void DajGodzineRozpIZakPracyZHarmLubKal(DateTime data, UmowaIdentyfikator umowaId, DniGodzRobocze dniGodzRobocze, KPKalenNorOkres kalendarzNorma, out char nrZmiany, out PrzedzialCzasu czasPracy);
        /// <summary>
        /// Oblicza normę oraz bilansy czasu pracy za okres rozliczeniowy.
        /// </summary>
        /// <param name="umowaId">Identyfikator jednego konta ewidencyjnego.</param>
        /// <param name="podstDodat">Podstawa dodatkowa.</param>
        /// <param name="nrKal">Nr kalendarza pracy.</param>
        /// <param name="okresR">Okres rozliczeniowy.</param>
        /// <param name="przedzialOkresR">Okres z przedzialem daty.</param>
        void KPEKP_KPRACY_Wylicz_BZOR(UmowaIdentyfikator umowaId, TypUmowyOPraceEnum podstDodat, short nrKal, short okresR, PrzedzialCzasu przedzialOkresR);
        /// <summary>
        /// Pobiera  <see cref="DaneOkresuR"/> na podstawie okresu R, numery kalendarza oraz rok.
        /// </summary>
        /// <param name="okresR">Okres R.</param>
        /// <param name="nrKal">Numery kalendarza.</param>
        /// <param name="rok">Rok.</param>
        /// <returns>Dane okresu <see cref="DaneOkresuR"/>.</returns>
        DaneOkresuR DajDaneOkresuR(int okresR, int nrKal, int rok);
        /// <summary>
        /// Pobiera <see cref="DaneOkresuR"/> na podstawie okresu.
        /// </summary>
        /// <param name="przedzialOkresR">Przedział czasu.</param>
        /// <returns>Dane okresu <see cref="DaneOkresuR"/>.</returns>
        DaneOkresuR DajDaneOkresuR(PrzedzialCzasu przedzialOkresR);
        /// <summary>
        /// Zamyka ewidencję czasu pracy i przelicza normę.
        /// </summary>
        /// <param name="dt">Lista osób do wyliczenia.</param>
        /// <param name="rokMiesiac">Aktualne Rok i Miesiąc.</param>
        /// <param name="symulacja">Czy symulacja.</param>
        /// <param name="reporter">Rapotrujemy postęp.</param>
        void KPEKP_CZEWID_Zamknij_ALG(DSHarmonogramy.KPCzEwidZamknijDataTable dt, RokMiesiac rokMiesiac, bool symulacja, IRaportPostepu reporter);
        /// <summary>
        /// Wyznacza osoby które mają być liczone.
        /// </summary>
        /// <param name="dt">KPCzEwidZamknij.</param>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="miesiac">Rok-Miesiąc.</param>
        void DajOsobeDoZamknieciaKartyPracy(DSHarmonogramy.KPCzEwidZamknijDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac miesiac);
        /// <summary>
        /// Wrzuca godziny do KPCzPOdbiorWolnego i KPCzPAbsencji, wolne udzielane tu i tylko tu
        /// </summary>
        /// <param name="czasWolny">Ilość czasu do odebrania</param>
        /// <param name="dataOdbioru">Data, w której odbieramy wolne</param>
        /// <param name="czEwid">Wiersz ewidencji czasu pracy z godzinami nadliczbowymi, za które udzielamy wolnego</param>
        /// <param name="decyzjaPracodawcy">TRUE gdy decyzja pracodawcy i przelicznik 1 lub 1,5, FALSE gdy decyzja pracownika i przelicznik 1</param>
        WymiarCzasuHMS KPCZPOdbiorWolnego( WymiarCzasuHMS czasWolny, DateTime dataOdbioru, KPCzPEwid czEwid, decimal przelicznik, bool decyzjaPracodawcy);
        /// <summary>
        /// Splits a register entry: the source keeps the given working time and its end time is cut
        /// short, and a new entry with the rest starts exactly where the first one ends. The new
        /// entry has no record number set, so writing it is left to the caller.
        /// </summary>
        KPCzPEwid PodzielKPCzPEwid(KPCzPEwid zrodlo, WymiarCzasuHMS czasPracyZachowany);
        bool CzyDostepyOdbiorWolnego(UmowaIdentyfikator umowaId, int rok);
        void DajDaneCzPEwidDoOdbioruWolnego( DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt, UmowaIdentyfikator umowaId, int rok);
        WskaznikiOdbioruWolnego DajWskaznikiDoOdbioruWolnego(DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt);
        void DajDaneCzPOdwolajWolne( DSHarmonogramy.KPCzPOdwolajWolneDataTable dt, UmowaIdentyfikator umowaId, int rok);
        KPCzPOdbiorWolnego DajWierszKPCzPOdbiorWolnego(int nrEwid, int lpPoz);
        /// <summary>
        /// Odwołuje udzielony odbior wolnego ze wszystkimi powiazanymi obiektami w bazie.
        /// </summary>
        /// <param name="wierszDoOdwolania">Wiersz zawierajacy odbior wolnego ktory ma byc odwolany.</param>
        /// <returns>Informacje czy udalo sie odwolac odbior wolny.</returns>
        bool OdwolajWolne(KPCzPOdbiorWolnego wierszDoOdwolania);
        bool CzyDostepeOdwolanieWolnego(UmowaIdentyfikator umowaId, int rok);
        bool CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(UmowaIdentyfikator umowaId, int lpZapsiu);
        void ZrealizujPlanUrlopu(Dziedzinowa.KPPlanUrlopu plan);
        void OtworzEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, IRaportPostepu reporter);
        Model.KPCzPEwidWydrukDanePracy[] DajDaneDoWydrukuKPCzPEwid(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy.KPCzPEwidDataTable daneKPCzPEwid);
        KPCzPEwidWydrukDanePracy[] DajDaneDoWydrukuKPCzPEwidZPodzialemWgAbsencji(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, DSHarmonogramy.KPCzPEwidDataTable daneKPCzPEwid);
        KPCzPEwidWydrukSumaDanychPrac WyliczSumeDanychPracyWydrukKPCzPEwid(KPCzPEwidWydrukDanePracy[] dane);
        KPCzPEwidWydrukDaneNaglowkowe DajDaneNaglowkoweKPCzPEwidWydruk(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        /// <summary>
        /// Wylicza zestawienia wg składników dla wydruku z ewidencji czasu pracy.
        /// </summary>
        /// <param name="danePracy">Ewidencja czasu pracy.</param>
        /// <returns>Zestawienie wg składników.</returns>
        KPCzPEwidWydrukZestawienieWgSklanikow WyliczGodzinyPracySkladnikowKPCzpEwidWydruk(KPCzPEwidWydrukDanePracy[] danePracy);
        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie 2 zmianowym minus godziny nocne
        /// </summary>
        /// <param name="dataDD"></param>
        /// <param name="okresPracy">Przedział pracy</param>
        /// <param name="normaDataDD"></param>
        /// <param name="normaDataNast"></param>
        /// <returns></returns>
        WymiarCzasuHMS WyliczIloscGodzinPracy2ZmMinusNoc(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataPop, KPKalenNorOkres normaDataDD, KPKalenNorOkres normaDataNast);
        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie 3 zmianowym minus godziny nocne
        /// </summary>
        /// <param name="dataDD"></param>
        /// <param name="okresPracy"></param>
        /// <param name="normaDataDD"></param>
        /// <param name="normaDataNast"></param>
        /// <returns></returns>
        WymiarCzasuHMS WyliczIloscGodzinPracy3ZmMinusNoc(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataPop, KPKalenNorOkres normaDataDD, KPKalenNorOkres normaDataNast);
        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie niedzielnym i świątecznym
        /// </summary>
        /// <param name="okresPracy"></param>
        /// <param name="normaDataDD"></param>
        /// <param name="dataDD"></param>
        /// <returns></returns>
        WymiarCzasuHMS WyliczIloscGodzinPracyWDniuWolnym(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataDD);
        /// <summary>
        /// Załaduj dane podsumowania do tabeli
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="okresCzasu"></param>
        /// <param name="grupaUmow"></param>
        void DajDaneOBilansieCzasuPracyWydruk(KPCzPBilansDataTable dt, PrzedzialCzasu okresCzasu, TypUmowyOPraceEnum grupaUmow);
        /// <summary>
        /// Wylicza informacje z bilansu czasu pracy wymagane jako wydruk ogólny czasu pracy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="dane">Wszystkie dane z bilansu czasu pracy</param>
        /// <returns></returns>
        BilCzPWydrukDane[] WyliczDaneOBilansieCzasuPracyWydrukOgolemStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Builds totals per organisational unit, then per year, month and settlement period.
        /// Groups keep the order in which they first appear in the data table; nothing is sorted.
        /// Filters that match nothing give an empty array.
        /// </summary>
        BilCzPWydrukKomorkaDane[] WyliczDaneOBilansieCzasuPracyWydrukWgKomStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Builds totals per employee, then per year, month and settlement period, ignoring the
        /// unit. An employee who moved between units is summed into one entry.
        /// </summary>
        BilCzPWydrukPracDane[] WyliczDaneOBilansieCzasuPracyWydrukOgolemImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Builds totals per unit, then per employee inside it, then per month and settlement
        /// period. Someone who worked in two units appears under each unit.
        /// </summary>
        BilCzPWydrukKomorkaPracDane[] WyliczDaneOBilansieCzasuPracyWydrukWgKomImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Adds up already computed monthly totals, for example into a summary line. The work
        /// period is not carried over. An empty input returns an object with default field values.
        /// </summary>
        BilCzPWydrukDane SumujZbiorDanychBilCzPWydruk(IEnumerable<BilCzPWydrukDane> dane);
        /// <summary>
        /// Produces one summary row per settlement period (year, month, OkresR) across all matching
        /// balance rows, without splitting by department or employee.
        /// </summary>
        BilGodzNadlWydrukDane[] WyliczDaneOBilansieGodzNadlWydrukOgolemStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Like the overall summary, but it first splits rows by department and nests the period totals
        /// under each one.
        /// </summary>
        BilGodzNadlWydrukKomorkaDane[] WyliczDaneOBilansieGodzNadlWydrukWgKomStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Produces period totals per employee in one flat list. An employee's rows stay together
        /// because the per-period grouping happens inside each employee group.
        /// </summary>
        BilGodzNadlWydrukDane[] WyliczDaneOBilansieGodzNadlWydrukOgolemImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Nests employees inside departments, and period totals inside employees. Each department's
        /// list holds the rows of all its employees one after another.
        /// </summary>
        BilGodzNadlWydrukKomorkaDane[] WyliczDaneOBilansieGodzNadlWydrukWgKomImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane);
        /// <summary>
        /// Builds one schedule day for an employment contract from the working-time calendar that
        /// applies to it on that date, scaled by the contract's employment fraction.
        /// </summary>
        DaneHarmZKalen DajDaneZKalendarzaDlaHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD);
        /// <summary>
        /// Builds and saves one schedule row per day of the month, limited to the part of the month
        /// the contract covers.
        /// </summary>
        void KPEKP_HARCZP_Generuj(int nrEwid, string typUmowy, string nrUmowy, int rokH, int miesiacH);
        /// <summary>
        /// Keeps only the people whose personnel records the current login may edit, as of the
        /// current time.
        /// </summary>
        void DajOsobyDoOtwarciaZamknieciaHarmonogramu(DSHarmonogramy.HarCzPOtwZamkMCDataTable dt, WarunkiAkcjiGrupowej warunki);
        void OtworzHarmonogramDlaOsob(DSHarmonogramy.HarCzPOtwZamkMCRow[] osoby, RokMiesiac rokMiesiac);
        void ZamknijHarmonogramDlaOsob(UmowaIdentyfikator[] osoby, RokMiesiac rokMiesiac);
        void DajHarmonogramDlaUmowyDaty(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        /// <summary>
        /// End time is the planned start plus standard hours plus break, with hours and minutes
        /// added separately, e.g. start 7:00, 8.00 hours, 0.30 break gives 15:30.
        /// </summary>
        DateTime? DajGodzZakoncz(DSHarmonogramy.KPHarmCzPRow row);
        WskaznikiHarmonogramu DajWskaznikiDlaHarmonogramu(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        WskaznikiHarmonogramu DajWskaznikiDlaKartyCzasuPracy(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        /// <summary>
        /// True only when the table has rows and none of them is closed; an empty table is treated
        /// as not open.
        /// </summary>
        bool CzyHarmonogramOtwarty(DSHarmonogramy.KPHarmCzPDataTable dt);
        /// <summary>
        /// Editing needs both an open schedule and the HARCZP edit permission; an empty schedule
        /// can never be edited.
        /// </summary>
        bool CzyMozliwaEdycjaHarmonogramu(DSHarmonogramy.KPHarmCzPDataTable dt);
        /// <summary>
        /// The flags are not used in this overload; the single-row save only writes the row.
        /// </summary>
        void ZapiszZmianyHarmonogramu(KPHarmCzP wiersz, bool poprawAbsencje, bool poprawKartePracy);
        /// <summary>
        /// All rows are expected to belong to one contract: the contract of the first row is used
        /// to correct absences and the time sheet.
        /// </summary>
        void ZapiszZmianyHarmonogramu(KPHarmCzP[] wiersze, bool poprawAbsencje, bool poprawKartePracy);
        KPHarmCzP DajWierszHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD);
        KPHarmCzP[] DajWierszeHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo);
        /// <summary>
        /// True when a schedule exists for the calendar, or when a calendar number is given and the
        /// employee works with that calendar in the month.
        /// </summary>
        bool CzyPracownikMaHarmonogramLubPracejeWgKal(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int? nrKal);
        /// <summary>
        /// A day with standard hours is always a working day; otherwise a holiday's own type is
        /// used, then Sunday, and any other day is a day off.
        /// </summary>
        string UstalRodzajDniaDlaHarmonogramow(decimal godzNom, DateTime dataDD);
        void KPEKP_CZEWID_Generuj(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, KPHarmCzP[] harmonogram, IRaportPostepu reporter);
        void KPEKP_CZEWID_Aktualizuj(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, KPHarmCzP[] harmonogram, IRaportPostepu reporter);
        void DopiszEwidencjeCzasuPracy(KPCzPEwid kpCzPEwid);
        WymiarCzasuHMS WyliczGodzinyNocne(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy);
        WymiarCzasuHMS WyliczGodzinySwiatINiedziel(short nrKal, PrzedzialCzasu okresPracy);
        SymbolOpis[] DajSkladnikiPlac(TypSkladnikaPlacy typSkladnika);
        void DajDaneEwidencjaCzasuPracy(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        bool CzyEwidencjaCzasuPracyOtwartaWMiesiacu(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        KPKanelNorOkresIdentyfikator[] DajNormyKalendarzaBezGRoz1ZmGRozNoc(DateTime dataOd, DateTime dataDo);
        string DajNazweKalendarza(short nrKal);
        bool CzyHarmonogramZamknietyWMiesiacu(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo);
    }
}
