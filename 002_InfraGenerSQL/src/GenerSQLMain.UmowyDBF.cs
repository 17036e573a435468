/*
 * Copies one employee's contract history from the DBF table KOP into the KP domain records, but
 * only for a person not yet present in KPKUPiC. Each KOP row matched by PESEL becomes, in order, a
 * contract, an opening assignment entry, a closing entry for ended contracts, a ZUS insurance
 * entry and up to three pay components, each saved through its own Dopisz call. Every later record
 * reuses the contract's nrEwid, nrUmowy and start date, so the contract must be built first. The
 * string op names the step in progress and is returned with the error message on failure; an empty
 * string means finished or nothing to do.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.Bazy;

namespace Infra.GenerSQL
{
    public partial class GenerSQLMain:Form
        {
            /// <summary>
            /// dopisuje KPKUPiC
            /// </summary>
            private string DopiszKPKUPiC(Infra.XInfra.XKP.XKOP xKOP, Bazy.DostepBd bazaDBF, bool Umyslowi)
            {
                // op is both the return value and the label of the step in progress. It stays
                // empty until the first row is processed, so a failure in the KOP query returns
                // only a new line and the message.
                string op = "";
                // A person whose nrEwid already has a KPKUPiC entry is skipped entirely. The call
                // then reports success with an empty string, so a second run writes nothing for
                // that person here.
                if (KP.Dziedzinowa.KPKUPiC.CzyIstniejeOsoba(xKOP.nrEwid))
                {
                    // mamy ten wpis
                    return op;
                }
                try
                {
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // Single quotes in the PESEL are doubled so the value stays inside the SQL
                    // literal, and a null PESEL becomes an empty string. Every KOP row with that
                    // PESEL is taken, in the order the query returns them.
                    dt = bazaDBF.PolDajDT_DA("select * from KOP where pesel='" + (xKOP.pESEL ?? "").Replace("'", "''") + "'");
                    // Each row becomes one contract, and the row index i gives the contract
                    // number, so the first row is contract 1, the second contract 2, and so on.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // tworzymy KPKUPiC
                        Infra.KP.Dziedzinowa.KPKUPiC ohKUPiC = null;
                        System.Data.DataRow wirszKOP = dt.Rows[i];
                        op = "DopiszKPKUPiC-KPKUPiC, NrEw=" + xKOP.nrEwid.ToString();
                        // A row with no hire date in DataZa ends the loop. That row and all rows
                        // after it are skipped, records written for earlier rows are not undone,
                        // and the method still returns an empty string.
                        if (!(wirszKOP["DataZa"] is System.DBNull))
                        {
                            ohKUPiC = new KP.Dziedzinowa.KPKUPiC();
                            ohKUPiC.nrEwid = xKOP.nrEwid;
                            ohKUPiC.typUmowy = '1';
                            // The number is zero-padded to ten digits: i = 0 gives "0000000001"
                            // and i = 11 gives "0000000012". The same number ties the assignment,
                            // insurance and pay entries to this contract.
                            ohKUPiC.nrUmowy = ((i + 1).ToString("0000000000"));
                            // DataZa and DataZw are read through their string form and parsed back
                            // with the current culture.
                            ohKUPiC.dataUmowyOd = DateTime.Parse(wirszKOP["DataZa"].ToString());
                            // No leaving date means an open-ended contract, marked by
                            // XKPConst.DataMinimalna. Later steps compare against that value to
                            // skip the closing assignment and to leave the insurance end date
                            // unset.
                            if (!(wirszKOP["DataZw"] is DBNull))
                            {
                                ohKUPiC.dataZakoncz = DateTime.Parse(wirszKOP["DataZw"].ToString());
                            }
                            else
                                ohKUPiC.dataZakoncz = Infra.XInfra.XKP.XKPConst.DataMinimalna;
                            ohKUPiC.podstDodat = 'P';
                            // Every record written in this method is stamped with today's date and
                            // the operator text "Pobranie".
                            ohKUPiC.dataCzas = DateTime.Today;
                            ohKUPiC.oper = "Pobranie";
                            ohKUPiC.dzienWypl = 1;
                            ohKUPiC.ilMcyPowt = 0;
                            ohKUPiC.iloscRatUC = 0;
                            ohKUPiC.kierunPrzyj = "";
                            ohKUPiC.kodPrzych = "";
                            ohKUPiC.kodUmowy = "CN";
                            ohKUPiC.lLMMDD = "";
                            ohKUPiC.kodZakoncz = "";
                            ohKUPiC.nrUmSwiadPr = "0";
                            ohKUPiC.pierwszaPraca = false;
                            ohKUPiC.przedmUC = "";
                            ohKUPiC.skOkWyp = false;
                            ohKUPiC.skOkWypPodst = "";
                            ohKUPiC.statusZatrudn = "P";
                            // A failed contract write shows a message box and then goes on to the
                            // outer catch, so no assignment, insurance or pay entry is written for
                            // the missing contract and the step label is returned.
                            try
                            {
                                ohKUPiC.Dopisz();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                throw;
                            }
                        }
                        else // nie znaleziono podstawowego wpisu co ploszkiem w KOP
                        {
                            break;
                        }
                        // Tworzymy KPKHP
                        op = "DopiszKPKUPiC-KPKHP, NrEw=" + xKOP.nrEwid.ToString();
                        // The opening assignment entry, change type 'U', takes effect on the
                        // contract start date and copies the department from Dzial.
                        KP.Dziedzinowa.KPKHP kPKHP = new KP.Dziedzinowa.KPKHP();
                        kPKHP.dataCzas = DateTime.Today;
                        kPKHP.dataZmiany = ohKUPiC.dataUmowyOd;
                        // Etat is written by joining Left(3) and Right(3) of the cell's string
                        // with a slash. The closing entry uses the same expression.
                        kPKHP.etat = wirszKOP["Etat"].ToString().Left(3) + "/" + wirszKOP["Etat"].ToString().Right(3);
                        kPKHP.kalendarz = 1;
                        kPKHP.kodUmowy = "CN";
                        kPKHP.kodZawiesz = "";
                        kPKHP.kodZwoln = "";
                        kPKHP.komorka = wirszKOP["Dzial"].ToString();
                        kPKHP.miejscePracy = "";
                        kPKHP.miejsceWypl = "";
                        kPKHP.nrEwid = ohKUPiC.nrEwid;
                        kPKHP.nrUmowy = ohKUPiC.nrUmowy;
                        kPKHP.nzKalendarz = "";
                        kPKHP.nzKomorka = "";
                        kPKHP.nzMiejsceWypl = "";
                        kPKHP.nzStanowPr = "";
                        kPKHP.nzSysWynagr = "";
                        kPKHP.nzZaklad = "Zakład Przykładowy";
                        kPKHP.oper = "Pobranie";
                        kPKHP.stanowPr = "";
                        // The Umyslowi flag picks the pay system code: "01" when true and "03"
                        // when false. The closing entry follows the same rule.
                        kPKHP.sysWynagr = Umyslowi ? "01" : "03";
                        kPKHP.typUmowy = '1';
                        kPKHP.typZmiany = 'U';
                        kPKHP.zaklad = "01";
                        kPKHP.Dopisz();

                        // zakonczenie
                        op = "DopiszKPKUPiC-KPKHPZak, NrEw=" + xKOP.nrEwid.ToString();
                        // A fresh object is built for the closing entry, change type 'Z'. Its
                        // fields match the opening entry except for the date and the type.
                        kPKHP = new KP.Dziedzinowa.KPKHP();
                        kPKHP.dataCzas = DateTime.Today;
                        // The closing assignment entry is written for an ended contract only. For an open-ended
                        // contract its change date is DataMinimalna, saved as NULL, which the key does not take.
                        kPKHP.dataZmiany = (DateTime)ohKUPiC.dataZakoncz;
                        kPKHP.etat = wirszKOP["Etat"].ToString().Left(3) + "/" + wirszKOP["Etat"].ToString().Right(3);
                        kPKHP.kalendarz = 1;
                        kPKHP.kodUmowy = "CN";
                        kPKHP.kodZawiesz = "";
                        kPKHP.kodZwoln = "";
                        kPKHP.komorka = wirszKOP["Dzial"].ToString();
                        kPKHP.miejscePracy = "";
                        kPKHP.miejsceWypl = "";
                        kPKHP.nrEwid = ohKUPiC.nrEwid;
                        kPKHP.nrUmowy = ohKUPiC.nrUmowy;
                        kPKHP.nzKalendarz = "";
                        kPKHP.nzKomorka = "";
                        kPKHP.nzMiejsceWypl = "";
                        kPKHP.nzStanowPr = "";
                        kPKHP.nzSysWynagr = "";
                        kPKHP.nzZaklad = "Zakład Przykładowy";
                        kPKHP.oper = "Pobranie";
                        kPKHP.stanowPr = "";
                        kPKHP.sysWynagr = Umyslowi ? "01" : "03";
                        kPKHP.typUmowy = '1';
                        kPKHP.typZmiany = 'Z';
                        kPKHP.zaklad = "01";
                        if (ohKUPiC.dataZakoncz != XKPConst.DataMinimalna) kPKHP.Dopisz();

                        op = "DopiszKPKUPiC-KPKUPiCUZUS, NrEw=" + xKOP.nrEwid.ToString();
                        // // tworzymy KPKUPiCUZUS
                        KP.Dziedzinowa.KPKUPiCUZUS kPKUPiCUZUS = new KP.Dziedzinowa.KPKUPiCUZUS();
                        kPKUPiCUZUS.dataCzas = DateTime.Today;
                        kPKUPiCUZUS.kodAbsUbDodat = "";
                        // The health fund and insurance codes come straight from KODKCH and KODUB.
                        // A DBNull cell gives an empty string.
                        kPKUPiCUZUS.kodNFZ = wirszKOP["KODKCH"].ToString();
                        kPKUPiCUZUS.kodUbZUS = wirszKOP["KODUB"].ToString();
                        kPKUPiCUZUS.kodZUSPrzerwy = "";
                        kPKUPiCUZUS.nrEwid = ohKUPiC.nrEwid;
                        kPKUPiCUZUS.nrUmowy = ohKUPiC.nrUmowy;
                        kPKUPiCUZUS.okresOd = ohKUPiC.dataUmowyOd;
                        kPKUPiCUZUS.oper = "Pobranie";
                        kPKUPiCUZUS.opisPrzyczynyUbDod = "";
                        kPKUPiCUZUS.statusUb = 'P';
                        kPKUPiCUZUS.typUmowy = ohKUPiC.typUmowy;
                        kPKUPiCUZUS.ubPodstDodat = 'P';
                        kPKUPiCUZUS.ubezpieczPrzerwa = ' ';
                        // okresDo is set only for an ended contract. For an open-ended one it
                        // keeps whatever value the new object starts with.
                        if (ohKUPiC.dataZakoncz != XKPConst.DataMinimalna)
                        {
                            kPKUPiCUZUS.okresDo = ohKUPiC.dataZakoncz;
                        }
                        // Insurance entries are written only for contracts starting on or after 1
                        // January 1999. Earlier contracts get none, but their pay components below
                        // are still written.
                        if (kPKUPiCUZUS.okresOd >= new DateTime(1999, 1, 1))
                            kPKUPiCUZUS.Dopisz();

                        // do pozycji podstawowych
                        decimal k = 0;
                        // Zasadnicza
                        op = "DopiszKPKUPiC-KPKUPLaceZas, NrEw=" + xKOP.nrEwid.ToString();
                        Infra.KP.Dziedzinowa.KPKUPlace kPKUPlace = null;
                        // An empty or DBNull cell skips this component, because DBNull gives an
                        // empty string. A non-numeric value makes decimal.Parse throw, and the
                        // outer catch turns that into the step label plus the message. Entries
                        // already written for this row are not undone by this method.
                        if (!string.IsNullOrWhiteSpace(wirszKOP["ZASADNICZA"].ToString()))
                        {
                            kPKUPlace = new Infra.KP.Dziedzinowa.KPKUPlace();
                            kPKUPlace.dataCzas = DateTime.Today;
                            kPKUPlace.dataZmiany = ohKUPiC.dataUmowyOd;
                            kPKUPlace.kateg = "";
                            // The base pay code depends on Umyslowi: S200 when true and S110 when
                            // false. The other two components have fixed codes.
                            kPKUPlace.kodSkladn = Umyslowi?"S200" :"S110";
                            // k is never changed, so every pay component gets a zero base amount
                            // and a zero percentage and carries its amount only in wartosc.
                            kPKUPlace.kwotaBazowa = k;
                            kPKUPlace.nrEwid = ohKUPiC.nrEwid;
                            kPKUPlace.nrUmowy = ohKUPiC.nrUmowy;
                            kPKUPlace.oper = "Pobranie";
                            kPKUPlace.procPodstawy = k;
                            kPKUPlace.typUmowy = '1';
                            kPKUPlace.waluta = "PLN";
                            kPKUPlace.wartosc = decimal.Parse(wirszKOP["ZASADNICZA"].ToString());
                            kPKUPlace.Dopisz();
                        }

                        // funckyjny
                        op = "DopiszKPKUPlaceFun-KPKUPiC, NrEw=" + xKOP.nrEwid.ToString();
                        // This follows the same pattern as base pay: one entry with code S201 is
                        // written when FUNKCYJNY holds a value.
                        if (!string.IsNullOrWhiteSpace(wirszKOP["FUNKCYJNY"].ToString()))
                        {
                            kPKUPlace = new Infra.KP.Dziedzinowa.KPKUPlace();
                            kPKUPlace.dataCzas = DateTime.Today;
                            kPKUPlace.dataZmiany = ohKUPiC.dataUmowyOd;
                            kPKUPlace.kateg = "";
                            kPKUPlace.kodSkladn = "S201";
                            kPKUPlace.kwotaBazowa = k;
                            kPKUPlace.nrEwid = ohKUPiC.nrEwid;
                            kPKUPlace.nrUmowy = ohKUPiC.nrUmowy;
                            kPKUPlace.oper = "Pobranie";
                            kPKUPlace.procPodstawy = k;
                            kPKUPlace.typUmowy = '1';
                            kPKUPlace.waluta = "PLN";
                            kPKUPlace.wartosc = decimal.Parse(wirszKOP["FUNKCYJNY"].ToString());
                            kPKUPlace.Dopisz();
                        }
                        // premia
                        op = "DopiszKPKUPiC-KPKUPlaceFun, NrEw=" + xKOP.nrEwid.ToString();
                        // A bonus entry with code S008 is written when PREMIA holds a value.
                        // decimal.Parse reads the value under the current culture.
                        if (!string.IsNullOrWhiteSpace(wirszKOP["PREMIA"].ToString()))
                        {
                            kPKUPlace = new Infra.KP.Dziedzinowa.KPKUPlace();
                            kPKUPlace.dataCzas = DateTime.Today;
                            kPKUPlace.dataZmiany = ohKUPiC.dataUmowyOd;
                            kPKUPlace.kateg = "";
                            kPKUPlace.kodSkladn = "S008";
                            kPKUPlace.kwotaBazowa = k;
                            kPKUPlace.nrEwid = ohKUPiC.nrEwid;
                            kPKUPlace.nrUmowy = ohKUPiC.nrUmowy;
                            kPKUPlace.oper = "Pobranie";
                            kPKUPlace.procPodstawy = k;
                            kPKUPlace.typUmowy = '1';
                            kPKUPlace.wartosc = decimal.Parse(wirszKOP["PREMIA"].ToString());
                            kPKUPlace.Dopisz();
                        }
                    }
                    // This line is reached after all rows are processed or the loop breaks. The
                    // empty string tells the caller there was no error.
                    return "";
                }
                catch (Exception ex)
                {
                    // The returned text starts with the label of the step that failed, for example
                    // "DopiszKPKUPiC-KPKHP, NrEw=15", followed by a new line and the exception
                    // message.
                    op += Environment.NewLine + ex.Message;
                    return op;
                }
            }
        }
}
