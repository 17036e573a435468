/*
 * Builds three kinds of ZUS forms from the export dataset ds: ZWUA forms for selected people, ZCNA
 * family-member forms, and one RPA report of amounts split by the year each wage component belongs
 * to. The ZWUA and ZCNA methods walk the selected rows of ds.RetListaOsob and load each person's
 * record and identity document. They pass each filled item to the form class's TworzFormularz,
 * then record the submission through KPZUSDOK_Zglosz. Both pre-increment the shared nrKolejny
 * field for every form they write, so form numbers follow call order across methods. The RPA
 * method runs the RCA preparation first, then sums payroll components into ds.RobRPA and turns
 * those rows into one item per worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Formy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.FormularzeZUS_2_10;
using Infra.KP.FormularzeZUS_2_2;
using Infra.Bazy;
using Infra.KP.FormularzeZUS_2_1;

namespace Infra.KP.ExportZUS {
    internal partial class CntrlExpZus {

        /// <summary>
        /// Writes a separate ZWUA form for each selected row. When parCelDokumentu is "2",
        /// TworzFormularz gets false then true as its two flags; any other value gives true then
        /// false. typUmowy is passed through unchanged.
        /// </summary>
        private void KPEkspZUS_Form_ZWUA(DateTime parDataDok, string parCelDokumentu, char typUmowy) {

			try {
			

				FormularzeZUS_2_10.ZUS_ZWUA zus_zwua = null;
				FormularzeZUS_2_10.ZUS_ZWUA_Item zus_zwua_item = null;
				XInfra.XKP.XKOP kop = null;
				XKOPDokId kopDok = null;
                // Both branches below assign the same "100", so every item gets "100" whatever the
                // row's type and status.
                string rodzAsyst = "100";
                DateTime okresDo = DateTime.Now;
	            DateTime? dataZakon = null;
                // These four values are never changed, so each item gets empty strings for those
                // fields.
                string zustyptytulu = "";
                string zusipropagandowa = "";
                string zusamateur = "";
                string zuskodpracy = "" ;
				foreach (DSExportZus.RetListaOsobRow row in ds.RetListaOsob) {

                    // Rows left unselected in the list produce no form and no registration.
                    if (row.Zaznaczenie == false) {
                        continue;
                    }
					kop = XKOP.DajObiekt("XKP", row.NrEwid);
					kopDok = DajDokument(row.NrEwid, "XKP"); 
										
					//Czy praktykant, nauczyciel akademicki lub asystent stażysta
					if (row.TypUmowy == "1" && row.StatusUb == "P") rodzAsyst = "100"; //Praktykant
					else if (row.TypUmowy == "1" && row.StatusUb == "U") rodzAsyst = "100";		//Nauczyciel akademicki

					// If both dates are null okresDo starts from DateTime.Now for each
					// person, and then shifts one more day.
					okresDo = DateTime.Now;
					// OkresDo wins over DataZakoncz; DataZakoncz is used only when OkresDo is
					// null.
					if (!row.IsOkresDoNull() || !row.IsDataZakonczNull())
						okresDo = (row.IsOkresDoNull()?row.DataZakoncz:row.OkresDo);
					// The item gets the day after the chosen date, so an end on the 31st of a
					// month is sent as the 1st of the next month.
					okresDo = okresDo.AddDays(1);
	                    

					// dataZakon is reset per person, so a row with no end date passes no
					// date.
					dataZakon = null;
					if( row.IsDataZakonczNull() == false ) {
						dataZakon = row.DataZakoncz;
					}

					zus_zwua = new FormularzeZUS_2_10.ZUS_ZWUA();					
					zus_zwua_item = new FormularzeZUS_2_10.ZUS_ZWUA_Item
						(
							kop.pESEL, kop.nIP, kopDok.typDokum, kopDok.nrDokum, kop.nazwisko.ToUpper(), kop.imie1.ToUpper(), kop.dataUrodz
							, row.KodUbZUS, okresDo, rodzAsyst, dataZakon, zustyptytulu, zusipropagandowa, zusamateur, zuskodpracy
						);

					// Pre-increment means that if nrKolejny is 4 on entry, this form gets 5 and
					// the field keeps 5 for the next form.
					zus_zwua.TworzFormularz(zus_zwua_item, row.NrEwid.ToString(), (parCelDokumentu != "2") , (parCelDokumentu == "2"), (++nrKolejny), parDataDok, typUmowy);
				    // Family-member number 0 is passed because ZWUA concerns the person on the
				    // row, not a relative.
				    KPZUSDOK_Zglosz("ZWUA", row.NrEwid, 0, parDataDok, kop);

				}

			} catch(Exception) {
				throw;
			} 

        }

		/// <summary>
		/// Returns false when the RCA preparation fails or when no worker ends with a nonzero
		/// amount; otherwise writes the RPA form and returns true.
		/// </summary>
		private bool KPEkspZUS_Form_RPA(int vMcRaportu, int vRokRaportu, string vNrRaportu, DateTime vDataDok, string kodZusUMZAK) {

			// Anonymous types are read-only, so each code array below is changed by building a
			// whole new instance that copies the other two arrays.
			var skl = new {
				sklZusEr =  new string[]{},
				sklZusCw = new string[]{},
				sklZusCh = new string[]{}
			};
			var listaRPA  = new List<FormularzeZUS_2_2.ZUS_RCA_Item>();
			var listaRPA1 = new List<FormularzeZUS_2_1.ZUS_RCA_Item>();
			var listaRPA2 = new List<FormularzeZUS_2_10.ZUS_RCA_Item>();
			// The three lists receive RCA items in three form versions; here they are used only to
			// look up kodTytuluUb_B_P1 per worker.
			if( ! PrzygotujDaneRCA_WypelnijRobRCZA(vMcRaportu, vRokRaportu, kodZusUMZAK, listaRPA1, listaRPA, listaRPA2) ) {
				return false;
			}
			// An empty parameter leaves its code array empty, so no component matches it and the
			// matching sums below stay 0.
			var skladnikERMain = KPParGlob.DajWartosc(0, "GFKZUSER");
			var skladnikCWMain = KPParGlob.DajWartosc(0, "GFKZUSCW");
			var skladnikCHMain = KPParGlob.DajWartosc(0, "GFKZUSCH");
			skl = new {
				sklZusEr =  new string[]{},
				sklZusCw = new string[]{},
				sklZusCh = new string[]{}
			};
			if(!string.IsNullOrEmpty(skladnikERMain)) {
				skl = new {
					sklZusEr = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skladnikERMain),
					sklZusCw = skl.sklZusCw,
					sklZusCh = skl.sklZusCh
				};
			}
			if(!string.IsNullOrEmpty(skladnikCWMain)) {
				skl = new {
					sklZusEr = skl.sklZusEr,
					sklZusCw = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skladnikCWMain),
					sklZusCh = skl.sklZusCh
				};
			}
			if(!string.IsNullOrEmpty(skladnikCHMain)) {
				skl = new {
					sklZusEr = skl.sklZusEr,
					sklZusCw = skl.sklZusCw,
					sklZusCh = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skladnikCHMain)
				};
			}
			
				// Cleared first so register rows from an earlier call are not counted twice.
				ds.KPWyplatyRejestr.Clear();
				KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('P', new  Infra.Typy.RokMiesiac(@vRokRaportu, @vMcRaportu), ds.KPWyplatyRejestr);
			
				var skladnikiWyplat = new List<KPWyplatySkladniki>();
				foreach( DSExportZus.KPWyplatyRejestrRow rowPlacRej in ds.KPWyplatyRejestr) {
					KPWyplatySkladniki[] skladnikiWyplatRejestru;
					
						// Each register's components are fetched with its OkresO, year, month,
						// first character of RejestrLP and list number, then converted row by row
						// into objects.
						skladnikiWyplatRejestru = Bazy.Narzedzia.DataTable2Obiekt(
							KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListy(
								new System.Data.DataSet(),rowPlacRej.OkresO
								, rowPlacRej.RokObrach, rowPlacRej.McObrach, rowPlacRej.RejestrLP[0], rowPlacRej.NrListy
							), (wiersz) => KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersz)
						);
					
					skladnikiWyplat.AddRange(skladnikiWyplatRejestru);
				}
				foreach( DSExportZus.RobRCZARow rowRCZA in ds.RobRCZA) {
					// Any insurance code whose first two characters are "12" adds nothing to
					// RobRPA.
					if( rowRCZA.KodUbZUS.StartsWith("12") ) {
						continue;	
					}

                    // Matching on both NrEwid and NrUm keeps each contract's components with its
                    // own RobRCZA row.
                    var skadnikiDlaPracownika = skladnikiWyplat.Where(sw => sw.NrEwid == rowRCZA.NrEwid && sw.NrUm == rowRCZA.NrUM).ToList();
                    var kwotyWgRoku = from rok in skadnikiDlaPracownika
                                      group rok by rok.RokNalezny into gr
                                      select new
                                          {
                                              RokNalezny = gr.Key,
                                              Skladniki = gr.ToArray()
                                          };
    
                    foreach (var rok in kwotyWgRoku) 
                    {
                        //dla lat innych niż rok raportu
                        if (rok.RokNalezny != vRokRaportu ) {

                            // Amounts for years other than the report year go to B, C and E
                            // according to which code array lists the component. DefaultIfEmpty(0)
                            // makes a year with no listed component add 0.
                            decimal sumaB = rok.Skladniki.Where(s => skl.sklZusEr.Contains(s.KodSkladnika)).Select(s => s.KUDoZAS).DefaultIfEmpty(0).Sum();

                            decimal sumaC = rok.Skladniki.Where(s => skl.sklZusCw.Contains(s.KodSkladnika)).Select(s => s.KUDoZAS).DefaultIfEmpty(0).Sum();

                            decimal sumaE = rok.Skladniki.Where(s => skl.sklZusCh.Contains(s.KodSkladnika)).Select(s => s.KUDoZAS).DefaultIfEmpty(0).Sum();

                            // Find-or-add keyed on year, insurance code and worker. With +=, two
                            // contracts under the same code, each with 100 for year N-1, give
                            // KwotaB 200.
                            var rpaRowLaty = ds.RobRPA.FindByRokNaleznyKodUbZUSNrEwid(rok.RokNalezny, rowRCZA.KodUbZUS, rowRCZA.NrEwid);
                            if (rpaRowLaty == null ) {
                                rpaRowLaty = ds.RobRPA.AddRobRPARow(
                                    rowRCZA.NrEwid, "", "", rowRCZA.KodUbZUS, rok.RokNalezny, 0, 0, 0, 0
                                );
                            }
                            rpaRowLaty.KwotaB +=  sumaB;
                            rpaRowLaty.KwotaC +=  sumaC;
                            rpaRowLaty.KwotaE +=  sumaE;

                        }
                    }

					// sumaD sums this worker's components due in the report year.
					decimal sumaD =
                        skadnikiDlaPracownika
                        .Where(s => s.RokNalezny == vRokRaportu)
                        .Select(s => s.KUDoZAS)
                        .DefaultIfEmpty(0)
                        .Sum();

					// Unlike B, C and E, KwotaD takes every report-year component with no code
					// filter. The row is added even when sumaD is 0; such workers are dropped
					// later by the nonzero check.
					var rpaRowD = ds.RobRPA.FindByRokNaleznyKodUbZUSNrEwid(vRokRaportu, rowRCZA.KodUbZUS, rowRCZA.NrEwid);
					if( rpaRowD == null ) {
						rpaRowD = ds.RobRPA.AddRobRPARow(
							rowRCZA.NrEwid, "", "", rowRCZA.KodUbZUS, vRokRaportu, 0, 0, 0, 0
						);
					}
					rpaRowD.KwotaD +=  sumaD;						
			
				} 
			
			var itemsWPA = new List<FormularzeZUS_2_10.ZUS_RPA_Item>();
			// Grouping only by worker merges rows that differ in insurance code into one item per
			// person.
			var rowsGroupped = from w in ds.RobRPA
			                   group w by w.NrEwid into gr
			                   select new
			                       {
			                           NrEwid = gr.Key,
			                           Dane = gr.ToArray()
			                       };
			foreach(var rowGr in rowsGroupped) {

				XKOP kop = XKOP.DajObiekt("XKP", rowGr.NrEwid);
				var kopDok = DajDokument(rowGr.NrEwid, "XKP");
				var lataB = new List<Tuple<int, decimal>>();
				var lataC = new List<Tuple<int, decimal>>();
				var lataE = new List<Tuple<int, decimal>>();
				decimal sumaD = 0;
				string nrDok, typDok;
				// Amounts for the same year from different codes are added together. Zero or null
				// amounts are skipped so they do not take one of the three year slots.
				foreach(var rowGrDane in rowGr.Dane) {
					if(rowGrDane.IsKwotaBNull() == false && rowGrDane.KwotaB != 0) {
						// A negative index means the year is not in the list yet, so a zero entry
						// is appended and then filled.
						var idx = lataB.FirstIndexOf(x => x.Item1 == rowGrDane.RokNalezny);
						if(idx < 0) {
							lataB.Add(new Tuple<int, decimal>(rowGrDane.RokNalezny, 0));
							idx = lataB.Count -1;
						}
						lataB[idx] = new Tuple<int, decimal>(rowGrDane.RokNalezny, lataB[idx].Item2 + rowGrDane.KwotaB);
					}
					if(rowGrDane.IsKwotaCNull() == false && rowGrDane.KwotaC != 0) {
						var idx = lataC.FirstIndexOf(x => x.Item1 == rowGrDane.RokNalezny);
						if(idx < 0) {
							lataC.Add(new Tuple<int, decimal>(rowGrDane.RokNalezny, 0));
							idx = lataC.Count -1;
						}
						lataC[idx] = new Tuple<int, decimal>(rowGrDane.RokNalezny, lataC[idx].Item2 + rowGrDane.KwotaC);
					}
					if(rowGrDane.IsKwotaENull() == false && rowGrDane.KwotaE != 0) {
						var idx = lataE.FirstIndexOf(x => x.Item1 == rowGrDane.RokNalezny);
						if(idx < 0) {
							lataE.Add(new Tuple<int, decimal>(rowGrDane.RokNalezny, 0));
							idx = lataE.Count -1;
						}
						lataE[idx] = new Tuple<int, decimal>(rowGrDane.RokNalezny, lataE[idx].Item2 + rowGrDane.KwotaE);
					}
					if(rowGrDane.IsKwotaDNull() == false) {
						sumaD += rowGrDane.KwotaD;
					}
				}

				#region Wyrównanie do 3 lat
				// Padding with year 0 and amount 0 guarantees indexes 0 to 2 exist for the item
				// constructor below.
				for(var i=lataB.Count; i<3; i++) {
					lataB.Add(new Tuple<int, decimal>(0,0));
				}
				for(var i=lataC.Count; i<3; i++) {
					lataC.Add(new Tuple<int, decimal>(0,0));
				}
				for(var i=lataE.Count; i<3; i++) {
					lataE.Add(new Tuple<int, decimal>(0,0));
				}
				#endregion

				#region Sortowanie wg roków
				// Descending order puts the newest year first and the padding last. Years N-1 and
				// N-3 become N-1, N-3, 0. With more than three years, only the three newest reach
				// the item.
				lataB = lataB.OrderByDescending(x => x.Item1).ToList();
				lataC = lataC.OrderByDescending(x => x.Item1).ToList();
				lataE = lataE.OrderByDescending(x => x.Item1).ToList();
				#endregion

				typDok = "D";
				nrDok = kopDok.nrDokum;
				// A non-blank PESEL is sent as type "P". Otherwise the identity document number is
				// sent as type "D".
				if(!string.IsNullOrWhiteSpace(kop.pESEL)) {
					typDok = "P";
					nrDok = kop.pESEL;
				}

				var kodTytuluUb_B_P1 = "";

				// When wersja_Kedu is above 4, the code comes from the FormularzeZUS_2_10 list.
				// Otherwise the FormularzeZUS_2_2 list is tried first and the FormularzeZUS_2_1
				// list second.
				if (wersja_Kedu > 4) 
				{
					var it =  listaRPA2.FirstOrDefault(l => l.nrEwid == rowGr.NrEwid);
					if (it != null)
						kodTytuluUb_B_P1 = it.kodTytuluUb_B_P1;
				}
				else
				{
					var it =  listaRPA.FirstOrDefault(l => l.nrEwid == rowGr.NrEwid);
					if (it != null)
						kodTytuluUb_B_P1 = it.kodTytuluUb_B_P1;
					else
					{
						var it1 =  listaRPA1.FirstOrDefault(l => l.nrEwid == rowGr.NrEwid);
						kodTytuluUb_B_P1 = it1.kodTytuluUb_B_P1;
					}
				}

				// A worker whose every amount is zero gets no item.
				if(lataB.Any(x => x.Item2 != 0) || lataC.Any(x => x.Item2 != 0) || sumaD != 0 || lataE.Any(x => x.Item2 != 0) ) {
					var item = new FormularzeZUS_2_10.ZUS_RPA_Item(
							kop.nazwisko, kop.imie1,
							typDok, nrDok,
							kodTytuluUb_B_P1,
							lataB[0].Item1, lataB[0].Item2,
							lataB[1].Item1, lataB[1].Item2,
							lataB[2].Item1, lataB[2].Item2,
							lataC[0].Item1, lataC[0].Item2,
							lataC[1].Item1, lataC[1].Item2,
							lataC[2].Item1, lataC[2].Item2,
							sumaD,
							lataE[0].Item1, lataE[0].Item2,
							lataE[1].Item1, lataE[1].Item2,
							lataE[2].Item1, lataE[2].Item2
					);
					itemsWPA.Add(item);
				}


			}
			// The form is written only when at least one item exists, and the result tells the
			// caller whether it was.
			if(itemsWPA.Count > 0) {
				FormularzeZUS_2_10.ZUS_RPA zus_rpa = new FormularzeZUS_2_10.ZUS_RPA();
				zus_rpa.TworzFormularz(itemsWPA.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(), vDataDok);
				return true;
			} else {
				return false;
			}

        }

        /// <summary>
        /// Writes one ZCNA form per selected worker, holding every selected family-member row for
        /// that worker. A single ZCNA object is reused for all workers.
        /// </summary>
        private void KPEkspZUS_Form_ZCNA(DateTime parDataDok, string parCelDokumentu) {

			try {
			

				FormularzeZUS_2_1.ZUS_ZCNA zus_zcna = new FormularzeZUS_2_1.ZUS_ZCNA();
				XInfra.XKP.XKOP kop = null;
				XKOPRodzina kopRodzina = null;
				XKOPDokId kopDok = null;
                XSlMiast miasto;
                XSlGmin gmina;
                string miastoNazwa = "";
                string gminaNazwa = "";

				foreach (DSExportZus.RetListaOsobRow row in ds.RetListaOsob) {
                    
					if (row.Zaznaczenie == false ) {
                        continue;
                    }

					List<FormularzeZUS_2_1.ZUS_ZCNA_Item> zus_zcna_listaItems = new List<FormularzeZUS_2_1.ZUS_ZCNA_Item>();
					// The filter matches all selected rows with this NrEwid, including the current
					// row, one row per family member.
					DSExportZus.RetListaOsobRow[] rows = 
						(DSExportZus.RetListaOsobRow[])ds.RetListaOsob.Select("Nrewid = '" + row.NrEwid.ToString().Trim() + "' AND ZAZNACZENIE = 'TRUE'");

					foreach (DSExportZus.RetListaOsobRow row2 in rows) {
					
						kop = XInfra.XKP.XKOP.DajObiekt("XKP", row2.NrEwid);
						kopDok = DajDokument(row2.NrEwid, "XKP");
						// LpCzR picks which family member of the worker this row describes.
						kopRodzina = XKOPRodzina.DajObiekt("XKP", row2.NrEwid, row2.LpCzR);

                        // miastoNazwa and gminaNazwa are cleared per member, so a member
                        // without another address, or whose city is not found, gets empty
                        // names.
                        miastoNazwa = "";
                        gminaNazwa = "";
                        // City and municipality names are looked up only when the member has a
                        // different address; the municipality is reached through the city's
                        // lpGmina.
                        if (kopRodzina.innyAdresZam.Value)
                        {
                            
                            miasto = XSlMiast.DajObiekt(kopRodzina.adStNrMiasta.Value);
                            if (miasto != null)
                            {
                                miastoNazwa = miasto.nMiasta;

                                gmina = XSlGmin.DajObiekt(miasto.lpGmina);
                                if (gmina != null)
                                    gminaNazwa = gmina.nGmina;                                
                            }
                        }

						// The postcode, street, house and flat fields are empty when the member
						// shares the worker's address. Any czyWspGospDom value other than 'N' is
						// sent as true.
						FormularzeZUS_2_1.ZUS_ZCNA_Item zus_zcna_item = new FormularzeZUS_2_1.ZUS_ZCNA_Item(
							kop.pESEL, kop.nIP, kopDok.typDokum, kopDok.nrDokum
							, kop.nazwisko.ToUpper(), kop.imie1.ToUpper(), kop.dataUrodz			
							, parCelDokumentu, kopRodzina.dataOdZUS.Value, kopRodzina.pesel
							, kopRodzina.nIP, kopRodzina.typDokum, kopRodzina.nrDokum, kopRodzina.nazwisko
							, kopRodzina.imie1, kopRodzina.dataUrodz.Value, kopRodzina.kodPokrew
							, kopRodzina.czyWspGospDom != 'N'
							, kopRodzina.kodStNiepelnospr.Value.ToString(), kopRodzina.innyAdresZam.Value? kopRodzina.adStKod: ""
							, gminaNazwa, miastoNazwa
							, kopRodzina.innyAdresZam.Value ? kopRodzina.adStUlica : ""
							, kopRodzina.innyAdresZam.Value ? kopRodzina.adStNrDomu : ""
							, kopRodzina.innyAdresZam.Value ? kopRodzina.adStNrMiesz : ""
							, "", ""
						);
						zus_zcna_listaItems.Add(zus_zcna_item);
						KPZUSDOK_Zglosz("ZCNA", row2.NrEwid, row2.LpCzR, parDataDok, kop);
					    // Clearing the flag makes the outer loop skip this worker's remaining
					    // rows, so each worker gets one form. The rows also stay unselected after
					    // the call.
					    row2.Zaznaczenie = false;
					}

					// The form number is taken only when the worker had at least one member item.
					if (zus_zcna_listaItems.Count > 0) 
						zus_zcna.TworzFormularz(zus_zcna_listaItems.ToArray(), ++nrKolejny, parDataDok);
				}

			} catch {
				throw;
			} 

        }
    }    
}
