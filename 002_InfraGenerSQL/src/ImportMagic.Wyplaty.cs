/*
 * Imports payroll data rows from source tables into the KP data model for one employee. Each Gener
 * method reads its source rows and builds one KP object per row. It then either inserts the object
 * or skips it. Failures are written to plikLog. The methods use shared form state: the oper
 * operator id, the plikLog and plikKPWyplSkl writers, and checkbox settings. The payout method
 * also keeps a running position counter per payroll list, read with Daj_MaxNrDlaLP and stored back
 * with Zapisz_MaxNrDlaLP. All methods return true when there are no source rows.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.NFK;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /// <summary>
        /// Builds one KPWyplatySkladniki per ROB_WYPLUM row matching the employee and the
        /// payroll-list key in rowPracLp. It links each row to an absence and a benefit where
        /// possible. Each result is either inserted with DopiszAutoLP or written as a text line by
        /// ZapiszDoTXT. Returns false if any insert reports no rows, or if an exception escapes the
        /// loop.
        /// </summary>
        public bool GenerKPWyplatySkladniki(WierszTabeli rowKop, XKOP xkop, WierszTabeli rowPracLp, KPKUPiC pkpkupic, int parokres)
        {
            bool flagOk = true;
            string akcja, obwKop;
            string tabMaster = "WYPLUM";
            string warSk = "";
            akcja = "";
            // Employee description appended to per-row error messages so a log line identifies the
            // person.
            obwKop = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            // Read once, so every row of this call goes to the same destination.
            bool flagWyplSklDoPliku = checkBoxWyplSklDoPliku.Checked;
            try
            {
                // Absence rows are loaded once here and searched in memory for each payout row
                // below.
                WierszTabeli[] rowsAbsencji = ZwrocWierszeZTabeliSort("ROZABS", 1, 2, rowKop.ColS(1), rowKop.ColS(60), 15, 0, 0);
                WierszTabeli[] rows = ZwrocWierszeZTabeli6("ROB_WYPLUM", 1, 2, 4, 5, 14, 19, rowKop.ColS(1), rowKop.ColS(60), rowPracLp.ColS(1), rowPracLp.ColS(2), rowPracLp.ColS(3), rowPracLp.ColS(6), false, 0, "");
                // No matching rows is not an error: the method returns true without touching the
                // position counter.
                if (rows == null) return flagOk;
                // Starting point for idPozycjiLP. It is incremented per row and written back after
                // the loop, so positions continue across calls for the same list.
                int idpLP = Daj_MaxNrDlaLP(rowPracLp.ColI(1), rowPracLp.ColI(2), rowPracLp.ColI(3));

                KPKUPiC pkpkupicx;
                // When the caller passes no contract object, it is loaded by the contract number
                // of the first row. Every row then uses its podstDodat.
                if (pkpkupic == null)
                    pkpkupicx = KPKUPiC.DajObiekt('1', xkop.nrEwid, rows[0].ColS(19));
                else
                    pkpkupicx = pkpkupic;

                foreach (WierszTabeli row in rows)
                {
                    warSk = "";
                    KPWyplatySkladniki kpwyplskl = new KPWyplatySkladniki();
                    akcja = tabMaster + " -linia " + row.ColS(0);
                    kpwyplskl.okresO = parokres;
                    kpwyplskl.rejestrLP = 'P';
                    kpwyplskl.rokObrach = row.ColI(4);
                    kpwyplskl.mcObrach = row.ColI(5);
                    kpwyplskl.nrListy = row.ColI(14);
                    // The counter is incremented before the empty-code check below, so a skipped
                    // row still consumes a position number.
                    kpwyplskl.idPozycjiLP = ++idpLP;
                    kpwyplskl.nrEwid = xkop.nrEwid;
                    kpwyplskl.nrUmowyWyplaty = row.ColS(19);
                    kpwyplskl.typUmowy = '1';
                    kpwyplskl.nrUmowy = row.ColS(19);
                    // warSk receives the component flag used later to choose PLN; an empty code
                    // means the row is not imported.
                    kpwyplskl.kodSkPl = Daj_KodSkladnika(row.ColS(8), out warSk, null);
                    if (kpwyplskl.kodSkPl == "")
                        continue;
                    // A component missing from XSlSkPl is only logged; the row is still saved.
                    if (!XSlSkPl.CzyIstnieje(kpwyplskl.kodSkPl))
                    {
                        plikLog.WriteLine(DoBledu(tabMaster + " / KPWyplatySkladniki - Dopisz"));
                        plikLog.WriteLine("KPWyplatySkladniki - BRAK Składnika w XSlSkPL: " + kpwyplskl.kodSkPl);
                    }
                    kpwyplskl.podstDodat = pkpkupicx.podstDodat;
                    kpwyplskl.opisPzycji = "";
                    // Payout value is the sum of source columns 11 and 13.
                    kpwyplskl.wartoscLP = row.ColN(11) + row.ColN(13);
                    kpwyplskl.okresAbsOd = null;
                    kpwyplskl.okresAbsDo = null;
                    kpwyplskl.dniRobAbsencji = 0.0m;
                    kpwyplskl.godzRobAbsencji = 0.0m;
                    kpwyplskl.nrAbsencji = null;
                    // Column 15 holds the source absence number. Zero or less leaves the absence
                    // fields at the null/zero defaults just set.
                    if (row.ColI(15) > 0)
                    {
                        int nrabs = row.ColI(15);
                        WierszTabeli rowabs = null;
                        try
                        {
                            
                            // Finds the absence row with the same number, then the KP absence
                            // active on that row's date (column 9). If none is found, the lookup
                            // is retried with the contract number minus one.
                            rowabs = rowsAbsencji.First(ra => ra.ColI(15) == nrabs);
                            KPAbsenc[] absencje = KPAbsenc.DajAbsencjeNaDzien(new UmowaIdentyfikator(kpwyplskl.nrEwid.Value, kpwyplskl.typUmowy.Value, kpwyplskl.nrUmowy), rowabs.ColDD(9));
                            if(absencje.Count()<1)
                                absencje = KPAbsenc.DajAbsencjeNaDzien(new UmowaIdentyfikator(kpwyplskl.nrEwid.Value, kpwyplskl.typUmowy.Value, (int.Parse(kpwyplskl.nrUmowy) - 1).ToString()), rowabs.ColDD(9));
                            // Any failure in this block leaves the absence fields at their
                            // defaults and the row is still imported. Failures include no matching
                            // row, an empty result, or a non-numeric contract number.
                            KPAbsenc rabs = absencje[0];
                            
                            kpwyplskl.okresAbsOd = rabs.dataOd;
                            kpwyplskl.okresAbsDo = rabs.dataDo;
                            kpwyplskl.dniRobAbsencji = rabs.dniRobocze.Value;
                            kpwyplskl.godzRobAbsencji = rabs.godzRobocze.Value;
                            kpwyplskl.nrAbsencji = rabs.nrAbsencji;
                        }
                        catch (Exception ) { }
                    }
                    // A benefit is linked only when an absence was found. A positive column 16 is
                    // translated through the source benefit number; otherwise the benefit is
                    // looked up by absence, and a non-positive result leaves nrZasilku unset.
                    if (kpwyplskl.nrAbsencji != null)
                        if (row.ColI(16) > 0)
                            kpwyplskl.nrZasilku = KPZasChor.DajNrZasilkuDlaNrZasilkuMagic('1', kpwyplskl.nrEwid.Value, kpwyplskl.nrAbsencji.Value, row.ColI(16));
                        else
                        {
                            int nrz = KPZasChor.DajNrZasilkuDlaAbsencji('1', kpwyplskl.nrEwid.Value, kpwyplskl.nrAbsencji.Value);
                            if (nrz > 0)
                                kpwyplskl.nrZasilku = nrz;
                        }

                    kpwyplskl.rokNalezny = row.ColI(4);
                    kpwyplskl.mcNalezny = row.ColI(5);
                    kpwyplskl.kwartalNalezny = 0;
                    // With flag "W" the payout is in PLN at rate 1, and both converted values
                    // equal wartoscLP. Any other flag leaves the currency null and the rates and
                    // values zero.
                    bool flagPLN = warSk == "W";
                    kpwyplskl.syWaluty = flagPLN ? "PLN" : null;
                    kpwyplskl.kursDoWalutyBilansowej = flagPLN ? 1 : 0;
                    kpwyplskl.wartoscBilansowa = !flagPLN ? 0.0m : kpwyplskl.wartoscLP;
                    kpwyplskl.kursDoWalutyLP = flagPLN ? 1 : 0;
                    kpwyplskl.wartoscWalutyLP = !flagPLN ? 0.0m : kpwyplskl.wartoscLP;
                    kpwyplskl.symbDokPlac = "";
                    kpwyplskl.nrDokumZrodlo = "";
                    var pp = row.ColS(9);
                    // Maps the source stage code: "0" to "01", "1" to "10", "2" to "21". Any other
                    // value gets a "1" prefix, so "3" becomes "13".
                    kpwyplskl.pochodzenieEtap = pp == "0" ? "01"
                        : pp == "1" ? "10"
                                            : pp == "2" ? "21" : "1" + pp;
                    kpwyplskl.kolejnoscObliczania = row.ColI(10);
                    kpwyplskl.kolejnoscPotracania = 0;
                    kpwyplskl.iloscDniPracy = 0;
                    string prPr5 = row.ColS(17).Trim();
                    // A 14-character column 17 value is rebuilt into three dash-separated groups
                    // before the indeksK lookup. Other lengths are passed trimmed but unchanged.
                    if (prPr5.Length == 14)
                        prPr5 = prPr5.Substr(0, 3) + "-" + prPr5.Substr(3, 4) + "-" + prPr5.Substring(7);
                    // Rows tied to a benefit or an absence pass an empty column 18 value to
                    // SzukajXIndeksK; other rows pass column 18.
                    kpwyplskl.indeksK = SzukajXIndeksK(rowPracLp.ColS(13),null, prPr5, kpwyplskl.nrZasilku != null && kpwyplskl.nrZasilku>0 || kpwyplskl.nrAbsencji != null && kpwyplskl.nrAbsencji > 0? "" : row.ColS(18));
                              
                    kpwyplskl.oper = oper;
                    kpwyplskl.dataCzas = DateTime.Now;
                    // The component code is added to the action text so an insert error below
                    // names it.
                    akcja += " Składnik: '" + kpwyplskl.kodSkPl.PadRight(7) + "'";
                    try
                    {
                        if (flagWyplSklDoPliku)
                        {
                            ZapiszDoTXT(kpwyplskl);
                        }
                        else
                        {
                            // The insert is called before flagOk is tested, so it runs for every
                            // row even after an earlier failure. File mode never changes flagOk.
                            flagOk = kpwyplskl.DopiszAutoLP() > 0 && flagOk;
                        }
                    }
                    catch (Exception e)
                    {
                        plikLog.WriteLine(DoBledu(tabMaster + " / KPWyplatySkladniki - Dopisz"));
                        plikLog.WriteLine("KPWyplatySkladniki - " + akcja + " " + obwKop);
                        // Duplicate-key text from the database is replaced with a Polish message,
                        // and the component code is added next to the KodSkl column name. The row
                        // is then skipped and the loop goes on.
                        string blad = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");

                        blad = blad.Replace("'KodSkl'", "'KodSkl' (" + kpwyplskl.kodSkPl + ")");
                        
                        plikLog.WriteLine(blad);
                    }
                }
                // Stored only when the loop finishes. An exception caught below leaves the stored
                // counter at its old value.
                Zapisz_MaxNrDlaLP(rowPracLp.ColI(1), rowPracLp.ColI(2), rowPracLp.ColI(3), idpLP);
            }
            catch (Exception e)
            {
                // An exception outside a single insert ends the whole import for this employee and
                // returns false.
                plikLog.WriteLine(DoBledu(tabMaster + " / KPWyplatySkladniki " + akcja));
                plikLog.WriteLine(e.Message);
                flagOk = false;
            }
            return flagOk;
        }

        /// <summary>
        /// Writes one semicolon-separated line to plikKPWyplSkl in a fixed column order, used
        /// instead of a database insert. Null values become empty fields because concatenating or
        /// calling ToString on a null nullable yields "". Decimal commas are replaced by dots.
        /// </summary>
        private void ZapiszDoTXT(KPWyplatySkladniki kpSql)
        {
            string tekstInsert = "";
            string sep = ";";
            tekstInsert += kpSql.okresO.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.rejestrLP.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.rokObrach.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.mcObrach.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.nrListy.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.idPozycjiLP.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.nrEwid.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.nrUmowyWyplaty;
            tekstInsert += sep;
            tekstInsert += kpSql.typUmowy.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.nrUmowy;
            tekstInsert += sep;
            tekstInsert += kpSql.podstDodat.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.kodSkPl;
            tekstInsert += sep;
            tekstInsert += kpSql.opisPzycji;
            tekstInsert += sep;
            tekstInsert += kpSql.wartoscLP.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.nrAbsencji.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.nrZasilku.ToString();
            tekstInsert += sep;
            // Dates are written year-month-day with zero-padded parts, so month 3 becomes "03".
            // Null dates give an empty field.
            if (kpSql.okresAbsOd != null)
            {
                tekstInsert += kpSql.okresAbsOd.Value.Year.ToString();
                tekstInsert += "-" + kpSql.okresAbsOd.Value.Month.ToString().PadLeft(2, '0');
                tekstInsert += "-" + kpSql.okresAbsOd.Value.Day.ToString().PadLeft(2, '0');
            }
            else
                tekstInsert += kpSql.okresAbsOd;
            tekstInsert += sep;
            if (kpSql.okresAbsDo != null)
            {
                tekstInsert += kpSql.okresAbsDo.Value.Year.ToString();
                tekstInsert += "-" + kpSql.okresAbsDo.Value.Month.ToString().PadLeft(2, '0');
                tekstInsert += "-" + kpSql.okresAbsDo.Value.Day.ToString().PadLeft(2, '0');
            }
            else
                tekstInsert += kpSql.okresAbsDo;
            tekstInsert += sep;
            tekstInsert += kpSql.rokNalezny.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.mcNalezny.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.kwartalNalezny.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.syWaluty;
            tekstInsert += sep;
            tekstInsert += kpSql.kursDoWalutyBilansowej.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.wartoscBilansowa.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.kursDoWalutyLP.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.wartoscWalutyLP.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.symbDokPlac;
            tekstInsert += sep;
            tekstInsert += kpSql.nrDokumZrodlo;
            tekstInsert += sep;
            tekstInsert += kpSql.pochodzenieEtap;
            tekstInsert += sep;
            tekstInsert += kpSql.kolejnoscObliczania.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.kolejnoscPotracania.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.iloscDniPracy.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.dniRobAbsencji.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.godzRobAbsencji.ToString().Replace(',', '.');
            tekstInsert += sep;
            tekstInsert += kpSql.indeksK.ToString();
            tekstInsert += sep;
            tekstInsert += kpSql.oper;
            tekstInsert += sep;
            // dataCzas is read with .Value, so it must be set. The caller always assigns
            // DateTime.Now before writing. The time part uses the current culture's short time
            // format.
            tekstInsert += kpSql.dataCzas.Value.Year.ToString();
            tekstInsert += "-" + kpSql.dataCzas.Value.Month.ToString().PadLeft(2, '0');
            tekstInsert += "-" + kpSql.dataCzas.Value.Day.ToString().PadLeft(2, '0') + " ";
            tekstInsert += kpSql.dataCzas.Value.ToShortTimeString();
            plikKPWyplSkl.WriteLine(tekstInsert);
        }

        /// <summary>
        /// Imports ZUS insurance-title periods from UMOPRACE rows of the employee into KPKUPiCUZUS.
        /// It adds any missing title code to the KPSlTytUZUS dictionary first. Existing periods are
        /// inserted again only when checkBoxDouble is checked.
        /// </summary>
        public bool GenerKPKUPiCUZUS(WierszTabeli rowKop, XKOP xkop)
        {
            bool flagOk = true;
            string akcja, obwKop;
            string tabMaster = "UMOPRACE";
            // Holds the text of the current object once built, so both error handlers can name it.
            string kuPicUZUS = "KPKUPiCUZUS";
            akcja = "";
            obwKop = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {
                WierszTabeli[] rows = ZwrocWierszeZTabeli(tabMaster, 1,15, rowKop.ColS(1), rowKop.ColS(60), false);
                if (rows == null) return flagOk;

                foreach (WierszTabeli row in rows)
                {
                    akcja = tabMaster + " -linia " + row.ColS(0);
                    // The end date argument comes from column 7 when it is filled, otherwise from
                    // column 5. Column 3 is passed as a date twice.
                    KPKUPiCUZUS kpkup = new KPKUPiCUZUS('1', xkop.nrEwid, row.ColS(2), rowKop.ColS(57), row.ColDD(3),
                        row.ColS(7) != "" ? row.ColDD(7) : row.ColDD(5), 
                        'P', rowKop.ColS(69), 'P', 
                        '0', row.ColDD(3), row.ColDD(7), "", "", "", oper, DateTime.Now);
                    // The minimum date stands for no value, so it is replaced by null before
                    // saving.
                    if (kpkup.okresDo == XKPConst.DataMinimalna) kpkup.okresDo = null;
                    if (kpkup.dataDokWyrej == XKPConst.DataMinimalna) kpkup.dataDokWyrej = null;
                    // Rows without a ZUS title code are skipped.
                    if (kpkup.kodUbZUS == "")
                        continue;
                    if (!KPSlTytUZUS.CzyIstnieje(kpkup.kodUbZUS))
                    {
                        // An unknown title code is added to the dictionary with a fixed
                        // description. Errors from this insert are ignored, so the later insert
                        // may still fail and be logged.
                        KPSlTytUZUS kpSlTytu = new KPSlTytUZUS(kpkup.kodUbZUS, "Dopisany - POBRANIE", oper, DateTime.Now);
                        try { kpSlTytu.Dopisz(); }
                        catch {; }
                    }
                    kuPicUZUS = kpkup.ToString();
                    try
                    {
                        // okresOd.Value is read here, so a row without a start date throws into
                        // the per-row handler.
                        if (KPKUPiCUZUS.CzyIstnieje(kpkup.typUmowy.Value, kpkup.nrEwid, kpkup.nrUmowy, kpkup.kodUbZUS, kpkup.okresOd.Value))
                        {
                            // A period that already exists is inserted only when duplicates are
                            // allowed. The result of that insert does not change flagOk.
                            if (checkBoxDouble.Checked) kpkup.Dopisz();
                        }
                        else
                        {
                            // Start dates before 1999 are moved to the start of 1999. Existence is
                            // then checked again, because the moved date may match a stored
                            // period.
                            if (kpkup.okresOd.HasValue && kpkup.okresOd.Value.Year < 1999)
                                kpkup.okresOd = new DateTime(1999, 1, 1);

                            if (!KPKUPiCUZUS.CzyIstnieje(kpkup.typUmowy.Value, kpkup.nrEwid, kpkup.nrUmowy, kpkup.kodUbZUS, kpkup.okresOd.Value))
                                flagOk = kpkup.Dopisz() && flagOk;
                        }
                    }
                    catch (Exception e)
                    {
                        plikLog.WriteLine(DoBledu(tabMaster + " / " + kuPicUZUS + "- Dopisz"));
                        plikLog.WriteLine(kuPicUZUS + " - " + akcja + " " + obwKop);
                        // Besides the duplicate-key message, the foreign-key text naming
                        // KPSlTytUZUS.KodUbZUS is replaced with a note that the title code is
                        // missing from the dictionary.
                        string blad = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli").Replace("table \"dbo.KPSlTytUZUS\", column 'KodUbZUS'", 
    Environment.NewLine + " Brak w KPSlTytUZUS kodu '" + kpkup.kodUbZUS.PadLeft(10) + "'");
                        plikLog.WriteLine(blad);
                    }
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu(tabMaster + " / " + kuPicUZUS + akcja));
                plikLog.WriteLine(e.Message);
                flagOk = false;
            }
            return flagOk;
        }

        /// <summary>
        /// Imports fixed pay components from KAST rows into KPStaleSkladniki. It skips rows whose
        /// contract is unknown and components already present for the contract. Any error outside a
        /// single insert shows a blocking message box and returns false.
        /// </summary>
        public bool GenerKPStaleSkladniki(WierszTabeli rowKop, XKOP xkop)
        {
            bool flagOk = true;
            string akcja = "";
            string obwKop = "";
            string kaStSkl = "KAST";
            string kpStaleSkladniki = "KPStaleSkladniki";
            string skladnikWaluta;
            string kodSkl = "";
            akcja = "";
            obwKop = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {
                WierszTabeli[] rows = ZwrocWierszeZTabeli(kaStSkl, 1, 2, rowKop.ColS(1), rowKop.ColS(60), false);
                if (rows == null) return flagOk;

                foreach (WierszTabeli row in rows)
                {
                    akcja = kaStSkl + " -linia " + row.ColS(0);
                    KPStaleSkladniki kpStSkl = new KPStaleSkladniki();
                    kpStSkl.typUmowy = '1';
                    kpStSkl.nrEwid = xkop.nrEwid;
                    // Column 3 is the contract number; the contract type is always '1'.
                    kpStSkl.nrUmowy = row.ColS(3);
                    UmowaIdentyfikator umowaid = new UmowaIdentyfikator(kpStSkl.nrEwid.Value, '1', kpStSkl.nrUmowy);
                    var kpumowa = KPKUPiC.DajKrotkieDaneUmowy(umowaid);
                    // Rows for contracts with no data in KPKUPiC are skipped without a log entry.
                    if (kpumowa == null)
                    {                       
                        continue;
                    }
                    kpStSkl.kodSkladnika = Daj_KodSkladnika(row.ColS(4), out skladnikWaluta, null);
                    // A component already recorded for this contract is skipped, so running the
                    // import again does not duplicate it.
                    if(KPStaleSkladniki.CzyIstniejeSkladnikDlaUmowy(umowaid, kpStSkl.kodSkladnika, 0))
                    {
                        continue;
                    }
                    // The identifier is taken from DajNumerKolejny right before the insert.
                    kpStSkl.identyfikator = kpStSkl.DajNumerKolejny();
                    kpStSkl.odDnia = row.ColDD(6);
                    // An empty column 7 leaves the end date unset, meaning the component is
                    // open-ended.
                    if (row.ColS(7) != "") kpStSkl.doDnia = row.ColDD(7);
                    kpStSkl.wartosc = row.ColN(5);
                    // Unlike payouts, a non-"W" component gets an empty currency string, not null.
                    kpStSkl.syWaluty = skladnikWaluta == "W" ? "PLN" : "";
                    kpStSkl.indeksK = 0;
                    kpStSkl.kategor = "";
                    kpStSkl.czyWartoscWgTabeli = false;
                    kpStSkl.oper = oper;
                    kpStSkl.dataCzas = DateTime.Now;
                    kodSkl = kpStSkl.kodSkladnika;
                    // Replaces an empty code with a warning text used only in the error log below.
                    if (kodSkl == "") kodSkl = " Pusty kod składnika !!! ";
                    kpStaleSkladniki = kpStSkl.ToString();
                    try
                    {
                        // A false result from any row's insert makes the returned value false.
                        if (!kpStSkl.Dopisz()) flagOk = false;
                    }
                    catch (Exception e)
                    {
                        plikLog.WriteLine(DoBledu(kaStSkl + " / " + kpStaleSkladniki + " - Dopisz"));
                        plikLog.WriteLine(kaStSkl + " - " + akcja + " Skladnik " + kodSkl);
                        string blad = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu(kaStSkl + " / " + kpStaleSkladniki + " - " + akcja));
                plikLog.WriteLine(e.Message);
                // The message box blocks until the user closes it; the method then returns false.
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + kaStSkl, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return flagOk;
        }

        /// <summary>
        /// Imports sickness benefits from KAZAS rows, sorted by columns 3 and 4, into KPZasChor.
        /// Each row is linked to the contract and to the KP absence covering the benefit period.
        /// The benefit amount and the first base month are derived from the row. Rows starting
        /// before 2014, rows for unknown contracts, rows for existing benefits and rows with
        /// unknown benefit codes are skipped.
        /// </summary>
        public bool GenerKPZasChor(WierszTabeli rowKop, XKOP xkop)
        {
            bool flagOk = true;
            string akcja = "";
            string obwKop = "";
            string tabZasChor = "KAZAS";
            string kpZasChor = "KPZasChor";

            akcja = "";
            obwKop = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
            try
            {                
                // The sort on columns 3 and 4 also makes the fallback search for the base month
                // below find the earliest matching row first.
                WierszTabeli[] rows = ZwrocWierszeZTabeliSort(tabZasChor, 1, 2, rowKop.ColS(1), rowKop.ColS(60), 
                    3,4,0);
                if (rows == null) return flagOk;

                foreach (WierszTabeli row in rows)
                {
                    akcja = tabZasChor + " -linia " + row.ColS(0);
                    KPZasChor kpZasChorel = new KPZasChor();
                    kpZasChorel.typUmowy = '1';
                    kpZasChorel.nrEwid = xkop.nrEwid;
                    kpZasChorel.nrUmowy = row.ColS(6);

                    UmowaIdentyfikator umowaid = new UmowaIdentyfikator(kpZasChorel.nrEwid.Value, '1', kpZasChorel.nrUmowy);
                    var kpumowa = KPKUPiC.DajKrotkieDaneUmowy(umowaid);
                    if (kpumowa == null)
                    {
                        continue;
                    }
                    kpZasChorel.okrZasOd = row.ColDD(8);
                    kpZasChorel.okrZasDo = row.ColDD(9);
                    // This source absence number is overwritten below by the number found in KP
                    // absences.
                    kpZasChorel.nrAbsencji = row.ColI(10);
                    // Benefits whose period starts before 2014 are not imported.
                    if (kpZasChorel.okrZasOd.Value.Year < 2014)
                    {
                        continue;
                    }

                    // The benefit code is "Z" followed by the source code, e.g. "Z" + "31" gives
                    // "Z31".
                    kpZasChorel.kodZasilku = 'Z' + row.ColS(11);
                    // algo must exist: a null result throws into the outer handler and stops the
                    // whole method. Its base component code narrows the absence search to the
                    // benefit period.
                    KPAlgorytmy algo = KPAlgorytmy.DajObiektDlaKodSklSysWynagr(kpZasChorel.kodZasilku, "");
                    int nrabs = KPAbsenc.DajNrAbsencjiDlaOkresu(kpZasChorel.nrEwid.Value, kpZasChorel.okrZasOd.Value, kpZasChorel.okrZasDo.Value, algo.kodSklPodstawy);
                    kpZasChorel.nrAbsencji = nrabs;
                    KPAbsenc kpAbs = KPAbsenc.DajObiekt('1', kpZasChorel.nrEwid.Value, nrabs);
                    // A new benefit number is taken before the duplicate check below, so skipped
                    // rows also request a number.
                    kpZasChorel.nrZasilku = KPZasChor.DajNastepnyNrZasilku(TypUmowyEnum.UmowaOPrace, kpZasChorel.nrEwid.Value);
                    // A duplicate is detected by employee, absence and the source benefit number
                    // in column 26.
                    if (KPZasChor.CzyIstniejeDlaNrZasilkuMagic('1', kpZasChorel.nrEwid.Value, kpZasChorel.nrAbsencji.Value, row.ColI(26)))
                    {
                        continue;
                    }
                    kpZasChorel.podstDodat = kpumowa.PodstDodat;
                    // Calendar days count both ends, so a period from day 3 to day 7 gives 5.
                    kpZasChorel.dniKalend = (kpZasChorel.okrZasDo.Value - kpZasChorel.okrZasOd.Value).Days+1;
                    // A source benefit number above 1 marks a correction; the correction days from
                    // column 18 then replace calendar days in the amount.
                    kpZasChorel.czyKorekta = row.ColI(26) > 1;
                    kpZasChorel.dniKorekty = row.ColI(18);
                    // Unknown benefit codes are skipped silently, unlike payouts, which only log
                    // them.
                    if (!XSlSkPl.CzyIstnieje(kpZasChorel.kodZasilku)) {
                        continue;
                    }

                    kpZasChorel.podstawaNetto = row.ColN(19);
                    kpZasChorel.lMcyZaliczonych = row.ColI(22);
                    kpZasChorel.procZasilku = row.ColI(12);
                    kpZasChorel.wyrownanieDoMin = 0.0m;
                    kpZasChorel.stawkaDz = row.ColN(23);
                    // The indexed daily rate is the index (column 21) times the daily rate (column
                    // 23). For example, 1.2 × 100 = 120 per day, and 5 days give an amount of 600.
                    kpZasChorel.stawkaDzZwalor = row.ColN(21) * row.ColN(23);
                    kpZasChorel.kwotaZasilku = (kpZasChorel.czyKorekta.Value? kpZasChorel.dniKorekty.Value: kpZasChorel.dniKalend.Value) * kpZasChorel.stawkaDzZwalor.Value;
                    kpZasChorel.wskWaloryzacji = row.ColN(21);
                    kpZasChorel.inneWyplatyNetto = 0.0m;
                    // Year-month text: column 3 followed by column 4 padded to two digits, so a
                    // month of "3" becomes "03".
                    kpZasChorel.rokMcLPAbs = row.ColS(3) + row.ColS(4).PadLeft(2, '0');
                    kpZasChorel.rokMcLPZas = row.ColS(3) + row.ColS(4).PadLeft(2, '0');
                    kpZasChorel.nrListyAbs = row.ColI(5);
                    kpZasChorel.nrListyZas = row.ColI(5);
                    // The base always spans 12 months.
                    kpZasChorel.lMcyDoPodstawy = 12;
                    if (kpAbs != null)
                    {
                        DateTime? dtp = kpAbs.dCiagPodstawy;
                        // Subtracting the day of the month moves dCiagPodstawy to the last day of
                        // the previous month. A date in March therefore gives February, and
                        // January gives December of the previous year. A null dCiagPodstawy throws
                        // into the outer handler.
                        dtp = dtp.Value.AddDays(-dtp.Value.Day);
                        kpZasChorel.rokMc1Podstawy = dtp.Value.Year.ToString() + dtp.Value.Month.ToString().Trim().PadLeft(2, '0');
                    }
                    else
                    {
                        // Without a KP absence, the base month comes from the first sorted row
                        // with the same source benefit and absence numbers. The current row always
                        // matches itself, so a value is always found.
                        foreach (WierszTabeli red in rows)
                        {
                            if (red.ColI(26) == row.ColI(26) && red.ColI(10) == row.ColI(10))
                            {
                                kpZasChorel.rokMc1Podstawy = red.ColS(3) + red.ColS(4).PadLeft(2, '0');
                                break;
                            }
                        }
                    }
                    // Storing the source benefit number allows the duplicate check above and
                    // payout linking by DajNrZasilkuDlaNrZasilkuMagic.
                    kpZasChorel.nrZasilkuMagic = row.ColI(26);
                    kpZasChorel.oper = oper;
                    kpZasChorel.dataCzas = DateTime.Now;
                    kpZasChor = kpZasChorel.ToString();
                    try
                    {
                        // As with fixed components, a false result from any insert makes the
                        // returned value false.
                        if (!kpZasChorel.Dopisz()) flagOk = false;
                    }
                    catch (Exception e)
                    {
                        plikLog.WriteLine(DoBledu(tabZasChor + " / " + kpZasChor + " - Dopisz"));
                        // The error log identifies the row by employee number and benefit start
                        // date.
                        plikLog.WriteLine(tabZasChor + " - " + akcja + " NrEwid=" + kpZasChorel.nrEwid.Value.ToString() +
                            " OkresZasOd=" + kpZasChorel.okrZasOd.ToString() + " ");
                        string blad = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(blad);
                    }
                }
            }
            catch (Exception e)
            {
                plikLog.WriteLine(DoBledu(tabZasChor + " / " + kpZasChor + " - " + akcja));
                plikLog.WriteLine(e.Message);
                // As with fixed components, an error outside a single insert blocks on a message
                // box and returns false.
                MessageBox.Show("Wystąpił błąd. Przerywam", "Błąd - " + tabZasChor, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return flagOk;
        }
    }
}
