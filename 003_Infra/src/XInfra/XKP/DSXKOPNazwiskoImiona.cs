// Uzupełnienie DataSetu DSXKOPNazwiskoImiona (XKOP): nazwisko z imionami osoby, które czyta CntrlAbsencje.
using System.Linq;

namespace Infra.XInfra.XKP
{
	public partial class DSXKOPNazwiskoImiona
	{
		public partial class XKOPRow
		{
			/// <summary>Nazwisko i imiona osoby (puste części pominięte).</summary>
			public string NazwiskoIImiona
			{
				get { return string.Join(" ", new[] { IsNazwiskoNull() ? "" : Nazwisko, IsImie1Null() ? "" : Imie1, IsImie2Null() ? "" : Imie2 }.Where(s => s.Trim() != "")).Trim(); }
			}
		}
	}
}
