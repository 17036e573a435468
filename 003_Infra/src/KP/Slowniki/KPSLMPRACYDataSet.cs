// Uzupełnienie KPSLMPRACYDataSet (z KPSLMPRACYDataSet.xsd) o przepisanie zapisanego miejsca pracy do tabel
// w pamięci słownika (CtrlKPSlMPracy.ZapamietanieDanychDataSet): miejsce pracy (IdRodzica = IdMPracy) do
// MiejscaPracy, znacznik miejsca pracy do Znaczniki; drzewo okna buduje się z obu tabel.
namespace Infra.KP.Slowniki
{
    public partial class KPSLMPRACYDataSet
    {
        public partial class MiejscaPracyDataTable
        {
            /// <summary>Przepisuje miejsce pracy albo znacznik do jego wiersza (dopisuje brakujący).</summary>
            public void AktualizujRekord(KPSlMPracy kpsl)
            {
                if (kpsl == null) return;
                if (kpsl.idRodzica != kpsl.idMPracy)
                {
                    ((KPSLMPRACYDataSet)DataSet).Znaczniki.AktualizujRekord(kpsl);
                    return;
                }
                MiejscaPracyRow r = FindByIdRodzica((short)kpsl.idRodzica);
                if (r == null) r = AddMiejscaPracyRow((short)kpsl.idRodzica, kpsl.znacznik, kpsl.domyslny, kpsl.oper, kpsl.dataCzas);
                else { r.Znacznik = kpsl.znacznik; r.Domyslny = kpsl.domyslny; r.Oper = kpsl.oper; r.DataCzas = kpsl.dataCzas; }
                r.AcceptChanges();
            }
        }

        public partial class ZnacznikiDataTable
        {
            /// <summary>Przepisuje znacznik miejsca pracy do jego wiersza (dopisuje brakujący).</summary>
            public void AktualizujRekord(KPSlMPracy kpsl)
            {
                ZnacznikiRow r = FindByIdRodzicaIdMPracy((short)kpsl.idRodzica, (short)kpsl.idMPracy);
                if (r == null) r = AddZnacznikiRow((short)kpsl.idRodzica, (short)kpsl.idMPracy, kpsl.znacznik, kpsl.domyslny, kpsl.oper, kpsl.dataCzas);
                else { r.Znacznik = kpsl.znacznik; r.Domyslny = kpsl.domyslny; r.Oper = kpsl.oper; r.DataCzas = kpsl.dataCzas; }
                r.AcceptChanges();
            }
        }
    }
}
