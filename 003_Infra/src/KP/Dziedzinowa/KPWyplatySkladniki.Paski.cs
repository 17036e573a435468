// Część klasy dziedzinowej KPWyplatySkladniki: zapytania wydruków pasków listy płac i wprowadzania danych
// wg dokumentów, których brakowało w częściach (wołają CntrlListaPlac.WycofanieEtapowIDane i .WydrukListy). Składniki paska są sumowane na
// osobę, umowę i składnik; sektor paska to numer klucza zaliczania 0000001-0000005 składnika (2 brutto, 3 potrącenia,
// 4 dodatki); składniki poza tymi kluczami pasek pomija, poza gotówką X2G i przelewem X3P (sektor 0), Wartosc - wartość w walucie wydruku (bilansowa albo w walucie listy).
using System;
using System.Data;
using System.Linq;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        private const string SektorPaska = "coalesce((select case min(z.KodKlucza) when '0000001' then 1 when '0000002' then 2 when '0000003' then 3 when '0000004' then 4 when '0000005' then 5 end"
            + " from KPOpisKlZal z where z.KodSkl=s.KodSkPl"
            + " AND z.KodKlucza between '0000001' AND '0000005'), 0)";

        private static void SkladnikiPaska(Zakres z, bool walutaBilansowa, DataTable dt)
        {
            string sql = "select s.NrEwid, s.TypUmowy, s.NrUmowyWyplaty, s.KodSkPl, coalesce(max(k.NazwaDoPaska), '') as NazwaDoPaska, max(k.NazwaSkr) as XSlSkPlNazwaSkr, "
                + SektorPaska + " as Sektor, max(coalesce(k.KolejnoscPotrac, 0)) as KolejnoscPotrac, coalesce(max(k.RodzajMiaryEw), ' ') as RodzajMiaryEw, "
                + "sum(coalesce(s." + (walutaBilansowa ? "WartoscBilansowa" : "WartoscWalutyLP") + ", 0)) as Wartosc, sum(coalesce(s.WartoscLP, 0)) as WartoscLP, "
                + "sum(coalesce(s.WartoscWalutyLP, 0)) as WartoscWalutyLP, sum(coalesce(s.WartoscBilansowa, 0)) as WartoscBilansowa, max(s.SyWaluty) as SyWaluty "
                + "from KPWyplatySkladniki s join KPWyplatyRejestr r on r.OkresO=s.OkresO AND r.RejestrLP=s.RejestrLP AND r.RokObrach=s.RokObrach AND r.McObrach=s.McObrach AND r.NrListy=s.NrListy "
                + "left join XSlSkPl k on k.KodSkl=s.KodSkPl where " + z.Sql
                + " group by s.NrEwid, s.TypUmowy, s.NrUmowyWyplaty, s.KodSkPl having Sektor > 0 OR s.KodSkPl in ('X2G', 'X3P') order by s.NrEwid, s.NrUmowyWyplaty, Sektor, s.KodSkPl";
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, z.parametry.ToArray());
            else dt.Merge(baza.PolDajDT_DA(sql, z.parametry.ToArray()));
        }

        /// <summary>Zawęża zakres do list wybranych (brak wyboru - wszystkie) i do list w walucie wydruku (gdy nie bilansowa).</summary>
        private static Zakres WybraneListy(Zakres z, bool walutaBilansowa, string walutaSymbol, ListaPlacId[] wybrane)
        {
            if (!walutaBilansowa && !string.IsNullOrEmpty(walutaSymbol)) z.Dodaj("r.SyWaluty=", walutaSymbol, DbType.AnsiString);
            if (wybrane != null && wybrane.Length > 0)
                z.Warunek("(" + string.Join(" OR ", wybrane.Select(l => "(s.OkresO=@" + z.Parametr(l.OkresO, DbType.Int32) + " AND s.RokObrach=@" + z.Parametr(l.RokObrach, DbType.Int32)
                    + " AND s.McObrach=@" + z.Parametr(l.McObrach, DbType.Int32) + " AND s.NrListy=@" + z.Parametr(l.NrListy, DbType.Int32) + ")").ToArray()) + ")");
            return z;
        }

        /// <summary>Składniki pasków jednej listy płac (wartość w walucie listy).</summary>
        public static void DajSkladnikiDoWydrukuPaskaListyPlac(int okresO, char rejestr, RokMiesiac rm, int nrListy, DataTable dt)
        {
            SkladnikiPaska(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy), false, dt);
        }

        /// <summary>Składniki pasków skumulowanych: listy rejestru wypłacone w dniu wypłaty.</summary>
        public static void DajSkladnikiDoWydrukuPaskaSkumulowanego(char rejestr, DateTime dataWyplaty, bool walutaBilansowa, string walutaSymbol, ListaPlacId[] wybrane, DataTable dt)
        {
            Zakres z = new Zakres().Dodaj("s.RejestrLP=", rejestr, DbType.AnsiStringFixedLength).Dodaj("r.DataWyplaty=", dataWyplaty.Date, DbType.DateTime);
            SkladnikiPaska(WybraneListy(z, walutaBilansowa, walutaSymbol, wybrane), walutaBilansowa, dt);
        }

        /// <summary>Składniki pasków zbiorczych za miesiąc obrachunku (listy rejestru z miesiąca).</summary>
        public static void DajSkladnikiDoWydrukuPaskaZbiorcegoZaMcObrach(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol, ListaPlacId[] wybrane, DataTable dt)
        {
            Zakres z = new Zakres().Dodaj("s.RejestrLP=", rejestr, DbType.AnsiStringFixedLength).MiesiacObrach(rm);
            SkladnikiPaska(WybraneListy(z, walutaBilansowa, walutaSymbol, wybrane), walutaBilansowa, dt);
        }

        /// <summary>Składniki pasków zbiorczych za miesiąc wypłaty (listy rejestru wypłacone w miesiącu).</summary>
        public static void DajSkladnikiDoWydrukuPaskaZbiorcegoZaMcWyplaty(char rejestr, RokMiesiac rm, bool walutaBilansowa, string walutaSymbol, ListaPlacId[] wybrane, DataTable dt)
        {
            Zakres z = new Zakres().Dodaj("s.RejestrLP=", rejestr, DbType.AnsiStringFixedLength).MiesiacKal(rm);
            SkladnikiPaska(WybraneListy(z, walutaBilansowa, walutaSymbol, wybrane), walutaBilansowa, dt);
        }

        /// <summary>
        /// Składniki listy do wprowadzania danych wg dokumentów: składniki o podanych kodach osób listy (nrEwid 0 -
        /// wszystkich osób, nrUmowy pusty - wszystkich umów) wg osoby i pozycji.
        /// </summary>
        public static void DajSkladnikiDoWprowadzaniaDanychWgDokumentowDoLP(int okresO, char rejestr, int nrEwid, RokMiesiac rm, int nrListy,
            string nrUmowyWyplaty, char typUmowy, string[] kodySkladnikow, int[] nrEwidDoSumyNarast, DataTable dt)
        {
            Zakres z = Umowa(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy), nrUmowyWyplaty);
            if (nrEwid != 0) z.Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.TypUmowy=", typUmowy, DbType.AnsiStringFixedLength);
            if (kodySkladnikow != null && kodySkladnikow.Length > 0)
                z.Warunek("s.KodSkPl in (" + string.Join(", ", kodySkladnikow.Select(k => "@" + z.Parametr(k, DbType.AnsiString)).ToArray()) + ")");
            Wypelnij(z, "s.NrEwid, s.NrUmowyWyplaty, s.IdPozycjiLP", dt);
        }
    }
}
