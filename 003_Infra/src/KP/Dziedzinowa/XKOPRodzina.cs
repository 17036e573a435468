// Klasa dziedzinowa tabeli XKOPRodzina (członek rodziny osoby z kartoteki osobowej). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Członek rodziny osoby z kartoteki osobowej (tabela XKOPRodzina); klucz: SySlow, NrEwid, LpCzR.</summary>
    [InitDb]
    [InitUpr]
    public partial class XKOPRodzina
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query in the class calls a method on baza, so this must run before any of them.
        /// While the field is null, each call throws NullReferenceException.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Stores the permissions in a static field that is shared by all instances.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XKOPRodzina w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, NrEwid, LpCzR, KodPokrew, Nazwisko, Imie1, Imie2, Pesel, NIP, DataUrodz, InnyAdresZam, CzyUtrzymOsUbezp, CzyWspGospDom, TypDokum, NrDokum, AdStKod, AdStUlica, AdStNrDomu, AdStNrMiesz, KodStNiepelnospr, CzyUbezpZUS, AdStNrMiasta, AdStNrPoczta, DataOdNiepelnospr, DataDoNiepelnospr, DataOdZUS, DataDoZUS, DataDokZglosz, DataDokWyrej, Oper, DataCzas";

        public string sySlow = "";
        public int nrEwid = 0;
        public int lpCzR = 0;
        public string kodPokrew = "";
        public string nazwisko = "";
        public string imie1 = "";
        public string imie2 = "";
        public string pesel = "";
        public string nIP = "";
        /// <summary>
        /// A new object carries 1900-01-01 rather than null, and Dopisz writes that date unless the
        /// caller sets another.
        /// </summary>
        public DateTime? dataUrodz = new DateTime(1900, 1, 1);
        public bool? innyAdresZam = false;
        /// <summary>
        /// The char defaults are a space. P sends such a value as the one-character string " " with
        /// size 1.
        /// </summary>
        public char? czyUtrzymOsUbezp = ' ';
        public char? czyWspGospDom = ' ';
        public string typDokum = "";
        public string nrDokum = "";
        public string adStKod = "";
        public string adStUlica = "";
        public string adStNrDomu = "";
        public string adStNrMiesz = "";
        public char? kodStNiepelnospr = ' ';
        /// <summary>
        /// This field is not nullable. Both readers turn a NULL column into false, and Dopisz
        /// writes it as 0 or 1.
        /// </summary>
        public bool czyUbezpZUS = false;
        /// <summary>
        /// The nullable fields that default to null reach the insert as a null value with size 8,
        /// because P sizes only strings by length.
        /// </summary>
        public int? adStNrMiasta = null;
        public int? adStNrPoczta = null;
        public DateTime? dataOdNiepelnospr = null;
        public DateTime? dataDoNiepelnospr = null;
        public DateTime? dataOdZUS = null;
        public DateTime? dataDoZUS = null;
        public DateTime? dataDokZglosz = null;
        public DateTime? dataDokWyrej = null;
        public string oper = "";
        /// <summary>
        /// The same 1900-01-01 value appears when DajObiekt or DataRow2XKOPRodzina read a NULL
        /// DataCzas.
        /// </summary>
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        /// <summary>
        /// The object initializers in DajObiekt and DajObiektDataUrodz build instances through this
        /// constructor and then set only the fields they name.
        /// </summary>
        public XKOPRodzina() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the text form, or a space for empty text. An empty column
        /// therefore reads as ' ', not null.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(string sySlow, int nrEwid, int lpCzR)
        {
            // The count is compared with zero, so duplicate key rows also give true.
            return baza.PolDajInt("select count(*) from XKOPRodzina where SySlow=@0 AND NrEwid=@1 AND LpCzR=@2", Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32))) > 0;
        }

        /// <summary>Pierwszy (wg LpCzR) członek rodziny osoby urodzony podanego dnia; brak - null.</summary>
        public static XKOPRodzina DajObiektDataUrodz(string sySlow, int? nrEwid, DateTime dataUrodz)
        {
            // Only seven columns are selected, so every other field of the result keeps its
            // constructor default, for example pesel "" and dataCzas 1900-01-01. A null nrEwid is
            // sent as 0. Because the date is truncated with .Date, a birth date of 2010-05-04
            // 14:30 searches for 2010-05-04 00:00.
            DataTable dt = baza.PolDajDT_DA("select SySlow, NrEwid, LpCzR, Nazwisko, Imie1, Imie2, DataUrodz from XKOPRodzina where SySlow=@0 AND NrEwid=@1 AND DataUrodz=@2 order by LpCzR",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid ?? 0, DbType.Int32), P(dataUrodz.Date, DbType.DateTime)));
            // The rows are ordered by LpCzR, so when several members share a birth date, the one
            // with the lowest number is returned.
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // DataUrodz can be converted without a null check, because the where clause matched it
            // to a non-null parameter.
            return new XKOPRodzina { sySlow = r["SySlow"].ToString(), nrEwid = Convert.ToInt32(r["NrEwid"]), lpCzR = Convert.ToInt32(r["LpCzR"]),
                nazwisko = Convert.ToString(r["Nazwisko"]), imie1 = Convert.ToString(r["Imie1"]), imie2 = Convert.ToString(r["Imie2"]),
                dataUrodz = Convert.ToDateTime(r["DataUrodz"]) };
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // The 31 placeholders @0 to @30 follow the column order of Kolumny, and the P triples
            // follow the same order. Adding or moving a column means changing Kolumny, the
            // placeholder list and the Razem arguments together. Char fields go in as
            // AnsiStringFixedLength with size 1.
            baza.PolBezW("insert into XKOPRodzina (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30)",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32), P(kodPokrew, DbType.AnsiString), P(nazwisko, DbType.AnsiString), P(imie1, DbType.AnsiString), P(imie2, DbType.AnsiString), P(pesel, DbType.AnsiString), P(nIP, DbType.AnsiString), P(dataUrodz, DbType.DateTime), P(innyAdresZam, DbType.Boolean), P(czyUtrzymOsUbezp, DbType.AnsiStringFixedLength), P(czyWspGospDom, DbType.AnsiStringFixedLength), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString), P(adStKod, DbType.AnsiString), P(adStUlica, DbType.AnsiString), P(adStNrDomu, DbType.AnsiString), P(adStNrMiesz, DbType.AnsiString), P(kodStNiepelnospr, DbType.AnsiStringFixedLength), P(czyUbezpZUS, DbType.Boolean), P(adStNrMiasta, DbType.Int32), P(adStNrPoczta, DbType.Int32), P(dataOdNiepelnospr, DbType.DateTime), P(dataDoNiepelnospr, DbType.DateTime), P(dataOdZUS, DbType.DateTime), P(dataDoZUS, DbType.DateTime), P(dataDokZglosz, DbType.DateTime), P(dataDokWyrej, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // The result is true whatever PolBezW returns.
            return true;
        }

        #region Kartoteka osobowa (XKOPEWOS, członkowie rodziny)

        /// <summary>Członkowie rodziny osoby (tabela XKOPRodzina zbioru, wg liczby porządkowej).</summary>
        public static DataSet DajWszystkoNrEwid(DataSet ds, string sySlow, int nrEwid)
        {
            // Fills the XKOPRodzina table of the caller's set, ordered by LpCzR, and returns the
            // same set. Unlike ListaCzlonkow, there is no null replacement and no clearing here.
            baza.PolDajDS_DA("select " + Kolumny + " from XKOPRodzina where SySlow=@0 AND NrEwid=@1 order by LpCzR", "XKOPRodzina", ds,
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32)));
            return ds;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XKOPRodzina).</summary>
        public static XKOPRodzina DataRow2XKOPRodzina(DataRow dr)
        {
            // A null row gives null.
            if (dr == null) return null;
            XKOPRodzina o = new XKOPRodzina();
            // Text columns are copied without trimming, and NULL becomes "".
            o.sySlow = dr.IsNull("SySlow") ? "" : dr["SySlow"].ToString();
            o.nrEwid = dr.IsNull("NrEwid") ? 0 : Convert.ToInt32(dr["NrEwid"]);
            o.lpCzR = dr.IsNull("LpCzR") ? 0 : Convert.ToInt32(dr["LpCzR"]);
            o.kodPokrew = dr.IsNull("KodPokrew") ? "" : dr["KodPokrew"].ToString();
            o.nazwisko = dr.IsNull("Nazwisko") ? "" : dr["Nazwisko"].ToString();
            o.imie1 = dr.IsNull("Imie1") ? "" : dr["Imie1"].ToString();
            o.imie2 = dr.IsNull("Imie2") ? "" : dr["Imie2"].ToString();
            o.pesel = dr.IsNull("Pesel") ? "" : dr["Pesel"].ToString();
            o.nIP = dr.IsNull("NIP") ? "" : dr["NIP"].ToString();
            o.dataUrodz = dr.IsNull("DataUrodz") ? (DateTime?)null : Convert.ToDateTime(dr["DataUrodz"]);
            // A NULL value stays null here, while DajObiekt maps it to false.
            o.innyAdresZam = dr.IsNull("InnyAdresZam") ? (bool?)null : Convert.ToBoolean(dr["InnyAdresZam"]);
            // Appending a space keeps index 0 valid for empty text. For example, "" gives ' ' and
            // "T" gives 'T'.
            o.czyUtrzymOsUbezp = dr.IsNull("CzyUtrzymOsUbezp") ? (char?)null : (dr["CzyUtrzymOsUbezp"].ToString() + " ")[0];
            o.czyWspGospDom = dr.IsNull("CzyWspGospDom") ? (char?)null : (dr["CzyWspGospDom"].ToString() + " ")[0];
            o.typDokum = dr.IsNull("TypDokum") ? "" : dr["TypDokum"].ToString();
            o.nrDokum = dr.IsNull("NrDokum") ? "" : dr["NrDokum"].ToString();
            o.adStKod = dr.IsNull("AdStKod") ? "" : dr["AdStKod"].ToString();
            o.adStUlica = dr.IsNull("AdStUlica") ? "" : dr["AdStUlica"].ToString();
            o.adStNrDomu = dr.IsNull("AdStNrDomu") ? "" : dr["AdStNrDomu"].ToString();
            o.adStNrMiesz = dr.IsNull("AdStNrMiesz") ? "" : dr["AdStNrMiesz"].ToString();
            o.kodStNiepelnospr = dr.IsNull("KodStNiepelnospr") ? (char?)null : (dr["KodStNiepelnospr"].ToString() + " ")[0];
            // A NULL value becomes false, because the field cannot hold null.
            o.czyUbezpZUS = dr.IsNull("CzyUbezpZUS") ? false : Convert.ToBoolean(dr["CzyUbezpZUS"]);
            o.adStNrMiasta = dr.IsNull("AdStNrMiasta") ? (int?)null : Convert.ToInt32(dr["AdStNrMiasta"]);
            o.adStNrPoczta = dr.IsNull("AdStNrPoczta") ? (int?)null : Convert.ToInt32(dr["AdStNrPoczta"]);
            o.dataOdNiepelnospr = dr.IsNull("DataOdNiepelnospr") ? (DateTime?)null : Convert.ToDateTime(dr["DataOdNiepelnospr"]);
            o.dataDoNiepelnospr = dr.IsNull("DataDoNiepelnospr") ? (DateTime?)null : Convert.ToDateTime(dr["DataDoNiepelnospr"]);
            o.dataOdZUS = dr.IsNull("DataOdZUS") ? (DateTime?)null : Convert.ToDateTime(dr["DataOdZUS"]);
            o.dataDoZUS = dr.IsNull("DataDoZUS") ? (DateTime?)null : Convert.ToDateTime(dr["DataDoZUS"]);
            o.dataDokZglosz = dr.IsNull("DataDokZglosz") ? (DateTime?)null : Convert.ToDateTime(dr["DataDokZglosz"]);
            o.dataDokWyrej = dr.IsNull("DataDokWyrej") ? (DateTime?)null : Convert.ToDateTime(dr["DataDokWyrej"]);
            o.oper = dr.IsNull("Oper") ? "" : dr["Oper"].ToString();
            // A NULL value becomes 1900-01-01, which matches the field's default.
            o.dataCzas = dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            // The non-key columns take @0 to @27 and the key takes @28 to @30 at the end, and the
            // Razem arguments follow that order. The key fields are never updated. If they are
            // changed on the object, the statement targets the row with the new key, not the one
            // the object was read from.
            baza.PolBezW("update XKOPRodzina set KodPokrew=@0, Nazwisko=@1, Imie1=@2, Imie2=@3, Pesel=@4, NIP=@5, DataUrodz=@6, InnyAdresZam=@7, CzyUtrzymOsUbezp=@8, CzyWspGospDom=@9, TypDokum=@10, NrDokum=@11, AdStKod=@12, AdStUlica=@13, AdStNrDomu=@14, AdStNrMiesz=@15, KodStNiepelnospr=@16, CzyUbezpZUS=@17, AdStNrMiasta=@18, AdStNrPoczta=@19, DataOdNiepelnospr=@20, DataDoNiepelnospr=@21, DataOdZUS=@22, DataDoZUS=@23, DataDokZglosz=@24, DataDokWyrej=@25, Oper=@26, DataCzas=@27 where SySlow=@28 AND NrEwid=@29 AND LpCzR=@30",
                Razem(P(kodPokrew, DbType.AnsiString), P(nazwisko, DbType.AnsiString), P(imie1, DbType.AnsiString), P(imie2, DbType.AnsiString), P(pesel, DbType.AnsiString), P(nIP, DbType.AnsiString), P(dataUrodz, DbType.DateTime), P(innyAdresZam, DbType.Boolean), P(czyUtrzymOsUbezp, DbType.AnsiStringFixedLength), P(czyWspGospDom, DbType.AnsiStringFixedLength), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString), P(adStKod, DbType.AnsiString), P(adStUlica, DbType.AnsiString), P(adStNrDomu, DbType.AnsiString), P(adStNrMiesz, DbType.AnsiString), P(kodStNiepelnospr, DbType.AnsiStringFixedLength), P(czyUbezpZUS, DbType.Boolean), P(adStNrMiasta, DbType.Int32), P(adStNrPoczta, DbType.Int32), P(dataOdNiepelnospr, DbType.DateTime), P(dataDoNiepelnospr, DbType.DateTime), P(dataOdZUS, DbType.DateTime), P(dataDoZUS, DbType.DateTime), P(dataDokZglosz, DbType.DateTime), P(dataDokWyrej, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime), P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32)));
            // The result is true even when no row matched the key.
            return true;
        }

        /// <summary>Usuwa wiersz o kluczu obiektu.</summary>
        public bool Usun()
        {
            // Removes the row matching the object's current SySlow, NrEwid and LpCzR. Duplicate
            // rows with that key would all be deleted.
            baza.PolBezW("delete from XKOPRodzina where SySlow=@0 AND NrEwid=@1 AND LpCzR=@2", Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32)));
            return true;
        }

        #endregion
    }
}
