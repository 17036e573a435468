// Dostęp do danych przetwarzania seryjnego (PrzetwarzanieSeryjneDane), przez który kontroler CntrlPrzetwarzanieSeryjne
// czyta zmiany, dokumenty i parametry; członkowie z wywołań kontrolera.
using System;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Slowniki;

namespace Infra.KP.PrzetwarzanieSeryjne.DostepDoDanych
{
    /// <summary>
    /// Each Daj method returns a fresh result for its arguments. The document variants take the
    /// change or staż kind, the contract type, a date range and, for existing documents, an
    /// acceptance flag.
    /// </summary>
    public interface IPrzetwarzanieSeryjneDane
    {
        DSNowyDokumentUmowy DajDSNowyDokumentUmowy(string typZmiany, string typUmowy, DateTime dataOd, DateTime dataDo);
        DSDokumentUmowy DajDSDokumentUmowy(string typZmiany, string typUmowy, DateTime dataOd, DateTime dataDo, bool czyZaakceptowane);
        DSDokumentStazu DajDSDokumentStazu(string podstDodat, int rodzajStazu, DateTime dataOd, DateTime dataDo, bool czyZaakceptowane);
        /// <summary>
        /// KP parameters are read by symbol as a string but saved as a whole KPParGlob record.
        /// Global parameters also need a period number, okresO.
        /// </summary>
        string DajParametrKP(string syParam);
        void ZapiszParametrKP(KPParGlob parametr);
        string DajParametrGlob(int okresO, string syParam);
        DSAkceptacjaDokumentow DajDSAkceptacjaDokumentow(string typUmowy, string komorka, DateTime dataOd, DateTime dataDo);
        KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow);
    }
}
