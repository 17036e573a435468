/*
 * Builds the monthly ZUS RZA form from contracts and pay lists. The dataset tables are cleared and
 * refilled for the report month. Each contract row is then filtered by its end date and payouts,
 * and checked against the insurance component dictionary, with a per-contract fallback. A contract
 * that passes becomes a RobRCZA working row plus a form item, and a person already holding a
 * RobRCZA row is skipped, so each NrEwid and KodUbZUS pair yields one item. The form is created
 * only when at least one item was collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.KP.FormularzeZUS_2_1;
using Infra.XInfra.XKP;
using Infra.KP.Slowniki;
using Infra.KP.ExportZUS;
using Infra.KP;

namespace Infra.KP.ExportZUS
{
    [Infra.Formy.InfraExecutable("Infra", "Eksport dokumentów ZUS")]
    internal partial class CntrlExpZus
    {
        /// <summary>
        /// Returns true when at least one RZA item was produced and the form was created; false
        /// means no form was built. Any exception from the data or form calls propagates unchanged
        /// to the caller.
        /// </summary>
        private bool KPEkspZUS_Form_RZA(int vMcRaportu, int vRokRaportu, string vNrRaportu, DateTime vDataDok)
        {
            bool vDodanoRZA = false;
            ZUS_RZA vFormularzZus = new ZUS_RZA();
            ZUS_RZA_Item vZusRZAItem = null;
            List<ZUS_RZA_Item> vListZusRZAItem = new List<ZUS_RZA_Item>();
            XKOP vXkop = null;
            int vNrEwid;
            string vKodUbZus;
            string vStatusUb;
            string vTypUmowy;
            string vNrUmowy;
            DateTime vDataOd = new DateTime(vRokRaportu, vMcRaportu, 1);
            DateTime vDataDo;
            // vDataOd is the first day of the report month and vDataDo its last day: for month 2
            // of a leap year, the 1st of month 3 minus one day gives day 29; for month 12,
            // AddMonths rolls into January of the next year, so the result is day 31.
            DateTime vDataDoLastDayOfMcRaportu = new DateTime(vRokRaportu, vMcRaportu, 1);
            vDataDoLastDayOfMcRaportu = vDataDoLastDayOfMcRaportu.AddMonths(1);
            vDataDo = vDataDoLastDayOfMcRaportu.AddDays(-1);

            try
            {
                // The tables are cleared and AcceptChanges is called so that rows from an earlier
                // report run cannot leak into this one's filtering or duplicate check.
                ds.KPKUPiCUZUS.Clear();
                ds.RobRCZA.Clear();
                ds.KPWyplatyRejestr.Clear();
                ds.AcceptChanges();

                ///pobranie wszystkich list placowych z danego miesiąca
                KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('P', new RokMiesiac(vRokRaportu, vMcRaportu), ds.KPWyplatyRejestr);
                // Both P and C registers are loaded into the same table; the loop over
                // ds.KPWyplatyRejestr below filters them back by register.
                KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('C', new RokMiesiac(vRokRaportu, vMcRaportu), ds.KPWyplatyRejestr);

                ///pobranie listy umów z zakresu dat raportu
                KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaportyRCA2(ds, vDataDo, true);

                KPSlSklZUS kpslsklzusOZPodst = new KPSlSklZUS();
                KPSlSklZUS kpslsklzusOCPodst = new KPSlSklZUS();
                KPSlSklZUS kpslsklzusOERenty = new KPSlSklZUS();
                KPSlSklZUS kpslsklzusORChoro = new KPSlSklZUS();
                KPSlSklZUS kpslsklzusOWPracy = new KPSlSklZUS();
                KPKUPiCSklZUS kpKUPiCSklZUS = new KPKUPiCSklZUS();

                //dopisanie osób, które nie mają umowy w całym miesiącu raportu, ale w tym miesiącu otrzymały jakieś wypłaty
                DopiszBrakujaceOsobyWystepujaceNaListach(true);
                
                bool lOZPodst = false;
                bool lOCPodst = false;
                bool lOERenty = false;
                bool lORChoro = false;
                bool lOWPracy = false;


                // Every contract row is tested in turn; the first failing test skips it with
                // continue, so only rows passing all tests reach the RobRCZA and item code.
                foreach (DSExportZus.KPKUPiCUZUSRow kpKUPiCUZUSRow in ds.KPKUPiCUZUS)
                {
                    vNrEwid = kpKUPiCUZUSRow.NrEwid;                    
                    vKodUbZus = kpKUPiCUZUSRow.KodUbZUS;
                    vStatusUb = kpKUPiCUZUSRow.StatusUb;
                    vTypUmowy = kpKUPiCUZUSRow.TypUmowy;
                    vNrUmowy = kpKUPiCUZUSRow.NrUmowy;

                    // sprawdzenie czy umowa nie jest już nieaktualna - możliwe dane dzięki temu że wczytano więcej niż jeden miesiąc raportu
                    if (!kpKUPiCUZUSRow.IsOkresDoNull() && kpKUPiCUZUSRow.OkresDo < vDataOd)
                    {
                        ///sprawdzenie czy w raporcie wypłat są wiersze związane z daną umową (z aktualnym nr listy - wczesniej może być nieaktualny)
                        bool bUmowaMaWypłaty = false;

                        // This loop runs only for contracts whose OkresDo falls before the first
                        // day of the month; open-ended contracts and those ending in or after the
                        // month skip it and go straight to the insurance checks.
                        foreach (DSExportZus.KPWyplatyRejestrRow kpWyplatyRejestrRow in ds.KPWyplatyRejestr)
                        {
                            // TypUmowy "1" maps to register P and every other value to C, so only
                            // pay lists of the matching register are searched.
                            string sRejestrLP = (kpKUPiCUZUSRow.TypUmowy == "1") ? "P" : "C"; 
                            if(kpWyplatyRejestrRow.RejestrLP != sRejestrLP)
                                continue;
                            
                            // Any payout row for this person on that list counts; the search stops
                            // at the first list that has one.
                            bUmowaMaWypłaty = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrListy(kpWyplatyRejestrRow.RejestrLP[0], kpWyplatyRejestrRow.RokObrach, kpWyplatyRejestrRow.McObrach, kpKUPiCUZUSRow.NrEwid, kpWyplatyRejestrRow.NrListy).Rows.Count > 0;
                            if (bUmowaMaWypłaty)
                                break;
                        }
                        
                        /// potraktuj umowę jak normalną, jaśli posiada wypłaty w danym miesiącu
                        if (!bUmowaMaWypłaty)
                            continue;
                    }

                    // The object form of the row supplies okresOd for the per-contract fallback
                    // lookups and is passed on to UzupelnijRobRCZA.
                    KPKUPiCUZUS kpKUPiCUZUSRowItem = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(kpKUPiCUZUSRow);
                    //capturing the KodUbezpieczenia data
                    //1L. OZ - Ubezpieczenia zdrowotne - podstawa wymiaru
                    kpslsklzusOZPodst = KPSlSklZUS.DajObiektDataZmianyMax(kpKUPiCUZUSRow.KodUbZUS, kpKUPiCUZUSRow.StatusUb.ToCharArray()[0], "OZ", vDataOd);
                    // OZ counts as set only when a dictionary entry exists and its obowUbezp is
                    // not 78, a missing obowUbezp being read as 0. The status key is the first
                    // character of StatusUb, and the lookup is made as of vDataOd.
                    lOZPodst = (kpslsklzusOZPodst != null && ((kpslsklzusOZPodst.obowUbezp) ?? 0) != 78) ? true : false;
                    
                    //1P. OC - Ubezpieczenia społeczne - podstawa wymiaru
                    kpslsklzusOCPodst = KPSlSklZUS.DajObiektDataZmianyMax(kpKUPiCUZUSRow.KodUbZUS, kpKUPiCUZUSRow.StatusUb.ToCharArray()[0], "OC", vDataOd);
                    // OC is the reverse of OZ: it is true when no dictionary entry exists, or when
                    // both obowUbezp and obowPlatnik equal 78.
                    lOCPodst = (kpslsklzusOCPodst == null || (((kpslsklzusOCPodst.obowUbezp ?? 0) == 78) && ((kpslsklzusOCPodst.obowPlatnik ?? 0) == 78))) ? true : false;

                    // When the dictionary gives false, the per-contract component record for this
                    // contract and its start date is checked. It sets the flag only if that record
                    // exists with both fields equal to 78.
                    if (lOCPodst == false)
                    {
                        //sprawdzenie w ZUSKUPiC
                        kpKUPiCSklZUS = KPKUPiCSklZUS.DajObiekt_EksportZus(vNrEwid, vTypUmowy[0], vNrUmowy, vKodUbZus, kpKUPiCUZUSRowItem.okresOd, "OC", vDataOd);
                        lOCPodst = (kpKUPiCSklZUS != null && ((kpKUPiCSklZUS.obowPlatnik ?? 0) == 78) && ((kpKUPiCSklZUS.obowUbezp ?? 0) == 78)) ? true : false;
                    }

                    //OE Ubezpieczenia społeczne - renta
                    kpslsklzusOERenty = KPSlSklZUS.DajObiektDataZmianyMax(kpKUPiCUZUSRow.KodUbZUS, kpKUPiCUZUSRow.StatusUb.ToCharArray()[0], "OE", vDataOd);
                    // OE uses the same dictionary rule and contract fallback as OC.
                    lOERenty = (kpslsklzusOERenty == null || (((kpslsklzusOERenty.obowUbezp ?? 0) == 78) && ((kpslsklzusOERenty.obowPlatnik ?? 0) == 78))) ? true : false;

                    if (lOERenty == false)
                    {
                        //sprawdzenie w ZUSKUPiC
                        kpKUPiCSklZUS = KPKUPiCSklZUS.DajObiekt_EksportZus(vNrEwid, vTypUmowy[0], vNrUmowy, vKodUbZus, kpKUPiCUZUSRowItem.okresOd, "OE", vDataOd);
                        lOERenty = (kpKUPiCSklZUS != null && ((kpKUPiCSklZUS.obowPlatnik ?? 0) == 78) && ((kpKUPiCSklZUS.obowUbezp ?? 0) == 78)) ? true : false;
                    }

                    //OR Ubezpieczenia społeczne - choroby
                    kpslsklzusORChoro = KPSlSklZUS.DajObiektDataZmianyMax(kpKUPiCUZUSRow.KodUbZUS, kpKUPiCUZUSRow.StatusUb.ToCharArray()[0], "OR", vDataOd);
                    // OR uses the same dictionary rule and contract fallback as OC.
                    lORChoro = (kpslsklzusORChoro == null || (((kpslsklzusORChoro.obowUbezp ?? 0) == 78) && ((kpslsklzusORChoro.obowPlatnik ?? 0) == 78))) ? true : false;

                    if (lORChoro == false)
                    {
                        //sprawdzenie w ZUSKUPiC
                        kpKUPiCSklZUS = KPKUPiCSklZUS.DajObiekt_EksportZus(vNrEwid, vTypUmowy[0], vNrUmowy, vKodUbZus, kpKUPiCUZUSRowItem.okresOd, "OR", vDataOd);
                        lORChoro = (kpKUPiCSklZUS != null && ((kpKUPiCSklZUS.obowPlatnik ?? 0) == 78) && ((kpKUPiCSklZUS.obowUbezp ?? 0) == 78)) ? true : false;
                    }

                    //OW Ubezpieczenia społeczne - wypadki
                    kpslsklzusOWPracy = KPSlSklZUS.DajObiektDataZmianyMax(kpKUPiCUZUSRow.KodUbZUS, kpKUPiCUZUSRow.StatusUb.ToCharArray()[0], "OW", vDataOd);
                    // OW uses the same dictionary rule and contract fallback as OC.
                    lOWPracy = (kpslsklzusOWPracy == null || (((kpslsklzusOWPracy.obowUbezp ?? 0) == 78) && ((kpslsklzusOWPracy.obowPlatnik ?? 0) == 78))) ? true : false;

                    if (lOWPracy == false)
                    {
                        //sprawdzenie w ZUSKUPiC
                        kpKUPiCSklZUS = KPKUPiCSklZUS.DajObiekt_EksportZus(vNrEwid, vTypUmowy[0], vNrUmowy, vKodUbZus, kpKUPiCUZUSRowItem.okresOd, "OW", vDataOd);
                        lOWPracy = (kpKUPiCSklZUS != null && ((kpKUPiCSklZUS.obowPlatnik ?? 0) == 78) && ((kpKUPiCSklZUS.obowUbezp ?? 0) == 78)) ? true : false;
                    }
                    

                    //check which insurance is paid by company
                    //fist mandatory check is OZ Ubezpieczenia zdrowotne - podstawa wymiaru
                    if (!lOZPodst)
                        continue;
                    
                    //then one of the rest
                    if (!(lOCPodst && lOERenty != false && lORChoro != false) || !lOWPracy)
                        continue;

                    //skip osoby (NrEwid z KPKUPiCUZUS) ktore juz mają RobRCZA
                    if (ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(vNrEwid, vKodUbZus, "", 0, 0, 0) != null)
                        continue;

                    // The row is added before the form item is built, so the duplicate check
                    // above sees it for later contracts of the same person.
                    DSExportZus.RobRCZARow rowRobRCZA = ds.RobRCZA.NewRobRCZARow();
                    // Execution reaches here only when OZ is true, all four of OC, OE, OR and OW
                    // are true, and no RobRCZA row exists under the key with empty RejestrLP and
                    // zero year, month and list number.
                    rowRobRCZA.NrEwid = vNrEwid;
                    rowRobRCZA.KodUbZUS = vKodUbZus;
                    // The OZ dictionary entry and the RZA flag set to true are passed on. The
                    // OZ_Podst and OZ_Ub values this fills are read back for the form item.
                    UzupelnijRobRCZA(kpslsklzusOZPodst, rowRobRCZA, vNrEwid, vTypUmowy, vNrUmowy, vKodUbZus, vStatusUb, vDataOd, kpKUPiCUZUSRowItem, true);
                    ds.RobRCZA.AddRobRCZARow(rowRobRCZA);
                    // Surname, first name and PESEL for the item come from this person record.
                    vXkop = XKOP.DajObiekt("XKP", kpKUPiCUZUSRow.NrEwid);

                    vDodanoRZA = true;
                    //-------------- save a new ZUS_RZA_Item
                    vZusRZAItem = new ZUS_RZA_Item(vXkop.nazwisko.ToUpper(), vXkop.imie1.ToUpper(), "P", vXkop.pESEL, rowRobRCZA.KodUbZUS, rowRobRCZA.OZ_Podst, rowRobRCZA.OZ_Ub);
                    vListZusRZAItem.Add(vZusRZAItem);
                }

                if (vDodanoRZA)
                {
                    // Month and year are passed as plain ToString text, so month 3 becomes "3",
                    // not "03".
                    vFormularzZus.TworzFormularz(vListZusRZAItem.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(),vDataDok);
                }
            }
            catch
            {
                throw;
            }

            return vDodanoRZA;
        }


        private bool UzupelnijRobRCZA(KPSlSklZUS parKpslsklzus, DSExportZus.RobRCZARow parRowRobRCZA, int parNrEwid, string parTypUmowy, string parNrUmowy, string parKodUbZus
            , string parStatusUb, DateTime parOkresOdRaportuWczytany, KPKUPiCUZUS parKpKupicuZUS, bool parRZA)
        {
            // Forwards to the full overload with the five extra flags all false and the last
            // integer argument 3, and returns that overload's result unchanged.
            return UzupelnijRobRCZA(parKpslsklzus, parRowRobRCZA, parNrEwid, parTypUmowy, parNrUmowy, parKodUbZus, parStatusUb, parOkresOdRaportuWczytany,
                parKpKupicuZUS, parRZA, false, false, false, false, false, 3);
        }
    }
}
