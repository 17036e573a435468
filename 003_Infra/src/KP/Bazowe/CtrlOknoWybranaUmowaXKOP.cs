using System.Data.Common;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using Infra.Typy;
using Infra.Formy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Bazowe {
    /// <summary>
    /// Klasa operująca na umowie pracownika.
    /// </summary>
    [InitDb]
    public abstract class CtrlOknoWybranaUmowaXKOP : ICtrlOknoWybranaUmowaXKOP, ICtrlOknoWybranaOsobaXKOP {

        /// <summary>
        /// Kontroler kontekstowy.
        /// </summary>
        private ICtrlKontekstowaXKOP ctrlkontekstowa = null;
        /// <summary>
        /// Set only in the constructor; derived windows read the shared context through it.
        /// </summary>
        public ICtrlKontekstowaXKOP CtrlKontekstowa { get { return ctrlkontekstowa; } }

        protected IWyborOsobKontekst wyborosobKontekst = null;
        protected WybranaOsobaXKOP wybranaosobaXKOP = null;

        /// <summary>
        /// The connection is static and shared by every contract window; SetBaza must be called
        /// before any derived class reads from the database.
        /// </summary>
        protected static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        protected XKOP referencjaXKOP = null;
        public XKOP ReferencjaXKOP { get { return referencjaXKOP; } }

        protected KPKUPiC referencjaKPKUPiC = null;
        public KPKUPiC ReferencjaKPKUPiC { get { return referencjaKPKUPiC; } }

        /// <summary>
        /// Inicjalizuje klasę.
        /// </summary>
        /// <param name="ref_ctrlkontekstowa">Kontroler kontekstowy.</param>
        public CtrlOknoWybranaUmowaXKOP(ICtrlKontekstowaXKOP ref_ctrlkontekstowa) {
            // The context controller, its selected person and that person's register object must
            // all be non-null, or construction throws.
            ctrlkontekstowa = ref_ctrlkontekstowa;

            wyborosobKontekst = ctrlkontekstowa.WyborOsobKontekst;
            wybranaosobaXKOP = ctrlkontekstowa.WybranaOsoba;
            // The register object is captured once at construction; a later change of the selected
            // person does not update this reference.
            referencjaXKOP = wybranaosobaXKOP.ObiektXKOP;
        }

        public IWyborOsobKontekst WyborOsobKontekst { get { return wyborosobKontekst; } }

        /// <summary>
        /// Both getter and setter go straight to the selection context, so the collection is shared
        /// with every window on the same context.
        /// </summary>
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob { get { return wyborosobKontekst.WywolaniaOkienWyborOsob; } set { wyborosobKontekst.WywolaniaOkienWyborOsob = value; } }

        public IWybranaOsobaXKOP WybranaOsoba { get { return wybranaosobaXKOP; } }

        /// <summary>
        /// Wczytuje dane potrzebne do oknas edytujących dane umowy.
        /// </summary>
        /// <returns>Czy wykonano.</returns>
        public abstract bool WczytanieDanychDoUmowyDataSet();

        /// <summary>
        /// Zapamiętuje dane.
        /// </summary>
        /// <returns>Czy wykonano.</returns>
        public abstract bool ZapamietanieDanychDataSet();

        /// <summary>
        /// Zapisywanie danych do bazy.
        /// </summary>
        /// <returns>Czy wykonano.</returns>
        public abstract bool ZapisanieDanychDoBazy();

        /// <summary>
        /// Komenda do wczytania danych wybranej osoby do tabel pomocniczych.
        /// </summary>
        /// <returns>Czy wykonano.</returns>
        public abstract bool WczytanieDanychWybranejOsobyDataSet();

        /// <summary>
        /// Aktualizacja danych do KP KUP i C.
        /// </summary>
        /// <param name="kpkupic">Tabela z danymi.</param>
        public abstract void AktualizujDaneKPKUPiC(KPKUPiC kpkupic);
    }
}
