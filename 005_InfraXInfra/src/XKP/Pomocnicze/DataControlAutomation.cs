using System;
using System.Data;
using C1.Win.C1Input;

namespace Infra.XInfra.XKP.Pomocnicze
{
    /// <summary>
    /// Klasa zawierająca metody ułatwiające obsługę kontrolek danych.
    /// </summary>
    public static class DataControlAutomation
    {
        /// <summary>
        /// Ustawia właściwości Culture oraz Format dla przekazanej kontrolki C1NumericEdit na odpowiednio 1045 (Polish) oraz 'FormatTypeEnum.Currency'
        /// </summary>
        /// <param name="c1numericedit">Kontrolka C1NumericEdit, na której mają zostać ustawione właściwości odnośnie formatowania.</param>
        public static void CurrencyInputFormat(C1NumericEdit c1numericedit)
        {
            // 1045 is the Polish culture identifier.
            c1numericedit.Culture = 1045;
            c1numericedit.FormatType = FormatTypeEnum.Currency;
            // With no currency symbol, no group separator, a comma and two decimals, 1234.5 shows
            // as "1234,50".
            c1numericedit.CultureInfo.NumberFormat.CurrencySymbol = "";
            c1numericedit.CultureInfo.NumberFormat.CurrencyDecimalDigits = 2;
            c1numericedit.CultureInfo.NumberFormat.CurrencyDecimalSeparator = ",";
            c1numericedit.CultureInfo.NumberFormat.CurrencyGroupSeparator = "";
        }

        /// <summary>
        /// Weryfikuje liczbe przekazanych wierszy, kolumn, wartosci NULL.
        /// </summary>
        /// <param name="dt">DataTable do zweryfikowania.</param>
        /// <returns>True jeżeli wszystkie wiersze posiadają wartość NULL lub liczba wierszy/kolumn wynosi 0.
        /// W przeciwnym wypadku, false.</returns>
        public static bool NullDataTableVerification(DataTable dt)
        {
            // Null, no rows and no columns are all reported as true before any cell is read.
            bool result = dt == null;
            result = result || dt.Rows.Count < 1;
            int columnsAmount = dt == null ? 0 : dt.Columns.Count;
            result = result || columnsAmount < 1;

            if (!result)
            {
                // Assumed all-empty until a non-null cell is found.
                result = true;

                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < columnsAmount; i++)
                        if (row[i] == null || row[i] == DBNull.Value)
                            continue;
                        else
                        {
                            result = false;
                            // Leaves only the column loop; the remaining rows are still visited,
                            // but result stays false.
                            break;
                        }
                }
            }
            return result;
        }

    }
}
