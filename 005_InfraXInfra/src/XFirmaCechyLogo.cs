// Klasa dziedzinowa tabeli XFirmaCechyLogo (logo podmiotu firmy w okresie). Brakowała w częściach; pola z
// konstruktora i przypisań wołających (CntrlDaneFirmy.ZapiszLogo, DajLogo, lista płac), metody z ich wywołań.
// Klucz: OkresO, SySlow, SyPodm.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>Logo podmiotu firmy (tabela XFirmaCechyLogo).</summary>
	[InitDb]
	[InitUpr]
	public class XFirmaCechyLogo
	{
		/// <summary>
		/// Set through SetBaza and used by every query here without a null check.
		/// </summary>
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		public int okresO;
		public string sySlow = "";
		public string syPodm = "";
		/// <summary>
		/// null means there is no image. Plik then sends DBNull, and the parameter size falls back
		/// to 1.
		/// </summary>
		public byte[] logo = null;
		public string oper = "";
		public DateTime dataCzas;

		public XFirmaCechyLogo() { }

		public XFirmaCechyLogo(int okresO, string sySlow, string syPodm, byte[] logo, string oper, DateTime dataCzas)
		{
			this.okresO = okresO;
			this.sySlow = sySlow;
			this.syPodm = syPodm;
			this.logo = logo;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>Logo podmiotu w okresie; brak - null.</summary>
		public static XFirmaCechyLogo DajObiekt(int okresO, string sySlow, string syPodm)
		{
			DataTable dt = baza.PolDajDT_DA("select OkresO, SySlow, SyPodm, Logo, Oper, DataCzas from XFirmaCechyLogo where OkresO=@0 and SySlow=@1 and SyPodm=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length);
			// Returns null when no row exists for the key.
			if (dt.Rows.Count == 0) return null;
			DataRow r = dt.Rows[0];
			// A NULL Logo stays null and a NULL DataCzas becomes DateTime.MinValue. OkresO is
			// converted directly, so it must not be NULL.
			return new XFirmaCechyLogo(Convert.ToInt32(r["OkresO"]), Convert.ToString(r["SySlow"]), Convert.ToString(r["SyPodm"]),
				r.IsNull("Logo") ? null : (byte[])r["Logo"], Convert.ToString(r["Oper"]), r.IsNull("DataCzas") ? DateTime.MinValue : Convert.ToDateTime(r["DataCzas"]));
		}

		/// <summary>Loga podmiotów okresu okresO (tabela XFirmaCechyLogo w ds): kopiowane do nowego okresu.</summary>
		public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
		{
			// Loads the period's rows into table "XFirmaCechyLogo" of ds and returns what
			// PolDajDS_DA returns.
			return baza.PolDajDS_DA("select OkresO, SySlow, SyPodm, Logo, Oper, DataCzas from XFirmaCechyLogo where OkresO=@0", "XFirmaCechyLogo", ds, okresO, DbType.Int16, 2);
		}

		/// <summary>
		/// Same mapping as DajObiekt, for rows already loaded, for example by DajWszystkoOkresO.
		/// The row must carry all six columns.
		/// </summary>
		public static XFirmaCechyLogo DataRow2XFirmaCechyLogo(DataRow r)
		{
			return new XFirmaCechyLogo(Convert.ToInt32(r["OkresO"]), Convert.ToString(r["SySlow"]), Convert.ToString(r["SyPodm"]),
				r.IsNull("Logo") ? null : (byte[])r["Logo"], Convert.ToString(r["Oper"]), r.IsNull("DataCzas") ? DateTime.MinValue : Convert.ToDateTime(r["DataCzas"]));
		}

		/// <summary>
		/// Boxes either the image or DBNull, so a missing logo is stored as NULL.
		/// </summary>
		private object Plik { get { return logo == null ? (object)DBNull.Value : logo; } }

		public bool Dopisz()
		{
			// The Oper size is at least 1, so an empty operator still gets a nonzero size. The key
			// sizes are the current string lengths.
			baza.PolBezW("insert into XFirmaCechyLogo (OkresO, SySlow, SyPodm, Logo, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5)",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length,
				Plik, DbType.Binary, logo == null ? 1 : logo.Length, oper, DbType.AnsiString, Math.Max(1, oper.Length), dataCzas, DbType.DateTime, 8);
			return true;
		}

		public bool Modyfikuj()
		{
			// The key stays fixed. When logo is null, the stored image is set to NULL rather than
			// left as it was.
			baza.PolBezW("update XFirmaCechyLogo set Logo=@3, Oper=@4, DataCzas=@5 where OkresO=@0 and SySlow=@1 and SyPodm=@2",
				okresO, DbType.Int16, 2, sySlow, DbType.AnsiString, sySlow.Length, syPodm, DbType.AnsiString, syPodm.Length,
				Plik, DbType.Binary, logo == null ? 1 : logo.Length, oper, DbType.AnsiString, Math.Max(1, oper.Length), dataCzas, DbType.DateTime, 8);
			return true;
		}
	}
}
