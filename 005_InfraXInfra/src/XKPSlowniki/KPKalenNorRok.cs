// Klasa dziedzinowa tabeli KPKalenNorRok (roczne normy czasu pracy kalendarza). Brakowała w częściach; pola z przypisań
// wywołujących (GenerSQL ImportMagic, słownik kalendarzy CtrlKPKalendarze), metody z ich wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Roczne normy czasu pracy kalendarza (tabela KPKalenNorRok); klucz: NrKal, Rok.</summary>
    [InitDb]
    [InitUpr]
    public class KPKalenNorRok
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Every query and write method here reads this static field, so it has to be set before
        /// any of them is called. It is shared by all instances.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKalenNorRok w kolejności zapytań.</summary>
        internal const string Kolumny = "NrKal, Rok, DlugoscOkresuRoz, JednOkresuRoz, SrNorDobPelnyWym, SrNorTygPelnyWym, MaxNorDobPelnyWym, MaxNorTygPelnyWym, OdpoczynekDob, OdpoczynekTyg, WolnyDT, CyklDniRob, CyklDniWolne, Oper, DataCzas";

        /// <summary>
        /// nrKal and rok form the row key. Modyfikuj uses them only in its where clause, so
        /// changing them on a loaded object points the update at a different row, or at none.
        /// </summary>
        public int nrKal = 0;
        public int rok = 0;
        public int dlugoscOkresuRoz = 0;
        /// <summary>
        /// A single-character code. P sends it as one-character text, and Znak reads it back as the
        /// first character of the stored value.
        /// </summary>
        public char jednOkresuRoz = ' ';
        public decimal srNorDobPelnyWym = 0;
        public decimal srNorTygPelnyWym = 0;
        public decimal maxNorDobPelnyWym = 0;
        public decimal maxNorTygPelnyWym = 0;
        public decimal odpoczynekDob = 0;
        public decimal odpoczynekTyg = 0;
        public int wolnyDT = 0;
        public int cyklDniRob = 0;
        public int cyklDniWolne = 0;
        public string oper = "";
        /// <summary>
        /// The 1900-01-01 default stays in place whenever the source row lacks DataCzas or holds
        /// null there. The other fields keep their zero, empty or space defaults in the same way.
        /// </summary>
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKalenNorRok() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Converts the value to text and keeps only its first character, or a space when the text
        /// is empty. For example, "M" gives 'M', "MC" gives 'M' and "" gives ' '.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrKal, int rok)
        {
            // Both keys go through P's non-string branch, so each becomes an Int32 parameter with
            // size 8. Any count above zero counts as existing.
            return baza.PolDajInt("select count(*) from KPKalenNorRok where NrKal=@0 AND Rok=@1", Razem(P(nrKal, DbType.Int32), P(rok, DbType.Int32))) > 0;
        }

        /// <summary>Normy kalendarza nrKal w roku rok; brak - null.</summary>
        public static KPKalenNorRok DajObiekt(int nrKal, int rok)
        {
            // Only the first returned row is mapped, and an empty result gives null.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKalenNorRok where NrKal=@0 AND Rok=@1", Razem(P(nrKal, DbType.Int32), P(rok, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2KPKalenNorRok(dt.Rows[0]);
        }

        /// <summary>Wczytuje normy wszystkich kalendarzy i lat do tabeli KPKalenNorRok zbioru ds.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Rows are loaded into the table named KPKalenNorRok inside the caller's ds, and that
            // same ds object is returned.
            baza.PolDajDS_DA("select " + Kolumny + " from KPKalenNorRok", "KPKalenNorRok", ds);
            return ds;
        }

        /// <summary>Usuwa normy kalendarza nrkal we wszystkich latach.</summary>
        public static bool UsunNrKal(int nrkal)
        {
            // Removes the norms for every year of the calendar in one statement. The true result
            // does not say how many rows were deleted.
            baza.PolBezW("delete from KPKalenNorRok where NrKal=@0", P(nrkal, DbType.Int32));
            return true;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKalenNorRok); null z null.</summary>
        public static KPKalenNorRok DataRow2KPKalenNorRok(DataRow dr)
        {
            // A null row yields null instead of an exception.
            if (dr == null) return null;
            KPKalenNorRok o = new KPKalenNorRok();
            DataColumnCollection c = dr.Table.Columns;
            // A field is set only when its column exists in the row and is not DBNull. This lets
            // partial selects map cleanly: a row with just NrKal and Rok gives an object with zero
            // norms and a space in jednOkresuRoz.
            Func<string, bool> jest = k => c.Contains(k) && !dr.IsNull(k);
            if (jest("NrKal")) o.nrKal = Convert.ToInt32(dr["NrKal"]);
            if (jest("Rok")) o.rok = Convert.ToInt32(dr["Rok"]);
            if (jest("DlugoscOkresuRoz")) o.dlugoscOkresuRoz = Convert.ToInt32(dr["DlugoscOkresuRoz"]);
            if (jest("JednOkresuRoz")) o.jednOkresuRoz = Znak(dr["JednOkresuRoz"]);
            if (jest("SrNorDobPelnyWym")) o.srNorDobPelnyWym = Convert.ToDecimal(dr["SrNorDobPelnyWym"]);
            if (jest("SrNorTygPelnyWym")) o.srNorTygPelnyWym = Convert.ToDecimal(dr["SrNorTygPelnyWym"]);
            if (jest("MaxNorDobPelnyWym")) o.maxNorDobPelnyWym = Convert.ToDecimal(dr["MaxNorDobPelnyWym"]);
            if (jest("MaxNorTygPelnyWym")) o.maxNorTygPelnyWym = Convert.ToDecimal(dr["MaxNorTygPelnyWym"]);
            if (jest("OdpoczynekDob")) o.odpoczynekDob = Convert.ToDecimal(dr["OdpoczynekDob"]);
            if (jest("OdpoczynekTyg")) o.odpoczynekTyg = Convert.ToDecimal(dr["OdpoczynekTyg"]);
            if (jest("WolnyDT")) o.wolnyDT = Convert.ToInt32(dr["WolnyDT"]);
            if (jest("CyklDniRob")) o.cyklDniRob = Convert.ToInt32(dr["CyklDniRob"]);
            if (jest("CyklDniWolne")) o.cyklDniWolne = Convert.ToInt32(dr["CyklDniWolne"]);
            if (jest("Oper")) o.oper = Convert.ToString(dr["Oper"]);
            if (jest("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            // Parameters @0 to @14 follow the column order in Kolumny. Adding or reordering a
            // column means changing the constant, this list and Modyfikuj together. An empty oper
            // is still sent with size 1 because of Math.Max in P.
            baza.PolBezW("insert into KPKalenNorRok (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)",
                Razem(P(nrKal, DbType.Int32), P(rok, DbType.Int32), P(dlugoscOkresuRoz, DbType.Int32), P(jednOkresuRoz, DbType.AnsiStringFixedLength), P(srNorDobPelnyWym, DbType.Decimal), P(srNorTygPelnyWym, DbType.Decimal), P(maxNorDobPelnyWym, DbType.Decimal), P(maxNorTygPelnyWym, DbType.Decimal), P(odpoczynekDob, DbType.Decimal), P(odpoczynekTyg, DbType.Decimal), P(wolnyDT, DbType.Int32), P(cyklDniRob, DbType.Int32), P(cyklDniWolne, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            // True is returned unconditionally once PolBezW comes back.
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu NrKal, Rok.</summary>
        public bool Modyfikuj()
        {
            // Reuses the same fifteen-value order as Dopisz, with @0 and @1 used only to find the
            // row. If no row matches, nothing is updated and the method still returns true.
            baza.PolBezW("update KPKalenNorRok set DlugoscOkresuRoz=@2, JednOkresuRoz=@3, SrNorDobPelnyWym=@4, SrNorTygPelnyWym=@5, MaxNorDobPelnyWym=@6, MaxNorTygPelnyWym=@7, OdpoczynekDob=@8, OdpoczynekTyg=@9, WolnyDT=@10, CyklDniRob=@11, CyklDniWolne=@12, Oper=@13, DataCzas=@14 where NrKal=@0 AND Rok=@1",
                Razem(P(nrKal, DbType.Int32), P(rok, DbType.Int32), P(dlugoscOkresuRoz, DbType.Int32), P(jednOkresuRoz, DbType.AnsiStringFixedLength), P(srNorDobPelnyWym, DbType.Decimal), P(srNorTygPelnyWym, DbType.Decimal), P(maxNorDobPelnyWym, DbType.Decimal), P(maxNorTygPelnyWym, DbType.Decimal), P(odpoczynekDob, DbType.Decimal), P(odpoczynekTyg, DbType.Decimal), P(wolnyDT, DbType.Int32), P(cyklDniRob, DbType.Int32), P(cyklDniWolne, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
