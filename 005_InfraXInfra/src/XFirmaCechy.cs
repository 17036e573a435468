// Domain class of the company data (table XFirmaCechy, key OkresO + SySlow + SyPodm): the general
// features of each company entity of a dictionary (e.g. "XFC") in an accounting period; one of them
// is active. Read, add, change, delete, activate and copy to a new period.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Cechy ogólne firmy (podmiotu) w okresie obrachunkowym (tabela XFirmaCechy).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XFirmaCechy : IKlasaDziedzinowa
	{
		/// <summary>
		/// Set through SetBaza and used by every query in the class, none of which checks it for
		/// null, so SetBaza must run before any of them.
		/// </summary>
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>Nazwa tabeli (do komunikatów).</summary>
		public const string NazwaTabeli = "XFirmaCechy";
		/// <summary>
		/// The column order matters. The select lists use this string as it stands.
		/// KopiujTabeleDoNowegoOkresu cuts it as text and relies on okresO being first, sySlow
		/// second, and the list ending in oper, dataCzas. The numbered placeholders in Dopisz and
		/// Modyfikuj and the triples in Parametry follow the same order.
		/// </summary>
		private const string Kolumny = "okresO, sySlow, syPodm, dataObowOd, syKraj, naSkrFirmy, naFirmy1, naFirmy2, naFirmy3, naFirmy4, idPocztaMiejsc, kodPoczt, idMiejscowosc, ulica, nrDomu, nrLokalu, syFormyPraw, placiVAT, nIP, nIPKlucz, nIPUE, pESEL, regon, regon2, regon3, syWaluty, dataRozpDzial, organRejestr, dokRejestr, opisFirmy1, opisFirmy2, operOtw, dataOtw, aktywny, status, oper, dataCzas";

		public int okresO = 0;
		public string sySlow = "";
		public string syPodm = "";
		/// <summary>
		/// The date fields start from a fixed value parsed from text. DataRow2XFirmaCechy keeps
		/// that value when the column is DBNull, and Parametry writes it back as it is.
		/// </summary>
		public DateTime dataObowOd = Convert.ToDateTime("1-1-1753");
		public string syKraj = "";
		public string naSkrFirmy = "";
		public string naFirmy1 = "";
		public string naFirmy2 = "";
		public string naFirmy3 = "";
		public string naFirmy4 = "";
		public int idPocztaMiejsc = 0;
		public string kodPoczt = "";
		public int idMiejscowosc = 0;
		public string ulica = "";
		public string nrDomu = "";
		public string nrLokalu = "";
		public string syFormyPraw = "";
		public bool placiVAT = false;
		public string nIP = "";
		public string nIPKlucz = "";
		public string nIPUE = "";
		public string pESEL = "";
		public string regon = "";
		public string regon2 = "";
		public string regon3 = "";
		public string syWaluty = "";
		public DateTime dataRozpDzial = Convert.ToDateTime("1-1-1753");
		public string organRejestr = "";
		public string dokRejestr = "";
		public string opisFirmy1 = "";
		public string opisFirmy2 = "";
		public string operOtw = "";
		public DateTime dataOtw = Convert.ToDateTime("1-1-1753");
		/// <summary>
		/// UstawAktywny is what leaves a single active entity per dictionary and period. Dopisz and
		/// Modyfikuj write this flag as it stands and do not clear it on other rows.
		/// </summary>
		public bool aktywny = false;
		public string status = "";
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		/// <summary>NIP bez separatorów (klucz wyszukiwania).</summary>
		public string NipKlucz { get { return this.nIPKlucz; } set { this.nIPKlucz = value; } }

		public XFirmaCechy() { }

		#region Metody statyczne
		/// <summary>Wszystkie podmioty okresu do tabeli "XFirmaCechy".</summary>
		public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
		{
			// Loads every row of the period into table "XFirmaCechy" of ds, in no set order, and
			// returns the same ds. Each parameter is a triple of value, DbType and size, and an
			// Int16 period has size 2.
			baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechy where OkresO=@0", "XFirmaCechy", ds, okresO, DbType.Int16, 2);
			return ds;
		}
		/// <summary>Cechy ogólne wszystkich podmiotów okresu (wg słownika i symbolu podmiotu).</summary>
		public static DataSet DajWszystkoDlaCechOgolnych(DataSet ds, int okresO)
		{
			// Gives the same rows as DajWszystkoOkresO, sorted by dictionary and then by entity
			// symbol. Note that the arguments come in the opposite order.
			baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechy where OkresO=@0 order by SySlow, SyPodm", "XFirmaCechy", ds, okresO, DbType.Int16, 2);
			return ds;
		}
		/// <summary>Aktywny podmiot słownika w okresie do tabeli "XFirmaCechy".</summary>
		public static DataSet DajDSAktywny(int okresO, string sySlow, DataSet ds)
		{
			// There is no order by here, so if several rows of the dictionary are flagged active,
			// all of them are loaded. sySlow must not be null, because its Length gives the
			// parameter size.
			baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechy where OkresO=@0 and SySlow=@1 and Aktywny=@2", "XFirmaCechy", ds,
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, true, DbType.Boolean, 1);
			return ds;
		}
		public static XFirmaCechy DajObiekt(int okresO, string sySlow, string syPodm)
		{
			// Looks up one row by the full key. The size of each text parameter is its current
			// length.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XFirmaCechy where OkresO=@0 and SySlow=@1 and SyPodm=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length);
			// Returns null when no row is found; otherwise only the first row is mapped.
			return dt.Rows.Count > 0 ? DataRow2XFirmaCechy(dt.Rows[0]) : null;
		}
		/// <summary>Aktywny podmiot słownika w okresie (pierwszy wg symbolu); null gdy brak.</summary>
		public static XFirmaCechy DajObiektAktywny(int okresO, string sySlow)
		{
			// Sorting by SyPodm makes the choice fixed when several rows are flagged active. For
			// example, with active entities "B" and "A", this returns "A".
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XFirmaCechy where OkresO=@0 and SySlow=@1 and Aktywny=@2 order by SyPodm",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, true, DbType.Boolean, 1);
			return dt.Rows.Count > 0 ? DataRow2XFirmaCechy(dt.Rows[0]) : null;
		}
		/// <summary>Waluta bilansowa: waluta aktywnego podmiotu firmy ("XFC") w okresie; null gdy brak podmiotu.</summary>
		public static string DajWaluteBilansowa(int okresO)
		{
			// Returns null when the dictionary "XFC" has no active entity. An active row whose
			// SyWaluty is DBNull gives "" instead, because DataRow2XFirmaCechy turns DBNull text
			// into an empty string.
			XFirmaCechy f = DajObiektAktywny(okresO, "XFC");
			return f == null ? null : f.syWaluty;
		}
		public static bool CzyIstnieje(int okresO, string sySlow, string syPodm)
		{
			// True when count(*) for the full key is above zero; no object is built.
			return baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=@0 and SySlow=@1 and SyPodm=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length) > 0;
		}
		/// <summary>Liczba podmiotów słownika w okresie.</summary>
		public static int IlePodmiotówWSySlowOkresO(string sySlow, int okresO)
		{
			// Counts every entity of the dictionary in the period, active or not.
			return baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=@0 and SySlow=@1",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length);
		}
		/// <summary>Wszystkie podmioty słownika w okresie stają się nieaktywne.</summary>
		public static void UstawWszystkieNieaktywne(string sySlow, int okresO)
		{
			// Clears the flag for the whole dictionary in the period, whatever the entity symbol.
			baza.PolBezW("update XFirmaCechy set Aktywny=@0 where OkresO=@1 and SySlow=@2",
				false, DbType.Boolean, 1, okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length);
		}
		/// <summary>Wskazany podmiot staje się jedynym aktywnym podmiotem słownika w okresie.</summary>
		public static void UstawAktywny(string sySlow, int okresO, string syPodm)
		{
			// Clearing must come first, because done after the second update it would also wipe
			// the new flag. If syPodm has no row, the second update matches nothing and the
			// dictionary is left with no active entity.
			UstawWszystkieNieaktywne(sySlow, okresO);
			baza.PolBezW("update XFirmaCechy set Aktywny=@0 where OkresO=@1 and SySlow=@2 and SyPodm=@3",
				true, DbType.Boolean, 1, okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length);
		}
		/// <summary>
		/// Kopiuje podmioty okresu popOkres, których nie ma jeszcze w okresie okres, do okresu okres
		/// (z loginem wołającego i bieżącym czasem); zwraca liczbę skopiowanych wierszy.
		/// </summary>
		public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
		{
			// Drops the key column okresO. From "okresO, sySlow, ..., status, oper, dataCzas",
			// only the text from "sySlow" onward is kept.
			string kolumnyBezKlucza = Kolumny.Substring(Kolumny.IndexOf("sySlow"));
			// LastIndexOf finds the final ", oper", the one before dataCzas and not the one in ",
			// operOtw". The list therefore ends at "status", and operOtw is still copied from the
			// old row.
			kolumnyBezKlucza = kolumnyBezKlucza.Substring(0, kolumnyBezKlucza.LastIndexOf(", oper"));
			// The insert columns are okresO, the cut list, oper and dataCzas. The select matches
			// them with @0, the t1 columns, @1 and the server time. Replace adds "t1." after each
			// ", ", and the first column gets its prefix from the literal. @0 appears twice. The
			// not exists check skips entities already in the target period, so a second run adds
			// nothing. Here upr is the method parameter, not the static field.
			return baza.PolBezW("insert into XFirmaCechy (okresO, " + kolumnyBezKlucza + ", oper, dataCzas) " +
				"select @0, t1." + kolumnyBezKlucza.Replace(", ", ", t1.") + ", @1, GetDate() from XFirmaCechy t1 " +
				"where t1.OkresO=@2 and not exists (select * from XFirmaCechy t2 where t2.OkresO=@0 and t2.SySlow=t1.SySlow and t2.SyPodm=t1.SyPodm)",
				okres, DbType.Int16, 2,
				upr.Login, DbType.AnsiString, upr.Login.Length,
				popOkres, DbType.Int16, 2);
		}
		/// <summary>
		/// Column names are read in a different case than Kolumny gives them; this works because
		/// DataRow lookup falls back to a case-insensitive match. Every column must be in the row,
		/// or the indexer throws.
		/// </summary>
		public static XFirmaCechy DataRow2XFirmaCechy(DataRow dr)
		{
			XFirmaCechy x = new XFirmaCechy();
			if (dr["OkresO"] != DBNull.Value) x.okresO = Convert.ToInt32(dr["OkresO"]);
			// Text columns are read with ToString, so DBNull becomes "" and never null. Number,
			// date and flag columns keep their field defaults on DBNull.
			x.sySlow = dr["SySlow"].ToString();
			x.syPodm = dr["SyPodm"].ToString();
			if (dr["DataObowOd"] != DBNull.Value) x.dataObowOd = Convert.ToDateTime(dr["DataObowOd"]);
			x.syKraj = dr["SyKraj"].ToString();
			x.naSkrFirmy = dr["NaSkrFirmy"].ToString();
			x.naFirmy1 = dr["NaFirmy1"].ToString();
			x.naFirmy2 = dr["NaFirmy2"].ToString();
			x.naFirmy3 = dr["NaFirmy3"].ToString();
			x.naFirmy4 = dr["NaFirmy4"].ToString();
			if (dr["IdPocztaMiejsc"] != DBNull.Value) x.idPocztaMiejsc = Convert.ToInt32(dr["IdPocztaMiejsc"]);
			x.kodPoczt = dr["KodPoczt"].ToString();
			if (dr["IdMiejscowosc"] != DBNull.Value) x.idMiejscowosc = Convert.ToInt32(dr["IdMiejscowosc"]);
			x.ulica = dr["Ulica"].ToString();
			x.nrDomu = dr["NrDomu"].ToString();
			x.nrLokalu = dr["NrLokalu"].ToString();
			x.syFormyPraw = dr["SyFormyPraw"].ToString();
			if (dr["PlaciVAT"] != DBNull.Value) x.placiVAT = Convert.ToBoolean(dr["PlaciVAT"]);
			x.nIP = dr["NIP"].ToString();
			x.nIPKlucz = dr["NIPKlucz"].ToString();
			x.nIPUE = dr["NIPUE"].ToString();
			x.pESEL = dr["PESEL"].ToString();
			x.regon = dr["Regon"].ToString();
			x.regon2 = dr["Regon2"].ToString();
			x.regon3 = dr["Regon3"].ToString();
			x.syWaluty = dr["SyWaluty"].ToString();
			if (dr["DataRozpDzial"] != DBNull.Value) x.dataRozpDzial = Convert.ToDateTime(dr["DataRozpDzial"]);
			x.organRejestr = dr["OrganRejestr"].ToString();
			x.dokRejestr = dr["DokRejestr"].ToString();
			x.opisFirmy1 = dr["OpisFirmy1"].ToString();
			x.opisFirmy2 = dr["OpisFirmy2"].ToString();
			x.operOtw = dr["OperOtw"].ToString();
			if (dr["DataOtw"] != DBNull.Value) x.dataOtw = Convert.ToDateTime(dr["DataOtw"]);
			if (dr["Aktywny"] != DBNull.Value) x.aktywny = Convert.ToBoolean(dr["Aktywny"]);
			x.status = dr["Status"].ToString();
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		public bool Dopisz()
		{
			baza.PolBezW("insert into XFirmaCechy(OkresO, SySlow, SyPodm, DataObowOd, SyKraj, NaSkrFirmy, NaFirmy1, NaFirmy2, NaFirmy3, NaFirmy4, IdPocztaMiejsc, KodPoczt, IdMiejscowosc, Ulica, NrDomu, NrLokalu, SyFormyPraw, PlaciVAT, NIP, NIPKlucz, NIPUE, PESEL, Regon, Regon2, Regon3, SyWaluty, DataRozpDzial, OrganRejestr, DokRejestr, OpisFirmy1, OpisFirmy2, OperOtw, DataOtw, Aktywny, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, @36)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany podmiotu (okresO, sySlow, syPodm).</summary>
		public bool Modyfikuj()
		{
			// Reuses the same 37 triples, but @0 to @2 appear only in the where clause, so the key
			// columns never change. Moving an entity to another period or symbol takes Usun
			// followed by Dopisz.
			baza.PolBezW("update XFirmaCechy set DataObowOd=@3, SyKraj=@4, NaSkrFirmy=@5, NaFirmy1=@6, NaFirmy2=@7, NaFirmy3=@8, NaFirmy4=@9, IdPocztaMiejsc=@10, KodPoczt=@11, IdMiejscowosc=@12, Ulica=@13, NrDomu=@14, NrLokalu=@15, SyFormyPraw=@16, PlaciVAT=@17, NIP=@18, NIPKlucz=@19, NIPUE=@20, PESEL=@21, Regon=@22, Regon2=@23, Regon3=@24, SyWaluty=@25, DataRozpDzial=@26, OrganRejestr=@27, DokRejestr=@28, OpisFirmy1=@29, OpisFirmy2=@30, OperOtw=@31, DataOtw=@32, Aktywny=@33, Status=@34, Oper=@35, DataCzas=@36 where OkresO=@0 and SySlow=@1 and SyPodm=@2", Parametry());
			return true;
		}
		public bool Usun()
		{
			// Deletes by key only and returns true whether or not a row matched.
			baza.PolBezW("delete from XFirmaCechy where OkresO=@0 and SySlow=@1 and SyPodm=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length);
			return true;
		}
		/// <summary>
		/// A null string is sent as "" with size 0, so a cleared field is stored as empty text, not
		/// NULL. Names, address and description fields go as DbType.String; codes go as AnsiString.
		/// Dates have size 8, flags 1 and Int16 values 2. Moving any entry shifts every placeholder
		/// after it.
		/// </summary>
		private object[] Parametry()
		{
			return new object[] {
				okresO, DbType.Int16, 2,
				(sySlow ?? ""), DbType.AnsiString, (sySlow ?? "").Length,
				(syPodm ?? ""), DbType.AnsiString, (syPodm ?? "").Length,
				dataObowOd, DbType.DateTime, 8,
				(syKraj ?? ""), DbType.AnsiString, (syKraj ?? "").Length,
				(naSkrFirmy ?? ""), DbType.String, (naSkrFirmy ?? "").Length,
				(naFirmy1 ?? ""), DbType.String, (naFirmy1 ?? "").Length,
				(naFirmy2 ?? ""), DbType.String, (naFirmy2 ?? "").Length,
				(naFirmy3 ?? ""), DbType.String, (naFirmy3 ?? "").Length,
				(naFirmy4 ?? ""), DbType.String, (naFirmy4 ?? "").Length,
				idPocztaMiejsc, DbType.Int16, 2,
				(kodPoczt ?? ""), DbType.AnsiString, (kodPoczt ?? "").Length,
				idMiejscowosc, DbType.Int16, 2,
				(ulica ?? ""), DbType.String, (ulica ?? "").Length,
				(nrDomu ?? ""), DbType.AnsiString, (nrDomu ?? "").Length,
				(nrLokalu ?? ""), DbType.AnsiString, (nrLokalu ?? "").Length,
				(syFormyPraw ?? ""), DbType.AnsiString, (syFormyPraw ?? "").Length,
				placiVAT, DbType.Boolean, 1,
				(nIP ?? ""), DbType.AnsiString, (nIP ?? "").Length,
				(nIPKlucz ?? ""), DbType.AnsiString, (nIPKlucz ?? "").Length,
				(nIPUE ?? ""), DbType.AnsiString, (nIPUE ?? "").Length,
				(pESEL ?? ""), DbType.AnsiString, (pESEL ?? "").Length,
				(regon ?? ""), DbType.AnsiString, (regon ?? "").Length,
				(regon2 ?? ""), DbType.AnsiString, (regon2 ?? "").Length,
				(regon3 ?? ""), DbType.AnsiString, (regon3 ?? "").Length,
				(syWaluty ?? ""), DbType.AnsiString, (syWaluty ?? "").Length,
				dataRozpDzial, DbType.DateTime, 8,
				(organRejestr ?? ""), DbType.String, (organRejestr ?? "").Length,
				(dokRejestr ?? ""), DbType.String, (dokRejestr ?? "").Length,
				(opisFirmy1 ?? ""), DbType.String, (opisFirmy1 ?? "").Length,
				(opisFirmy2 ?? ""), DbType.String, (opisFirmy2 ?? "").Length,
				(operOtw ?? ""), DbType.AnsiString, (operOtw ?? "").Length,
				dataOtw, DbType.DateTime, 8,
				aktywny, DbType.Boolean, 1,
				(status ?? ""), DbType.AnsiString, (status ?? "").Length,
				(oper ?? ""), DbType.AnsiString, (oper ?? "").Length,
				dataCzas, DbType.DateTime, 8 };
		}
		#endregion

		#region Implementacja IKlasaDziedzinowa
		/// <summary>Klucz: symbol podmiotu firmy ("XFC") w bieżącym okresie firmy.</summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(CntrlXOkresy.okresFirmy.okresO, "XFC", klucz); }
		/// <summary>
		/// Validation and lookup both fix the dictionary to "XFC" and the period to the current
		/// company period, so the key is the entity symbol alone.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, "XFC", klucz); }
		/// <summary>
		/// The key must exist: DajObiekt returns null for a missing row, and the short name is read
		/// from its result directly.
		/// </summary>
		public string I_PobierzOpis(string klucz) { return DajObiekt(CntrlXOkresy.okresFirmy.okresO, "XFC", klucz).naSkrFirmy; }
		/// <summary>
		/// Returns only syPodm; the lookups above take the period and "XFC" from elsewhere.
		/// </summary>
		public string I_DajKlucz() { return this.syPodm; }
		#endregion
	}
}
