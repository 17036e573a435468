// Część klasy KPWyplatySkladniki dla przekazania zasiłku do listy płac (CntrlKPPla.PrzekazanieDoListyPlacPlaZasilki):
// czy lista ma już pozycję umowy o kodzie dla zasiłku i absencji. Brakowało w częściach; treść z wywołania.
using System.Data;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Czy lista płac (okres, rejestr, miesiąc, numer) ma pozycję umowy o kodzie składnika dla zasiłku i absencji.</summary>
        public static bool CzyIstniejeDlaUmowySkladnikaZasilku(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy, UmowaIdentyfikator umowa, string kodSkladnika, int nrZasilku, int nrAbsencji)
        {
            return baza.PolDajInt("select count(*) from KPWyplatySkladniki where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND NrEwid=@5 AND TypUmowy=@6 "
                + "AND NrUmowy=@7 AND KodSkPl=@8 AND NrZasilku=@9 AND NrAbsencji=@10",
                okresO, DbType.Int16, 2, rejestrLP.ToString(), DbType.AnsiStringFixedLength, 1, rokMiesiac.Rok, DbType.Int16, 2, rokMiesiac.Miesiac, DbType.Int16, 2, nrListy, DbType.Int16, 2,
                umowa.NrEwid, DbType.Int32, 4, umowa.TypUmowyKod.ToString(), DbType.AnsiStringFixedLength, 1, umowa.NrUmowy ?? "", DbType.AnsiString, 20, kodSkladnika ?? "", DbType.AnsiString, 10,
                nrZasilku, DbType.Int32, 4, nrAbsencji, DbType.Int32, 4) > 0;
        }
    }
}
