/*
 * Controller for the dictionary whose header symbol is XSZ. PokazSlownik and Search check the
 * XX/SLOW/ZAKLAD permission, load the XNagObEw header for that symbol and open FrmXZaklady with a
 * period. Dodaj, Update and ShowMetadata open FrmXZakladyDM for a single XZaklady record. Reads
 * and writes go straight to XZaklady static or instance methods, and the Uprawnienia given to the
 * constructor is passed to every form together with this controller.
 */
using Infra.Standardy;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.Slowniki;
using System.Data;
using Infra.Bazy;

namespace Infra.XInfra
{
	[InfraExecutable("Infra", "Słownik zakładów")]
	[DbVersion(1, 21)]
	public class CntrlXZaklady
	{
		/// <summary>
		/// Key under which the dictionary header (XNagObEw) and its translated name (LanguageTerm)
		/// are looked up.
		/// </summary>
		public const string SySlow = "XSZ";

		Uprawnienia upr = null;

		public CntrlXZaklady(Uprawnienia upr)
		{
			this.upr = upr;
		}

		public static CntrlXZaklady GetHandle(Uprawnienia upr)
		{
			return new CntrlXZaklady(upr);
		}

		[InfraExecutable("Infra", "Słownik zakładów")]
		[InfraPerm("XX", "SLOW", "ZAKLAD")]
		public void PokazSlownik()
		{
			// A null owner window is passed on to ShowDialog.
			PokazSlownik(null);
		}

		public void PokazSlownik(IWin32Window oknoRodzica)
		{
			if (upr.CzyUprawniony("XX", "SLOW", "ZAKLAD"))
			{
				// The firm's current period is read from static state on CntrlXOkresy at call
				// time, not stored in this controller.
				XOkresy okres = CntrlXOkresy.okresFirmy;
				XNagObEw ew = XNagObEw.DajXNagObEw(SySlow);

				FrmXZaklady frm = new FrmXZaklady(upr, this, okres, ew);
				frm.ShowDialog(oknoRodzica);
			}
			else
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			}
		}

		public XZaklady Search(IWin32Window oknoRodzica)
		{
			XOkresy okres = CntrlXOkresy.okresFirmy;
			return Search(okres, oknoRodzica);
		}

		/// <summary>
		/// Returns null when permission is denied, otherwise whatever the form's Szukaj returns.
		/// </summary>
		public XZaklady Search(XOkresy okres, IWin32Window oknoRodzica)
		{
			if (upr.CzyUprawniony("XX", "SLOW", "ZAKLAD"))
			{
				XNagObEw ew = XNagObEw.DajXNagObEw(SySlow);
				FrmXZaklady frm = new FrmXZaklady(upr, this, okres, ew);
				return frm.Szukaj(oknoRodzica);
			}
			else
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
				return null;
			}
		}

		public XZaklady GetObject(int okresO, string syZak)
		{
			return XZaklady.DajObiekt(okresO, syZak);
		}

		/// <summary>
		/// Suggests a unit symbol only when the period has exactly one; otherwise empty. The row is
		/// read from the units of okresO.
		/// </summary>
		public string PodpowiedzSyZak(int okresO)
		{
			string syZak = string.Empty;
			// The count is checked first, so the full dataset is loaded only in the single-unit
			// case, where Rows[0] of the first table is expected to hold that unit.
			if (XZaklady.DajIloscZakladow(okresO) == 1)
			{
				DataSet ds = new DataSet();
				XZaklady.DajWszystkoDlaOkresu(ds, okresO);

				syZak = ds.Tables[0].Rows[0]["SyZak"].ToString();
			}
			return syZak;
		}

		internal DSXZaklady GetData(DSXZaklady ds, int okresO)
		{
			// Clearing first makes a reload replace the rows instead of adding to them.
			ds.Clear();
			// The as cast yields null if the filled dataset is not a DSXZaklady.
			return XZaklady.DajWszystkoDlaOkresu(ds, okresO) as DSXZaklady;
		}

		internal string GetName(string syJezyka)
		{
			XNagObEw rowObEw = XNagObEw.DajXNagObEw(CntrlXZaklady.SySlow);
			string nzKonta = rowObEw.nzSlow;

			// Example: for "EN" with an empty WordName the Polish header name nzSlow is returned;
			// "PL" never queries LanguageTerm.
			if (syJezyka == "PL")
			{
				nzKonta = rowObEw.nzSlow;
			}
			else
			{
				LanguageTerm rowObEwJez = LanguageTerm.DajObiekt(syJezyka, CntrlXZaklady.SySlow);

				if (rowObEwJez.WordName != "")
				{
					nzKonta = rowObEwJez.WordName;
				}
				else
				{
					nzKonta = rowObEw.nzSlow;
				}
			}
			return nzKonta;
		}

		/// <summary>
		/// Writes the entity directly, with no permission check and no dialog.
		/// </summary>
		internal void DodajInt(XZaklady ent)
		{
			ent.Dopisz();
        }

		internal void UpdateInternal(XZaklady ent)
		{
			ent.Modyfikuj();
        }

		/// <summary>
		/// Dodaj, Update and ShowMetadata each load the XSZ header and open FrmXZakladyDM with it;
		/// Dodaj and Update return what the form returns.
		/// </summary>
		internal XZaklady Dodaj(int okresO, IWin32Window oknoRodzica)
		{
			XNagObEw rowObEw = XNagObEw.DajXNagObEw(CntrlXZaklady.SySlow);
			FrmXZakladyDM frm = new FrmXZakladyDM(upr, this, rowObEw);
			return frm.Dodaj(okresO, oknoRodzica);
		}

		internal XZaklady Update(XZaklady ent, IWin32Window oknoRodzica)
		{
			XNagObEw rowObEw = XNagObEw.DajXNagObEw(CntrlXZaklady.SySlow);
			FrmXZakladyDM frm = new FrmXZakladyDM(upr, this, rowObEw);
			return frm.Modyfikuj(ent, oknoRodzica);
		}

		internal void ShowMetadata(XZaklady ent, IWin32Window oknoRodzica)
		{
			XNagObEw rowObEw = XNagObEw.DajXNagObEw(CntrlXZaklady.SySlow);
			FrmXZakladyDM frm = new FrmXZakladyDM(upr, this, rowObEw);
			frm.Metryczka(ent, oknoRodzica);
		}

		internal void Usun(XZaklady ent)
		{
			ent.Usun();
        }
	}
}
