// Interfejs dostępu do danych zatrudnienia (umowy KPKUPiC, historia pracy KPKHP), spisany z wywołań
// w CntrlZatrudnienie; rozwiązywany przez IoC (RejestracjaInstancjiIoC), implementacja: DaneZatrudnienie.
using System;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR.DostepDoDanych
{
    /// <summary>
    /// Dostęp do danych umów osób i historii ich warunków zatrudnienia.
    /// </summary>
    public interface IDaneZatrudnienie
    {
        /// <summary>Zapis historii pracy umowy z datą zmiany równą dniowi; brak - null.</summary>
        KPKHP DajWierszHistoriaPracy(UmowaIdentyfikator umowaId, DateTime dzien);
        /// <summary>Zapisuje zmieniony zapis historii pracy.</summary>
        void ZmienHistoriePracy(KPKHP kphp);
        /// <summary>Dopisuje nowy zapis historii pracy.</summary>
        void DopiszHistoriePracy(KPKHP kphp);
        /// <summary>Umowa o identyfikatorze; brak - null.</summary>
        KPKUPiC DajUmowe(UmowaIdentyfikator umowaId);
        /// <summary>Krótkie dane umowy; brak - null.</summary>
        KrotkieDaneUmowy DajUmoweKrotkieDane(UmowaIdentyfikator umowaId);
        /// <summary>Umowa osoby tego samego typu i grupy co umowa źródłowa, ważna w dniu; brak - null.</summary>
        UmowaIdentyfikator DajUmoweWaznaNaDzien(UmowaIdentyfikator umowaZrodlowa, DateTime dzien);
        /// <summary>Umowa osoby danego typu i grupy ważna w dniu; brak - null.</summary>
        UmowaIdentyfikator DajUmoweWaznaNaDzien(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, DateTime dzien);
        /// <summary>Najnowsza umowa starsza niż wzorcowa (ten sam typ i grupa); brak - null.</summary>
        UmowaIdentyfikator DajPoprzedniaUmowe(UmowaIdentyfikator umowaWzorcowa);
        /// <summary>Najstarsza umowa nowsza niż wzorcowa (ten sam typ i grupa); brak - null.</summary>
        UmowaIdentyfikator DajNastepnaUmowe(UmowaIdentyfikator umowaWzorcowa);
        /// <summary>Pierwsza umowa ciągu umów bez przerwy, do którego należy umowa wzorcowa.</summary>
        UmowaIdentyfikator DajPierwszaUmoweWCiaglosci(UmowaIdentyfikator umowaWzorcowa);
        /// <summary>Ostatnia (najpóźniej rozpoczęta) umowa osoby danego typu i grupy obowiązująca w roku; brak - null.</summary>
        UmowaIdentyfikator DajOstatniaUmoweWRoku(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, int rok);
        /// <summary>Umowa domyślna osoby wg warunków propozycji; brak - null.</summary>
        KrotkieDaneUmowy DajPropozycjeUmowy(WarunkiPropozycjiUmowy warunki);
        /// <summary>Umowy domyślne wszystkich osób mających umowę spełniającą filtry (po jednej na osobę).</summary>
        KrotkieDaneUmowy[] DajDomyslneUmowy(TypUmowyEnum? typUmowyFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, PrzedzialCzasu przedzialCzasuFiltr);
        /// <summary>Umowy, z tytułu których w okresie opłaca się składkę emerytalną.</summary>
        UmowaIdentyfikator[] DajUmowyOplacajaceSkladkiEmerytalne(PrzedzialCzasu okresWaznosciUmow);
        /// <summary>Krótkie dane umów osoby obowiązujących w okresie (null - wszystkich), wg filtrów.</summary>
        KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(int nrEwid, PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr);
        /// <summary>Krótkie dane umów wszystkich osób obowiązujących w okresie (null - wszystkich), wg filtrów.</summary>
        KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr);
        /// <summary>Czy osoba ma jakąkolwiek umowę.</summary>
        bool CzyOsobaMaUmowe(int nrEwid);
    }
}
