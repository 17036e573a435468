// Wiersz wyboru osób listy płac jest kluczem osoby (IKluczXKOP): okna listy płac trzymają wybrane wiersze
// w kontekście wybranych osób (KontekstWybranychOsob) i czytają je z niego z powrotem (FrmKPLpOsobaEdycja).
using Infra.XInfra.XKP;

namespace Infra.KP.ListaPlac.Rejestr
{
    public partial class DSKPLpWyborOsob
    {
        public partial class WyborOsobRow : IKluczXKOP
        {
        }
    }
}
