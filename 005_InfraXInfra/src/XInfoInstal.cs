// Klasa dziedzinowa tabeli XInfoInstal (zainstalowane rodzaje informacji dodatkowych danej tabeli, np.
// informacji dodatkowych kontrahenta XSlKthInfo: symbol, nazwa, grupa, opis). Brakowała w części; metody z
// wywołań (CntrlXInfoInstal, CntrlXSlKthInfo).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>Rodzaj informacji dodatkowej tabeli (tabela XInfoInstal); klucz: Tabela, SyInfo.</summary>
	[InitDb]
	public class XInfoInstal
	{
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		internal const string Kolumny = "Tabela, SyInfo, NaInfo, GrupaInfo, Opis, Oper, DataCzas";

		public string tabela = "";
		public string syInfo = "";
		public string naInfo = "";
		public string grupaInfo = "";
		public string opis = "";

		/// <summary>Rodzaje informacji tabeli do tabeli "XInfoInstal".</summary>
		public static DataSet DajWszystkoTablica(DataSet ds, string tablica)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XInfoInstal where Tabela=@0 order by SyInfo", "XInfoInstal", ds, tablica, DbType.AnsiString, Math.Max(1, tablica.Length));
			return ds;
		}

		/// <summary>Liczba rodzajów informacji tabeli, których obiekt (słownik, klucz) jeszcze nie ma w XSlKthInfo.</summary>
		public static int IleNieuzytychDlakontrachenta(string tablica, string sySlow, string syKth)
		{
			return baza.PolDajInt("select count(*) from XInfoInstal i where i.Tabela=@0 AND not exists (select * from XSlKthInfo k where k.SySlow=@1 AND k.SyKth=@2 AND k.SyInfo=i.SyInfo)",
				tablica, DbType.AnsiString, Math.Max(1, tablica.Length), sySlow, DbType.AnsiString, Math.Max(1, sySlow.Length), syKth, DbType.AnsiString, Math.Max(1, syKth.Length));
		}

		public static XInfoInstal DataRow2XInfoInstal(DataRow dr)
		{
			XInfoInstal x = new XInfoInstal();
			foreach (System.Reflection.FieldInfo pole in typeof(XInfoInstal).GetFields())
				if (dr.Table.Columns.Contains(pole.Name) && !dr.IsNull(pole.Name))
					pole.SetValue(x, Convert.ToString(dr[pole.Name]).Trim());
			return x;
		}
	}
}
