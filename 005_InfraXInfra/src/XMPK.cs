// Klasa dziedzinowa tabeli XMPK (słownik miejsc powstawania kosztów okresu: symbol słownika, symbol
// MPK, nazwa skrócona i pełna). Ta sama klasa stoi w częściach pod dwiema nazwami: XMPK (kopiowanie
// słowników do nowego okresu w KP) i CostCenter (CostCenterController, kopiowanie tabel okresu XInfra,
// gdzie zgodnie z DataRow2XMPK nazwa jest aliasem tej klasy). Metody z wywołań.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Miejsce powstawania kosztów (tabela XMPK); klucz: OkresO, SySlow, SyMPK.</summary>
	[InitDb]
	[InitUpr]
	public class XMPK : IKlasaDziedzinowa
	{
		private static DostepBd baza;
		private static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>Nazwa tabeli słownika.</summary>
		public const string NazwaTabeli = "XMPK";

		private const string Kolumny = "OkresO, SySlow, SyMPK, NaMPKSkr, NaMPKPelna, Oper, DataCzas";

		public int okresO = 0;
		public string sySlow = "";
		public string syMPK = "";
		public string naMPKSkr = "";
		public string naMPKPelna = "";
		public string oper = "";
		public DateTime dataCzas = DateTime.Now;

		private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

		/// <summary>Słownik okresu do tabeli "XMPK" zbioru danych.</summary>
		public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from XMPK where OkresO=@0 order by SySlow, SyMPK", "XMPK", ds, okresO, DbType.Int16, 2);
		}

		/// <summary>Słownik okresu do tabeli "XMPK" zbioru danych okna słownika.</summary>
		public static DataSet DajWszystkoOkresOMod(DataSet ds, int okresO)
		{
			return DajWszystkoOkresO(okresO, ds);
		}

		public static XMPK DajObiekt(int okresO, string sySlow, string syMPK)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XMPK where OkresO=@0 AND SySlow=@1 AND SyMPK=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, Math.Max(1, sySlow.Length), syMPK, DbType.AnsiString, Math.Max(1, syMPK.Length));
			return dt.Rows.Count == 0 ? null : DataRow2XMPK(dt.Rows[0]);
		}

		public static XMPK DataRow2XMPK(DataRow dr)
		{
			XMPK m = new XMPK();
			m.okresO = Convert.ToInt32(dr["OkresO"]);
			m.sySlow = dr.IsNull("SySlow") ? "" : Convert.ToString(dr["SySlow"]).Trim();
			m.syMPK = Convert.ToString(dr["SyMPK"]).Trim();
			m.naMPKSkr = dr.IsNull("NaMPKSkr") ? "" : Convert.ToString(dr["NaMPKSkr"]);
			m.naMPKPelna = dr.IsNull("NaMPKPelna") ? "" : Convert.ToString(dr["NaMPKPelna"]);
			m.oper = dr.IsNull("Oper") ? "" : Convert.ToString(dr["Oper"]);
			if (!dr.IsNull("DataCzas")) m.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return m;
		}

		/// <summary>
		/// Kopiuje do nowego okresu miejsca kosztów okresu poprzedniego, których w nowym jeszcze nie ma;
		/// zwraca liczbę skopiowanych.
		/// </summary>
		public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
		{
			return baza.PolBezW("insert into XMPK (" + Kolumny + ") select @0, t1.SySlow, t1.SyMPK, t1.NaMPKSkr, t1.NaMPKPelna, @1, GetDate() from XMPK t1 " +
				"where t1.OkresO=@2 and not exists (select 1 from XMPK t2 where t2.OkresO=@0 and t2.SySlow=t1.SySlow and t2.SyMPK=t1.SyMPK)",
				okres, DbType.Int16, 2, upr.Login, DbType.AnsiString, Math.Max(1, upr.Login.Length), popOkres, DbType.Int16, 2);
		}

		private object[] Wartosci()
		{
			return new object[] { okresO, DbType.Int16, 2, sySlow ?? "", DbType.AnsiString, Math.Max(1, (sySlow ?? "").Length), syMPK, DbType.AnsiString, Math.Max(1, syMPK.Length),
				naMPKSkr ?? "", DbType.AnsiString, Math.Max(1, (naMPKSkr ?? "").Length), naMPKPelna ?? "", DbType.AnsiString, Math.Max(1, (naMPKPelna ?? "").Length),
				oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), dataCzas, DbType.DateTime, 8 };
		}

		public bool Dopisz()
		{
			baza.PolBezW("insert into XMPK (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6)", Wartosci());
			return true;
		}

		public bool Modyfikuj()
		{
			baza.PolBezW("update XMPK set NaMPKSkr=@3, NaMPKPelna=@4, Oper=@5, DataCzas=@6 where OkresO=@0 AND SySlow=@1 AND SyMPK=@2", Wartosci());
			return true;
		}

		public bool Usun()
		{
			baza.PolBezW("delete from XMPK where OkresO=@0 AND SySlow=@1 AND SyMPK=@2", Wartosci());
			return true;
		}

		#region IKlasaDziedzinowa
		public string I_DajKlucz() { return syMPK; }
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(CntrlXOkresy.okresFirmy.okresO, sySlow, klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return I_PobierzObiekt(klucz) != null; }
		public string I_PobierzOpis(string klucz) { XMPK m = I_PobierzObiekt(klucz) as XMPK; return m == null ? "" : m.naMPKSkr; }
		#endregion
	}
}
