// Zmiana warunków zatrudnienia osoby (zapis zawarcia umowy lub aneksu w historii pracy KPKHP) z datą
// następnej zmiany; daje ją KPKHP.DajZmianyWarunkowZatrudnienia. Brakowała w częściach; pola z
// wywołań (CntrlZatrudnienie, CntrlAbsencje, CntrlKPAlgorytmy, CntrlRocznaKartaPracy).
using System;
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Zmiana warunków zatrudnienia: obowiązuje od DataZmiany do dnia przed DataZmianyNast (brak
    /// następnej zmiany - bez końca).
    /// </summary>
    public class ZmianaWarunkowZatrudnienia
    {
        /// <summary>Umowa, której dotyczy zmiana.</summary>
        public int NrEwid { get; set; }
        public char TypUmowy { get; set; }
        public string NrUmowy { get; set; }
        /// <summary>Dzień, od którego obowiązują warunki.</summary>
        public DateTime DataZmiany { get; set; }
        /// <summary>Dzień następnej zmiany warunków; brak - null.</summary>
        public DateTime? DataZmianyNast { get; set; }
        /// <summary>Typ zmiany ('U' zawarcie umowy, 'A' aneks).</summary>
        public char TypZmiany { get; set; }
        /// <summary>Wymiar etatu w postaci 00L00M.</summary>
        public string Etat { get; set; }
        public string Komorka { get; set; }
        public string StanowPr { get; set; }
    }

    public partial class KPKHP
    {
        /// <summary>
        /// Zmiany warunków zatrudnienia (zapisy 'U'/'A') wszystkich umów osoby danego typu i grupy
        /// podstawowa/dodatkowa z datą zmiany nie późniejszą niż naDzien (null - wszystkie), wg daty
        /// zmiany; każda z datą następnej zmiany z tej listy. Brak - pusta tablica.
        /// </summary>
        public static ZmianaWarunkowZatrudnienia[] DajZmianyWarunkowZatrudnienia(int nrEwid, char typUmowy, char podstDodat, DateTime? naDzien)
        {
            DateTime koniec = naDzien.HasValue ? naDzien.Value : XInfra.XKP.XKPConst.DataMaksymalna;
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKHP where NrEwid=@0 AND TypUmowy=@1 AND DataZmiany<=@3 AND TypZmiany in ('U','A')"
                + " AND NrUmowy in (select NrUmowy from KPKUPiC where NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2) order by DataZmiany",
                Razem(Liczba(nrEwid), Znak(typUmowy), Znak(podstDodat), Data(koniec)));
            KPKHP[] zapisy = DataTable2KPKHP(dt);
            ZmianaWarunkowZatrudnienia[] wynik = new ZmianaWarunkowZatrudnienia[zapisy.Length];
            for (int i = 0; i < zapisy.Length; i++)
            {
                KPKHP k = zapisy[i];
                wynik[i] = new ZmianaWarunkowZatrudnienia()
                {
                    NrEwid = k.nrEwid,
                    TypUmowy = k.typUmowy,
                    NrUmowy = k.nrUmowy,
                    DataZmiany = k.dataZmiany,
                    DataZmianyNast = i + 1 < zapisy.Length ? (DateTime?)zapisy[i + 1].dataZmiany : null,
                    TypZmiany = k.typZmiany,
                    Etat = k.etat,
                    Komorka = k.komorka,
                    StanowPr = k.stanowPr
                };
            }
            return wynik;
        }
    }
}
