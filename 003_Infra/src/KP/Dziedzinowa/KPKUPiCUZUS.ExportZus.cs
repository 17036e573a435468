// Zapytania KPKUPiCUZUS, których woła tylko eksport ZUS (Infra.KP.ExportZUS.CntrlExpZus): okresy ubezpieczenia umów
// do list osób dokumentów zgłoszeniowych (RetListaOsob) i do raportów RSA/RCA (tabela KPKUPiCUZUS zbioru DSExportZus).
// Rodzaj umów: 'P' - umowy o pracę (TypUmowy '1'), 'C' - pozostałe (cywilnoprawne), inny znak - ten typ umowy.
using System;
using System.Data;
using Infra.KP.ExportZUS;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiCUZUS
    {
        private const string BezPrzerw = " AND (z.UbezpieczPrzerwa is null OR z.UbezpieczPrzerwa<>'1')";

        private static string RodzajUmow(char typUmowy, int nrParametru)
        {
            return typUmowy == 'P' ? " AND z.TypUmowy='1'" : typUmowy == 'C' ? " AND z.TypUmowy<>'1'" : " AND z.TypUmowy=@" + nrParametru;
        }

        /// <summary>Lista osób (okresy ubezpieczenia umów rodzaju, bez przerw) spełniających warunek, z nazwiskiem osoby i datą zakończenia umowy.</summary>
        private static DSExportZus ListaOsob(DSExportZus ds, string warunek, char typUmowy, DateTime od, DateTime @do)
        {
            if (ds == null) ds = new DSExportZus();
            ds.RetListaOsob.Clear();
            baza.PolDajDS_DA("select z.NrEwid, z.TypUmowy, z.NrUmowy, z.KodUbZUS, z.OkresOd, z.OkresDo, z.StatusUb, k.DataZakoncz, 0 LpCzR, x.Nazwisko, x.Imie1, 0 Zaznaczenie"
                + " from KPKUPiCUZUS z join KPKUPiC k on k.TypUmowy=z.TypUmowy AND k.NrEwid=z.NrEwid AND k.NrUmowy=z.NrUmowy"
                + " left join XKOP x on x.SySlow='XKP' AND x.NrEwid=z.NrEwid where " + warunek + BezPrzerw + RodzajUmow(typUmowy, 2)
                + " order by x.Nazwisko, x.Imie1, z.NrEwid, z.OkresOd", "RetListaOsob", ds,
                Razem(P(od.Date, DbType.DateTime, 8), P(@do.Date, DbType.DateTime, 8), P(typUmowy.ToString(), DbType.StringFixedLength, 1)));
            return ds;
        }

        /// <summary>Zgłoszenie: okresy ubezpieczenia rozpoczęte w okresie od-do.</summary>
        public static DSExportZus DajUmowyZaOkresDo_ExportZus111(DSExportZus ds, DateTime dataUmDo, DateTime dataUmOd, char typUmowy)
        {
            return ListaOsob(ds, "z.OkresOd>=@0 AND z.OkresOd<=@1", typUmowy, dataUmOd, dataUmDo);
        }

        /// <summary>Zgłoszenie zmiany/korekty: okresy ubezpieczenia obowiązujące w dniu.</summary>
        public static DSExportZus DajUmowyZaOkresDo_ExportZus112(DSExportZus ds, DateTime dataUmDo, char typUmowy)
        {
            return ListaOsob(ds, "z.OkresOd<=@1 AND (z.OkresDo is null OR z.OkresDo>=@1)", typUmowy, dataUmDo, dataUmDo);
        }

        /// <summary>Wyrejestrowanie: okresy ubezpieczenia zakończone w okresie od-do.</summary>
        public static DSExportZus DajUmowyZaOkresDo_ExportZus131(DSExportZus ds, DateTime zakOd, DateTime zakDo, char typUmowy)
        {
            return ListaOsob(ds, "z.OkresDo>=@0 AND z.OkresDo<=@1", typUmowy, zakOd, zakDo);
        }

        /// <summary>Wyrejestrowanie (korekta): okresy ubezpieczenia zakończone w okresie od-do, bez sprawdzania ciągłości.</summary>
        public static DSExportZus DajUmowyZaOkresDo_ExportZus132(DSExportZus ds, DateTime zakOd, DateTime zakDo, char typUmowy)
        {
            return ListaOsob(ds, "z.OkresDo>=@0 AND z.OkresDo<=@1", typUmowy, zakOd, zakDo);
        }

        /// <summary>Okresy ubezpieczenia (bez przerw, chyba że przerwy) spełniające warunek do tabeli KPKUPiCUZUS zbioru.</summary>
        private static void DoZbioru(DSExportZus ds, string warunek, object[] parametry)
        {
            baza.PolDajDS_DA("select z.TypUmowy, z.NrEwid, z.NrUmowy, z.KodUbZUS, z.OkresOd, z.OkresDo, z.StatusUb, z.KodNFZ, z.UbPodstDodat, z.UbezpieczPrzerwa,"
                + " z.KodZUSPrzerwy, z.KodAbsUbDodat, z.OpisPrzyczynyUbDod, z.Oper, z.DataCzas from KPKUPiCUZUS z where " + warunek
                + " order by z.NrEwid, z.TypUmowy, z.NrUmowy, z.OkresOd", "KPKUPiCUZUS", ds, parametry);
        }

        /// <summary>Raport RSA (przerwy z absencji): okresy ubezpieczenia umowy obowiązujące w dniu rozpoczęcia ciągu absencji.</summary>
        public static void DajUmowyZaOkresDo_ExportZusRaporty411(DSExportZus ds, int nrEwid, char typUmowy, string nrUmowy, DateTime dCiag)
        {
            DoZbioru(ds, "z.TypUmowy=@0 AND z.NrEwid=@1 AND z.NrUmowy=@2 AND z.OkresOd<=@3 AND (z.OkresDo is null OR z.OkresDo>=@3)" + BezPrzerw,
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), P(dCiag.Date, DbType.DateTime, 8)));
        }

        /// <summary>Raport RSA (zasiłki z list płac): okresy ubezpieczenia umowy przecinające okres od-do.</summary>
        public static void DajUmowyZaOkresDo_ExportZusRaporty521(DSExportZus ds, int nrEwid, char typUmowy, string nrUmowy, DateTime od, DateTime @do)
        {
            DoZbioru(ds, "z.TypUmowy=@0 AND z.NrEwid=@1 AND z.NrUmowy=@2 AND z.OkresOd<=@4 AND (z.OkresDo is null OR z.OkresDo>=@3)" + BezPrzerw,
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), P(od.Date, DbType.DateTime, 8), P(@do.Date, DbType.DateTime, 8)));
        }

        /// <summary>Raport RSA (przerwy niespowodowane niezdolnością do pracy): okresy przerw w ubezpieczeniu przecinające okres od-do.</summary>
        public static void DajUmowyZaOkresDo_ExportZusRaporty61(DSExportZus ds, DateTime od, DateTime @do)
        {
            DoZbioru(ds, "z.UbezpieczPrzerwa='1' AND z.OkresOd<=@1 AND (z.OkresDo is null OR z.OkresDo>=@0)",
                Razem(P(od.Date, DbType.DateTime, 8), P(@do.Date, DbType.DateTime, 8)));
        }

        /// <summary>
        /// Raport RCA: okresy ubezpieczenia obowiązujące w miesiącu dnia (rozpoczęte nie później niż dzień, niezakończone
        /// przed początkiem miesiąca); bezPrzerw - bez okresów przerw; nrEwid (int) - tylko osoby.
        /// </summary>
        public static void DajUmowyZaOkresDo_ExportZusRaportyRCA2(DSExportZus ds, DateTime data, bool bezPrzerw, object nrEwid = null)
        {
            DoZbioru(ds, "z.OkresOd<=@1 AND (z.OkresDo is null OR z.OkresDo>=@0)" + (bezPrzerw ? BezPrzerw : "") + (nrEwid is int ? " AND z.NrEwid=@2" : ""),
                Razem(P(new DateTime(data.Year, data.Month, 1), DbType.DateTime, 8), P(data.Date, DbType.DateTime, 8), P(nrEwid is int ? nrEwid : 0, DbType.Int32, 4)));
        }

        /// <summary>Najmłodszy okres ubezpieczenia umowy o kodzie tytułu (bez przerw); brak - null.</summary>
        public static DataRow DajWierszeNrEwidTytUbZUS(char typUmowy, int nrEwid, string nrUmowy, string kodUbZUS)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS z where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND KodUbZUS=@3" + BezPrzerw
                + " order by OkresOd desc", Razem(Umowa(typUmowy, nrEwid, nrUmowy), Tekst(kodUbZUS)));
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>Okresy ubezpieczenia umowy podstawowego/dodatkowego, od najmłodszego; bezPrzerw - bez okresów przerw.</summary>
        public static DataTable DajWierszeNrEwidUbPodstDodat(char typUmowy, int nrEwid, string nrUmowy, char ubPodstDodat, bool bezPrzerw)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCUZUS z where TypUmowy=@0 AND NrEwid=@1 AND NrUmowy=@2 AND UbPodstDodat=@3"
                + (bezPrzerw ? BezPrzerw : "") + " order by OkresOd desc", Razem(Umowa(typUmowy, nrEwid, nrUmowy), P(ubPodstDodat.ToString(), DbType.StringFixedLength, 1)));
        }
    }
}
