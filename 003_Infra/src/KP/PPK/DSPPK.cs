// Dopełnienie wygenerowanego DSPPK: dodawanie osoby do akcji zbiorczej bez kolumny wyboru
// CustWybor (tak woła CntrlPPK.DajPracownikowDoPPK; wybór zaznacza się później w oknie).
namespace Infra.KP.PPK
{
    public partial class DSPPK
    {
        public partial class PracDoAkcjiZbiorczejDataTable
        {
            /// <summary>
            /// Overload without the final flag of the generated method, so callers building the
            /// list pass only the person's data.
            /// </summary>
            public PracDoAkcjiZbiorczejRow AddPracDoAkcjiZbiorczejRow(int NrEwid, string NazwiskoImie, System.DateTime DataUrodz, int Wiek, string StatusXKOP,
                int StazDni, string StazDoPPKOpis, string StatusPPK, bool CzyPlaciSkladkiZUS, bool CzyObowiazkowoDoPPK, bool CzyUprawnionyDoPPK,
                bool CzyDobrowolnieDoPPK, bool CzyStatusPPKOkreslony, System.DateTime DataOtrzymaniaUprawnienDoPPK, System.DateTime DataWymaganegoZgloszenia,
                bool CzyWymaganeZgloszenie, string CustGrupaPrac, int CustGrupaPracSort)
            {
                // Passes false as the last argument, so every row added this way starts unselected
                // until the user marks it in the window.
                return AddPracDoAkcjiZbiorczejRow(NrEwid, NazwiskoImie, DataUrodz, Wiek, StatusXKOP, StazDni, StazDoPPKOpis, StatusPPK, CzyPlaciSkladkiZUS,
                    CzyObowiazkowoDoPPK, CzyUprawnionyDoPPK, CzyDobrowolnieDoPPK, CzyStatusPPKOkreslony, DataOtrzymaniaUprawnienDoPPK, DataWymaganegoZgloszenia,
                    CzyWymaganeZgloszenie, CustGrupaPrac, CustGrupaPracSort, false);
            }
        }
    }
}
