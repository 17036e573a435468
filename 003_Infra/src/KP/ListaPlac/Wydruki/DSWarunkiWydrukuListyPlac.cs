// Dopełnienie wygenerowanego DSWarunkiWydrukuListyPlac: dodawanie segmentu bez kolumny wyliczanej
// ExprOpisSegmentu (tak woła FrmWydrukWarunki; xsd z Mono dokłada kolumnę wyliczaną do AddXSOModelRow).
namespace Infra.KP.ListaPlac.Wydruki
{
    public partial class DSWarunkiWydrukuListyPlac
    {
        public partial class XSOModelDataTable
        {
            public XSOModelRow AddXSOModelRow(int NrDef, int OkresO, int NrSegm, string Kategoria, string SySlowSegm, int Czerwony, int Niebieski, int Zielony, string Oper, System.DateTime DataCzas, string NzSlowSegm)
            {
                XSOModelRow r = NewXSOModelRow();
                r.ItemArray = new object[] { NrDef, OkresO, NrSegm, Kategoria, SySlowSegm, Czerwony, Niebieski, Zielony, Oper, DataCzas, NzSlowSegm, null };
                Rows.Add(r);
                return r;
            }
        }
    }
}
