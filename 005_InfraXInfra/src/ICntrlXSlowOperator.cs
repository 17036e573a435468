// Missing from the part: the contract of the operator data-area rules (CntrlXSlowOperator) as the KP
// controllers take it (CntrlKPWspolne, CntrlRaportyZatrudnieniaWewnetrzne, CntrlHarmonogramy through
// IoC); only the member they call.
using System;

namespace Infra.XInfra
{
	/// <summary>Sprawdzanie ograniczeń operatora do obszaru danych.</summary>
	public interface ICntrlXSlowOperator
	{
		/// <summary>Czy operator może wykonać działanie na obiekcie o symbolu słownika tabeli w dniu sprawdzenia.</summary>
		Boolean CzyUprawniony(String tabela, String sySlow, String oper, String dzialanie, String symbol, DateTime dataSprawdzenia);
	}
}
