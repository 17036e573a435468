// Interfejs dostępu do danych absencji (KPAbsenc), kalendarzy umów (KPKHP) i limitów absencji
// (KPLimityAbsPrac, KPLimityRok), spisany z wywołań w CntrlAbsencje i CntrlHarmonogramy; rozwiązywany
// przez IoC (RejestracjaInstancjiIoC), implementacja: DaneAbsencje.
using System;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP.DostepDoDanych
{
    /// <summary>
    /// Dostęp do danych absencji osób i ich limitów.
    /// </summary>
    public interface IDaneAbsencje
    {
        /// <summary>Otwiera transakcję; false - dołączono do transakcji już otwartej.</summary>
        bool OtworzTransakcje();
        /// <summary>Zamyka transakcję (zatwierdza lub wycofuje).</summary>
        void ZamknijTransakcje(bool zatwierdz);

        /// <summary>Dni harmonogramu umowy od-do (DataDD, GodzNomin).</summary>
        void DajDaneZKPHarmCzP(DSAbsencje.KPHarmCzPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime odDnia, DateTime doDnia);
        /// <summary>Kalendarz i etat umowy z historii pracy obowiązującej w dniu, z dniem kalendarza.</summary>
        void DajKalendarzZKPKHP(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataKal);
        /// <summary>Jak wyżej dla każdego dnia okresu.</summary>
        void DajKalendarzZKPKHP(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo);
        /// <summary>Jak wyżej, dni okresu przed początkiem umowy wg pierwszego zapisu historii pracy.</summary>
        void DajKalendarzZKPKHPDodajDniPoprzedzajaceUmowe(DSAbsencje.KPKHPDataTable dt, int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo);

        /// <summary>Limity osoby z roku dla grupy umów i składnika.</summary>
        KPLimityAbsPrac[] DajLimityAbsencjiRokDlaUmowySkaldnika(int nrEwid, int rok, TypUmowyOPraceEnum podstDodat, string kodAbs);
        /// <summary>Limity osoby z roku daty dla grupy umów, składnika i akcji.</summary>
        KPLimityAbsPrac[] DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(int nrEwid, DateTime data, TypUmowyOPraceEnum podstDodat, string kodAbs, string akcja);
        /// <summary>Wszystkie limity osoby dla grupy umów i składnika.</summary>
        KPLimityAbsPrac[] DajLimityAbsencjiDlaUmowySkaldnika(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs);
        /// <summary>Kolejny numer zapisu limitu osoby.</summary>
        int DajLimityAbsPracNastepnyLpZapisu(int nrEwid, int rok, string podstDodat, string kodAbs, DateTime data);
        void DopiszKPLimityAbsPrac(KPLimityAbsPrac limit);
        void ModyfikujKPLimityAbsPrac(KPLimityAbsPrac limit);
        /// <summary>Limity osoby z roku dla składnika (do tabeli).</summary>
        void DajLimityAbsencjiPrac(DSAbsencje.KPLimityAbsPracDataTable dt, int nrEwid, int rok, string kodAbs, string podstDodat);
        bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok);
        /// <summary>Czy osoba ma limity z roku z datą zmiany (uprawnienia) równą dacie.</summary>
        bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, DateTime dataZmiany);
        KPLimitAbsencji DajSumeLimitowAbsencjiPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok);
        KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, string[] akcjeWylaczone);
        /// <summary>Suma limitów z roku daty do daty (bez zapisu lpZapisu), bez wskazanych akcji.</summary>
        KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime doDaty, int? lpZapisu, string[] akcjeWylaczone);
        /// <summary>Limit roczny (tablica KP) składnika obowiązujący w roku.</summary>
        void DajKPLimityRok(DSAbsencje.KPLimityRokDataTable dt, int rok, string kodAbs);
        /// <summary>Limit roczny tablicy KP obowiązujący w roku.</summary>
        void DajKPLimityRok(DSAbsencje.KPLimityRokDataTable dt, int rok, int nrTablicyKP);

        /// <summary>Typ składnika płac absencji (maska typu).</summary>
        string DajTypAbsencji(string kodAbs);
        string DajNazweAbsencji(string kodAbs);
        bool CzyZaliczacSwietaDlaAbsencji(string kodAbs);
        KPSlTypSkPl DajTypSkladnikaWiersz(TypSkladnikaPlacy typSkladnika);
        string[] DajSkladnikiODanymTypie(TypSkladnikaPlacy typSkladnika);

        /// <summary>Absencje osoby z roku dla składnika i grupy umów (do tabeli).</summary>
        void DajKPAbsenc(DSAbsencje.KPAbsencDataTable dt, int nrEwid, int rok, string kodAbs, string podstDodat);
        /// <summary>Dane umowy i składnika do sprawdzenia absencji.</summary>
        void DajKPEKPAbsValid(DSAbsencje.KPEKPAbsValidDataTable dt, UmowaIdentyfikator umowaId, string kodAbs);
        KPAbsenc DajAbsencje(char typUmowy, int nrEwid, int nrAbsencji);
        KPAbsenc DajWierszAbsencji(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        void DopiszAbsencje(KPAbsenc absencja);
        void ModyfikujAbsencje(KPAbsenc absencja);
        void UsunWierszAbsencji(KPAbsenc absencja);
        int DajKolejnyNumerAbsencji(char typUmowy, int nrEwid);
        /// <summary>Kolejny numer dokumentu absencji w symbolu i roku.</summary>
        string DajKolejnyNrDokumentu(string syDokumentu, int rok);

        KPAbsenc[] DajAbsencjeWOkresie(int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo, bool bezAnulowanych);
        KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool bezAnulowanych);
        KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, bool bezAnulowanych);
        KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool bezAnulowanych);
        KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, int nrEwid, char typUmowy, char podstDodat, DateTime dataOd, DateTime dataDo, bool bezAnulowanych);
        /// <summary>Absencje wszystkich osób w okresie.</summary>
        KPAbsenc[] DajAbsencjeWOkresie(PrzedzialCzasu okres, bool bezAnulowanych);
        KPAbsenc[] DajAbsencjeWOkresieOTypie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, string typSkPl);
        KPAbsenc[] DajAbsencjeNaDzien(UmowaIdentyfikator umowaId, DateTime dzien);
        KPAbsenc[] DajAbsencjeNaDzienOKodzie(UmowaIdentyfikator umowaId, DateTime dzien, string kodAbs);
        bool CzyIstniejeAbsencjaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien);
        bool CzyIstniejeAbsencjaDziennaNaDzien(UmowaIdentyfikator umowaId, DateTime dzien);
        PrzedzialCzasu[] DajCzasAbsencjiGodzinowychWDniu(UmowaIdentyfikator umowaId, DateTime dzien);
        KPAbsenc[] DajAbsencjeDoWyliczeniaPodstawyZasilku(int nrEwid, char typUmowy, char podstDodat, RokMiesiac rokMiesiac);
        KPAbsenc[] DajAbsencjeDlaKlucza(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, string kluczAbs, PrzedzialCzasu okres);
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime dataOdAbsencji);
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypu(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji);
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string[] typyAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        KPAbsenc DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, string typAbsencji, DateTime dataDoAbsencji);

        /// <summary>Absencje osób z okresu do zestawienia (do tabeli).</summary>
        void DajDaneZestawienieAbsencjiWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, DateTime dataOd, DateTime dataDo);
        /// <summary>Absencje z okresu zapisane pod numerem umowy innym niż umowy w dniu ich początku i końca.</summary>
        void DajAbsencjeONiepoprawnymNrUmowyWgDatyAbs(DateTime? dataOd, DateTime? dataDo, DSAbsencjeZlyNrUmowyWgDaty ds);
    }
}
