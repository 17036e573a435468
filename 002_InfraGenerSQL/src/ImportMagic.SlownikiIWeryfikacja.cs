using System;
using System.Data;
using Infra.Narzedzia;
using Infra.XInfra;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra.XKPSlowniki;

namespace Infra.GenerSQL {
  public partial class ImportMagic : System.Windows.Forms.Form {

    public bool GenKPWYPLREJ() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "LPLROK";
      KPWyplatyRejestr.SetBaza(baza);
      KPWyplatyRejestr.SetUprawnienia(upr);
      progressBarValue = 0;

      try {
        DataTable magLPAG = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magLPAG.Rows.Count;
        foreach (DataRow row in magLPAG.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          // Rows with a year before 2019 are skipped, so only recent registers are imported.
          if (rw.ColI(6) < 2019) continue;
          key = magTabPrzes+" -linia" + rw.ColS(0) + " ";
          // The period is taken from the first day of the row's month and year. DateTime throws on
          // a month outside 1 to 12, and that exception is caught by the outer handler, which
          // aborts the whole import.
          xokresBiezacyKP = XOkresy.DajOkresDlaDaty(new DateTime(rw.ColI(6), rw.ColI(5), 1), true);
          KPWyplatyRejestr line = new KPWyplatyRejestr(
           xokresBiezacyKP.okresO, 'P', rw.ColI(6), rw.ColI(5), rw.ColI(3),
           rw.ColS(1), rw.ColS(2), 0, rw.ColDD(4), "21", "PLN", null, rw.ColS(15),
           null, "", null, rw.ColS(12), null, rw.ColS(14), oper, DateTime.Now);
          try {
            // Existing registers are skipped and count as success unless the duplicates checkbox
            // asks for them to be inserted anyway. In that case a duplicate-key error is logged
            // and the loop continues.
            if (KPWyplatyRejestr.CzyIstnieje(line.okresO.Value, line.rejestrLP.Value, line.rokObrach.Value, line.mcObrach.Value, line.nrListy.Value)) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            } else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu(magTabPrzes+ " / KPWyplatyRejestr - Dopisz"));
            plikLog.WriteLine(magTabPrzes + " - " + key + " ");
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine( DoBledu( magTabPrzes + " / KPWyplatyRejestr - " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      // The result reflects only the last processed row, so earlier insert failures do not change
      // it.
      return xiudup;
    }

    public bool GenXSlUS() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "SLUSKARB";
      XSlUS.SetBaza(baza);
      XSlUS.SetUprawnienia(upr);
      XSlMiast.SetBaza(baza);
      XSlMiast.SetUprawnienia(upr);
      progressBarValue = 0;

      try {
        DataTable magTab = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magTab.Rows.Count;
        foreach (DataRow row in magTab.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          key = magTabPrzes+" -linia" + rw.ColS(0)+ " ";
          XSlUS line = new XSlUS();
          // The tax office number comes from a sequence, not from the old data. That is why
          // duplicates are detected by postal code, street and house number instead.
          line.nrUS = line.DajNumerKolejny().ToString();
          line.nzUS1 = rw.ColS(2);
          line.nzUS2 = "";
          line.nazwaSkr = rw.ColS(2,35);
          // Postal codes are stored without the dash, for example "00-950" becomes "00950", so the
          // duplicate lookup must use the stripped form.
          line.kodPoczt = rw.ColS(4).Replace("-", "");
          line.ulica = rw.ColS(5);
          line.nrDomu = rw.ColS(6);
          line.nrMieszk = "";
          line.kodEUS = rw.ColS(11);
          // An exact city name match comes first. The city is created only when the lookup returns
          // 0 or less.
          line.nrMiasta = XSlMiast.SzukajNrMiastaDokladnie(rw.ColS(3));
          if (line.nrMiasta <= 0)
            line.nrMiasta = DajMiasto(rw.ColS(3), rw.ColS(4), "PL", 0, null);
          line.oper = oper;
          line.dataCzas = DateTime.Now;
          try {
            if (XSlUS.DajNrUs(line.kodPoczt, line.ulica, line.nrDomu).Length > 0) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            }
            else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu("SLUSKARB / XSlUS - Dopisz"));
            plikLog.WriteLine("XSlUS - " + key + " ");
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine(DoBledu("SLUSKARB / XSlUS " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - "+ magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      return xiudup;
    }


    public bool GenRODZPRZY() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "RODZPRZY";
      string key1 = "";
      KPSlRodzPrzy.SetBaza(baza);
      KPSlRodzPrzy.SetUprawnienia(upr);
      progressBarValue = 0;

      try {
        DataTable magLPAG = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magLPAG.Rows.Count;
        foreach (DataRow row in magLPAG.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          key = magTabPrzes+" -linia" + rw.ColS(0) + " ";
          KPSlRodzPrzy line = new KPSlRodzPrzy(
            rw.ColS(1), // kodprzych
            rw.ColS(2), // naprzych
            (rw.ColN(4) > 0 ? 'C' : 'P'),
            (rw.ColC(7) == 'R' ? 'B' : (rw.ColN(3) > 0) ? 'P' : 'S'),
            rw.ColC(7),
            rw.ColS(6) != "" ? ("S" + rw.ColS(6).Replace("%", "")) : "", // kodUpFP
            rw.ColS(5) != "" ? ("S" + rw.ColS(5).Replace("%", "")) : "", // kodUpPIT
            "", // dzienWyplSwiad
            "", // syWyplaty
            0, // idPlanuKont
            oper, DateTime.Now
          );
          key1 = line.ToString();
          try {
            if (KPSlRodzPrzy.CzyIstnieje(line.kodPrzych)) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            }
            else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - Dopisz"));
            plikLog.WriteLine(magTabPrzes + " - " + key + " ");
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      return xiudup;
    }
    public bool GenSLUBZUS() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "SLUBZUS";
      string key1 = "";
      KPSlTytUZUS.SetBaza(baza);
      KPSlTytUZUS.SetUprawnienia(upr);
      progressBarValue = 0;

      try {
        DataTable magLPAG = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magLPAG.Rows.Count;
        foreach (DataRow row in magLPAG.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          key = magTabPrzes+" -linia" + rw.ColS(0) + " ";
          KPSlTytUZUS line = new KPSlTytUZUS(
            rw.ColS(1), // kodUbZUS
            rw.ColS(2), // nazUbZUS
          oper, DateTime.Now
          );
          key1 = line.ToString();
          try {
            if (KPSlTytUZUS.CzyIstnieje(line.kodUbZUS)) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            }
            else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - Dopisz"));
            plikLog.WriteLine(magTabPrzes + " - " + key + " " );
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      return xiudup;
    }

    public bool GenXFIRMACECHY() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "KPFIRMA";
      string key1 = "XFirmaCechy";
      XFirmaCechy.SetBaza(baza);
      XFirmaCechy.SetUprawnienia(upr);
      XFormyPrawne.SetBaza(baza);
      XFormyPrawne.SetUprawnienia(upr);
      progressBarValue = 0;

      try {
        DataTable magLPAG = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magLPAG.Rows.Count;
        foreach (DataRow row in magLPAG.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          key = magTabPrzes+" -linia" + rw.ColS(0) + " ";
          XFirmaCechy line = new XFirmaCechy();
          line.okresO = 0;
          line.sySlow = "XFC";
          line.syPodm = "01";
          // The reference date depends on the current period object xokres, which must be set
          // before this runs.
          line.dataObowOd = xokres.dataOd;
          line.syKraj = "PL";
          line.naSkrFirmy =rw.ColS(4, 35);
          line.naFirmy1 = rw.ColS(1, 35);
          line.naFirmy2 = rw.ColS(2, 35);
          line.naFirmy3 = rw.ColS(3, 35);
          line.naFirmy4 = "";
          line.idPocztaMiejsc = DajMiasto(rw.ColS(10), rw.ColS(9), "PL", 0, null);
          line.kodPoczt = rw.ColS(9);
          line.idMiejscowosc = DajMiasto(rw.ColS(5), rw.ColS(9), "PL", 0, null);
          line.ulica = rw.ColS(6);
          line.nrDomu = rw.ColS(7);
          line.nrLokalu = rw.ColS(8);
          // The legal form is looked up or created, and an empty payer kind defaults to "P".
          line.syFormyPraw = SyFormyPrawnej_Dopisz(rw.ColS(11));
          line.placiVAT = true;
          string nip = rw.ColS(12);
          // Tax and personal numbers that fail the check are left unset rather than stopping the
          // row. The stripped tax number is what gets stored.
          if (ZweryfikujNip(ref nip)) {
            line.nIP = nip;
            line.nIPKlucz = nip;
          }
          line.nIPUE = "";
          if (ZweryfikujPesel(rw.ColS(13)))
            line.pESEL = rw.ColS(13);
          line.regon = rw.ColS(14);
          line.regon2 = "";
          line.regon3 = "";
          line.syWaluty = "PLN";
          line.dataRozpDzial = line.dataObowOd;
          line.organRejestr = "";
          line.dokRejestr = "";
          line.opisFirmy1 = "";
          line.opisFirmy2 = "";
          line.operOtw = oper;
          line.dataOtw = DateTime.Now;
          line.aktywny = true;
          line.status = "111";
          line.oper = oper;
          line.dataCzas = DateTime.Now;
          key1 = line.ToString();
          try {
            // The company key is fixed at period 0, "XFC" and "01", so every row maps to the same
            // record and only the first is inserted unless duplicates are forced.
            if (XFirmaCechy.CzyIstnieje(0, line.sySlow, line.syPodm)) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            }
            else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - Dopisz"));
            plikLog.WriteLine(magTabPrzes + " - " + key + " ");
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      return xiudup;
    }

    public bool GenKPStazNaglowki() {
      bool xiudup = true;
      string key = "";
      string magTabPrzes = "RSTAZU";
      string key1 = "KPStazNaglowki";
      KPStazNaglowki.SetBaza(baza);
      progressBarValue = 0;

      try {
        DataTable magLPAG = ds_TabeleMagic.Tables[magTabPrzes];
        int maxValue1 = magLPAG.Rows.Count;
        foreach (DataRow row in magLPAG.Rows) {
          progressBarValue++;
          backgroundWorkerZapiszKP.ReportProgress((int)((double)progressBarValue / (double)maxValue1 * 100), null);
          WierszTabeli rw = new WierszTabeli(row);
          key = magTabPrzes+" -linia" + rw.ColS(0) + " ";
          KPStazNaglowki line = new KPStazNaglowki();
          line.rodzStazu = rw.ColI(1);
          // Seniority kinds from 5 upward move up by one, so the old numbering 5 and above lands
          // one slot higher, for example 5 becomes 6.
          if (line.rodzStazu >= 5)
            line.rodzStazu += 1;
          line.nazwaSkr = rw.ColS(2, 35);
          line.kalendarzowo = true;
          line.razyEtat = false;
          line.proporcjaPelnyMcZatrud = false;
          line.syJeWymiaru = "";
          line.dzienObliczWymiaruPlace = rw.ColC(4);
          line.rodzStazPowiazany = 0;
          line.kodSkl = rw.ColS(3);
          // A component code gets the "S" prefix only when it is present.
          if (line.kodSkl != "")
            line.kodSkl = "S" + line.kodSkl;
          line.oper = oper;
          line.dataCzas = DateTime.Now;
          key1 = line.ToString();
          try {
            if (KPStazNaglowki.CzyIstnieje(line.rodzStazu)) {
              xiudup = true;
              if (checkBoxDouble.Checked)
                xiudup = line.Dopisz();
            }
            else xiudup = line.Dopisz();
          }
          catch (Exception e) {
            plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - Dopisz"));
            plikLog.WriteLine(magTabPrzes + " - " + key + " ");
            string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
            plikLog.WriteLine(s);
          }
        }
      } catch (Exception e) {
        plikLog.WriteLine(DoBledu(magTabPrzes + " / " + key1 + " - " + key));
        plikLog.WriteLine(e.Message);
        System.Windows.Forms.MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + magTabPrzes, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      return xiudup;
    }


    private string SyFormyPrawnej_Dopisz(string pRodzajPlatnika) {
      if (pRodzajPlatnika == "")
        pRodzajPlatnika = "P";
      XFormyPrawne formaPrawna = XFormyPrawne.DajXFormyPrawne(pRodzajPlatnika);
      if (formaPrawna == null) {
        // A missing legal form takes the next ordinal after the current maximum, and only "P" is
        // flagged true.
        formaPrawna = new XFormyPrawne(pRodzajPlatnika, XFormyPrawne.DajMaxNrKol() + 1, "", (pRodzajPlatnika == "P"), oper, DateTime.Now);
        formaPrawna.DopiszXFormyPrawne();
      }
      return formaPrawna.syFormyPraw;
    }

    /// <summary>
    /// Strips spaces at the ends and dashes, then runs a weighted digit check. An empty value
    /// counts as valid. Fewer than 11 characters fails, but longer strings are not rejected by
    /// length.
    /// </summary>
    private bool ZweryfikujPesel(string parPesel) {
      parPesel = parPesel.Trim().Replace("-", "");
      if (parPesel.Length == 0)
        return true;
      if (parPesel.Length < 11)
        return false;
      int licznik = 0;
      int wagaPom = 1;
      int pom = 0;
      int pomSuma = 0;
      foreach (char singleChar in parPesel) {
        licznik++;
        if (!char.IsDigit(singleChar))
          return false;
        pom = Convert.ToInt32(singleChar.ToString());
        // Weights repeat 1,3,7,9 over positions 1 to 10, and position 11 has weight 1. For
        // example, 44051401359 sums to 4+12+0+45+1+12+0+9+3+15+9 = 110, and 110 % 10 == 0, so it
        // passes.
        switch (licznik) {
          case 2:
            wagaPom = 3;
            break;
          case 3:
            wagaPom = 7;
            break;
          case 4:
            wagaPom = 9;
            break;
          case 6:
            wagaPom = 3;
            break;
          case 7:
            wagaPom = 7;
            break;
          case 8:
            wagaPom = 9;
            break;
          case 10:
            wagaPom = 3;
            break;
          default:
            wagaPom = 1;
            break;
        }
        pomSuma += (wagaPom * pom);
      }
      if (pomSuma % 10 == 0)
        return true;
      else
        return false;
    }


    /// <summary>
    /// Accepts a 10-digit tax number after removing dashes and spaces, and writes the stripped form
    /// back through ref. An empty value counts as valid so an empty column does not block the
    /// import; any other length fails.
    /// </summary>
    private bool ZweryfikujNip(ref string pNip) {
      pNip = pNip.Replace("-", "").Replace(" ", "");
      if (pNip.Length == 0)
        return true;
      if (pNip.Length != 10)
        return false;
      else {
        long ipom;
        try {   //sprawdzam numeryczność nipu
          // Parsing as Int64 rejects letters before the digit loop runs. A leading sign still
          // parses, and the later Int32.Parse of a single character catches that case.
          ipom = System.Int64.Parse(pNip);
        }
        catch {
          return false;
        }
        // The first nine digits are weighted 6,5,7,2,3,4,5,6,7 and the sum mod 11 must equal the
        // tenth digit. A sum whose remainder is 10 can never match a single digit, so such numbers
        // always fail.
        int[] wagiKontrolne = new int[9] { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
        int sumaKontr = 0;
        try {
          for (int i = 0; i < wagiKontrolne.Length; i++)
            sumaKontr += System.Int32.Parse(pNip.Substring(i, 1)) * wagiKontrolne[i];
          if (sumaKontr % 11 == System.Int32.Parse(pNip.Substring(9, 1)))
            return true;
          else
            return false;
        } catch {
            return false;
        }
      }
    }


    /// <summary>
    /// Checks a 26-digit account number with the mod-97 rule. Empty counts as valid and any other
    /// length fails.
    /// </summary>
    private bool ZweryfikujNRB_PL(string pNRB) {
      pNRB = pNRB.Replace("-", "").Replace(" ", "");
      if (pNRB.Length == 0)
        return true;
      if (pNRB.Length != 26)
        return false;
      else {
        String cyfra1, cyfra2;
        // Moves the two check digits to the end, behind the fixed suffix "2521", which gives 30
        // characters. The value is reduced in two chunks of 15 and 15 digits, so no intermediate
        // value overflows decimal.
        string nrb_pom = pNRB.Substring(2) + "2521" + pNRB.Substring(0, 2);
        try {
          cyfra1 = nrb_pom.Substring(0, 15);
          cyfra2 = nrb_pom.Substring(15);
          decimal i_pom1 = decimal.Parse(cyfra1);
          // The first remainder is padded to two digits before it is prefixed to the second chunk.
          // The whole number is valid only when the final remainder is 1.
          decimal i_pom2 = decimal.Parse(((i_pom1 % 97).ToString().PadLeft(2, '0') + cyfra2));
          if ((i_pom2 % 97) == 1)
            return true;
          else
            return false;
        } catch {
          return false;
        }
      }
    }


    private DateTime BoY(int rok) {
      DateTime po = new DateTime(rok, 1, 1);
      return po;
    }

    private DateTime EoY(int rok) {
      DateTime ko = new DateTime(rok, 12, 31);
      return ko;
    }

    public DateTime minData() {
      DateTime datamin;
      // 1753-01-01 is the earliest value a SQL Server datetime column accepts.
      datamin = new DateTime(1753, 1, 1);
      return datamin;
    }

    private string DajNrUs(WierszTabeli rw) {
      return XSlUS.DajNrUs(rw.ColS(4), rw.ColS(5), rw.ColS(6));
    }

    private void DopiszKPSlRozne(string symbSlow, string kod, string nazwa) {
      KPSlRozne nowy = new KPSlRozne();
      nowy.symbSlow = symbSlow;
      nowy.kod = kod;
      nowy.nazwa = nazwa;
      nowy.kodGUS = "";
      nowy.kodZus = "";
      GenkPSlRozne(nowy);
    }

    private string DopiszSyJezyka(string kodJezykaMagic) {
      string syj = "";
      // The language symbol is at most three characters, taken from the padded input code and
      // trimmed.
      string kod = kodJezykaMagic.PadRight(3).Substring(0, 3).Trim();
      WierszTabeli[] weryfikacja = ZwrocWierszeZTabeli("SLROZNED", 1, 2, "5", kodJezykaMagic, false);
      // If the code is not found in the old system's dictionary, the code is returned only when it
      // already exists in the new language table, and an empty string otherwise. Nothing is added
      // in that case.
      if (weryfikacja.Length == 0) {
        return (null == XJezyki.DajObiekt(kod) ? "" : kod);
      } else {
        syj = kod;
        string nazw = weryfikacja[0].ColS(3);
        // A match by name takes priority over a match by code. A new language is added only when
        // neither matches. A failed insert is logged and the code is still returned.
        XJezyki jez = XJezyki.DajObiektPoNazwie(nazw);
        if (jez != null)
          return jez.syJezyka;
        else {
          jez = XJezyki.DajObiekt(kod);
          if (jez != null)
            return syj;
          else {
            jez = new XJezyki(kod, nazw, oper, DateTime.Now);
            try {
              jez.Dopisz();
            } catch (Exception e) {
              plikLog.WriteLine(DoBledu(" / XJezyki - Dopisz"));
              plikLog.WriteLine("XJezyki - " + kod);
              plikLog.WriteLine(e.Message);
            }
            return syj;
          }
        }
      }
    }

    /// <summary>
    /// Splits a combined street-and-number string. The first three characters are always kept as
    /// part of the street, so a name starting with digits is not cut. The number is returned
    /// through ref from the first digit after position 3. If no digit is found and the street
    /// equals the input, the ref value is cleared.
    /// </summary>
    private string DajUlice(ref string ulicanr) {
      string ul = ulicanr;
      if (ul.Length > 3) {
        ul = ul.Substring(0, 3);
        for (int i = 3; i < ulicanr.Length; i++) {
          if (!char.IsNumber(ulicanr, i))
            ul += ulicanr[i];
          else {
            ulicanr = ulicanr.Substring(i);
            return ul.Trim();
          }
        }
      }
      if (ul.Trim() == ulicanr.Trim())
        ulicanr = "";
      return ul;
    }

    private int DajMiasto_(string nmiasto, string syKraj) {
      // A negative id means the city was not found. In that case the next sequence number becomes
      // the new city's id.
      int idmiasto = XSlMiast.SzukajNMiastaWKraj(nmiasto, syKraj);
      if (idmiasto < 0) {
        XSlMiast miasto = new XSlMiast();
        idmiasto = miasto.DajNumerKolejny();
        miasto.nrMiasta = idmiasto;
        miasto.nMiasta = nmiasto;
        miasto.syKraj = syKraj;
        miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(nmiasto);
        miasto.komentarzSyWoj = "";
        miasto.komentarzKodPoczt = "";
        miasto.miastoWies = ' ';
        miasto.oper = oper;
        miasto.dataCzas = System.DateTime.Now;
        miasto.Dopisz();
      }
      return idmiasto;
    }

    private string DajKrajPoNazwie(string naKraj) {
      return XPanstwa.DajSyKraj(naKraj);
    }

    /// <summary>
    /// PL is returned at once. Any other code that is not yet in the country table is added, with
    /// its names taken from the old system's country table when found.
    /// </summary>
    private string DajKraj(string pKraj) {
      if (pKraj == "PL")
        return pKraj;
      if (XPanstwa.CzyIstnieje(pKraj)) {
        return pKraj;
      } else { //dopisanie nowego kraju
        XPanstwa noweParametry = new XPanstwa();
        WierszTabeli[] wyniki = ZwrocWierszeZTabeli("BWPANSTW", 1, 0, pKraj, "", false);
        if (wyniki != null && wyniki.Length > 0) {
          WierszTabeli rw = wyniki[0];
          noweParametry.naPL = rw.ColS(2);
          noweParametry.naAng = rw.ColS(3);
          noweParametry.kontynent = rw.ColS(4, 3).ToUpper();
          noweParametry.czyUE = rw.ColB(5);
        } else {
          noweParametry.naPL = "Niezdefiniowany";
          noweParametry.naAng = "Undefined";
          noweParametry.kontynent = "NNN";
          noweParametry.czyUE = false;
        }
        noweParametry.syKraj = pKraj;
        noweParametry.status = "999";
        noweParametry.aktywne = true;
        string waluta_nazwa = "NIEZDEFINIOWANA";
        // The euro cases jump to "EURO", which sets the EUR currency. Only "DE", "FR" and "NL"
        // also set their own Polish name; the others keep the name read from the old system.
        switch (pKraj) {
          case "AD":
          case "AT":
          case "BE":
          case "CY":
            goto case "EURO";
          case "DE":
            noweParametry.naPL = "Niemcy";
            goto case "EURO";
          case "EE":
          case "ES":
          case "FI":
            goto case "EURO";
          case "FR":
            noweParametry.naPL = "Francja";
            goto case "EURO";
          case "GR":
          case "IE":
          case "IT":
          case "LT":
          case "LU":
          case "LV":
          case "MT":
            goto case "EURO";
          case "NL":
            noweParametry.naPL = "Holandia";
            goto case "EURO";
          case "PT":
          case "SK":
          case "SI":
          case "EURO":
            noweParametry.syWaluty = "EUR";
            waluta_nazwa = "Euro";
            noweParametry.czyUE = true;
            noweParametry.kontynent = "EUR";
            break;
          case "AU":
            noweParametry.syWaluty = "AUD";
            waluta_nazwa = "Dolar australijski";
            break;
          case "BG":
            noweParametry.syWaluty = "BGN";
            waluta_nazwa = "Lew bułgarski";
            break;
          case "BH":
            noweParametry.syWaluty = "BAM";
            waluta_nazwa = "Marka zamienna";
            break;
          case "BY":
            noweParametry.syWaluty = "BYR";
            waluta_nazwa = "Rubel białoruski";
            noweParametry.kontynent = "EUR";
            break;
          case "CZ":
            noweParametry.syWaluty = "CZK";
            waluta_nazwa = "Korona czeska";
            noweParametry.naPL = "Czechy";
            noweParametry.kontynent = "EUR";
            break;
          case "CH":
          case "FL":
            noweParametry.syWaluty = "CHF";
            waluta_nazwa = "Frank szwajcarski";
            break;
          case "DK":
            noweParametry.syWaluty = "DKK";
            waluta_nazwa = "Korona duńska";
            break;
          case "HR":
            noweParametry.syWaluty = "HRK";
            waluta_nazwa = "Kuna";
            break;
          case "HU":
            noweParametry.syWaluty = "HUF";
            waluta_nazwa = "Forint";
            noweParametry.naPL = "Węgry";
            break;
          case "GB":
            noweParametry.syWaluty = "GBP";
            waluta_nazwa = "Funt brytyjski";
            noweParametry.naPL = "Wielka Brytania";
            noweParametry.kontynent = "EUR";
            break;
          case "IS":
            noweParametry.syWaluty = "ISK";
            waluta_nazwa = "Korona islandzka";
            break;
          case "KZ":
            noweParametry.syWaluty = "KZT";
            waluta_nazwa = "Tenge";
            break;
          case "MD":
            noweParametry.syWaluty = "MDL";
            waluta_nazwa = "Lej";
            break;
          case "MK":
            noweParametry.syWaluty = "MKD";
            waluta_nazwa = "Denar";
            break;
          case "NO":
            noweParametry.syWaluty = "NOK";
            waluta_nazwa = "Korona norweska";
            break;
          case "RO":
            noweParametry.syWaluty = "RON";
            waluta_nazwa = "Lej";
            break;
          case "RS":
            noweParametry.syWaluty = "RSD";
            waluta_nazwa = "Dinar serbski";
            break;
          case "RU":
            noweParametry.syWaluty = "RUB";
            waluta_nazwa = "Rubel";
            break;
          case "SE":
            noweParametry.syWaluty = "SEK";
            waluta_nazwa = "Korona szwedzka";
            break;
          case "TR":
            noweParametry.syWaluty = "TRY";
            waluta_nazwa = "Lira turecka";
            break;
          case "UA":
            noweParametry.syWaluty = "UAH";
            waluta_nazwa = "Hrywna";
            noweParametry.naPL = "Ukraina";
            break;
          case "PA":
          case "VG":
          case "US":
            noweParametry.syWaluty = "USD";
            waluta_nazwa = "Dolar amerykański";
            break;
          default:
            noweParametry.syWaluty = "NNN";
            break;
        }
        // The currency must exist before the country that refers to it is written. Unlisted
        // countries get "NNN", which is added with the placeholder name.
        SprawdzWalute(noweParametry.syWaluty, waluta_nazwa);
        noweParametry.wTO = false;
        noweParametry.eFTA = false;
        noweParametry.lDC = false;
        noweParametry.dEV = false;
        noweParametry.iSO = 999;
        noweParametry.dataCzas = DateTime.Now;
        noweParametry.oper = oper;
        try {
          noweParametry.Dopisz();
        } catch (Exception e) {
          plikLog.WriteLine(DoBledu("SLANAL - XPanstwa"));
          plikLog.WriteLine(e.Message);
        }
        return pKraj;
      }
    }

    /// <summary>
    /// Sprawdxza istnienie waluty, jak jej nie ma oto ją dopisuje z statusem 999 - NIEZDEFINIOWANY
    /// </summary>
    /// <param name="pwaluta">Trzyznakowe śymbol waluty</param>
    private void SprawdzWalute(string pwaluta, string nazwa = "NIEZDEFINIOWANA") {

      // PLN and EUR are assumed to exist already, so they are never checked or inserted.
      if (pwaluta == "PLN" || pwaluta == "EUR")
        return;
      if (!XWykazWalut.CzyIstnieje(pwaluta)) {
        XWykazWalut nwaluta = new XWykazWalut();
        nwaluta.syWaluty = pwaluta;
        nwaluta.aktywny = true;
        nwaluta.naWaluty = nazwa;
        nwaluta.jePrzelicz = 1;
        nwaluta.status = "999";
        nwaluta.iSO = 999;
        nwaluta.dataCzas = DateTime.Now;
        nwaluta.oper = oper;
        try {
          nwaluta.Dopisz();
        } catch (Exception e) {
          plikLog.WriteLine(DoBledu("SLANAL - XWykazWalut"));
          plikLog.WriteLine(e.Message);
        }
      }
    }

    /// <summary>
    /// Sprawdza i dopisuje miasto, jeśli takie nie istnieje
    /// </summary>
    /// <param name="pMiasto">Nazwa miasta</param>
    /// <param name="pKodPocztowy">Może być pustym ciągiem</param>
    /// <param name="pKraj">Symbol kraju</param>
    /// <returns>Numer miasta</returns>
    public static int DajMiasto(string pMiasto, string pKodPocztowy, string pKraj, int gmina = 0, DSImportMagicPom dsKonwersjaMiast = null) {
      // A conversion row stored in the data set takes priority. A stored number is returned
      // directly, and a stored replacement name is used instead of the given name for the lookup.
      var zapisaneKonwersje = dsKonwersjaMiast?.KonwersjaMiast.FindByMiastoPobranieKrajPobranie(pMiasto, pKraj);
      if (zapisaneKonwersje != null) {
        if (!zapisaneKonwersje.IsNrMiastaNull()) {
          // Znalazłem zapisane miasto w tabeli konwersji, więc je zwracam.
          return zapisaneKonwersje.NrMiasta;
        } else if (!zapisaneKonwersje.IsMiastoNull() && !string.IsNullOrWhiteSpace(zapisaneKonwersje.Miasto)) {
          pMiasto = zapisaneKonwersje.Miasto;
        }
      }

      var cntr = new Infra.XInfra.CntrlXSlMiast((Uprawnienia)null);
      var miasto = cntr.DopiszMiastoAutomat(pMiasto, pKodPocztowy, pKraj, "INST", gmina);

      // Miasto nie zostało znalezione ani dopisane.
      // Zapisuję, żeby przy kolejnych wyszukiwaniach nie sprawdzać ponownie kilka razy.
      if (miasto != null && miasto.nrMiasta == 0 && dsKonwersjaMiast != null) {
        zapisaneKonwersje = dsKonwersjaMiast.KonwersjaMiast.FindByMiastoPobranieKrajPobranie(pMiasto, pKraj);
        if (zapisaneKonwersje == null) {
          zapisaneKonwersje = dsKonwersjaMiast.KonwersjaMiast.NewKonwersjaMiastRow();
          zapisaneKonwersje.MiastoPobranie = pMiasto;
          zapisaneKonwersje.KrajPobranie = pKraj ?? "";
          zapisaneKonwersje.KodPocztowyPobranie = pKodPocztowy ?? "";
          dsKonwersjaMiast.KonwersjaMiast.AddKonwersjaMiastRow(zapisaneKonwersje);
        }
      }

      // This assumes DopiszMiastoAutomat returns an object. A null here would throw.
      return miasto.nrMiasta;
    }
  }
}
