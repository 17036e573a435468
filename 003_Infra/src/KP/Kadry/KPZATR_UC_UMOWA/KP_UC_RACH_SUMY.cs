/*
 * Builds the sums for one bill under a KPKUPiC contract out of its stored bill component records
 * (KPUCRachSkl). The figures are the rates and amounts for KUP and tax, brutto, and the
 * contributions grouped by the codes OE, OR, OC, OW, OZ, O3, O1 and O2, plus the totals derived
 * from them. The constructor opens the database connection through Uprawnienia, fills the public
 * fields one lookup at a time and closes the connection in a finally block. The static
 * KP_UC_BRUTTO_SUMA builds one such object for each bill of a contract dated up to a given day and
 * projects the brutto of the instalments that are not yet billed.
 */
using System;
using System.Windows.Forms;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KPZATR_UC_UMOWA
{
    /// <summary>
    /// Holds the results for one bill as public nullable fields. A field stays null when the record
    /// it would be read from is missing or its branch is skipped; only the derived totals,
    /// fePlatnik and the ppk sums get a default.
    /// </summary>
    public class KP_UC_RACH_SUMY
    {
        /// <summary>
        /// stopaKUP, stopaPodatku, kup and podatek come from the component codes named on the
        /// KPSlRodzPrzy income-type record for the contract's kodPrzych. All four stay null if that
        /// record is not found.
        /// </summary>
        public decimal? stopaKUP;
        public decimal? stopaPodatku;
        public decimal? kup;
        public decimal? podatek;
        public decimal? brutto;
        public decimal? zuse;
        /// <summary>
        /// Each *Proc field holds the value of the percentage component (kodProcSklUbezp) of its
        /// group, read next to the amount component (kodSklUbezp) that fills the field without the
        /// suffix.
        /// </summary>
        public decimal? zuseProc;
        public decimal? zusr;
        public decimal? zusrProc;
        public decimal? zusc;
        public decimal? zuscProc;
        public decimal? zusw;
        public decimal? zuswProc;
        /// <summary>
        /// zus and zusProc are derived in the constructor after all groups are read, as
        /// zuse+zusr+zusc and zuseProc+zusrProc+zuscProc, with null counted as 0.
        /// </summary>
        public decimal? zus;
        public decimal? zusProc;
        public decimal? uz;
        public decimal? uzProc;
        public decimal? uzOdlicz;
        public decimal? uzOdliczProc;
        /// <summary>
        /// doPodatku and doWyplaty are set only when brutto is non-null and non-zero; otherwise
        /// they stay null.
        /// </summary>
        public decimal? doPodatku;
        public decimal? doWyplaty;
        /// <summary>
        /// Payer-side amounts. zusePlatnik and zusrPlatnik come from the OE and OR groups,
        /// fePlatnik from the component named by a global parameter. They are not part of zus.
        /// </summary>
        public decimal? zusePlatnik;
        public decimal? zusrPlatnik;
        public decimal? fePlatnik;
        /// <summary>
        /// zusFP and zusFGSP are always set, to the payer component of the O1 and O2 groups or to 0
        /// when it is missing or any lookup throws.
        /// </summary>
        public decimal? zusFP;
        public decimal? zusFGSP;
        /// <summary>
        /// The ppk fields start at 0 rather than null because the constructor adds to them with +=;
        /// lifted decimal addition with a null operand would keep the sum null.
        /// </summary>
        public decimal? ppk1 = 0;
        public decimal? ppk2 = 0;
        public decimal? ppk7 = 0;

        /// <summary>
        /// Estimates the full brutto of a contract as of dataObl. It sums the brutto of every bill
        /// dated on or before dataObl and adds the value of one instalment for each instalment not
        /// yet billed.
        /// </summary>
        public static decimal KP_UC_BRUTTO_SUMA(KPKUPiC umowa, DateTime dataObl, Uprawnienia upr)
        {
            // dataOd is the latest instalment date on the contract's payment pattern; it picks
            // which instalment value DajWartoscRaty returns below.
            DateTime dataOd = KPUCPlaceWzor.DajMaxDataRaty(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy);
            KPUCRachunki[] rachs = KPUCRachunki.DajRachunkiDlaUmowy(umowa.nrEwid,umowa.nrUmowy,umowa.typUmowy);
            decimal suma = 0;
            int iloscProc = 0;
            // Each bill builds a full KP_UC_RACH_SUMY, so each one opens and closes the database
            // connection and runs every component lookup of the constructor.
            foreach(KPUCRachunki rach in rachs)
            {
                if (rach.dataRachunku <= dataObl)
                {
                    // The counter goes up before brutto is read, so a bill whose brutto is null
                    // still counts as an instalment already billed, while adding nothing to suma.
                    iloscProc++;
                    KP_UC_RACH_SUMY sumy = new KP_UC_RACH_SUMY(upr, umowa, rach.nrRachunku.Value, rach.dataRachunku.Value);
                    try
                    {
                        // brutto.Value throws InvalidOperationException when brutto is null; the
                        // empty catch below swallows it and the bill adds 0.
                        suma += sumy.brutto.Value;
                    }
                    catch
                    {
                    }
                }
            }
            decimal rata = KPUCPlaceWzor.DajWartoscRaty(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataOd);
            // When dataUmowyDo has a real year (after 1900), the result is suma plus the unbilled
            // instalments times rata. For example, iloscRatUC = 12, three bills of 1000 each by
            // dataObl and rata = 1000 give 3000 + 9 × 1000 = 12000. Otherwise the result is rata
            // alone and the summed bills are ignored.
            if (umowa.dataUmowyDo.Year > 1900)
                return suma + ((decimal)(umowa.iloscRatUC - iloscProc)) * rata;
            else
                return rata;
        }
      /// <summary>
      /// Reads every figure for bill nrRachunku of the contract. dataRachunku picks the insurance
      /// record and the dated dictionary entries. The connection opened here stays open for all
      /// lookups and is closed in the finally block at the end, on every exit path.
      /// </summary>
      public KP_UC_RACH_SUMY(Uprawnienia upr, KPKUPiC umowa,int nrRachunku,DateTime dataRachunku)
      {
          upr.DajDostepBd().OtworzPolaczenie();
          try
          {

          // The income-type record supplies the component codes for the KUP and tax rates and
          // amounts. Each code is looked up on this bill separately, so a missing component leaves
          // only its own field null.
          KPSlRodzPrzy rodzPrzy = KPSlRodzPrzy.DajObiekt(umowa.kodPrzych);
          if (rodzPrzy != null)
          {
              KPUCRachSkl rachSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, rodzPrzy.sklProcKUP);
              if (rachSkl != null)
                  this.stopaKUP = rachSkl.wartosc;
              rachSkl = null;
              rachSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, rodzPrzy.sklProcPodatku);
              if (rachSkl != null)
                  this.stopaPodatku = rachSkl.wartosc;

              rachSkl = null;
              rachSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, rodzPrzy.kodSklKUP);
              if (rachSkl != null)
                  this.kup = rachSkl.wartosc;
              rachSkl = null;
              rachSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, rodzPrzy.kodSklPodatku);
              if (rachSkl != null)
                  this.podatek = rachSkl.wartosc;
          }
          // brutto comes from a dedicated sum over the bill's components rather than from a single
          // component record.
          this.brutto = KPUCRachSkl.DajSumeBruttoDlaRachunku(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku);
          // The oldest insurance record of the contract with type "P" for the bill date drives
          // every contribution group below. When none exists, the OE to O3 groups are skipped, so
          // zus and zusProc end as 0 and the contribution fields stay null.
          KPKUPiCUZUS ubezp = KPKUPiCUZUS.DajObiektNajstarszyDlaUmoway(umowa.typUmowy, umowa.nrEwid, umowa.nrUmowy,"P",dataRachunku);
          if (ubezp != null)
          {
              // Each group has two possible settings: a contract-level component record
              // (szSklUmowa) and a dictionary entry for the insurance code and status (slSklUS),
              // both found by the bill date. Each holds an insured flag (obowUbezp) and a payer
              // flag (obowPlatnik).
              KPKUPiCSklZUS szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "OE");
              KPSlSklZUS slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "OE",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  // The group is read only if at least one existing setting has a flag other than
                  // 'N'. If both settings are missing, or every existing one has both flags 'N',
                  // the group's fields stay null.
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "OE", dataRachunku);
                      // The title definition for the insurance code and group maps the flags to
                      // component codes: kodSklUbezp and kodProcSklUbezp for the insured side,
                      // kodSklPlatnik for the payer side. Without it the group is skipped.
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPrac2 = "";
                          string ubezpPracPlat = "";
                          string ubezpPracPlatProc = "";
                          // The contract-level setting takes precedence whenever it exists, even
                          // if it has both flags 'N' and only the dictionary entry passed the
                          // check above. In that case all codes become empty and nothing is read
                          // for the group.
                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }


                          // An empty code means the flag was 'N', so the insured amount and
                          // percentage are read only when the insured flag allows it.
                          if (ubezpPrac != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, ubezpPrac);
                              KPUCRachSkl uzeSkl2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, ubezpPrac2);
                              if (uzeSkl != null)
                                  this.zuse = uzeSkl.wartosc;
                              if (uzeSkl2 != null)
                                  this.zuseProc = uzeSkl2.wartosc;
                          }

                          // The payer amount is read only when the payer flag is not 'N'.
                          if (ubezpPracPlat != "")
                          {
                              KPUCRachSkl uzeSklPlatnik = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, ubezpPracPlat);
                              if(uzeSklPlatnik != null)
                                  this.zusePlatnik = uzeSklPlatnik.wartosc;
                          }
                      }
                  }
              }

              szSklUmowa = null;
              slSklUS = null;
              // The OR group repeats the OE logic with the same precedence rules and writes to
              // zusr, zusrProc and zusrPlatnik.
              szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "OR");
              slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "OR",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "OR", dataRachunku);
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPrac2 = "";
                          string ubezpPracPlat = "";
                          string ubezpPracPlatProc = "";
                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }


                          if (ubezpPrac != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, ubezpPrac);
                              KPUCRachSkl uzeSkl2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, ubezpPrac2);
                              if (uzeSkl != null)
                                  this.zusr = uzeSkl.wartosc;
                              if (uzeSkl2 != null)
                                  this.zusrProc = uzeSkl2.wartosc;
                          }

                          if (ubezpPracPlat != "")
                          {
                              KPUCRachSkl uzeSklPlatnik = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, ubezpPracPlat);
                              if (uzeSklPlatnik != null)
                                  this.zusrPlatnik = uzeSklPlatnik.wartosc;
                          }
                      }
                  }
              }

              szSklUmowa = null;
              slSklUS = null;
              // The OC group reads only the insured amount and percentage into zusc and zuscProc;
              // no payer component is read for it.
              szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "OC");
              slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "OC",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "OC", dataRachunku);
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPrac2 = "";
                          string ubezpPracPlat = "";
                          string ubezpPracPlatProc = "";
                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }


                          if (ubezpPrac != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku,ubezpPrac);
                              KPUCRachSkl uzeSkl2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, ubezpPrac2);
                              if (uzeSkl != null)
                                  this.zusc = uzeSkl.wartosc;
                              if (uzeSkl2 != null)
                                  this.zuscProc = uzeSkl2.wartosc;
                          }
                      }
                  }
              }

              szSklUmowa = null;
              slSklUS = null;

              // The OW group reads only the payer-side code, and stores that amount in zusw rather
              // than in a *Platnik field.
              szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "OW");
              slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "OW",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "OW", dataRachunku);
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPracPlat = "";

                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                          }


                          if (ubezpPracPlat != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku,ubezpPracPlat);
                              if (uzeSkl != null)
                                  this.zusw = uzeSkl.wartosc;
                          }
                      }
                  }
              }

              szSklUmowa = null;
              slSklUS = null;

              // The OZ group fills uz and uzProc from the insured-side codes.
              szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "OZ");
              slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "OZ",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "OZ",dataRachunku);
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPrac2 = "";
                          string ubezpPracPlat = "";
                          string ubezpPracPlatProc = "";
                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }


                          if (ubezpPrac != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku,ubezpPrac);
                              KPUCRachSkl uzeSkl2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, ubezpPrac2);
                              if (uzeSkl != null)
                                  this.uz = uzeSkl.wartosc;
                              if (uzeSkl2 != null)
                                  this.uzProc = uzeSkl2.wartosc;
                          }
                      }
                  }
              }

              szSklUmowa = null;
              slSklUS = null;

              // The O3 group fills uzOdlicz and uzOdliczProc from the insured-side codes; neither
              // takes part in the totals below.
              szSklUmowa = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "O3");
              slSklUS = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "O3",dataRachunku);
              if (szSklUmowa != null || slSklUS != null)
              {
                  if ((szSklUmowa != null && !(szSklUmowa.obowUbezp.Value == 'N' && szSklUmowa.obowPlatnik.Value == 'N'))
                      || (slSklUS != null && !(slSklUS.obowUbezp.Value == 'N' && slSklUS.obowPlatnik.Value == 'N')))
                  {
                      //jest rekord skladowej
                      KPSlTytUZUSDef tytUZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "O3",dataRachunku);
                      if (tytUZUS != null)
                      {
                          string ubezpPrac = "";
                          string ubezpPrac2 = "";
                          string ubezpPracPlat = "";
                          string ubezpPracPlatProc = "";
                          if (szSklUmowa != null)
                          {
                              ubezpPrac = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = szSklUmowa.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = szSklUmowa.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }
                          else
                          {
                              ubezpPrac = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodSklUbezp : "";
                              ubezpPracPlat = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodSklPlatnik : "";
                              ubezpPrac2 = slSklUS.obowUbezp.Value != 'N' ? tytUZUS.kodProcSklUbezp : "";
                              ubezpPracPlatProc = slSklUS.obowPlatnik.Value != 'N' ? tytUZUS.kodProcSklPlatnik : "";
                          }


                          if (ubezpPrac != "")
                          {
                              KPUCRachSkl uzeSkl = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, ubezpPrac);
                              KPUCRachSkl uzeSkl2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, ubezpPrac2);
                              if (uzeSkl != null)
                                  this.uzOdlicz = uzeSkl.wartosc;
                              if (uzeSkl2 != null)
                                  this.uzOdliczProc = uzeSkl2.wartosc;
                          }
                      }
                  }
              }
          }

          // For example, zuse = 97.60, zusr = 15.00 and zusc = 24.50 give zus = 137.10; zusw and
          // the payer amounts are left out.
          this.zus = (this.zuse == null ? 0 : this.zuse.Value) + (this.zusr == null ? 0 : this.zusr.Value) + (this.zusc == null ? 0 : this.zusc.Value);
          this.zusProc = (this.zuseProc == null ? 0 : this.zuseProc.Value) + (this.zusrProc == null ? 0 : this.zusrProc.Value) + (this.zuscProc == null ? 0 : this.zuscProc.Value);
          // With brutto = 1000, zus = 137.10 and kup = 172.58, doPodatku = 1000 − 309.68 = 690.32.
          if (this.brutto != null && this.brutto != 0)
              this.doPodatku = this.brutto - ((this.zus == null ? 0 : this.zus.Value) + (this.kup == null ? 0 : this.kup.Value));
          // With uz = 77.66 and podatek = 83, doWyplaty = 1000 − (137.10 + 77.66 + 83) = 702.24.
          // uzOdlicz is not subtracted.
          if (this.brutto != null && this.brutto != 0)
              this.doWyplaty = this.brutto - ((this.zus == null ? 0 : this.zus.Value) + (this.uz == null ? 0 : this.uz.Value) + (this.podatek == null ? 0 : this.podatek.Value));
          // fePlatnik defaults to 0 and keeps it unless the global parameter names a component
          // present on this bill.
          fePlatnik = 0;

          // The component code for fePlatnik comes from global parameter GFKZUSFEP; a null or
          // empty value skips the lookup.
          string d = KPParGlob.DajWartosc(0, "GFKZUSFEP");
          if (d != null && d.Length > 0)
          {
              KPUCRachSkl rachSklFEP = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy,nrRachunku, d);
              if (rachSklFEP != null)
                  this.fePlatnik = rachSklFEP.wartosc;
          }
          try
          {
              // For O1 the payer code is chosen in sequence: the dictionary entry sets it if its
              // payer flag is not 'N', then an existing contract-level record overrides it either
              // way, setting the code or clearing it to empty.
              KPKUPiCSklZUS rachSklZUSF = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "O1");
              KPSlSklZUS slSklZUSF = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "O1", dataRachunku);
              KPSlTytUZUSDef tytZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "O1", dataRachunku);
              string kodSklZUSF = "";
              if (slSklZUSF != null && slSklZUSF.obowPlatnik.Value != 'N')
                  kodSklZUSF = tytZUS.kodSklPlatnik;
              if (rachSklZUSF != null && rachSklZUSF.obowPlatnik.Value != 'N')
                  kodSklZUSF = tytZUS.kodSklPlatnik;
              if (rachSklZUSF != null && rachSklZUSF.obowPlatnik.Value == 'N')
                  kodSklZUSF = "";
              // With an empty code the lookup is still made; when it returns null, zusFP is 0.
              KPUCRachSkl rachSklFP = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, kodSklZUSF);
              if (rachSklFP != null)
                  this.zusFP = rachSklFP.wartosc.Value;
              else
                  this.zusFP = 0;
          }
          catch
          {
              this.zusFP = 0;
          }
          try
          {
              // The O2 group follows the same precedence as O1 and writes zusFGSP, with the same
              // fallback to 0.
              KPKUPiCSklZUS rachSklZUSF = KPKUPiCSklZUS.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunku, "O2");
              KPSlSklZUS slSklZUSF = KPSlSklZUS.DajObiektDataZmianyMax(ubezp.kodUbZUS, ubezp.statusUb, "O2", dataRachunku);
              KPSlTytUZUSDef tytZUS = KPSlTytUZUSDef.DajObiektDoDaty(ubezp.kodUbZUS, "O2", dataRachunku);
              string kodSklZUSF = "";
              if (slSklZUSF != null && slSklZUSF.obowPlatnik.Value != 'N')
                  kodSklZUSF = tytZUS.kodSklPlatnik;
              if (rachSklZUSF != null && rachSklZUSF.obowPlatnik.Value != 'N')
                  kodSklZUSF = tytZUS.kodSklPlatnik;
              if (rachSklZUSF != null && rachSklZUSF.obowPlatnik.Value == 'N')
                  kodSklZUSF = "";
              KPUCRachSkl rachSklFGSP = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, kodSklZUSF);
              if (rachSklFGSP != null)
                  this.zusFGSP = rachSklFGSP.wartosc.Value;
              else
                  this.zusFGSP = 0;
          }
          catch
          {
              this.zusFGSP = 0;
          }
          // ppk1 adds components S3PPK2 and S3PPK4, ppk2 adds S3PPK1 and S3PPK3, and ppk7 takes
          // S7PPK; a missing component or a null value adds nothing.
          try
          {
              KPUCRachSkl rachSklS3PPK2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, "S3PPK2");
              if (rachSklS3PPK2!=null && rachSklS3PPK2.wartosc != null)
                  this.ppk1 += rachSklS3PPK2.wartosc;

              rachSklS3PPK2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, "S3PPK4");
              if (rachSklS3PPK2 != null && rachSklS3PPK2.wartosc != null)
                  this.ppk1 += rachSklS3PPK2.wartosc;

              rachSklS3PPK2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, "S3PPK1");
              if (rachSklS3PPK2 != null && rachSklS3PPK2.wartosc != null)
                  this.ppk2 += rachSklS3PPK2.wartosc;

              rachSklS3PPK2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, "S3PPK3");
              if (rachSklS3PPK2 != null && rachSklS3PPK2.wartosc != null)
                  this.ppk2 += rachSklS3PPK2.wartosc;

              rachSklS3PPK2 = KPUCRachSkl.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, nrRachunku, "S7PPK");
              if (rachSklS3PPK2 != null && rachSklS3PPK2.wartosc != null)
                  this.ppk7 += rachSklS3PPK2.wartosc;
          }
          catch
          {
          }
          }
          finally
          {
              // Closes the connection opened at the start of the constructor, also when an
              // exception leaves the try block.
              upr.DajDostepBd().ZamknijPolaczenie();
          }
      }
    }
}
