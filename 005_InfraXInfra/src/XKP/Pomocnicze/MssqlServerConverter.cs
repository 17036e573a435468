using System;

namespace Infra.XInfra.XKP.Pomocnicze
{
    /// <summary>
    /// Klasa zawierająca konwertery dla różnych typów dla MS SQL Server.
    /// </summary>
    public static class MSSQLServerConverter
    {
        /// <summary>
        /// Style codes for T-SQL CONVERT.
        /// </summary>
        public static class ConvertStyle
        {
            /// <summary>
            /// Styl dla daty opisany wartością dat w stringu.
            /// </summary>
            public static readonly string DateStyleNumber = "105";
        }

        /// <summary>
        /// Konwertuje datę do liczby dni od 1900-01-01, używanej jako wartość w MS SQL Server.
        /// </summary>
        /// <param name="date">Data, która ma zostać skonwertowana.</param>
        public static int DateAsSQLvalue(DateTime date)
        {
            // Days counts whole days only, so the time of day is dropped; dates before 1900-01-01
            // give negative numbers, for example 1899-12-31 gives -1, and 1900-01-11 gives 10.
            return (date - DateTime.Parse("1900-01-01")).Days;
        }
    }
}
