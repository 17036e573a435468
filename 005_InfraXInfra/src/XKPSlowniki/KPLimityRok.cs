// Klasa dziedzinowa tabeli KPLimityRok (roczne limity tablic limitów KP: tablica, data zmiany, Lp,
// przedział, kategoria, stopa, dolna i górna granica roczna), odpowiednik KPLimityMc dla limitów
// rocznych. Brakowała w części; członkowie z wywołań (GenerSQL ImportMagic.GenSLTYABS, macierz progów KPLimityView).
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Standardy;

namespace Infra.XInfra.XKPSlowniki
{
	/// <summary>Limit roczny (tabela KPLimityRok); klucz: NrTablicyKP, DataZmiany, Lp.</summary>
	[Formy.InitDb]
	public class KPLimityRok : KPLimityBase, IKlasaDziedzinowa
	{
		public decimal minRok = 0.0M;
		public decimal maxRok = 0.0M;

		private static DostepBd baza;

		public new static void SetBaza(DostepBd baza1) { baza = baza1; }

		public KPLimityRok() { }

		/// <summary>Następna liczba porządkowa limitu tablicy od daty zmiany obiektu.</summary>
		public int KolejnyLP()
		{
			return baza.PolDajInt("select coalesce(max(Lp), 0) + 1 from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1",
				nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8);
		}

		/// <summary>Czy tablica ma limit o dacie zmiany i Lp.</summary>
		public static bool CzyIstnieje(int nrTablicyKP, DateTime dataZmiany, int lp)
		{
			return baza.PolDajInt("select count(*) from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1 and Lp=@2",
				nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8, lp, DbType.Int32, 4) > 0;
		}

		public override bool CzyIstniejeZapis(int nrtablicykp, DateTime datazmiany, int lp)
		{
			return CzyIstnieje(nrtablicykp, datazmiany, lp);
		}

		/// <summary>Dopisuje limit pod jego Lp.</summary>
		public override bool DopiszLimit()
		{
			baza.PolBezW("insert into KPLimityRok (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinRok, MaxRok, Oper, DataCzas) "
				+ "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
				nrTablicyKP, DbType.Int32, 4,
				dataZmiany, DbType.DateTime, 8,
				lp, DbType.Int32, 4,
				czyPrzedzial, DbType.Boolean, 1,
				kateg ?? "", DbType.AnsiString, Math.Max(1, (kateg ?? "").Length),
				stopa, DbType.Decimal, 17,
				minRok, DbType.Decimal, 17,
				maxRok, DbType.Decimal, 17,
				oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length),
				dataCzas, DbType.DateTime, 8);
			return true;
		}
		private const string Kolumny = "NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinRok, MaxRok, Oper, DataCzas";

		/// <summary>Dopisuje próg progresywny (jak KPLimityMc.DopiszProgres): Lp i kategoria to kolejny numer tablicy od daty zmiany.</summary>
		public override bool DopiszProgres()
		{
			if (dataZmiany < XKP.XKPConst.DataMinimalna) dataZmiany = XKP.XKPConst.DataMinimalna;
			lp = KolejnyLP();
			kateg = lp.ToString();
			return DopiszLimit();
		}

		/// <summary>Zapisuje próg pod jego kluczem (pusta kategoria = Lp, jak KPLimityMc.Modyfikuj).</summary>
		public override bool Modyfikuj()
		{
			if (string.IsNullOrEmpty(kateg)) kateg = lp.ToString();
			baza.PolBezW("update KPLimityRok set CzyPrzedzial=@3, Kateg=@4, Stopa=@5, MinRok=@6, MaxRok=@7, Oper=@8, DataCzas=@9 "
				+ "where NrTablicyKP=@0 and DataZmiany=@1 and Lp=@2",
				nrTablicyKP, DbType.Int32, 4,
				dataZmiany, DbType.DateTime, 8,
				lp, DbType.Int32, 4,
				czyPrzedzial, DbType.Boolean, 1,
				kateg, DbType.AnsiString, Math.Max(1, kateg.Length),
				stopa, DbType.Decimal, 17,
				minRok, DbType.Decimal, 17,
				maxRok, DbType.Decimal, 17,
				oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length),
				dataCzas, DbType.DateTime, 8);
			return true;
		}

		/// <summary>Usuwa próg z bazy.</summary>
		public override bool Usun()
		{
			baza.PolBezW("delete from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1 and Lp=@2",
				nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8, lp, DbType.Int32, 4);
			return true;
		}

		/// <summary>Zmiany progu względem jego poprzedniej wersji (KPLimityRoznice), pokazywane w macierzy.</summary>
		public string pozostaleLimity = "";

		/// <summary>Próg z wiersza zbioru danych tablic limitów, ze zmianami względem poprzedniej wersji.</summary>
		public KPLimityRok(KPSKLPLDataSet.KPLimityRokRow wiersz, KPLimityRoznice roznice)
		{
			KPLimityRok l = DataRow2KPLimityRok(wiersz);
			nrTablicyKP = l.nrTablicyKP; dataZmiany = l.dataZmiany; lp = l.lp; czyPrzedzial = l.czyPrzedzial; kateg = l.kateg;
			stopa = l.stopa; minRok = l.minRok; maxRok = l.maxRok; oper = l.oper; dataCzas = l.dataCzas;
			pozostaleLimity = roznice.Opis(wiersz, "MinRok", "MaxRok");
		}

		/// <summary>Limity tablicy z ostatniej daty zmiany nie późniejszej niż dataMax (tabela KPLimityRok w ds), od najniższej
		/// granicy dolnej - jak KPLimityMc.DajWszystkoDlaTabeliIDaty.</summary>
		public static void DajWszystkoDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, DataSet ds)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from KPLimityRok where NrTablicyKP=@0 and DataZmiany=(select max(DataZmiany) from KPLimityRok w "
				+ "where w.NrTablicyKP=@0 and w.DataZmiany<=@1) order by MinRok", "KPLimityRok", ds, nrTabeliKP, DbType.Int32, 4, dataMax, DbType.DateTime, 8);
		}

		/// <summary>Limit o najniższym Lp z ostatniej daty zmiany nie późniejszej niż data; brak - null.</summary>
		public static KPLimityRok DajObiektNajnowszyDoDatyMinLP(int nrTablicyKP, DateTime data)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityRok where NrTablicyKP=@0 and DataZmiany<=@1 order by DataZmiany desc, Lp",
				nrTablicyKP, DbType.Int32, 4, data, DbType.DateTime, 8);
			return dt.Rows.Count > 0 ? DataRow2KPLimityRok(dt.Rows[0]) : null;
		}

		/// <summary>Limit o numerze lp z ostatniej daty zmiany nie późniejszej niż data (jak KPLimityMc.DajObiektNajstarszyDoDaty); brak - null.</summary>
		public static KPLimityRok DajObiektNajstarszyDoDaty(int nrTablicyKP, DateTime data, int lp)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityRok where NrTablicyKP=@0 and DataZmiany<=@1 and Lp=@2 order by DataZmiany desc",
				nrTablicyKP, DbType.Int32, 4, data, DbType.DateTime, 8, lp, DbType.Int32, 4);
			return dt.Rows.Count > 0 ? DataRow2KPLimityRok(dt.Rows[0]) : null;
		}

		/// <summary>Limity roczne tablicy z daty zmiany (od Lp).</summary>
		public static KPLimityRok[] DajObiektyDataZmiany(int nrTablicyKP, DateTime dataZmiany)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1 order by Lp",
				nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8);
			return dt.Rows.Cast<DataRow>().Select(DataRow2KPLimityRok).ToArray();
		}

		/// <summary>Wszystkie limity roczne (tabela KPLimityRok w ds).</summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from KPLimityRok", "KPLimityRok", ds);
		}

		/// <summary>Limity roczne tablicy od daty zmiany (tabela KPLimityRok w ds).</summary>
		public static void DajTabliceDataZmiany(DataSet ds, int nrTablicyKP, DateTime dataZmiany)
		{
			baza.PolDajDS_DA("select " + Kolumny + " from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1", "KPLimityRok", ds,
				nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8);
		}

		/// <summary>Limity roczne tablicy od daty zmiany utworzone z miesięcznych tej daty (granice razy 12), w miejsce dotychczasowych.</summary>
		public static void InitDataZmiany_ROKwgMC(int nrTablicyKP, DateTime dataZmiany, string oper, DateTime dataCzas)
		{
			baza.PolBezW("delete from KPLimityRok where NrTablicyKP=@0 and DataZmiany=@1", nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8);
			baza.PolBezW("insert into KPLimityRok (" + Kolumny + ") select NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc*12, MaxMc*12, @2, @3 "
				+ "from KPLimityMc where NrTablicyKP=@0 and DataZmiany=@1", nrTablicyKP, DbType.Int32, 4, dataZmiany, DbType.DateTime, 8,
				oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), dataCzas, DbType.DateTime, 8);
		}

		/// <summary>Obiekt z wiersza (kolumny jak w tabeli KPLimityRok).</summary>
		public static KPLimityRok DataRow2KPLimityRok(DataRow dr)
		{
			KPLimityRok l = new KPLimityRok();
			DataColumnCollection c = dr.Table.Columns;
			Func<string, bool> jest = k => c.Contains(k) && !dr.IsNull(k);
			if (jest("NrTablicyKP")) l.nrTablicyKP = Convert.ToInt32(dr["NrTablicyKP"]);
			if (jest("DataZmiany")) l.dataZmiany = Convert.ToDateTime(dr["DataZmiany"]);
			if (jest("Lp")) l.lp = Convert.ToInt32(dr["Lp"]);
			if (jest("CzyPrzedzial")) l.czyPrzedzial = Convert.ToBoolean(dr["CzyPrzedzial"]);
			if (jest("Kateg")) l.kateg = Convert.ToString(dr["Kateg"]);
			if (jest("Stopa")) l.stopa = Convert.ToDecimal(dr["Stopa"]);
			if (jest("MinRok")) l.minRok = Convert.ToDecimal(dr["MinRok"]);
			if (jest("MaxRok")) l.maxRok = Convert.ToDecimal(dr["MaxRok"]);
			if (jest("Oper")) l.oper = Convert.ToString(dr["Oper"]);
			if (jest("DataCzas")) l.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
			return l;
		}
	}
}
