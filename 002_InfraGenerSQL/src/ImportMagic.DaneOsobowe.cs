/*
 * Copies one person's data, read as a WierszTabeli row from the Magic export, into the personnel
 * tables: the base XKOP record, the KPKOP detail record, and child rows for education, languages,
 * identity documents, courses and disability. GenerXKop fills the XKOP object passed by reference.
 * Every other method reads that object's nrEwid, surname and first name, so the object must hold
 * the person's number before they run. Education, language, course and disability data come from
 * further rows that ZwrocWierszeZTabeli fetches using the person's column 1 and column 60 values.
 * Each method checks CzyIstnieje before writing, logs problems to plikLog, records oper as the
 * operator, and returns false when an exception reaches its outer catch.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;


/**
 * Import danych z programu Magic do bazy.
 **/
namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
        /**
         * Dopisanie rekordu do tabeli XKOP
         * @param xkop  Obiekt rekordu tabeli XKOP
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerXKop(ref Infra.XInfra.XKP.XKOP xkop, WierszTabeli rowKop )
        {
            // r starts true and is lowered only by a failed save or an exception; an invalid PESEL
            // or NIP is only logged and does not change it.
            bool r = true;
            // Set when the row carries a correspondence address (column 28 non-empty); it later
            // decides which address is copied into the adK fields.
            bool rezAdrKoresp = false;
            try
            {

                xkop.sySlow = "XKP";

                // Status comes from column 61; when column 1 reads 0 it gets an "A" prefix, so "N"
                // becomes "AN".
                xkop.status = rowKop.ColS(61);
                if (rowKop.ColI(1) == 0)    // To Pracownik
                {
                    xkop.status = "A" + xkop.status;  //  24.10 N;T;  
                }


                xkop.nazwisko = rowKop.ColS(2);
                xkop.imie1 = rowKop.ColS(3);
                xkop.imie2 = rowKop.ColS(4);
                // Joins surname and both first names with single spaces, pads to 35 characters,
                // cuts at 35 and trims, so the short name never exceeds 35 characters. The padding
                // keeps Substring from throwing on short names; "Nowak Anna " (empty second name)
                // ends as "Nowak Anna".
                xkop.nazwaSkr = (rowKop.ColS(2) + " " + rowKop.ColS(3) + " " + rowKop.ColS(4)).PadRight(35).Substring(0, 35).Trim();


                // This check runs before validation and address lookups: if a record with this
                // sySlow and the nrEwid already set by the caller exists, the method returns true
                // without writing anything.
                if (Infra.XInfra.XKP.XKOP.CzyIstnieje(xkop.sySlow, xkop.nrEwid)) return r;


                // An invalid PESEL is logged with surname and first name, pESEL is not assigned,
                // and the import of this person continues.
                if (ZweryfikujPesel(rowKop.ColS(36))) xkop.pESEL = rowKop.ColS(36);
                else
                {
                    plikLog.WriteLine(this.DoBledu("KOP - Dopisz"));
                    plikLog.WriteLine("XKOP - błędny pesel " + xkop.nazwisko + " " + xkop.imie1 + " :" + rowKop.ColS(36));
                }

                string s; string t;
                string r35 = rowKop.ColS(35);
                // ZweryfikujNip takes the value by ref, so the stored NIP is the value as left by
                // the check, not necessarily the raw column 35 text.
                if (ZweryfikujNip(ref r35)) xkop.nIP = r35;
                else
                {
                    plikLog.WriteLine(this.DoBledu("KOP - Dopisz"));
                    plikLog.WriteLine("XKOP - błędny nip " + xkop.nazwisko + " " + xkop.imie1);
                }

                xkop.plec = rowKop.ColS(11);


                // Adres 
                s = rowKop.ColS(13).ToUpper() == "POLSKA" ? "PL" : DajKrajPoNazwie(rowKop.ColS(13).ToUpper());
                // Column 17 with every digit removed becomes the place name for DajMiasto; "Kraków
                // 2" becomes "Kraków " and is trimmed at the call.
                t = rowKop.ColS(17).Replace("1", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "").Replace("9", "").Replace("0", "");

                // A country name of "POLSKA" gives "PL" directly, and any other name goes through
                // DajKrajPoNazwie. An empty code from either path falls back to "PL".
                if (s == "") s = "PL";
                if (s != "") xkop.adStKraj = s;

                string wW = rowKop.ColS(14);
                string kW = "";
                // The voivodeship code is looked up by the name in column 14, with "16" used when
                // no object is found. The same kW is also passed for the correspondence address.
                XInfra.XSlWoj xslWoj = XInfra.XSlWoj.DajObiektNazwa(wW);
                if (xslWoj != null) kW = xslWoj.syWoj; else kW = "16";

                int rezNrMiasta = 0;
                // The residence city (column 17) and the post office (column 16) are each resolved
                // by DajMiasto, together with postal code column 15, the country code and kW.
                xkop.adStNrMiasta = DajMiasto(t.Trim(), rowKop.ColS(15), s, kW, rezNrMiasta);
                t = rowKop.ColS(16).Replace("1", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "").Replace("9", "").Replace("0", "");
                xkop.adStNrPoczta = DajMiasto(t.Trim(), rowKop.ColS(15), s, kW, rezNrMiasta);
                xkop.adStKod = rowKop.ColS(15);
                xkop.adStUlica = rowKop.ColS(18);
                xkop.adStNrDomu = rowKop.ColS(19);
                xkop.adStNrMiesz = rowKop.ColS(20);


                // A non-empty column 28 turns on a separate correspondence address from column 24
                // and columns 26 to 31; otherwise the adT fields are not touched.
                if (rowKop.ColS(28) != "")
                {
                    rezAdrKoresp = true;
                    s = rowKop.ColS(24).ToUpper() == "POLSKA" ? "PL" : DajKrajPoNazwie(rowKop.ColS(24).ToUpper());
                    t = rowKop.ColS(28).Replace("1", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "").Replace("9", "").Replace("0", "");

                    // Unlike the residence address, there is no "PL" fallback here, so an empty
                    // country code leaves adTKraj with whatever it held.
                    if (s != "") xkop.adTKraj = s;

                    xkop.adTNrMiasta = DajMiasto(t.Trim(), rowKop.ColS(26), s, kW, 0);
                    t = rowKop.ColS(27).Replace("1", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "").Replace("9", "").Replace("0", "");
                    xkop.adTNrPoczta = DajMiasto(t.Trim(), rowKop.ColS(26), s, kW, 0);
                    xkop.adTKod = rowKop.ColS(26);
                    xkop.adTUlica = rowKop.ColS(29);
                    xkop.adTNrDomu = rowKop.ColS(30);
                    xkop.adTNrMiesz = rowKop.ColS(31);

                }

                // The adK fields take the correspondence address when one was read, otherwise the
                // residence address; for example, an empty column 28 makes adKKod equal adStKod.
                xkop.adKKraj = rezAdrKoresp ? xkop.adTKraj : xkop.adStKraj;

                xkop.adKNrMiasta = rezAdrKoresp ? xkop.adTNrMiasta : xkop.adStNrMiasta;
                xkop.adNrKPoczta = rezAdrKoresp ? xkop.adTNrPoczta : xkop.adStNrPoczta;
                xkop.adKKod = rezAdrKoresp ? xkop.adTKod : xkop.adStKod;
                xkop.adKUlica = rezAdrKoresp ? xkop.adTUlica : xkop.adStUlica;
                xkop.adKNrDomu = rezAdrKoresp ? xkop.adTNrDomu : xkop.adStNrDomu;
                xkop.adKNrMiesz = rezAdrKoresp ? xkop.adTNrMiesz : xkop.adStNrMiesz;


                DateTime res = new DateTime();
                // The birth date from column 9 is assigned only if it parses. A year before 1900
                // afterwards, including the year 1 of a default DateTime, is replaced by
                // minData().
                if (DateTime.TryParse(rowKop.ColD(9), out res)) xkop.dataUrodz = res;
                if (xkop.dataUrodz.Year < 1900) xkop.dataUrodz = minData();
                xkop.nrAkt = rowKop.ColS(59);

                res = DateTime.Now;
                // dataZaloz is assigned only when column 83 parses; otherwise it keeps the value
                // the object already had.
                if (DateTime.TryParse(rowKop.ColD(83), out res)) xkop.dataZaloz = res;

                xkop.operZaloz = rowKop.ColS(99);
                // The consent flag and the information source are fixed for every imported person,
                // while oper and the current time record who wrote the row and when.
                xkop.zgodaNaPrzetw = '1';
                xkop.zrodloInfor = "Od osoby, której dotyczą";
                xkop.oper = oper;
                xkop.dataCzas = DateTime.Now;

                // Identification text for the log: surname, first name, column 1 and column 60.
                t = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);


                try
                {
                    // Chooses Modyfikuj for an existing record and Dopisz otherwise; a false
                    // result from either lowers r.
                    if (Infra.XInfra.XKP.XKOP.CzyIstnieje(xkop.sySlow, xkop.nrEwid))
                    {
                        r = xkop.Modyfikuj() && r;

                    }
                    else r = xkop.Dopisz() && r;
                }
                catch (Exception e)
                {
                    plikLog.WriteLine(this.DoBledu("KOP - Dopisz"));
                    plikLog.WriteLine("XKOP - " + s + " " + t);

                    // The SQL Server duplicate-key text is replaced by its Polish equivalent
                    // before logging, and other messages are logged unchanged. r is set to false,
                    // so the caller sees that the base record was not written.
                    string se = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                    plikLog.WriteLine("UWAGA - ponieważ nie dopisano do XKOP, żadne dane tej osoby nie będą zapisane poprawnie!!!! ");
                    plikLog.WriteLine(se);
                    r = false;
                }
            }
            catch (Exception e)
            {
                // Any other exception while filling the fields, for example from a lookup, is
                // logged under "KOP / XKOP" and makes the method return false.
                plikLog.WriteLine(this.DoBledu("KOP / XKOP"));
                plikLog.WriteLine(e.Message);
                r = false;
            }


            return r;
        }

        /**
         * Dopisanie rekordu do tabeli KPKOP
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerKPKop(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop, Infra.XInfra.XKP.KPKOP kpKop)
        {
            // r stays true when the KPKOP row already exists. It is lowered only by Dopisz
            // returning false or by an exception outside the inner try.
            bool r = true;
            bool zd;
            string w = "";
            try
            {
                kpKop.sySlow = "XKP";

                // KPKOP uses the same key as XKOP: sySlow "XKP" and the nrEwid taken from the xkop
                // object.
                kpKop.nrEwid = xkop.nrEwid;

                // An existing KPKOP row ends the method with true and is not updated.
                if ( Infra.XInfra.XKP.KPKOP.CzyIstnieje(kpKop.sySlow, kpKop.nrEwid)) return r;

                // Appending a space before taking [0] yields one character even for an empty
                // column: "" gives ' ' and "T" gives 'T'. plec and emRen use the same step.
                kpKop.statusUm = (rowKop.ColS(89) + " ")[0];
                kpKop.imieOjca = rowKop.ColS(5);
                kpKop.imieMatki = rowKop.ColS(6);
                kpKop.nazRodMatki = rowKop.ColS(8);
                kpKop.nazRodowe = rowKop.ColS(7);
                kpKop.miejsceUrodz = rowKop.ColS(10);
                kpKop.plec = (rowKop.ColS(11)+" ")[0];

                kpKop.kodWykszt = rowKop.ColS(46);
                // The academic title is padded and cut to exactly 10 characters and, unlike
                // nazwaSkr, not trimmed, so "dr" is stored followed by eight spaces.
                kpKop.tytulNauk = rowKop.ColS(47).PadRight(10).Substring(0, 10);
                kpKop.emRen = (rowKop.ColS(53) + " ")[0];
                DateTime res;
                // The pension date from column 81 is set only when it parses; otherwise dataEmRen
                // keeps its previous value.
                zd = DateTime.TryParse(rowKop.ColD(81), out res);
                if (zd) kpKop.dataEmRen = res;

                kpKop.dataAtual = DateTime.Now;
                kpKop.operAkual = oper;
                kpKop.operKadr = rowKop.ColS(66);
                kpKop.operPlac = rowKop.ColS(67);
                kpKop.stanCyw = rowKop.ColS(45);
                // The nationality code comes from Daj_Kod_SlRozne, given "102" and the column 43
                // text.
                kpKop.narodowosc = Daj_Kod_SlRozne("102", rowKop.ColS(43));
                // Citizenship is "PL" only when column 20 reads exactly "POLSKIE"; any other value
                // falls back to the residence country set in GenerXKop.
                kpKop.obywKraj = rowKop.ColS(20) == "POLSKIE" ? "PL" : xkop.adStKraj;
                kpKop.kodZawoduWyucz = rowKop.ColS(48);
                kpKop.kodZawoduWykon = rowKop.ColS(49);

                kpKop.oper = this.oper;
                kpKop.dataCzas = DateTime.Now;

                // w and z identify the source line (column 0) and the person in the log if Dopisz
                // throws.
                w = "KOP - linia" + rowKop.ColS(0);
                string z = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);


                try
                {
                    // An exception from Dopisz is only logged; this catch does not clear r, so the
                    // method can still return true.
                    r = kpKop.Dopisz() && r;
                }
                catch (Exception e)
                {
                    plikLog.WriteLine(this.DoBledu("KPKOP - Dopisz"));
                    plikLog.WriteLine("KPKOP - " + w + " " + z);

                    string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                    plikLog.WriteLine(s);

                }
            }
            catch (Exception e)
            {
                // Exceptions while filling the fields are logged under "KOP / KPKOP" and make the
                // method return false.
                plikLog.WriteLine(this.DoBledu("KOP / KPKOP"));
                plikLog.WriteLine(e.Message);
                r = false;
            }

            return r;
        }   // GenerKPKop

        /**
         * Dopisanie rekordu do tabeli KPKOPWykszt
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerKPKopWykszt(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop)
        {
            bool r = true;
            try
            {
                string x; string z; string y;
                DateTime de;
                // First the main education ('G') is built from the person row itself. Then each
                // extra row from WYKSZT is added as a parallel education ('R').
                Infra.KP.Dziedzinowa.KPKOPWykszt o = new Infra.KP.Dziedzinowa.KPKOPWykszt();
                o.nrEwid = xkop.nrEwid;
                o.glowneRownol = 'G';
                y = rowKop.ColS(51);
                // Only a year is given, so the completion date becomes 31 December of that year;
                // "1998" parses as 1998-12-31. An empty or non-numeric year fails to parse.
                y += "-12-31";

                
                if (!DateTime.TryParse(y, out de)) de = minData();
                // The main education date is also clamped: any value at or before minData() or
                // later than now becomes minData(), which then serves as the date part of the
                // existence key.
                if (de <= minData() || de > DateTime.Now) de = minData();
                o.dataUkonczenia = de;

                // The key is nrEwid, the 'G' flag and the completion date. If that record exists,
                // nothing is written for the main education, but the extra rows below are still
                // processed.
                if ( Infra.KP.Dziedzinowa.KPKOPWykszt.CzyIstnieje(o.nrEwid,o.glowneRownol,o.dataUkonczenia)) { }
                else 
                {
                            o.dataRozpoczecia = minData(); // brak danej do programu
                            o.nazwaSzkoly = rowKop.ColS(50);
                            o.tytulNaukowy = rowKop.ColS(47).PadRight(10).Substring(0, 10);
                            o.ntSwiadectwa = rowKop.ColS(52);
                            o.kodWykszt = rowKop.ColS(46);
                            o.ukonczoneWTerminie = true; //brak danej do programu
                            o.trybNauki = ' '; // brak
                            o.typSzkoly = ""; //brak
                            o.lataStazUrlop = 0; // brak
                            o.kodZawoduWyucz = rowKop.ColS(48); 
                            o.kodSpecjalizacji = ""; // brak
                            // The profession counts as practised when the learned code (column 48)
                            // equals the performed code (column 49).
                            o.czyZawodWykonywany = rowKop.ColS(48) == rowKop.ColS(49);
                            o.oper = this.oper;
                            o.dataCzas = DateTime.Now;

                            x = "KOP - linia" + rowKop.ColS(0);
                            z = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                            try
                            {
                                    // A thrown exception is logged and r is left as it was; only a
                                    // false result from Dopisz lowers it.
                                    r = o.Dopisz() && r;
                            }
                            catch (System.Exception e)
                            {
                                plikLog.WriteLine(DoBledu("KOP / kpKopWykszt - Dopisz"));
                                plikLog.WriteLine("kpKopWykszt - " + x + " " + z);

                                string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                                plikLog.WriteLine(s);

                            }

                }
               // ----------------------------2-----------------------------------
                WierszTabeli[] wt = ZwrocWierszeZTabeli("WYKSZT", 1, 5, rowKop.ColS(1) ,rowKop.ColS(60), false);
                // Extra education rows are fetched for this person's column 1 and column 60
                // values. A null result means there is nothing to add, so r is returned as it is.
                if ( wt == null ) return r;
                foreach (WierszTabeli wrow in wt)
                {
                    x = "WYKSZT -linia" + wrow.ColS(0);

                    o = new Infra.KP.Dziedzinowa.KPKOPWykszt();
                    o.nrEwid = xkop.nrEwid;
                    o.glowneRownol = 'R';
                    y = wrow.ColS(3);
                    y += "-12-31";

                    
                    // Extra rows use the same 31 December conversion, but only a parse failure
                    // becomes minData(); a future year is kept.
                    if (!DateTime.TryParse(y, out de)) de = minData();
                    o.dataUkonczenia = de;

                    // An extra education with the same nrEwid, 'R' flag and completion date is
                    // skipped, so two rows finishing in the same year give one record.
                    if ( Infra.KP.Dziedzinowa.KPKOPWykszt.CzyIstnieje(o.nrEwid,o.glowneRownol,o.dataUkonczenia)) continue;

                    o.dataRozpoczecia = minData(); // brak danej do programu
                    o.nazwaSzkoly = wrow.ColS(2);
                    o.tytulNaukowy = "";
                    o.ntSwiadectwa = "";
                    o.kodWykszt = "";
                    o.ukonczoneWTerminie = true; //brak danej do programu
                    o.trybNauki = ' '; // brak
                    o.typSzkoly = ""; //brak
                    o.lataStazUrlop = 0; // brak
                    o.kodZawoduWyucz = wrow.ColS(4);
                    o.kodSpecjalizacji = ""; // brak
                    // Here the row's learned code (column 4) is compared with the person's
                    // performed code (column 49).
                    o.czyZawodWykonywany = wrow.ColS(4) == rowKop.ColS(49);
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    z = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                            r = o.Dopisz() && r;
                    }
                    catch (System.Exception e)
                    {
                        plikLog.WriteLine(DoBledu("KOP  / kpKopWykszt - Dopisz(Wykszt.TXT)"));
                        plikLog.WriteLine("Magic Wykszt " + x + " " + z);


                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);

                    }

                }


                }
                catch (Exception e)
            {
                // An exception outside the per-record try, such as from the row fetch, is logged
                // and makes the method return false.
                plikLog.WriteLine(this.DoBledu("KOP / KPKOPWykszt"));
                plikLog.WriteLine(e.Message);
                r = false;
            }
            return r;
        }

        /**
         * Dopisanie rekordu do tabeli  XKP_KPKOP_Jezyki
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerKPKopJezyki(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop)
        {
            bool r = true;
            string t = "";
            try
            {
                string q;
                // Language rows for this person come from JEZYKI; a null result returns true.
                WierszTabeli[] wt = ZwrocWierszeZTabeli("JEZYKI", 1,4,rowKop.ColS(1),rowKop.ColS(60),false);
                if ( wt == null ) return r;
                foreach (WierszTabeli wrow in wt)
                {

                    // t is refreshed for each row, so the outer catch names the JEZYKI line being
                    // processed.
                    t = "JEZYKI -linia" + wrow.ColS(0) + " ";
                    Infra.KP.Dziedzinowa.KPKOPJezyki o = new Infra.KP.Dziedzinowa.KPKOPJezyki();
                    o.nrEwid = xkop.nrEwid;
                    // The language symbol comes from DopiszSyJezyka, given the name in column 2;
                    // together with nrEwid it forms the key checked below.
                    o.syJezyka = DopiszSyJezyka(wrow.ColS(2));
                    o.stopZnajom = wrow.ColS(3);
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    q = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                        // For an existing language, the row is written again only when
                        // checkBoxDouble is checked, and that result does not affect r. A new
                        // language lowers r if Dopisz returns false.
                        if (Infra.KP.Dziedzinowa.KPKOPJezyki.CzyIstnieje(o.nrEwid, o.syJezyka))
                        {
                            r = r;
                            if (checkBoxDouble.Checked) o.Dopisz();
                        }
                        else r &= o.Dopisz();

                    }
                    catch (System.Exception e)
                    {

                        plikLog.WriteLine(this.DoBledu("KOP / kpKopJezyki - Dopisz"));
                        plikLog.WriteLine("kpKopJezyki - " + t + " " + q);


                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);

                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions outside the per-row try are logged with the current line text and
                // make the method return false.
                plikLog.WriteLine(this.DoBledu("KOP / KPKOPJezyki " + t));
                plikLog.WriteLine(e.Message);
                r = false;
            }


            return r;
        }



        /**
     * Dopisanie rekordu do tabeli XKP_XKOP_DokId
     * @param rowKop     Struktura zawiera wczytany wiersz 
    **/
        public bool GenerXKopDokId(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop)
        {
            bool r = true;
            // Column 38 (the "DO" document number) and column 42 (the "PASS" number) count only
            // when at least 2 characters long. If neither qualifies, the method returns true
            // without writing anything.
            if (rowKop.ColS(38).Length < 2 && rowKop.ColS(42).Length < 2) return true;
            string t = "";
            try
            {
                string kk;
                if (rowKop.ColS(38).Length > 1)
                {

                    DateTime res = minData();
                    XInfra.XKP.Dziedzinowa.XKOPDokId o = new XInfra.XKP.Dziedzinowa.XKOPDokId();
                    o.sySlow = "XKP";
                    o.nrEwid = xkop.nrEwid;
                    o.typDokum = "DO";
                    o.nrDokum = rowKop.ColS(38);
                    // The issue date comes from column 40, and a value that does not parse becomes
                    // minData().
                    if (!DateTime.TryParse(rowKop.ColD(40), out res)) res = minData();
                    o.dataWyd = res;
                    o.organWyd = rowKop.ColS(39);
                    o.miejsceWyd = rowKop.ColS(41);
                    o.doUrzSkarbowego = false;
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    kk = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                        // The existence check uses nrEwid, sySlow, document type and number, so
                        // the same number under "DO" and "PASS" gives two records. With
                        // checkBoxDouble checked, an existing document is written again and the
                        // result is ignored.
                        if (Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.CzyIstnieje(o.nrEwid, o.sySlow, o.typDokum, o.nrDokum))
                        {
                            r = r;
                            if (checkBoxDouble.Checked) o.Dopisz();
                        }
                        else r = o.Dopisz() && r;
                    }
                    catch (System.Exception e)
                    {

                        plikLog.WriteLine(this.DoBledu("KOP/XKopID - Dopisz"));
                        plikLog.WriteLine("XKopID - " + t + " " + kk);


                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);

                    }
                }

                if (rowKop.ColS(42).Length > 1)
                {
                    DateTime res = minData();
                    XInfra.XKP.Dziedzinowa.XKOPDokId o = new XInfra.XKP.Dziedzinowa.XKOPDokId();
                    o.sySlow = "XKP";
                    o.nrEwid = xkop.nrEwid;
                    // The passport gets only its number: the issue date is minData(), and the
                    // issuing body and place are empty strings.
                    o.typDokum = "PASS";
                    o.nrDokum = rowKop.ColS(42);
                    o.dataWyd = res;
                    o.organWyd = "";
                    o.miejsceWyd = "";
                    o.doUrzSkarbowego = false;
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    kk = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                        if (Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.CzyIstnieje(o.nrEwid, o.sySlow, o.typDokum, o.nrDokum))
                        {
                            r = r;
                            if (checkBoxDouble.Checked) o.Dopisz();
                        }
                        else r = o.Dopisz() && r;
                    }
                    catch (System.Exception e)
                    {
                        plikLog.WriteLine(this.DoBledu("KOP/XKopID - Dopisz"));
                        plikLog.WriteLine("XKopID - " + t + " " + kk);


                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);

                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions outside the per-document tries are logged and make the method return
                // false.
                plikLog.WriteLine(this.DoBledu("KOP / XKopID " + t));
                plikLog.WriteLine(e.Message);
                r = false;
            }


            return r;
        }


        /**
         * Dopisanie rekordu do tabeli KPKOPKursy
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerKPKopKursy(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop)
        {
            bool r = true;
            string t = "";
            try
            {
                string r5;
                // Course rows for this person come from KURSY; a null result returns true.
                WierszTabeli[] wt = ZwrocWierszeZTabeli("KURSY", 1, 7, rowKop.ColS(1), rowKop.ColS(60), false);
                if ( wt == null ) return r;
                foreach (WierszTabeli wrow in wt)
                {
                    t = "KURSY -linia" + wrow.ColS(0) + " ";
                    DateTime res = minData();

                    Infra.KP.Dziedzinowa.KPKOPKursy o = new Infra.KP.Dziedzinowa.KPKOPKursy();
                    o.nrEwid = xkop.nrEwid;

                    // Column 3 supplies both the start and the end date. An unparsable value, or
                    // one with a year before 1900, becomes minData().
                    if (!DateTime.TryParse(wrow.ColD(3), out res)) res = minData();
                    if (res.Year < 1900) res = minData();
                    o.dataRozpoczecia = res;
                    o.dataUkonczenia = res;
                    o.kodKursu = wrow.ColS(2);

                    // A course with the same nrEwid, start date and course code (column 2) is
                    // skipped.
                    if ( Infra.KP.Dziedzinowa.KPKOPKursy.CzyIstnieje(o.nrEwid,o.dataRozpoczecia,o.kodKursu )) continue;

                    o.nrDokumentu = wrow.ColS(6);
                    o.kodSpecjalizacji = wrow.ColS(4);

                    res = minData();
                    // The validity date comes from column 5 and falls back to minData() when it
                    // does not parse.
                    if (!DateTime.TryParse(wrow.ColD(5), out res)) res = minData();
                    o.dataWaznosci = res;

                    // brak pól w programie
                    o.kodNastKursu = "";
                    o.nazwaPodmiotu = "";
                    o.komentarz = "";
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    r5 = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                            // A false result lowers r, while a thrown exception is only logged.
                            r = o.Dopisz() && r;
                    }
                    catch (System.Exception e)
                    {

                        plikLog.WriteLine(this.DoBledu("KOP / kpKopKursy - Dopisz"));
                        plikLog.WriteLine("kpKopKursy - " + t + " " + r5);

                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);

                    }

                }
            }
            catch (Exception e)
            {
                // The log header carries the last KURSY line reached, and the method returns
                // false.
                plikLog.WriteLine(this.DoBledu("KOP / KPKOPKursy " + t));
                plikLog.WriteLine(e.Message);
                r = false;
            }


            return r;
        }

        /**
         * Dopisanie rekordu do tabeli KPKOPInwal
         * @param rowKop     Struktura zawiera wczytany wiersz 
        **/
        public bool GenerKPKopInwal(WierszTabeli rowKop, Infra.XInfra.XKP.XKOP xkop )
        {
            bool r = true;
            string t = "";
            try
            {
                string r5;
                // Disability rows for this person come from INWAL; a null result returns true.
                WierszTabeli[] wt = ZwrocWierszeZTabeli("INWAL", 1, 7, rowKop.ColS(1), rowKop.ColS(60), false);
                if (wt == null) return r;
                foreach (WierszTabeli wrow in wt)
                {
                    t = "INWAL -linia" + wrow.ColS(0) + " ";
                    DateTime res = minData();

                    Infra.KP.Dziedzinowa.KPKOPInwal o = new Infra.KP.Dziedzinowa.KPKOPInwal();
                    o.nrEwid = xkop.nrEwid;


                    if (!DateTime.TryParse(wrow.ColD(3), out res)) res = minData();
                    o.dataPrzyznania = res;

                    // The key is nrEwid plus the grant date from column 3. A person gets at most
                    // one record per date, and rows with an unreadable date all share the
                    // minData() key.
                    if ( Infra.KP.Dziedzinowa.KPKOPInwal.CzyIstnieje (o.nrEwid, o.dataPrzyznania)) continue;

                    o.stopNiepelnospr = wrow.ColS(2);

                    if (!DateTime.TryParse(wrow.ColD(5), out res)) res = minData();
                    // The validity date comes from column 5, with the same minData() fallback.
                    o.dataWaznosci = res;

                    o.nrOrzeczenia = wrow.ColS(4);
                    o.kodSchorzenia = wrow.ColS(6); // brak kodyfikatora inwalidztwa
                    o.czyPsychiczne = false; // nie znam wartości jaka powinna być
                    o.oper = this.oper;
                    o.dataCzas = DateTime.Now;

                    r5 = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

                    try
                    {
                        // A false result lowers r, while exceptions are only logged, so the
                        // remaining rows are still tried.
                        r = o.Dopisz() && r;
                    }
                    catch (System.Exception e)
                    {

                        plikLog.WriteLine(this.DoBledu("KOP / kpKopInwal - Dopisz"));
                        plikLog.WriteLine("kpKopInwal - " + t + " " + r5);

                        string s = e.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
                        plikLog.WriteLine(s);
                    }

                }

            }
            catch (Exception e)
            {
                // The log header carries the last INWAL line reached, and the method returns
                // false.
                plikLog.WriteLine(this.DoBledu("KOP / KPKOPInwal " + t));
                plikLog.WriteLine(e.Message);
                r = false;
            }


            return r;
        }
    }            


}
