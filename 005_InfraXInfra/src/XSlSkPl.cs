// Domain class of the salary components dictionary (table XSlSkPl, key KodSkl): every component of
// pay, absence, deduction, business trip and so on, with its dictionary symbol (sySlowSkPl, the
// first letter of the code), type, order of calculation and ZUS/income codes. Lookups by code,
// type, income code and ZUS code; add, change, delete.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra
{
	/// <summary>
	/// Słownik składników płac (tabela XSlSkPl).
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XSlSkPl : IKlasaDziedzinowa
	{
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>
		/// Fields are read back by name, not position, so this order only fixes the column order of
		/// filled tables; the insert and update statements list their columns themselves.
		/// </summary>
		private const string Kolumny = "kodSkl, sySlowSkPl, nazwaSkr, nazwaDoPaska, rodzajMiaryEw, typSkPl, kod1, drukAngaz, wylacznoscKadr, pisacSlownie, syWaluty, kolejnoscOblicz, kolejnoscPotrac, kolumnaPaska, sposKorektyTerU, cykl, zaliczacSwieta, zawieszaUmowe, obnizaWymCzP, metodaZaokr, dokladnosc, nrTablicyKP, kodZusP, kodZusPKorekta, kodZusP3, kodPrzych, oper, dataCzas";

		public string kodSkl = "";
		public char sySlowSkPl = ' ';
		public string nazwaSkr = "";
		public string nazwaDoPaska = "";
		public char rodzajMiaryEw = ' ';
		public string typSkPl = "";
		public char kod1 = ' ';
		public bool drukAngaz = false;
		public bool wylacznoscKadr = false;
		public bool pisacSlownie = false;
		public string syWaluty = "";
		public int kolejnoscOblicz = 0;
		public int kolejnoscPotrac = 0;
		public char kolumnaPaska = ' ';
		public char sposKorektyTerU = ' ';
		/// <summary>
		/// Single-character fields hold one-letter codes. Their initial values also serve as
		/// fallbacks in DataRow2XSlSkPl when the column is null or empty; for example, an empty
		/// Cykl yields 'M'.
		/// </summary>
		public char cykl = 'M';
		public bool zaliczacSwieta = false;
		public bool zawieszaUmowe = false;
		public bool obnizaWymCzP = false;
		public char metodaZaokr = '0';
		/// <summary>
		/// Also the fallback when Dokladnosc is null in the database.
		/// </summary>
		public decimal dokladnosc = 0.01M;
		/// <summary>
		/// A value of 0 means no KP table; DajNrTablicyKP reports it as null.
		/// </summary>
		public int nrTablicyKP = 0;
		public string kodZusP = "";
		public string kodZusPKorekta = "";
		public string kodZusP3 = "";
		public string kodPrzych = "";
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		public XSlSkPl() { }

		#region Metody statyczne
		/// <summary>Wszystkie składniki do tabeli "XSlSkPl" (wg kodu).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl order by KodSkl", "XSlSkPl", ds);
			return ds;
		}
		/// <summary>Składniki jednego słownika (symbol słownika, np. "Z", "A") do tabeli "XSlSkPl".</summary>
		public static DataSet DajObszarSlownika(string sySlowSkPl, DataSet ds)
		{
			// A null or empty symbol becomes "" and matches the @0='' branch, so every component
			// is returned. Math.Max keeps the declared parameter size at least 1 for the empty
			// string.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl where (@0='' or SySlowSkPl=@0) order by KodSkl", "XSlSkPl", ds,
				sySlowSkPl ?? "", DbType.AnsiString, Math.Max(1, (sySlowSkPl ?? "").Length));
			return ds;
		}
		/// <summary>Składniki o kodzie ZUS (kodZusP) do tabeli "XSlSkPl".</summary>
		public static DataSet DajWszystkoKodZusP(string kodZusP, DataSet ds)
		{
			// kodZusP must be non-null, since its Length is read.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl where KodZusP=@0 order by KodSkl", "XSlSkPl", ds,
				kodZusP, DbType.AnsiString, kodZusP.Length);
			return ds;
		}
		/// <summary>Składniki o kodzie przychodu do tabeli "XSlSkPl".</summary>
		public static DataSet DajKodPrzych(string kodPrzych, DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl where KodPrzych=@0 order by KodSkl", "XSlSkPl", ds,
				kodPrzych, DbType.AnsiString, kodPrzych.Length);
			return ds;
		}
		/// <summary>
		/// Same query with the arguments in the other order.
		/// </summary>
		public static DataSet DajKodPrzych(DataSet ds, string kodPrzych)
		{
			return DajKodPrzych(kodPrzych, ds);
		}
		/// <summary>Kod przychodu składnika; null gdy brak składnika.</summary>
		public static string DajKodPrzych(string kodSkl)
		{
			XSlSkPl s = DajObiekt(kodSkl);
			// Returns null only when the component doesn't exist. A component whose KodPrzych is
			// NULL yields "", because DataRow2XSlSkPl maps DBNull to "" through ToString.
			return s == null ? null : s.kodPrzych;
		}
		/// <summary>Składniki bez kodu przychodu o danym rodzaju miary ewidencji do tabeli "XSlSkPl".</summary>
		public static DataSet DajPustyKodPrzychIEwid(DataSet ds, string rodzajMiaryEw)
		{
			// Both a NULL and an empty KodPrzych count as having no income code.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl where (KodPrzych is null or KodPrzych='') and RodzajMiaryEw=@0 order by KodSkl", "XSlSkPl", ds,
				rodzajMiaryEw, DbType.AnsiStringFixedLength, 1);
			return ds;
		}
		public static bool HasRecordsWithKodPrzychodu(string kodPrzych)
		{
			return baza.PolDajInt("select count(*) from XSlSkPl where KodPrzych=@0", kodPrzych, DbType.AnsiString, kodPrzych.Length) > 0;
		}
		/// <summary>Wiersz składnika o kodzie w tabeli składników słownika płac; brak - null.</summary>
		public static KPSKLPLDataSet.XSlSkPlRow FindByKodSkl(KPSKLPLDataSet.XSlSkPlDataTable dt, string kodSkl)
		{
			// The scan runs in memory over the typed table, in row order, and returns the first
			// match. Deleted rows are skipped before KodSkl is read, because reading a field of a
			// deleted row throws DeletedRowInaccessibleException. The comparison is exact:
			// case-sensitive and untrimmed.
			foreach (KPSKLPLDataSet.XSlSkPlRow r in dt)
				if (r.RowState != DataRowState.Deleted && r.KodSkl == kodSkl) return r;
			return null;
		}
		public static XSlSkPl DajObiekt(string kodSkl)
		{
			// A null code returns null without a query, because the Length below would throw.
			if (kodSkl == null) return null;
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlSkPl where KodSkl=@0", kodSkl, DbType.AnsiString, kodSkl.Length);
			return dt.Rows.Count > 0 ? DataRow2XSlSkPl(dt.Rows[0]) : null;
		}
		public static bool CzyIstnieje(string kodSkl)
		{
			if (kodSkl == null) return false;
			return baza.PolDajInt("select count(*) from XSlSkPl where KodSkl=@0", kodSkl, DbType.AnsiString, kodSkl.Length) > 0;
		}
		/// <summary>Nazwa skrócona składnika; "" gdy brak składnika.</summary>
		public static string DajNazweSkr(string kodSkl)
		{
			// Each of these single-field getters reads the whole row through DajObiekt, then falls
			// back to a fixed value when the component is missing.
			XSlSkPl s = DajObiekt(kodSkl);
			return s == null ? "" : s.nazwaSkr;
		}
		/// <summary>Typ składnika; "" gdy brak składnika.</summary>
		public static string DajTypSkPl(string kodSkl)
		{
			XSlSkPl s = DajObiekt(kodSkl);
			return s == null ? "" : s.typSkPl;
		}
		/// <summary>Rodzaj miary ewidencji składnika; ' ' gdy brak składnika.</summary>
		public static char DajRodzajMiaryEw(string kodSkl)
		{
			XSlSkPl s = DajObiekt(kodSkl);
			return s == null ? ' ' : s.rodzajMiaryEw;
		}
		/// <summary>Numer tablicy KP składnika; null gdy brak składnika lub tablicy (0).</summary>
		public static int? DajNrTablicyKP(string kodSkl)
		{
			XSlSkPl s = DajObiekt(kodSkl);
			// Example: nrTablicyKP 0 gives null, and 5 gives 5.
			return s == null || s.nrTablicyKP == 0 ? (int?)null : s.nrTablicyKP;
		}
		/// <summary>Kolejność obliczenia składnika; 0 gdy brak składnika.</summary>
		public static int DajKolejnoscObliczenia(string kodSkl)
		{
			XSlSkPl s = DajObiekt(kodSkl);
			return s == null ? 0 : s.kolejnoscOblicz;
		}
		/// <summary>Największa kolejność obliczenia w słowniku.</summary>
		public static int DajMaxKolejnoscObliczenia()
		{
			// coalesce makes an empty table give 0 instead of NULL.
			return baza.PolDajInt("select coalesce(max(KolejnoscOblicz), 0) from XSlSkPl");
		}
		/// <summary>Największa kolejność obliczenia składników o kodzie przychodu.</summary>
		public static int DajMaxKolejnoscObliczeniaDlaKodPrzych(string kodPrzych)
		{
			if (kodPrzych == null) return 0;
			// The null guard comes before the Length read. An unknown code also gives 0 through
			// coalesce.
			return baza.PolDajInt("select coalesce(max(KolejnoscOblicz), 0) from XSlSkPl where KodPrzych=@0", kodPrzych, DbType.AnsiString, kodPrzych.Length);
		}
		/// <summary>Największa kolejność obliczenia składników klucza zaliczania kodKlucza (KPOpisKlZal), bez składnika kodSkl.</summary>
		public static int DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(string kodKlucza, string kodSkl)
		{
			if (kodKlucza == null) return 0;
			// Both codes are trimmed, so "K1 " matches "K1". A null kodSkl becomes "", which
			// leaves only components with an empty code out of the maximum. Example: key K1 has A
			// with order 5 and B with order 9; excluding B gives 5.
			kodKlucza = kodKlucza.Trim();
			kodSkl = (kodSkl ?? "").Trim();
			return baza.PolDajInt("select coalesce(max(s.KolejnoscOblicz), 0) from XSlSkPl s join KPOpisKlZal k on k.KodSkl=s.KodSkl where k.KodKlucza=@0 AND s.KodSkl<>@1",
				kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length), kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length));
		}
		/// <summary>Największa kolejność potrącania w słowniku.</summary>
		public static int DajMaxKolejnoscPotracania()
		{
			return baza.PolDajInt("select coalesce(max(KolejnoscPotrac), 0) from XSlSkPl");
		}
		/// <summary>Kod i nazwa skrócona wszystkich składników.</summary>
		public static KodOpis[] DajSkladniki()
		{
			return KodyOpisy(baza.PolDajDT_DA("select KodSkl, NazwaSkr from XSlSkPl order by KodSkl"));
		}
		/// <summary>
		/// Składniki słownika typu (symbol słownika; maska typu - dokładny typ albo wzorzec LIKE, pusta
		/// - każdy typ) jako symbol (kod) i opis (nazwa skrócona).
		/// </summary>
		public static SymbolOpis[] DajSkladniki(TypSkladnikaPlacy typ)
		{
			return DajSkladniki(typ, "");
		}
		/// <summary>Jak DajSkladniki(typ), z dodatkowym warunkiem SQL wołającego (" AND ...").</summary>
		public static SymbolOpis[] DajSkladniki(TypSkladnikaPlacy typ, string filtrDodatkowy)
		{
			// An empty symbol or mask switches off its condition through the ='' branch. The mask
			// is used with LIKE, so its SQL wildcards apply. filtrDodatkowy is copied verbatim
			// into the SQL text before "order by", so it must begin with a space and a connective
			// such as " AND".
			DataTable dt = baza.PolDajDT_DA("select KodSkl, NazwaSkr from XSlSkPl where (@0='' or SySlowSkPl=@0) and (@1='' or TypSkPl like @1)"
				+ (filtrDodatkowy ?? "") + " order by KodSkl",
				typ.SymbolSlSkPl, DbType.AnsiString, typ.SymbolSlSkPl.Length, typ.MaskaTypu, DbType.AnsiString, typ.MaskaTypu.Length);
			List<SymbolOpis> lista = new List<SymbolOpis>();
			foreach (DataRow r in dt.Rows) lista.Add(new SymbolOpis(r["KodSkl"].ToString(), r["NazwaSkr"].ToString()));
			return lista.ToArray();
		}
		/// <summary>Kody składników słownika typu (zob. DajSkladniki(typ)).</summary>
		public static string[] DajSkladnikiPlacODanymTypie(TypSkladnikaPlacy typ)
		{
			List<string> kody = new List<string>();
			// Only the codes are kept, in the same KodSkl order.
			foreach (SymbolOpis s in DajSkladniki(typ)) kody.Add(s.Symbol);
			return kody.ToArray();
		}
		/// <summary>Składniki o typie albo symbolu słownika (kod, nazwa skrócona).</summary>
		public static KodOpis[] DajSkladnikiOTypieLubSySlow(string typSkPl, string sySlowSkPl)
		{
			// A row matches if either the type or the symbol fits. Both arguments must be
			// non-null, since their Length is read.
			return KodyOpisy(baza.PolDajDT_DA("select KodSkl, NazwaSkr from XSlSkPl where TypSkPl=@0 or SySlowSkPl=@1 order by KodSkl",
				typSkPl, DbType.AnsiString, typSkPl.Length, sySlowSkPl, DbType.AnsiString, sySlowSkPl.Length));
		}
		/// <summary>Składniki o kodzie przychodu (kod, nazwa skrócona).</summary>
		public static KodOpis[] DajSkladnikiDlaKodPrzych(string kodPrzych)
		{
			return KodyOpisy(baza.PolDajDT_DA("select KodSkl, NazwaSkr from XSlSkPl where KodPrzych=@0 order by KodSkl",
				kodPrzych, DbType.AnsiString, kodPrzych.Length));
		}
		/// <summary>Kody składników słownika o numerze tablicy KP.</summary>
		public static string[] DajSkladnikiDlaTypNrTablicy(int nrTablicyKP, string sySlowSkPl)
		{
			DataTable dt = baza.PolDajDT_DA("select KodSkl from XSlSkPl where NrTablicyKP=@0 and SySlowSkPl=@1 order by KodSkl",
				nrTablicyKP, DbType.Int32, 4, sySlowSkPl, DbType.AnsiString, sySlowSkPl.Length);
			List<string> kody = new List<string>();
			foreach (DataRow r in dt.Rows) kody.Add(r["KodSkl"].ToString());
			return kody.ToArray();
		}
		/// <summary>
		/// Kody składników słownika o kodzie ZUS z przedziału kodOd..kodDo, każdy poprzedzony
		/// przecinkiem (np. ",Z001,Z002").
		/// </summary>
		public static string DajKodySkladnikow(string sySlowSkPl, string kodZusOd, string kodZusDo)
		{
			// KodZusP is compared as text, so the range is lexicographic: with "100".."199", the
			// code "1500" is included, because '5' < '9'.
			DataTable dt = baza.PolDajDT_DA("select KodSkl from XSlSkPl where SySlowSkPl=@0 and KodZusP>=@1 and KodZusP<=@2 order by KodSkl",
				sySlowSkPl, DbType.AnsiString, sySlowSkPl.Length, kodZusOd, DbType.AnsiString, kodZusOd.Length, kodZusDo, DbType.AnsiString, kodZusDo.Length);
			string wynik = "";
			// Each code is prefixed with a comma, so the result starts with a comma when non-empty
			// and is "" when nothing matches.
			foreach (DataRow r in dt.Rows) wynik += "," + r["KodSkl"].ToString();
			return wynik;
		}
		/// <summary>Wszystkie składniki do tabeli okna algorytmów (wg kolejności obliczenia).</summary>
		public static DataTable DajSkladnikiDoOknaKPAlgorytmy(DataTable dt)
		{
			DataSet ds = dt.DataSet;
			// A DataTable can belong to only one DataSet. So a standalone dt is wrapped in a new
			// DataSet, and one already in a DataSet is left where it is. The query then targets dt
			// by its TableName within that DataSet.
			if (ds == null)
			{
				ds = new DataSet();
				ds.Tables.Add(dt);
			}
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl order by KolejnoscOblicz, KodSkl", dt.TableName, ds);
			return dt;
		}
		/// <summary>Czy składnik kodSkl jest użyty (stałe składniki umów) - blokada usunięcia.</summary>
		public static bool PowiazaniaKodSkl(string kodSkl)
		{
			// A null kodSkl throws here when Length is read. An empty one is sent with size 1.
			return baza.PolDajInt("select count(*) from KPStaleSkladniki where KodSkladnika=@0", kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length)) > 0;
		}
		/// <summary>Filtr DataTable.Select składników słownika typu (SySlowSkPl) o typie zgodnym z maską (początek TypSkPl).</summary>
		public static string FiltrTypSkPl_EXPMP(TypSkladnikaPlacy typ)
		{
			// This builds a DataTable.Select expression, not SQL. Quotes are doubled to keep the
			// literal intact. Trailing '*' and '%' are stripped from the mask and one '%' is
			// appended, giving a prefix match. Example: symbol "Z" and mask "PR*" give
			// "SySlowSkPl='Z' AND TypSkPl LIKE 'PR%'". An empty mask leaves only the symbol
			// condition.
			string f = "SySlowSkPl='" + typ.SymbolSlSkPl.Replace("'", "''") + "'";
			if (!string.IsNullOrEmpty(typ.MaskaTypu)) f += " AND TypSkPl LIKE '" + typ.MaskaTypu.Replace("'", "''").TrimEnd('*', '%') + "%'";
			return f;
		}
		/// <summary>Składniki klucza zaliczania (KPOpisKlZal) jako kod i nazwa skrócona.</summary>
		public static KodOpis[] DajSkladnikiDlaKluczaZal(string kodKlucza)
		{
			return KodyOpisy(baza.PolDajDT_DA("select s.KodSkl, s.NazwaSkr from XSlSkPl s, KPOpisKlZal k where k.KodSkl=s.KodSkl and k.KodKlucza=@0 order by s.KodSkl",
				kodKlucza, DbType.AnsiString, kodKlucza.Length));
		}
		/// <summary>Składniki słownika sySlowSkPl należące do klucza zaliczania (kod, nazwa skrócona).</summary>
		public static KodOpis[] DajSkladnikiDlaSySlowKluczaZal(string sySlowSkPl, string kodKlucza)
		{
			return KodyOpisy(baza.PolDajDT_DA("select s.KodSkl, s.NazwaSkr from XSlSkPl s, KPOpisKlZal k where k.KodSkl=s.KodSkl and k.KodKlucza=@0 and s.SySlowSkPl=@1 order by s.KodSkl",
				kodKlucza, DbType.AnsiString, kodKlucza.Length, sySlowSkPl, DbType.AnsiString, sySlowSkPl.Length));
		}
		/// <summary>Składniki występujące na liście płac do tabeli "XSlSkPl".</summary>
		public static DataSet DajSkladnikiZListyPlac(int okresO, char rejestr, Infra.Typy.RokMiesiac rokMiesiac, int nrListy, DataSet ds)
		{
			// The subquery picks the component codes paid on one payroll list, identified by
			// period, register, year, month and list number. Because IN is used, each component
			// appears once however many payments it has. The register char is sent as a
			// one-character string.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlSkPl where KodSkl in (select w.KodSkPl from KPWyplatySkladniki w where w.OkresO=@0 and w.RejestrLP=@1 and w.RokObrach=@2 and w.McObrach=@3 and w.NrListy=@4) order by KodSkl",
				"XSlSkPl", ds, okresO, DbType.Int16, 2, rejestr.ToString(), DbType.AnsiStringFixedLength, 1, rokMiesiac.Rok, DbType.Int16, 2, rokMiesiac.Miesiac, DbType.Int16, 2, nrListy, DbType.Int16, 2);
			return ds;
		}
		private static KodOpis[] KodyOpisy(DataTable dt)
		{
			List<KodOpis> lista = new List<KodOpis>();
			// The table must have KodSkl and NazwaSkr columns; each row becomes one pair, in table
			// order.
			foreach (DataRow r in dt.Rows) lista.Add(new KodOpis(r["KodSkl"].ToString(), r["NazwaSkr"].ToString()));
			return lista.ToArray();
		}
		private static char Znak(object wartosc, char domyslny)
		{
			// DBNull and empty text both give the default; otherwise the first character is used,
			// so "ZX" gives 'Z'.
			string s = wartosc == DBNull.Value ? "" : wartosc.ToString();
			return s.Length > 0 ? s[0] : domyslny;
		}
		public static XSlSkPl DataRow2XSlSkPl(DataRow dr)
		{
			XSlSkPl x = new XSlSkPl();
			x.kodSkl = dr["KodSkl"].ToString();
			// The fallbacks come from the fresh instance's initial values, so a null column keeps
			// the default declared on the field.
			x.sySlowSkPl = Znak(dr["SySlowSkPl"], x.sySlowSkPl);
			x.nazwaSkr = dr["NazwaSkr"].ToString();
			x.nazwaDoPaska = dr["NazwaDoPaska"].ToString();
			x.rodzajMiaryEw = Znak(dr["RodzajMiaryEw"], x.rodzajMiaryEw);
			x.typSkPl = dr["TypSkPl"].ToString();
			x.kod1 = Znak(dr["Kod1"], x.kod1);
			// Flags, counters and numbers are overwritten only when the column is not DBNull;
			// otherwise the field defaults stay.
			if (dr["DrukAngaz"] != DBNull.Value) x.drukAngaz = Convert.ToBoolean(dr["DrukAngaz"]);
			if (dr["WylacznoscKadr"] != DBNull.Value) x.wylacznoscKadr = Convert.ToBoolean(dr["WylacznoscKadr"]);
			if (dr["PisacSlownie"] != DBNull.Value) x.pisacSlownie = Convert.ToBoolean(dr["PisacSlownie"]);
			x.syWaluty = dr["SyWaluty"].ToString();
			if (dr["KolejnoscOblicz"] != DBNull.Value) x.kolejnoscOblicz = Convert.ToInt32(dr["KolejnoscOblicz"]);
			if (dr["KolejnoscPotrac"] != DBNull.Value) x.kolejnoscPotrac = Convert.ToInt32(dr["KolejnoscPotrac"]);
			x.kolumnaPaska = Znak(dr["KolumnaPaska"], x.kolumnaPaska);
			x.sposKorektyTerU = Znak(dr["SposKorektyTerU"], x.sposKorektyTerU);
			x.cykl = Znak(dr["Cykl"], x.cykl);
			if (dr["ZaliczacSwieta"] != DBNull.Value) x.zaliczacSwieta = Convert.ToBoolean(dr["ZaliczacSwieta"]);
			if (dr["ZawieszaUmowe"] != DBNull.Value) x.zawieszaUmowe = Convert.ToBoolean(dr["ZawieszaUmowe"]);
			if (dr["ObnizaWymCzP"] != DBNull.Value) x.obnizaWymCzP = Convert.ToBoolean(dr["ObnizaWymCzP"]);
			x.metodaZaokr = Znak(dr["MetodaZaokr"], x.metodaZaokr);
			if (dr["Dokladnosc"] != DBNull.Value) x.dokladnosc = Convert.ToDecimal(dr["Dokladnosc"]);
			if (dr["NrTablicyKP"] != DBNull.Value) x.nrTablicyKP = Convert.ToInt32(dr["NrTablicyKP"]);
			x.kodZusP = dr["KodZusP"].ToString();
			x.kodZusPKorekta = dr["KodZusPKorekta"].ToString();
			x.kodZusP3 = dr["KodZusP3"].ToString();
			x.kodPrzych = dr["KodPrzych"].ToString();
			x.oper = dr["Oper"].ToString();
			if (dr["DataCzas"] != DBNull.Value) x.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return x;
		}
		#endregion

		#region Metody obiektu
		public bool Dopisz()
		{
			// The values @0..@27 come from Parametry in the same order as the column list, so
			// adding a column means changing both in step.
			baza.PolBezW("insert into XSlSkPl(KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, Kod1, DrukAngaz, WylacznoscKadr, PisacSlownie, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, KolumnaPaska, SposKorektyTerU, Cykl, ZaliczacSwieta, ZawieszaUmowe, ObnizaWymCzP, MetodaZaokr, Dokladnosc, NrTablicyKP, KodZusP, KodZusPKorekta, KodZusP3, KodPrzych, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27)", Parametry());
			return true;
		}
		/// <summary>Zapisuje zmiany składnika o kodzie kodSkl.</summary>
		public bool Modyfikuj()
		{
			// @0 is used only in the where clause, so KodSkl itself cannot be changed here; a
			// kodSkl not in the table matches no row.
			baza.PolBezW("update XSlSkPl set SySlowSkPl=@1, NazwaSkr=@2, NazwaDoPaska=@3, RodzajMiaryEw=@4, TypSkPl=@5, Kod1=@6, DrukAngaz=@7, WylacznoscKadr=@8, PisacSlownie=@9, SyWaluty=@10, KolejnoscOblicz=@11, KolejnoscPotrac=@12, KolumnaPaska=@13, SposKorektyTerU=@14, Cykl=@15, ZaliczacSwieta=@16, ZawieszaUmowe=@17, ObnizaWymCzP=@18, MetodaZaokr=@19, Dokladnosc=@20, NrTablicyKP=@21, KodZusP=@22, KodZusPKorekta=@23, KodZusP3=@24, KodPrzych=@25, Oper=@26, DataCzas=@27 where KodSkl=@0", Parametry());
			return true;
		}
		public bool Usun()
		{
			// kodSkl must be non-null, since its Length sets the parameter size.
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", kodSkl, DbType.AnsiString, kodSkl.Length);
			return true;
		}
		private object[] Parametry()
		{
			// Null strings are replaced by "" before their Length is read, so the row stores empty
			// text instead of NULL. Char fields go as one-character fixed strings, and the array
			// position of each triple fixes its @n number.
			return new object[] {
				(kodSkl ?? ""), DbType.AnsiString, (kodSkl ?? "").Length,
				sySlowSkPl.ToString(), DbType.AnsiStringFixedLength, 1,
				(nazwaSkr ?? ""), DbType.String, (nazwaSkr ?? "").Length,
				(nazwaDoPaska ?? ""), DbType.String, (nazwaDoPaska ?? "").Length,
				rodzajMiaryEw.ToString(), DbType.AnsiStringFixedLength, 1,
				(typSkPl ?? ""), DbType.AnsiString, (typSkPl ?? "").Length,
				kod1.ToString(), DbType.AnsiStringFixedLength, 1,
				drukAngaz, DbType.Boolean, 1,
				wylacznoscKadr, DbType.Boolean, 1,
				pisacSlownie, DbType.Boolean, 1,
				(syWaluty ?? ""), DbType.AnsiString, (syWaluty ?? "").Length,
				kolejnoscOblicz, DbType.Int32, 4,
				kolejnoscPotrac, DbType.Int32, 4,
				kolumnaPaska.ToString(), DbType.AnsiStringFixedLength, 1,
				sposKorektyTerU.ToString(), DbType.AnsiStringFixedLength, 1,
				cykl.ToString(), DbType.AnsiStringFixedLength, 1,
				zaliczacSwieta, DbType.Boolean, 1,
				zawieszaUmowe, DbType.Boolean, 1,
				obnizaWymCzP, DbType.Boolean, 1,
				metodaZaokr.ToString(), DbType.AnsiStringFixedLength, 1,
				dokladnosc, DbType.Decimal, 8,
				nrTablicyKP, DbType.Int32, 4,
				(kodZusP ?? ""), DbType.AnsiString, (kodZusP ?? "").Length,
				(kodZusPKorekta ?? ""), DbType.AnsiString, (kodZusPKorekta ?? "").Length,
				(kodZusP3 ?? ""), DbType.AnsiString, (kodZusP3 ?? "").Length,
				(kodPrzych ?? ""), DbType.AnsiString, (kodPrzych ?? "").Length,
				(oper ?? ""), DbType.AnsiString, (oper ?? "").Length,
				dataCzas, DbType.DateTime, 8 };
		}
		#endregion

		#region Implementacja IKlasaDziedzinowa
		/// <summary>
		/// An unknown code yields null.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
		public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
		/// <summary>
		/// Unlike the object lookup, a missing component gives "" here, through DajNazweSkr.
		/// </summary>
		public string I_PobierzOpis(string klucz) { return DajNazweSkr(klucz); }
		public string I_DajKlucz() { return this.kodSkl; }
		#endregion
	}
}
