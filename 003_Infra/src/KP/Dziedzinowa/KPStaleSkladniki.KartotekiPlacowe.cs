// Część klasy KPStaleSkladniki dla kartoteki składników stałych (CntrlKPPla, okna KPPLA_STALE): konstruktor z
// polami, usuwanie i zapytania akcji zbiorowych i wykazu. Brakowało w częściach; treść z wywołań i ich komentarzy.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPStaleSkladniki
    {
        /// <summary>Składnik o polach podanych; bez identyfikatora dostaje następny wolny.</summary>
        public KPStaleSkladniki(int? identyfikator, char? typUmowy, int? nrEwid, string nrUmowy, string kodSkladnika, DateTime? odDnia, DateTime? doDnia,
            decimal? wartosc, string syWaluty, int? indeksK, string kategor, bool? czyWartoscWgTabeli, string oper, DateTime? dataCzas)
        {
            this.typUmowy = typUmowy; this.nrEwid = nrEwid; this.nrUmowy = nrUmowy; this.kodSkladnika = kodSkladnika;
            this.odDnia = odDnia; this.doDnia = doDnia; this.wartosc = wartosc; this.syWaluty = syWaluty; this.indeksK = indeksK;
            this.kategor = kategor; this.czyWartoscWgTabeli = czyWartoscWgTabeli; this.oper = oper; this.dataCzas = dataCzas;
            this.identyfikator = identyfikator ?? DajNumerKolejny();
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodSkladnika=@3 AND Identyfikator=@4",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika, DbType.AnsiString), P(identyfikator, DbType.Int32)));
            return true;
        }

        /// <summary>Składniki umowy (kodSkl null - wszystkie) do tabeli "KPStaleSkladniki", wg kodu i daty od.</summary>
        public static void DajWszystkoDlaUmowyMod(UmowaIdentyfikator umowa, string kodSkl, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND (@3='' OR KodSkladnika=@3) order by KodSkladnika, OdDnia",
                "KPStaleSkladniki", ds, Razem(P(umowa.NrEwid, DbType.Int32), P(umowa.TypUmowyKod, DbType.AnsiStringFixedLength), P(umowa.NrUmowy, DbType.AnsiString), P(kodSkl ?? "", DbType.AnsiString)));
        }

        /// <summary>Czy umowa ma jakiś składnik stały.</summary>
        public static bool CzyIstniejaSkladnikiDlaUmowy(UmowaIdentyfikator umowa)
        {
            return baza.PolDajInt("select count(*) from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(P(umowa.NrEwid, DbType.Int32), P(umowa.TypUmowyKod, DbType.AnsiStringFixedLength), P(umowa.NrUmowy, DbType.AnsiString))) > 0;
        }

        /// <summary>Warunek składników o kodzie @0 umów o pracę grupy @1, ważnych na dzień @2.</summary>
        private const string WarunekGrupyIDaty = "from KPStaleSkladniki s join KPKUPiC u on u.TypUmowy=s.TypUmowy AND u.NrEwid=s.NrEwid AND u.NrUmowy=s.NrUmowy " +
            "where s.TypUmowy='1' AND s.KodSkladnika=@0 AND u.PodstDodat=@1 AND (s.OdDnia is null OR s.OdDnia<=@2) AND (s.DoDnia is null OR s.DoDnia>=@2)";

        private static object[] ParametryGrupy(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, params object[][] dalsze)
        {
            List<object[]> p = new List<object[]> { P(skladnik, DbType.AnsiString), P(KPEnumRozszerzenia.DajKod(grupaUmow), DbType.AnsiStringFixedLength), P(dataWartosci.Date, DbType.DateTime) };
            p.AddRange(dalsze);
            return Razem(p.ToArray());
        }

        /// <summary>Składniki o kodzie umów grupy ważne na dzień, o kategorii i wartości stałej (do zmiany wartości) - tabela "KPStaleSkladniki".</summary>
        public static void DajSkladnikiDoModyfikacjiWartosciStalej(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria, decimal poprzedniaWartosc, DataSet ds)
        {
            baza.PolDajDS_DA("select s.NrEwid, s.TypUmowy, s.NrUmowy, s.KodSkladnika, s.Identyfikator, s.OdDnia, s.DoDnia, s.Wartosc, s.SyWaluty, s.IndeksK, s.Kategor, s.CzyWartoscWgTabeli, s.Oper, s.DataCzas "
                + WarunekGrupyIDaty + " AND coalesce(s.Kategor, '')=@3 AND s.Wartosc=@4", "KPStaleSkladniki", ds,
                ParametryGrupy(grupaUmow, skladnik, dataWartosci, P(kategoria ?? "", DbType.AnsiString), P(poprzedniaWartosc, DbType.Decimal)));
        }

        /// <summary>Składniki o kodzie umów grupy bez kategorii, od dnia nie późniejszego niż dataWartosci - tabela "KPStaleSkladniki".</summary>
        public static void DajSkladnikiDoWpisaniaKategoriiBezKategorii(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, DataSet ds)
        {
            baza.PolDajDS_DA("select s.NrEwid, s.TypUmowy, s.NrUmowy, s.KodSkladnika, s.Identyfikator, s.OdDnia, s.DoDnia, s.Wartosc, s.SyWaluty, s.IndeksK, s.Kategor, s.CzyWartoscWgTabeli, s.Oper, s.DataCzas "
                + "from KPStaleSkladniki s join KPKUPiC u on u.TypUmowy=s.TypUmowy AND u.NrEwid=s.NrEwid AND u.NrUmowy=s.NrUmowy "
                + "where s.TypUmowy='1' AND s.KodSkladnika=@0 AND u.PodstDodat=@1 AND (s.OdDnia is null OR s.OdDnia<=@2) AND coalesce(s.Kategor, '')=''", "KPStaleSkladniki", ds,
                ParametryGrupy(grupaUmow, skladnik, dataWartosci));
        }

        /// <summary>Różne wartości stałe składnika o kodzie i kategorii w umowach grupy ważne na dzień (rosnąco).</summary>
        public static decimal[] DajWartosciStaleDlaSkladnikaIDaty(TypUmowyOPraceEnum grupaUmow, string skladnik, DateTime dataWartosci, string kategoria)
        {
            DataTable dt = baza.PolDajDT_DA("select distinct s.Wartosc " + WarunekGrupyIDaty + " AND coalesce(s.Kategor, '')=@3 AND s.Wartosc is not null order by s.Wartosc",
                ParametryGrupy(grupaUmow, skladnik, dataWartosci, P(kategoria ?? "", DbType.AnsiString)));
            List<decimal> w = new List<decimal>();
            foreach (DataRow r in dt.Rows) w.Add(Convert.ToDecimal(r[0]));
            return w.ToArray();
        }

        /// <summary>
        /// Składniki umowy ważne na dzień (do wykazu składników stałych) - tabela "KPStaleSkladniki"; pusty kod, pusta
        /// kategoria i wartość 0 nie zawężają.
        /// </summary>
        public static void DajSkladnikDlaNrEwidTypUmowyNrUmowyDataKategoria(int nrEwid, char? typUmowy, string nrUmowy, string kodSkladnika, DateTime data, string kategoria, decimal wartosc, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPStaleSkladniki where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND (@3='' OR KodSkladnika=@3) "
                + "AND (OdDnia is null OR OdDnia<=@4) AND (DoDnia is null OR DoDnia>=@4) AND (@5='' OR Kategor=@5) AND (@6=0 OR Wartosc=@6) order by KodSkladnika",
                "KPStaleSkladniki", ds, Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(kodSkladnika ?? "", DbType.AnsiString),
                P(data.Date, DbType.DateTime), P(kategoria ?? "", DbType.AnsiString), P(wartosc, DbType.Decimal)));
        }
    }
}
