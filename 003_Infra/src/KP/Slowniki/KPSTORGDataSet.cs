// Uzupełnienie KPSTORGDataSet (KPSTORGDataSet.xsd) o operacje, których używa kontroler CtrlKPSlKOrg:
// czyszczenie przed wczytaniem, przepisanie komórki do jej wiersza i usunięcie wiersza; to samo dla stanowisk
// kontrolera CtrlKPSlStPr.
namespace Infra.KP.Slowniki
{
    public partial class KPSTORGDataSet
    {
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            KPSlKOrg.Clear();
            KPSlStPr.Clear();
        }

        public partial class KPSlKOrgDataTable
        {
            /// <summary>Przepisuje komórkę do jej wiersza (dopisuje go, gdy go nie ma).</summary>
            public void AktualizujRekord(Infra.KP.Slowniki.KPSlKOrg k)
            {
                KPSlKOrgRow r = FindBySySlowKod(k.sySlow, k.kod);
                bool nowy = r == null;
                if (nowy) { r = NewKPSlKOrgRow(); r.SySlow = k.sySlow; r.Kod = k.kod; }
                r.Nazwa = k.nazwa;
                r.NazwaSkr = k.nazwaSkr;
                r.Lokalizacja = k.lokalizacja;
                r.Oper = k.oper;
                r.DataCzas = k.dataCzas;
                if (nowy) AddKPSlKOrgRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa wiersz komórki (brak wiersza - bez zmian).</summary>
            public void UsunZapisSlownika(string sySlow, string kod)
            {
                KPSlKOrgRow r = FindBySySlowKod(sySlow, kod);
                if (r == null) return;
                RemoveKPSlKOrgRow(r);
                AcceptChanges();
            }
        }
        public partial class KPSlStPrDataTable
        {
            /// <summary>Przepisuje stanowisko do jego wiersza (dopisuje go, gdy go nie ma).</summary>
            public void AktualizujRekord(Infra.KP.Slowniki.KPSlStPr k)
            {
                KPSlStPrRow r = FindBySySlowKod(k.sySlow, k.kod);
                bool nowy = r == null;
                if (nowy) { r = NewKPSlStPrRow(); r.SySlow = k.sySlow; r.Kod = k.kod; }
                r.Nazwa = k.nazwa;
                r.NazwaSkr = k.nazwaSkr;
                r.RodzajStPr = k.rodzajStPr.ToString();
                r.Waga = k.waga;
                r.Oper = k.oper;
                r.DataCzas = k.dataCzas;
                if (nowy) AddKPSlStPrRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa wiersz stanowiska (brak wiersza - bez zmian).</summary>
            public void UsunZapisSlownika(string sySlow, string kod)
            {
                KPSlStPrRow r = FindBySySlowKod(sySlow, kod);
                if (r == null) return;
                RemoveKPSlStPrRow(r);
                AcceptChanges();
            }
        }
    }
}
