/*
 * Generates the social-insurance contribution items of one employee contract on one payroll list
 * for one month. It first keeps only the employee's insurance periods that overlap the month. For
 * each of those periods it turns the contract's own contribution settings into list items through
 * Daj_SklWe_ZUS and DopiszAutoLP. It then adds items from the contribution dictionary that those
 * settings do not cover. When pUbezpPodstDodat is 'D', payer items are also written, and in the
 * dictionary pass their value is a count of insured days that can be summed across periods.
 */
namespace Infra.KP.ListaPlac {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Infra.KP.Slowniki;
    using Narzedzia;
    using Infra.XInfra.XKP;
    using System.Linq.Expressions;
    using System.Xml.Linq;
    using System.Windows.Forms;
    using Infra.KP.Dziedzinowa;
    using Infra.Bezpieczenstwo;
    using NFK;

    public partial class CntrlListaPlac {
        /// <summary>
        /// pRejestr, pOkres, pRok, pMiesiac and pNrListy select the payroll list, and pNrEwid,
        /// pTypUmowy and pNrUmowy select the contract. pUbezpPodstDodat chooses which insurance
        /// rows are read and turns on payer items when it is 'D'. pWymusGenerowanie keeps the first
        /// insurance row even when that row does not cover the month.
        /// </summary>
        void KPLPEtap10_Ubezp(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy, string pNrUmowy,
            char pUbezpPodstDodat, bool pWymusGenerowanie) {
            // The list month runs from pDataOd, its first day, to pDataDo, its last day with no
            // time part.
            DateTime pDataOd = new DateTime(pRok, pMiesiac, 1);
            // Adding one month and taking away one day gives the month end, so for February 2024
            // pDataDo becomes 2024-02-29. Later steps compare this date with period ends and use
            // its Day as a limit on day counts.
            DateTime pDataDo = new DateTime(new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1).AddSeconds(0).Year,
                                            new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1).AddSeconds(0).Month,
                                            new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1).AddSeconds(0).Day);

            // The list must have a payout date, since .Value on a null DateTime? throws
            // InvalidOperationException.
            DateTime dwypl = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy).dataWyplaty.Value;
            DateTime dataWyplaty = new DateTime(dwypl.Year, dwypl.Month, 1);

            // This is the last day of the payout month, not the list month; it is the date used to
            // read rates in Daj_SklWe_ZUS and to pick dictionary rows.
            DateTime dataDoWyplat = new DateTime(dwypl.Year, dwypl.Month, 1).AddMonths(1).AddDays(-1).AddSeconds(0);

            char typUmowy = pTypUmowy;
            KPKHP khp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowy, pDataDo);
            // upc supplies podstDodat, which is written into every item this method creates.
            KPKUPiC upc = KPKUPiC.DajObiekt(pTypUmowy, pNrEwid, pNrUmowy);

            // indeksk is stored on every item created below.
            int indeksk = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowy);
            
            XKOP ko = XKOP.DajObiekt("XKP", pNrEwid);
            // A person counts as a retiree when the 55th birthday (plec "K") or the 60th birthday
            // (plec "M") falls before the first day of the list month; any other plec value gives
            // false.
            bool czyEmeryt = ko.plec == "K" && ko.dataUrodz.AddYears(55) < pDataOd
                                        ||
                             ko.plec == "M" && ko.dataUrodz.AddYears(60) < pDataOd;

            DataTable dtP = KPKUPiCUZUS.DajWierszeNrEwidUbPodstDodat(pTypUmowy, pNrEwid, pNrUmowy, pUbezpPodstDodat, pWymusGenerowanie);

            // The loop reads the copy and marks rows of dtP with Delete. Delete only flags a row,
            // so the row indexes of both tables stay aligned until AcceptChanges removes the
            // flagged rows.
            DataTable dtP2 = dtP.Copy();
            for (int i = dtP2.Rows.Count - 1; i >= 0; i--) {
                DataRow r = dtP2.Rows[i];
                // A row is dropped when its break flag is not "0", when it ends before the month
                // starts, or when it starts after the month ends. With pWymusGenerowanie set, row
                // 0 is kept even then.
                if (r["UbezpieczPrzerwa"].ToString() != "0" || (r["OkresDo"] != DBNull.Value &&
                                                                pDataOd > ((DateTime)r["OkresDo"])) || (DateTime)r["OkresOd"] > pDataDo) {
                    if (i == 0 && pWymusGenerowanie) {
                    } else {
                        dtP.Rows[i].Delete();
                    }
                }
            }
            dtP.AcceptChanges();

            // Only for 'P' does an empty result write a warning to the list report; in every case
            // the period loop below then does nothing.
            if (dtP.Rows.Count == 0 && pUbezpPodstDodat == 'P') {
                KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, Raporty.klWarningi, "Brak okresu ubezpieczenia lub okres przeterm.", pNrEwid, 0);
            }

            for (int n = 0; n < dtP.Rows.Count; n++) {
                // wyp is read again for each period and supplies the payout year and month written
                // into every item.
                KPWyplatyRejestr wyp = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
                DataRow r = dtP.Rows[n];

                // These are the contribution settings of the contract for this period's insurance
                // code, read from the period start.
                DataTable dtUl = KPKUPiCSklZUS.DajWiersze(pNrEwid, pTypUmowy, pNrUmowy, r["KodUbZUS"].ToString(), (DateTime)r["OkresOd"]);

                for (int i = dtUl.Rows.Count - 1; i >= 0; i--) { //usuwanie dublujacych sie rodzajow skladek -pierwsza jest aktualna wg LP
                    // Each row is compared only with the row just before it. When both share
                    // TypSkladki and the later row's DataZmiany is not earlier, the earlier row is
                    // removed, and the later row, now at i-1, is compared again on the next pass.
                    // A run of one type therefore shrinks to its last row: A(2019), A(2021), B
                    // becomes A(2021), B.
                    if (i > 0 && dtUl.Rows[i]["TypSkladki"].ToString() == dtUl.Rows[i - 1]["TypSkladki"].ToString() && ((DateTime)dtUl.Rows[i]["DataZmiany"]) >= ((DateTime)dtUl.Rows[i - 1]["DataZmiany"])) {
                        DataRow rr = dtUl.Rows[i - 1];
                        dtUl.Rows.Remove(rr);
                    }
                }

                for (int i = dtUl.Rows.Count - 1; i >= 0; i--) {
                    DataRow rs = dtUl.Rows[i];
                    string skladNaPracowniku = null;
                    string skladNaPlatniku = null;
                    string skladNaDodatkowe = null;
                    decimal procWynagr = 0;
                    decimal procDodatkowe = 0;
                    // A row where neither the payer nor the insured person is obliged produces no
                    // item.
                    if (rs["ObowPlatnik"].ToString() != "N" || rs["ObowUbezp"].ToString() != "N") {
                        // Daj_SklWe_ZUS returns item codes for the employee, additional and payer
                        // parts together with the two percentages; a code left null means that
                        // item is not written.
                        Daj_SklWe_ZUS(rs["KodUbZUS"].ToString(), rs["TypSkladki"].ToString(), rs["ObowPlatnik"].ToString() != "N", rs["ObowUbezp"].ToString() != "N",
                                      dataDoWyplat, out skladNaPracowniku, out skladNaDodatkowe, out skladNaPlatniku, out procWynagr, out procDodatkowe);
                        if (procDodatkowe > 0 && skladNaDodatkowe != null) {
                            // Every item in this pass gets the next id after the highest one
                            // already on the list, so the maximum is read again before each write.
                            int idlp = KPWyplatySkladniki.DajMaxIdPozycjiLP(pOkres, pRejestr, pRok, pMiesiac, pNrListy) + 1;
                            var cvar = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, (int)idlp, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                              skladNaDodatkowe,"", procDodatkowe, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, indeksk, //UA zwykle
                                                              upr.Login, DateTime.Now);                             
                            cvar.DopiszAutoLP();
                        }
                        // The employee item is skipped when its code equals the additional code,
                        // so that code is not written twice.
                        if (procWynagr > 0 && skladNaPracowniku != null && skladNaPracowniku != skladNaDodatkowe) {
                            // A retiree gets no employee item for types O1 and O2 unless both the
                            // list year and the payout year are before 2020.
                            if ((pRok < 2020 && wyp.dataWyplaty.Value.Year < 2020) || !((rs["TypSkladki"].ToString() == "O1" || rs["TypSkladki"].ToString() == "O2") && czyEmeryt)) { //emeryt skl.zdr.pobierana tylko na dodat.
                                int idlp = KPWyplatySkladniki.DajMaxIdPozycjiLP(pOkres, pRejestr, pRok, pMiesiac, pNrListy) + 1;
                                var cvar = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, (int)idlp, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                                  skladNaPracowniku, "", procWynagr, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, indeksk, //UA zwykle
                                                                  upr.Login, DateTime.Now);                                   
                                cvar.DopiszAutoLP();
                            }
                        }
                        if (pUbezpPodstDodat == 'D' && skladNaPlatniku != null) { //dodajemy róznice do składki na PLatniku
                            int idlp = KPWyplatySkladniki.DajMaxIdPozycjiLP(pOkres, pRejestr, pRok, pMiesiac, pNrListy) + 1;
                            // In this pass the payer item takes procWynagr as its value.
                            var cvar2 = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, (int)idlp, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                               skladNaPlatniku, "", procWynagr, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0,
                                                               indeksk, upr.Login, DateTime.Now);
                            cvar2.DopiszAutoLP();
                        }
                    }
                }

                // These are dictionary contributions for this insurance code and the first
                // character of StatusUb, valid at the end of the payout month.
                DataTable dsSlSklZUS = KPSlSklZUS.DajTabele(r["KodUbZUS"].ToString(), r["StatusUb"].ToString()[0], dataDoWyplat);
                for (int i = dsSlSklZUS.Rows.Count - 1; i >= 0; i--) {
                    DataRow r2 = dsSlSklZUS.Rows[i];
                    if (r2["ObowUbezp"].ToString() == "N" && r2["ObowPlatnik"].ToString() == "N") {
                        dsSlSklZUS.Rows.Remove(r2); //usuwamy składki bez obow. ub.
                    }
                }
                // Dictionary rows whose KodUbZUS and TypSkladki already appear among the
                // deduplicated contract settings are removed, so only contributions the settings
                // lack reach the next loop.
                for (int i = dsSlSklZUS.Rows.Count - 1; i >= 0; i--) {
                    DataRow r2 = dsSlSklZUS.Rows[i];
                    bool isIs = false;
                    for (int ij = 0; ij < dtUl.Rows.Count; ij++) {
                        if (r2["KodUbZUS"].ToString() == dtUl.Rows[ij]["KodUbZUS"].ToString() && r2["TypSkladki"].ToString() == dtUl.Rows[ij]["TypSkladki"].ToString()) {
                            isIs = true; //taka składka juz na liscie;
                        }
                    }
                    if (isIs) dsSlSklZUS.Rows.Remove(r2);
                }

                // wyp4 holds the last payer item written or updated for this period and is used to
                // skip repeats with the same day count.
                KPWyplatySkladniki wyp4 = null;
                for (int i = dsSlSklZUS.Rows.Count - 1; i >= 0; i--) {
                    DataRow r2 = dsSlSklZUS.Rows[i];
                    string skladNaPracowniku = null;
                    string skladNaPlatniku = null;
                    string skladNaDodatkowe = null;
                    decimal procWynagr = 0;
                    decimal procDodatkowe = 0;
                    if (r2["ObowPlatnik"].ToString() != "N" || r2["ObowUbezp"].ToString() != "N") {
                        Daj_SklWe_ZUS(r2["KodUbZUS"].ToString(), r2["TypSkladki"].ToString(), r2["ObowPlatnik"].ToString() != "N", r2["ObowUbezp"].ToString() != "N",
                                      dataDoWyplat, out skladNaPracowniku, out skladNaDodatkowe, out skladNaPlatniku, out procWynagr, out procDodatkowe);
                        if (procDodatkowe > 0 && skladNaDodatkowe != null) {
                            // Items in this pass get id 0 and are written only when the contract
                            // has no item with that code on the list yet.
                            if (!KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowy, skladNaDodatkowe)) {
                                var cvar2 = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, 0, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                                   skladNaDodatkowe,"", procDodatkowe, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, indeksk, //skl dla NFZ i inne na nałożonej umowie
                                                                  upr.Login, DateTime.Now); 
                                cvar2.DopiszAutoLP();
                            }
                        }
                        // A null skladNaDodatkowe still lets the employee item through here,
                        // as in the first pass.
                        if (procWynagr > 0 && skladNaPracowniku != null && skladNaPracowniku != skladNaDodatkowe) {
                            // Unlike the first pass, no retiree or year check applies here.
                            if (!KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowy, skladNaPracowniku)) {
                                var cvar2 = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, 0, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                                   skladNaPracowniku, "", procWynagr, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, indeksk, //skl dla NFZ i inne na nałożonej umowie
                                                                  upr.Login, DateTime.Now); 
                                cvar2.DopiszAutoLP();
                            }
                        }

                        if (pUbezpPodstDodat == 'D' && skladNaPlatniku != null) { //dodajemy róznice do składki na PLatniku
                            decimal wartoscDo;
                            // The payer value is the number of days the insurance period overlaps
                            // the month, counted from the later start to the earlier end; an open
                            // period end counts as the month end. For example, a period from the
                            // 10th with no end, in a 30-day month, gives 30 - 10 + 1 = 21.
                            DateTime d1 = pDataOd > (DateTime)r["OkresOd"] ? pDataOd : (DateTime)r["OkresOd"];
                            DateTime d2 = r["OkresDo"] == DBNull.Value || pDataDo < (DateTime)r["OkresDo"] ? pDataDo : (DateTime)r["OkresDo"];
                            wartoscDo = (decimal)(d2.Subtract(d1).Days + 1);
                            // A negative count skips to the next dictionary row.
                            if (wartoscDo < 0) continue;
                            
                            if (!KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowy, skladNaPlatniku)) {
                                var cvar2 = new KPWyplatySkladniki(pOkres, (char)pRejestr, (int)pRok, (int)pMiesiac, (int)pNrListy, 0, (int)pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, upc.podstDodat,  //umowa nakladajaca podstawe
                                                                   skladNaPlatniku, "", wartoscDo, null, null, (DateTime?)null, (DateTime?)null, wyp.dataWyplaty.Value.Year, wyp.dataWyplaty.Value.Month, 0, null, 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, indeksk, //UA zwykle
                                                                  upr.Login, DateTime.Now);
                                cvar2.DopiszAutoLP();
                                wyp4 = cvar2;
                            } else {
                                // When the count matches the item last handled for this period,
                                // nothing is added.
                                if (wyp4 != null && wyp4.wartoscLP.Value == wartoscDo) { continue; } // odcięte dni umowy się nie zmieniają

                                KPWyplatySkladniki wyp5 = KPWyplatySkladniki.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy, "", pNrEwid, pNrUmowy, skladNaPlatniku);
                                if (wyp5 != null) {
                                    // A different count is added to the stored one, so 10 stored
                                    // days plus a new 15 gives 25.
                                    if (wyp5.wartoscLP.Value != wartoscDo) { // trzeba zumowac składki (rożne seriie umowy)
                                        wyp5.wartoscLP = wyp5.wartoscLP + wartoscDo;
                                        // The sum is saved only while it does not exceed the
                                        // number of days in the month. Otherwise the new total
                                        // stays only on the object in memory, and the stored item
                                        // keeps its old value.
                                        if (wyp5.wartoscLP.Value <= pDataDo.Day) {  // nie możemy nadpisywać odciętej wartości
                                            // modyfikacja składki
                                            wyp5.Modyfikuj();
                                            wyp4 = wyp5;
                                            // After saving, wyp4 keeps this period's own count
                                            // rather than the sum, so the check above compares
                                            // later counts with it; in the example its wartoscLP
                                            // becomes 15.
                                            wyp4.wartoscLP = wartoscDo;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
       
    }
}
