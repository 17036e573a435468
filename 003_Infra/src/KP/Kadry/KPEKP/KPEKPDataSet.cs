// Uzupełnienie typowanego zbioru KPEKPDataSet (KPEKPDataSet.xsd) o człony, których używa
// KPAbsencInfraTable: wyszukanie absencji po kluczu, nowy wiersz absencji i wiersz jako DataRow; tabela umów
// jako IKPKUPiCInfraTable (CtrlKPEKP.ABSENC podaje ją wyszukaniu umowy kontrolera zatrudnienia).
using System.Data;

namespace Infra.KP.Kadry.KPEKP
{
    public partial class KPEKPDataSet
    {
        public partial class KPAbsencDataTable
        {
            /// <summary>Absencja o kluczu (typ umowy, osoba, numer absencji); brak - null.</summary>
            public KPAbsencRow FindTypUmowyNrEwidNrAbsencji(string typUmowy, int nrEwid, int nrAbsencji)
            {
                return FindByTypUmowyNrEwidNrAbsencji(typUmowy, nrEwid, nrAbsencji);
            }

            /// <summary>Nowy (jeszcze nie dodany do tabeli) wiersz absencji.</summary>
            public KPAbsencRow NewKPAbsencInfraRow()
            {
                return NewKPAbsencRow();
            }
        }

        public partial class KPKUPiCDataTable : Infra.KP.Dziedzinowa.IKPKUPiCInfraTable { }

        public partial class KPAbsencRow
        {
            /// <summary>Wiersz absencji jako DataRow tabeli.</summary>
            public DataRow RefDataRow { get { return this; } }
        }
    }
}
