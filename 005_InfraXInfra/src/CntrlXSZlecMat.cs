/*
 * Controller for the production-order material norms screens: it holds the caller's permissions
 * and hands them, together with itself and the company's current period from
 * CntrlXOkresy.okresFirmy, to each form it opens. PokazSlownik is the entry point and opens the
 * browse form only after a permission check. The form-based Dodaj and Modyfikuj open
 * FrmXSZlecMatDM to edit records. GetData, DodajInt, ModyfikujInt and Usun pass data and writes
 * straight to the XSZlecMat entity.
 */
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using System.Windows.Forms;

namespace Infra.XInfra
{
  [InfraExecutable("Infra", "Normy materiałowe zleceń produkcyjnych")]
  [DbVersion(1, 44)]
  public class CntrlXSZlecMat
  {
    //--------------------------------------------------------------------------
    //--------------------------------------------------------------------------

    //uchyt klasy upoważnień
    private Uprawnienia upr = null;

    public CntrlXSZlecMat(Uprawnienia upr)
    {
      // The permissions object is kept for the check in PokazSlownik and is passed to each form
      // created below.
      this.upr = upr;
    }

    public static CntrlXSZlecMat DajUchwyt(Uprawnienia upr)
    {
      return new CntrlXSZlecMat(upr);
    }


    [InfraExecutable("Infra", "Normy materiałowe zleceń produkcyjnych")]
    [InfraPerm("XX", "SLOW", "ZLEC")]
    public void PokazSlownik()
    {
      // These are the same three codes declared in InfraPerm; when the check fails, only the
      // standard refusal dialog is shown and no form is built.
      if (upr.CzyUprawniony("XX", "SLOW", "ZLEC"))
      {
        XOkresy okr = CntrlXOkresy.okresFirmy;
        FrmXSZlecMat frm = new FrmXSZlecMat(upr, this, okr);
        frm.PokazSlownikNieWZakladce(null);
      } else
      {
        OknaDialogowe.BrakUprawnieniaDoFunkcji();
      }
      ;
    }
    //--------------------------------------------------------------------------
    //--------------------------------------------------------------------------

    internal XSZlecMat Dodaj(XSZlec zlec, IWin32Window oknoRodzica)
    {
      FrmXSZlecMatDM frmSzMatDM = new FrmXSZlecMatDM(upr, this, CntrlXOkresy.okresFirmy);
      return frmSzMatDM.Dodaj(zlec, oknoRodzica);
    }

    internal DSXSZlecMatMod GetData(DSXSZlecMatMod ds, int okresO)
    {
      // Clearing first keeps rows from a previously loaded period out of the result; the as-cast
      // yields null if the returned set is not a DSXSZlecMatMod.
      ds.XSZlecMat.Clear();
      return XSZlecMat.DajWszystkoOkresOMod(ds, okresO) as DSXSZlecMatMod;
    }

    internal XSZlecMat Dodaj(IWin32Window oknoRodzica)
    {
      FrmXSZlecMatDM frmSzMatDM = new FrmXSZlecMatDM(upr, this, CntrlXOkresy.okresFirmy);
      return frmSzMatDM.Dodaj(oknoRodzica);
    }

    internal XSZlecMat Modyfikuj(XSZlecMat ent, System.Windows.Forms.IWin32Window oknoRodzica)
    {
      FrmXSZlecMatDM frmSzMatDM = new FrmXSZlecMatDM(upr, this, CntrlXOkresy.okresFirmy);
      return frmSzMatDM.Modyfikuj(ent, oknoRodzica);
    }

    /// <summary>
    /// Writes the entity with no dialog, unlike the form-based Dodaj overloads above.
    /// </summary>
    internal void DodajInt(XSZlecMat ent)
    {
      ent.Dopisz();
    }

    internal void ModyfikujInt(XSZlecMat ent)
    {
      ent.Modyfikuj();
    }


    internal void Usun(XSZlecMat ent)
    {
      ent.Usun();
    }
  }
}
