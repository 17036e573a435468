// Pieces of DataColumn.Expression texts used by the work card (CtrlKPEKP: the description column of
// an absence shows the date of its cancellation).
using System.Data;

namespace Infra.KP.Kadry.KPEKP
{
    public static class DataColumnExpressionBuilder
    {
        /// <summary>Expression giving a date column as dd.MM.yyyy text ('' for no date).</summary>
        public static string ShortDateString(DataColumn c)
        {
            string r = "CONVERT(" + c.ColumnName + ", 'System.String')";
            return "ISNULL(SUBSTRING(" + r + ", 1, 10), '')";
        }
    }
}
