/*
 * Loads reference data into the local database: voivodeships, districts, municipalities, banks,
 * PKD classification codes and tax offices. For each data set, named by a code, the version stored
 * in XWersjaDb is compared with the version the infraDane service reports. Only a newer set is
 * downloaded as XML, inserted row by row behind "if not exists" guards, and has its new version
 * written back. WczytajWszystko runs the loaders in a fixed order behind a splash dialog, sharing
 * the baza connection and the infraDane client. Extra passes, run on every call, build city
 * records from municipalities and link banks to those cities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using Infra;
using Infra.Standardy;
using Infra.Narzedzia;
using Infra.XInfra;
using Infra.Bazy;

using Infra.Formy;

namespace DaneInstallWS
{
    public partial class DaneInst
    {
        /// <summary>
        /// Service client used for every version query and download. It is created in the
        /// constructor, so it exists before any loader runs.
        /// </summary>
        private DaneInstallWS.InfraDane.InfraDane infraDane;
        /// <summary>
        /// Database access given to the constructor. The loaders use it directly and also hand it
        /// to the static SetBaza methods before the dictionary classes are used.
        /// </summary>
        private DostepBd baza;

        /// <summary>
        /// Created together with the instance. Each loader sets Napis only when it actually loads a
        /// set, so the text shows which set is in progress; WczytajWszystko shows and closes the
        /// dialog.
        /// </summary>
        private SplashDialog splash = new SplashDialog("Wczytanie danych instalacyjnych", "Sprawdzenie czy są nowe dane");
        
        public DaneInst(DostepBd bza)
        {
            infraDane = new InfraDane.InfraDane();
            baza = bza;
        }

        /// <summary>
        /// Passes the SQL text to the service and returns the service's reply. On any exception it
        /// returns the exception message instead, so the caller gets a string in both cases and
        /// cannot tell them apart by type.
        /// </summary>
        public string WykonajSQL(string sSQL)
        {
            string r = "";
            try
            {
                r = infraDane.WykonajSQL(sSQL);
                return r;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Forwards to the service, giving it the local version and the two numbers. The loaders
        /// treat a result greater than the local version as "new data available".
        /// </summary>
        public int DajWersjeDanych(String pKodDanych, int pWersjaDanych, int pL1, int pL2)
        {
            return infraDane.DajWersjeDanych(pKodDanych, pWersjaDanych, pL1, pL2);
        }

        /// <summary>
        /// Downloads the set as an XML string and reads it into a DataTable. ReadXml takes the
        /// column names from the XML, so the loaders' column names must match the service output. A
        /// read failure is not caught here; it also happens outside the loaders' per-row try
        /// blocks, so it ends the whole load.
        /// </summary>
        public DataTable DajDane(String pKodDanych, int pWersjaDanych)
        {
            DataTable r = new DataTable();
            String s = infraDane.DajDane(pKodDanych, pWersjaDanych);
            System.IO.StringReader sr = new System.IO.StringReader(s);
            r.ReadXml(sr);
            return r;
        }

        /// <summary>
        /// The order matters: WczytajGmPowWoj creates the city records that WczytajBanki later
        /// matches by name and that WczytajUS looks up by voivodeship. The finally block closes the
        /// splash even when a loader throws.
        /// </summary>
        public void WczytajWszystko(int pWersjaLiczba1, int pWersjaLiczba2)
        {
            splash.Show();
            try
            {
                WczytajGmPowWoj(pWersjaLiczba1, pWersjaLiczba2);
                WczytajBanki(pWersjaLiczba1, pWersjaLiczba2);
                WczytajPKDDzialyPKD(pWersjaLiczba1, pWersjaLiczba2);
                WczytajUS();
                WczytajDaneInstalacyjneKPSlRozne(baza);
            }
            finally
            {
                splash.Close();
            }
        }

        /// <summary>
        /// Loads two versioned sets in turn, "PKDDzialy" and then "PKD". Rows are stored under the
        /// current calendar year from DateTime.Today, and the existence checks are made per year,
        /// so the same code can appear once for each year.
        /// </summary>
        public void WczytajPKDDzialyPKD(int pL1, int pL2)
        {
            DataTable dTab;
            DataRow dRow;
            int wesja, wNowa;
            int rok = DateTime.Today.Year;
            int sy;
            string syPKD, naPKD;

            string kod = "PKDDzialy";
            // The private overload reads the local version, first creating a row with version 0 if
            // none exists.
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "PKD działy";
                dTab = DajDane(kod, wNowa);
                // Each row is inserted on its own. A row that fails to parse or insert is skipped
                // and the other rows still go in; the error is then shown and the version is not
                // recorded, so the set is loaded again on the next run.
                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try
                    {
                        dRow = dTab.Rows[i];
                        sy = int.Parse(dRow["SyPKDDzial"].ToString());
                        naPKD = dRow["NaPKDDzial"].ToString();
                        baza.PolBezW
                            ( "if not exists (select * from XPKDDzialy where Rok = @0 and SyPKDDzial=@1)"
                            + "  insert into XPKDDzialy (Rok, SyPKDDzial, NaPKDDzial, Oper, DataCzas) "
                            + "  values (@2, @3, @4, 'Instalacja', getdate())"
                            ,  rok, DbType.Int16, 2, sy, DbType.Int16, 2
                            ,  rok, DbType.Int16, 2, sy, DbType.Int16, 2
                            ,  naPKD, DbType.AnsiString, naPKD.Length
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }


            // The same local variables are reused for the second set; its version is tracked on
            // its own.
            kod = "PKD";
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "PKD";
                dTab = DajDane(kod, wNowa);
                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try
                    {
                        dRow = dTab.Rows[i];
                        syPKD = dRow["SyPKD"].ToString();
                        // The section number is the part of the code before the first "." For
                        // example "01.11" gives 1. A code with no "." makes Substring throw, and
                        // the row is skipped like any row that fails.
                        sy = int.Parse(syPKD.Substring(0, syPKD.IndexOf(".")));
                        naPKD = dRow["NaPKD"].ToString();
                        // SyPKDDzial gets the section number parsed above. This ties each code to
                        // a division loaded by the first block.
                        baza.PolBezW
                            ( "if not exists (select * from XPKD where Rok = @0 and SyPKD=@1)"
                            + "  insert into XPKD (Rok, SyPKD, NaPKD, SyPKDDzial, Oper, DataCzas) "
                            + "  values (@2, @3, @4, @5, 'Instalacja', getdate())"
                            ,  rok, DbType.Int16, 2, syPKD, DbType.AnsiString, syPKD.Length
                            ,  rok, DbType.Int16, 2, syPKD, DbType.AnsiString, syPKD.Length
                            ,  naPKD, DbType.AnsiString, naPKD.Length
                            ,  sy, DbType.Int16, 2
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }

        }

        /// <summary>
        /// Runs on every call, with no version check. For each tax office, its key's first two
        /// characters are used as the voivodeship symbol, and a city of the office's name is looked
        /// up there. More than one match skips the office. No match creates a new city. One match
        /// reuses that city's number. The office itself is added only if no record exists for its
        /// key.
        /// </summary>
        public void WczytajUS()
        {
            UrzadSkarbowy us = new UrzadSkarbowy();
            Dictionary<String, UrzadSkarbowy> dict = us.DajUrzedySkarbowe();
            // The static lookups below use the database set here, so these calls must come first.
            XSlMiast.SetBaza(baza);
            XSlUS.SetBaza(baza);
            foreach (KeyValuePair<String, UrzadSkarbowy> para in dict)
            {
                DataSet dSet = new DataSet(); 
                int nrMiasta = 0;
                XSlMiast.DajMiastaDlaWojNazwa(dSet, para.Key.Substring(0, 2), para.Value.City);
                // An ambiguous city name leaves the office unadded, since no single city number
                // can be chosen.
                if (dSet.Tables[0].Rows.Count > 1) { }
                else
                {
                    if (dSet.Tables[0].Rows.Count == 0)
                    {
                        XSlMiast miasto = new XSlMiast();
                        // The number is taken from DajNumerKolejny before the other fields are
                        // filled, and it is then reused as the office's nrMiasta.
                        nrMiasta = miasto.DajNumerKolejny();
                        miasto.nrMiasta = nrMiasta;
                        miasto.nMiasta = para.Value.City;
                        miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(para.Value.City);
                        miasto.syKraj = "PL";
                        miasto.komentarzKodPoczt = "";
                        miasto.komentarzSyWoj = para.Key.Substring(0, 2);
                        miasto.miastoWies = 'M';
                        miasto.Dopisz();
                    }
                    else nrMiasta = int.Parse( dSet.Tables[0].Rows[0]["NrMiasta"].ToString()); 
                    if (!XSlUS.CzyIstniejeDlaKodEUS(para.Key))
                    {
                        XSlUS usSL = new XSlUS() {
                              kodEUS = para.Key
                            , kodPoczt =  para.Value.PostalCode
                            , nazwaSkr = para.Value.Name
                            , nrDomu = ""
                            , nrMiasta = nrMiasta
                            , nrMieszk = ""
                            , nrUS = ""
                            , nzUS1 = para.Value.Name
                            , nzUS2 = ""
                            , ulica = para.Value.StreetAddress
                            , oper = "INSTALACJA"
                            , dataCzas = DateTime.Now
                        };
                        // The number comes from the object built above, so it can only be set
                        // after construction.
                        usSL.nrUS = usSL.DajNumerKolejny().ToString();
                        // The long name is split at 54 characters. nzUS2 is read from the full
                        // name before nzUS1 is cut, so a 60-character name leaves 54 characters in
                        // nzUS1 and the rest in nzUS2.
                        if (usSL.nzUS1.Length > 54)
                        {
                            usSL.nzUS2 = usSL.nzUS1.Substr(54);
                            usSL.nzUS1 = usSL.nzUS1.Substr(0, 54);
                        }
                        if (usSL.nazwaSkr.Length > 35) usSL.nazwaSkr = usSL.nazwaSkr.Substr(0, 35);
                        // For a street longer than 50 characters, nrDomu is filled from position
                        // 50 onward before ulica is cut to 50, in the same read-before-cut order
                        // as the name above.
                        if (usSL.ulica.Length > 50)
                        {
                            usSL.nrDomu = usSL.ulica.Substr(50, 10);
                            usSL.ulica = usSL.ulica.Substr(0, 50);
                        }

                        usSL.Dopisz();
                    }
                }
            }
        }

        /// <summary>
        /// Loads three versioned sets in dependency order: voivodeships, then districts, then
        /// municipalities. It then always runs a pass that creates city records from selected
        /// municipalities.
        /// </summary>
        public void WczytajGmPowWoj(int pL1, int pL2)
        {
            DataTable dTab;
            DataRow dRow;
            int wesja, wNowa, lpPow, lpGm, lpWoj;

            string kod = "WOJEWODZTWA";
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "Wykaz województw";
                dTab = DajDane(kod, wNowa);
                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try 
                    {
                        dRow = dTab.Rows[i];
                        // The one code column fills both SyWoj and KodGus, so @0 is used three
                        // times with a single parameter.
                        baza.PolBezW
                            ( "if not exists (select * from XSlWoj where SyWoj = @0) "
                            + "  insert into XSlWoj (SyWoj, KodGus, NWojew, Status, Oper, DataCzas) "
                            + "  values (@0, @0, @1, '', 'Instalacja', getdate())"
                            ,  dRow["kod"].ToString(), DbType.AnsiString, dRow["kod"].ToString().Length
                            , dRow["nazwa"].ToString(), DbType.AnsiString, dRow["nazwa"].ToString().Length
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }

            kod = "POWIATY";
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "Wykaz powiatów";
                dTab = DajDane(kod, wNowa);
                // District numbers continue from the highest existing LpPow. Any failure of that
                // query starts numbering at 0, so the first new district gets 1.
                try
                {
                    lpPow = baza.PolDajInt("select max(LpPow) from XSlPow");
                }
                catch
                {
                    lpPow = 0;
                }

                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try
                    {
                        dRow = dTab.Rows[i];
                        String kodW = dRow["kodW"].ToString();
                        String kodP = dRow["kodP"].ToString();
                        String nazwa = dRow["nazwa"].ToString();
                        // KodGus joins the voivodeship and district codes; for example "02" and
                        // "01" give "0201". lpPow is increased for every row, even when the
                        // existence check skips the insert, so the numbers need not be contiguous.
                        baza.PolBezW
                            ("if not exists (select * from XSlPow where SyWoj = @0 " 
                            + " and KodGus = @1) "
                            + "  insert into XSlPow (SyWoj, KodGus, NPowiat, Status, "
                            + " LpPow, Oper, DataCzas) "
                            + "  values (@0, @1, @2, '', @3, 'Instalacja', getdate())"
                            , kodW, DbType.AnsiString, kodW.Length, kodW + kodP, DbType.AnsiString
                            , (kodW + kodP).Length, nazwa, DbType.AnsiString, nazwa.Length, ++lpPow, DbType.Int16
                            , 2
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }


            kod = "GMINY";
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "Wykaz gmin";
                dTab = DajDane(kod, wNowa);
                try 
                {
                    // Municipality numbers continue from the highest LpGmina in the same way, with
                    // 0 as the fallback.
                    lpGm = baza.PolDajInt("select max(LpGmina) from XSlGmin");
                }
                catch
                {
                    lpGm = 0;
                }
                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try 
                    {
                        dRow = dTab.Rows[i];
                        String kodW = dRow["kodW"].ToString();
                        String kodP = dRow["kodP"].ToString();
                        String kodG = dRow["kodG"].ToString();
                        String nazwa = dRow["nazwa"].ToString();

                        // Looks up the district's LpPow by its combined GUS code, so districts
                        // must be loaded before municipalities. When none is found (0), only this
                        // row is skipped. The version is still written
                        // afterwards.
                        lpPow = baza.PolDajInt("select LpPow from XSlPow where KodGus=@0"
                            , kodW + kodP, DbType.AnsiString, (kodW + kodP).Length
                            );
                        if (lpPow == 0) continue;

                        // A municipality's KodGus joins all three codes, and the row is keyed by
                        // its district's LpPow found above.
                        baza.PolBezW
                            ("if not exists (select * from XSlGmin where LpPow = @0 "
                            + " and KodGus = @1) "
                            + "  insert into XSlGmin (LpPow, KodGus, NGmina, Status, "
                            + " LpGmina, Oper, DataCzas) "
                            + "  values (@0, @1, @2, '', @3, 'Instalacja', getdate())"
                            , lpPow, DbType.Int16, 2, kodW + kodP + kodG, DbType.AnsiString
                            , (kodW + kodP + kodG).Length, nazwa, DbType.AnsiString, nazwa.Length
                            , ++lpGm, DbType.Int16, 2
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }
            
            // Runs on every call, whether or not any set was loaded. One try covers the whole
            // loop, so an exception stops the remaining rows and shows a single error.
            try
            {
                dTab = baza.PolDajDT_DA("select * from xslgmin where right(KodGUS,1)in ('1','2','4','8')");
                DataRow row;
                for (int i = 0; i < dTab.Rows.Count; i++)
                {
                    row = dTab.Rows[i];
                    XSlPow.SetBaza(baza);
                    XSlMiast.SetBaza(baza);
                    XSlGmin.SetBaza(baza);

                    int nrMiasta, lpGmina;
                    String nMiasta, syWoj, mW, _syWoj;

                    XSlMiast miasto = new XSlMiast();
                    // A number is taken for every selected row, including rows skipped below.
                    nrMiasta = miasto.DajNumerKolejny();
                    nMiasta = row["NGmina"].ToString();
                    // Names ending in "*" produce no city.
                    if (nMiasta.EndsWith("*")) { }
                    else
                    {
                        lpGmina = int.Parse(row["LpGmina"].ToString());
                        XSlPow pow = XSlPow.DajObiekt(int.Parse(row["LpPow"].ToString()));
                        _syWoj = pow.syWoj;
                        // A KodGus ending in "2" gives 'W'; every other selected ending gives 'M'.
                        if (row["KodGus"].ToString().EndsWith("2"))  mW = "W";
                        else mW = "M";
                        // Only the text before " - " is kept, so "ABC - DEF" becomes "ABC". The
                        // prefix for codes ending in "8" is added before the cut to 30, so the
                        // prefix counts toward that limit.
                        if (nMiasta.IndexOf(" - ") >= 0) nMiasta = nMiasta.Substring(0, nMiasta.IndexOf(" - "));
                        if (row["KodGus"].ToString().EndsWith("8")) nMiasta = "WARSZAWA - " + nMiasta;
                        if (nMiasta.Length > 30) nMiasta = nMiasta.Substring(0, 30);
                        String nazwaKlucz = XSlMiast.ObliczNazwaKlucz(nMiasta);
                        miasto.nrMiasta = nrMiasta;
                        miasto.nMiasta = nMiasta;
                        miasto.lpGmina = lpGmina;
                        miasto.nazwaKlucz = nazwaKlucz;
                        miasto.syKraj = "PL";
                        miasto.komentarzSyWoj = _syWoj;
                        miasto.miastoWies = mW.ToCharArray()[0];
                        miasto.oper = "INSTALACJA";
                        miasto.dataCzas = DateTime.Now;

                        String kodGus = row["KodGus"].ToString();
                        // The city is added only when neither check finds the name, which keeps
                        // repeated runs from adding duplicates.
                        if (!XSlGmin.CzyIstniejeWPowiecie(nMiasta, kodGus, lpGmina, "1248")
                            && !XSlMiast.CzyIstniejeNazwaWGminie(nMiasta, lpGmina)
                            )
                            miasto.Dopisz();
                    }
                }
            }
            catch (Exception e)
            {
                OknaDialogowe.ErrorSzablon("Błąd", e);
            }
        }

        /// <summary>
        /// When BANKI is newer, this first makes sure the PL language, PLN currency and PL country
        /// rows exist, and then inserts the banks. A second pass, run on every call, fills in bank
        /// city numbers from NazwaSkr.
        /// </summary>
        public void WczytajBanki(int pL1, int pL2)
        {
            DataTable dTab;
            DataRow dRow;
            int wesja, wNowa;

            String kod = "BANKI";
            wesja = DajWersjeDanych(kod);
            wNowa = infraDane.DajWersjeDanych(kod, wesja, pL1, pL2);
            if (wesja < wNowa)
            {
                splash.Napis = "Wykaz banków";
                // Each seed insert is guarded, so running it again adds nothing. The bank rows
                // below use SyKraj 'PL'.
                baza.PolBezW("if not exists (select * from XJezyki where "
                    + "  SyJezyka='PL') "
                    + "  insert into XJezyki (SyJezyka, Nazwa, Oper, DataCzas) "
                    + "  values ('PL', 'Polski', 'Instalacja', getdate())"
                    );

                baza.PolBezW("if not exists (select * from XWykazWalut where "
                    + "  SyWaluty='PLN') "
                    + "  insert into XWykazWalut (SyWaluty, NaWaluty, JePrzelicz, ISO, "
                    + "  Aktywny, Status, Oper, DataCzas) "
                    + "  values ('PLN', 'Złoty', 1, 0, 1, '', 'Instalacja', getdate())"
                    );

                baza.PolBezW("if not exists (select * from XPanstwa where  "
                    + "  SyKraj='PL') "
                    + "  insert into XPanstwa (SyKraj, NaPl, NaAng, Kontynent, CzyUE, Status, "
                    + "  Aktywne, SyWaluty, WTO, EFTA, LDC, DEV, ISO, Oper, DataCzas) "
                    + "  values ('PL', 'Polska', 'Poland', 'EUR', 1, '', 1, "
                    + "  'PLN', 1, 0, 0, 0, 616, 'Instalacja', getdate())"
                    );

                dTab = DajDane(kod, wNowa);
                string NrBanku, SymbolBanku, Ulica, Kod, Miasto;
                Exception blad = null;
                for (int i = 0; i < dTab.Rows.Count; i++)
                    try 
                    {
                        dRow = dTab.Rows[i];
                        
                        NrBanku = dRow["NrBankuOddzialu"].ToString();
                        SymbolBanku = dRow["SymbolBanku"].ToString();
                        // A blank or whitespace-only symbol is replaced by "Bank", so NazwaSkr
                        // always has text before the "-".
                        if (SymbolBanku.Trim().Length == 0) SymbolBanku = "Bank";
                        String Nazwa1 = dRow["Nazwa1"].ToString();
                        String Nazwa2 = dRow["Nazwa2"].ToString();

                        Ulica = dRow["Ulica"].ToString();
                        Kod = dRow["Kod"].ToString();
                        Miasto = dRow["Miasto"].ToString();

                        // NazwaSkr is stored as symbol, "-", city, for example "Bank-Lublin".
                        // NrMiasta is left null here and filled by the pass below.
                        baza.PolBezW
                            ( "if not exists (select * from XSlBank where "
                            + "  NrBanku = @0) "
                            + "  insert into XSlBank (NrBanku, SyKraj, NzBank1, NzBank2, "
                              + " NazwaSkr, WzorKonta, KodSwift, KodPoczt,"
                              + "  NrMiasta, Ulica, NrDomu, Oper, DataCzas) "
                              + "  values (@0, 'PL', @1, @2, @3, "
                              + "  '99BBBBBBBB9999999999999999', '', '', null, '', '', "
                              + "  'Instalacja', getdate())"
                            , NrBanku, DbType.AnsiString, NrBanku.Length
                            , Nazwa1, DbType.AnsiString, Nazwa1.Length
                            , Nazwa2, DbType.AnsiString, Nazwa2.Length
                            , SymbolBanku + "-" + Miasto, DbType.AnsiString, (SymbolBanku + "-" + Miasto).Length
                            );
                    }
                    catch (Exception e) { blad = e; }
                if (blad == null) WpiszWersjeDanych(kod, wNowa);
                else OknaDialogowe.ErrorSzablon("Błąd", blad);
            }

            // This pass reloads every bank, so banks added in earlier runs are matched again as
            // well.
            XSlBank.SetBaza(baza);
            XSlMiast.SetBaza(baza);
            DataSet dSet = new DataSet();
            try
            {
                XSlBank.DajWszystko(dSet);
                DataRow dr;
                for (Int32 i = 0; i < dSet.Tables["XSlBank"].Rows.Count; i++ )
                {
                    dr = dSet.Tables["XSlBank"].Rows[i];
                    int nrMiasta;
                    String nazwaSkr = dr["NazwaSkr"].ToString();
                    // The text after the first "-" is uppercased and searched exactly, so
                    // "Bank-Lublin" looks up "LUBLIN". A result above 0 counts as a match and is
                    // saved with Modyfikuj.
                    if (nazwaSkr.Contains("-"))
                    {
                        XSlBank bank = new XSlBank();
                        bank = XSlBank.DajObiekt(dr["NrBanku"].ToString()); 
                        nazwaSkr = nazwaSkr.Substring(nazwaSkr.IndexOf("-") + 1, nazwaSkr.Length - nazwaSkr.IndexOf("-") - 1);
                        nazwaSkr = nazwaSkr.ToUpper();
                        nrMiasta = XSlMiast.SzukajNrMiastaDokladnie(nazwaSkr);
                        if (nrMiasta > 0)
                        {
                            bank.nrMiasta = nrMiasta;
                            bank.Modyfikuj();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OknaDialogowe.ErrorSzablon("Błąd", e);
            }
        }
        /// <summary>
        /// Shortens the key to 10 characters; for example "WOJEWODZTWA" (11) becomes "WOJEWODZTW".
        /// It creates the row with Numer1 = 0 if it is missing and then reads Numer1. Any failure
        /// returns 0, so any remote version above 0 causes the set to load.
        /// </summary>
        private int DajWersjeDanych(String pKodDanych)
        {
            int r;
            String kod;
            if (pKodDanych.Length > 10) kod = pKodDanych.Substring(0, 10);
            else kod = pKodDanych;
            try
            {
                baza.PolBezW("if not exists (select * from XWersjaDb where ModulDll = @0) " +
                  " insert into XWersjaDb(ModulDll, Numer1, Numer2, DataAktual, Oper) " +
                  " values(@0, 0, 0, getdate(), 'Instalacja')", kod, DbType.AnsiString, kod.Length);
                r = baza.PolDajInt("select Numer1 from XWersjaDb where ModulDll=@0", kod, DbType.AnsiString, kod.Length);
            }
            catch (Exception e)
            {
                String er = e.Message;
                r = 0;
            }
            return r;
        }

        /// <summary>
        /// Uses the same 10-character cut, so it updates the same row that DajWersjeDanych read.
        /// Failures are ignored; the old version stays, and the set is offered again on the next
        /// run.
        /// </summary>
        private void WpiszWersjeDanych(String pKodDanych, int pWersja)
        {
            String kod;
            if (pKodDanych.Length > 10) kod = pKodDanych.Substring(0, 10);
            else kod = pKodDanych;
            try
            {
                baza.PolBezW("update XWersjaDb set Numer1=@0, Oper='Instalacja', DataAktual=getdate() where ModulDll=@1"
                    , pWersja, DbType.Int32, 4, kod, DbType.AnsiString, kod.Length);
            }
            catch
            {
            }
        }
    }
}
