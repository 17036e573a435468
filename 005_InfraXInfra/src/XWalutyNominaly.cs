// Klasa dziedzinowa tabeli XWalutyNominaly (nominały - banknoty i monety - waluty). Brakowała w częściach;
// metoda z wywołania sortów pieniężnych listy płac (CntrlListaPlac): nominały waluty od największego.
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
	/// <summary>Nominały waluty (tabela XWalutyNominaly).</summary>
	[InitDb]
	[InitUpr]
	public class XWalutyNominaly
	{
		private static DostepBd baza;
		private static Uprawnienia upr;
		public static void SetBaza(DostepBd baza1) { baza = baza1; }
		public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

		/// <summary>Nominały waluty (SyWaluty, Nominal) do podanej tabeli, od największego.</summary>
		public static DataSet DajWszystko(DataSet ds, string syWaluty, string tabela)
		{
			baza.PolDajDS_DA("select SyWaluty, Nominal from XWalutyNominaly where SyWaluty=@0 order by Nominal desc", tabela, ds,
				syWaluty, DbType.AnsiString, syWaluty.Length);
			return ds;
		}
	}
}
