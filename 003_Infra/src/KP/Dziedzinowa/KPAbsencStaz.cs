// Klasa dziedzinowa tabeli KPAbsencStaz (okres absencji odliczany od rodzaju stażu pracy). Brakowała w częściach; kolumny
// z wywołań (CntrlKPDOKPRAC, CtrlKPZATR_STAZ, CtrlKPZATR_UP) i z odpowiadających im kolumn KPAbsenc.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Okres absencji odliczany od stażu danego rodzaju (tabela KPAbsencStaz); klucz: TypUmowy, NrEwid, NrAbsencji, RodzStazu.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPAbsencStaz
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPAbsencStaz w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, NrEwid, NrAbsencji, RodzStazu, NrUmowy, PodstDodat, KodAbsencji, Odlicz, OdlOkrOd, OdlOkrDo, LLMMDD, Oper, DataCzas";

        public char typUmowy = ' ';
        public int nrEwid = 0;
        public int nrAbsencji = 0;
        public int rodzStazu = 0;
        public string nrUmowy = "";
        public char? podstDodat = null;
        public string kodAbsencji = "";
        public char? odlicz = null;
        public DateTime? odlOkrOd = null;
        public DateTime? odlOkrDo = null;
        public string lLMMDD = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPAbsencStaz() { }

        private static char? Znak(DataRow r, string k) { return r.IsNull(k) ? (char?)null : (Convert.ToString(r[k]) + " ")[0]; }

        /// <summary>Obiekt z wiersza o kolumnach tabeli KPAbsencStaz.</summary>
        public static KPAbsencStaz DataRow2KPAbsencStaz(DataRow r)
        {
            return new KPAbsencStaz
            {
                typUmowy = Znak(r, "TypUmowy") ?? ' ', nrEwid = Convert.ToInt32(r["NrEwid"]), nrAbsencji = Convert.ToInt32(r["NrAbsencji"]), rodzStazu = Convert.ToInt32(r["RodzStazu"]),
                nrUmowy = Convert.ToString(r["NrUmowy"]), podstDodat = Znak(r, "PodstDodat"), kodAbsencji = Convert.ToString(r["KodAbsencji"]), odlicz = Znak(r, "Odlicz"),
                odlOkrOd = r.IsNull("OdlOkrOd") ? (DateTime?)null : Convert.ToDateTime(r["OdlOkrOd"]), odlOkrDo = r.IsNull("OdlOkrDo") ? (DateTime?)null : Convert.ToDateTime(r["OdlOkrDo"]),
                lLMMDD = Convert.ToString(r["LLMMDD"]), oper = Convert.ToString(r["Oper"]), dataCzas = r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"])
            };
        }

        /// <summary>Absencje osoby odliczane ('T') od stażu danego rodzaju, wg początku odliczonego okresu.</summary>
        public static KPAbsencStaz[] DajAbsencjeRodzStazuOdliczTrue(int rodzStazu, int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPAbsencStaz where NrEwid=@0 AND RodzStazu=@1 AND Odlicz='T' order by OdlOkrOd",
                nrEwid, DbType.Int32, 4, rodzStazu, DbType.Int32, 4);
            List<KPAbsencStaz> w = new List<KPAbsencStaz>();
            foreach (DataRow r in dt.Rows) w.Add(DataRow2KPAbsencStaz(r));
            return w.ToArray();
        }
    }
}
