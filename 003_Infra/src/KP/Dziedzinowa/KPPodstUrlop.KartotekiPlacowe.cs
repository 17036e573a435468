// Część klasy KPPodstUrlop dla zbiorowego przeliczenia podstaw urlopu (CntrlKPPla.KPPLA_PodstUrlop_AkcjeZbiorowe_Obliczenia):
// podstawy miesiąca o kodzie urlopu i obiekt z wiersza. Brakowało w częściach; treść z wywołania.
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPPodstUrlop
    {
        /// <summary>Podstawy urlopu o kodzie za rok i miesiąc (pierwsza tabela zbioru).</summary>
        public static DataSet DajWszystkoDlaRokMiesiacKod(int rok, int miesiac, string kodUrlopu, DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from KPPodstUrlop where RokPodstawy=@0 AND MiesPodstawy=@1 AND KodUrlopu=@2 order by NrEwid", "KPPodstUrlop", ds,
                Razem(P(rok, DbType.Int32), P(miesiac, DbType.Int32), P(kodUrlopu, DbType.AnsiString)));
        }

        /// <summary>Obiekt z wiersza o kolumnach tabeli KPPodstUrlop.</summary>
        public static KPPodstUrlop DataRow2KPPodstUrlop(DataRow dr)
        {
            Func<string, decimal?> d = k => dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]);
            KPPodstUrlop u = new KPPodstUrlop();
            u.nrEwid = Convert.ToInt32(dr["NrEwid"]); u.kodUrlopu = Convert.ToString(dr["KodUrlopu"]);
            if (!dr.IsNull("TypUmowy")) u.typUmowy = Znak(dr["TypUmowy"]);
            u.podstDodat = Znak(dr["PodstDodat"]); u.rokPodstawy = Convert.ToInt32(dr["RokPodstawy"]); u.miesPodstawy = Convert.ToInt32(dr["MiesPodstawy"]);
            u.placaZasadnicza = d("PlacaZasadnicza"); u.etat = dr.IsNull("Etat") ? "" : Convert.ToString(dr["Etat"]);
            u.podsZmiennaWypl = d("PodsZmiennaWypl"); u.podsZmiennaObr = d("PodsZmiennaObr"); u.podsZasadnWypl = d("PodsZasadnWypl"); u.podsZasadnObr = d("PodsZasadnObr");
            u.czasPracy = d("CzasPracy"); u.sysWynagr = dr.IsNull("SysWynagr") ? "" : Convert.ToString(dr["SysWynagr"]);
            u.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) u.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return u;
        }
    }
}
