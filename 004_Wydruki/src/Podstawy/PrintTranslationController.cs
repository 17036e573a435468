/*
 * Edits the translations of one print's titles and text strings, with the Polish record as the
 * source and one target language as the destination. GetData loads the Polish titles as five
 * label/source/translation rows, plus the Polish texts. GetTlum fills the translation column for a
 * chosen language, and ZapiszTeksty writes that column back inside one transaction. The field f
 * holds the most recent form, so that ChangeLanguage can reach it.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Bazy;

namespace Wydruki.Podstawy {
  /// <summary>
  /// Cntrl formularza  FrmXWydrukiWykJez
  /// </summary>

  public class PrintTranslationController {
    private Uprawnienia upr = null;
    private string syModulu = "";
    private string syWydruku = "";
    /// <summary>
    /// Set by PokazSlownik or GetWindow; ChangeLanguage dereferences it, so one of them must run
    /// first.
    /// </summary>
    FrmXWydrukiWykJez f = null;
    /// <summary>
    /// Stays empty unless the four-argument constructor is used; when it is empty or "PL",
    /// PokazSlownik leaves the form's language unchanged.
    /// </summary>
    private string syJezyka = "";
  
    public PrintTranslationController(Uprawnienia upr, string syModulu, string syWydruku) {
      this.upr = upr;
      this.syModulu = syModulu;
      this.syWydruku = syWydruku;
    }

    public PrintTranslationController(Uprawnienia upr, string syModulu, string syWydruku, string syJezyka) {
      this.upr = upr;
      this.syModulu = syModulu;
      this.syWydruku = syWydruku;
      this.syJezyka = syJezyka;
    }

    public void PokazSlownik(IWin32Window oknoRodzica) {
      f = new FrmXWydrukiWykJez(this, upr);
      if (syJezyka != "" && syJezyka != "PL") {
        f.ZmienJezyk(syJezyka);
      }
      f.ShowDialog(oknoRodzica);
      f.Dispose();
    }

    /// <summary>
    /// The returned form is fixed to syJezyka with the language choice locked, and it is not
    /// disposed here, so the caller owns it.
    /// </summary>
    public Form GetWindow(string syJezyka) {
      f = new FrmXWydrukiWykJez(this, upr);
      f.ZablokujJezyk();
      f.ZmienJezyk(syJezyka);
      f.DontClose();
      return f;
    }

    public void ChangeLanguage(string syJezyka) {
      f.ZmienJezyk(syJezyka);
    }

    public static string[] DajSymboleWydrukowZMaski(string modul, string maska) {
      return XWydrukiWykJez.DajSymboleWydrukowZMaski(modul, maska);
    }

    #region Pobranie danych - metody wewnetrzne
    /// <summary>
    /// An empty catch swallows any load failure and returns ds as filled so far; if there is no
    /// Polish print row, indexing [0] throws and no title rows are added.
    /// </summary>
    internal DSWydruki GetData(DSWydruki ds) {
      try {
        ds.XJezyki.Clear();
        ds.XWydrukiWykJez.Clear();
        ds.XWydrukiWykJezDoTab.Clear();
        ds.XJezykiTeksty.Clear();
        XJezyki.DajJezyki(ds);
        XWydrukiWykJez.DajWszystkoSyJezykaSyModuluSyWydruku(ds, "PL", syModulu, syWydruku);
        XJezykiTeksty.DajWszystko(ds, "PL", syModulu, syWydruku);
        ds.XWydrukiWykJezDoTab.AddXWydrukiWykJezDoTabRow("Tytuł skrócony", ds.XWydrukiWykJez[0].TytulSkrot, "");
        ds.XWydrukiWykJezDoTab.AddXWydrukiWykJezDoTabRow("Tytuł linia 1", ds.XWydrukiWykJez[0].Tytul1, "");
        ds.XWydrukiWykJezDoTab.AddXWydrukiWykJezDoTabRow("Tytuł linia 2", ds.XWydrukiWykJez[0].Tytul2, "");
        ds.XWydrukiWykJezDoTab.AddXWydrukiWykJezDoTabRow("Tytuł linia 3", ds.XWydrukiWykJez[0].Tytul3, "");
        ds.XWydrukiWykJezDoTab.AddXWydrukiWykJezDoTabRow("Tytuł linia 4", ds.XWydrukiWykJez[0].Tytul4, "");
      }
      catch {}
      return ds;
    }

    /// <summary>
    /// Expects GetData to have run on ds, because it writes into the five title rows and walks the
    /// Polish text rows.
    /// </summary>
    internal void GetTlum(DSWydruki ds, string jezyk) {
      DSWydruki dsTemp = new DSWydruki();
      XWydrukiWykJez.DajWszystkoSyJezykaSyModuluSyWydruku(dsTemp, jezyk, syModulu, syWydruku);
      XJezykiTeksty.DajWszystko(dsTemp, jezyk, syModulu, syWydruku);

      // Exactly one row means a translation exists. Zero rows blanks column 2, so values from a
      // previously chosen language don't linger.
      if (dsTemp.XWydrukiWykJez.Count == 1) {
        ds.XWydrukiWykJezDoTab.Rows[0][2] = dsTemp.XWydrukiWykJez[0].TytulSkrot;
        ds.XWydrukiWykJezDoTab.Rows[1][2] = dsTemp.XWydrukiWykJez[0].Tytul1;
        ds.XWydrukiWykJezDoTab.Rows[2][2] = dsTemp.XWydrukiWykJez[0].Tytul2;
        ds.XWydrukiWykJezDoTab.Rows[3][2] = dsTemp.XWydrukiWykJez[0].Tytul3;
        ds.XWydrukiWykJezDoTab.Rows[4][2] = dsTemp.XWydrukiWykJez[0].Tytul4;
      }
      else {
        ds.XWydrukiWykJezDoTab.Rows[0][2] = "";
        ds.XWydrukiWykJezDoTab.Rows[1][2] = "";
        ds.XWydrukiWykJezDoTab.Rows[2][2] = "";
        ds.XWydrukiWykJezDoTab.Rows[3][2] = "";
        ds.XWydrukiWykJezDoTab.Rows[4][2] = "";
      }
      // Each Polish text is matched by language, module and LpTekstu. For example, Polish text 3
      // takes the target text 3's Tekst250, or "" when there is none.
      foreach (DSWydruki.XJezykiTekstyRow r in ds.XJezykiTeksty.Rows) {
        DSWydruki.XJezykiTekstyRow rr = dsTemp.XJezykiTeksty.FindBySyJezykaSymbolModuluLpTekstu(jezyk, syModulu, r.LpTekstu);
        if (rr != null) {
          r.TekstTlumaczony = rr.Tekst250;
        }
        else {
          r.TekstTlumaczony = "";
        }
      }
    }

    /// <summary>
    /// Returns true only after every write has succeeded and the transaction is committed; each
    /// failure path rolls back and closes the connection before returning false.
    /// </summary>
    internal bool ZapiszTeksty(DSWydruki ds, string jezyk) {
      DostepBd db = upr.DajDostepBd();
      db.OtworzPolaczenie();
      db.OtworzTransakcje();
      try {
        XWydrukiWykJez wydrukJez = null;
        // A failure loading the Polish print falls to the outer catch, so the method returns false
        // without writing.
        XWydrukiWykJez wydrukPL = XWydrukiWykJez.DajObiekt("PL", syModulu, syWydruku);
        try {
          // A failure here is treated as "no translation yet", which leads to an insert below.
          wydrukJez = XWydrukiWykJez.DajObiekt(jezyk, syModulu, syWydruku);
        }
        catch { }
        if (wydrukJez != null) {
          wydrukJez.tytulSkrot = ds.XWydrukiWykJezDoTab[0][2].ToString();
          wydrukJez.tytul1 = ds.XWydrukiWykJezDoTab[1][2].ToString();
          wydrukJez.tytul2 = ds.XWydrukiWykJezDoTab[2][2].ToString();
          wydrukJez.tytul3 = ds.XWydrukiWykJezDoTab[3][2].ToString();
          wydrukJez.tytul4 = ds.XWydrukiWykJezDoTab[4][2].ToString();
          wydrukJez.oper = upr.Login;
          wydrukJez.dataCzas = DateTime.Now;
          if (wydrukJez.Modyfikuj() == false) {
            db.ZamknijTransakcje(false);
            db.ZamknijPolaczenie();
            return false;
          }
        }
        else {
          // The titles are taken from rows 1 to 4 and then row 0, matching the constructor's
          // parameter order; the other attributes are copied from the Polish record.
          wydrukJez = new XWydrukiWykJez(jezyk, syModulu, syWydruku, wydrukPL.wersjaOd,
            ds.XWydrukiWykJezDoTab[1][2].ToString(), ds.XWydrukiWykJezDoTab[2][2].ToString(),
            ds.XWydrukiWykJezDoTab[3][2].ToString(), ds.XWydrukiWykJezDoTab[4][2].ToString(), ds.XWydrukiWykJezDoTab[0][2].ToString(),
            wydrukPL.czyTlumacz, wydrukPL.czyWydrukZListy, wydrukPL.opis512, wydrukPL.kluczUprawnienie, wydrukPL.plikDLL, wydrukPL.nazwaMetody, wydrukPL.sciezkaKlasy,
            upr.Login, DateTime.Now, upr.Login, DateTime.Now);
          if (wydrukJez.Dopisz() == false) {
            db.ZamknijTransakcje(false);
            db.ZamknijPolaczenie();
            return false;
          }
        }
        XJezykiTeksty jt = null;
        XJezykiTeksty jtPL = null;
        XWydrukiJezykiTeksty wydrukTekst = null;
        foreach (DSWydruki.XJezykiTekstyRow r in ds.XJezykiTeksty.Rows) {
          try {
            // A null translation cell makes the typed accessor throw, so the catch skips that row
            // as well.
            if ((object)r.TekstTlumaczony == System.DBNull.Value) { continue; }
          }
          catch {
            continue;
          }
          jt = null;
          try {
            jtPL = XJezykiTeksty.DajObiekt("PL", syModulu, r.LpTekstu);
            jt = XJezykiTeksty.DajObiekt(jezyk, syModulu, r.LpTekstu);
          }
          catch { }
          // Avoids creating an empty record for a text that was never translated; an existing
          // translation is still overwritten, even with "".
          if (jt == null && r.TekstTlumaczony == "") { continue; }
          if (jt != null) {
            jt.oper = upr.Login;
            jt.dataCzas = DateTime.Now;
            jt.tekst250 = r.TekstTlumaczony;
            if (jt.Modyfikuj() == false) {
              db.ZamknijTransakcje(false);
              db.ZamknijPolaczenie();
              return false;
            }
          }
          else {
            jt = new XJezykiTeksty(jezyk, syModulu, (int)r.LpTekstu, (int)r.DlugoscTekstu, r.TekstTlumaczony,
              r.GrupaTekstu[0], DateTime.Now, upr.Login, upr.Login, DateTime.Now);
            // A new text also gets a link row that ties it to this print; either insert failing
            // rolls back the transaction.
            wydrukTekst = new XWydrukiJezykiTeksty(jezyk, syModulu, syWydruku, (int)r.LpTekstu, upr.Login, DateTime.Now);
            if (jt.Dopisz() == false) {
              db.ZamknijTransakcje(false);
              db.ZamknijPolaczenie();
              return false;
            }
            if (wydrukTekst.Dopisz() == false) {
              db.ZamknijTransakcje(false);
              db.ZamknijPolaczenie();
              return false;
            }
          }
        }
      }
      catch {
        db.ZamknijTransakcje(false);
        db.ZamknijPolaczenie();
        return false;
      }
      // The commit happens only here, after every title and text write has returned true.
      db.ZamknijTransakcje(true);
      db.ZamknijPolaczenie();
      return true;
    }
    #endregion
  }
}
