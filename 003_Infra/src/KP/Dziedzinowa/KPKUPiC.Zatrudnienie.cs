// Część klasy KPKUPiC: sprawdzenia dat umowy wołane z okna zatrudnienia (KPZATR_ANEKS_DATA - data zmiany
// w okresie umowy, KPZATR_UP_NOWA - przesunięcie daty zawarcia umowy do przodu).
using System;
using Infra.XInfra.XKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>Czy data leży w okresie umowy: od DataUmowyOd do daty zakończenia (brak - do DataUmowyDo, brak obu - bez końca).</summary>
        public bool SprawdzDateWOkresieUmowy(DateTime data)
        {
            DateTime koniec = dataZakoncz > XKPConst.DataMinimalna ? dataZakoncz.Date
                : dataUmowyDo > XKPConst.DataMinimalna ? dataUmowyDo.Date : XKPConst.DataMaksymalna;
            return data.Date >= dataUmowyOd.Date && data.Date <= koniec;
        }

        /// <summary>
        /// Czy datę zawarcia umowy można przesunąć do przodu na nowaData: nie może przed nią zostać
        /// absencja umowy ani aneks (zmiana umowy w KPKHP późniejsza niż dotychczasowy początek umowy).
        /// </summary>
        public static bool CzyMoznaPrzesunacDateUmowy(int nrEwid, char typUmowy, string nrUmowy, DateTime nowaData)
        {
            object[] p = Razem(Znak(typUmowy), Liczba(nrEwid), Tekst(nrUmowy), Data(nowaData.Date));
            if (baza.PolDajInt("select count(*) from KPAbsenc where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND DataOd<@3", p) > 0)
                return false;
            return baza.PolDajInt("select count(*) from KPKHP h join KPKUPiC u on u.TypUmowy=h.TypUmowy AND u.NrEwid=h.NrEwid AND u.NrUmowy=h.NrUmowy"
                + " where h.TypUmowy=@0 AND h.NrEwid=@1 AND h.NrUmowy=@2 AND h.DataZmiany>u.DataUmowyOd AND h.DataZmiany<@3", p) == 0;
        }
    }
}
