// The database stand-in that the tests share: MariaDB started by 000_Infra/baza.sh. The domain
// classes keep their connection in static fields (SetBaza), so test classes run one at a time.
using Infra.Bazy;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infra.Testy.Jednostkowe
{
	static class Baza
	{
		public const string Polaczenie = "Provider=SQLOLEDB.1;Data Source=127.0.0.1,3307;Initial Catalog=infra;User ID=infra;Password=infra";

		public static DostepBd Dostep()
		{
			return FabrykaDostepu.DajDostepBd(Polaczenie);
		}
	}
}
