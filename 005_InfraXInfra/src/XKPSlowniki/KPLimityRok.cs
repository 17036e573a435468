// Klasa dziedzinowa tabeli KPLimityRok (roczne limity tablic limitów KP: tablica, data zmiany, Lp,
// przedział, kategoria, stopa, dolna i górna granica roczna), odpowiednik KPLimityMc dla limitów
// rocznych. Brakowała w części; członkowie z wywołań (GenerSQL ImportMagic.GenSLTYABS).
using System;
using System.Data;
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
	}
}
