/*
 * Copies people from an external PESEL table, read through the DostepBd passed in, into the main
 * database. For each person it creates an XKOP record and a KPKOP record. Before writing, it turns
 * the province, county, commune, post-office and place-of-residence text into dictionary numbers,
 * and adds XSlMiast entries for towns it cannot find. The same lookup sequence appears twice, once
 * in the single-person DopiszZPesel and once in the bulk loop of PobierzDBF. The dictionary
 * classes work on whatever database SetBaza last gave them, so PobierzDBF binds them to the form's
 * baza first. The rest are form handlers. Most open other dialogs. One writes a report of 30-wide
 * columns. Another fills in missing town and post-office numbers for XSlKth contractors from
 * SlAnalSPO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.Typy;
using Infra.Standardy;
using Infra.Bazy;
using System.IO;
using System.Xml.Serialization;
using Infra.XInfra;
using System.Collections;
using Infra.Bezpieczenstwo;
using System.Xml.Xsl;
using GenerSQL;


namespace Infra.GenerSQL
{
    public partial class GenerSQLMain : Form
    {
        /// <summary>
        /// Imports one person, found by PESEL, into XKOP and KPKOP under the nrEwid the caller
        /// supplies. It returns false only when the PESEL table has no matching row. It does not
        /// check whether an XKOP record already exists for that number or PESEL. The dictionary
        /// classes must already be bound to the target database, because this method does not call
        /// SetBaza.
        /// </summary>
        private bool DopiszZPesel(Infra.Bazy.DostepBd bazaDBF, string pPESEL, int pNrEwid)
        {
            DataTable dt;
            
            // Single quotes are doubled before the PESEL is placed inside the literal, and null
            // becomes an empty string. An input of 12'3 becomes the SQL text PESEL='12''3'.
            dt = bazaDBF.PolDajDT_DA("select * from PESEL where PESEL='" + (pPESEL ?? "").Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                string sWoj, sNrMaz="";
                int lpPow = 0, lpGmina = 0, nrMiasta;
                
                // Only the first returned row is used, even if the table holds the same PESEL more
                // than once.
                int i = 0;
                sWoj = dt.Rows[i]["WOJ"].ToString();
                if (!string.IsNullOrEmpty(sWoj))
                {
                    // These rewrite province spellings found in the source data into the names the
                    // XSlWoj dictionary lookup is given. LUBLINIEC is mapped to a province as
                    // well. Names not listed here are passed through unchanged.
                    if (sWoj == "OPOLE") sWoj = "OPOLSKIE";
                    if (sWoj == "SLASKIE") sWoj = "ŚLĄSKIE";
                    if (sWoj == "MALOPOLSKIE") sWoj = "MAŁOPOLSKIE";
                    if (sWoj == "LUBLINIEC") sWoj = "ŚLĄSKIE";
                    try
                    {
                        // Any failure of the name lookup is swallowed and leaves the province
                        // symbol empty. That empty value later feeds the county lookup and the
                        // missing-data warning.
                        sNrMaz = XSlWoj.DajObiektNazwa(sWoj).syWoj;
                    }
                    catch
                    {
                        sNrMaz = "";
                    }
                }

                string pow;

                // The county name is lowercased before comparison, so OLESNO and Olesno both match
                // "olesno". The replacements add the adjectival form and the Polish diacritics
                // used in the dictionary.
                pow = dt.Rows[i]["POWIAT"].ToString().ToLower();
                if (!string.IsNullOrEmpty(pow))
                {
                    if (pow == "olesno") pow = "oleski";
                    if (pow == "lubliniec") pow = "lubliniecki";
                    if (pow == "oswiecimski") pow = "oświęcimski";
                    if (pow == "kluczbork") pow = "kluczborski";
                    try
                    {
                        // The county is looked up within the province symbol found above. When the
                        // province is empty or unknown, the exception is caught and lpPow stays 0.
                        lpPow = XSlPow.DajObiekt(sNrMaz, pow).lpPow;;
                    }
                    catch
                    {
                        lpPow = 0;
                    }


                }

                string g;

                g = dt.Rows[i]["GMINA"].ToString().ToLower();
                if (!string.IsNullOrEmpty(g))
                {
                    // The replacement names are capitalised and carry diacritics, while names not
                    // listed stay fully lowercased. Whether the commune lookup matches both forms
                    // depends on XSlGmin.DajObiekt.
                    if (g.ToLower() == "dobrodzien") g = "Dobrodzień";
                    if (g.ToLower() == "pawonkow") g = "Pawonków";
                    if (g.ToLower() == "zebowice") g = "Zębowice";
                    if (g.ToLower() == "kety") g = "Kęty";
                    try
                    {
                        // The commune is looked up inside lpPow, so an unresolved county (0) flows
                        // straight into this lookup. Any failure resets lpGmina to 0.
                        lpGmina = XSlGmin.DajObiekt(lpPow, g).lpGmina;;
                    }
                    catch
                    {
                        lpGmina = 0;
                    }


                }

                string nk;
                // POCZTA, the post-office town, is matched by normalised key. A single hit is
                // trusted outright, and its commune then replaces the county and commune found
                // from the text columns.
                nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["POCZTA"].ToString());
                List<XSlMiast> miasta = XSlMiast.SzukajWieluNMiastaPLpoKluczu(nk);
                nrMiasta = 0;
                if (miasta.Count == 1)
                {
                    sNrMaz = miasta[0].komentarzSyWoj;
                    nrMiasta = miasta[0].nrMiasta;
                    XSlGmin gmina = XSlGmin.DajObiekt(miasta[0].lpGmina);
                    if (gmina != null)
                    {
                        lpPow = gmina.lpPow;
                        lpGmina = gmina.lpGmina;
                    }

                }
                else if (miasta.Count > 1)
                {
                    for (int j = 0; j < miasta.Count; j++)
                    {
                        if (miasta[j].lpGmina == lpGmina)
                        {
                            nrMiasta = miasta[j].nrMiasta;

                        }
                    }
                }
                // No usable town was found, so one is created with type 'W' and the raw POCZTA
                // text as its name. Its number is taken from DajNumerKolejny before Dopisz, and
                // that number becomes nrMiasta.
                if(nrMiasta==0)
                {
                    XSlMiast xmiasto = new XSlMiast()
                    {
                         komentarzKodPoczt = dt.Rows[i]["KOD"].ToString()
                        , komentarzSyWoj = sNrMaz
                        ,lpGmina = lpGmina
                        ,miastoWies = 'W'
                        ,nazwaKlucz = nk
                        ,nMiasta = dt.Rows[i]["POCZTA"].ToString()
                        ,nrMiasta = 0
                        ,syKraj = "PL"
                    };
                    xmiasto.nrMiasta = xmiasto.DajNumerKolejny();
                    xmiasto.Dopisz();
                    nrMiasta = xmiasto.nrMiasta;
                }
                // The same lookup is repeated for MIEJSCE, the place of residence. If MIEJSCE
                // yields an empty key, the POCZTA key is reused, so both numbers can point to the
                // same town.
                nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["MIEJSCE"].ToString());
                if (string.IsNullOrEmpty(nk)) nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["POCZTA"].ToString());
                // Unlike the POCZTA branch, a town created here is named with the computed key
                // rather than the original text.
                string nm = nk;
                miasta = XSlMiast.SzukajWieluNMiastaPLpoKluczu(nk);
                int nrMiastaZmml=0;
                // A unique MIEJSCE match again overwrites sNrMaz, lpPow and lpGmina. When both
                // lookups hit, the values from the residence town are the ones checked and warned
                // about below.
                if (miasta.Count == 1)
                {
                    sNrMaz = miasta[0].komentarzSyWoj;
                    nrMiastaZmml = miasta[0].nrMiasta;
                    XSlGmin gmina = XSlGmin.DajObiekt(miasta[0].lpGmina);
                    if (gmina != null)
                    {
                        lpPow = gmina.lpPow;
                        lpGmina = gmina.lpGmina;
                    }

                }
                else if (miasta.Count > 1)
                {
                    for (int j = 0; j < miasta.Count; j++)
                    {
                        if (miasta[j].lpGmina == lpGmina)
                        {
                            nrMiastaZmml = miasta[j].nrMiasta;

                        }
                    }
                }
                if (nrMiastaZmml == 0)
                {
                    XSlMiast xmiasto = new XSlMiast()
                    {
                        komentarzKodPoczt = dt.Rows[i]["KOD"].ToString()
                        ,
                        komentarzSyWoj = sNrMaz
                        ,
                        lpGmina = lpGmina
                        ,
                        miastoWies = 'W'
                        ,
                        nazwaKlucz = nk
                        ,
                        nMiasta = nm
                        ,
                        nrMiasta = 0
                        ,
                        syKraj = "PL"
                    };
                    xmiasto.nrMiasta = xmiasto.DajNumerKolejny();
                    xmiasto.Dopisz();
                    nrMiastaZmml = xmiasto.nrMiasta;
                }

                // Missing commune, county or province only raises a message box. The import still
                // goes on and writes the person with whatever values were resolved.
                if (lpGmina == 0 || lpPow == 0 || string.IsNullOrEmpty(sNrMaz)) MessageBox.Show(dt.Rows[i]["Nazwisko"].ToString() + " " + dt.Rows[i]["PESEL"] + " - Brak gminy, województwa lub powiatu");
              
                // XKOP gets the registered address from the DBF row, while the correspondence
                // (adK) and other (adT) address fields are blank. DateTime.Parse throws on an
                // unparseable DATAUR, and nothing here catches it, so it reaches the caller before
                // anything is written.
                Infra.XInfra.XKP.XKOP e = new Infra.XInfra.XKP.XKOP
                {
                      adKKod = ""
                    ,adKNrDomu = ""
                    ,adKNrMiesz = ""
                    ,adKUlica = ""
                    ,adStKod = dt.Rows[i]["KOD"].ToString()
                    ,adStKraj = "PL"
                    ,adStNrDomu = dt.Rows[i]["NUMER"].ToString()
                    ,adStNrMiesz = dt.Rows[i]["MIESZ"].ToString()
                    ,adStUlica = dt.Rows[i]["ULICA"].ToString()
                    ,adTKod = ""
                    ,adTNrDomu = ""
                    ,adTNrMiesz = ""
                    ,adTUlica = ""
                    ,dataUrodz = DateTime.Parse(dt.Rows[i]["DATAUR"].ToString())
                    ,dataZaloz = DateTime.Today
                    ,imie1 = dt.Rows[i]["IMIE1"].ToString()
                    ,imie2 = dt.Rows[i]["IMIE2"].ToString()
                    ,nazwaSkr = ""
                    ,nazwisko = dt.Rows[i]["NAZWISKO"].ToString()
                    ,nIP = dt.Rows[i]["NIP"].ToString()
                    ,nrAkt = ""
                    ,nrUS = dt.Rows[i]["NRURZAD"].ToString()
                    ,operZaloz = "POBRANIE"
                    ,pESEL = dt.Rows[i]["PESEL"].ToString()
                    ,plec = TPesel.DajPlec(dt.Rows[i]["PESEL"].ToString()).ToString()
                    ,status = string.IsNullOrEmpty(dt.Rows[i]["NREW"].ToString()) ? "O" : "P"
                    ,sySlow = "XKP"
                    ,zgodaNaPrzetw = 'T'
                    ,zrodloInfor = "Od osoby, której dotyczą"
                };
                

                // Town numbers are assigned only when positive, so a 0 never overwrites the
                // record's default value.
                if (nrMiastaZmml > 0) e.adStNrMiasta = nrMiastaZmml;
                if (nrMiasta > 0) e.adStNrPoczta = nrMiasta;

                e.nrEwid = pNrEwid;
                e.Dopisz();

                // The KPKOP record is linked to XKOP only through nrEwid and sySlow "XKP", and it
                // takes the first character of the XKOP gender string. Written after XKOP, it
                // always uses the number the caller chose.
                Infra.XInfra.XKP.KPKOP ke = new Infra.XInfra.XKP.KPKOP()
                {
                    dataAtual = DateTime.Today
                    ,dataCzas = DateTime.Now
                    ,emRen = ' '
                    ,imieMatki = ""
                    ,imieOjca = ""
                    ,kodZawoduWykon = ""
                    ,kodZawoduWyucz = ""
                    ,miejsceUrodz = ""
                    ,narodowosc = ""
                    ,nazRodMatki = ""
                    ,nazRodowe = ""
                    ,nrEwid = e.nrEwid
                    ,oper = "GenerSQL"
                    ,operAkual = "GenerSQL"
                    ,operKadr = ""
                    ,operPlac = ""
                    ,plec = e.plec[0]
                    ,stanCyw = ""
                    ,statusUm = ' '
                    ,sySlow = "XKP"
                };
                ke.Dopisz();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bulk version of DopiszZPesel. It reads every PESEL row, sorted by surname and first
        /// names, resolves the same dictionaries, and then reuses an XKOP record with the same
        /// PESEL or adds one under a free number. After that it ensures a KPKOP record exists and
        /// calls DopiszKPKUPiC. Umyslowi is passed through only to DopiszKPKUPiC.
        /// </summary>
        private void PobierzDBF(Infra.Bazy.DostepBd bazaDBF, bool Umyslowi)
        {
            // Every dictionary and record class is bound to the form's baza before any lookup.
            // Only the source query goes through bazaDBF.
            XSlWoj.SetBaza(baza);
            XSlPow.SetBaza(baza);
            XSlGmin.SetBaza(baza);
            XSlMiast.SetBaza(baza);
            KlasaDziedzinowa.SetBaza(baza);
            XInfra.XKP.KPKOP.SetBaza(baza);
            XInfra.XKP.XKOP.SetBaza(baza);
            KP.Dziedzinowa.KPKUPiC.SetBaza(baza);
            KP.Dziedzinowa.KPKHP.SetBaza(baza);
            KP.Dziedzinowa.KPKUPiCUZUS.SetBaza(baza);
            KP.Dziedzinowa.KPKUPlace.SetBaza(baza);
            DataTable dt;

            dt = bazaDBF.PolDajDT_DA("select * from PESEL order by Nazwisko, Imie1, Imie2");
            wiatrak.Minimum = 0;
            // Math.Max keeps Maximum at 0 when the source table is empty, instead of -1.
            wiatrak.Maximum = Math.Max(0, dt.Rows.Count - 1);
            wiatrak.Value = 0;
            wiatrak.Visible = true;
            // sprd first holds the province name and is later overwritten with a label for the
            // current step. The catch block prefixes its message with it, so an error report names
            // the step that failed.
            string sprd = "";
            // One try wraps the whole loop. The first exception, including a parse error or an
            // error text from DopiszKPKUPiC, ends the import for all remaining rows, and the final
            // "Pobranie wykonane" message is still shown.
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string sNrMaz="";
                    int lpPow = 0, lpGmina = 0, nrMiasta;
                    sprd = dt.Rows[i]["WOJ"].ToString();
                    if (!string.IsNullOrEmpty(sprd))
                    {
                        // Same province spelling corrections as in DopiszZPesel; the two lists
                        // must be kept in step.
                        if (sprd == "OPOLE") sprd = "OPOLSKIE";
                        if (sprd == "SLASKIE") sprd = "ŚLĄSKIE";
                        if (sprd == "MALOPOLSKIE") sprd = "MAŁOPOLSKIE";
                        if (sprd == "LUBLINIEC") sprd = "ŚLĄSKIE";
                        try
                        {
                            sNrMaz = XSlWoj.DajObiektNazwa(sprd).syWoj;
                        }
                        catch
                        {
                            sNrMaz = "";
                        }
                    }

                    string pow;

                    pow = dt.Rows[i]["POWIAT"].ToString().ToLower();
                    if (!string.IsNullOrEmpty(pow))
                    {
                        // Same county name corrections as in DopiszZPesel.
                        if (pow == "olesno") pow = "oleski";
                        if (pow == "lubliniec") pow = "lubliniecki";
                        if (pow == "oswiecimski") pow = "oświęcimski";
                        if (pow == "kluczbork") pow = "kluczborski";
                        try
                        {
                            lpPow = XSlPow.DajObiekt(sNrMaz, pow).lpPow; ;
                        }
                        catch
                        {
                            lpPow = 0;
                        }


                    }

                    string g;

                    g = dt.Rows[i]["GMINA"].ToString().ToLower();
                    if (!string.IsNullOrEmpty(g))
                    {
                        // Same commune name corrections as in DopiszZPesel.
                        if (g.ToLower() == "dobrodzien") g = "Dobrodzień";
                        if (g.ToLower() == "pawonkow") g = "Pawonków";
                        if (g.ToLower() == "zebowice") g = "Zębowice";
                        if (g.ToLower() == "kety") g = "Kęty";
                        try
                        {
                            lpGmina = XSlGmin.DajObiekt(lpPow, g).lpGmina; ;
                        }
                        catch
                        {
                            lpGmina = 0;
                        }

                    }

                    string nk;
                    // Post-office town resolution, identical to DopiszZPesel. A unique match
                    // overrides the county and commune, several matches are filtered by commune,
                    // and a town is created when nothing fits.
                    nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["POCZTA"].ToString());
                    List<XSlMiast> miasta = XSlMiast.SzukajWieluNMiastaPLpoKluczu(nk);
                    nrMiasta = 0;
                    if (miasta.Count == 1)
                    {
                        sNrMaz = miasta[0].komentarzSyWoj;
                        nrMiasta = miasta[0].nrMiasta;
                        XSlGmin gmina = XSlGmin.DajObiekt(miasta[0].lpGmina);
                        if (gmina != null)
                        {
                            lpPow = gmina.lpPow;
                            lpGmina = gmina.lpGmina;
                        }

                    }
                    else if (miasta.Count > 1)
                    {
                        for (int j = 0; j < miasta.Count; j++)
                        {
                            if (miasta[j].lpGmina == lpGmina)
                            {
                                nrMiasta = miasta[j].nrMiasta;

                            }
                        }
                    }
                    if (nrMiasta == 0)
                    {
                        XSlMiast xmiasto = new XSlMiast()
                        {
                            komentarzKodPoczt = dt.Rows[i]["KOD"].ToString()
                            ,
                            komentarzSyWoj = sNrMaz
                            ,
                            lpGmina = lpGmina
                            ,
                            miastoWies = 'W'
                            ,
                            nazwaKlucz = nk
                            ,
                            nMiasta = dt.Rows[i]["POCZTA"].ToString()
                            ,
                            nrMiasta = 0
                            ,
                            syKraj = "PL"
                        };
                        xmiasto.nrMiasta = xmiasto.DajNumerKolejny();
                        xmiasto.Dopisz();
                        nrMiasta = xmiasto.nrMiasta;
                    }
                    // Residence town resolution, falling back to the POCZTA key when MIEJSCE is
                    // empty. A new town again takes the key as its name.
                    nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["MIEJSCE"].ToString());
                    if (string.IsNullOrEmpty(nk)) nk = XSlMiast.ObliczNazwaKlucz(dt.Rows[i]["POCZTA"].ToString());
                    string nm = nk;
                    miasta = XSlMiast.SzukajWieluNMiastaPLpoKluczu(nk);
                    int nrMiastaZmml = 0;
                    if (miasta.Count == 1)
                    {
                        sNrMaz = miasta[0].komentarzSyWoj;
                        nrMiastaZmml = miasta[0].nrMiasta;
                        XSlGmin gmina = XSlGmin.DajObiekt(miasta[0].lpGmina);
                        if (gmina != null)
                        {
                            lpPow = gmina.lpPow;
                            lpGmina = gmina.lpGmina;
                        }

                    }
                    else if (miasta.Count > 1)
                    {
                        for (int j = 0; j < miasta.Count; j++)
                        {
                            if (miasta[j].lpGmina == lpGmina)
                            {
                                nrMiastaZmml = miasta[j].nrMiasta;

                            }
                        }
                    }
                    if (nrMiastaZmml == 0)
                    {
                        XSlMiast xmiasto = new XSlMiast()
                        {
                            komentarzKodPoczt = dt.Rows[i]["KOD"].ToString()
                            ,
                            komentarzSyWoj = sNrMaz
                            ,
                            lpGmina = lpGmina
                            ,
                            miastoWies = 'W'
                            ,
                            nazwaKlucz = nk
                            ,
                            nMiasta = nm
                            ,
                            nrMiasta = 0
                            ,
                            syKraj = "PL"
                        };
                        xmiasto.nrMiasta = xmiasto.DajNumerKolejny();
                        xmiasto.Dopisz();
                        nrMiastaZmml = xmiasto.nrMiasta;
                    }

                    if (lpGmina == 0 || lpPow == 0 || string.IsNullOrEmpty(sNrMaz)) MessageBox.Show(dt.Rows[i]["Nazwisko"].ToString() + " " + dt.Rows[i]["PESEL"] + " - Brak gminy, województwa lub powiatu");

                    sprd = "XKOP";
                    // The XKOP object is always built from the DBF row, but it is only written
                    // when no record with this PESEL exists yet.
                    Infra.XInfra.XKP.XKOP e = new Infra.XInfra.XKP.XKOP
                    {
                        adKKod = ""
                        ,
                        adKNrDomu = ""
                        ,
                        adKNrMiesz = ""
                        ,
                        adKUlica = ""
                        ,
                        adStKod = dt.Rows[i]["KOD"].ToString()
                        ,
                        adStKraj = "PL"
                        ,
                        adStNrDomu = dt.Rows[i]["NUMER"].ToString()
                        ,
                        adStNrMiesz = dt.Rows[i]["MIESZ"].ToString()
                        ,
                        adStUlica = dt.Rows[i]["ULICA"].ToString()
                        ,
                        adTKod = ""
                        ,
                        adTNrDomu = ""
                        ,
                        adTNrMiesz = ""
                        ,
                        adTUlica = ""
                        ,
                        dataUrodz = DateTime.Parse(dt.Rows[i]["DATAUR"].ToString())
                        ,
                        dataZaloz = DateTime.Today
                        ,
                        imie1 = dt.Rows[i]["IMIE1"].ToString()
                        ,
                        imie2 = dt.Rows[i]["IMIE2"].ToString()
                        ,
                        nazwaSkr = ""
                        ,
                        nazwisko = dt.Rows[i]["NAZWISKO"].ToString()
                        ,
                        nIP = dt.Rows[i]["NIP"].ToString()
                        ,
                        nrAkt = ""
                        ,
                        nrUS = dt.Rows[i]["NRURZAD"].ToString()
                        ,
                        operZaloz = "POBRANIE"
                        ,
                        pESEL = dt.Rows[i]["PESEL"].ToString()
                        ,
                        plec = TPesel.DajPlec(dt.Rows[i]["PESEL"].ToString()).ToString()
                        ,
                        status = string.IsNullOrEmpty(dt.Rows[i]["NREW"].ToString()) ? "O" : "P"
                        ,
                        sySlow = "XKP"
                        ,
                        zgodaNaPrzetw = 'T'
                        ,
                        zrodloInfor = "Od osoby, której dotyczą"
                    };

                    sprd = "Dopisanie XKOP " + e.nazwisko + ", " + e.imie1;
                    if (nrMiastaZmml > 0) e.adStNrMiasta = nrMiastaZmml;
                    if (nrMiasta > 0) e.adStNrPoczta = nrMiasta;

                    // The PESEL is matched within sySlow "XKP". When a record exists, e is
                    // replaced by the stored record, so the DBF address and name data is discarded
                    // for people already present.
                    Infra.XInfra.XKP.XKOPBase fXKOP = Infra.XInfra.XKP.XKOP.DajObiektPoPesel("XKP", e.pESEL);
                    if (fXKOP == null)
                    {
                        int wo = 0;
                        try
                        {
                            // If looking up a free number throws or returns 0, numbering falls
                            // back to 1.
                            wo = Infra.XInfra.XKP.XKOP.DajWolnyNrEwid("XKP");
                        }
                        catch
                        {
                            wo = 1;
                        }
                        if (wo == 0) wo = 1;
                        e.nrEwid = wo;
                        e.Dopisz();
                    }
                    else
                    {
                        e = Infra.XInfra.XKP.XKOP.DajObiekt("XKP", fXKOP.nrEwid);
                    }
                    // KPKOP is fetched by the final nrEwid, whether that number came from an
                    // existing or a new XKOP. It is created only when absent, so existing KPKOP
                    // data is never overwritten.
                    Infra.XInfra.XKP.KPKOP ke = Infra.XInfra.XKP.KPKOP.DajObiekt("XKP", e.nrEwid);
                    sprd = "KPKOP";
                    if (ke == null)
                    {

                        // This KPKOP takes the parents' first names and birthplace from the DBF
                        // row, fields that DopiszZPesel leaves empty.
                        ke = new Infra.XInfra.XKP.KPKOP()
                        {
                            dataAtual = DateTime.Today
                            ,
                            emRen = ' '
                            ,
                            imieMatki = dt.Rows[i]["MAMA"].ToString()
                            ,
                            imieOjca = dt.Rows[i]["TATA"].ToString()
                            ,
                            miejsceUrodz = dt.Rows[i]["MCEUR"].ToString()
                            ,
                            nrEwid = e.nrEwid
                            ,
                            sySlow = "XKP"
                            ,
                            plec = e.plec[0]
                            ,
                            dataCzas = DateTime.Today
                        };
                        sprd = "Dopisanie KPKOP " + e.nazwisko + ", " + e.imie1;
                        ke.Dopisz();

                    }
                    sprd = "DopiszKPKUPIC()";
                    // DopiszKPKUPiC reports problems as a non-empty string. That string is
                    // rethrown here so the catch below shows it and the loop stops.
                    string b = DopiszKPKUPiC(e, bazaDBF, Umyslowi);
                    if (b.Length > 0) throw new Exception(b);
                }
            }
            catch (Exception ex)
            {
                 MessageBox.Show(sprd + " - " + ex.Message);
            }
            wiatrak.Visible = false;
            MessageBox.Show("Pobranie wykonane", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Opens the renumbering dialog with false. The next handler opens the same form with true,
        /// and that flag is the only difference between them.
        /// </summary>
        private void btnPrzenumerujNrEwid_Click(object sender, EventArgs e)
        {
            FrmPrzenumerujPracownikow f = new FrmPrzenumerujPracownikow(false, baza, analBazy);
            f.ShowDialog();
        }

        private void btnUzgodnijAbsencje_Click(object sender, EventArgs e)
        {
            FrmPrzenumerujPracownikow f = new FrmPrzenumerujPracownikow(true, baza, analBazy);
            f.ShowDialog();
        }

        private void btnFAWZ_Click(object sender, EventArgs e)
        {
            FrmFaPozWZ f = new FrmFaPozWZ(baza);
            f.ShowDialog();
        }

        /// <summary>
        /// Rebuilds c:\temp\Pliki30Na50.txt from scratch. It writes a header, then one line per
        /// column of size 30 in every table that analBazy reports, with the table name padded to 30
        /// characters. File.Delete does not fail when the file is absent.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            System.IO.File.Delete(@"c:\temp\Pliki30Na50.txt");
            File.AppendAllText(@"c:\temp\Pliki30Na50.txt", "Lista kolumn (potencjalnie KONTO)                   " + DateTime.Now.ToString() + Environment.NewLine);
            File.AppendAllText(@"c:\temp\Pliki30Na50.txt", Environment.NewLine);
            File.AppendAllText(@"c:\temp\Pliki30Na50.txt", "----------------------------------------------------------------------------" + Environment.NewLine);
            File.AppendAllText(@"c:\temp\Pliki30Na50.txt", "|   Tabela                     |     Kolumna                               |" + Environment.NewLine);
            File.AppendAllText(@"c:\temp\Pliki30Na50.txt", "----------------------------------------------------------------------------" + Environment.NewLine);
            ArrayList nazwy;
            nazwy = analBazy.DajNazwyTabel();
            ArrayList p;
            ArrayList wynik = new ArrayList();
            foreach (string n in nazwy)
            {
                p = analBazy.DajDefPolTabeli(n);
                foreach (DefPolTabeli d in p)
                    if (d.rozmiar == 30 ) File.AppendAllText(@"c:\temp\Pliki30Na50.txt", n.PadRight(30) + " - " + d.nazwa + Environment.NewLine);
            }

        }

        /// <summary>
        /// For each SlAnalSPO row, fills in XSlKth's missing IdMiejscowosc and IdPocztaMiejsc from
        /// the row's Miasto and Poczta text, adding towns to XSlMiast when their key is unknown.
        /// Each processed contractor is written to c:\temp\RaportSPO.txt and updated with one SQL
        /// statement.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
           
            XSlKth.SetBaza(baza);
            XSlMiast.SetBaza(baza);
            XOkresy.SetBaza(baza);
            Infra.NFK.FKParGlob.SetBaza(baza);
            
            // The permission object is built over an empty Permission/Given table and shared by
            // XSlKth, XOkresy and FKParGlob. Its Login is what ends up in the Oper column of each
            // update.
            DataTable dt2 = new DataTable();
            dt2.Columns.Add("Permission");
            dt2.Columns.Add("Given");
            Uprawnienia dl = new Uprawnienia(dt2, "", "GenerSQL", "GenerSQL", null);
            dl.SetBaza(baza);
            XSlKth.SetUprawnienia(dl);
            XOkresy.SetUprawnienia(dl);
            Infra.NFK.FKParGlob.SetUprawnienia(dl);


            DataTable dt;
            dt = new DataTable();
            dt = baza.PolDajDT_DA("select * from SlAnalSPO");
            wiatrak.Visible = true;
            wiatrak.Step = 1;
            wiatrak.Minimum = 0;
            // Maximum is the row count plus one. licznik is raised before any skip, so the bar
            // advances for skipped rows as well.
            wiatrak.Maximum = dt.Rows.Count + 1;
            int licznik = 0;
            string nazwapl = @"c:\temp\RaportSPO.txt";
            File.Delete(nazwapl);
            File.AppendAllText(nazwapl, "Lista kontrahentów usupełnionych o miejscowości i poczty     " + DateTime.Now.ToString() + Environment.NewLine);
            File.AppendAllText(nazwapl, Environment.NewLine);
            File.AppendAllText(nazwapl, "--------------------------------------------------------------------------------------------------" + Environment.NewLine);
            File.AppendAllText(nazwapl, "|Kontrahent|     Stare: miasto / poczta             |     Nowe: Miasto / poczta                  |" + Environment.NewLine);
            File.AppendAllText(nazwapl, "--------------------------------------------------------------------------------------------------" + Environment.NewLine);
            foreach (DataRow dr in dt.Rows)
            {
                licznik += 1;
                wiatrak.Value = licznik;
                wiatrak.Refresh();
                // The dictionary symbol is "K" plus RdAnalityk. The listed types are skipped
                // entirely, so RdAnalityk "B" gives "KB" and the row is left out.
                string sySlow = "K" + dr["RdAnalityk"].ToString();
                if (sySlow == "KB" || sySlow == "KC" || sySlow == "KK" || sySlow == "KN" || sySlow == "KQ" || sySlow == "KW")
                    continue;
                string syKth = dr["Anal"].ToString();
                XSlKth xk = XSlKth.DajObiekt(sySlow, syKth);
                if (xk == null) continue;
                // Contractors already holding both numbers are skipped and do not appear in the
                // report.
                if (xk.idMiejscowosc > 0 && xk.idPocztaMiejsc > 0) continue;
                string MiastoDb = dr["Miasto"].ToString(); 
                string Poczta = dr["Poczta"].ToString();
                // Each of Poczta and Miasto falls back to the other when blank. A row with only
                // Miasto filled therefore resolves the post office to the same town.
                if (string.IsNullOrWhiteSpace(Poczta)) Poczta = MiastoDb;
                if (string.IsNullOrWhiteSpace(MiastoDb)) MiastoDb = Poczta;
                
                string NMiasto = "";
                string NPoczta = "";
                // NMiasto and NPoczta hold the names behind the numbers present before this run.
                // They form the "old" columns of the report, while the SlAnalSPO text forms the
                // "new" ones.
                if (xk.idMiejscowosc > 0) NMiasto = XSlMiast.DajObiekt(xk.idMiejscowosc).nMiasta;
                if (xk.idPocztaMiejsc > 0) NPoczta = XSlMiast.DajObiekt(xk.idPocztaMiejsc).nMiasta;
                // A number is resolved only when the field is still 0, so an existing town
                // assignment is never replaced.
                if (!string.IsNullOrWhiteSpace(MiastoDb) && xk.idMiejscowosc == 0)
                {
                    string MiastoNazwaKlucz = XSlMiast.ObliczNazwaKlucz(MiastoDb);
                    int miastoNr = 0;
                    // When the normalised key already exists for PL, the existing town number is
                    // used. Otherwise a town with blank type and the row's postal code is added,
                    // numbered by DajNumerKolejny before Dopisz.
                    if (XSlMiast.CzyIstniejeNazwaKluczWKraju(MiastoNazwaKlucz, "PL"))
                    {
                        miastoNr = XSlMiast.SzukajNMiastaPLpoKluczu(MiastoDb);
                    }
                    else
                    {
                        Infra.XInfra.XSlMiast noweMiasto = new Infra.XInfra.XSlMiast();
                        noweMiasto.nMiasta = MiastoDb;
                        noweMiasto.nazwaKlucz = MiastoNazwaKlucz;
                        noweMiasto.syKraj = "PL";
                        noweMiasto.komentarzKodPoczt = dr["KodPocztowy"].ToString();
                        noweMiasto.miastoWies = ' ';
                        noweMiasto.nrMiasta = noweMiasto.DajNumerKolejny();
                        miastoNr = noweMiasto.nrMiasta;
                        noweMiasto.Dopisz();
                    }
                    xk.idMiejscowosc = miastoNr;
                }
                if (!string.IsNullOrWhiteSpace(Poczta) && xk.idPocztaMiejsc == 0)
                {
                    string PocztaNazwaKlucz = XSlMiast.ObliczNazwaKlucz(Poczta);
                    int pocztaNr = 0;
                    if (XSlMiast.CzyIstniejeNazwaKluczWKraju(PocztaNazwaKlucz, "PL"))
                        pocztaNr = XSlMiast.SzukajNMiastaPLpoKluczu(Poczta);
                    else
                    {
                        Infra.XInfra.XSlMiast noweMiasto = new Infra.XInfra.XSlMiast();
                        noweMiasto.nMiasta = Poczta;
                        noweMiasto.nazwaKlucz = PocztaNazwaKlucz;
                        noweMiasto.syKraj = "PL";
                        noweMiasto.komentarzKodPoczt = dr["KodPocztowy"].ToString();
                        noweMiasto.miastoWies = ' ';
                        noweMiasto.nrMiasta = noweMiasto.DajNumerKolejny();
                        pocztaNr = noweMiasto.nrMiasta;
                        noweMiasto.Dopisz();
                    }
                    xk.idPocztaMiejsc = pocztaNr;
                }
                // The report line shows the symbol padded to 3 characters with the contractor
                // code, then the old and new town/post pairs, each padded to 20.
                File.AppendAllText(nazwapl, " " + xk.sySlow.PadRight(3) + xk.syKth + "| "
                    + NMiasto.PadRight(20) + "/" + NPoczta.PadRight(20) + MiastoDb.PadRight(20) + "/" + Poczta.PadRight(20) + Environment.NewLine);

               
                
                // The parameters are given as flat groups matched in order to @0..@5. Each group
                // is a value, a DbType and a size, with only the trailing 4 after DbType.DateTime.
                // A number of 0 or less is written as NULL with size 1, otherwise it is passed as
                // Int16 with size 2. Only the row keyed by SySlow and SyKth changes, and Oper and
                // DataCzas record who changed it and when.
                baza.PolBezW( @"update XSlKth set IdPocztaMiejsc=@2, IdMiejscowosc=@3, Oper=@4, DataCzas=@5 where SySlow=@0 and SyKth=@1", new object[] {
                    xk.sySlow, DbType.AnsiString, xk.sySlow.Length
                    ,xk.syKth, DbType.AnsiString, xk.syKth.Length
                    ,xk.idPocztaMiejsc <= 0 ? DBNull.Value : (object) xk.idPocztaMiejsc, DbType.Int16, xk.idPocztaMiejsc <= 0 ? 1 : 2
                    ,xk.idMiejscowosc <= 0 ? DBNull.Value : (object)xk.idMiejscowosc , DbType.Int16, xk.idMiejscowosc <= 0 ? 1 : 2
                    , dl.Login, DbType.AnsiString, dl.Login.Length
                    , DateTime.Now, DbType.DateTime
                    , 4});
                
            }

            wiatrak.Visible = false;
            File.AppendAllText(nazwapl, "--------------------------------------------------------------------------------------------------" + Environment.NewLine);
            MessageBox.Show("Wykonano." + Environment.NewLine + "Raport jest w pliku c:\\temp\\RaportSPO.txt");
        }

        private void btnNowaZExcela_Click(object sender, EventArgs e)
        {
            // Opens the Excel import form modally, owned by this form. The using block disposes it
            // once the dialog closes.
            using (FrmAmorPobierzExcel fNowy = new FrmAmorPobierzExcel(baza))
            {
                fNowy.ShowDialog(this);
            };  
        }

        private void btnFKUtilAnal_Click(object sender, EventArgs e)
        {
            // Opens the FKUtilAnal form modally, owned by this form and disposed after it closes.
            using (FrmFKUtilAnal fK = new FrmFKUtilAnal(baza))
            {
                fK.ShowDialog(this);
            };  
        }
    }
}
