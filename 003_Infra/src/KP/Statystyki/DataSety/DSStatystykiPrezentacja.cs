// Wyliczane kolumny DSStatystykiPrezentacja: ogółem wiersza (kobiety, mężczyźni, pełny i niepełny
// etat) i sumy wierszy klucza podstawowego (Sum(Child...)). Dodaje się je do tabel przy pierwszym
// odczycie, bo wygenerowane metody Add*Row nie mogą mieć parametrów dla kolumn wyliczanych, a suma
// po wierszach podrzędnych wymaga istniejącej już relacji.
using System;
using System.Data;

namespace Infra.KP.Statystyki.DataSety
{
    public partial class DSStatystykiPrezentacja
    {
        /// <summary>
        /// Pairs of a column name and the expression that computes it in StatystykiSuma. Each
        /// row-level total adds two stored counts; for example, IloscEOK is IloscEKPZ + IloscEKNZ.
        /// All eight pairs read only stored columns, never one another, so the order in which they
        /// are added does not matter.
        /// </summary>
        private static readonly string[,] Ogolem = {
            { "IloscEOK", "IloscEKPZ+IloscEKNZ" }, { "IloscEOM", "IloscEMPZ+IloscEMNZ" }, { "IloscEOPZ", "IloscEKPZ+IloscEMPZ" }, { "IloscEONZ", "IloscEKNZ+IloscEMNZ" }, { "IloscOOK", "IloscOKPZ+IloscOKNZ" }, { "IloscOOM", "IloscOMPZ+IloscOMNZ" }, { "IloscOOPZ", "IloscOKPZ+IloscOMPZ" }, { "IloscOONZ", "IloscOKNZ+IloscOMNZ" }
        };
        /// <summary>
        /// Suffixes of the per-key sums. Each suffix s becomes the KluczePodst column SumaIlosc +
        /// s, computed as Sum(Child.Ilosc + s). For example, "EER" gives SumaIloscEER =
        /// Sum(Child.IloscEER). Items such as EOK point at the computed totals from Ogolem, so
        /// those must exist in the child table first.
        /// </summary>
        private static readonly string[] Sumy = { "EER", "EKNZ", "EKPZ", "EMlod", "EMNZ", "EMPZ", "EOK", "EOM", "EONZ", "EOPZ", "OER", "OKNZ", "OKPZ", "OMlod", "OMNZ", "OMPZ", "OOK", "OOM", "OONZ", "OOPZ" };

        /// <summary>Dodaje kolumny wyliczane, jeśli ich jeszcze nie ma.</summary>
        internal static void DodajWyliczane(DataSet ds)
        {
            // Does nothing for a null DataSet or one of another type, for example a row or table
            // that belongs to no DataSet.
            DSStatystykiPrezentacja d = ds as DSStatystykiPrezentacja;
            // SumaIloscEER stands for the whole set. It is the first column the Sumy loop adds,
            // and all Ogolem columns are added before it. Its presence therefore marks the work as
            // done, and repeated calls from every getter add nothing twice.
            if (d == null || d.KluczePodst.Columns.Contains("SumaIloscEER")) return;
            for (int i = 0; i < Ogolem.GetLength(0); i++)
                d.StatystykiSuma.Columns.Add(Ogolem[i, 0], typeof(decimal), Ogolem[i, 1]);
            foreach (string s in Sumy)
                d.KluczePodst.Columns.Add("SumaIlosc" + s, typeof(decimal), "Sum(Child.Ilosc" + s + ")");
        }

        /// <summary>
        /// Adds the computed columns if needed, then reads the value by name. DBNull becomes 0. For
        /// example, a key with no child rows, whose Sum gives DBNull, reads as 0.
        /// </summary>
        private static decimal Wartosc(DataRow r, string kolumna)
        {
            DodajWyliczane(r.Table.DataSet);
            object w = r[kolumna];
            return w == DBNull.Value ? 0m : (decimal)w;
        }

        /// <summary>
        /// Adds the computed columns if needed, then returns the column by name. Columns[name]
        /// gives null for a name that is not there.
        /// </summary>
        private static DataColumn Kolumna(DataTable t, string kolumna)
        {
            DodajWyliczane(t.DataSet);
            return t.Columns[kolumna];
        }

        public partial class StatystykiSumaDataTable
        {
            /// <summary>
            /// Each column property goes through Kolumna, so the first access to any of them adds
            /// all computed columns of the DataSet.
            /// </summary>
            public DataColumn IloscEOKColumn { get { return Kolumna(this, "IloscEOK"); } }
            public DataColumn IloscEOMColumn { get { return Kolumna(this, "IloscEOM"); } }
            public DataColumn IloscEOPZColumn { get { return Kolumna(this, "IloscEOPZ"); } }
            public DataColumn IloscEONZColumn { get { return Kolumna(this, "IloscEONZ"); } }
            public DataColumn IloscOOKColumn { get { return Kolumna(this, "IloscOOK"); } }
            public DataColumn IloscOOMColumn { get { return Kolumna(this, "IloscOOM"); } }
            public DataColumn IloscOOPZColumn { get { return Kolumna(this, "IloscOOPZ"); } }
            public DataColumn IloscOONZColumn { get { return Kolumna(this, "IloscOONZ"); } }
        }

        public partial class StatystykiSumaRow
        {
            /// <summary>
            /// Each getter goes through Wartosc. It never fails on DBNull and adds the computed
            /// columns on first use.
            /// </summary>
            public decimal IloscEOK { get { return Wartosc(this, "IloscEOK"); } }
            public decimal IloscEOM { get { return Wartosc(this, "IloscEOM"); } }
            public decimal IloscEOPZ { get { return Wartosc(this, "IloscEOPZ"); } }
            public decimal IloscEONZ { get { return Wartosc(this, "IloscEONZ"); } }
            public decimal IloscOOK { get { return Wartosc(this, "IloscOOK"); } }
            public decimal IloscOOM { get { return Wartosc(this, "IloscOOM"); } }
            public decimal IloscOOPZ { get { return Wartosc(this, "IloscOOPZ"); } }
            public decimal IloscOONZ { get { return Wartosc(this, "IloscOONZ"); } }
        }

        public partial class KluczePodstDataTable
        {
            /// <summary>
            /// Like the StatystykiSuma properties, these add every computed column, not only the
            /// sums, on first access.
            /// </summary>
            public DataColumn SumaIloscEERColumn { get { return Kolumna(this, "SumaIloscEER"); } }
            public DataColumn SumaIloscEKNZColumn { get { return Kolumna(this, "SumaIloscEKNZ"); } }
            public DataColumn SumaIloscEKPZColumn { get { return Kolumna(this, "SumaIloscEKPZ"); } }
            public DataColumn SumaIloscEMlodColumn { get { return Kolumna(this, "SumaIloscEMlod"); } }
            public DataColumn SumaIloscEMNZColumn { get { return Kolumna(this, "SumaIloscEMNZ"); } }
            public DataColumn SumaIloscEMPZColumn { get { return Kolumna(this, "SumaIloscEMPZ"); } }
            public DataColumn SumaIloscEOKColumn { get { return Kolumna(this, "SumaIloscEOK"); } }
            public DataColumn SumaIloscEOMColumn { get { return Kolumna(this, "SumaIloscEOM"); } }
            public DataColumn SumaIloscEONZColumn { get { return Kolumna(this, "SumaIloscEONZ"); } }
            public DataColumn SumaIloscEOPZColumn { get { return Kolumna(this, "SumaIloscEOPZ"); } }
            public DataColumn SumaIloscOERColumn { get { return Kolumna(this, "SumaIloscOER"); } }
            public DataColumn SumaIloscOKNZColumn { get { return Kolumna(this, "SumaIloscOKNZ"); } }
            public DataColumn SumaIloscOKPZColumn { get { return Kolumna(this, "SumaIloscOKPZ"); } }
            public DataColumn SumaIloscOMlodColumn { get { return Kolumna(this, "SumaIloscOMlod"); } }
            public DataColumn SumaIloscOMNZColumn { get { return Kolumna(this, "SumaIloscOMNZ"); } }
            public DataColumn SumaIloscOMPZColumn { get { return Kolumna(this, "SumaIloscOMPZ"); } }
            public DataColumn SumaIloscOOKColumn { get { return Kolumna(this, "SumaIloscOOK"); } }
            public DataColumn SumaIloscOOMColumn { get { return Kolumna(this, "SumaIloscOOM"); } }
            public DataColumn SumaIloscOONZColumn { get { return Kolumna(this, "SumaIloscOONZ"); } }
            public DataColumn SumaIloscOOPZColumn { get { return Kolumna(this, "SumaIloscOOPZ"); } }
        }

        public partial class KluczePodstRow
        {
            /// <summary>
            /// The getter returns 0 for DBNull. The setter writes to the column by its name.
            /// </summary>
            public decimal SumaIloscEER { get { return Wartosc(this, "SumaIloscEER"); } set { this["SumaIloscEER"] = value; } }
            public decimal SumaIloscEKNZ { get { return Wartosc(this, "SumaIloscEKNZ"); } set { this["SumaIloscEKNZ"] = value; } }
            public decimal SumaIloscEKPZ { get { return Wartosc(this, "SumaIloscEKPZ"); } set { this["SumaIloscEKPZ"] = value; } }
            public decimal SumaIloscEMlod { get { return Wartosc(this, "SumaIloscEMlod"); } set { this["SumaIloscEMlod"] = value; } }
            public decimal SumaIloscEMNZ { get { return Wartosc(this, "SumaIloscEMNZ"); } set { this["SumaIloscEMNZ"] = value; } }
            public decimal SumaIloscEMPZ { get { return Wartosc(this, "SumaIloscEMPZ"); } set { this["SumaIloscEMPZ"] = value; } }
            public decimal SumaIloscEOK { get { return Wartosc(this, "SumaIloscEOK"); } set { this["SumaIloscEOK"] = value; } }
            public decimal SumaIloscEOM { get { return Wartosc(this, "SumaIloscEOM"); } set { this["SumaIloscEOM"] = value; } }
            public decimal SumaIloscEONZ { get { return Wartosc(this, "SumaIloscEONZ"); } set { this["SumaIloscEONZ"] = value; } }
            public decimal SumaIloscEOPZ { get { return Wartosc(this, "SumaIloscEOPZ"); } set { this["SumaIloscEOPZ"] = value; } }
            public decimal SumaIloscOER { get { return Wartosc(this, "SumaIloscOER"); } set { this["SumaIloscOER"] = value; } }
            public decimal SumaIloscOKNZ { get { return Wartosc(this, "SumaIloscOKNZ"); } set { this["SumaIloscOKNZ"] = value; } }
            public decimal SumaIloscOKPZ { get { return Wartosc(this, "SumaIloscOKPZ"); } set { this["SumaIloscOKPZ"] = value; } }
            public decimal SumaIloscOMlod { get { return Wartosc(this, "SumaIloscOMlod"); } set { this["SumaIloscOMlod"] = value; } }
            public decimal SumaIloscOMNZ { get { return Wartosc(this, "SumaIloscOMNZ"); } set { this["SumaIloscOMNZ"] = value; } }
            public decimal SumaIloscOMPZ { get { return Wartosc(this, "SumaIloscOMPZ"); } set { this["SumaIloscOMPZ"] = value; } }
            public decimal SumaIloscOOK { get { return Wartosc(this, "SumaIloscOOK"); } set { this["SumaIloscOOK"] = value; } }
            public decimal SumaIloscOOM { get { return Wartosc(this, "SumaIloscOOM"); } set { this["SumaIloscOOM"] = value; } }
            public decimal SumaIloscOONZ { get { return Wartosc(this, "SumaIloscOONZ"); } set { this["SumaIloscOONZ"] = value; } }
            public decimal SumaIloscOOPZ { get { return Wartosc(this, "SumaIloscOOPZ"); } set { this["SumaIloscOOPZ"] = value; } }
        }
    }
}
