// Uzupełnienie KPSLSYSPLDataSet (KPSLSYSPLDataSet.xsd) o operacje kontrolera CtrlKPSlSysPl: czyszczenie przed
// wczytaniem, przepisanie systemu płacy do jego wiersza i usunięcie wiersza.
namespace Infra.KP.Slowniki
{
    public partial class KPSLSYSPLDataSet
    {
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            KPSlSysPl.Clear();
        }

        public partial class KPSlSysPlDataTable
        {
            /// <summary>Przepisuje system płacy do jego wiersza (dopisuje go, gdy go nie ma).</summary>
            public void AktualizujRekord(Infra.KP.Slowniki.KPSlSysPl k)
            {
                KPSlSysPlRow r = FindBySySlowKod(k.sySlow, k.kod);
                bool nowy = r == null;
                if (nowy) { r = NewKPSlSysPlRow(); r.SySlow = k.sySlow; r.Kod = k.kod; }
                r.NazwaSkr = k.nazwaSkr;
                r.RodzajStawki = k.rodzajStawki.ToString();
                r.KodZasad = k.kodZasad;
                r.TerminWyp = k.terminWyp;
                r.OdDnia = k.odDnia;
                r.DoDnia = k.doDnia;
                r.Oper = k.oper;
                r.DataCzas = k.dataCzas;
                if (nowy) AddKPSlSysPlRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa wiersz systemu płacy (brak wiersza - bez zmian).</summary>
            public void UsunZapisSlownika(string sySlow, string kod)
            {
                KPSlSysPlRow r = FindBySySlowKod(sySlow, kod);
                if (r == null) return;
                RemoveKPSlSysPlRow(r);
                AcceptChanges();
            }
        }
    }
}
