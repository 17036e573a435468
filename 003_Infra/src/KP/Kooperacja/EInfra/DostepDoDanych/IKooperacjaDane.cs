// Dostęp do danych kooperacji z e-Infra (brakował w częściach); implementuje go KooperacjaDane, a
// CntrlKooperacja przyjmuje go w konstruktorze. Członkowie z wywołań CntrlKooperacja.
using Infra.KP.Dziedzinowa;
using Infra.KP.Kooperacja.EInfra.Model;

namespace Infra.KP.Kooperacja.EInfra.DostepDoDanych {
    public interface IKooperacjaDane {
        void DajDanePracownikow(DSKooperacja.XKOPDataTable dt);
        int DajNrKolejnyRaportu();
        void DopiszRaport(KPEUslugiRaport raport);
        string DajDowolnyEMailPracownika(int nrEwid);
    }
}
