// Część klasy dziedzinowej KPWyplatySkladniki: zapytania o składniki list płac, których brakowało
// w częściach (wywołania list płac CntrlListaPlac*.cs i okresów obrachunkowych). Numer umowy wypłaty
// pusty lub null - składnik każdej umowy osoby.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Typy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        private const string KolumnySkladnika = "OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, NrUmowy, PodstDodat, KodSkPl, OpisPzycji, WartoscLP, NrAbsencji, NrZasilku, OkresAbsOd, OkresAbsDo, RokNalezny, McNalezny, KwartalNalezny, SyWaluty, KursDoWalutyBilansowej, WartoscBilansowa, KursDoWalutyLP, WartoscWalutyLP, SymbDokPlac, NrDokumZrodlo, PochodzenieEtap, KolejnoscObliczania, KolejnoscPotracania, IloscDniPracy, DniRobAbsencji, GodzRobAbsencji, IndeksK, Oper, DataCzas";

        /// <summary>Warunek listy płac (okres, rejestr, rok i miesiąc obrachunku, numer) jako zakres s.*.</summary>
        private static Zakres NaLiscie(int okresO, char rejestr, int rok, int mies, int nrListy)
        {
            Zakres z = new Zakres();
            return z.Dodaj("s.OkresO=", okresO, DbType.Int32).Dodaj("s.RejestrLP=", rejestr, DbType.AnsiStringFixedLength).Dodaj("s.RokObrach=", rok, DbType.Int32).Dodaj("s.McObrach=", mies, DbType.Int32).Dodaj("s.NrListy=", nrListy, DbType.Int32);
        }

        private static Zakres Umowa(Zakres z, string nrUmowyWyplaty)
        {
            return string.IsNullOrEmpty(nrUmowyWyplaty) ? z : z.Dodaj("s.NrUmowyWyplaty=", nrUmowyWyplaty, DbType.AnsiString);
        }

        private static string SelectWierszy(Zakres z, string porzadek)
        {
            return "select s." + KolumnySkladnika.Replace(", ", ", s.") + " from KPWyplatySkladniki s where " + z.Sql + " order by " + porzadek;
        }

        private static DataTable Wiersze(Zakres z, string porzadek)
        {
            return baza.PolDajDT_DA(SelectWierszy(z, porzadek), z.parametry.ToArray());
        }

        /// <summary>Wypełnia tabelę wierszami składników: tabelę zbioru danych (typowaną) przez PolDajDS_DA, inną - przez Merge.</summary>
        private static void Wypelnij(Zakres z, string porzadek, DataTable dt)
        {
            Wypelnij(SelectWierszy(z, porzadek), z, dt);
        }

        private static void Wypelnij(string sql, Zakres z, DataTable dt)
        {
            if (dt.DataSet != null)
                baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, z.parametry.ToArray());
            else
                dt.Merge(baza.PolDajDT_DA(sql, z.parametry.ToArray()));
        }

        private static bool Istnieje(Zakres z)
        {
            return baza.PolDajInt("select count(*) from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray()) > 0;
        }

        /// <summary>Czy osoba ma składnik na liście (dla umowy wypłaty).</summary>
        public static bool CzyIstnieje(int okresO, char rejestr, int rok, int mies, int nrListy, int nrEwid, string nrUmowyWyplaty, string kodSkPl)
        {
            return Istnieje(Umowa(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32), nrUmowyWyplaty).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString));
        }

        /// <summary>Czy osoba ma na liście składniki o podstawie/dodatku.</summary>
        public static bool CzyIstniejeNrEwidNaLiscie(int okresO, char rejestr, int rok, int mies, int nrListy, char podstDodat, int nrEwid)
        {
            return Istnieje(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.PodstDodat=", podstDodat, DbType.AnsiStringFixedLength).Dodaj("s.NrEwid=", nrEwid, DbType.Int32));
        }

        /// <summary>Czy składnik jest na liście płac (u dowolnej osoby).</summary>
        public static bool CzyIstniejeWyplataSklanika(int okresO, char rejestr, RokMiesiac rm, int nrListy, string kodSkPl)
        {
            return Istnieje(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString));
        }

        /// <summary>Czy osoba ma na liście składnik o indeksie kosztów (bez absencji).</summary>
        public static bool CzyIstniejeZNrEwidKodSkladnikaIndeksK(int okresO, char rejestr, int rok, int mies, int nrListy, int nrEwid, string kodSkPl, int indeksK, string nrUmowyWyplaty)
        {
            return Istnieje(Umowa(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString).Dodaj("s.IndeksK=", indeksK, DbType.Int32), nrUmowyWyplaty));
        }

        /// <summary>Czy osoba ma na liście składnik absencji (numer i początek okresu absencji) o indeksie kosztów.</summary>
        public static bool CzyIstniejeZNrEwidKodSkladnikaNrAbsencjiIndeksK(int okresO, char rejestr, int rok, int mies, int nrListy, int nrEwid, string kodSkPl, int nrAbsencji, int indeksK, string nrUmowyWyplaty, DateTime okresAbsOd)
        {
            return Istnieje(Umowa(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString).Dodaj("s.NrAbsencji=", nrAbsencji, DbType.Int32).Dodaj("s.IndeksK=", indeksK, DbType.Int32).Dodaj("s.OkresAbsOd=", okresAbsOd, DbType.DateTime), nrUmowyWyplaty));
        }

        /// <summary>Pierwszy (wg pozycji) składnik osoby na liście; brak - null.</summary>
        public static KPWyplatySkladniki DajObiektDlaSkladnika(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string kodSkPl, string nrUmowyWyplaty)
        {
            DataTable dt = Wiersze(Umowa(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString), nrUmowyWyplaty), "s.IdPozycjiLP");
            return dt.Rows.Count == 0 ? null : DataRow2KPWyplatySkladniki(dt.Rows[0]);
        }

        /// <summary>Wszystkie pozycje składnika osoby na liście; brak - null.</summary>
        public static KPWyplatySkladniki[] DajObiektyDlaSkladnika(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string kodSkPl)
        {
            return Obiekty(Wiersze(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString), "s.IdPozycjiLP"));
        }

        /// <summary>Wszystkie pozycje składnika na liście (wszystkich osób); brak - null.</summary>
        public static KPWyplatySkladniki[] DajObiektyDlaSkladnika(int okresO, char rejestr, RokMiesiac rm, int nrListy, string kodSkPl)
        {
            return Obiekty(Wiersze(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString), "s.NrEwid, s.IdPozycjiLP"));
        }

        private static KPWyplatySkladniki[] Obiekty(DataTable dt)
        {
            if (dt.Rows.Count == 0) return null;
            List<KPWyplatySkladniki> w = new List<KPWyplatySkladniki>();
            foreach (DataRow r in dt.Rows) w.Add(DataRow2KPWyplatySkladniki(r));
            return w.ToArray();
        }

        /// <summary>Dopisuje składnik jako następną pozycję listy (DopiszAutoLP).</summary>
        public bool Dopisz()
        {
            DopiszAutoLP();
            return true;
        }

        /// <summary>Składniki osoby na liście, wg pozycji.</summary>
        public static DataTable DajWierszeOkresRejestrRokMiesNrEwidNrListy(int okresO, char rejestr, int rok, int mies, int nrEwid, int nrListy)
        {
            return Wiersze(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32), "s.IdPozycjiLP");
        }

        /// <summary>Składniki osoby na liście dla umowy wypłaty, wg pozycji.</summary>
        public static DataTable DajWierszeOkresRejestrRokMiesNrEwidNrListyNrUmowu(int okresO, char rejestr, int rok, int mies, int nrEwid, int nrListy, string nrUmowyWyplaty)
        {
            return Wiersze(Umowa(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32), nrUmowyWyplaty), "s.IdPozycjiLP");
        }

        /// <summary>Składniki osoby na liście dla typu i numeru umowy wypłaty, wg pozycji.</summary>
        public static DataTable DajWierszeOkresRejestrRokMiesNrEwidNrListyTypUmowyNrUmowu(int okresO, char rejestr, int rok, int mies, int nrEwid, int nrListy, char typUmowy, string nrUmowyWyplaty)
        {
            return Wiersze(Umowa(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.TypUmowy=", typUmowy, DbType.AnsiStringFixedLength), nrUmowyWyplaty), "s.IdPozycjiLP");
        }

        /// <summary>Składniki osoby na liście o kolejności potrącania, wg pozycji.</summary>
        public static DataTable DajWierszeOkresRejestrRokMiesNrEwidNrListyKolejnoscPotrac(int okresO, char rejestr, int rok, int mies, int nrEwid, int nrListy, int kolejnoscPotracania)
        {
            return Wiersze(NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KolejnoscPotracania=", kolejnoscPotracania, DbType.Int32), "s.IdPozycjiLP");
        }

        /// <summary>Składniki listy do tabeli KPWyplatySkladniki zbioru danych.</summary>
        public static DataSet DajRejestrOkresRokMiesNrListy(int okresO, char rejestr, int rok, int mies, int nrListy, DataSet ds)
        {
            return DajWszystkoOkresORokMiesRejestrLPNrListy(ds, okresO, rok, mies, rejestr, nrListy);
        }

        /// <summary>Suma składnika osoby na liście (WartoscLP); brak - 0.</summary>
        public static decimal DajWartoscSkladnikaKorekty(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string kodSkPl)
        {
            decimal suma = 0;
            foreach (DataRow r in Wiersze(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString), "s.IdPozycjiLP").Rows)
                suma += Kwota(r, "WartoscLP");
            return suma;
        }

        /// <summary>Najwyższy etap pochodzenia składników listy (osoby, gdy podana); brak składników - null.</summary>
        public static string DajMaksymalnyEtapDlaRejestru(int okresO, char rejestr, RokMiesiac rm, int nrListy, int? nrEwid)
        {
            Zakres z = NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy);
            if (nrEwid.HasValue) z.Dodaj("s.NrEwid=", nrEwid.Value, DbType.Int32);
            DataTable dt = baza.PolDajDT_DA("select max(s.PochodzenieEtap) from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? null : Convert.ToString(dt.Rows[0][0]).Trim();
        }

        /// <summary>Najwyższy etap pochodzenia składników osoby i umowy wypłaty na liście; brak - null.</summary>
        public static string DajMaksymalnyEtapDlaRejestruOsoby(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        {
            Zakres z = Umowa(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32), nrUmowyWyplaty);
            DataTable dt = baza.PolDajDT_DA("select max(s.PochodzenieEtap) from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
            return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? null : Convert.ToString(dt.Rows[0][0]).Trim();
        }

        /// <summary>Usuwa wszystkie pozycje składnika z listy płac.</summary>
        public static void UsunSkladnikZListyPlac(int okresO, char rejestr, RokMiesiac rm, int nrListy, string kodSkPl)
        {
            Zakres z = NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString);
            baza.PolBezW("delete s from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
        }

        /// <summary>Usuwa wszystkie składniki listy płac.</summary>
        public static void UsunWszystkieSkladnikiListyPlac(int? okresO, char? rejestr, RokMiesiac rm, int? nrListy)
        {
            Zakres z = NaLiscie(okresO.Value, rejestr.Value, rm.Rok, rm.Miesiac, nrListy.Value);
            baza.PolBezW("delete s from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
        }

        /// <summary>Ustawia rok, miesiąc i kwartał należny wszystkim pozycjom składnika na liście.</summary>
        public static void ZmienRokMcKwartalNaleznyDlaSkladnika(int okresO, char rejestr, RokMiesiac rm, int nrListy, string kodSkPl, int rokNal, int mcNal, int kwartalNal)
        {
            Zakres z = NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString);
            string sql = "update KPWyplatySkladniki s set s.RokNalezny=@" + z.Parametr(rokNal, DbType.Int32) + ", s.McNalezny=@" + z.Parametr(mcNal, DbType.Int32) + ", s.KwartalNalezny=@" + z.Parametr(kwartalNal, DbType.Int32);
            baza.PolBezW(sql + " where " + z.Sql, z.parametry.ToArray());
        }

        /// <summary>Osoby (NrEwid) i daty wypłaty list miesiąca obrachunku, na których jest składnik.</summary>
        public static DataSet DajUnikalneNrEwidIDatayWyplatyDlaRokMiesKodSkl(DataSet ds, int rok, int mies, string kodSkPl)
        {
            baza.PolDajDS_DA("select distinct s.NrEwid, r.DataWyplaty from KPWyplatySkladniki s join KPWyplatyRejestr r on r.OkresO=s.OkresO AND r.RejestrLP=s.RejestrLP AND r.RokObrach=s.RokObrach AND r.McObrach=s.McObrach AND r.NrListy=s.NrListy where s.RokObrach=@0 AND s.McObrach=@1 AND s.KodSkPl=@2 AND r.DataWyplaty IS NOT NULL",
                "KPWyplatySkladniki", ds, Razem(P(rok, DbType.Int32), P(mies, DbType.Int32), P(kodSkPl, DbType.AnsiString)));
            return ds;
        }

        /// <summary>Jak DajUnikalneNrEwidIDatayWyplatyDlaRokMiesKodSkl, dla miesiąca wypłaty list (raport RCA).</summary>
        public static DataSet DajUnikalneNrEwidIDatayWyplatyDlaRokMiesKodSkl_RCA(DataSet ds, int rok, int mies, string kodSkPl)
        {
            baza.PolDajDS_DA("select distinct s.NrEwid, r.DataWyplaty from KPWyplatySkladniki s join KPWyplatyRejestr r on r.OkresO=s.OkresO AND r.RejestrLP=s.RejestrLP AND r.RokObrach=s.RokObrach AND r.McObrach=s.McObrach AND r.NrListy=s.NrListy where Year(r.DataWyplaty)=@0 AND Month(r.DataWyplaty)=@1 AND s.KodSkPl=@2",
                "KPWyplatySkladniki", ds, Razem(P(rok, DbType.Int32), P(mies, DbType.Int32), P(kodSkPl, DbType.AnsiString)));
            return ds;
        }

        /// <summary>Okresy należne (rok, miesiąc, kwartał) pozycji składnika na liście.</summary>
        public static OkresNaleznyRokMiesiacKwartal[] DajOkresyNaleznySkladnikaNaLiscie(int okresO, char rejestr, int rok, int mies, int nrListy, string kodSkPl)
        {
            Zakres z = NaLiscie(okresO, rejestr, rok, mies, nrListy).Dodaj("s.KodSkPl=", kodSkPl, DbType.AnsiString);
            DataTable dt = baza.PolDajDT_DA("select distinct s.RokNalezny, s.McNalezny, s.KwartalNalezny from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
            List<OkresNaleznyRokMiesiacKwartal> w = new List<OkresNaleznyRokMiesiacKwartal>();
            foreach (DataRow r in dt.Rows)
                w.Add(new OkresNaleznyRokMiesiacKwartal { Rok = r.IsNull(0) ? rok : Convert.ToInt32(r[0]), Miesiac = r.IsNull(1) ? (int?)null : Convert.ToInt32(r[1]), Kwartal = r.IsNull(2) ? (int?)null : Convert.ToInt32(r[2]) });
            return w.ToArray();
        }
            /// <summary>Warunek "kolumna IN (...)" z parametrami; pusta lista - warunek fałszywy.</summary>
        private static Zakres WZbiorze(Zakres z, string kolumna, IEnumerable<string> wartosci)
        {
            List<string> w = new List<string>();
            foreach (string k in wartosci) w.Add("@" + z.Parametr(k, DbType.AnsiString));
            return z.Warunek(w.Count == 0 ? "1=0" : kolumna + " IN (" + string.Join(", ", w.ToArray()) + ")");
        }

        private static void Usun(Zakres z)
        {
            baza.PolBezW("delete s from KPWyplatySkladniki s where " + z.Sql, z.parametry.ToArray());
        }

        private static void WycofajEtap(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty, string wzorzecEtapu)
        {
            Usun(Umowa(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32), nrUmowyWyplaty).Dodaj("s.PochodzenieEtap like ", wzorzecEtapu, DbType.AnsiString));
        }

        /// <summary>Usuwa składniki osoby z etapów 0x (wprowadzone przez operatora).</summary>
        public static void WycofajEtapListyPlac0x(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        { WycofajEtap(okresO, rejestr, rm, nrListy, nrEwid, nrUmowyWyplaty, "0%"); }

        /// <summary>Usuwa składniki osoby z etapu 10 (generowanie).</summary>
        public static void WycofajEtapListyPlac10(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        { WycofajEtap(okresO, rejestr, rm, nrListy, nrEwid, nrUmowyWyplaty, "10"); }

        /// <summary>Usuwa składniki osoby z etapów 1x.</summary>
        public static void WycofajEtapListyPlac1x(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        { WycofajEtap(okresO, rejestr, rm, nrListy, nrEwid, nrUmowyWyplaty, "1%"); }

        /// <summary>Usuwa składniki osoby z etapów 2x (obliczenie).</summary>
        public static void WycofajEtapListyPlac2x(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        { WycofajEtap(okresO, rejestr, rm, nrListy, nrEwid, nrUmowyWyplaty, "2%"); }

        /// <summary>Usuwa składniki osoby z etapów 3x.</summary>
        public static void WycofajEtapListyPlac3x(int okresO, char rejestr, RokMiesiac rm, int nrListy, int nrEwid, string nrUmowyWyplaty)
        { WycofajEtap(okresO, rejestr, rm, nrListy, nrEwid, nrUmowyWyplaty, "3%"); }

        /// <summary>Usuwa składniki osoby (podstawa/dodatek) o kodach z listy, które dopisał etap.</summary>
        public static void UsunListeSkladnikowZEtapu(int nrEwid, int okresO, char rejestr, RokMiesiac rm, int nrListy, char podstDodat, string etap, string[] kodySkladnikow)
        {
            if (kodySkladnikow == null || kodySkladnikow.Length == 0) return;
            Usun(WZbiorze(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).PodstDodat(podstDodat).Dodaj("s.PochodzenieEtap=", etap, DbType.AnsiString), "s.KodSkPl", kodySkladnikow));
        }

        /// <summary>Wartość składnika wg miary ewidencyjnej (W - w walucie: bilansowa 'B' albo listy) dla kwot okna edycji osoby.</summary>
        private static string WartoscWgMiary(char walutaSumowania)
        {
            return "case when k.RodzajMiaryEw='W' then s." + (walutaSumowania == 'B' ? "WartoscBilansowa" : "WartoscWalutyLP") + " else s.WartoscLP end";
        }

        /// <summary>Wartość składnika, gdy należy on do klucza zaliczania (2 brutto, 3 potrącenia, 4 dodatki; null - do żadnego z nich: inne).</summary>
        private static string WKluczu(string klucz, string wartosc)
        {
            string wKluczu = "exists (select 1 from KPOpisKlZal z where z.KodSkl=s.KodSkPl AND z.KodKlucza{0})";
            return "case when " + (klucz == null ? "not " + string.Format(wKluczu, " in ('0000002', '0000003', '0000004')") : string.Format(wKluczu, "='" + klucz + "'")) + " then " + wartosc + " end";
        }

        /// <summary>Składniki osoby z umowy wypłaty na liście (okno edycji osoby listy), wg kolejności obliczania: ze słownikiem
        /// składnika (SySlowSkPl, nazwa) i kwotami do sum okna (Sql*: w walucie sumowania, Sql*Wyplaty: w walucie listy).</summary>
        public static void DajSkladnikiDoWprowadzaniaDanychDoLP(int okresO, char rejestr, int nrEwid, RokMiesiac rm, int nrListy, string nrUmowyWyplaty, char typUmowy, char walutaSumowania, DataTable dt)
        {
            Zakres z = Umowa(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.NrEwid=", nrEwid, DbType.Int32).Dodaj("s.TypUmowy=", typUmowy, DbType.AnsiStringFixedLength), nrUmowyWyplaty);
            string w = WartoscWgMiary(walutaSumowania), wl = WartoscWgMiary('W');
            string sql = "select s." + KolumnySkladnika.Replace(", ", ", s.") + ", coalesce(k.SySlowSkPl, '') as SySlowSkPl, k.NazwaSkr as XSlSkPlNazwaSkr, "
                + WKluczu("0000002", w) + " as SqlBrutto, " + WKluczu("0000003", w) + " as SqlPotracenia, " + WKluczu("0000004", w) + " as SqlDodatki, " + WKluczu(null, w) + " as SqlInne, "
                + WKluczu("0000002", wl) + " as SqlBruttoWyplaty, " + WKluczu("0000003", wl) + " as SqlPotraceniaWyplaty, " + WKluczu("0000004", wl) + " as SqlDodatkiWyplaty"
                + " from KPWyplatySkladniki s left join XSlSkPl k on k.KodSkl=s.KodSkPl where " + z.Sql + " order by s.KolejnoscObliczania, s.IdPozycjiLP";
            if (dt.DataSet != null) baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, z.parametry.ToArray());
            else dt.Merge(baza.PolDajDT_DA(sql, z.parametry.ToArray()));
        }

        private static Zakres Dokument(int okresO, char rejestr, RokMiesiac rm, int nrListy, string syDok, string nrDokZrodlo)
        {
            return NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy).Dodaj("s.SymbDokPlac=", syDok, DbType.AnsiString).Dodaj("s.NrDokumZrodlo=", nrDokZrodlo, DbType.AnsiString);
        }

        /// <summary>Składniki listy z dokumentu źródłowego (symbol i numer dokumentu).</summary>
        public static void DajSkladnikiCalyDokument(int okresO, char rejestr, RokMiesiac rm, int nrListy, string syDok, string nrDokZrodlo, DataTable dt)
        {
            Wypelnij(Dokument(okresO, rejestr, rm, nrListy, syDok, nrDokZrodlo), "s.NrEwid, s.IdPozycjiLP", dt);
        }

        /// <summary>Sumy WartoscLP składników dokumentu źródłowego na liście, wg kodu składnika.</summary>
        public static Dictionary<string, decimal> DajSumeOgolemDokumentuListyPlac(int okresO, char rejestr, RokMiesiac rm, int nrListy, string syDok, string nrDokZrodlo)
        {
            Zakres z = Dokument(okresO, rejestr, rm, nrListy, syDok, nrDokZrodlo);
            Dictionary<string, decimal> w = new Dictionary<string, decimal>();
            foreach (DataRow r in baza.PolDajDT_DA("select s.KodSkPl, sum(s.WartoscLP) from KPWyplatySkladniki s where " + z.Sql + " group by s.KodSkPl", z.parametry.ToArray()).Rows)
                w[Convert.ToString(r[0]).Trim()] = r.IsNull(1) ? 0m : Convert.ToDecimal(r[1]);
            return w;
        }

        /// <summary>Składniki listy o kodach z zestawu, z nazwiskiem i imieniem osoby i nazwą skróconą składnika.</summary>
        public static void DajSkladnikiZZestawu(int okresO, char rejestr, RokMiesiac rm, int nrListy, string[] kodySkladnikow, DataTable dt)
        {
            Zakres z = WZbiorze(NaLiscie(okresO, rejestr, rm.Rok, rm.Miesiac, nrListy), "s.KodSkPl", kodySkladnikow ?? new string[0]);
            Wypelnij(SelectWierszy(z, "s.NrEwid, s.IdPozycjiLP").Replace(" from KPWyplatySkladniki s where ",
                ", coalesce(concat(x.Nazwisko, ' ', x.Imie1), '') as XKOPNazwiskoImie, coalesce(k.NazwaSkr, '') as XSlSkPlNazwaSkr"
                + " from KPWyplatySkladniki s left join XKOP x on x.SySlow='XKP' AND x.NrEwid=s.NrEwid left join XSlSkPl k on k.KodSkl=s.KodSkPl where "), z, dt);
        }

        /// <summary>Pozycja listy płac o kluczu (okres, rejestr, rok i miesiąc, numer listy, identyfikator pozycji); null, gdy jej nie ma.</summary>
        public static KPWyplatySkladniki DajObiekt(int okresO, char rejestrLP, int rokObrach, int mcObrach, int nrListy, int idPozycjiLP)
        {
            DataTable dt = baza.PolDajDT_DA("select * from KPWyplatySkladniki where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND IdPozycjiLP=@5",
                okresO, DbType.Int16, 2, rejestrLP.ToString(), DbType.StringFixedLength, 1, rokObrach, DbType.Int16, 2, mcObrach, DbType.Int16, 2, nrListy, DbType.Int16, 2, idPozycjiLP, DbType.Int32, 4);
            return dt.Rows.Count > 0 ? DataRow2KPWyplatySkladniki(dt.Rows[0]) : null;
        }
    }
}
