// Część klasy KPZasChor dla kartoteki zasiłkowej (CntrlKPPla: obliczanie, przekazanie do list płac, wyrównanie do
// minimum, wykaz dla ZUS): konstruktor z polami, usuwanie i zapytania. Brakowało w częściach; treść z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPZasChor
    {
        /// <summary>Zasiłek o polach podanych (kolejność wywołania CntrlKPPla.KPZasilki_Oblicz).</summary>
        public KPZasChor(char? typUmowy, int? nrEwid, int? nrZasilku, int? nrAbsencji, string nrUmowy, char? podstDodat, DateTime? okrZasOd, DateTime? okrZasDo,
            int? dniKalend, bool? czyKorekta, int? dniKorekty, string kodZasilku, decimal? podstawaNetto, int? lMcyDoPodstawy, int? lMcyZaliczonych, int? procZasilku,
            decimal? wyrownanieDoMin, decimal? stawkaDz, decimal? stawkaDzZwalor, decimal? wskWaloryzacji, decimal? kwotaZasilku, string rokMcLPAbs, string rokMcLPZas,
            int? nrListyAbs, int? nrListyZas, int? nrZasilkuMagic, string rokMc1Podstawy, decimal? inneWyplatyNetto, string oper, DateTime? dataCzas)
        {
            // Parameter order follows the calculation call, not Kolumny. For example,
            // stawkaDzZwalor comes before wskWaloryzacji and rokMc1Podstawy comes near the end, so
            // callers passing arguments by position must follow this signature.
            this.typUmowy = typUmowy; this.nrEwid = nrEwid; this.nrZasilku = nrZasilku; this.nrAbsencji = nrAbsencji; this.nrUmowy = nrUmowy;
            this.podstDodat = podstDodat; this.okrZasOd = okrZasOd; this.okrZasDo = okrZasDo; this.dniKalend = dniKalend; this.czyKorekta = czyKorekta;
            this.dniKorekty = dniKorekty; this.kodZasilku = kodZasilku; this.podstawaNetto = podstawaNetto; this.lMcyDoPodstawy = lMcyDoPodstawy;
            this.lMcyZaliczonych = lMcyZaliczonych; this.procZasilku = procZasilku; this.wyrownanieDoMin = wyrownanieDoMin; this.stawkaDz = stawkaDz;
            this.stawkaDzZwalor = stawkaDzZwalor; this.wskWaloryzacji = wskWaloryzacji; this.kwotaZasilku = kwotaZasilku; this.rokMcLPAbs = rokMcLPAbs;
            this.rokMcLPZas = rokMcLPZas; this.nrListyAbs = nrListyAbs; this.nrListyZas = nrListyZas; this.nrZasilkuMagic = nrZasilkuMagic;
            this.rokMc1Podstawy = rokMc1Podstawy; this.inneWyplatyNetto = inneWyplatyNetto; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Removes the row by its three-part key TypUmowy, NrEwid, NrZasilku, so the object's
            // key fields must be filled in before the call.
            baza.PolBezW("delete from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrZasilku=@2", Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrZasilku, DbType.Int32)));
            return true;
        }

        private static KPZasChor[] Obiekty(DataTable dt)
        {
            // Maps each row through DataRow2KPZasChor, which skips absent columns. An empty table
            // gives an empty array.
            return dt.Rows.Cast<DataRow>().Select(DataRow2KPZasChor).ToArray();
        }

        /// <summary>Zasiłki osoby w typie i grupie umów do tabeli "KPZasChor" (wg dat).</summary>
        public static void DajWszystkoDlaOsobyTypUmowyIGrupy(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DataSet ds)
        {
            // The agreement group code is matched against the PodstDodat column. Rows arrive in
            // the KPZasChor table of ds sorted by start date and then by number.
            baza.PolDajDS_DA("select " + Kolumny + " from KPZasChor where NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2 order by OkrZasOd, NrZasilku", "KPZasChor", ds,
                Razem(P(nrEwid, DbType.Int32), P(KPEnumRozszerzenia.DajKod(typUmowy), DbType.AnsiStringFixedLength), P(KPEnumRozszerzenia.DajKod(grupaUmow), DbType.AnsiStringFixedLength)));
        }

        /// <summary>
        /// Zasiłki roku do wykazu dla ZUS (tabela "KPZasChor" z datą wypłaty listy zasiłku KPWyplatyRejestrDataWyplaty): wariant 'W' -
        /// wypłacone na listach roku (RokMcLPZas), inne - z okresem zasiłku od w roku; osoba, typ i grupa umów null nie zawężają.
        /// </summary>
        public static void DajWszystkoWydruk(int rok, char wariant, int? nrEwid, TypUmowyEnum? typUmowy, TypUmowyOPraceEnum? grupaUmow, DataSet ds)
        {
            // Prefixes each column with the z alias, so "TypUmowy, NrEwid, ..." becomes
            // "z.TypUmowy, z.NrEwid, ...". This way the select list reads from KPZasChor once
            // KPWyplatyRejestr is joined.
            string kolumny = string.Join(", ", Kolumny.Split(',').Select(k => "z." + k.Trim()));
            // The left join keeps every benefit and adds a payment date only when a list matches.
            // A match needs register 'P' for agreement type '1' and 'C' otherwise, a positive
            // NrListyZas, and a six-character RokMcLPZas whose first four characters give
            // RokObrach and whose characters five and six give McObrach. In the filter, @2 equal
            // to 0, @3 empty and @4 empty switch off the person, type and group conditions.
            // Variant 'W' compares the list year as text against the zero-padded @0. Other
            // variants compare the year of OkrZasOd with the integer @5.
            baza.PolDajDS_DA("select " + kolumny + ", r.DataWyplaty as KPWyplatyRejestrDataWyplaty from KPZasChor z left join KPWyplatyRejestr r on "
                + "r.RejestrLP=(case when z.TypUmowy='1' then 'P' else 'C' end) AND r.NrListy=z.NrListyZas AND z.NrListyZas>0 AND Len(z.RokMcLPZas)=6 "
                + "AND r.RokObrach=convert(int, left(z.RokMcLPZas, 4)) AND r.McObrach=convert(int, substring(z.RokMcLPZas, 5, 2)) "
                + "where ((@1='W' AND left(z.RokMcLPZas, 4)=@0) OR (@1<>'W' AND year(z.OkrZasOd)=@5)) AND (@2=0 OR z.NrEwid=@2) AND (@3='' OR z.TypUmowy=@3) AND (@4='' OR z.PodstDodat=@4) "
                + "order by z.TypUmowy, z.PodstDodat, z.NrEwid, z.OkrZasOd", "KPZasChor", ds,
                Razem(P(rok.ToString("0000"), DbType.AnsiString), P(wariant, DbType.AnsiStringFixedLength), P(nrEwid ?? 0, DbType.Int32),
                P(typUmowy.HasValue ? KPEnumRozszerzenia.DajKod(typUmowy.Value) : "", DbType.AnsiString), P(grupaUmow.HasValue ? KPEnumRozszerzenia.DajKod(grupaUmow.Value) : "", DbType.AnsiString),
                P(rok, DbType.Int32)));
        }

        /// <summary>
        /// Wcześniejszy zasiłek osoby (typ, grupa) rozpoczęty od daty ciągłości podstaw, a przed okresem od - ostatni; brak - null.
        /// </summary>
        public static KPZasChor DajPoprzedniZasilekDlaDatyCiaglosciPodstaw(int nrEwid, char typUmowy, char podstDodat, DateTime okrZasOd, DateTime dataCiaglosciPodstaw)
        {
            // Searches the half-open range from dataCiaglosciPodstaw up to but not including
            // okrZasOd, both by date part. The descending sort puts the latest start first, and a
            // higher NrZasilku wins a tie on the same start.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPZasChor where NrEwid=@0 AND TypUmowy=@1 AND PodstDodat=@2 AND OkrZasOd>=@3 AND OkrZasOd<@4 order by OkrZasOd desc, NrZasilku desc",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(dataCiaglosciPodstaw.Date, DbType.DateTime), P(okrZasOd.Date, DbType.DateTime)));
            return dt.Rows.Count == 0 ? null : DataRow2KPZasChor(dt.Rows[0]);
        }

        /// <summary>Czy absencja ma zasiłek.</summary>
        public static bool CzyIstniejeDlaAbsencji(char typUmowy, int nrEwid, int nrAbsencji)
        {
            // Relies on DajNrZasilkuDlaAbsencji returning 0 when nothing is found. A benefit is
            // reported only when the lowest number for the absence is above 0.
            return DajNrZasilkuDlaAbsencji(typUmowy, nrEwid, nrAbsencji) > 0;
        }

        /// <summary>Okresy zasiłków absencji (od-do).</summary>
        public static PrzedzialCzasu[] DajOkresyDlaAbsencji(char typUmowy, int nrEwid, int nrAbsencji)
        {
            // Rows with either date missing are filtered out in SQL, so every PrzedzialCzasu
            // receives two dates. The result is ordered by start and is empty when the absence has
            // no benefits.
            DataTable dt = baza.PolDajDT_DA("select OkrZasOd, OkrZasDo from KPZasChor where TypUmowy=@0 AND NrEwid=@1 AND NrAbsencji=@2 AND OkrZasOd is not null AND OkrZasDo is not null order by OkrZasOd",
                Razem(P(typUmowy, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrAbsencji, DbType.Int32)));
            return dt.Rows.Cast<DataRow>().Select(r => new PrzedzialCzasu(Convert.ToDateTime(r[0]), Convert.ToDateTime(r[1]))).ToArray();
        }

        /// <summary>Zasiłki o kodach z listy płac absencji miesiąca rokmc (RRRRMM); nrEwid null - wszystkich osób.</summary>
        public static KPZasChor[] DajDlaRokMcLpABS(string rokmc, string[] kodyZasilkow, int? nrEwid)
        {
            // A null or empty code list returns an empty array without a query, which also avoids
            // an empty "in ()" list in the SQL.
            if (kodyZasilkow == null || kodyZasilkow.Length == 0) return new KPZasChor[0];
            // @0 is the month and @1 the person, where 0 (from a null nrEwid) means every person.
            List<object[]> p = new List<object[]> { P(rokmc, DbType.AnsiString), P(nrEwid ?? 0, DbType.Int32) };
            p.AddRange(kodyZasilkow.Select(k => P(k, DbType.AnsiString)));
            // Each code gets its own placeholder numbered after the first two, so three codes give
            // "@2, @3, @4", matching their positions in p.
            string kody = string.Join(", ", kodyZasilkow.Select((k, i) => "@" + (i + 2)));
            return Obiekty(baza.PolDajDT_DA("select " + Kolumny + " from KPZasChor where RokMcLPAbs=@0 AND (@1=0 OR NrEwid=@1) AND KodZasilku in (" + kody + ") order by NrEwid, OkrZasOd",
                Razem(p.ToArray())));
        }

        /// <summary>Zasiłki osoby o kodzie z listy płac zasiłków miesiąca rokmc (RRRRMM).</summary>
        public static KPZasChor[] DajDlaRokMcLpZAS(string rokmc, string kodZasilku, int nrEwid)
        {
            // Matches the month, code and person exactly and sorts by NrZasilku. No match gives an
            // empty array.
            return Obiekty(baza.PolDajDT_DA("select " + Kolumny + " from KPZasChor where RokMcLPZas=@0 AND KodZasilku=@1 AND NrEwid=@2 order by NrZasilku",
                Razem(P(rokmc, DbType.AnsiString), P(kodZasilku, DbType.AnsiString), P(nrEwid, DbType.Int32))));
        }
    }
}
