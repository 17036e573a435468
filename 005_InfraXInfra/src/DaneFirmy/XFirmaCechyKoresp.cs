// Klasa dziedzinowa tabeli XFirmaCechyKoresp (adresy korespondencyjne podmiotu firmy w okresie: kolejny
// numer adresu, adres domyślny, adresat i adres jak w XFirmaCechy). Brakowała w części; metody z wywołań
// (CntrlDaneFirmy: zakładka adresów okna danych firmy; kopiowanie tabel do nowego okresu).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra
{
	/// <summary>Adres korespondencyjny podmiotu firmy (tabela XFirmaCechyKoresp); klucz: OkresO, SySlow, SyPodm, NrKol.</summary>
	[InitDb]
	public class XFirmaCechyKoresp
	{
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		internal const string Kolumny = "OkresO, SySlow, SyPodm, NrKol, Domyslny, Nazwa, SyKraj, KodPoczt, IdPocztaMiejsc, IdMiejscowosc, Ulica, NrDomu, NrLokalu, Oper, DataCzas";

		public int okresO = 0;
		public string sySlow = "";
		public string syPodm = "";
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
		public DateTime dataCzas = DateTime.Now;

		private static object[] T(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }
		private static object[] N(int n) { return new object[] { n, DbType.Int16, 2 }; }
		private static object[] Nr(int n) { return n <= 0 ? new object[] { DBNull.Value, DbType.Int16, 1 } : N(n); }

		private static DataSet Klucz(DataSet ds)
		{
			DataTable t = ds.Tables["XFirmaCechyKoresp"];
			if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["OkresO"], t.Columns["SySlow"], t.Columns["SyPodm"], t.Columns["NrKol"] };
			return ds;
		}

		/// <summary>Adresy wszystkich podmiotów okresu do tabeli "XFirmaCechyKoresp" (kopiowanie do nowego okresu).</summary>
		public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechyKoresp where OkresO=@0 order by SySlow, SyPodm, NrKol", "XFirmaCechyKoresp", ds, N(okresO));
			return Klucz(ds);
		}

		/// <summary>Adresy wszystkich podmiotów okresu dla zakładki adresów okna danych firmy.</summary>
		public static DataSet DajWszystkoDlaDFAdresyKoresp(DataSet ds, int okresO)
		{
			return DajWszystkoOkresO(okresO, ds);
		}

		/// <summary>Następny numer adresu podmiotu (1 dla pierwszego).</summary>
		public static int DajNrKol(int okresO, string sySlow, string syPodm)
		{
			return baza.PolDajInt("select coalesce(max(NrKol), 0) + 1 from XFirmaCechyKoresp where OkresO=@0 AND SySlow=@1 AND SyPodm=@2", Razem(N(okresO), T(sySlow), T(syPodm)));
		}

		/// <summary>Żaden adres podmiotu nie jest domyślny.</summary>
		public static void OdznaczDomyslne(int okresO, string sySlow, string syPodm)
		{
			baza.PolBezW("update XFirmaCechyKoresp set Domyslny=0 where OkresO=@0 AND SySlow=@1 AND SyPodm=@2", Razem(N(okresO), T(sySlow), T(syPodm)));
		}

		public static XFirmaCechyKoresp DataRow2XFirmaCechyKoresp(DataRow dr)
		{
			XFirmaCechyKoresp a = new XFirmaCechyKoresp();
			foreach (System.Reflection.FieldInfo pole in typeof(XFirmaCechyKoresp).GetFields())
			{
				if (!dr.Table.Columns.Contains(pole.Name) || dr.IsNull(pole.Name)) continue;
				object w = dr[pole.Name];
				pole.SetValue(a, pole.FieldType == typeof(string) ? Convert.ToString(w).Trim() : Convert.ChangeType(w, pole.FieldType));
			}
			return a;
		}

		private object[] Wartosci()
		{
			return Razem(N(okresO), T(sySlow), T(syPodm), N(nrKol), new object[] { domyslny, DbType.Boolean, 1 }, T(nazwa), T(syKraj), T(kodPoczt),
				Nr(idPocztaMiejsc), Nr(idMiejscowosc), T(ulica), T(nrDomu), T(nrLokalu), T(oper), new object[] { dataCzas, DbType.DateTime, 8 });
		}

		public bool Dopisz()
		{
			baza.PolBezW("insert into XFirmaCechyKoresp (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)", Wartosci());
			return true;
		}

		public bool Modyfikuj()
		{
			baza.PolBezW("update XFirmaCechyKoresp set Domyslny=@4, Nazwa=@5, SyKraj=@6, KodPoczt=@7, IdPocztaMiejsc=@8, IdMiejscowosc=@9, Ulica=@10, NrDomu=@11, NrLokalu=@12, Oper=@13, DataCzas=@14 " +
				"where OkresO=@0 AND SySlow=@1 AND SyPodm=@2 AND NrKol=@3", Wartosci());
			return true;
		}

		public bool Usun()
		{
			baza.PolBezW("delete from XFirmaCechyKoresp where OkresO=@0 AND SySlow=@1 AND SyPodm=@2 AND NrKol=@3", Razem(N(okresO), T(sySlow), T(syPodm), N(nrKol)));
			return true;
		}

		/// <summary>Ustawia adres jako domyślny podmiotu (pozostałe adresy przestają być domyślne).</summary>
		public void UstawDomyslny()
		{
			baza.PolBezW("update XFirmaCechyKoresp set Domyslny = case when NrKol=@3 then 1 else 0 end where OkresO=@0 AND SySlow=@1 AND SyPodm=@2",
				Razem(N(okresO), T(sySlow), T(syPodm), N(nrKol)));
			domyslny = true;
		}
	}
}
