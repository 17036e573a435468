// Klasy zapisów raportu z generowania i obliczania listy płac (numer błędu KPLPRaport_Zapisz, tabela
// KPWyplatyRaport): brakowało jej w częściach. 1-3 to braki danych umowy, 4 ostrzeżenia (jak zapisy
// o limicie ulgi i o zdarzeniu PPK).
namespace Infra.KP.ListaPlac
{
    public static class Raporty
    {
        /// <summary>Ostrzeżenie: zapis informacyjny, obliczenie trwa dalej.</summary>
        public const int klWarningi = 4;
    }
}
