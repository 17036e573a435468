// Tabela (grupa tabel) modułu NKP kopiowana z poprzedniego okresu obrachunkowego do nowo otwartego
// (CntrlKPOkresyObrachunkowe.KopiujTabeleDlaNowegoOkresuNKP, okno FrmKPXOkresyModulyKopiowanieTabel).
// Brakowała w częściach; każda tabela kopiuje się metodą kontrolera KopiujTabeleXxx(popOkres, okres).
using System;

namespace Infra.KP.OkresyObrachunkowe.KlasyUlotne
{
    /// <summary>
    /// Pairs a display name with a delegate that calls one copy method of
    /// CntrlKPOkresyObrachunkowe. The constructor is private, so instances come only from the
    /// static Daj methods. The controller is passed on each call, so one instance can run against
    /// any controller.
    /// </summary>
    internal class NKPTabelaDoKopiowania
    {
        /// <summary>
        /// Receives the controller, the previous period and the new period, in that order, and
        /// returns the row count reported by the controller method.
        /// </summary>
        private readonly Func<CntrlKPOkresyObrachunkowe, int, int, int> kopiuj;

        private NKPTabelaDoKopiowania(string nazwa, Func<CntrlKPOkresyObrachunkowe, int, int, int> kopiuj)
        {
            Nazwa = nazwa;
            this.kopiuj = kopiuj;
        }

        /// <summary>Nazwa tabeli (grupy tabel) pokazywana w oknie kopiowania.</summary>
        public string Nazwa { get; private set; }

        /// <summary>
        /// Returning the name lets list controls, which display items through ToString, show it
        /// without a display member.
        /// </summary>
        public override string ToString() { return Nazwa; }

        /// <summary>
        /// Kopiuje tabelę z okresu popOkres do okresu okres; zwraca liczbę skopiowanych wierszy,
        /// a błąd (z przyczyną) w wyjatek - wtedy 0.
        /// </summary>
        public int KopiujTabele(CntrlKPOkresyObrachunkowe cntrl, int popOkres, int okres, out string wyjatek)
        {
            // Set before the call so that a successful copy leaves the caller an empty message.
            wyjatek = "";
            try
            {
                // A successful copy can also return 0, so callers tell a failure from an empty
                // copy by a non-empty wyjatek, not by the count.
                return kopiuj(cntrl, popOkres, okres);
            }
            catch (Exception e)
            {
                // Adds only one level of InnerException: for an error wrapped twice, the outer
                // message and the middle one appear, each on its own line.
                wyjatek = e.Message + (e.InnerException != null ? Environment.NewLine + e.InnerException.Message : "");
                return 0;
            }
        }

        /// <summary>
        /// Each lambda forwards p as the previous period and o as the new one; another table to
        /// copy needs its own factory here, with a name and the matching controller method.
        /// </summary>
        public static NKPTabelaDoKopiowania DajXSlowSO() { return new NKPTabelaDoKopiowania("Segmenty struktury organizacyjnej (XSlowSO)", (c, p, o) => c.KopiujTabeleXSlowSO(p, o)); }
        public static NKPTabelaDoKopiowania DajTabeleStrukturOrg() { return new NKPTabelaDoKopiowania("Struktury organizacyjne (XSOWykaz, XSOModel, XSODef, XSOUser)", (c, p, o) => c.KopiujTabeleStrukturOrganizacyjnych(p, o)); }
        public static NKPTabelaDoKopiowania DajKPKUPiCSlowSO() { return new NKPTabelaDoKopiowania("Przydział umów do segmentów struktury (KPKUPiCSlowSO)", (c, p, o) => c.KopiujTabeleKPKUPiCSlowSO(p, o)); }
        public static NKPTabelaDoKopiowania DajXParGlob() { return new NKPTabelaDoKopiowania("Parametry globalne (XParGlob)", (c, p, o) => c.KopiujTabeleXParGlob(p, o)); }
        public static NKPTabelaDoKopiowania DajXZaklady() { return new NKPTabelaDoKopiowania("Zakłady (XZaklady)", (c, p, o) => c.KopiujTabeleXZaklady(p, o)); }
        public static NKPTabelaDoKopiowania DajXStanKosz() { return new NKPTabelaDoKopiowania("Stanowiska kosztów (XStanKosz)", (c, p, o) => c.KopiujTabeleXStanKosz(p, o)); }
        public static NKPTabelaDoKopiowania DajXMPK() { return new NKPTabelaDoKopiowania("Miejsca powstawania kosztów (XMPK)", (c, p, o) => c.KopiujTabeleXMPK(p, o)); }
        public static NKPTabelaDoKopiowania DajXFirmaCechy() { return new NKPTabelaDoKopiowania("Dane firmy (XFirmaCechy)", (c, p, o) => c.KopiujTabeleXFirmaCechy(p, o)); }
        public static NKPTabelaDoKopiowania DajKPPodatkiOswiadczRok() { return new NKPTabelaDoKopiowania("Oświadczenia podatkowe roczne (KPPodatkiOswiadczRok)", (c, p, o) => c.KopiujTabeleKPPodatkiOswRok(p, o)); }
        public static NKPTabelaDoKopiowania DajXSlObiektyDekretacjiKP_VAT() { return new NKPTabelaDoKopiowania("Obiekty dekretacji KP VAT (XSlObiektyDekretacjiKP_VAT)", (c, p, o) => c.KopiujTabeleXSlObiektyDekretacjiKP_VAT(p, o)); }
    }
}
