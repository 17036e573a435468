// Brakujący element CntrlListaPlac: dopisanie osoby do listy płac (wołają CntrlListaPlac.ImportCSV, .UlgaKlasaSrednia, .SkladnikiWprowadzone i
// FrmKPLpOsobaEdycja przed dopisaniem składników i generowaniem); osoba już będąca na liście zostaje.
using System;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>Dopisuje osobę (umowę wypłaty) do listy płac z etapem pochodzenia, jeśli jej tam nie ma.</summary>
        public void KPWyplaty_Osoby_Dopisz(char rejestrLP, int okresO, int rokObrach, int mcObrach, int nrListy, int nrEwid,
            char typUmowy, string nrUmowy, char podstDodat, string etap)
        {
            if (KPWyplatyOsoby.CzyIstnieje(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, nrUmowy, typUmowy))
                return;
            XInfra.XKP.XKOP osoba = XInfra.XKP.XKOP.DajObiekt("XKP", nrEwid);
            // Miejsce wypłaty, zakład i komórka z warunków umowy na koniec miesiąca listy, jak przy dopisaniu osoby w CntrlListaPlac.WydrukListy.
            KPKHP w = KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy, nrUmowy, new Infra.Typy.RokMiesiac(rokObrach, mcObrach).KoniecMiesiaca);
            new KPWyplatyOsoby(okresO, rejestrLP, rokObrach, mcObrach, nrListy, nrEwid, nrUmowy, typUmowy, podstDodat,
                w == null ? null : w.miejsceWypl, w == null ? null : w.zaklad, w == null ? null : w.komorka, null, null, etap, w == null ? null : w.nzMiejsceWypl,
                osoba == null ? null : osoba.nazwaSkr, upr.Login, DateTime.Now).Dopisz();
        }
    }
}
