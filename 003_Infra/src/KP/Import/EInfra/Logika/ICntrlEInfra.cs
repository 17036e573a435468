// Interfejs kontrolera e-usług KP (wnioski urlopowe z serwera e-usługi), przez który IoC
// (RejestracjaInstancjiIoC) daje CntrlEInfra.
using System.Data;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Import.EInfra.Logika
{
    public interface ICntrlEInfra
    {
        /// <summary>Pobiera wnioski urlopowe z serwera e-usługi: poprawne stają się absencjami do akceptacji, błędne są odrzucane.</summary>
        void PobierzWnioskiUrlopowe(IRaportPostepu reporter);
        /// <summary>Pobrane wnioski czekające na akceptację.</summary>
        DataTable DajWnioskiDoAkceptacji();
        /// <summary>Akceptuje absencję wniosku i odpowiada serwerowi.</summary>
        void AkceptujWniosek(string idWniosku, char typUmowy, int nrEwid, int nrAbsencji);
        /// <summary>Anuluje absencję wniosku i odpowiada serwerowi odrzuceniem z uzasadnieniem.</summary>
        void OdrzucWniosek(string idWniosku, char typUmowy, int nrEwid, int nrAbsencji, string uzasadnienie);
    }
}
