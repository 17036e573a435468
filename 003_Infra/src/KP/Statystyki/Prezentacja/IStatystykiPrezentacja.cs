// Sposób pokazania policzonej statystyki (wydruk, wykres, arkusz); CntrlKPStatystyki.Pokaz* podaje
// mu zbiór DSStatystykiPrezentacja. Brakowało w częściach; metoda z PrezentacjaExcel.
using System.Windows.Forms;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Prezentacja
{
    internal interface IStatystykiPrezentacja
    {
        void Pokaz(DSStatystykiPrezentacja statystyki, IWin32Window oknoRodzica);
    }

    /// <summary>Rodzaj wykresu UCStatystykiWykres.</summary>
    internal enum TypWykresu { Slupkowy, Kolowy }

    /// <summary>Serie danych wykresu: etat i płeć, płeć, etat albo wartości kryterium podstawowego.</summary>
    internal enum SeriaDanych { EtatIPlec, Plec, Etat, KrytPodst }

    /// <summary>Jednostka wykresu: osoby albo etaty.</summary>
    internal enum JednostkaSumowania { Osoby, Etaty }
}
