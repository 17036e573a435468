// Część klasy KPKUPlace: zmiany składników umów bez zapisu w historii zmian warunków umów (raport błędów kadrowych
// CntrlKPKUPICKontrola.DopiszKHPDlaKPKUPlace).
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPlace
    {
        /// <summary>Różne (osoba, umowa, data zmiany) składników umów, do których KPKHP nie ma zapisu z tą datą, do tabeli tabela; zwraca jej zbiór.</summary>
        public static DataSet DajKPKUPlaceBezKPKHP(DataTable tabela)
        {
            baza.PolDajDS_DA("select distinct p.NrEwid, p.TypUmowy, p.NrUmowy, p.DataZmiany from KPKUPlace p where not exists (select * from KPKHP h"
                + " where h.NrEwid=p.NrEwid AND h.TypUmowy=p.TypUmowy AND h.NrUmowy=p.NrUmowy AND h.DataZmiany=p.DataZmiany) order by p.NrEwid, p.DataZmiany",
                tabela.TableName, tabela.DataSet);
            return tabela.DataSet;
        }
    }
}
