// Klient usługi kont pracowników serwera e-usług (brakował w częściach): konta pracowników na stronie (lista, hasło
// startowe nowego konta, kasowanie; CntrlKooperacja, Kooperacja/EInfra) i wiadomość do pracownika (raport błędów
// kadrowych CntrlKPKUPICKontrola). Serwer to usługa zewnętrzna: odpowiada jej zastępca QualeMex.WebService (stubs/QualeMex).
using System.Data;

namespace Infra.XInfra.EInfra.Uzytkowe
{
    public class CntrlEInfraUzytkowe
    {
        private readonly QualeMex.WebService usluga = new QualeMex.WebService();

        /// <summary>Adres usługi kont.</summary>
        public string DajURL()
        {
            return usluga.Url;
        }

        /// <summary>Konta pracowników założone na serwerze (NrEwid, EMail).</summary>
        public DataTable KPDajUsers()
        {
            return usluga.KPDajUsers();
        }

        /// <summary>Zakłada konto pracownika i zwraca jego hasło startowe (pusty - konta nie założono).</summary>
        public string KPPodajHaslo(int nrEwid, string eMail)
        {
            return usluga.KPPodajHaslo(nrEwid, eMail);
        }

        /// <summary>Kasuje konto pracownika na serwerze.</summary>
        public void KPUsunKontoPrac(int nrEwid)
        {
            usluga.KPUsunKontoPrac(nrEwid);
        }

        /// <summary>E-mail do pracownika o numerze ewidencyjnym, wysyłany przez serwer e-usług.</summary>
        public void KPWyslijEMail(int nrEwid, string temat, string tresc)
        {
            usluga.KPWyslijEMail(nrEwid, temat, tresc);
        }
    }
}
