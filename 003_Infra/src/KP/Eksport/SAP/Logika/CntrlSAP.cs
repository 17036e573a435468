/*
 * Exports a payroll cost distribution for one pay list either as a semicolon-delimited text file
 * or as an XLS workbook, in a layout made of SAP posting lines. EksportXKPRozdKo asks the user for
 * a posting date, then loads the distribution rows and the related XIDokDoD documents. It turns
 * each one into debit and credit entries, using posting codes 40 and 50. The export version, read
 * from a global parameter, chooses between the two formats. Both formats share the account
 * splitting, the date fallback and the VAT position lookup. The result goes to the directory named
 * by the DIR_FK_txt parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Infra.Standardy;
using Infra.XInfra;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Dziedzinowa;
using Infra.Formy;




namespace Infra.KP.Eksport.SAP.Logika
{
	public class CntrlSAP
  {
    Uprawnienia upr;
    public CntrlSAP(Uprawnienia upr)
    {
      this.upr = upr;
    }

    /// <summary>
    /// The splash dialog is hidden while the date dialog is open so the date dialog stays
    /// reachable, and shown again afterwards. A null dataOk, from a cancelled dialog, makes the
    /// later steps fall back to the last day of the month being exported.
    /// </summary>
    public void EksportXKPRozdKo(int rok, int mies, int nrListy, char rejestrLP, IWin32Window owner = null, SplashDialog sd = null, KPParGlob parGlobKod = null, KPParGlob parGlobWersja = null)
    {
      if(sd != null) sd.Hide();
      DateTime? dataOk = null;
      using (FrmWyborDaty fs = new FrmWyborDaty())
      {
        dataOk = fs.PokazOkno(@"Data księgowania", @"Proszę wprowadzić datę księgowania", DateTime.Today, DateTime.MinValue, DateTime.MaxValue, owner);
      }
      if(sd != null) sd.UnHide();
			KPParGlob reg = KPParGlob.DajObiekt(0, "DIR_FK_txt");
			Model.DSEksport ds = new Model.DSEksport();
      ds = (Model.DSEksport)XKPRozdKo.DajdaneDoEksportuSAP(ds, rok, mies, nrListy, rejestrLP);
      string dataDok = "";
      List<string> wnLst = new List<string>();
      List<string> maLst = new List<string>();
      string doVAT = "  ";
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      // A missing or non-numeric version parameter leaves 0, the text format. Only 0 and 1 produce
      // output; any other value builds nothing and writes no file.
      int wersjaEksportu = 0;
      if (parGlobWersja != null)
      {
        try
        {
          wersjaEksportu = int.Parse(parGlobWersja.DajWartosc());
        }
        catch { }
      }
      if (wersjaEksportu == 0)
      {
        foreach (Model.DSEksport.XKPRozdKoRow r in ds.XKPRozdKo.Rows)
        {
          // Rows from other registers in the dataset are skipped; only the letter passed in as
          // rejestrLP is exported.
          if (r.rejestrLP[0] != rejestrLP) continue;
          // okresO is overwritten by each matching row, so the VAT lookups for XIDokDoD documents
          // later use the period of the last row processed.
          okresO = r.OkresO;
          KPWyplatyRejestr oRejestr = KPWyplatyRejestr.DajObiekt(r.OkresO, r.rejestrLP[0], (int)r.rok, (int)r.miesiac, (int)r.listaPlac);
          DateTime data = oRejestr.dataWyplaty.Value;
          string dataDoZbioru = data.ToString("dd/MM/yyyy");
          XSlObiektyDekretacjiKP xOb = XSlObiektyDekretacjiKP.DajObiektKluczRozdzielnik(r.OkresO, r.rejestrLP[0], r.RodzajKosztow);
          KPSlKlZal zaloga = KPSlKlZal.DajObiekt(r.RodzajKosztow);
          string da = "";
          if (dataOk != null) { data = dataOk.Value; da = data.ToString("dd/MM/yyyy"); }
          else { data = new DateTime((int)r.rok, (int)r.miesiac, 1); data = data.AddMonths(1); data = data.AddDays(-1); da = data.ToString("dd/MM/yyyy"); }
          dataDok = da;
          doVAT = "  ";
          XSlObiektyDekretacjiKP_VAT xOb2 = XSlObiektyDekretacjiKP_VAT.DajObiekt(r.OkresO, r.RodzajKosztow);
          if (xOb2 != null) doVAT = xOb2.pozVAT;
          // A distribution key with no credit account makes a debit line (code 40), with the cost
          // account taken from the part of kontoKosztow before the dash. Otherwise it makes a
          // credit line (code 50) on kontoFKMa. In both cases the part after the dash fills the
          // first 10-character field. A kontoKosztow without a dash throws here.
          if (String.IsNullOrEmpty(xOb.kontoFKMa) || xOb.kontoFKMa == "")
          {
            string[] arrKonto = r.kontoKosztow.Split('-');
            wnLst.Add("PAYR;PL20;" + da + ";" + da + ";" + arrKonto[1].PadRight(10, ' ') + ";10010     ;" +
              arrKonto[0].PadRight(10, ' ') + ";" + r.Wartosc.ToString("f2").PadRight(15, ' ') + ";40;" + doVAT + ";" + zaloga.nazwaSkr.PadRight(40, ' ') + ";          ;   ");
          }
          else
          {
            string[] arrKonto = r.kontoKosztow.Split('-');
            maLst.Add("PAYR;PL20;" + da + ";" + da + ";" + arrKonto[1].PadRight(10, ' ') + ";10010     ;" +
              xOb.kontoFKMa.PadRight(10, ' ') + ";" + r.Wartosc.ToString("f2").PadRight(15, ' ') + ";50;" + doVAT + ";" + zaloga.nazwaSkr.PadRight(40, ' ') + ";          ;   ");
          }
        }
      }
      // When no row set dataDok, because no row matched or the version is not 0, the end of the
      // requested month is used instead.
      if (String.IsNullOrEmpty(dataDok))
      {
        DateTime data = new DateTime(rok, mies, 1);
        data = data.AddMonths(1);
        data = data.AddDays(-1);
        dataDok = data.ToString("dd/MM/yyyy");
      }

      decimal sumaWn = 0, sumaMa = 0;
      // Register C maps to SAP register 6, and every other letter maps to 8. numerI_6_8 joins rok,
      // a 2-digit month and a 4-digit list number, so mies 3 and nrListy 12 give rok followed by
      // /03/0012.
      char rejSap = rejestrLP == 'C' ? '6' : '8';
      string numerI_6_8 = rok.ToString() + "/" + mies.ToString().PadLeft(2, '0') + "/" + nrListy.ToString().PadLeft(4, '0');

      //nowy eksport do excela
      if (wersjaEksportu ==1)
      {
        foreach (Model.DSEksport.XKPRozdKoRow r in ds.XKPRozdKo.Rows)
      {
          if (r.rejestrLP[0] != rejestrLP) continue;
          Model.DSEksport.INFRA_do_SAPRow r1 = ds.INFRA_do_SAP.NewINFRA_do_SAPRow();
          r1.Numer_dokumentu = nrListy.ToString().PadLeft(4, '0');
          r1.Jednostka_gospodarcza = parGlobKod.DajWartosc();
          if (dataOk != null)
            r1.Data_księgowania = dataOk.Value.ToString("dd.MM.yyyy");
          else
          {
            DateTime data = new DateTime(rok, mies, 1);
            data = data.AddMonths(1);
            data = data.AddDays(-1);
            r1.Data_księgowania = data.ToString("dd.MM.yyyy");
          }
          r1.Data_dokumentu = r1.Data_księgowania;
          r1._Referencja__np__nr_faktury_ = rejestrLP.ToString() + "/" + numerI_6_8;
          r1.Rodzaj_dokumentu = "PK";
          r1.Tekst_nagłówka_dokumentu = mies.ToString("00") + "." + rok.ToString();
          r1.Waluta = "PLN";
          // The sign picks the side: a positive value posts as 40, anything else as 50. The amount
          // column always holds the absolute value, and the side totals follow the chosen code.
          r1.Kod_ksiegowania = r.Wartosc > 0 ? "40" : "50";
          r1.Typ_operacji_specjalnej = "  ";          
          // A cost account without a dash makes arrKonto[1] throw. The catch leaves Konto and MPK
          // unset for that row, but the row is still added.
          try
          {
            string[] arrKonto = r.kontoKosztow.Split('-');
            arrKonto[0] = arrKonto[0].PadLeft(10);
            r1.Konto = arrKonto[0];
            r1.MPK = arrKonto[1];            
          }
          catch { }
          r1.Kwota_w_walucie_dokumentu = Math.Abs(r.Wartosc);
          if (r1.Kod_ksiegowania == "40") sumaWn += r1.Kwota_w_walucie_dokumentu; else sumaMa += r1.Kwota_w_walucie_dokumentu;
          r1.Kwota_w_walucie_lokalnej = 0;
          r1.Przypisanie = "          ";          
          r1.Tekst = KPSlKlZal.DajObiekt(r.RodzajKosztow).nazwaSkr;
          r1.Centrum_zysku = "          ";
          ds.INFRA_do_SAP.AddINFRA_do_SAPRow(r1);
        }
      }
      

      // Documents are matched by year, SAP register and the shared numerI_6_8 reference. An info1
      // containing "K:" carries the cost-kind key after that marker, which is used to look up the
      // VAT position; otherwise the position stays two spaces.
      XIDokDoD[] dokal = XIDokDoD.DajObiektyI_6_8(rok, rejSap, numerI_6_8);
      foreach (XIDokDoD o in dokal)
      {
        doVAT = "  ";
        if (o.info1.Contains("K:"))
        {
          XSlObiektyDekretacjiKP_VAT xOb2 = XSlObiektyDekretacjiKP_VAT.DajObiekt(okresO, o.info1.Substring(o.info1.IndexOf("K:") + 2));
          if (xOb2 != null) doVAT = xOb2.pozVAT;
        }

        //stary zapis do ciągłego stringa
        if (wersjaEksportu == 0)
        {
          // info5 holds the debit account behind a "WN: " prefix, and info6 holds the credit
          // account behind "MA: ". A document may yield one line, both lines or none, each for the
          // full gross amount.
          if (!string.IsNullOrEmpty(o.info5))
          {
            wnLst.Add("PAYR;PL20;" + dataDok + ";" + dataDok + ";" + "".PadRight(10) + ";10010     ;" +
              o.info5.Replace("WN: ", "").PadRight(10, ' ') + ";" + o.kwotaBrutto.Value.ToString("f2").PadRight(15, ' ') + ";40;" + doVAT + ";" + o.tresc.PadRight(40, ' ') + ";          ;   ");
          }
          if (!string.IsNullOrEmpty(o.info6))
          {
            maLst.Add("PAYR;PL20;" + dataDok + ";" + dataDok + ";" + "".PadRight(10) + ";10010     ;" +
              o.info6.Replace("MA: ", "").PadRight(10, ' ') + ";" + o.kwotaBrutto.Value.ToString("f2").PadRight(15, ' ') + ";50;" + doVAT + ";" + o.tresc.PadRight(40, ' ') + ";          ;   ");
          }
        }
        //nowy eksport do excela
        if (wersjaEksportu == 1)
        {
          // One document becomes up to two rows that share every field except posting code and
          // account. r1 is filled with the debit-side account when info5 is present, and otherwise
          // is turned into the credit row.
          if (!string.IsNullOrEmpty(o.info5.Trim()) || !string.IsNullOrEmpty(o.info6.Trim()))
          {
            Model.DSEksport.INFRA_do_SAPRow r1 = ds.INFRA_do_SAP.NewINFRA_do_SAPRow();
            r1.Numer_dokumentu = nrListy.ToString().PadLeft(4, '0');
            r1.Jednostka_gospodarcza = parGlobKod.DajWartosc();
            if (dataOk != null)
              r1.Data_księgowania = dataOk.Value.ToString("dd.MM.yyyy");
            else
            {
              DateTime data = new DateTime(rok, mies, 1);
              data = data.AddMonths(1);
              data = data.AddDays(-1);
              r1.Data_księgowania = data.ToString("dd.MM.yyyy");
            }
            r1.Data_dokumentu = r1.Data_księgowania;
            r1._Referencja__np__nr_faktury_ = rejestrLP.ToString() + "/" + numerI_6_8;
            r1.Rodzaj_dokumentu = "PK";
            r1.Tekst_nagłówka_dokumentu = mies.ToString("00") + "." + rok.ToString();
            r1.Waluta = "PLN";
            r1.Kod_ksiegowania = o.kwotaBrutto.Value > 0 ? "40" : "50";
            if (!string.IsNullOrEmpty(o.info5.Trim()))
              r1.Konto = o.info5.Substr(4, 10).Trim().PadLeft(10);
            r1.Typ_operacji_specjalnej = "  ";
            r1.Kwota_w_walucie_dokumentu = Math.Abs(o.kwotaBrutto.Value);
            r1.Kwota_w_walucie_lokalnej = 0;
            r1.Przypisanie = "          ";
            r1.Tekst = o.tresc;
            r1.Centrum_zysku = "          ";
            r1.MPK = "          ";
            if (!string.IsNullOrEmpty(o.info5.Trim()))
            {
              ds.INFRA_do_SAP.AddINFRA_do_SAPRow(r1);
              sumaWn += r1.Kwota_w_walucie_dokumentu;
            }
            else
            {
              // A credit-only document reverses the code from the sign rule, so a positive amount
              // posts as 50. The continue skips the second-row step, which needs an info5 row to
              // copy.
              r1.Kod_ksiegowania = o.kwotaBrutto.Value > 0 ? "50" : "40";
              r1.Konto = o.info6.Substr(4, 10).Trim().PadLeft(10);
              ds.INFRA_do_SAP.AddINFRA_do_SAPRow(r1);
              sumaMa += r1.Kwota_w_walucie_dokumentu;
              continue;
            }
            if (!string.IsNullOrEmpty(o.info6.Trim()))
            {
              Model.DSEksport.INFRA_do_SAPRow r2 = ds.INFRA_do_SAP.NewINFRA_do_SAPRow();
              // The debit row's values are copied whole into the credit row. Only the code is
              // reversed and the account is swapped for the one cut from info6, so both sides
              // carry the same amount and texts. Totals here follow the side rather than the code.
              r2.ItemArray = r1.ItemArray.Clone() as object[];
              r2.Kod_ksiegowania = o.kwotaBrutto.Value > 0 ? "50" : "40";
              r2.Konto = o.info6.Substr(4, 10).Trim().PadLeft(10);
              ds.INFRA_do_SAP.AddINFRA_do_SAPRow(r2);
              sumaMa += r2.Kwota_w_walucie_dokumentu;
            }
          }

        }

      }

			DirectoryInfo info = new DirectoryInfo(reg.tekstParam);
			// A missing directory only shows an error, with the splash hidden around the message
			// box. Nothing is written and the built data is discarded.
			if (!info.Exists)
			{
				if (sd != null) sd.Hide();
				OknaDialogowe.ErrorSzablon("Katalog eksportu nie istnieje lub nie jest ustawiony. Proszę ustawić w parametrach systemu KP");
				if (sd != null) sd.UnHide();
			}
      else
      {
        if (wersjaEksportu == 0)
        {
          // The name holds today's date, the register letter and the list number padded to at
          // least two digits. FileMode.Create overwrites an earlier export of the same list on the
          // same day.
          string nazwa = "KP2SAP" + DateTime.Today.ToString("ddMMyyyy") + rejestrLP + nrListy.ToString("00") + ".TXT";
          System.IO.FileInfo fi = new System.IO.FileInfo(info.FullName + (info.FullName.EndsWith(@"\") ? "" : @"\") + nazwa);

          System.IO.Stream str = fi.Open(System.IO.FileMode.Create, System.IO.FileAccess.Write);
          // Lines are written in code page 852, with all debit lines first and then all credit
          // lines, each group in the order it was built.
          System.IO.StreamWriter sw = new System.IO.StreamWriter(str, Encoding.GetEncoding(852));

          for (int i = 0; i < wnLst.Count; i++) sw.WriteLine(wnLst[i]);
          for (int i = 0; i < maLst.Count; i++) sw.WriteLine(maLst[i]);

          sw.Close();
        }
        
        //nowy eksport do excela
        if (wersjaEksportu ==1)
        {
          string nazwa = string.Format(@"KP2SAP_{0}_{1}{2}{3}{4}.XLS", DateTime.Today.ToString("ddMMyyyy"), rejestrLP, rok, mies.ToString("00"), nrListy.ToString("00"));
          string fn = Path.Combine(info.FullName, nazwa);
          // Any earlier file with the same name is deleted before the workbook is built.
          if (File.Exists(fn)) File.Delete(fn);
          C1.C1Excel.C1XLBook book = new C1.C1Excel.C1XLBook();
          book.Sheets[0].Name = ds.INFRA_do_SAP.TableName;
          C1.C1Excel.XLStyle sKwota2 = new C1.C1Excel.XLStyle(book); sKwota2.Format = C1.C1Excel.XLStyle.FormatDotNetToXL("N2");

          C1.C1Excel.XLStyle header = new C1.C1Excel.XLStyle(book);
          header.WordWrap =true;

          // Row 0 of the sheet holds the column names with word wrap. Data starts at row 1 in
          // table order, and only column index 11 gets the two-decimal number style.
          int row = 1, cols = ds.INFRA_do_SAP.Columns.Count;
          for (int i = 0; i < cols; i++)
          {
            book.Sheets[0][0, i].Value = ds.INFRA_do_SAP.Columns[i].ColumnName;
            book.Sheets[0][0, i].Style = header;
          }

          foreach (System.Data.DataRow t in ds.INFRA_do_SAP)
          {
            for (int i = 0; i < cols; i++)
            {
              book.Sheets[0][row, i].Value = t[i];
            }
            book.Sheets[0][row, 11].Style = sKwota2;
            row++;
          }
          // The workbook is saved to a temporary file and then copied over the target. The finally
          // block removes the temporary file even when the save or copy fails.
          string tempfn =System.IO.Path.GetTempFileName();
          try
          {
            book.Save(tempfn);
            System.IO.File.Copy(tempfn, fn, true);
          }
          finally
          {
            System.IO.File.Delete(tempfn);
          }          
        }


      }

       

    }




  }
}
