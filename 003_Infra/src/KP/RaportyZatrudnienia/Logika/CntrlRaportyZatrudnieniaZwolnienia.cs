/*
 * Declares a class with no state or behaviour beyond a parameterless constructor.
 */
using Infra.XInfra;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.RaportyZatrudnienia.Logika
{
	public class CntrlRaportyZatrudnieniaZwolnienia
	{
		public CntrlRaportyZatrudnieniaZwolnienia()
		{
		}
	}
}
