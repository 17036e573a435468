// Text forms of values that KP code builds into DataTable.Select / DataView filter expressions.
using System;
using System.Globalization;

namespace Infra.XInfra.XKP.Pomocnicze
{
	/// <summary>
	/// Formaty wartości do wyrażeń filtrów DataTable/DataView.
	/// </summary>
	public static class XKPCustomFormat
	{
		/// <summary>
		/// Data (bez godziny) w postaci, którą czytają wyrażenia DataColumn między znakami #
		/// (MM/dd/yyyy, kultura niezmienna), np. 2024-03-05 = "03/05/2024".
		/// </summary>
		public static string ShortDate4Expression(DateTime data)
		{
			return data.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
	}
}
