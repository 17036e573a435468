// Stand-in for ObInfDOK (see ObInfDOK.cs): the library's typed data set of document templates, filled by
// Wzorce.DajWszystkoKategoriaTyp (table "Wzorce": kategoria, typ, symbol, opis).
using System.Data;

namespace ObInfDOK
{
    /// <summary>Templates of a category and type.</summary>
    public class DSWzorce : DataSet
    {
        public DSWzorce()
        {
            DataSetName = "DSWzorce";
            Tables.Add(new WzorceDataTable());
        }

        public WzorceDataTable Wzorce { get { return (WzorceDataTable)Tables["Wzorce"]; } }

        public class WzorceDataTable : DataTable
        {
            public WzorceDataTable() : base("Wzorce")
            {
                foreach (string c in new[] { "kategoria", "typ", "symbol", "opis" })
                    Columns.Add(c, typeof(string));
            }

            public int Count { get { return Rows.Count; } }

            public WzorceRow this[int i] { get { return (WzorceRow)Rows[i]; } }

            protected override System.Type GetRowType() { return typeof(WzorceRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WzorceRow(builder); }
        }

        public class WzorceRow : DataRow
        {
            internal WzorceRow(DataRowBuilder builder) : base(builder) { }

            public string kategoria { get { return this["kategoria"] as string; } }
            public string typ { get { return this["typ"] as string; } }
            public string symbol { get { return this["symbol"] as string; } }
            public string opis { get { return this["opis"] as string; } }
        }
    }
}
