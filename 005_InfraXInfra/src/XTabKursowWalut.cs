// Klasa dziedzinowa tabeli XTabKursowWalut (kurs waluty w tabeli kursów banku od dnia, w okresie). Brakowała w
// częściach; pola z konstruktora i odczytów wołających (CntrlXTabKursowWalut, FrmXTabKursowWalutDM, lista płac),
// metody z ich wywołań. Klucz: OkresO, TKursuBank, SyWaluty, DataObOd.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Kurs waluty w tabeli kursów banku (tabela XTabKursowWalut).</summary>
	[InitDb]
	[InitUpr]
	public class XTabKursowWalut : IKlasaDziedzinowa
	{
		/// <summary>
		/// Static database access shared by all queries; SetBaza must be called before use.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Read only in Modyfikuj, where a non-null upr supplies the login written to Oper.
		/// </summary>
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Every column carries the alias k so the same list works both in the plain "from
		/// XTabKursowWalut k" queries and in the joined ZWaluta query.
		/// </summary>
		private const string Kolumny = "k.OkresO, k.TKursuBank, k.SyWaluty, k.DataObOd, k.DataObDo, k.NrTabeli, k.KursKupno, k.KursSprzedaz, k.KursSredni, k.RodzajAkt, k.OperZaloz, k.DataCzasZaloz, k.Oper, k.DataCzas";
		/// <summary>
		/// The left join adds the currency name and conversion factor from XWykazWalut. A rate
		/// whose currency is missing there is still returned, with those two columns NULL.
		/// DataRow2XTabKursowWalut ignores both extra columns.
		/// </summary>
		private const string ZWaluta = "select " + Kolumny + ", w.NaWaluty, w.JePrzelicz from XTabKursowWalut k left join XWykazWalut w on w.SyWaluty=k.SyWaluty";

		public int? okresO = null;
		public string tKursuBank = "";
		public string syWaluty = "";
		public DateTime? dataObOd = null;
		public DateTime? dataObDo = null;
		public string nrTabeli = "";
		/// <summary>
		/// The rates are non-nullable decimals, so a NULL rate in the database is read as 0.
		/// </summary>
		public decimal kursKupno = 0;
		public decimal kursSprzedaz = 0;
		public decimal kursSredni = 0;
		public char? rodzajAkt = null;
		public string operZaloz = "";
		public DateTime? dataCzasZaloz = null;
		public string oper = "";
		public DateTime? dataCzas = null;

		public XTabKursowWalut() { }

		public XTabKursowWalut(int okresO, string tKursuBank, string syWaluty, DateTime dataObOd, DateTime? dataObDo, string nrTabeli,
			decimal kursKupno, decimal kursSprzedaz, decimal kursSredni, char rodzajAkt, string operZaloz, DateTime dataCzasZaloz, string oper, DateTime dataCzas)
		{
			this.okresO = okresO;
			this.tKursuBank = tKursuBank;
			this.syWaluty = syWaluty;
			this.dataObOd = dataObOd;
			this.dataObDo = dataObDo;
			this.nrTabeli = nrTabeli;
			this.kursKupno = kursKupno;
			this.kursSprzedaz = kursSprzedaz;
			this.kursSredni = kursSredni;
			this.rodzajAkt = rodzajAkt;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>Trójka parametru (wartość, DbType, rozmiar); null - DBNull, znak jako tekst.</summary>
		private static object[] P(object w, DbType t)
		{
			// A char such as rodzajAkt becomes a one-character string before the size is computed.
			// Null becomes DBNull, and size is the string length (at least 1) or 8.
			if (w is char) w = w.ToString();
			return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
		}

		/// <summary>
		/// Runs a query and maps only the first row, or returns null when no row comes back. Any
		/// choice between several matches therefore rests on the query's order by.
		/// </summary>
		private static XTabKursowWalut Pierwszy(string sql, params object[][] par)
		{
			DataTable dt = baza.PolDajDT_DA(sql, Razem(par));
			return dt.Rows.Count == 0 ? null : DataRow2XTabKursowWalut(dt.Rows[0]);
		}

		#region Zapytania
		/// <summary>Kurs waluty w tabeli banku z dnia; brak - null.</summary>
		public static XTabKursowWalut DajObiekt(int okresO, string tKursuBank, string syWaluty, DateTime dataObOd)
		{
			// Every lookup and write uses .Date, so a time of day on the argument does not prevent
			// a match on the day.
			return Pierwszy("select " + Kolumny + " from XTabKursowWalut k where k.OkresO=@0 and k.TKursuBank=@1 and k.SyWaluty=@2 and k.DataObOd=@3",
				P(okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(dataObOd.Date, DbType.DateTime));
		}

		/// <summary>Kurs tabeli o okresie obowiązywania (kursy celne), który obejmuje podany dzień; brak - null.</summary>
		public static XTabKursowWalut DajObiektZawierajacyDate(int okresO, string tKursuBank, string syWaluty, DateTime data)
		{
			// A rate matches when it starts on or before the day and has no end or ends on or
			// after it. Descending start order makes the latest start win. Example: one rate
			// starts on day 1 with no end, another runs from day 10 to day 20. For day 15 both
			// match and the day-10 rate is returned; for day 25 only the day-1 rate matches.
			return Pierwszy("select " + Kolumny + " from XTabKursowWalut k where k.OkresO=@0 and k.TKursuBank=@1 and k.SyWaluty=@2 and k.DataObOd<=@3 and (k.DataObDo is null or k.DataObDo>=@3) order by k.DataObOd desc",
				P(okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(data.Date, DbType.DateTime));
		}

		/// <summary>
		/// Shared by the list queries: runs the SQL into the named table of ds and returns the same
		/// DataSet.
		/// </summary>
		private static DataSet Wypelnij(DataSet ds, string tabela, string sql, params object[][] par)
		{
			baza.PolDajDS_DA(sql, tabela, ds, Razem(par));
			return ds;
		}

		/// <summary>Kursy okresu firmy (wg daty malejąco i waluty) do tabeli "XTabKursowWalut".</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds)
		{
			// Covers all banks of the current company period. Each bank's rates appear with the
			// newest day first.
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.OkresO=@0 order by k.TKursuBank, k.DataObOd desc, k.SyWaluty", P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16));
		}

		/// <summary>Kursy tabeli banku w okresie firmy.</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds, string tKursuBank)
		{
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.OkresO=@0 and k.TKursuBank=@1 order by k.DataObOd desc, k.SyWaluty",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString));
		}

		/// <summary>Kursy waluty w tabeli banku w okresie firmy.</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds, string tKursuBank, string syWaluty)
		{
			// For one bank and currency, newest first, so the first row is the most recent rate.
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.OkresO=@0 and k.TKursuBank=@1 and k.SyWaluty=@2 order by k.DataObOd desc",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(syWaluty, DbType.AnsiString));
		}

		/// <summary>Kursy waluty w tabeli banku z dnia nie późniejszego niż podany (najnowsze pierwsze).</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalut(DataSet ds, string tKursuBank, string syWaluty, DateTime dataObOd)
		{
			// Only rates from the given day or earlier are kept. With newest first, the first row
			// is the rate in force on that day.
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.OkresO=@0 and k.TKursuBank=@1 and k.SyWaluty=@2 and k.DataObOd<=@3 order by k.DataObOd desc",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(dataObOd.Date, DbType.DateTime));
		}

		/// <summary>Kursy wszystkich okresów z dni od - do; pusta waluta lub bank - wszystkie.</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalutArchiwum(DataSet ds, DateTime dataOd, DateTime dataDo, string syWaluty, string tKursuBank)
		{
			// No period filter applies here, so all periods are searched, with both day bounds
			// inclusive. A null currency or bank is turned into "" so that @2='' or @3='' becomes
			// true and drops that filter; a NULL parameter would never equal ''.
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.DataObOd>=@0 and k.DataObOd<=@1 and (@2='' or k.SyWaluty=@2) and (@3='' or k.TKursuBank=@3) order by k.DataObOd desc, k.TKursuBank, k.SyWaluty",
				P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime), P(syWaluty ?? "", DbType.AnsiString), P(tKursuBank ?? "", DbType.AnsiString));
		}

		/// <summary>Kursy tabeli banku z dnia w okresie firmy, z nazwą i przelicznikiem waluty (okno aktualizacji).</summary>
		public static DataSet DajWszystkoFrmXTabKursowWalutDM(DataSet ds, DateTime dataObOd, string tKursuBank)
		{
			// All currencies of one bank's table from exactly that day, with name and conversion
			// factor from the join.
			return Wypelnij(ds, "XTabKursowWalut", ZWaluta + " where k.OkresO=@0 and k.TKursuBank=@1 and k.DataObOd=@2 order by k.SyWaluty",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(dataObOd.Date, DbType.DateTime));
		}

		/// <summary>Dni notowań tabeli banku w okresie firmy (najnowsze pierwsze) do tabeli "Daty".</summary>
		public static DataSet DajDatyNotowan(string tKursuBank, DataSet ds)
		{
			// Fills a "Daty" table holding only the distinct DataObOd values, so each quoting day
			// appears once.
			return Wypelnij(ds, "Daty", "select distinct k.DataObOd from XTabKursowWalut k where k.OkresO=@0 and k.TKursuBank=@1 order by k.DataObOd desc",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString));
		}

		/// <summary>Dni notowań tabeli banku nie późniejsze niż podany.</summary>
		public static DataSet DajDatyNotowan(string tKursuBank, DateTime dataObOd, DataSet ds)
		{
			// Same as the overload above, limited to days on or before dataObOd.
			return Wypelnij(ds, "Daty", "select distinct k.DataObOd from XTabKursowWalut k where k.OkresO=@0 and k.TKursuBank=@1 and k.DataObOd<=@2 order by k.DataObOd desc",
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(dataObOd.Date, DbType.DateTime));
		}

		public static XTabKursowWalut DataRow2XTabKursowWalut(DataRow dr)
		{
			XTabKursowWalut x = new XTabKursowWalut();
			if (!dr.IsNull("OkresO")) x.okresO = Convert.ToInt32(dr["OkresO"]);
			// The bank and currency codes are trimmed, so padding spaces from the database do not
			// stop them from equalling plain codes.
			x.tKursuBank = Convert.ToString(dr["TKursuBank"]).Trim();
			x.syWaluty = Convert.ToString(dr["SyWaluty"]).Trim();
			if (!dr.IsNull("DataObOd")) x.dataObOd = Convert.ToDateTime(dr["DataObOd"]);
			if (!dr.IsNull("DataObDo")) x.dataObDo = Convert.ToDateTime(dr["DataObDo"]);
			x.nrTabeli = Convert.ToString(dr["NrTabeli"]);
			if (!dr.IsNull("KursKupno")) x.kursKupno = Convert.ToDecimal(dr["KursKupno"]);
			if (!dr.IsNull("KursSprzedaz")) x.kursSprzedaz = Convert.ToDecimal(dr["KursSprzedaz"]);
			if (!dr.IsNull("KursSredni")) x.kursSredni = Convert.ToDecimal(dr["KursSredni"]);
			// Only the first character of RodzajAkt is kept. An empty value or NULL leaves
			// rodzajAkt null.
			string r = Convert.ToString(dr["RodzajAkt"]);
			if (r.Length > 0) x.rodzajAkt = r[0];
			x.operZaloz = Convert.ToString(dr["OperZaloz"]);
			if (!dr.IsNull("DataCzasZaloz")) x.dataCzasZaloz = Convert.ToDateTime(dr["DataCzasZaloz"]);
			x.oper = Convert.ToString(dr["Oper"]);
			if (!dr.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		private object[] Klucz()
		{
			// dataObOd must be set, because .Value on a null DateTime? throws. The day part is
			// used, matching the .Date used by the lookups.
			return Razem(P(okresO, DbType.Int16), P(tKursuBank, DbType.AnsiString), P(syWaluty, DbType.AnsiString), P(dataObOd.Value.Date, DbType.DateTime));
		}

		public bool Dopisz()
		{
			// Inserts all fields as held, including the creation and change audit fields, which
			// the caller fills. This differs from Modyfikuj, which stamps the login and the
			// current time itself.
			baza.PolBezW("insert into XTabKursowWalut (OkresO, TKursuBank, SyWaluty, DataObOd, DataObDo, NrTabeli, KursKupno, KursSprzedaz, KursSredni, RodzajAkt, OperZaloz, DataCzasZaloz, Oper, DataCzas)"
				+ " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)",
				Razem(Klucz(), P(dataObDo, DbType.DateTime), P(nrTabeli, DbType.AnsiString), P(kursKupno, DbType.Decimal), P(kursSprzedaz, DbType.Decimal), P(kursSredni, DbType.Decimal),
					P(rodzajAkt, DbType.AnsiStringFixedLength), P(operZaloz, DbType.AnsiString), P(dataCzasZaloz, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
			return true;
		}

		public bool Modyfikuj()
		{
			// The key and the creation audit columns are left unchanged. Oper gets the login when
			// upr is set, and DataCzas gets the client's current time.
			baza.PolBezW("update XTabKursowWalut set DataObDo=@4, NrTabeli=@5, KursKupno=@6, KursSprzedaz=@7, KursSredni=@8, RodzajAkt=@9, Oper=@10, DataCzas=@11"
				+ " where OkresO=@0 and TKursuBank=@1 and SyWaluty=@2 and DataObOd=@3",
				Razem(Klucz(), P(dataObDo, DbType.DateTime), P(nrTabeli, DbType.AnsiString), P(kursKupno, DbType.Decimal), P(kursSprzedaz, DbType.Decimal), P(kursSredni, DbType.Decimal),
					P(rodzajAkt, DbType.AnsiStringFixedLength), P(upr != null ? upr.Login : oper, DbType.AnsiString), P(DateTime.Now, DbType.DateTime)));
			return true;
		}

		public bool Usun()
		{
			// Removes the single rate identified by the key, including its day.
			baza.PolBezW("delete from XTabKursowWalut where OkresO=@0 and TKursuBank=@1 and SyWaluty=@2 and DataObOd=@3", Klucz());
			return true;
		}
		#endregion

		/// <summary>
		/// The lookup members of IKlasaDziedzinowa return fixed empty results. The key it reports
		/// is the currency symbol alone, without bank, period or day.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
		public bool I_SprawdzPoprawnosc(string klucz) { return false; }
		public string I_PobierzOpis(string klucz) { return ""; }
		public string I_DajKlucz() { return syWaluty; }
	}
}
