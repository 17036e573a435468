// Część klasy dziedzinowej KPWyplatySkladniki (składniki list płac, absencji i zasiłków; tabela
// KPWyplatySkladniki), której brakowało w częściach obok KPWyplatySkladniki.cs i .2.cs: pola (kolumny
// z Modyfikuj i DataRow2KPWyplatySkladniki), połączenie i uprawnienia klasy, konstruktor pełny (kolejność
// kolumn, jak w wywołaniach list płac) i DopiszAutoLP (GenerSQL ImportMagic, listy płac).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    [InitUpr]
    public partial class KPWyplatySkladniki
    {
        /// <summary>
        /// This is a static connection shared by every instance and by all the static queries
        /// shown. SetBaza must be called before any of them runs.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// Used only by Operator. When upr is set, its Login overrides the oper field on insert.
        /// </summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// These fields are the table's columns. A null field is sent as DBNull by P, so an unset
        /// column is written as NULL.
        /// </summary>
        public int? okresO = null;
        public char? rejestrLP = null;
        public int? rokObrach = null;
        public int? mcObrach = null;
        public int? nrListy = null;
        public int? idPozycjiLP = null;
        public int? nrEwid = null;
        public string nrUmowyWyplaty = null;
        public char? typUmowy = null;
        public string nrUmowy = null;
        public char? podstDodat = null;
        public string kodSkPl = null;
        public string opisPzycji = null;
        public decimal? wartoscLP = null;
        public int? nrAbsencji = null;
        public int? nrZasilku = null;
        public DateTime? okresAbsOd = null;
        public DateTime? okresAbsDo = null;
        public int? rokNalezny = null;
        public int? mcNalezny = null;
        public int? kwartalNalezny = null;
        public string syWaluty = null;
        public decimal? kursDoWalutyBilansowej = null;
        public decimal? wartoscBilansowa = null;
        public decimal? kursDoWalutyLP = null;
        public decimal? wartoscWalutyLP = null;
        public string symbDokPlac = null;
        public string nrDokumZrodlo = null;
        public string pochodzenieEtap = null;
        public int? kolejnoscObliczania = null;
        public int? kolejnoscPotracania = null;
        public int? iloscDniPracy = null;
        public decimal? dniRobAbsencji = null;
        public decimal? godzRobAbsencji = null;
        public int? indeksK = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPWyplatySkladniki() { }

        /// <summary>
        /// The parameter order follows the column order of the insert in DopiszAutoLP. Values are
        /// copied without checks, and any idPozycjiLP passed here is replaced when DopiszAutoLP
        /// runs.
        /// </summary>
        public KPWyplatySkladniki(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? idPozycjiLP, int? nrEwid, string nrUmowyWyplaty, char? typUmowy, string nrUmowy, char? podstDodat, string kodSkPl, string opisPzycji, decimal? wartoscLP, int? nrAbsencji, int? nrZasilku, DateTime? okresAbsOd, DateTime? okresAbsDo, int? rokNalezny, int? mcNalezny, int? kwartalNalezny, string syWaluty, decimal? kursDoWalutyBilansowej, decimal? wartoscBilansowa, decimal? kursDoWalutyLP, decimal? wartoscWalutyLP, string symbDokPlac, string nrDokumZrodlo, string pochodzenieEtap, int? kolejnoscObliczania, int? kolejnoscPotracania, int? iloscDniPracy, decimal? dniRobAbsencji, decimal? godzRobAbsencji, int? indeksK, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.rejestrLP = rejestrLP;
            this.rokObrach = rokObrach;
            this.mcObrach = mcObrach;
            this.nrListy = nrListy;
            this.idPozycjiLP = idPozycjiLP;
            this.nrEwid = nrEwid;
            this.nrUmowyWyplaty = nrUmowyWyplaty;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.podstDodat = podstDodat;
            this.kodSkPl = kodSkPl;
            this.opisPzycji = opisPzycji;
            this.wartoscLP = wartoscLP;
            this.nrAbsencji = nrAbsencji;
            this.nrZasilku = nrZasilku;
            this.okresAbsOd = okresAbsOd;
            this.okresAbsDo = okresAbsDo;
            this.rokNalezny = rokNalezny;
            this.mcNalezny = mcNalezny;
            this.kwartalNalezny = kwartalNalezny;
            this.syWaluty = syWaluty;
            this.kursDoWalutyBilansowej = kursDoWalutyBilansowej;
            this.wartoscBilansowa = wartoscBilansowa;
            this.kursDoWalutyLP = kursDoWalutyLP;
            this.wartoscWalutyLP = wartoscWalutyLP;
            this.symbDokPlac = symbDokPlac;
            this.nrDokumZrodlo = nrDokumZrodlo;
            this.pochodzenieEtap = pochodzenieEtap;
            this.kolejnoscObliczania = kolejnoscObliczania;
            this.kolejnoscPotracania = kolejnoscPotracania;
            this.iloscDniPracy = iloscDniPracy;
            this.dniRobAbsencji = dniRobAbsencji;
            this.godzRobAbsencji = godzRobAbsencji;
            this.indeksK = indeksK;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Chooses the operator written to the Oper column. The logged-in user wins when upr is
        /// set. Otherwise oper is used, with null or empty turned into a single space, so ""
        /// becomes " ".
        /// </summary>
        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        /// <summary>
        /// Turns one value into a (value, DbType, size) triple. Null becomes DBNull with size 1. A
        /// string's size is its length, but at least 1. Any other value gets size 8, so "X2G" gives
        /// size 3 and a decimal gives 8.
        /// </summary>
        private static object[] P(object w, DbType t)
        {
            // A non-null char? field boxes as char and becomes a one-character string here. A null
            // char? falls through to the DBNull case.
            if (w is char) w = w.ToString();
            if (w == null) return new object[] { DBNull.Value, t, 1 };
            return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }

        /// <summary>
        /// Dopisuje składnik jako następną pozycję listy płac (IdPozycjiLP = największy numer pozycji listy + 1,
        /// na pustej liście 1); numer zapisuje w idPozycjiLP i zwraca go. DataCzas - czas serwera.
        /// </summary>
        public int DopiszAutoLP()
        {
            // Reads the highest position on the list identified by the five key fields and adds 1.
            // The coalesce turns an empty list into 0, so the first position is 1. A list whose
            // highest position is 7 gets 8. The key fields here are bound as Int16.
            idPozycjiLP = 1 + baza.PolDajInt("select coalesce(max(IdPozycjiLP), 0) from KPWyplatySkladniki where OkresO=@0 and RejestrLP=@1 and RokObrach=@2 and McObrach=@3 and NrListy=@4",
                Razem(P(okresO, DbType.Int16), P(rejestrLP, DbType.AnsiStringFixedLength), P(rokObrach, DbType.Int16), P(mcObrach, DbType.Int16), P(nrListy, DbType.Int16)));
            // Binds 36 values @0..@35 in the table's column order. Oper comes from Operator rather
            // than straight from oper. DataCzas is set by the server's GetDate(), so the dataCzas
            // field is neither sent nor refreshed after the insert.
            baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, OpisPzycji, WartoscLP, NrAbsencji, NrZasilku, OkresAbsOd, OkresAbsDo, RokNalezny, McNalezny, KwartalNalezny, SyWaluty, KursDoWalutyBilansowej, WartoscBilansowa, KursDoWalutyLP, WartoscWalutyLP, SymbDokPlac, NrDokumZrodlo, PochodzenieEtap, KolejnoscObliczania, KolejnoscPotracania, IloscDniPracy, DniRobAbsencji, GodzRobAbsencji, IndeksK, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, GetDate())",
                Razem(P(this.okresO, DbType.Int16),
                P(this.rejestrLP, DbType.AnsiStringFixedLength),
                P(this.rokObrach, DbType.Int16),
                P(this.mcObrach, DbType.Int16),
                P(this.nrListy, DbType.Int16),
                P(this.idPozycjiLP, DbType.Int32),
                P(this.nrEwid, DbType.Int32),
                P(this.nrUmowyWyplaty, DbType.AnsiString),
                P(this.typUmowy, DbType.AnsiStringFixedLength),
                P(this.nrUmowy, DbType.AnsiString),
                P(this.podstDodat, DbType.AnsiStringFixedLength),
                P(this.kodSkPl, DbType.AnsiString),
                P(this.opisPzycji, DbType.AnsiString),
                P(this.wartoscLP, DbType.Decimal),
                P(this.nrAbsencji, DbType.Int32),
                P(this.nrZasilku, DbType.Int32),
                P(this.okresAbsOd, DbType.DateTime),
                P(this.okresAbsDo, DbType.DateTime),
                P(this.rokNalezny, DbType.Int16),
                P(this.mcNalezny, DbType.Int16),
                P(this.kwartalNalezny, DbType.Int16),
                P(this.syWaluty, DbType.AnsiString),
                P(this.kursDoWalutyBilansowej, DbType.Decimal),
                P(this.wartoscBilansowa, DbType.Decimal),
                P(this.kursDoWalutyLP, DbType.Decimal),
                P(this.wartoscWalutyLP, DbType.Decimal),
                P(this.symbDokPlac, DbType.AnsiString),
                P(this.nrDokumZrodlo, DbType.AnsiString),
                P(this.pochodzenieEtap, DbType.AnsiString),
                P(this.kolejnoscObliczania, DbType.Int16),
                P(this.kolejnoscPotracania, DbType.Int16),
                P(this.iloscDniPracy, DbType.Int16),
                P(this.dniRobAbsencji, DbType.Decimal),
                P(this.godzRobAbsencji, DbType.Decimal),
                P(this.indeksK, DbType.Int32),
                P(Operator, DbType.AnsiString)));
            // The same number stays in idPozycjiLP, so the object now matches the stored row.
            return idPozycjiLP.Value;
        }

    }
}
