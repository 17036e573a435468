// Klasa dziedzinowa tabeli KPPodstUrlop (miesięczna podstawa wynagrodzenia urlopowego). Brakowała w częściach; pola z przypisań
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
    /// <summary>Miesięczna podstawa wynagrodzenia urlopowego (tabela KPPodstUrlop); klucz: NrEwid, KodUrlopu, PodstDodat, RokPodstawy, MiesPodstawy.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPPodstUrlop
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Every query and write goes through the static baza, which stays null until this is
        /// called. The setting is shared by the whole class, including its other partial part.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Stores the permissions object in the static upr field, shared by the whole class.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPPodstUrlop w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, KodUrlopu, TypUmowy, PodstDodat, RokPodstawy, MiesPodstawy, PlacaZasadnicza, Etat, PodsZmiennaWypl, PodsZmiennaObr, PodsZasadnWypl, PodsZasadnObr, CzasPracy, SysWynagr, Oper, DataCzas";

        /// <summary>
        /// The key fields are nrEwid, kodUrlopu, podstDodat, rokPodstawy and miesPodstawy. typUmowy
        /// sits between them in Kolumny but is not part of the key, so Modyfikuj can change it and
        /// Usun ignores it.
        /// </summary>
        public int? nrEwid = null;
        public string kodUrlopu = "";
        public char? typUmowy = null;
        public char? podstDodat = null;
        public int? rokPodstawy = null;
        public int? miesPodstawy = null;
        public decimal? placaZasadnicza = null;
        /// <summary>
        /// The string fields default to empty, and DajObiekt also reads a NULL Etat, SysWynagr or
        /// Oper as empty. A read followed by Modyfikuj therefore sends empty strings where the
        /// database held NULL.
        /// </summary>
        public string etat = "";
        public decimal? podsZmiennaWypl = null;
        public decimal? podsZmiennaObr = null;
        public decimal? podsZasadnWypl = null;
        public decimal? podsZasadnObr = null;
        public decimal? czasPracy = null;
        public string sysWynagr = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>
        /// Leaves every field at its declared default, so a fresh object sends nulls for the
        /// nullable fields and empty strings for the string fields.
        /// </summary>
        public KPPodstUrlop() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value, or a space when the value is empty.
        /// Convert.ToString gives an empty string for DBNull, so a NULL read through this becomes '
        /// '.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int? nrEwid, string kodUrlopu, char? podstDodat, int? rokPodstawy, int? miesPodstawy)
        {
            // Checks existence by the five key columns, the same ones DajObiekt filters on.
            // TypUmowy plays no part, so rows that differ only in TypUmowy count together.
            return baza.PolDajInt("select count(*) from KPPodstUrlop where NrEwid=@0 AND KodUrlopu=@1 AND PodstDodat=@2 AND RokPodstawy=@3 AND MiesPodstawy=@4", Razem(P(nrEwid, DbType.Int32), P(kodUrlopu, DbType.AnsiString), P(podstDodat, DbType.AnsiStringFixedLength), P(rokPodstawy, DbType.Int32), P(miesPodstawy, DbType.Int32))) > 0;
        }

        /// <summary>Podstawa urlopu osoby (kod urlopu, umowa podstawowa/dodatkowa) za rok i miesiąc; null, gdy jej nie ma.</summary>
        public static KPPodstUrlop DajObiekt(int nrEwid, string kodUrlopu, char podstDodat, int rokPodstawy, int miesPodstawy)
        {
            // The key arguments are non-nullable here, unlike in CzyIstnieje, so each key part
            // must be supplied.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodstUrlop where NrEwid=@0 AND KodUrlopu=@1 AND PodstDodat=@2 AND RokPodstawy=@3 AND MiesPodstawy=@4",
                Razem(P(nrEwid, DbType.Int32), P(kodUrlopu, DbType.AnsiString), P(podstDodat, DbType.AnsiStringFixedLength), P(rokPodstawy, DbType.Int32), P(miesPodstawy, DbType.Int32)));
            if (dt.Rows.Count == 0) return null;
            // Only the first row is read; the filter covers the full key.
            DataRow dr = dt.Rows[0];
            // Reads a decimal column by name and returns null for NULL. It captures dr, so it
            // always reads this one row.
            Func<string, decimal?> d = k => dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]);
            KPPodstUrlop u = new KPPodstUrlop();
            u.nrEwid = Convert.ToInt32(dr["NrEwid"]); u.kodUrlopu = Convert.ToString(dr["KodUrlopu"]);
            // TypUmowy stays null when the column is NULL, instead of becoming ' ' through Znak.
            if (!dr.IsNull("TypUmowy")) u.typUmowy = Znak(dr["TypUmowy"]);
            // These key columns are read without a NULL check. Znak gives ' ' for PodstDodat, and
            // Convert.ToInt32 throws on DBNull.
            u.podstDodat = Znak(dr["PodstDodat"]); u.rokPodstawy = Convert.ToInt32(dr["RokPodstawy"]); u.miesPodstawy = Convert.ToInt32(dr["MiesPodstawy"]);
            u.placaZasadnicza = d("PlacaZasadnicza"); u.etat = dr.IsNull("Etat") ? "" : Convert.ToString(dr["Etat"]);
            u.podsZmiennaWypl = d("PodsZmiennaWypl"); u.podsZmiennaObr = d("PodsZmiennaObr"); u.podsZasadnWypl = d("PodsZasadnWypl"); u.podsZasadnObr = d("PodsZasadnObr");
            u.czasPracy = d("CzasPracy"); u.sysWynagr = dr.IsNull("SysWynagr") ? "" : Convert.ToString(dr["SysWynagr"]);
            u.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) u.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return u;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Inserts all 16 columns as @0 to @15 in Kolumny order. Wartosci builds the same list,
            // so the two must change together.
            baza.PolBezW("insert into KPPodstUrlop (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)",
                Razem(P(nrEwid, DbType.Int32), P(kodUrlopu, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(rokPodstawy, DbType.Int32), P(miesPodstawy, DbType.Int32), P(placaZasadnicza, DbType.Decimal), P(etat, DbType.AnsiString), P(podsZmiennaWypl, DbType.Decimal), P(podsZmiennaObr, DbType.Decimal), P(podsZasadnWypl, DbType.Decimal), P(podsZasadnObr, DbType.Decimal), P(czasPracy, DbType.Decimal), P(sysWynagr, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        private object[] Wartosci()
        {
            return Razem(P(nrEwid, DbType.Int32), P(kodUrlopu, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(podstDodat, DbType.AnsiStringFixedLength), P(rokPodstawy, DbType.Int32), P(miesPodstawy, DbType.Int32), P(placaZasadnicza, DbType.Decimal), P(etat, DbType.AnsiString), P(podsZmiennaWypl, DbType.Decimal), P(podsZmiennaObr, DbType.Decimal), P(podsZasadnWypl, DbType.Decimal), P(podsZasadnObr, DbType.Decimal), P(czasPracy, DbType.Decimal), P(sysWynagr, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
        }

        public bool Modyfikuj()
        {
            baza.PolBezW("update KPPodstUrlop set TypUmowy=@2, PlacaZasadnicza=@6, Etat=@7, PodsZmiennaWypl=@8, PodsZmiennaObr=@9, PodsZasadnWypl=@10, PodsZasadnObr=@11, CzasPracy=@12, SysWynagr=@13, Oper=@14, DataCzas=@15 " +
                "where NrEwid=@0 AND KodUrlopu=@1 AND PodstDodat=@3 AND RokPodstawy=@4 AND MiesPodstawy=@5", Wartosci());
            return true;
        }

        /// <summary>
        /// Matches only the five key placeholders, so the non-key field values in the Wartosci list
        /// have no effect on which row is removed. The method returns true whatever was deleted.
        /// </summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPPodstUrlop where NrEwid=@0 AND KodUrlopu=@1 AND PodstDodat=@3 AND RokPodstawy=@4 AND MiesPodstawy=@5", Wartosci());
            return true;
        }
    }
}
