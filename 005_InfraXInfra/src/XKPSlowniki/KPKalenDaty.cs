// Klasa dziedzinowa tabeli KPKalenDaty (dzień kalendarza pracy z okresem rozliczeniowym). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Dzień kalendarza pracy z okresem rozliczeniowym (tabela KPKalenDaty); klucz: NrKal, DataDD.</summary>
    [InitDb]
    [InitUpr]
    public class KPKalenDaty
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKalenDaty w kolejności zapytań.</summary>
        internal const string Kolumny = "NrKal, DataDD, OkresR";

        public int nrKal = 0;
        public DateTime dataDD = new DateTime(1900, 1, 1);
        public int okresR = 0;

        public KPKalenDaty() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        private static object[] Razem(params object[][] czesci) { List<object> w = new List<object>(); foreach (object[] c in czesci) w.AddRange(c); return w.ToArray(); }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPKalenDaty DajObiekt(int nrKal, DateTime dataDD)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKalenDaty where NrKal=@0 AND DataDD=@1", Razem(P(nrKal, DbType.Int32), P(dataDD, DbType.DateTime)));
            return dt.Rows.Count == 0 ? null : DataRow2KPKalenDaty(dt.Rows[0]);
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKalenDaty).</summary>
        public static KPKalenDaty DataRow2KPKalenDaty(DataRow dr)
        {
            KPKalenDaty o = new KPKalenDaty();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("NrKal") && !dr.IsNull("NrKal")) o.nrKal = Convert.ToInt32(dr["NrKal"]);
            if (c.Contains("DataDD") && !dr.IsNull("DataDD")) o.dataDD = Convert.ToDateTime(dr["DataDD"]);
            if (c.Contains("OkresR") && !dr.IsNull("OkresR")) o.okresR = Convert.ToInt32(dr["OkresR"]);
            return o;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKalenDaty (" + Kolumny + ") values (@0, @1, @2)",
                Razem(P(nrKal, DbType.Int32), P(dataDD, DbType.DateTime), P(okresR, DbType.Int32)));
            return true;
        }
    }
}
