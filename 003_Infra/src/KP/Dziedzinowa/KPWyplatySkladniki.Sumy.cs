// Część klasy dziedzinowej KPWyplatySkladniki: sumy składników zapisanych na listach płac, których
// brakowało w częściach (wywołania SS_*, SK_*, SKA_*, SP_* w CntrlListaPlac.SumySkladnikow.cs). Wartość składnika
// liczy się jak w sumach po wierszach roboczych (SS_OB, SK_OB, SKA_OB, SP_OB): składnik o mierze
// ewidencyjnej 'W' - wartość bilansowa (waluta sumowania 'B') lub w walucie listy, inny - WartoscLP.
// Zakresy: LP jedna lista, MO miesiąc obrachunku, MK miesiąc kalendarzowy (data wypłaty listy),
// MN miesiąc należny; RO, RK, RN - te same rodzaje roku.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Slowniki;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Warunek zapytania o składniki osoby z jego parametrami (@0, @1, ... w kolejności dodania).</summary>
        private class Zakres
        {
            /// <summary>
            /// Condition texts in the order they were added. Sql joins them with AND, so each added
            /// condition narrows the same query further.
            /// </summary>
            private readonly List<string> warunki = new List<string>();
            internal readonly List<object> parametry = new List<object>();

            internal Zakres() { }

            internal Zakres(int nrEwid, char rejestr)
            {
                Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.RejestrLP=", rejestr, DbType.AnsiStringFixedLength);
            }

            internal Zakres Dodaj(string kolumnaOperator, object wartosc, DbType typ)
            {
                // The number is computed before the new entries are appended. With six entries
                // already in parametry the condition gets @2, which is the slot its value fills
                // next.
                warunki.Add(kolumnaOperator + "@" + (parametry.Count / 3));
                parametry.AddRange(P(wartosc, typ));
                // Returning the same instance lets the range methods be chained. The instance is
                // changed in place, which is why each public method builds a fresh Zakres.
                return this;
            }

            /// <summary>Dodaje gotowy warunek (parametry dodane przez Parametr).</summary>
            internal Zakres Warunek(string sql) { warunki.Add(sql); return this; }

            /// <summary>Dodaje parametr poza warunkiem; zwraca jego numer.</summary>
            internal int Parametr(object wartosc, DbType typ)
            {
                parametry.AddRange(P(wartosc, typ));
                // The number is computed after appending. For example, when the list grows from
                // six entries to nine this returns 2, and the caller writes @2 into the text it
                // passes to Warunek.
                return parametry.Count / 3 - 1;
            }

            /// <summary>
            /// One list is identified by its accounting year and month plus its list number, so the
            /// same list number in another month is not matched.
            /// </summary>
            internal Zakres Lista(RokMiesiac rm, int nrListy) { return MiesiacObrach(rm).Dodaj("s.NrListy=", nrListy, DbType.Int32); }
            internal Zakres MiesiacObrach(RokMiesiac rm) { return Dodaj("s.RokObrach=", rm.Rok, DbType.Int32).Dodaj("s.McObrach=", rm.Miesiac, DbType.Int32); }
            /// <summary>
            /// The calendar month comes from the payout date of the joined register row. An item
            /// with no matching register row has a null date, fails both conditions and is left
            /// out.
            /// </summary>
            internal Zakres MiesiacKal(RokMiesiac rm) { return Dodaj("Year(r.DataWyplaty)=", rm.Rok, DbType.Int32).Dodaj("Month(r.DataWyplaty)=", rm.Miesiac, DbType.Int32); }
            internal Zakres MiesiacNal(RokMiesiac rm) { return Dodaj("s.RokNalezny=", rm.Rok, DbType.Int32).Dodaj("s.McNalezny=", rm.Miesiac, DbType.Int32); }
            internal Zakres RokObrach(int rok) { return Dodaj("s.RokObrach=", rok, DbType.Int32); }
            internal Zakres RokKal(int rok) { return Dodaj("Year(r.DataWyplaty)=", rok, DbType.Int32); }
            internal Zakres RokNal(int rok) { return Dodaj("s.RokNalezny=", rok, DbType.Int32); }
            /// <summary>
            /// A null list number adds no condition, so every list in the range counts. A value
            /// excludes only that one list number.
            /// </summary>
            internal Zakres BezListy(int? nrListy) { return nrListy.HasValue ? Dodaj("s.NrListy<>", nrListy.Value, DbType.Int32) : this; }
            internal Zakres PodstDodat(char podstDodat) { return Dodaj("s.PodstDodat=", podstDodat, DbType.AnsiStringFixedLength); }
            internal Zakres Kod(string kodSkl) { return Dodaj("s.KodSkPl=", kodSkl, DbType.AnsiString); }

            internal string Sql { get { return string.Join(" AND ", warunki.ToArray()); } }

            /// <summary>Sumy wartości i godzin absencji składników zakresu, wiersz na kod składnika.</summary>
            internal DataTable SumyKodow()
            {
                // The left join on all five list key columns supplies r.DataWyplaty for the
                // calendar ranges. Grouping by code gives one row per component, and a SUM over
                // only null values comes back null, which Kwota turns into 0.
                return baza.PolDajDT_DA("select s.KodSkPl, sum(s.WartoscLP) WartoscLP, sum(s.WartoscBilansowa) WartoscBilansowa, sum(s.WartoscWalutyLP) WartoscWalutyLP, sum(s.GodzRobAbsencji) GodzRobAbsencji" +
                    " from KPWyplatySkladniki s left join KPWyplatyRejestr r on r.OkresO=s.OkresO AND r.RejestrLP=s.RejestrLP AND r.RokObrach=s.RokObrach AND r.McObrach=s.McObrach AND r.NrListy=s.NrListy" +
                    " where " + Sql + " group by s.KodSkPl", parametry.ToArray());
            }
        }

        /// <summary>
        /// A null column, such as a sum over values that were all null, counts as 0, so one missing
        /// amount does not stop a total.
        /// </summary>
        private static decimal Kwota(DataRow r, string kolumna) { return r.IsNull(kolumna) ? 0m : Convert.ToDecimal(r[kolumna]); }

        /// <summary>Wartość wiersza sum wg miary ewidencyjnej składnika i waluty sumowania.</summary>
        private static decimal Wartosc(DataRow r, char miaraEw, char walutaSumowania)
        {
            // Any measure other than 'W' uses WartoscLP, whatever the summing currency is.
            if (miaraEw != 'W') return Kwota(r, "WartoscLP");
            // For measure 'W', currency 'B' picks the balance value and every other currency code
            // picks the value in the list currency.
            return walutaSumowania == 'B' ? Kwota(r, "WartoscBilansowa") : Kwota(r, "WartoscWalutyLP");
        }

        /// <summary>Suma jednego składnika (SS).</summary>
        private static decimal SumaSkladnika(Zakres z, string kodSkl, char walutaSumowania)
        {
            // The measure is looked up once, because every row returned below belongs to this one
            // code.
            char miaraEw = XSlSkPl.DajRodzajMiaryEw(kodSkl);
            decimal suma = 0;
            // Kod adds the code condition to z itself, so the grouped query returns at most one
            // row. When no row is returned, the sum stays 0.
            foreach (DataRow r in z.Kod(kodSkl).SumyKodow().Rows)
                suma += Wartosc(r, miaraEw, walutaSumowania);
            return suma;
        }

        /// <summary>Suma składników należących do klucza (SK); składniki klucza "0000003" o mierze 'W' z minusem.</summary>
        private static decimal SumaKlucza(Zakres z, string kodKlucza, char walutaSumowania)
        {
            // Maps each component code of the key to its evidential measure. Codes missing from
            // this map are skipped below.
            Dictionary<string, char> kody = KPOpisKlZal.DajKodySkladnikowDlaKlZalWrazZMiaraEwid(kodKlucza);
            // Codes of key "0000003", used here only to flip the sign of 'W' components.
            List<string> ujemne = new List<string>(KPOpisKlZal.DajKodySkladnikowDlaKlZal("0000003"));
            decimal suma = 0;
            // The query is not limited by code. All components of the range are fetched and then
            // checked against the key here.
            foreach (DataRow r in z.SumyKodow().Rows)
            {
                char miaraEw;
                string kod = Convert.ToString(r["KodSkPl"]);
                if (!kody.TryGetValue(kod, out miaraEw)) continue;
                // A 'W' component that also belongs to "0000003" is subtracted. Example: key codes
                // A ('W', 100 as balance value, with 'B') and B (other measure, WartoscLP 40),
                // with A in "0000003", give -100 + 40 = -60.
                suma += Wartosc(r, miaraEw, walutaSumowania) * (miaraEw == 'W' && ujemne.Contains(kod) ? -1 : 1);
            }
            return suma;
        }

        /// <summary>Suma godzin absencji składników należących do klucza (SKA).</summary>
        private static decimal SumaGodzinKlucza(Zakres z, string kodKlucza)
        {
            // The measures in the map are not used here; only membership in the key matters.
            Dictionary<string, char> kody = KPOpisKlZal.DajKodySkladnikowDlaKlZalWrazZMiaraEwid(kodKlucza);
            decimal suma = 0;
            // Hours are added with no sign rule and no choice of currency.
            foreach (DataRow r in z.SumyKodow().Rows)
                if (kody.ContainsKey(Convert.ToString(r["KodSkPl"])))
                    suma += Kwota(r, "GodzRobAbsencji");
            return suma;
        }

        /// <summary>Suma wartości bilansowych składników rodzaju przychodu (SP); pusty kod - wszystkie rodzaje przychodu rejestru.</summary>
        private static decimal SumaPrzychodu(Zakres z, char rejestr, string kodPrzych)
        {
            List<string> kodyPrzych = new List<string>();
            // A given code limits the sum to that one revenue type.
            if (!string.IsNullOrEmpty(kodPrzych))
                kodyPrzych.Add(kodPrzych);
            else
            {
                // For an empty code, all revenue types of the register are collected. A null table
                // leaves the list empty, and the result is then 0.
                DataTable t = KPSlRodzPrzy.DajObiektyDlaRejestruTypPodatkuZ(rejestr.ToString());
                if (t != null)
                    foreach (DataRow r in t.Rows)
                        kodyPrzych.Add(KPSlRodzPrzy.DataRow2KPSlRodzPrzy(r).kodPrzych);
            }
            // Collects the component codes of all gathered revenue types. A code listed under
            // several types still counts only once per row, because each row is checked only with
            // Contains.
            List<string> kody = new List<string>();
            foreach (string kp in kodyPrzych)
                foreach (KodOpis ko in XSlSkPl.DajSkladnikiDlaKodPrzych(kp))
                    kody.Add(ko.Kod);
            decimal suma = 0;
            // This always uses the balance value, whatever the component's measure is, which is
            // why SP methods take no summing currency.
            foreach (DataRow r in z.SumyKodow().Rows)
                if (kody.Contains(Convert.ToString(r["KodSkPl"])))
                    suma += Kwota(r, "WartoscBilansowa");
            return suma;
        }

        #region SS - składnik
        /// <summary>
        /// The whole list of the person for one component, with no filter on PodstDodat or on the
        /// contract.
        /// </summary>
        public static decimal SumujSkladnikZJednejListy_SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodSkl, char walutaSumowania)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy), kodSkl, walutaSumowania); }

        /// <summary>
        /// The same list, narrowed to one PodstDodat value.
        /// </summary>
        public static decimal SumujSkladnikZJednejListy_SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodSkl, char walutaSumowania, char podstDodat)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy).PodstDodat(podstDodat), kodSkl, walutaSumowania); }

        /// <summary>
        /// Adds the payout contract number on top of PodstDodat. Unlike the SK_LP variant, it is
        /// applied even when the number is empty.
        /// </summary>
        public static decimal SumujSkladnikZJednejListy_SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodSkl, char walutaSumowania, char podstDodat, string nrUmowyWyplaty)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy).PodstDodat(podstDodat).Dodaj("s.NrUmowyWyplaty=", nrUmowyWyplaty, DbType.AnsiString), kodSkl, walutaSumowania); }

        /// <summary>
        /// A calendar month by payout date. A null list number keeps every list of that month.
        /// </summary>
        public static decimal SumujSkladnikZMcaKal_SS_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, int? nrListyDoPominiecia)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac).BezListy(nrListyDoPominiecia), kodSkl, walutaSumowania); }

        /// <summary>Suma składnika z miesiąca kalendarzowego o opisie pozycji.</summary>
        public static decimal SumujSkladnikZMcaKal_SSO_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, string opisPozycji)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac).Dodaj("s.OpisPzycji=", opisPozycji, DbType.AnsiString), kodSkl, walutaSumowania); }

        /// <summary>
        /// The int argument always excludes that list number.
        /// </summary>
        public static decimal SumujSkladnikZMcaObrach_SS_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, int pListaDoPominiecia)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac).BezListy(pListaDoPominiecia), kodSkl, walutaSumowania); }

        /// <summary>
        /// The same as above, further narrowed to one PodstDodat value.
        /// </summary>
        public static decimal SumujSkladnikZMcaObrach_SS_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, int pListaDoPominiecia, char podstDodat)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac).BezListy(pListaDoPominiecia).PodstDodat(podstDodat), kodSkl, walutaSumowania); }

        /// <summary>
        /// The month due comes from RokNalezny and McNalezny, not from the accounting month.
        /// </summary>
        public static decimal SumujSkladnikZMcaNal_SS_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, int? nrListyDoPominiecia)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacNal(rokMiesiac).BezListy(nrListyDoPominiecia), kodSkl, walutaSumowania); }

        /// <summary>
        /// The month due narrowed to PodstDodat, with no list excluded.
        /// </summary>
        public static decimal SumujSkladnikZMcaNal_SS_MN1(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl, char walutaSumowania, char pPodstDodat)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).MiesiacNal(rokMiesiac).PodstDodat(pPodstDodat), kodSkl, walutaSumowania); }

        /// <summary>
        /// Every list whose payout date falls in the given calendar year.
        /// </summary>
        public static decimal SumujSkladnikZRokuKal_SS_RK(int nrEwid, char rejestr, int rok, string kodSkl, char walutaSumowania)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).RokKal(rok), kodSkl, walutaSumowania); }

        /// <summary>
        /// All months of the accounting year RokObrach.
        /// </summary>
        public static decimal SumujSkladnikZRokuObrach_SS_RO(int nrEwid, char rejestr, int rok, string kodSkl, char walutaSumowania)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).RokObrach(rok), kodSkl, walutaSumowania); }

        /// <summary>
        /// All items whose year due equals rok.
        /// </summary>
        public static decimal SumujSkladnikZRokuNal_SS_RN(int nrEwid, char rejestr, int rok, string kodSkl, char walutaSumowania)
        { return SumaSkladnika(new Zakres(nrEwid, rejestr).RokNal(rok), kodSkl, walutaSumowania); }
        #endregion

        #region SK - składniki klucza
        public static decimal SumujSkladnikNalDoKluczaListy_SK_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodKlucza, char walutaSumowania, string pnrumowyWyplaty)
        {
            Zakres z = new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy);
            // The contract condition is added only for a non-empty number, so null or "" sums the
            // whole list.
            if (!string.IsNullOrEmpty(pnrumowyWyplaty)) z.Dodaj("s.NrUmowyWyplaty=", pnrumowyWyplaty, DbType.AnsiString);
            return SumaKlucza(z, kodKlucza, walutaSumowania);
        }

        /// <summary>
        /// Key components of one list, limited to one PodstDodat value.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaListy_SK_LP_PodstDodat(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodKlucza, char walutaSumowania, char pPodstDodat)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy).PodstDodat(pPodstDodat), kodKlucza, walutaSumowania); }

        public static decimal SumujSkladnikNalDoKluczaZMcaKal_SK_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, int? nrListyDoPominiecia)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac).BezListy(nrListyDoPominiecia), kodKlucza, walutaSumowania); }

        /// <summary>
        /// The order of these conditions changes only the placeholder numbers, not the rows
        /// selected.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZMcaKalPodstDodat_SK_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, char podstDodat, int? nrListyDoPominiecia)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac).PodstDodat(podstDodat).BezListy(nrListyDoPominiecia), kodKlucza, walutaSumowania); }

        /// <summary>Suma klucza z miesiąca obrachunku bez listy i bez pozycji o opisie (null - bez pomijania pozycji).</summary>
        public static decimal SumujSkladnikNalDoKluczaZMcaObrach_SK_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, int? pNrListyDoPominiecia, string pOpisPozycjiDoPomieniecia)
        { return SumaKlucza(BezOpisu(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac).BezListy(pNrListyDoPominiecia), pOpisPozycjiDoPomieniecia), kodKlucza, walutaSumowania); }

        /// <summary>
        /// Here the list number is not nullable, so a list is always excluded, and PodstDodat
        /// narrows the range further.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZMcaObrach_SK_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, int pNrListyDoPominiecia, string pOpisPozycjiDoPomieniecia, char podstDodat)
        { return SumaKlucza(BezOpisu(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac).BezListy(pNrListyDoPominiecia).PodstDodat(podstDodat), pOpisPozycjiDoPomieniecia), kodKlucza, walutaSumowania); }

        private static Zakres BezOpisu(Zakres z, string opis)
        {
            // Null means no description filter at all.
            if (opis == null) return z;
            // coalesce makes a null description compare as ''. With opis "X", items with a null
            // description stay in; with opis "", they are dropped along with the empty ones.
            return z.Dodaj("coalesce(s.OpisPzycji, '')<>", opis, DbType.AnsiString);
        }

        /// <summary>
        /// The month due, with an optional excluded list.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZMcaNal_SK_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, int? nrListyDoPominiecia)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).MiesiacNal(rokMiesiac).BezListy(nrListyDoPominiecia), kodKlucza, walutaSumowania); }

        /// <summary>
        /// An overload that filters on PodstDodat instead of excluding a list.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZMcaNal_SK_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, char walutaSumowania, char podstDodat)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).MiesiacNal(rokMiesiac).PodstDodat(podstDodat), kodKlucza, walutaSumowania); }

        public static decimal SumujSkladnikNalDoKluczaZRokuKal_SK_RK(int nrEwid, char rejestr, int rok, string kodKlucza, char walutaSumowania)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).RokKal(rok), kodKlucza, walutaSumowania); }

        /// <summary>
        /// Filters the whole accounting year RokObrach, not a single month.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZRokuObrach_SK_MO(int nrEwid, char rejestr, int rok, string kodKlucza, char walutaSumowania)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).RokObrach(rok), kodKlucza, walutaSumowania); }

        /// <summary>
        /// All items whose year due equals rok.
        /// </summary>
        public static decimal SumujSkladnikNalDoKluczaZRokuNal_SK_RN(int nrEwid, char rejestr, int rok, string kodKlucza, char walutaSumowania)
        { return SumaKlucza(new Zakres(nrEwid, rejestr).RokNal(rok), kodKlucza, walutaSumowania); }
        #endregion

        #region SKA - godziny absencji składników klucza
        /// <summary>
        /// Absence hours of key components on one list.
        /// </summary>
        public static decimal SumujGodzinyAbsNalDoKluczaListy_SKA_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodKlucza)
        { return SumaGodzinKlucza(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy), kodKlucza); }

        /// <summary>
        /// Accounting month, with an optional excluded list.
        /// </summary>
        public static decimal SumujGodzinyAbsNalDoKluczaZMcaObrach_SKA_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, int? nrListyDoPominiecia)
        { return SumaGodzinKlucza(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac).BezListy(nrListyDoPominiecia), kodKlucza); }

        /// <summary>
        /// Calendar month by payout date, with an optional excluded list.
        /// </summary>
        public static decimal SumujGodzinyAbsNalDoKluczaZMcaKal_SKA_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, int? nrListyDoPominiecia)
        { return SumaGodzinKlucza(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac).BezListy(nrListyDoPominiecia), kodKlucza); }

        /// <summary>
        /// Month due, with an optional excluded list.
        /// </summary>
        public static decimal SumujGodzinyAbsNalDoKluczaZMcaNal_SKA_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza, int? nrListyDoPominiecia)
        { return SumaGodzinKlucza(new Zakres(nrEwid, rejestr).MiesiacNal(rokMiesiac).BezListy(nrListyDoPominiecia), kodKlucza); }
        #endregion

        #region SP - składniki rodzaju przychodu
        /// <summary>
        /// rejestr is used twice: in the range, and to list the register's revenue types when
        /// kodPrzych is empty.
        /// </summary>
        public static decimal SumujSkladnikZJednejListyKodPrzych_SP_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodPrzych)
        { return SumaPrzychodu(new Zakres(nrEwid, rejestr).Lista(rokMiesiac, nrListy), rejestr, kodPrzych); }

        /// <summary>
        /// SP ranges have no list exclusion, so every list in the period counts.
        /// </summary>
        public static decimal SumujSkladnikKodPrzychZMcaKal_SP_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodPrzych)
        { return SumaPrzychodu(new Zakres(nrEwid, rejestr).MiesiacKal(rokMiesiac), rejestr, kodPrzych); }

        /// <summary>
        /// Accounting month of the person, with all of its lists.
        /// </summary>
        public static decimal SumujSkladnikKodPrzychZMcaObrach_SP_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodPrzych)
        { return SumaPrzychodu(new Zakres(nrEwid, rejestr).MiesiacObrach(rokMiesiac), rejestr, kodPrzych); }

        /// <summary>
        /// Calendar year by the payout dates of the joined register rows.
        /// </summary>
        public static decimal SumujSkladnikKodPrzychZRokuKal_SP_RK(int nrEwid, char rejestr, int rok, string kodPrzych)
        { return SumaPrzychodu(new Zakres(nrEwid, rejestr).RokKal(rok), rejestr, kodPrzych); }

        /// <summary>
        /// Whole accounting year; the values are balance values, as for every SP sum.
        /// </summary>
        public static decimal SumujSkladnikKodPrzychZRokuObrach_SP_RO(int nrEwid, char rejestr, int rok, string kodPrzych)
        { return SumaPrzychodu(new Zakres(nrEwid, rejestr).RokObrach(rok), rejestr, kodPrzych); }
        #endregion
    }
}
