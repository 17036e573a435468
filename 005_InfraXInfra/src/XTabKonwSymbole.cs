// Klasa dziedzinowa tabeli XTabKonwSymbole (pozycja tablicy konwersji obiekty - konto: symbol obiektu słownika
// tablicy z kontem lub analityką okresu docelowego). Brakowała w częściach; pola z konstruktora i odczytów
// wołających (CntrlTabKonwObKonto, FrmTabKonwObKontoUstalPowiazanie), metody z ich wywołań.
// Klucz: OkresO, SyTabKonw, SymbolSySlow.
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
	/// <summary>Pozycja tablicy konwersji obiekty - konto (tabela XTabKonwSymbole).</summary>
	[InitDb]
	[InitUpr]
	public class XTabKonwSymbole : IKlasaDziedzinowa
	{
		/// <summary>
		/// Static database access shared by all instances; SetBaza must be called before any query.
		/// </summary>
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		private const string Kolumny = "OkresO, SyTabKonw, SymbolSySlow, NzSymbolSySlow, OkresODocelowy, Konto, Analityka, NzAnalitykiKonta, OperZaloz, DataCzasZaloz, Oper, DataCzas";

		public int? okresO = null;
		public string syTabKonw = "";
		public string symbolSySlow = "";
		public string nzSymbolSySlow = "";
		public int? okresODocelowy = null;
		/// <summary>
		/// Unlike the other text fields, konto starts as null. P sends it as DBNull, so an entry
		/// with no account is stored as NULL rather than an empty string.
		/// </summary>
		public string konto = null;
		public string analityka = "";
		public string nzAnalitykiKonta = "";
		public string operZaloz = "";
		public DateTime? dataCzasZaloz = null;
		public string oper = "";
		public DateTime? dataCzas = null;

		public XTabKonwSymbole() { }

		public XTabKonwSymbole(int? okresO, string syTabKonw, string symbolSySlow, string nzSymbolSySlow, int? okresODocelowy, string konto,
			string analityka, string nzAnalitykiKonta, string operZaloz, DateTime? dataCzasZaloz, string oper, DateTime? dataCzas)
		{
			this.okresO = okresO;
			this.syTabKonw = syTabKonw;
			this.symbolSySlow = symbolSySlow;
			this.nzSymbolSySlow = nzSymbolSySlow;
			this.okresODocelowy = okresODocelowy;
			this.konto = konto;
			this.analityka = analityka;
			this.nzAnalitykiKonta = nzAnalitykiKonta;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>Trójka parametru (wartość, DbType, rozmiar); null - DBNull.</summary>
		private static object[] P(object w, DbType t) { return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

		#region Zapytania
		/// <summary>Pozycja tablicy konwersji w okresie o symbolu obiektu; brak - null.</summary>
		public static XTabKonwSymbole DajObiekt(int okresO, string syTabKonw, string symbolSySlow)
		{
			// Looks up by the full key. Only the first row is mapped, and no match gives null.
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XTabKonwSymbole where OkresO=@0 and SyTabKonw=@1 and SymbolSySlow=@2",
				Razem(P(okresO, DbType.Int16), P(syTabKonw, DbType.AnsiString), P(symbolSySlow, DbType.AnsiString)));
			return dt.Rows.Count == 0 ? null : DataRow2XTabKonwSymbole(dt.Rows[0]);
		}

		/// <summary>Liczba pozycji tablicy konwersji w okresie firmy.</summary>
		public static int IleSymboliDlaTablicyKonwersji(string syTabKonw)
		{
			// The period comes from CntrlXOkresy.okresFirmy rather than from a parameter, so the
			// count is for the current company period only.
			return baza.PolDajInt("select count(*) from XTabKonwSymbole where OkresO=@0 and SyTabKonw=@1",
				Razem(P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(syTabKonw, DbType.AnsiString)));
		}

		/// <summary>Pozycje wszystkich tablic konwersji okresu firmy do tabeli "XTabKonwSymbole".</summary>
		public static DataSet DajWszystkoFrmTabKonwObKonto(DataSet ds)
		{
			// Returns every conversion table of the current period at once, grouped by table
			// symbol and then by object symbol.
			baza.PolDajDS_DA("select " + Kolumny + " from XTabKonwSymbole where OkresO=@0 order by SyTabKonw, SymbolSySlow", "XTabKonwSymbole", ds,
				P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16));
			return ds;
		}

		/// <summary>Pozycje tablicy konwersji w okresie firmy do tabeli "XTabKonwSymbole".</summary>
		public static DataSet DajWszystkoOkresOSyTabKonw(DataSet ds, string syTabKonw)
		{
			// Restricted to one conversion table, ordered by object symbol.
			baza.PolDajDS_DA("select " + Kolumny + " from XTabKonwSymbole where OkresO=@0 and SyTabKonw=@1 order by SymbolSySlow", "XTabKonwSymbole", ds,
				Razem(P(CntrlXOkresy.okresFirmy.okresO, DbType.Int16), P(syTabKonw, DbType.AnsiString)));
			return ds;
		}

		public static XTabKonwSymbole DataRow2XTabKonwSymbole(DataRow dr)
		{
			XTabKonwSymbole x = new XTabKonwSymbole();
			// OkresO and OkresODocelowy are checked for NULL, so a row with either empty still
			// maps, leaving the field null.
			if (!dr.IsNull("OkresO")) x.okresO = Convert.ToInt32(dr["OkresO"]);
			x.syTabKonw = Convert.ToString(dr["SyTabKonw"]);
			x.symbolSySlow = Convert.ToString(dr["SymbolSySlow"]);
			x.nzSymbolSySlow = Convert.ToString(dr["NzSymbolSySlow"]);
			if (!dr.IsNull("OkresODocelowy")) x.okresODocelowy = Convert.ToInt32(dr["OkresODocelowy"]);
			// Konto keeps NULL as null instead of the "" that Convert.ToString would give. Callers
			// can therefore tell "no account" apart from an empty string.
			x.konto = dr.IsNull("Konto") ? null : Convert.ToString(dr["Konto"]);
			x.analityka = Convert.ToString(dr["Analityka"]);
			x.nzAnalitykiKonta = Convert.ToString(dr["NzAnalitykiKonta"]);
			x.operZaloz = Convert.ToString(dr["OperZaloz"]);
			if (!dr.IsNull("DataCzasZaloz")) x.dataCzasZaloz = Convert.ToDateTime(dr["DataCzasZaloz"]);
			x.oper = Convert.ToString(dr["Oper"]);
			if (!dr.IsNull("DataCzas")) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		private object[] Klucz() { return Razem(P(okresO, DbType.Int16), P(syTabKonw, DbType.AnsiString), P(symbolSySlow, DbType.AnsiString)); }

		public bool Dopisz()
		{
			// Inserts all fields exactly as held, including the creation and change audit fields,
			// so the caller must fill operZaloz, dataCzasZaloz, oper and dataCzas. Null dates are
			// written as NULL.
			baza.PolBezW("insert into XTabKonwSymbole (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)",
				Razem(Klucz(), P(nzSymbolSySlow, DbType.AnsiString), P(okresODocelowy, DbType.Int16), P(konto, DbType.AnsiString), P(analityka, DbType.AnsiString),
					P(nzAnalitykiKonta, DbType.AnsiString), P(operZaloz, DbType.AnsiString), P(dataCzasZaloz, DbType.DateTime), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
			return true;
		}

		public bool Modyfikuj()
		{
			// OperZaloz and DataCzasZaloz are not in the set list, so the creation audit survives
			// updates. Oper and DataCzas are taken from the fields, not stamped here.
			baza.PolBezW("update XTabKonwSymbole set NzSymbolSySlow=@3, OkresODocelowy=@4, Konto=@5, Analityka=@6, NzAnalitykiKonta=@7, Oper=@8, DataCzas=@9"
				+ " where OkresO=@0 and SyTabKonw=@1 and SymbolSySlow=@2",
				Razem(Klucz(), P(nzSymbolSySlow, DbType.AnsiString), P(okresODocelowy, DbType.Int16), P(konto, DbType.AnsiString), P(analityka, DbType.AnsiString),
					P(nzAnalitykiKonta, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
			return true;
		}

		public bool Usun()
		{
			// Deletes the single entry identified by the key fields of this instance.
			baza.PolBezW("delete from XTabKonwSymbole where OkresO=@0 and SyTabKonw=@1 and SymbolSySlow=@2", Klucz());
			return true;
		}
		#endregion

		/// <summary>
		/// The lookup members of IKlasaDziedzinowa return fixed results: null, false and "". Only
		/// I_DajKlucz reflects the instance, giving the object symbol alone as the key.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
		public bool I_SprawdzPoprawnosc(string klucz) { return false; }
		public string I_PobierzOpis(string klucz) { return ""; }
		public string I_DajKlucz() { return symbolSySlow; }
	}
}
