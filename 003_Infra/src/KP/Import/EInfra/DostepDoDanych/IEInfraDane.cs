// Interfejs dostępu do danych e-usług KP: wnioski urlopowe pobrane z serwera e-usługi (tabela
// KPEUslugiWnioski - numer wniosku na serwerze i absencja, którą się stał), przez który IoC
// (RejestracjaInstancjiIoC) daje EInfraDane, a CntrlEInfra je czyta i zapisuje.
using System.Data;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Import.EInfra.DostepDoDanych
{
    /// <summary>
    /// Dostęp do danych e-usług KP.
    /// </summary>
    public interface IEInfraDane
    {
        /// <summary>Czy wniosek o numerze z serwera już pobrano.</summary>
        bool CzyPobranoWniosek(string idWniosku);
        /// <summary>Zapisuje pobrany wniosek i absencję, którą się stał (status P - czeka na akceptację).</summary>
        void DopiszWniosek(string idWniosku, KPAbsenc absencja, string oper);
        /// <summary>Wnioski czekające na akceptację z danymi osoby i absencji.</summary>
        DataTable DajWnioskiDoAkceptacji();
        /// <summary>Status wniosku: A - zaakceptowany, O - odrzucony.</summary>
        void UstawStatus(string idWniosku, char status, string oper);
    }
}
