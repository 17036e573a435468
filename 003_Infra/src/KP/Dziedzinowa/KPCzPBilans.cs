// Klasa dziedzinowa tabeli KPCzPBilans (bilans czasu pracy umowy w miesiącu i okresie rozliczeniowym
// kalendarza: norma, godziny przepracowane, nadliczbowe płatne i za wolne, absencje, bilanse okresu),
// w układzie pozostałych klas dziedzinowych KP. Brakowała w częściach; pola z konstruktora wołanego
// w CntrlHarmonogramy.EwidencjaZamkniecie (zamknięcie ewidencji; nazwy godzin z kolumn zbioru DSHarmonogramy.KPCzPBilans),
// metody z wywołań (CtrlKPZATR_UP, dostęp do danych harmonogramów).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Bilans czasu pracy (tabela KPCzPBilans); klucz: NrEwid, Rok, Miesiac, PodstDodat, TypUmowy, NrUmowy, OkresR, NrKal.
    /// </summary>
    [InitDb, InitUpr]
    public class KPCzPBilans
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPCzPBilans w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, Rok, Miesiac, PodstDodat, TypUmowy, NrUmowy, OkresR, NrKal, OkresPracyOd, OkresPracyDo, OdbCzasGraf, OdbCzasOdm, OdbCzasRazem, Zamkniety, GodzNomMC, GodzNadlPlatne, GodzAbsencji, GodzNadlZaWolneWnPrac, GodzNadlZaWolneWnZak, GodzNadlZaWolnePrzel, GodzPracyH, GodzWolneZaNadl, GodzBZOR, GodzBZORNT, Oper, DataCzas";

        /// <summary>
        /// The first eight fields, nrEwid to nrKal, form the row key: Modyfikuj finds its row by
        /// them and never changes them.
        /// </summary>
        public int nrEwid;
        public int rok;
        public int miesiac;
        public char podstDodat;
        public char typUmowy;
        /// <summary>
        /// When written, a null contract number is stored as "" because Tekst maps null to an empty
        /// string.
        /// </summary>
        public string nrUmowy = null;
        public int okresR;
        public int nrKal;
        /// <summary>
        /// Only OkresPracyDo is compared in UsunWpisyPrzedData, so the end of the work period
        /// decides whether a bilans is removed.
        /// </summary>
        public DateTime okresPracyOd;
        public DateTime okresPracyDo;
        public decimal odbCzasGraf;
        public decimal odbCzasOdm;
        public decimal odbCzasRazem;
        /// <summary>
        /// Stored as a Boolean parameter; a null column is read back as false.
        /// </summary>
        public bool zamkniety;
        public decimal godzNomMC;
        public decimal godzNadlPlatne;
        public decimal godzAbsencji;
        public decimal godzNadlZaWolneWnPrac;
        public decimal godzNadlZaWolneWnZak;
        public decimal godzNadlZaWolnePrzel;
        public decimal godzPracyH;
        public decimal godzWolneZaNadl;
        /// <summary>
        /// godzBZOR and godzBZORNT are not constructor arguments; a bilans built with the
        /// constructor keeps 0 here, and Dopisz or Modyfikuj will write those zeros unless the
        /// fields are set first.
        /// </summary>
        public decimal godzBZOR;
        public decimal godzBZORNT;
        /// <summary>
        /// On write this value is used only when no Uprawnienia are set; otherwise the operator's
        /// login replaces it, and with both missing a single space is stored.
        /// </summary>
        public string oper = null;
        /// <summary>
        /// Filled only when reading; Dopisz and Modyfikuj store the server's GetDate() instead of
        /// this value.
        /// </summary>
        public DateTime dataCzas;

        public KPCzPBilans() { }

        /// <summary>
        /// Takes every column except GodzBZOR, GodzBZORNT, which DataRow2KPCzPBilans assigns
        /// afterwards.
        /// </summary>
        public KPCzPBilans(int nrEwid, int rok, int miesiac, char podstDodat, char typUmowy, string nrUmowy, int okresR, int nrKal, DateTime okresPracyOd, DateTime okresPracyDo,
            decimal odbCzasGraf, decimal odbCzasOdm, decimal odbCzasRazem, bool zamkniety, decimal godzNomMC, decimal godzNadlPlatne, decimal godzAbsencji,
            decimal godzNadlZaWolneWnPrac, decimal godzNadlZaWolneWnZak, decimal godzNadlZaWolnePrzel, decimal godzPracyH, decimal godzWolneZaNadl, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid;
            this.rok = rok;
            this.miesiac = miesiac;
            this.podstDodat = podstDodat;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.okresR = okresR;
            this.nrKal = nrKal;
            this.okresPracyOd = okresPracyOd;
            this.okresPracyDo = okresPracyDo;
            this.odbCzasGraf = odbCzasGraf;
            this.odbCzasOdm = odbCzasOdm;
            this.odbCzasRazem = odbCzasRazem;
            this.zamkniety = zamkniety;
            this.godzNomMC = godzNomMC;
            this.godzNadlPlatne = godzNadlPlatne;
            this.godzAbsencji = godzAbsencji;
            this.godzNadlZaWolneWnPrac = godzNadlZaWolneWnPrac;
            this.godzNadlZaWolneWnZak = godzNadlZaWolneWnZak;
            this.godzNadlZaWolnePrzel = godzNadlZaWolnePrzel;
            this.godzPracyH = godzPracyH;
            this.godzWolneZaNadl = godzWolneZaNadl;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        /// <summary>
        /// A null text is sent as "", and the size is at least 1, so an empty string still gets a
        /// valid parameter size.
        /// </summary>
        private static object[] Tekst(string s) { return P(s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c.ToString(), DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Kwota(decimal d) { return P(d, DbType.Decimal, 9); }
        /// <summary>
        /// Unlike the null-aware helpers elsewhere, this one has no DBNull path; the DateTime is
        /// always sent as a value.
        /// </summary>
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        /// <summary>
        /// A null amount reads as 0, so a bilans loaded from a partly filled row has zeros rather
        /// than failing.
        /// </summary>
        private static decimal KwotaZ(DataRow dr, string k) { return dr.IsNull(k) ? 0m : Convert.ToDecimal(dr[k]); }

        /// <summary>Obiekt z wiersza tabeli KPCzPBilans.</summary>
        public static KPCzPBilans DataRow2KPCzPBilans(DataRow dr)
        {
            // PodstDodat and TypUmowy take the first character of the column, so an empty string
            // there throws; NrUmowy and Oper are trimmed, a null Oper stays null and a null
            // DataCzas becomes DateTime.MinValue.
            KPCzPBilans b = new KPCzPBilans(Convert.ToInt32(dr["NrEwid"]), Convert.ToInt32(dr["Rok"]), Convert.ToInt32(dr["Miesiac"]),
                Convert.ToString(dr["PodstDodat"])[0], Convert.ToString(dr["TypUmowy"])[0], Convert.ToString(dr["NrUmowy"]).Trim(),
                Convert.ToInt32(dr["OkresR"]), Convert.ToInt32(dr["NrKal"]), Convert.ToDateTime(dr["OkresPracyOd"]), Convert.ToDateTime(dr["OkresPracyDo"]),
                KwotaZ(dr, "OdbCzasGraf"), KwotaZ(dr, "OdbCzasOdm"), KwotaZ(dr, "OdbCzasRazem"), !dr.IsNull("Zamkniety") && Convert.ToBoolean(dr["Zamkniety"]),
                KwotaZ(dr, "GodzNomMC"), KwotaZ(dr, "GodzNadlPlatne"), KwotaZ(dr, "GodzAbsencji"), KwotaZ(dr, "GodzNadlZaWolneWnPrac"),
                KwotaZ(dr, "GodzNadlZaWolneWnZak"), KwotaZ(dr, "GodzNadlZaWolnePrzel"), KwotaZ(dr, "GodzPracyH"), KwotaZ(dr, "GodzWolneZaNadl"),
                dr.IsNull("Oper") ? null : Convert.ToString(dr["Oper"]).Trim(), dr.IsNull("DataCzas") ? DateTime.MinValue : Convert.ToDateTime(dr["DataCzas"]));
            // Set after construction because the constructor has no parameters for these two
            // columns.
            b.godzBZOR = KwotaZ(dr, "GodzBZOR");
            b.godzBZORNT = KwotaZ(dr, "GodzBZORNT");
            return b;
        }

        private object[] Wartosci()
        {
            return Razem(Liczba(nrEwid), Liczba(rok), Liczba(miesiac), Znak(podstDodat), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresR), Liczba(nrKal),
                Data(okresPracyOd), Data(okresPracyDo), Kwota(odbCzasGraf), Kwota(odbCzasOdm), Kwota(odbCzasRazem), P(zamkniety, DbType.Boolean, 1),
                Kwota(godzNomMC), Kwota(godzNadlPlatne), Kwota(godzAbsencji), Kwota(godzNadlZaWolneWnPrac), Kwota(godzNadlZaWolneWnZak),
                Kwota(godzNadlZaWolnePrzel), Kwota(godzPracyH), Kwota(godzWolneZaNadl), Kwota(godzBZOR), Kwota(godzBZORNT),
                Tekst(upr != null ? upr.Login : (oper ?? " ")));
        }

        /// <summary>Dopisuje bilans; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // The 26th column, DataCzas, is filled by GetDate() in SQL, so the stored time is the
            // server's clock, not the client's.
            baza.PolBezW("insert into KPCzPBilans (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, GetDate())", Wartosci());
            // The result is true whenever PolBezW returns; it does not reflect how many rows were
            // inserted.
            return true;
        }

        /// <summary>Zapisuje zmiany bilansu o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // Only @8 to @24 are assigned; @0 to @7 serve only in the WHERE clause. If no row has
            // that key, the update changes nothing and the method still returns true.
            baza.PolBezW("update KPCzPBilans set OkresPracyOd=@8, OkresPracyDo=@9, OdbCzasGraf=@10, OdbCzasOdm=@11, OdbCzasRazem=@12, Zamkniety=@13, GodzNomMC=@14,"
                + " GodzNadlPlatne=@15, GodzAbsencji=@16, GodzNadlZaWolneWnPrac=@17, GodzNadlZaWolneWnZak=@18, GodzNadlZaWolnePrzel=@19, GodzPracyH=@20,"
                + " GodzWolneZaNadl=@21, GodzBZOR=@22, GodzBZORNT=@23, Oper=@24, DataCzas=GetDate()"
                + " where NrEwid=@0 AND Rok=@1 AND Miesiac=@2 AND PodstDodat=@3 AND TypUmowy=@4 AND NrUmowy=@5 AND OkresR=@6 AND NrKal=@7", Wartosci());
            return true;
        }

        /// <summary>Usuwa bilanse umowy z okresem pracy kończącym się przed datą (np. nowy początek umowy).</summary>
        public static void UsunWpisyPrzedData(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // data is cut to its date and the comparison is strict, so a bilans whose period ends
            // on that same day is kept; every month, period and calendar of the contract is
            // checked.
            baza.PolBezW("delete from KPCzPBilans where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND OkresPracyDo<@3",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data.Date)));
        }

        /// <summary>Zmienia grupę umów (podstawowa/dodatkowa) bilansów umowy.</summary>
        public static void ZmienPodstDodat(int nrEwid, char typUmowy, string nrUmowy, char podstDodat)
        {
            // Changes PodstDodat on every bilans of the contract, in every month and whether
            // closed or not; since PodstDodat is part of the key, objects already loaded keep the
            // old value and will no longer match in Modyfikuj.
            baza.PolBezW("update KPCzPBilans set PodstDodat=@3 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Znak(podstDodat)));
        }
    }
}
