// Klasa dziedzinowa tabeli XSlKthKoresp (adresy korespondencyjne kontrahenta: kolejny numer adresu,
// adres domyślny, nazwa adresata i adres jak w XSlKth). Brakowała w części; metody z wywołań
// (CntrlXSlKth: okna kontrahentów, adresów i metryczki).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Adres korespondencyjny kontrahenta (tabela XSlKthKoresp); klucz: SySlow, SyKth, NrKol.</summary>
	[InitDb]
	public class XSlKthKoresp
	{
		/// <summary>
		/// All queries share this static connection, so SetBaza must be called before the first
		/// one.
		/// </summary>
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		internal const string Kolumny = "SySlow, SyKth, NrKol, Domyslny, Nazwa, SyKraj, KodPoczt, IdPocztaMiejsc, IdMiejscowosc, Ulica, NrDomu, NrLokalu, Oper, DataCzas";

		public string sySlow = "";
		public string syKth = "";
		public int nrKol = 0;
		public bool domyslny = false;
		public string nazwa = "";
		public string syKraj = "";
		public string kodPoczt = "";
		public int idPocztaMiejsc = 0;
		public int idMiejscowosc = 0;
		public string ulica = "";
		public string nrDomu = "";
		public string nrLokalu = "";
		public string oper = "";
		/// <summary>
		/// Each new object is stamped with its creation time unless a loaded row overwrites it.
		/// </summary>
		public DateTime dataCzas = DateTime.Now;

		/// <summary>
		/// Null becomes "", and the size is the length but at least 1. For example, "ul" gives
		/// {"ul", AnsiString, 2}.
		/// </summary>
		private static object[] T(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }
		/// <summary>
		/// A place number of 0 or below becomes NULL. Nr(0) sends DBNull, while Nr(15) sends 15 as
		/// Int16 with size 2.
		/// </summary>
		private static object[] Nr(int n) { return n <= 0 ? new object[] { DBNull.Value, DbType.Int16, 1 } : new object[] { n, DbType.Int16, 2 }; }

		private static DataSet Klucz(DataSet ds)
		{
			// Sets the primary key on SySlow, SyKth and NrKol only when the table has none, so
			// repeated loads keep it. The key lets callers use Rows.Find with the three values and
			// requires the loaded rows to be unique on them.
			DataTable t = ds.Tables["XSlKthKoresp"];
			if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["SySlow"], t.Columns["SyKth"], t.Columns["NrKol"] };
			return ds;
		}

		/// <summary>Wszystkie adresy do tabeli "XSlKthKoresp".</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			// Fills the table first, because Klucz reads it from ds.
			baza.PolDajDS_DA("select " + Kolumny + " from XSlKthKoresp order by SySlow, SyKth, NrKol", "XSlKthKoresp", ds);
			return Klucz(ds);
		}

		/// <summary>Adresy kontrahentów podanych słowników (przy podanym kraju - tylko adresy z tego kraju).</summary>
		public static DataSet DajWszystkoDlaPrezentacji(DataSet ds, string[] sySlows, string syKraj)
		{
			// A null array runs no query. Each dictionary adds its rows to the same table, and the
			// key is then applied once.
			foreach (string sySlow in sySlows ?? new string[0])
			{
				// A null or empty syKraj drops the country filter.
				if (string.IsNullOrEmpty(syKraj))
					baza.PolDajDS_DA("select " + Kolumny + " from XSlKthKoresp where SySlow=@0 order by SyKth, NrKol", "XSlKthKoresp", ds, T(sySlow));
				else
					baza.PolDajDS_DA("select " + Kolumny + " from XSlKthKoresp where SySlow=@0 AND SyKraj=@1 order by SyKth, NrKol", "XSlKthKoresp", ds, Razem(T(sySlow), T(syKraj)));
			}
			return Klucz(ds);
		}

		/// <summary>Adresy jednego kontrahenta (metryczka).</summary>
		public static DataSet DajWszystkoMetryczka(DataSet ds, string sySlow, string syKth)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XSlKthKoresp where SySlow=@0 AND SyKth=@1 order by NrKol", "XSlKthKoresp", ds, Razem(T(sySlow), T(syKth)));
			return Klucz(ds);
		}

		/// <summary>Następny numer adresu kontrahenta (1 dla pierwszego).</summary>
		public static int DajNrKolejny(string sySlow, string syKth)
		{
			// With addresses 1, 2 and 5 the result is 6; with none, coalesce gives 0 + 1 = 1. The
			// number is only read before Dopisz, not reserved.
			return baza.PolDajInt("select coalesce(max(NrKol), 0) + 1 from XSlKthKoresp where SySlow=@0 AND SyKth=@1", Razem(T(sySlow), T(syKth)));
		}

		public static XSlKthKoresp DataRow2XSlKthKoresp(DataRow dr)
		{
			XSlKthKoresp a = new XSlKthKoresp();
			// Public fields map to columns case-insensitively, and NULLs or missing columns keep
			// the defaults. Non-strings go through Convert.ChangeType, so a smallint NrKol 3
			// becomes int 3.
			foreach (System.Reflection.FieldInfo pole in typeof(XSlKthKoresp).GetFields())
			{
				if (!dr.Table.Columns.Contains(pole.Name) || dr.IsNull(pole.Name)) continue;
				object w = dr[pole.Name];
				pole.SetValue(a, pole.FieldType == typeof(string) ? Convert.ToString(w).Trim() : Convert.ChangeType(w, pole.FieldType));
			}
			return a;
		}

		private object[] Wartosci()
		{
			// nrKol is sent as it is rather than through Nr, so 0 stays 0. The two place numbers
			// do go through Nr, which turns 0 into NULL.
			return Razem(T(sySlow), T(syKth), new object[] { nrKol, DbType.Int16, 2, domyslny, DbType.Boolean, 1 }, T(nazwa), T(syKraj), T(kodPoczt),
				Nr(idPocztaMiejsc), Nr(idMiejscowosc), T(ulica), T(nrDomu), T(nrLokalu), T(oper), new object[] { dataCzas, DbType.DateTime, 8 });
		}

		public bool Dopisz()
		{
			baza.PolBezW("insert into XSlKthKoresp (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)", Wartosci());
			return true;
		}

		public bool Modyfikuj()
		{
			// @0 to @2 appear only in the where clause, so the three-part key is never changed by
			// an update.
			baza.PolBezW("update XSlKthKoresp set Domyslny=@3, Nazwa=@4, SyKraj=@5, KodPoczt=@6, IdPocztaMiejsc=@7, IdMiejscowosc=@8, Ulica=@9, NrDomu=@10, NrLokalu=@11, Oper=@12, DataCzas=@13 " +
				"where SySlow=@0 AND SyKth=@1 AND NrKol=@2", Wartosci());
			return true;
		}

		public bool Usun()
		{
			// Deletes one address by the full three-part key, leaving the contractor's other
			// addresses in place.
			baza.PolBezW("delete from XSlKthKoresp where SySlow=@0 AND SyKth=@1 AND NrKol=@2", Razem(T(sySlow), T(syKth), new object[] { nrKol, DbType.Int16, 2 }));
			return true;
		}

		/// <summary>Ustawia adres jako domyślny kontrahenta (pozostałe adresy przestają być domyślne).</summary>
		public void UstawDomyslny()
		{
			// A single statement sets Domyslny to 1 on this NrKol and to 0 on every other address
			// of the same contractor. For addresses 1, 2 and 3 with nrKol 2, the flags become 0,
			// 1, 0.
			baza.PolBezW("update XSlKthKoresp set Domyslny = case when NrKol=@2 then 1 else 0 end where SySlow=@0 AND SyKth=@1",
				Razem(T(sySlow), T(syKth), new object[] { nrKol, DbType.Int16, 2 }));
			// Only this object's flag changes in memory. Other loaded objects and DataSet rows
			// keep their old values until they are reloaded.
			domyslny = true;
		}
	}
}
