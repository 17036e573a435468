// Klasa dziedzinowa tabeli KPUCRachunki (rachunki - raty wypłat - umów cywilnoprawnych). Brakowała w częściach;
// pola z konstruktora wołanego z 11 wartościami (CntrlUC, CntrlKPZATR_UC_UMOWA) i odczytów, metody z wywołań umów
// cywilnoprawnych i list płac. Numer rachunku jest częścią klucza (Modyfikuj dostaje stary numer i datę).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Rachunek umowy cywilnoprawnej (tabela KPUCRachunki); klucz: NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku.</summary>
    [InitDb]
    [InitUpr]
    public class KPUCRachunki
    {
        /// <summary>
        /// Shared by every instance and every static query here; SetBaza must run before any method
        /// that reads or writes, since each call goes through this field.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// When null, writes store the object's own oper field as Oper; when set, its Login is
        /// stored instead.
        /// </summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, NrDokumZrodlo, WskWyplaty, SposobWyplaty, KontoBank, Oper, DataCzas";

        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public DateTime? dataRachunku = null;
        /// <summary>Numer rachunku w umowie; 0 - rata jeszcze nie wypłacana.</summary>
        public int? nrRachunku = null;
        /// <summary>Numer dokumentu źródłowego składników listy płac (numer umowy / numer rachunku).</summary>
        public string nrDokumZrodlo = "";
        public bool? wskWyplaty = null;
        /// <summary>Sposób wypłaty ('G' gotówka).</summary>
        public char? sposobWyplaty = null;
        public string kontoBank = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPUCRachunki() { }

        /// <summary>
        /// Arguments follow the column order of Kolumny.
        /// </summary>
        public KPUCRachunki(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataRachunku, int? nrRachunku, string nrDokumZrodlo, bool? wskWyplaty, char? sposobWyplaty, string kontoBank, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataRachunku = dataRachunku; this.nrRachunku = nrRachunku;
            this.nrDokumZrodlo = nrDokumZrodlo; this.wskWyplaty = wskWyplaty; this.sposobWyplaty = sposobWyplaty; this.kontoBank = kontoBank; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds one query parameter as a value, type, size triple; the triple's position in the
        /// final list gives its @ number. A char becomes a one-letter string, and '\0' counts as
        /// missing; null becomes DBNull with size 1. Strings get their length as size, at least 1,
        /// so "" stays "" with size 1; any other value gets size 8. For example, "AB" gives {"AB",
        /// type, 2} and 5 gives {5, type, 8}.
        /// </summary>
        private static object[] P(object w, DbType t)
        {
            if (w is char) w = (char)w == '\0' ? null : w.ToString();
            if (w == null) return new object[] { DBNull.Value, t, 1 };
            return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }


        private static object[] Umowa(int? nrEwid, char? typUmowy, string nrUmowy)
        {
            return Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString));
        }

        /// <summary>
        /// Compared with =, so a null key part sent as DBNull matches no row.
        /// </summary>
        private const string WarunekUmowy = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2";

        /// <summary>
        /// Keeps row order; an empty table gives an empty array, not null.
        /// </summary>
        private static KPUCRachunki[] Obiekty(DataTable dt)
        {
            List<KPUCRachunki> w = new List<KPUCRachunki>();
            foreach (DataRow r in dt.Rows) w.Add(DataRow2KPUCRachunki(r));
            return w.ToArray();
        }

        /// <summary>
        /// Takes only the first row, so each caller's order by decides which record that is.
        /// </summary>
        private static KPUCRachunki Pierwszy(DataTable dt) { return dt.Rows.Count == 0 ? null : DataRow2KPUCRachunki(dt.Rows[0]); }

        /// <summary>Czy umowa ma rachunek o dacie i numerze.</summary>
        public static bool CzyIstnieje(int? nrEwid, char? typUmowy, string nrUmowy, DateTime dataRachunku, int nrRachunku)
        {
            // True when at least one row has the full five-part key.
            return baza.PolDajInt("select count(*) from KPUCRachunki where " + WarunekUmowy + " AND DataRachunku=@3 AND NrRachunku=@4",
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32))) > 0;
        }

        /// <summary>Rachunek umowy o dacie; brak - null.</summary>
        public static KPUCRachunki DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, DateTime dataRachunku)
        {
            // When several bills share one date, the descending sort returns the one with the
            // highest number.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachunki where " + WarunekUmowy + " AND DataRachunku=@3 order by NrRachunku desc",
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataRachunku, DbType.DateTime))));
        }

        /// <summary>Rachunek umowy o numerze dokumentu źródłowego (składnika listy płac); brak - null.</summary>
        public static KPUCRachunki DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, string nrDokumZrodlo)
        {
            // There is no order by here, so if several bills share the source document number, the
            // database decides which one comes first.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachunki where " + WarunekUmowy + " AND NrDokumZrodlo=@3",
                Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(nrDokumZrodlo, DbType.AnsiString))));
        }

        /// <summary>Rachunki umowy wg daty.</summary>
        public static KPUCRachunki[] DajRachunkiDlaUmowy(int? nrEwid, string nrUmowy, char? typUmowy)
        {
            // Parameter order here is nrEwid, nrUmowy, typUmowy, unlike Umowa's nrEwid, typUmowy,
            // nrUmowy; rows come by date, then by number within a date.
            return Obiekty(baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachunki where " + WarunekUmowy + " order by DataRachunku, NrRachunku", Umowa(nrEwid, typUmowy, nrUmowy)));
        }

        /// <summary>Rachunki umowy wg daty do tabeli Rachunki zbioru danych.</summary>
        public static void DajTabRachunkiDlaUmowy(int? nrEwid, string nrUmowy, char? typUmowy, DataSet ds)
        {
            // Same query and order as DajRachunkiDlaUmowy, loaded into the ds table named
            // Rachunki.
            baza.PolDajDS_DA("select " + Kolumny + " from KPUCRachunki where " + WarunekUmowy + " order by DataRachunku, NrRachunku", "Rachunki", ds, Umowa(nrEwid, typUmowy, nrUmowy));
        }

        /// <summary>Ostatni (wg daty) rachunek umowy; brak - null.</summary>
        public static KPUCRachunki DajOstatniRachunekDlaUmowy(int? nrEwid, char? typUmowy, string nrUmowy)
        {
            // Sorts by date, then by number, both descending, so a tie on the latest date goes to
            // the highest number.
            return Pierwszy(baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachunki where " + WarunekUmowy + " order by DataRachunku desc, NrRachunku desc", Umowa(nrEwid, typUmowy, nrUmowy)));
        }

        /// <summary>Następny numer rachunku umowy (największy + 1; brak - 1).</summary>
        public static int DajNastNrRach(int? nrEwid, string nrUmowy, char? typUmowy)
        {
            // coalesce turns the empty max of a contract without bills into 0, so the result is 1;
            // with numbers 0, 1 and 2 it gives 3. Argument order is nrEwid, nrUmowy, typUmowy.
            return baza.PolDajInt("select coalesce(max(NrRachunku), 0) + 1 from KPUCRachunki where " + WarunekUmowy, Umowa(nrEwid, typUmowy, nrUmowy));
        }

        private object[] Wartosci()
        {
            return Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32), P(nrDokumZrodlo, DbType.AnsiString),
                P(wskWyplaty, DbType.Boolean), P(sposobWyplaty, DbType.AnsiStringFixedLength), P(kontoBank, DbType.AnsiString), P(upr != null ? upr.Login : oper, DbType.AnsiString));
        }

        public bool Dopisz()
        {
            // Always returns true; DataCzas takes the server time, not the dataCzas field.
            baza.PolBezW("insert into KPUCRachunki (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())", Wartosci());
            return true;
        }

        /// <summary>Zapisuje rachunek zapisany dotąd pod numerem i datą (numer i data są częścią klucza).</summary>
        public bool Modyfikuj(int nrRachunkuPoprzedni, DateTime dataRachunkuPoprzednia)
        {
            // The where clause keeps the contract key from @0-@2 and finds the row by the old
            // number and date, appended as @10 and @11. The bill's date and number can therefore
            // change while it stays on the same contract.
            baza.PolBezW("update KPUCRachunki set DataRachunku=@3, NrRachunku=@4, NrDokumZrodlo=@5, WskWyplaty=@6, SposobWyplaty=@7, KontoBank=@8, Oper=@9, DataCzas=GetDate() where " + WarunekUmowy + " AND NrRachunku=@10 AND DataRachunku=@11",
                Razem(Wartosci(), P(nrRachunkuPoprzedni, DbType.Int32), P(dataRachunkuPoprzednia, DbType.DateTime)));
            return true;
        }

        public bool Modyfikuj()
        {
            // Uses the current number and date as the old key, so it fits only when neither has
            // changed. A null nrRachunku is looked up as 0, and a null dataRachunku throws
            // InvalidOperationException from .Value.
            return Modyfikuj(nrRachunku ?? 0, dataRachunku.Value);
        }

        public bool Usun()
        {
            // Deletes by the object's current five-part key; if the date or number was changed in
            // memory after reading, a different row or no row matches.
            baza.PolBezW("delete from KPUCRachunki where " + WarunekUmowy + " AND DataRachunku=@3 AND NrRachunku=@4", Razem(Umowa(nrEwid, typUmowy, nrUmowy), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32)));
            return true;
        }

        /// <summary>
        /// Reads columns by name, so a row with fewer columns still converts; a missing or DBNull
        /// column leaves the field at its default (null, or "" for strings).
        /// </summary>
        public static KPUCRachunki DataRow2KPUCRachunki(DataRow dr)
        {
            KPUCRachunki o = new KPUCRachunki();
            DataColumnCollection c = dr.Table.Columns;
            // jest is true only when the column exists and holds a value; tekst trims the text and
            // gives "" otherwise.
            Func<string, bool> jest = k => c.Contains(k) && !dr.IsNull(k);
            Func<string, string> tekst = k => jest(k) ? Convert.ToString(dr[k]).Trim() : "";
            if (jest("NrEwid")) o.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            // Takes the first letter of the trimmed text; blank text leaves typUmowy null, and
            // SposobWyplaty below works the same way.
            if (tekst("TypUmowy").Length > 0) o.typUmowy = tekst("TypUmowy")[0];
            o.nrUmowy = tekst("NrUmowy");
            if (jest("DataRachunku")) o.dataRachunku = Convert.ToDateTime(dr["DataRachunku"]);
            if (jest("NrRachunku")) o.nrRachunku = Convert.ToInt32(dr["NrRachunku"]);
            o.nrDokumZrodlo = tekst("NrDokumZrodlo");
            if (jest("WskWyplaty")) o.wskWyplaty = Convert.ToBoolean(dr["WskWyplaty"]);
            if (tekst("SposobWyplaty").Length > 0) o.sposobWyplaty = tekst("SposobWyplaty")[0];
            o.kontoBank = tekst("KontoBank");
            o.oper = tekst("Oper");
            if (jest("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }
    }
}
