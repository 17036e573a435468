// Część CntrlListaPlac, której brakowało w częściach: suma klucza z całego miesiąca obrachunku
// (SK_MO z pięcioma wartościami, wołana przez algorytm podstawy urlopu, CntrlListaPlac.Algorytm7Urlop.cs) i indeks
// kosztów umowy w miesiącu (SzukajXIndeksK, CntrlListaPlac.Etap10SkladnikiUmowy, .Etap10RachunkiPPK i .UlgaKlasaSrednia): przydział umowy do kont i stanowisk
// kosztów (KPKUPiCStKosz) ważny na koniec miesiąca, jako indeks XIndeksKosztow (tworzony, gdy go brak).
using System;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.XInfra;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>Suma składników klucza z miesiąca obrachunku, ze wszystkich list.</summary>
        public decimal SK_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaObrach_SK_MO(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, null, null);
        }

        /// <summary>Indeks kosztów umowy w miesiącu (przydział ważny na koniec miesiąca; brak przydziału - indeks pustych symboli).</summary>
        private int SzukajXIndeksK(int rok, int miesiac, int nrEwid, char typUmowy, string nrUmowy)
        {
            KPKUPiCStKosz kosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(nrEwid, typUmowy, nrUmowy, new RokMiesiac(rok, miesiac).KoniecMiesiaca);
            XIndeksKosztow indeks = kosz == null
                ? XIndeksKosztow.TworzNowyJezeliNieIstnieje("", "", "", "")
                : XIndeksKosztow.TworzNowyJezeliNieIstnieje(kosz.syZak ?? "", kosz.syStan ?? "", kosz.kontoKosztow ?? "", kosz.syZlec ?? "");
            return (int)indeks.indeksK;
        }
    }
}
