// Domain class of the towns dictionary (table XSlMiast): lookups by number, name and name key,
// add, change and the next free number. A town hangs under a municipality (XSlGmin) for Poland.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>
	/// Słownik miejscowości (tabela XSlMiast).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XSlMiast : IKlasaDziedzinowa
	{
		static Infra.Bazy.DostepBd baza;
		static Infra.Bezpieczenstwo.Uprawnienia upr;
		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "nrMiasta, nMiasta, lpGmina, nazwaKlucz, syKraj, komentarzKodPoczt, komentarzSyWoj, miastoWies, oper, dataCzas";

		public int nrMiasta = 0;
		public string nMiasta = "";
		/// <summary>Numer gminy (0 poza Polską).</summary>
		public int lpGmina = 0;
		/// <summary>Klucz nazwy do wyszukiwania, zob. ObliczNazwaKlucz.</summary>
		public string nazwaKlucz = "";
		public string syKraj = "";
		public string komentarzKodPoczt = "";
		/// <summary>Sugerowany symbol województwa.</summary>
		public string komentarzSyWoj = "";
		/// <summary>'M' miasto, 'W' wieś, ' ' nieokreślone.</summary>
		public char miastoWies = ' ';
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XSlMiast(int nrMiasta, string nMiasta, int lpGmina, string nazwaKlucz, string syKraj, string komentarzKodPoczt,
			string komentarzSyWoj, char miastoWies, string oper, DateTime dataCzas)
		{
			this.nrMiasta = nrMiasta;
			this.nMiasta = nMiasta;
			this.lpGmina = lpGmina;
			this.nazwaKlucz = nazwaKlucz;
			this.syKraj = syKraj;
			this.komentarzKodPoczt = komentarzKodPoczt;
			this.komentarzSyWoj = komentarzSyWoj;
			this.miastoWies = miastoWies;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		public XSlMiast() { }

		/// <summary>
		/// Klucz nazwy: wielkie litery bez polskich znaków diakrytycznych, tylko litery i cyfry
		/// (separatory członów nazwy pomijane), np. "Bielsko-Biała" = "BIELSKOBIALA".
		/// </summary>
		public static string ObliczNazwaKlucz(string nazwa)
		{
			if (nazwa == null) return "";
			const string pl = "ĄĆĘŁŃÓŚŹŻ";
			const string lat = "ACELNOSZZ";
			StringBuilder sb = new StringBuilder();
			foreach (char c0 in nazwa.ToUpper())
			{
				int i = pl.IndexOf(c0);
				char c = i >= 0 ? lat[i] : c0;
				if (char.IsLetterOrDigit(c)) sb.Append(c);
			}
			return sb.ToString();
		}

		#region Statyczne metody obslugi bazy
		/// <summary>Wszystkie miejscowości do tabeli "XSlMiast" zbioru ds (klucz NrMiasta).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XSlMiast", "XSlMiast", ds);
			UstawKlucz(ds);
			return ds;
		}
		/// <summary>Miejscowości do kontrolki wyboru, wg nazwy; syKraj niepusty ogranicza do kraju.</summary>
		public static DataSet DajWszystkoDoKontrolki(DataSet ds, string syKraj)
		{
			if (string.IsNullOrEmpty(syKraj))
				baza.PolDajDS_DA("select " + Kolumny + " from XSlMiast order by nMiasta", "XSlMiast", ds);
			else
				baza.PolDajDS_DA("select " + Kolumny + " from XSlMiast where SyKraj=@0 order by nMiasta", "XSlMiast", ds,
					syKraj, DbType.AnsiString, syKraj.Length);
			UstawKlucz(ds);
			return ds;
		}
		private static void UstawKlucz(DataSet ds)
		{
			if (ds.Tables["XSlMiast"].PrimaryKey.Length == 0)
				ds.Tables["XSlMiast"].PrimaryKey = new DataColumn[] { ds.Tables["XSlMiast"].Columns["NrMiasta"] };
		}
		/// <summary>Miejscowości o nazwie w województwie (gmina - powiat - województwo) do tabeli "XSlMiast".</summary>
		public static DataSet DajMiastaDlaWojNazwa(DataSet ds, string syWoj, string nMiasta)
		{
			baza.PolDajDS_DA("select m.nrMiasta, m.nMiasta, m.lpGmina, m.nazwaKlucz, m.syKraj, m.komentarzKodPoczt, m.komentarzSyWoj, m.miastoWies, m.oper, m.dataCzas " +
				"from XSlMiast m, XSlGmin g, XSlPow p where m.LpGmina=g.LpGmina and g.LpPow=p.LpPow and p.SyWoj=@0 and m.NMiasta=@1",
				"XSlMiast", ds, syWoj, DbType.AnsiString, syWoj.Length, nMiasta, DbType.String, nMiasta.Length);
			return ds;
		}
		/// <summary>
		/// Jak DajMiastaDlaWojNazwa, lecz województwo podane nazwą, a miejscowość porównywana kluczem
		/// nazwy (miasta i wsie).
		/// </summary>
		public static DataSet DajMiastaWsieDlaWojNazwa(DataSet ds, string nWojew, string nMiasta)
		{
			string klucz = ObliczNazwaKlucz(nMiasta);
			baza.PolDajDS_DA("select m.nrMiasta, m.nMiasta, m.lpGmina, m.nazwaKlucz, m.syKraj, m.komentarzKodPoczt, m.komentarzSyWoj, m.miastoWies, m.oper, m.dataCzas " +
				"from XSlMiast m, XSlGmin g, XSlPow p, XSlWoj w where m.LpGmina=g.LpGmina and g.LpPow=p.LpPow and p.SyWoj=w.SyWoj " +
				"and upper(w.NWojew)=@0 and m.NazwaKlucz=@1",
				"XSlMiast", ds, (nWojew ?? "").ToUpper(), DbType.String, (nWojew ?? "").Length, klucz, DbType.AnsiString, klucz.Length);
			return ds;
		}
		public static XSlMiast DajObiekt(int nrMiasta)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlMiast where NrMiasta=@0", nrMiasta, DbType.Int16, 2);
			return dt.Rows.Count > 0 ? DataRow2XSlMiast(dt.Rows[0]) : null;
		}
		public static XSlMiast DajObiekt(int? nrMiasta)
		{
			return nrMiasta.HasValue ? DajObiekt(nrMiasta.Value) : null;
		}
		/// <summary>Miejscowość o nazwie w gminie; null gdy brak.</summary>
		public static XSlMiast DajObiekt(int lpGmina, string nMiasta)
		{
			if (nMiasta == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlMiast where LpGmina=@0 and NMiasta=@1",
				lpGmina, DbType.Int16, 2, nMiasta, DbType.String, nMiasta.Length);
			return dt.Rows.Count > 0 ? DataRow2XSlMiast(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(int nrMiasta)
		{
			return baza.PolDajInt("select count(*) from XSlMiast where NrMiasta=@0", nrMiasta, DbType.Int16, 2) > 0;
		}
		/// <summary>Czy w kraju jest miejscowość o tym kluczu nazwy.</summary>
		public static bool CzyIstniejeNazwaKluczWKraju(string nazwaKlucz, string syKraj)
		{
			return baza.PolDajInt("select count(*) from XSlMiast where NazwaKlucz=@0 and SyKraj=@1",
				nazwaKlucz, DbType.AnsiString, nazwaKlucz.Length, syKraj, DbType.AnsiString, syKraj.Length) > 0;
		}
		/// <summary>Czy w gminie jest miejscowość o tej nazwie.</summary>
		public static bool CzyIstniejeNazwaWGminie(string nMiasta, int lpGmina)
		{
			return baza.PolDajInt("select count(*) from XSlMiast where NMiasta=@0 and LpGmina=@1",
				nMiasta, DbType.String, nMiasta.Length, lpGmina, DbType.Int16, 2) > 0;
		}
		/// <summary>
		/// Sprawdza nazwę nowej miejscowości w kraju innym niż Polska: true, gdy w tym kraju nie ma
		/// jeszcze miejscowości o tym kluczu nazwy.
		/// </summary>
		public static bool TestMiasto(string nMiasta, string syKraj)
		{
			return !CzyIstniejeNazwaKluczWKraju(ObliczNazwaKlucz(nMiasta), syKraj);
		}
		/// <summary>Numer miejscowości o nazwie w kraju (pierwszej wg numeru); 0 gdy brak.</summary>
		public static int SzukajNMiastaWKraj(string nMiasta, string syKraj)
		{
			if (string.IsNullOrEmpty(nMiasta)) return 0;
			DataTable dt = baza.PolDajDT_DA("select NrMiasta from XSlMiast where NMiasta=@0 and SyKraj=@1 order by NrMiasta",
				nMiasta, DbType.String, nMiasta.Length, syKraj, DbType.AnsiString, syKraj.Length);
			return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
		}
		/// <summary>Numer polskiej miejscowości o kluczu nazwy jak podana nazwa (pierwszej wg numeru); 0 gdy brak.</summary>
		public static int SzukajNMiastaPLpoKluczu(string nMiasta)
		{
			string klucz = ObliczNazwaKlucz(nMiasta);
			if (klucz == "") return 0;
			DataTable dt = baza.PolDajDT_DA("select NrMiasta from XSlMiast where NazwaKlucz=@0 and SyKraj='PL' order by NrMiasta",
				klucz, DbType.AnsiString, klucz.Length);
			return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
		}
		/// <summary>Wszystkie polskie miejscowości o kluczu nazwy jak podana nazwa (lub klucz).</summary>
		public static List<XSlMiast> SzukajWieluNMiastaPLpoKluczu(string nMiasta)
		{
			string klucz = ObliczNazwaKlucz(nMiasta);
			List<XSlMiast> lista = new List<XSlMiast>();
			if (klucz == "") return lista;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlMiast where NazwaKlucz=@0 and SyKraj='PL' order by NrMiasta",
				klucz, DbType.AnsiString, klucz.Length);
			foreach (DataRow r in dt.Rows) lista.Add(DataRow2XSlMiast(r));
			return lista;
		}
		/// <summary>Numer miejscowości o dokładnie tej nazwie (bez względu na wielkość liter); 0 gdy brak.</summary>
		public static int SzukajNrMiastaDokladnie(string nMiasta)
		{
			if (string.IsNullOrEmpty(nMiasta)) return 0;
			DataTable dt = baza.PolDajDT_DA("select NrMiasta from XSlMiast where upper(NMiasta)=@0 order by NrMiasta",
				nMiasta.ToUpper(), DbType.String, nMiasta.Length);
			return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
		}
		/// <summary>Nazwa miejscowości z jej gminą, powiatem i województwem; null gdy brak miejscowości.</summary>
		public static DaneMiejscowosci DajDaneMiejscowosci(int nrMiasta)
		{
			DataTable dt = baza.PolDajDT_DA("select m.NMiasta, g.NGmina, p.NPowiat, w.NWojew from XSlMiast m " +
				"left outer join XSlGmin g on g.LpGmina=m.LpGmina left outer join XSlPow p on p.LpPow=g.LpPow " +
				"left outer join XSlWoj w on w.SyWoj=p.SyWoj where m.NrMiasta=@0", nrMiasta, DbType.Int16, 2);
			if (dt.Rows.Count == 0) return null;
			DataRow r = dt.Rows[0];
			return new DaneMiejscowosci(r["NMiasta"].ToString(), r["NGmina"].ToString(), r["NPowiat"].ToString(), r["NWojew"].ToString());
		}
		public static DaneMiejscowosci DajDaneMiejscowosci(int? nrMiasta)
		{
			return nrMiasta.HasValue ? DajDaneMiejscowosci(nrMiasta.Value) : null;
		}
		public static XSlMiast DataRow2XSlMiast(DataRow dr)
		{
			XSlMiast x = new XSlMiast();
			x.nrMiasta = Convert.ToInt32(dr["NrMiasta"]);
			x.nMiasta = dr["NMiasta"].ToString();
			x.lpGmina = dr["LpGmina"] == DBNull.Value ? 0 : Convert.ToInt32(dr["LpGmina"]);
			x.nazwaKlucz = dr["NazwaKlucz"].ToString();
			x.syKraj = dr["SyKraj"].ToString();
			x.komentarzKodPoczt = dr["KomentarzKodPoczt"].ToString();
			x.komentarzSyWoj = dr["KomentarzSyWoj"].ToString();
			string mw = dr["MiastoWies"].ToString();
			x.miastoWies = mw.Length > 0 ? mw[0] : ' ';
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		/// <summary>Następny wolny numer miejscowości (największy + 1).</summary>
		/// <summary>
		/// Liczba odwołań do miejscowości w adresach słowników XInfra: kontrahentów i ich adresów do
		/// korespondencji, firmy i jej adresów, banków i urzędów skarbowych.
		/// </summary>
		public static int IleOdwolan(int nrMiasta)
		{
			return baza.PolDajInt("select (select count(*) from XSlKth where IdMiejscowosc=@0 or IdPocztaMiejsc=@0)" +
				" + (select count(*) from XSlKthKoresp where IdMiejscowosc=@0 or IdPocztaMiejsc=@0)" +
				" + (select count(*) from XFirmaCechy where IdMiejscowosc=@0 or IdPocztaMiejsc=@0)" +
				" + (select count(*) from XFirmaCechyKoresp where IdMiejscowosc=@0 or IdPocztaMiejsc=@0)" +
				" + (select count(*) from XSlBank where NrMiasta=@0) + (select count(*) from XSlUS where NrMiasta=@0)",
				nrMiasta, DbType.Int32, 4);
		}
		public int DajNumerKolejny()
		{
			return baza.PolDajInt("select coalesce(max(NrMiasta), 0) + 1 from XSlMiast");
		}
		public bool Dopisz()
		{
			baza.PolBezW("insert into XSlMiast(NrMiasta, NMiasta, LpGmina, NazwaKlucz, SyKraj, KomentarzKodPoczt, KomentarzSyWoj, MiastoWies, Oper, DataCzas) " +
				"values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany miejscowości o numerze nrMiasta.</summary>
		public bool Modyfikuj()
		{
			baza.PolBezW("update XSlMiast set NMiasta=@1, LpGmina=@2, NazwaKlucz=@3, SyKraj=@4, KomentarzKodPoczt=@5, KomentarzSyWoj=@6, " +
				"MiastoWies=@7, Oper=@8, DataCzas=@9 where NrMiasta=@0", Parametry());
			return true;
		}
		public bool Usun()
		{
			baza.PolBezW("delete from XSlMiast where NrMiasta=@0", nrMiasta, DbType.Int16, 2);
			return true;
		}
		private object[] Parametry()
		{
			string mw = miastoWies.ToString();
			return new object[] {
				nrMiasta, DbType.Int16, 2,
				nMiasta, DbType.String, nMiasta.Length,
				lpGmina, DbType.Int16, 2,
				nazwaKlucz, DbType.AnsiString, nazwaKlucz.Length,
				syKraj, DbType.AnsiString, syKraj.Length,
				komentarzKodPoczt, DbType.AnsiString, komentarzKodPoczt.Length,
				komentarzSyWoj, DbType.AnsiString, komentarzSyWoj.Length,
				mw, DbType.AnsiStringFixedLength, 1,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 8 };
		}

		#region Implementacja IKlasaDziedzinowa
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(Int32.Parse(klucz)); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(Int32.Parse(klucz)); }
		public string I_PobierzOpis(string klucz) { return DajObiekt(Int32.Parse(klucz)).nMiasta; }
		public string I_DajKlucz() { return this.nrMiasta.ToString(); }
		#endregion
	}

	/// <summary>
	/// Nazwa miejscowości z nazwami jej gminy, powiatu i województwa.
	/// </summary>
	public class DaneMiejscowosci
	{
		public DaneMiejscowosci(string nazwaMiasta, string gmina, string powiat, string wojewodztwo)
		{
			this.NazwaMiasta = nazwaMiasta;
			this.Gmina = gmina;
			this.Powiat = powiat;
			this.Wojewodztwo = wojewodztwo;
		}
		public string NazwaMiasta { get; private set; }
		public string Gmina { get; private set; }
		public string Powiat { get; private set; }
		public string Wojewodztwo { get; private set; }
	}
}
