/*
 * Thin controller over XJeMiaryGUS that builds a "code - name" label for one entry and reloads a
 * caller's DataSet with all entries, sorted and described.
 */
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.XInfra
{
	public class CntrlXJeMiaryGUS
	{
		private Infra.Bezpieczenstwo.Uprawnienia upr = null;
		//..........................................................
		public CntrlXJeMiaryGUS(Infra.Bezpieczenstwo.Uprawnienia upr){
			this.upr = upr;
		}
		//..........................................................
		public static CntrlXJeMiaryGUS Create(Infra.Bezpieczenstwo.Uprawnienia upr){
			return new CntrlXJeMiaryGUS(upr);
		}
		//..........................................................
		public string DajOpisJednostkiGUS(string syJmGUS){
			XJeMiaryGUS jmGus = XJeMiaryGUS.DajObiekt(syJmGUS);
			// A code X whose naJmGUS is Y gives "X - Y".
			return syJmGUS + " - " + jmGus.naJmGUS;
		}
		//..........................................................
		public DataSet DajWszystkoZOpisemSort(DataSet ds){
			// Removes the rows from every table first, so the reload does not append to rows
			// already in the passed DataSet.
			ds.Clear();
			return XJeMiaryGUS.DajWszystkoZOpisemSort(ds);
		}
	}
}
