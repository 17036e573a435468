// Members of the work card's DataSet (KPEKPDataSet.xsd) called by CtrlKPEKP and CtrlKPEKP_ABSENC:
// a person's rows removed and copied from the employment DataSet, an absence written back into its
// row, the person-absence relation of the grid and the row filters of the absence and request tabs.
using System.Data;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPEKP
{
    public partial class KPEKPDataSet
    {
        /// <summary>Relation person -> absences (by NrEwid) that the absence grid is bound through.</summary>
        public DataRelation Relation_XKOP_KPAbsenc
        {
            get
            {
                if (!Relations.Contains("XKOP_KPAbsenc"))
                    Relations.Add("XKOP_KPAbsenc", XKOP.NrEwidColumn, KPAbsenc.NrEwidColumn, false);
                return Relations["XKOP_KPAbsenc"];
            }
        }

        /// <summary>Absences (not requests) of the year, absence code (all when empty) and contract.</summary>
        public string GetFilterAbsencje_Rok_KodAbsencji_NrUmowy(int rok, string kodAbsencji, string nrUmowy)
        {
            return FiltrRokKod(rok, kodAbsencji) + " and NrUmowy='" + (nrUmowy ?? "").Replace("'", "''") + "'";
        }

        /// <summary>Requests (absences given on an employee's request) of the year and absence code.</summary>
        public string GetFilterWnioski_Rok_KodAbsencji(int rok, string kodAbsencji)
        {
            return FiltrRokKod(rok, kodAbsencji) + " and TrybUdzielenia='" +
                Infra.XInfra.XKP.StrukturyDanychKP.TrybUdzielenia.Wniosek.Symbol + "'";
        }

        private static string FiltrRokKod(int rok, string kodAbsencji)
        {
            string f = "DataOd<=#12/31/" + rok + "# and DataDo>=#1/1/" + rok + "#";
            if (!string.IsNullOrEmpty(kodAbsencji))
                f += " and KodAbsencji='" + kodAbsencji.Replace("'", "''") + "'";
            return f;
        }

        private static void UsunWiersze(DataTable t, int nrEwid)
        {
            foreach (DataRow r in t.Select("NrEwid=" + nrEwid)) t.Rows.Remove(r);
        }

        public partial class KPAbsencDataTable
        {
            /// <summary>Removes the person's absences from the table.</summary>
            public void UsunZapisyOsoby(int nrEwid) { UsunWiersze(this, nrEwid); }

            /// <summary>Writes the absence into its row (added when missing), as unchanged.</summary>
            public void AktualizujRekord(Infra.KP.Dziedzinowa.KPAbsenc x) { WierszSlownika.AktualizujRekord(this, x); }
        }

        public partial class KPKUPiCDataTable
        {
            /// <summary>Removes the person's contracts from the table.</summary>
            public void UsunZapisyOsoby(int nrEwid) { UsunWiersze(this, nrEwid); }

            /// <summary>Copies the person's contracts from the employment DataSet's KPKUPiC (columns of the same name).</summary>
            public void KopiujZapisyOsoby(int nrEwid, DataTable zrodlo)
            {
                foreach (DataRow z in zrodlo.Select("NrEwid=" + nrEwid))
                {
                    KPKUPiCRow r = NewKPKUPiCRow();
                    foreach (DataColumn c in Columns)
                        if (zrodlo.Columns.Contains(c.ColumnName)) r[c] = z[c.ColumnName];
                    Rows.Add(r);
                }
                AcceptChanges();
            }
        }
    }
}
