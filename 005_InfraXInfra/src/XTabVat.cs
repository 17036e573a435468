// Klasa dziedzinowa tabeli XTabVat (pozycja tabeli stawek VAT w okresie). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
    /// <summary>Pozycja tabeli stawek VAT w okresie (tabela XTabVat); klucz: OkresO, PozVat.</summary>
    [InitDb]
    [InitUpr]
    public class XTabVat
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        /// <summary>
        /// Must be called before any query, because every method uses baza directly.
        /// </summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// The permissions are read only in Modyfikuj, for the operator's login.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XTabVat w kolejności zapytań.</summary>
        internal const string Kolumny = "OkresO, PozVat, ProcVat, Oper, DataCzas";
        /// <summary>
        /// A wider column list that adds the name, presentation order, sale and purchase activity
        /// flags and lock. DataRow2XTabVat reads these columns, so every query mapped through it
        /// must select this list.
        /// </summary>
        private const string KolumnyOkna = "OkresO, PozVat, NaPozVat, ProcVat, LpPrezentacji, PozAktywnaSprzedaz, PozAktywnaZakup, Blokada, Oper, DataCzas";

        public int okresO = 0;
        public string pozVat = "";
        public int procVat = 0;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);
        public string naPozVat = "";
        public int lpPrezentacji = 0;
        /// <summary>
        /// Both activity flags default to true and blokada to false. DataRow2XTabVat overrides
        /// these from the row, turning NULL into false.
        /// </summary>
        public bool pozAktywnaSprzedaz = true;
        public bool pozAktywnaZakup = true;
        public bool blokada = false;

        public XTabVat() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Pierwsza pozycja okresu o podanej stawce procentowej; brak - null.</summary>
        public static XTabVat DajObiekt(int okresO, int procVat)
        {
            // When several positions of the period share the same percentage, the one with the
            // lowest PozVat symbol is returned.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XTabVat where OkresO=@0 AND ProcVat=@1 order by PozVat", Razem(P(okresO, DbType.Int32), P(procVat, DbType.Int32)));
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            // Only the period, the trimmed symbol and the percentage are filled. The name,
            // presentation order, flags, lock and audit fields keep their initial values.
            return new XTabVat { okresO = Convert.ToInt32(dr["OkresO"]), pozVat = Convert.ToString(dr["PozVat"]).Trim(), procVat = Convert.ToInt32(dr["ProcVat"]) };
        }

        /// <summary>Pozycja VAT okresu o symbolu; brak - null.</summary>
        public static XTabVat DajObiekt(int okresO, string pozVat)
        {
            // Selects the full KolumnyOkna list, because DataRow2XTabVat reads the name, order and
            // flag columns.
            DataTable dt = baza.PolDajDT_DA("select " + KolumnyOkna + " from XTabVat where OkresO=@0 AND PozVat=@1", Razem(P(okresO, DbType.Int32), P(pozVat, DbType.AnsiString)));
            return dt.Rows.Count == 0 ? null : DataRow2XTabVat(dt.Rows[0]);
        }

        public static XTabVat DataRow2XTabVat(DataRow dr)
        {
            // PozVat is trimmed, so padding spaces do not affect comparisons with plain symbols.
            XTabVat x = new XTabVat { okresO = Convert.ToInt32(dr["OkresO"]), pozVat = Convert.ToString(dr["PozVat"]).Trim() };
            x.naPozVat = dr.IsNull("NaPozVat") ? "" : Convert.ToString(dr["NaPozVat"]);
            x.procVat = dr.IsNull("ProcVat") ? 0 : Convert.ToInt32(dr["ProcVat"]);
            x.lpPrezentacji = dr.IsNull("LpPrezentacji") ? 0 : Convert.ToInt32(dr["LpPrezentacji"]);
            // A NULL flag maps to false, even though the field initializer is true. For example,
            // NULL PozAktywnaSprzedaz gives false.
            x.pozAktywnaSprzedaz = !dr.IsNull("PozAktywnaSprzedaz") && Convert.ToBoolean(dr["PozAktywnaSprzedaz"]);
            x.pozAktywnaZakup = !dr.IsNull("PozAktywnaZakup") && Convert.ToBoolean(dr["PozAktywnaZakup"]);
            x.blokada = !dr.IsNull("Blokada") && Convert.ToBoolean(dr["Blokada"]);
            x.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return x;
        }

        /// <summary>Pozycje VAT bieżącego okresu firmy do tabeli "XTabVat" (w kolejności prezentacji).</summary>
        public static DataSet DajWszystkoFrmXTabVatOkresO(DataSet ds)
        {
            // The result of PolDajDS_DA is returned directly, rather than ds as in the other
            // classes.
            return baza.PolDajDS_DA("select " + KolumnyOkna + " from XTabVat where OkresO=@0 order by LpPrezentacji, PozVat", "XTabVat", ds, P(CntrlXOkresy.okresFirmy.okresO, DbType.Int32));
        }

        /// <summary>Stawki VAT okresu okresO (tabela XTabVat w ds): kopiowane do nowego okresu.</summary>
        public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
        {
            // Takes any period passed in rather than the company period, and applies no ordering.
            return baza.PolDajDS_DA("select " + KolumnyOkna + " from XTabVat where OkresO=@0", "XTabVat", ds, P(okresO, DbType.Int32));
        }

        /// <summary>Pozycje VAT okresu o podanej aktywności w sprzedaży i blokadzie.</summary>
        public static DataSet DajWszystkoFrmXTabVatOkresOPozAktywnaSprzedazBlokada(DataSet ds, bool pozAktywnaSprzedaz, bool blokada)
        {
            // Filters on both the sale flag and the lock, with rows in presentation order.
            return baza.PolDajDS_DA("select " + KolumnyOkna + " from XTabVat where OkresO=@0 AND PozAktywnaSprzedaz=@1 AND Blokada=@2 order by LpPrezentacji, PozVat", "XTabVat", ds,
                Razem(P(CntrlXOkresy.okresFirmy.okresO, DbType.Int32), P(pozAktywnaSprzedaz, DbType.Boolean), P(blokada, DbType.Boolean)));
        }

        /// <summary>Pozycje VAT okresu o podanej aktywności w zakupie i blokadzie.</summary>
        public static DataSet DajWszystkoFrmXTabVatOkresOPozAktywnaZakupBlokada(DataSet ds, bool pozAktywnaZakup, bool blokada)
        {
            return baza.PolDajDS_DA("select " + KolumnyOkna + " from XTabVat where OkresO=@0 AND PozAktywnaZakup=@1 AND Blokada=@2 order by LpPrezentacji, PozVat", "XTabVat", ds,
                Razem(P(CntrlXOkresy.okresFirmy.okresO, DbType.Int32), P(pozAktywnaZakup, DbType.Boolean), P(blokada, DbType.Boolean)));
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Only the five Kolumny columns are written, taking Oper and DataCzas from the fields.
            // The name, presentation order, flags and lock are not part of this insert.
            baza.PolBezW("insert into XTabVat (" + Kolumny + ") values (@0, @1, @2, @3, @4)",
                Razem(P(okresO, DbType.Int32), P(pozVat, DbType.AnsiString), P(procVat, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }

        public bool Modyfikuj()
        {
            // The placeholder numbering differs from the other classes: the data fields are @0–@6
            // and the key is @7–@8, so the key triples come last. DataCzas is set by the server's
            // GetDate(). Oper takes the login when upr is set, otherwise oper, or "" when oper is
            // null.
            baza.PolBezW("update XTabVat set NaPozVat=@0, ProcVat=@1, LpPrezentacji=@2, PozAktywnaSprzedaz=@3, PozAktywnaZakup=@4, Blokada=@5, Oper=@6, DataCzas=GetDate() where OkresO=@7 AND PozVat=@8",
                Razem(P(naPozVat ?? "", DbType.AnsiString), P(procVat, DbType.Int32), P(lpPrezentacji, DbType.Int32), P(pozAktywnaSprzedaz, DbType.Boolean), P(pozAktywnaZakup, DbType.Boolean),
                    P(blokada, DbType.Boolean), P(upr != null ? upr.Login : oper ?? "", DbType.AnsiString), P(okresO, DbType.Int32), P(pozVat, DbType.AnsiString)));
            return true;
        }

        public bool Usun()
        {
            // Deletes the single position identified by the period and the symbol.
            baza.PolBezW("delete from XTabVat where OkresO=@0 AND PozVat=@1", Razem(P(okresO, DbType.Int32), P(pozVat, DbType.AnsiString)));
            return true;
        }
    }
}
