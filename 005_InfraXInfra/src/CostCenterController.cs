/*
 * Runs the cost-center dictionary. PokazSlownik checks the XX/SLOW/XMPK permission, looks up the
 * dictionary header by SySlow and opens a modal list form for the current company periods.
 * FillDataSet reloads rows for a given period. Dodaj and Edit open the edit dialog, while
 * DodajInt, SaveEdit and Usun save changes through the entity's own methods. The permissions given
 * to the constructor, and the controller itself, are passed to every form it opens.
 */
using CostCenter = Infra.XInfra.XMPK;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.XInfra
{
	[InfraExecutable("Infra", "Słownik miejsc powstawania kosztów")]
	[DbVersion(1, 47)]
	public class CostCenterController
	{
		/// <summary>
		/// Dictionary code used for every header and translation lookup in this class.
		/// </summary>
		public const string SySlow = "XMK";
		#region Konstruktor + uchwyt uprawnienia + Create()
		private Uprawnienia upr = null;
		
		public CostCenterController(Uprawnienia upr)
		{
			
			this.upr = upr;
		}
		public static CostCenterController Create(Uprawnienia upr)
		{
			return new CostCenterController(upr);
		}
		#endregion Konstruktor + uchwyt uprawnienia + Create()

		#region Pokaz...
		[InfraExecutable("Infra", "Słownik miejsc powstawania kosztów")]
		[InfraPerm("XX", "SLOW", "XMPK")]
		public void PokazSlownik()
		{
			if (upr.CzyUprawniony("XX", "SLOW", "XMPK"))
			{
				XNagObEw xNagObEw = XNagObEw.DajXNagObEw(CostCenterController.SySlow);
				DictionaryForm frm = new DictionaryForm(upr, this, CntrlXOkresy.okresFirmy, xNagObEw);
				frm.ShowDialog();
			}
			else
			{
				// Without the permission, the user only gets a no-access message and no form
				// opens.
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			}
		}
		#endregion //Pokaz...

		#region FillDataSet
		internal CostCenterDataSet FillDataSet(CostCenterDataSet ds, int okresO)
		{
			// Clears the table first, so only rows for okresO are left after the load.
			ds.XMPK.Clear();
			CostCenter.DajWszystkoOkresOMod(ds, okresO);
			return ds;
		}
		#endregion //FillDataSet

		#region GetLocalizedName
		internal string GetLocalizedName(string syJezyka)
		{
			XNagObEw xNagObEw = XNagObEw.DajXNagObEw(SySlow);
			string nzSlow = xNagObEw.nzSlow;	//nazwa polska.
			// For example, "EN" with an empty WordName still returns the Polish nzSlow.
			if (syJezyka == "PL")
				nzSlow = xNagObEw.nzSlow;
			else
			{
				LanguageTerm xNagObJez = LanguageTerm.DajObiekt(syJezyka, SySlow);
				if (xNagObJez.WordName != "")
				{
					nzSlow = xNagObJez.WordName;
				}
				else
					nzSlow = xNagObEw.nzSlow;	//nazwa polska.
			}
			return nzSlow;
		}
		#endregion //GetLocalizedName

		#region Dodaj... Edit... Usuń...
		internal CostCenter Dodaj(IWin32Window oknoRodzica)
		{
			XNagObEw xNagObEw = XNagObEw.DajXNagObEw(CostCenterController.SySlow);
			DictionaryEditForm frm = new DictionaryEditForm(upr, this, xNagObEw);
			// Returns the form's Dodaj result as is.
			return frm.Dodaj(oknoRodzica);
		}
		internal CostCenter Edit(CostCenter ent, IWin32Window oknoRodzica)
		{
			XNagObEw xNagObEw = XNagObEw.DajXNagObEw(CostCenterController.SySlow);
			DictionaryEditForm frm = new DictionaryEditForm(upr, this, xNagObEw);
			return frm.Modyfikuj(ent, oknoRodzica);
		}
		internal void DodajInt(CostCenter ent)
		{
			ent.Dopisz();
		}
		internal void SaveEdit(CostCenter ent)
		{
			ent.Modyfikuj();
		}
		internal void Usun(CostCenter ent)
		{
			ent.Usun();
		}

		#endregion //Dodaj... Edit... Usuń...
	}
}
