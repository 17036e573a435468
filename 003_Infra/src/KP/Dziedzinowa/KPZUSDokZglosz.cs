// Klasa dziedzinowa tabeli KPZUSDokZglosz (dokument zgłoszeniowy ZUS wysłany dla osoby: formularz, data dokumentu, osoba,
// członek rodziny; dane identyfikacyjne podane w zgłoszeniu). Brakowała w częściach; pola i metody z wywołań eksportu ZUS
// (CntrlExpZus.KPZUSDOK_Zglosz, KPEkspZUS_Form_ZIUA).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Zgłoszenie ZUS osoby (tabela KPZUSDokZglosz); klucz: SyForm, DataDok, NrEwid, LpCzR.</summary>
    [InitDb]
    public class KPZUSDokZglosz
    {
        /// <summary>
        /// Shared by every instance and static method. Each query dereferences it, so SetBaza must
        /// run before the first call or that call fails with a NullReferenceException.
        /// </summary>
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "SyForm, DataDok, NrEwid, LpCzR, Pesel, NIPZUS, DokumentZUS, NazwiskoZUS, Imie1ZUS, DataUrodz, KodPokrewZUS, "
            + "CzyUtrzymOsUbezp, CzyWspolneGospDom, KodStNiepelnospr, Oper, DataCzas";

        public string syForm = "";
        /// <summary>
        /// Has no default, so an object built with the empty constructor holds DateTime.MinValue
        /// until it is set. Queries and Dopisz use only its date part.
        /// </summary>
        public DateTime dataDok;
        public int nrEwid = 0;
        public int lpCzR = 0;
        public string pesel = "";
        public string nIPZUS = "";
        /// <summary>Dokument tożsamości podany w zgłoszeniu (typ i numer).</summary>
        public string dokumentZUS = "";
        public string nazwiskoZUS = "";
        public string imie1ZUS = "";
        public DateTime? dataUrodz = null;
        public string kodPokrewZUS = "";
        public char czyUtrzymOsUbezp = 'N';
        public char czyWspolneGospDom = 'N';
        public char kodStNiepelnospr = '0';
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPZUSDokZglosz() { }

        /// <summary>
        /// Parameters follow the Kolumny order, and DataRow2KPZUSDokZglosz relies on that when it
        /// passes the row values by position.
        /// </summary>
        public KPZUSDokZglosz(string syForm, DateTime dataDok, int nrEwid, int lpCzR, string pesel, string nIPZUS, string dokumentZUS, string nazwiskoZUS,
            string imie1ZUS, DateTime? dataUrodz, string kodPokrewZUS, char czyUtrzymOsUbezp, char czyWspolneGospDom, char kodStNiepelnospr, string oper, DateTime dataCzas)
        {
            this.syForm = syForm; this.dataDok = dataDok; this.nrEwid = nrEwid; this.lpCzR = lpCzR; this.pesel = pesel; this.nIPZUS = nIPZUS;
            this.dokumentZUS = dokumentZUS; this.nazwiskoZUS = nazwiskoZUS; this.imie1ZUS = imie1ZUS; this.dataUrodz = dataUrodz;
            this.kodPokrewZUS = kodPokrewZUS; this.czyUtrzymOsUbezp = czyUtrzymOsUbezp; this.czyWspolneGospDom = czyWspolneGospDom;
            this.kodStNiepelnospr = kodStNiepelnospr; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds one (value, DbType, size) triple. A char becomes a one-character string. Text
        /// gets its length with a minimum of 1, so "ZCNA" gives 4 and "" gives 1. Anything else,
        /// null included, gets size 8, as with P(nrEwid, DbType.Int32).
        /// </summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value, or brak when it converts to an empty string,
        /// which Convert.ToString produces for null and DBNull.
        /// </summary>
        private static char Znak(object w, char brak) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : brak; }
        /// <summary>
        /// Null columns read as empty text and other values are trimmed, so padding from
        /// fixed-width columns does not reach the fields.
        /// </summary>
        private static string Tekst(DataRow r, string k) { return r.IsNull(k) ? "" : Convert.ToString(r[k]).Trim(); }

        public static KPZUSDokZglosz DataRow2KPZUSDokZglosz(DataRow r)
        {
            // DataDok, NrEwid and LpCzR are converted without a null check, so a null in any of
            // them makes the conversion throw. A null SyForm reads as empty text. Other null
            // columns fall back to the same values as the field defaults: 'N', '0' or the start of
            // 1900.
            return new KPZUSDokZglosz(Tekst(r, "SyForm"), Convert.ToDateTime(r["DataDok"]), Convert.ToInt32(r["NrEwid"]), Convert.ToInt32(r["LpCzR"]),
                Tekst(r, "Pesel"), Tekst(r, "NIPZUS"), Tekst(r, "DokumentZUS"), Tekst(r, "NazwiskoZUS"), Tekst(r, "Imie1ZUS"),
                r.IsNull("DataUrodz") ? (DateTime?)null : Convert.ToDateTime(r["DataUrodz"]), Tekst(r, "KodPokrewZUS"),
                Znak(r["CzyUtrzymOsUbezp"], 'N'), Znak(r["CzyWspolneGospDom"], 'N'), Znak(r["KodStNiepelnospr"], '0'), Tekst(r, "Oper"),
                r.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(r["DataCzas"]));
        }

        /// <summary>
        /// Returns only the first row of the result, or null when the table is empty.
        /// </summary>
        private static KPZUSDokZglosz Pierwszy(DataTable dt) { return dt.Rows.Count > 0 ? DataRow2KPZUSDokZglosz(dt.Rows[0]) : null; }

        /// <summary>Zgłoszenie o podanym kluczu; brak - null.</summary>
        public static KPZUSDokZglosz DajObiekt(string syForm, DateTime dataDok, int nrEwid, int lpCzR)
        {
            // dataDok is passed without its time part, matching how Dopisz stores it.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPZUSDokZglosz where SyForm=@0 AND DataDok=@1 AND NrEwid=@2 AND LpCzR=@3",
                Razem(P(syForm, DbType.AnsiString), P(dataDok.Date, DbType.DateTime), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32))));
        }

        /// <summary>Ostatnie (wg daty dokumentu) zgłoszenie osoby innym formularzem niż ZCNA (członek rodziny); brak - null.</summary>
        public static KPZUSDokZglosz DajObiektMaxDataBezZCNA(int nrEwid)
        {
            // ZCNA is excluded through a parameter. The two descending sorts put the latest
            // document date first and, among documents of the same date, the most recently written
            // row, which Pierwszy then takes.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPZUSDokZglosz where NrEwid=@0 AND SyForm<>@1 order by DataDok desc, DataCzas desc",
                Razem(P(nrEwid, DbType.Int32), P("ZCNA", DbType.AnsiString))));
        }

        public bool Dopisz()
        {
            // Writes dataCzas and oper exactly as the object holds them, not the server time or
            // the logged-in operator. A null dataUrodz goes out as a null value with size 8.
            baza.PolBezW("insert into KPZUSDokZglosz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)",
                Razem(P(syForm, DbType.AnsiString), P(dataDok.Date, DbType.DateTime), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32), P(pesel, DbType.AnsiString),
                    P(nIPZUS, DbType.AnsiString), P(dokumentZUS, DbType.AnsiString), P(nazwiskoZUS, DbType.AnsiString), P(imie1ZUS, DbType.AnsiString),
                    P(dataUrodz, DbType.DateTime), P(kodPokrewZUS, DbType.AnsiString), P(czyUtrzymOsUbezp, DbType.AnsiStringFixedLength),
                    P(czyWspolneGospDom, DbType.AnsiStringFixedLength), P(kodStNiepelnospr, DbType.AnsiStringFixedLength), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        public bool Usun()
        {
            // Deletes by the same four-part key as DajObiekt, again using the date part of
            // dataDok. If no row matches, the table is left unchanged.
            baza.PolBezW("delete from KPZUSDokZglosz where SyForm=@0 AND DataDok=@1 AND NrEwid=@2 AND LpCzR=@3",
                Razem(P(syForm, DbType.AnsiString), P(dataDok.Date, DbType.DateTime), P(nrEwid, DbType.Int32), P(lpCzR, DbType.Int32)));
            return true;
        }
    }
}
