// Część klasy KPPodstChorMc dla kartoteki zasiłkowej (CntrlKPPla.DajDaneKPPlaZasilkiPodstawy): podstawy miesięczne
// zasiłku osoby w przedziale miesięcy naliczenia. Brakowało w częściach; treść z wywołania.
using System.Data;
using Infra.Typy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPPodstChorMc
    {
        /// <summary>Podstawy miesięczne zasiłku osoby (umowa, grupa) od min do max miesiąca naliczenia (null - bez granicy) do tabeli "KPPodstChorMc".</summary>
        public static void DajWszystkoDlaPracownikaZasilkuUmowyMinMaxRokMcNal(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, RokMiesiac? min, RokMiesiac? max, DataSet ds)
        {
            int od = min.HasValue ? min.Value.Rok * 100 + min.Value.Miesiac : 0;
            int doMc = max.HasValue ? max.Value.Rok * 100 + max.Value.Miesiac : 999999;
            baza.PolDajDS_DA("select " + Kolumny + " from KPPodstChorMc where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal*100+McNal>=@4 AND RokNal*100+McNal<=@5 "
                + "order by RokNal, McNal", "KPPodstChorMc", ds,
                Razem(P(nrEwid, DbType.Int32), P(kodZasilku, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(od, DbType.Int32), P(doMc, DbType.Int32)));
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPPodstChorMc where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND McNal=@5",
                Klucz(nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, mcNal));
            return true;
        }
    }
}
