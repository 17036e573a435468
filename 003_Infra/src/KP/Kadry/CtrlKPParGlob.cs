using System;
using System.Windows.Forms;
using System.IO;


using Infra.XInfra;                                   // XParGlob
using Infra.XInfra.XKP;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;                                    // Odwołania InfraExecutable, InfraPerm

using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.Wspolne.Model;




namespace Infra.KP.Kadry
{
  public class CtrlKPParGlob : CntrlXParGlob
  {
    public CtrlKPParGlob(Uprawnienia upr, string sygrupy)
      : base(upr, sygrupy)
    {
      this.permissions = upr;
      syGrupy = sygrupy;
    }

    public static CtrlKPParGlob DajUchwyt( Uprawnienia upr)
    {
      return new CtrlKPParGlob(upr, "");
    }




    public KPParGlob DajParametrGFKABSFEP()
    {
      KPParGlob par = KPParGlob.DajObiekt(0, "GFKABSFEP");
      // The default is written once, and later calls load it.
      if (par == null)
      {
        par = new KPParGlob(0, "GFKABSFEP", 'S', "Klucz absencji odliczanych z FEP", "GFOBL", "Parametry obliczeń", "", "", "KPSlKlZal", "", true, permissions.Login, DateTime.Now);
        par.Dopisz();
      }

      return par;

    }

    /// <summary>
    /// Procedura ładowania danych stosowana w modułach innych niż finanse i finanse rozszeżone
    /// </summary>
    public override void GetData(DSXParGlob ds)
    {
      // Clearing first keeps a reload from adding duplicate rows.
      ds.XParGlob.Clear();

      if (syGrupy == "")
        KPParGlob.DajWszystkoJakoXParGlob(ds);
      else
        KPParGlob.DajWszystkoJakoXParGlob(ds);

    }


    /// <summary>
    /// Procedura zapisu danych edytowanych na ekranie jako 'dziedziczenie' o CommonDialog
    /// </summary>
    public override void Zapis(DSXParGlob ds)
    {

      foreach (DSXParGlob.XParGlobRow r in ds.XParGlob.Rows)
      {
        try
        {

          if (r.Typ == "O")
          {// jeżeli rozpoznano typ obiekt służący do zapamietania pliku 
            //  zbioru pomocy przechowywanego w innej form 
            int nr;

            // A number here means the help file is already stored and this is its id; anything
            // else is taken as the path of a newly chosen file. A path that does not exist stores
            // nothing, but the row is still saved below.
            if (!int.TryParse(r.TekstParam,out nr)) {
              /// pomoc zostala zmieniona - plik wskazany w TekstParam

              if (File.Exists(r.TekstParam))
              {

                CntrlXPliki cP = new CntrlXPliki( permissions );

                /// jeżeli było wcześniej skojarzenie to je usuwamy
                if (!r.IsTabelaListaWartosciNull() && int.TryParse(r.TabelaListaWartosci, out nr))
                {
                  cP.UsunPlik(nr);
                }

                XPliki xP = cP.DodajPlik(r.TekstParam, r.NaParam);
                // The stored file id replaces the path, so the next save parses a number and does
                // not upload the file again.
                r.TekstParam = xP.idPliku.Value.ToString();
                r.TabelaListaWartosci = ""; // nie używamy, dla plików określamy typ obiektu
              }
            }
          }


          // dla parametrów typu liczbowego notowane jest nadmiarowe NaParam=0
          KPParGlob par = KPParGlob.DataRow2KPParGlob(r);
          // The cached settings are refreshed only when the update reports a change.
          if (par.Modyfikuj()) ParametryKP.OdswiezParametry();
        }
        catch
        {
          OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("parametr " + r.SyParam + "."));
          // The first failing row ends the save; rows before it stay saved and rows after it are
          // not saved.
          return;
        }
      }
    }




    [InfraExecutable("Infra", "Parametry modułu INFRA KADRY-PŁACE")]
    [InfraPerm("XX", "PAR", "WYKAZ")]
    public override void PokazSlownik()
    {
      PokazSlownik(true, (IWin32Window)null, false);
    }



  }
}
