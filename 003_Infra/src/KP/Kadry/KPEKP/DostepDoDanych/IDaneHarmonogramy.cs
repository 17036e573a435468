// Interfejs dostępu do danych harmonogramów (KPHarmCzP), ewidencji czasu pracy (KPCzPEwid), odbioru
// wolnego (KPCzPOdbiorWolnego), bilansów czasu pracy (KPCzPBilans), kalendarzy i słowników składników,
// spisany z wywołań w CntrlHarmonogramy*.cs i CntrlAbsencje; rozwiązywany przez IoC
// (RejestracjaInstancjiIoC), implementacja: DaneHarmonogramy.
using System;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.DostepDoDanych
{
    /// <summary>
    /// Dostęp do danych harmonogramów i ewidencji czasu pracy.
    /// </summary>
    public interface IDaneHarmonogramy
    {
        /// <summary>Otwiera transakcję; false - dołączono do transakcji już otwartej.</summary>
        bool OtworzTransakcje();
        /// <summary>Zamyka transakcję (zatwierdza lub wycofuje).</summary>
        void ZamknijTransakcje(bool zatwierdz);

        #region Harmonogramy
        /// <summary>Dzień kalendarza umowy z normą okresu i absencją osoby w dniu.</summary>
        void DajKPKalenDaty(DSHarmonogramy.KPKalenDatyDataTable dt, int nrKal, DateTime dzien, string typUmowy, string nrUmowy, int nrEwid);
        /// <summary>
        /// Adds one day's schedule row; DajWierszHarmonogramu and DajWierszeHarmonogramu read such
        /// rows back by person, contract type, contract number and day.
        /// </summary>
        void DopiszHarmonogram(KPHarmCzP harmonogram);
        void ZmienWierszHarmonogramu(KPHarmCzP harmonogram);
        KPHarmCzP DajWierszHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD);
        KPHarmCzP[] DajWierszeHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo);
        KPHarmCzP DajHarmonogramDlaDnia(UmowaIdentyfikator umowaId, DateTime dzien);
        /// <summary>Umowy osób (z komórek, grupy i kalendarza) z harmonogramem miesiąca: zamknięty / otwarty / brak (null).</summary>
        void DajDaneHarCzPOtworzZamknijMC(DSHarmonogramy.HarCzPOtwZamkMCDataTable dt, int? nrKal, int rok, int miesiac, string[] komorki, TypUmowyOPraceEnum grupaUmow);
        /// <summary>
        /// Opens one contract's schedule for a month; ZamknijHarmonogram closes it, and
        /// DajDaneHarCzPOtworzZamknijMC reports each month as closed, open or missing (null).
        /// </summary>
        void OtworzHarmonogram(string typUmowy, int nrEwid, string nrUmowy, int rok, int miesiac);
        void ZamknijHarmonogram(string typUmowy, int nrEwid, string nrUmowy, int rok, int miesiac);
        void DajHarmonogramyUmowyZData(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        /// <summary>Dni i godziny normy miesiąca z kalendarza umowy.</summary>
        void DajDaneNormyDlaUmowy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, out int dni, out decimal godziny);
        bool CzyIstniejeHarmonogramDlaKal(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int? nrKal);
        bool CzyPracownikPracujeZKalendarzem(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int nrKal);
        /// <summary>
        /// Takes the contract type as TypUmowyEnum, where the row methods above take it as a
        /// string.
        /// </summary>
        void UsunAbsencjeZHarmonogramu(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        #endregion

        #region Kalendarze i słowniki
        /// <summary>
        /// WyliczGodzinySwiatINiedziel takes a null result to mean the day is not a holiday, so it
        /// counts only Sundays and days with a non-null result.
        /// </summary>
        XSwieta DajSwietoDlaDaty(DateTime dzien);
        int DajLiczbeSwiatObnizajacychWymiar(DateTime dataOd, DateTime dataDo);
        /// <summary>
        /// Callers treat null as no norm for the day: KPEKP_CZEWID_Generuj skips the day,
        /// DajPoryNocneDnia gives no night period and the holiday count starts the day at midnight.
        /// Of the result, callers read grozNoc (night-period start) and gRoz1Zm (first-shift
        /// start), each counted as unset when not later than XKPConst.DataZerowa.
        /// </summary>
        KPKalenNorOkres DajKPKalenNorOkresNaDzien(int nrKal, DateTime dzien);
        PrzedzialCzasu DajPoczatekIKoniecOkresuR(int rok, int nrKal, int okresR);
        short DajOkresRDlaDaty(DateTime dzien, int nrKal);
        XSlSkPl DajSkladnikPlac(string kodSkl);
        SymbolOpis DajSkladnikPlacSkrot(string kodSkl);
        /// <summary>
        /// The controller's DajSkladnikiPlac returns this result unchanged.
        /// </summary>
        SymbolOpis[] DajSkladnikiPlac(TypSkladnikaPlacy typSkladnika);
        SymbolOpis DajKomorkePracownikaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien);
        SymbolOpis DajStanowikoPracyPracNaDzien(UmowaIdentyfikator umowaId, DateTime dzien);
        void ZmienWierszPlanUrlopu(KPPlanUrlopu plan);
        System.Data.DataTable DajPlanyUrlopowWOkresie(DateTime dataOd, DateTime dataDo, string komorka);
        #endregion

        #region Ewidencja czasu pracy
        KPCzPEwid DajWierszKPCzPEwid(UmowaIdentyfikator umowaId, int lpZapisu);
        void ZmienWierszEwidencjiCzasuPracy(KPCzPEwid wiersz);
        /// <summary>
        /// KPEKP_CZEWID_Generuj reads the whole period once and skips every day that already has a
        /// basic-hours entry; KPEKP_CZEWID_Aktualizuj reads it to find the entries to delete. Both
        /// pass the date parts only.
        /// </summary>
        KPCzPEwid[] DajEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo);
        /// <summary>
        /// The controller's DopiszEwidencjeCzasuPracy calls this only after the overlap check and
        /// after setting oper to the login; KPEKP_CZEWID_Generuj calls it directly, with one entry
        /// per day.
        /// </summary>
        void DopiszEwidencjeCzasuPracy(KPCzPEwid wiersz);
        /// <summary>
        /// The entry is found by contract and lpZapisu. KPEKP_CZEWID_Aktualizuj deletes only
        /// basic-hours entries that CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego reports as
        /// unlinked, so entries tied to time off survive a refresh.
        /// </summary>
        void UsunEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, int lpZapisu);
        /// <summary>Okres pracy innego zapisu umowy nakładający się na okres; brak - null.</summary>
        PrzedzialCzasu DajOkresNakladajasySieEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy, int? lpZapisuDoPominiecia);
        /// <summary>
        /// Takes the same arguments as the three sums below it; each sums the time for one kind of
        /// hours over the period, and they differ in which records or products they add up.
        /// </summary>
        WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodz(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin);
        WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzel1(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin);
        WymiarCzasuHMS DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzelNie1(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin);
        WymiarCzasuHMS DajSumeIloczynCzasPracyPrzelZEwidencjiDlaRodzGodz(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, RodzajGodzinPracyEnum rodzajGodzin);
        void DajAbsencjeWOkresieOTypieNieNiNieGW(DSHarmonogramy.AbsencjeDataTable dt, UmowaIdentyfikator umowaId, PrzedzialCzasu okres);
        void DajAbsencjeWOkresieOTypieGW(DSHarmonogramy.AbsencjeDataTable dt, UmowaIdentyfikator umowaId, PrzedzialCzasu okres);
        #endregion

        #region Bilanse
        /// <summary>
        /// Returns three totals through out parameters for one settlement period (okresR) of
        /// calendar nrKal in the year.
        /// </summary>
        void DajSumeGodzinPracyOkresBilansCzP(UmowaIdentyfikator umowaId, int rok, TypUmowyOPraceEnum podstDodat, int okresR, int nrKal, out WymiarCzasuHMS nt, out WymiarCzasuHMS odbCzasGraf, out WymiarCzasuHMS bzor);
        KPCzPBilans DajWierszKPCzPBilans(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, TypUmowyOPraceEnum podstDodat, int okresR, int nrKal);
        void DopiszBilansCzasuPracy(KPCzPBilans bilans);
        void ZmienWierszKPCzPBilans(KPCzPBilans bilans);
        /// <summary>
        /// Removes only the balance rows of the month and contract group that are not closed.
        /// </summary>
        void UsunWierszeKPCzPBilansNiezamkniete(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, TypUmowyOPraceEnum podstDodat);
        void OtworzBilansEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        string DajOperatoraTworzacegoKPCzPBilans(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        void DajOsobeDoZamknieciaKartyPracy(DSHarmonogramy.KPCzEwidZamknijDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        UmowaIdentyfikator[] DajUmowyZOtwartaKartaPracy(RokMiesiac rokMiesiac, TypUmowyOPraceEnum grupaUmow);
        void DajDaneBilansuCzasuPracyZOkresu(DSHarmonogramy.KPCzPBilansDataTable dt, PrzedzialCzasu okres, TypUmowyOPraceEnum grupaUmow);
        #endregion

        #region Odbiór wolnego
        /// <summary>
        /// Sums the time off given against one time-record entry, keyed like DajWierszKPCzPEwid by
        /// contract and lpZapisu.
        /// </summary>
        WymiarCzasuHMS DajSumeOddanegoCzasuWolnego(UmowaIdentyfikator umowaId, int lpZapisu);
        /// <summary>
        /// Sums the time off settled against one absence, keyed by person, contract type and
        /// absence number, like UsunOdbiorWolnegoZwiazanyZAbsencja.
        /// </summary>
        WymiarCzasuHMS DajSumeRozliczonegoCzasuWolnego(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        /// <summary>
        /// Numbers time-off rows per person, not per contract; this matches the key (nrEwid, lpPoz)
        /// that DajWierszKPCzPOdbiorWolnego reads by.
        /// </summary>
        int DajKolejnyLPPozOdbiorWolnego(int nrEwid);
        void DopiszOdbiorWolnego(KPCzPOdbiorWolnego wiersz);
        KPCzPOdbiorWolnego DajWierszKPCzPOdbiorWolnego(int nrEwid, int lpPoz);
        void UsunWierszOdbioruWolnego(KPCzPOdbiorWolnego wiersz);
        void UsunOdbiorWolnegoZwiazanyZAbsencja(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        bool CzyAbsencjaPowiazanaWOdbiorzeWolnego(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        /// <summary>
        /// KPEKP_CZEWID_Aktualizuj calls this for each basic-hours entry and keeps those that
        /// return true.
        /// </summary>
        bool CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(UmowaIdentyfikator umowaId, int lpZapisu);
        bool CzyDostepyOdbiorWolnego(UmowaIdentyfikator umowaId, int rok);
        bool CzyDostepeOdwolanieWolnego(UmowaIdentyfikator umowaId, int rok);
        void DajDaneCzPEwidDoOdbioruWolnego(DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt, UmowaIdentyfikator umowaId, int rok);
        void DajDaneCzPOdwolajWolne(DSHarmonogramy.KPCzPOdwolajWolneDataTable dt, UmowaIdentyfikator umowaId, int rok);
        void DajEwidencjeCzasuPracyWMiesiacu(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        bool CzyZamknietyBilansEwidencjiWMiesiacu(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac);
        /// <summary>
        /// Checks a date range; CzyZamknietyBilansEwidencjiWMiesiacu checks the balance for a
        /// single month.
        /// </summary>
        bool CzyHarmonogramOtwartyWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo);
        #endregion
    }
}
