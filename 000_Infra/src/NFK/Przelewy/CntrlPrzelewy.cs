// Sterownik dyspozycji przelewów home-bankingu modułu FK (Infra.NFK.Przelewy), którego nie ma w tym
// repozytorium: napisany z wywołań (lista płac: eksport przelewów do dyspozycji HB i ich wycofanie),
// tylko wołane metody. Dyspozycje to wiersze tabeli HBDyspozycjePrzelewu (klasa 005); numer wysyłki
// jest kolejny w okresie i identyfikuje dyspozycję u wołającego (KPWyplatyPrzelewy.NrWysylki).
using System;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.NFK.Przelewy
{
    public class CntrlPrzelewy
    {
        private readonly Uprawnienia upr;

        public CntrlPrzelewy(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Dopisuje dyspozycję przelewu (nieprzekazaną) w okresie firmy; zwraca jej numer wysyłki.
        /// </summary>
        public int DopiszHBDyspozycjePrzelewu(string system, string sySlow, string syKth, string kontoNasze, string nazwaNadawcy,
            string kontoKth, string kthBank, decimal kwota, DateTime dataPrzelewu, string tytulem, string kodProgWys,
            string klasyfikBudzet, string nrDokumentu)
        {
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            int nrWysylki = HBDyspozycjePrzelewu.DajNrKolejnyWysylki(okresO);
            HBDyspozycjePrzelewu d = new HBDyspozycjePrzelewu(okresO, system, kontoNasze, nazwaNadawcy,
                HBDyspozycjePrzelewu.DajNrKolejnyPrzelewu(okresO, system), DateTime.Now.Date, sySlow, syKth, kontoKth, kthBank, kwota,
                0, tytulem, dataPrzelewu, false, kodProgWys, nrWysylki, false, false, false, klasyfikBudzet,
                false, nrDokumentu, kwota, 0, upr.Login, DateTime.Now, null, null, upr.Login, DateTime.Now);
            return d.Dopisz() ? nrWysylki : 0;
        }

        /// <summary>Dyspozycja systemu o numerze wysyłki w okresie; null, gdy jej nie ma.</summary>
        public HBDyspozycjePrzelewu DajObiektPrzelewu(int okresO, string system, int nrWysylki)
        {
            System.Data.DataSet ds = HBDyspozycjePrzelewu.DajWszystko(new System.Data.DataSet());
            foreach (System.Data.DataRow r in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(r["OkresO"]) == okresO && Convert.ToString(r["System"]) == system
                    && !(r["NrWysylki"] is DBNull) && Convert.ToInt32(r["NrWysylki"]) == nrWysylki)
                    return HBDyspozycjePrzelewu.DataRow2HBDyspozycjePrzelewu(r);
            }
            return null;
        }

        /// <summary>Dyspozycja zrealizowana: przekazana do banku (status) albo z kwotą realizacji.</summary>
        public bool CzyPrzelewZrealizowany(HBDyspozycjePrzelewu dyspozycja)
        {
            return dyspozycja.status == true || (dyspozycja.kwotaReal ?? 0) != 0;
        }

        /// <summary>Usuwa dyspozycję przelewu.</summary>
        public bool UsunHBDyspozycjePrzelewu(HBDyspozycjePrzelewu dyspozycja)
        {
            return dyspozycja.Usun();
        }
    }
}
