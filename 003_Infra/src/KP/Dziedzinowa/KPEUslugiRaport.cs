// Klasa dziedzinowa tabeli KPEUslugiRaport (raport zarządzania kontami pracowników na serwerze e-usług:
// komu założono konto, z hasłem startowym i adresem strony, komu je skasowano); brakowała w częściach.
// Członkowie z wywołań: CntrlKooperacja, KooperacjaDane, RptZarzadzanieKontami (Kooperacja/EInfra).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    [InitUpr]
    public class KPEUslugiRaport
    {
        /// <summary>
        /// Both statics are shared by all instances and must be set through SetBaza and
        /// SetUprawnienia before use; Dopisz reads upr.Login directly.
        /// </summary>
        static DostepBd baza;
        static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        // pelny konstruktor
        public KPEUslugiRaport(int? nrRaportu, int? nrEwid, string hasloStartowe, char? akcja1, DateTime? dataAkcji, string oper, DateTime? dataCzas, string url)
        {
            // The constructor takes url last, while the insert places Url before Oper; only the @
            // numbers in Dopisz tie fields to columns.
            this.nrRaportu = nrRaportu;
            this.nrEwid = nrEwid;
            this.hasloStartowe = hasloStartowe;
            this.akcja1 = akcja1;
            this.dataAkcji = dataAkcji;
            this.oper = oper;
            this.dataCzas = dataCzas;
            this.url = url;
        }

        // pola
        public int? nrRaportu = null;
        public int? nrEwid = null;
        public string hasloStartowe = null;
        public char? akcja1 = null;
        public DateTime? dataAkcji = null;
        public string oper = null;
        public DateTime? dataCzas = null;
        public string url = null;

        /// <summary>Kolejny numer raportu: największy zapisany plus jeden (1 w pustej tabeli).</summary>
        public static int DajNrKolejnyRaportu()
        {
            // coalesce turns the max of an empty table into 0, so the first number is 1; with a
            // highest NrRaportu of 41 the result is 42.
            return baza.PolDajInt("select coalesce(max(NrRaportu), 0) + 1 from KPEUslugiRaport");
        }

        public bool Dopisz()
        {
            // Each nullable field is sent as DBNull when null and text sizes stay at least 1; Oper
            // comes from upr.Login rather than the oper field, and DataCzas is the server's
            // GetDate(), so the dataCzas field is not written.
            baza.PolBezW(
                "insert into KPEUslugiRaport(NrRaportu, NrEwid, HasloStartowe, Akcja1, DataAkcji, Url, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, GetDate())",
                new object[] {
                    nrRaportu == null ? DBNull.Value : (object)nrRaportu, DbType.Int32, 4,
                    nrEwid == null ? DBNull.Value : (object)nrEwid, DbType.Int32, 4,
                    hasloStartowe == null ? DBNull.Value : (object)hasloStartowe, DbType.AnsiString, hasloStartowe == null ? 1 : Math.Max(hasloStartowe.Length, 1),
                    akcja1 == null ? DBNull.Value : (object)akcja1, DbType.StringFixedLength, 1,
                    dataAkcji == null ? DBNull.Value : (object)dataAkcji, DbType.DateTime, 8,
                    url == null ? DBNull.Value : (object)url, DbType.AnsiString, url == null ? 1 : Math.Max(url.Length, 1),
                    upr.Login, DbType.AnsiString, upr.Login.Length });
            // The result is always true and carries no outcome of the insert.
            return true;
        }
    }
}
