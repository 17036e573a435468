// Uzupełnienie KPTERMINYDataSet (KPTERMINYDataSet.xsd) o operacje kontrolera CtrlKPTerminy: czyszczenie przed
// wczytaniem, przepisanie terminu do jego wiersza i usunięcie wiersza.
namespace Infra.KP.Slowniki
{
    public partial class KPTERMINYDataSet
    {
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            KPTerminy.Clear();
        }

        public partial class KPTerminyDataTable
        {
            /// <summary>Przepisuje termin do jego wiersza (dopisuje go, gdy go nie ma).</summary>
            public void AktualizujRekord(Infra.KP.Slowniki.KPTerminy k)
            {
                KPTerminyRow r = FindByAkcjaTerminTermin(k.akcjaTermin, k.termin);
                bool nowy = r == null;
                if (nowy) { r = NewKPTerminyRow(); r.AkcjaTermin = k.akcjaTermin; r.Termin = k.termin; }
                r.KodTerminu = k.kodTerminu;
                r.Oper = k.oper;
                r.DataCzas = k.dataCzas;
                if (nowy) AddKPTerminyRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa wiersz terminu (brak wiersza - bez zmian).</summary>
            public void UsunZapisSlownika(string akcjaTermin, int termin)
            {
                KPTerminyRow r = FindByAkcjaTerminTermin(akcjaTermin, termin);
                if (r == null) return;
                RemoveKPTerminyRow(r);
                AcceptChanges();
            }
        }
    }
}
