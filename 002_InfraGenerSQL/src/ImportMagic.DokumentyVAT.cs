/*
 * Imports header rows from the in-memory ds_TabeleMagic tables into the FK document records of one
 * period, as part of the ImportMagic form. For each header row, Dopisz_Dokument collects matching
 * rows from the VAT, currency and item tables through ZwrocWierszeZTabeli5 and
 * ZwrocWierszeZTabeli6. It then writes a document header, its counterparty, its VAT record, a
 * currency header when a currency row exists, and one item per item row, each followed by currency
 * item records when a currency row exists. Consecutive header rows with the same key share one
 * proof number and are numbered by dokLp, and that proof's journal entries are loaded once into
 * ds_dekrety for the currency rate search. Errors on single records go through DoBledu2 into
 * plikLog; an error no inner catch handles ends the whole run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.NFK;
using Infra.XInfra;
using Infra.NFK.WprowadzanieDokumentow.ObslugaDowodow;
namespace Infra.GenerSQL
{
    public partial class ImportMagic : Form
    {
/// <summary>
/// Reads the item table named nazwaTab and the header table named by nazwaTab with every "TT"
/// replaced by "T", so "ABCTT" gives "ABCT". okres keys every read and write. czySprzedaz chooses
/// which VAT side of the header and items is filled (the Nalezny or the Naliczony fields). When it
/// is true, a header that already exists only gets its VAT fields updated.
/// </summary>
private void Dopisz_Dokument(int okres, string nazwaTab , bool czySprzedaz )
        {
            // dowod and obiekt are declared outside the try so that the outer catch can still
            // report the proof number and the kind of record being written when the failure
            // happened.
            string dowod = "";
            string obiekt = "";
            try
            {
                DataTable dt = ds_TabeleMagic.Tables[nazwaTab];
                DataTable dt_Nag = ds_TabeleMagic.Tables[nazwaTab.Replace("TT", "T")];
                DataTable dt_dek_vat = ds_TabeleMagic.Tables["DEKVAT"];
                // An empty header table skips all work, including the creation of the POBR
                // document type.
                if (dt_Nag.Rows.Count > 0)
                {
                    DataTable dtSlow = ds_TabeleMagic.Tables["KONWRDANALSYSLOW"];
                    // Translates header column 13 into sySlow further down. ToDictionary throws on
                    // a duplicate SYMBOL, and the outer catch then ends the import before any
                    // record is written.
                    Dictionary<string, string> dicKonwSlow = dtSlow.AsEnumerable().ToDictionary(r => r["SYMBOL"].ToString(), r => r["SYSLOWOBNAG"].ToString());
                    // Keyed by REJESTR column 1, which is matched against header column 1
                    // (symbRej). The value from column 3 is tested against the _RejTyp lists and
                    // "MT". A duplicate key throws here as well.
                    Dictionary<string, string> dicRejSymb = ds_TabeleMagic.Tables["REJESTR"].AsEnumerable().ToDictionary(r => r[1].ToString(), r => r[3].ToString());
                    // True where REJESTR column 7 equals "T". It is read only when czySprzedaz is
                    // false, to choose the item codes.
                    Dictionary<string, bool> dicRejNiejawne = ds_TabeleMagic.Tables["REJESTR"].AsEnumerable().ToDictionary(r => r[1].ToString(), r => r[7].ToString() == "T");

                    WierszTabeli wierszNag;
                    wierszNag = new WierszTabeli(dt_Nag.Rows[0]);
                    // Year and month come from the first header row only and are used for every
                    // row: in the lookups, in the grouping key and in every record key.
                    int rok = wierszNag.ColI(5); int miesiac = wierszNag.ColI(6);

                    // _bylyDwodowe holds the previous row's grouping key and _byDwodowe the
                    // current one. Starting empty makes the first row open a new group.
                    string _bylyDwodowe = "";
                    string _byDwodowe = "";
                    // Reused across rows. It is cleared and refilled only when the grouping key
                    // changes, so every row in a group searches the same loaded entries.
                    DSFKObslugaDowodu ds_dekrety = new DSFKObslugaDowodu();
                    // Numbers documents within one proof number. It restarts at 1 for each new
                    // group and grows by one per row, whether that row is written or only updated.
                    int dokLp = 1;
                    string symbRej = "";
                    // These are comma-separated lists tested with string.Contains, which is a
                    // substring test, so a single type such as "E" matches. S and W are in both
                    // the first and second lists, and E, P, D and T are in both the first and
                    // third.
                    string _RejTyp1 = "S,W,E,P,D,T";
                    string _RejTyp2 = "S,W,Z,Y";
                    string _RejTyp3 = "E,X,U,O,P,N,M,D,T";


                    // lata1 and rr serve only the progress percentage.
                    int lata1 = dt_Nag.Rows.Count;
                    int rr = 0;

                    // The POBR document type for this period is created if missing, before any
                    // header that refers to it is written.
                    FKDokumenty dokumenty = FKDokumenty.DajObiekt(okres, "POBR");
                    if (dokumenty == null)
                    {
                        dokumenty = new FKDokumenty(okres, "POBR", "POBRANIE MAGIC", false, true, oper, DateTime.Now, oper, DateTime.Now);
                        dokumenty.Dopisz();
                    }



                    foreach (DataRow row in dt_Nag.Rows)
                    {
                        // rr is incremented after it is used, so 4 rows report 0, 25, 50 and 75,
                        // and 100 is never reported inside the loop.
                        backgroundWorkerZapiszVAT.ReportProgress((int)((double)rr++ / (double)lata1 * 100d));
                        WierszTabeli row_n = new WierszTabeli(row);

                        // The three lookups return null when nothing matches. Every later use of
                        // the first element is guarded by a null check.
                        WierszTabeli[] wiersze_dek_vat = ZwrocWierszeZTabeli5("DEKVAT", 8, 6, 5, 1, 0, row_n.ColS(1), rok.ToString(), miesiac.ToString(), row_n.ColS(3), "", false);
                        WierszTabeli[] wiersze_waluta = ZwrocWierszeZTabeli5("DEKVWAL", 1, 3, 4, 2, 0, row_n.ColS(1), rok.ToString(), miesiac.ToString(), row_n.ColS(3), "", false);
                        WierszTabeli[] wiersze_wa_fa = ZwrocWierszeZTabeli5("DEKVWAFA", 3, 1, 2, 5, 4, row_n.ColS(1), rok.ToString(), miesiac.ToString(), row_n.ColS(4), row_n.ColS(3), false);


                        List<WierszTabeli> wiersze_dekret = null;
                        try
                        {
                            // Item rows of nazwaTab are matched on header columns 1, 4 and 3 plus
                            // year and month. If the call throws (including ToList on a null
                            // result), the message is shown and wiersze_dekret stays null.
                            wiersze_dekret = ZwrocWierszeZTabeli5(dt.TableName, 1, 4, 5, 3, 2, row_n.ColS(1), rok.ToString(), miesiac.ToString(), row_n.ColS(4), row_n.ColS(3), false).ToList();
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message);
                        }
                        Dictionary<WierszTabeli, List<WierszTabeli>> dicRVTab_DVTAB = new Dictionary<WierszTabeli, List<WierszTabeli>>();

                        try { wiersze_dekret.ForEach(r_ => dicRVTab_DVTAB.Add(r_, ZwrocWierszeZTabeli5("DVTABELA", 4, 3, 2, 11, 1, r_.ColS(1), rok.ToString(), miesiac.ToString(), r_.ColS(3), r_.ColS(2), false).ToList()));
                        }
                        catch { }

                        Dictionary<WierszTabeli, List<WierszTabeli>> dicRVTab_DVWAPO = new Dictionary<WierszTabeli, List<WierszTabeli>>();

                        // Maps each item row to its DEKVWAPO rows, matched on the item's columns
                        // 1, 3, 2 and 9. A throw, such as ToList on a null lookup, stops ForEach
                        // at that item. The empty catch then leaves the later items out of the
                        // map, so they get no currency item records.
                        try { wiersze_dekret.ForEach(r_ => dicRVTab_DVWAPO.Add(r_, ZwrocWierszeZTabeli6("DEKVWAPO", 3, 1, 2, 5, 4, 0, r_.ColS(1), rok.ToString(), miesiac.ToString(), r_.ColS(3), r_.ColS(2), r_.ColS(9), false, 0, "").ToList()));
                        }
                        catch { }



                        // The key joins header column 1, year, month and column 3 with no
                        // separator. Only consecutive rows with equal keys share one dokLp
                        // sequence.
                        _byDwodowe = string.Format("{0}{1}{2}{3}", row_n.ColS(1), rok.ToString(), miesiac.ToString(), row_n.ColS(3));
                        if (_byDwodowe != _bylyDwodowe)
                        {
                            dowod = row_n.ColS(3);
                            dokLp = 1;
                            _bylyDwodowe = _byDwodowe;

                            // Clearing first keeps the entries of the previous proof out of the
                            // currency rate search. The header, its entries and its currency
                            // entries are then loaded for proof number column 3.
                            ds_dekrety.Clear();

                            FKDowNag.DajObiektDoDataTable(ds_dekrety.FKDowNag, okres, rok, miesiac, row_n.ColS(3));
                            FKDekrety.DajDekretyDowodu(okres, rok, miesiac, row_n.ColS(3), ds_dekrety);
                            FKDekretyWaluta.DajDekretyWalutaDowodu(okres, rok, miesiac, row_n.ColS(3), ds_dekrety);
                            // symbRej is taken from the group's first row. Later rows of the same
                            // group use it for every register lookup.
                            symbRej = row_n.ColS(1);
                        }

                        // For sales, a header that already exists is not written again. Only its
                        // VAT-due year, month and dates are updated, on the header VAT record and
                        // on all of its items. Then the row is skipped and dokLp moves to the
                        // next number.
                        if(czySprzedaz)                   
                        {
                            obiekt = "UZUPELNIJ VAT";
                            // Existence is checked for the exact dokLp this row would get if it
                            // were written.
                            if (FKDokNag.CzyIstnieje(okres, rok, miesiac, row_n.ColS(3), dokLp))
                            {
                                FKDokVat dokvat = FKDokVat.DajObiekt(okres, rok, miesiac, row_n.ColS(3), dokLp);
                                if (dokvat == null)
                                    plikLog.WriteLine("Brak w FKDokVat - " + row_n.ColS(3) + " lp: " + dokLp.ToString());
                                else
                                {
                                    // Year, month and date come from header columns 27, 26 and 7,
                                    // the same columns used when a new VAT record is written.
                                    dokvat.rokVatNalezny = row_n.ColI(27);
                                    dokvat.miesiacVatNalezny = row_n.ColI(26);
                                    dokvat.dataObVatNalezny = row_n.ColDDNull(7);
                                    if (wiersze_waluta != null)
                                        dokvat.dataGranicznaVatNalezny = wiersze_waluta[0].ColDDNull(58);
                                    dokvat.czyVatNalezny = true;
                                    try
                                    {
                                        dokvat.Modyfikuj();
                                    }
                                    catch (Exception exc)
                                    {
                                        string tekst = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                                        if (tekst != null)
                                            plikLog.WriteLine(tekst);
                                    }
                                    // Every item of the existing header is given the same VAT
                                    // year, month and date as dokvat. Each item failure is logged
                                    // and the loop goes on.
                                    FKDokNag fk_Nag = FKDokNag.DajObiekt(okres, rok, miesiac, row_n.ColS(3), dokLp);
                                    List<FKDokPoz> poz = FKDokPoz.DajWszystkoModyfikacja(fk_Nag);
                                    foreach (FKDokPoz pz in poz)
                                    {
                                        pz.rokVatNalezny = dokvat.rokVatNalezny;
                                        pz.miesiacVatNalezny = dokvat.miesiacVatNalezny;
                                        pz.dataObVatNalezny = dokvat.dataObVatNalezny;
                                        pz.czyVatNalezny = true;
                                        try
                                        {
                                            pz.Modyfikuj();
                                        }
                                        catch (Exception exc)
                                        {
                                            string tekst = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                                            if (tekst != null) plikLog.WriteLine(tekst);
                                        }
                                    }

                                }
                                // dokLp advances even when no FKDokVat was found, so the following
                                // rows of the group keep the numbers they would have had.
                                dokLp++;
                                continue;
                            }
                        }

                        FKDokNag dokN = new FKDokNag();
                        obiekt = "FKDOKNAG";
                        dokN.okresO = okres;
                        dokN.rok = rok;
                        dokN.mies = miesiac;
                        dokN.dowodNr = row_n.ColS(3);
                        // Post-increment: this header gets the current number and the next row
                        // gets one more. This happens before Dopisz, so a failed write still uses
                        // up the number.
                        dokN.dokLp = (dokLp++);
                        dokN.syDokumentu = "POBR";
                        dokN.dokNr = row_n.ColS(18);

                        // A symbol in header column 13 that is missing from the dictionary throws
                        // KeyNotFoundException, which the outer catch turns into the end of the
                        // run.
                        dokN.sySlow = dicKonwSlow[row_n.ColS(13)];

                        dokN.analityka = row_n.ColSZ(14, 7);
                        dokN.dokDtWys = row_n.ColDDNull(8);
                        // The dates and nrPary come from the first DEKVAT row, else from the first
                        // currency row. When neither exists, nrPary copies dokNr and the two dates
                        // are not set.
                        if (wiersze_dek_vat != null)
                        {
                            dokN.dokDtSp = wiersze_dek_vat[0].ColDDNull(3);
                            dokN.dokDtWp = wiersze_dek_vat[0].ColDDNull(4);
                            dokN.nrPary = wiersze_dek_vat[0].ColS(21);
                        }
                        else
                        {
                            if (wiersze_waluta != null)
                            {
                                dokN.dokDtSp = wiersze_waluta[0].ColDDNull(13);
                                dokN.dokDtWp = wiersze_waluta[0].ColDDNull(12);
                                dokN.nrPary = wiersze_waluta[0].ColS(18);
                            }
                            else
                            {
                                dokN.nrPary = dokN.dokNr;
                            }
                        }
                        dokN.dokDtOdprCelnej = row_n.ColDDNull(12);
                        dokN.dokTermZapl = row_n.ColDDNull(10);
                        // An empty due date in header column 10 falls back to DEKVAT column 19,
                        // then to currency column 9.
                        if (!dokN.dokTermZapl.HasValue)
                        {
                            if (wiersze_dek_vat != null) dokN.dokTermZapl = wiersze_dek_vat[0].ColDDNull(19);
                            else if (wiersze_waluta != null) dokN.dokTermZapl = wiersze_waluta[0].ColDDNull(9);
                        }
                        try
                        {
                            // Counts days from issue to due date and clamps negatives to 0. Issued
                            // on the 1st and due on the 15th gives 14, and due before issue gives
                            // 0. If either date is null, .Value throws InvalidOperationException
                            // and the catch sets 1.
                            dokN.dokIloscDniZapl = Math.Max(0, (dokN.dokTermZapl.Value - dokN.dokDtWys.Value).Days);
                        }
                        catch
                        { dokN.dokIloscDniZapl = 1; }

                        // The register type found for symbRej gives 'N' when it appears in the
                        // first list and 'Z' otherwise. A symbRej missing from REJESTR throws and
                        // ends the run.
                        if (_RejTyp1.Contains(dicRejSymb[symbRej]))


                            dokN.rozrachTran = 'N';
                        else
                            dokN.rozrachTran = 'Z';

                        dokN.dokTresc = row_n.ColS(30);
                        dokN.kluczObcy = "";
                        dokN.dokOpis = "";
                        dokN.rodzajFaktury = "";
                        dokN.jakKth = 'L';
                        dokN.dokNrFW = "";
                        dokN.bezFaktKthFW = false;
                        dokN.jakLiczycVat = 'N';
                        // True exactly when a currency row was found. The same condition gates the
                        // currency header and the currency item records below.
                        dokN.pozWaluta = wiersze_waluta != null;
                        dokN.dokKorekta = false;
                        dokN.dokKorDokNr = "";
                        dokN.czyVatWgPozycji = false;
                        dokN.dokKwotaTranKsiegiPln = 0;

                        dokN.operZaloz = "POBRANIE";
                        dokN.dataCzasZaloz = DateTime.Now;
                        dokN.oper = "POBRANIE";
                        dokN.dataCzas = DateTime.Now;
                        string tekst_;
                        // When DoBledu2 returns text, it is logged and the row is skipped. When it
                        // returns null, the code goes on to write the counterparty, VAT and items
                        // for this header.
                        try { dokN.Dopisz(); }
                        catch (Exception exc)
                        {
                            tekst_ = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                            if (tekst_ != null)
                            {
                                plikLog.WriteLine(tekst_);
                                continue;
                            }
                        }

                        // The counterparty is looked up by sySlow and analityka. A null result
                        // selects the blank-address branch below.
                        XSlKth slk = XSlKth.DajObiekt(dokN.sySlow, dokN.analityka);
                        FKDokKontrahenci fkKth = new FKDokKontrahenci();
                        obiekt = "FKDOKontrahenci";
                        fkKth.okresO = dokN.okresO;
                        fkKth.rok = dokN.rok;
                        fkKth.mies = dokN.mies;
                        fkKth.dowodNr = dokN.dowodNr;
                        fkKth.dokLp = dokN.dokLp;
                        fkKth.syKraj = row_n.ColS(16);

                        // Country comes from header column 16, else from the counterparty entry,
                        // else "PL", so it is never left empty.
                        if (fkKth.syKraj.Length == 0)
                        {
                            fkKth.syKraj = (slk != null ? slk.syKraj : "PL");
                            if (fkKth.syKraj.Length == 0) fkKth.syKraj = "PL";
                        }

                        fkKth.naSkrKth = row_n.ColS(15);
                        fkKth.nIP = row_n.ColS(17);

                        // Without a counterparty entry, the names and address stay blank and
                        // nIPKlucz copies the NIP from header column 17.
                        if (slk == null)
                        {
                            fkKth.naKth1 = "";
                            fkKth.naKth2 = "";
                            fkKth.naKth3 = "";
                            fkKth.naKth4 = "";
                            fkKth.kodPoczt = "";
                            fkKth.nrMiasta = null;
                            fkKth.nMiasta = "";
                            fkKth.ulica = "";
                            fkKth.nrDomu = "";
                            fkKth.nrLokalu = "";
                            fkKth.nIPKlucz = fkKth.nIP;
                        }
                        else
                        {
                            fkKth.naKth1 = slk.naKth1;
                            fkKth.naKth2 = slk.naKth2;
                            fkKth.naKth3 = slk.naKth3;
                            fkKth.naKth4 = slk.naKth4;
                            fkKth.kodPoczt = slk.kodPoczt;
                            // The city number and name are filled only for a positive
                            // idMiejscowosc. Otherwise the number is null and the name is empty.
                            if (slk.idMiejscowosc > 0)
                            {
                                fkKth.nrMiasta = slk.idMiejscowosc;
                                fkKth.nMiasta = XSlMiast.DajDaneMiejscowosci(fkKth.nrMiasta.Value).NazwaMiasta;
                            }
                            else
                            {
                                fkKth.nrMiasta = null;
                                fkKth.nMiasta = "";
                            }
                            fkKth.ulica = slk.ulica;
                            fkKth.nrDomu = slk.nrDomu;
                            fkKth.nrLokalu = slk.nrLokalu;
                            // The NIP from the header wins. The counterparty's NIP is used only
                            // when the header column is empty.
                            if (fkKth.nIP.Length == 0) fkKth.nIP = slk.nIP;
                            fkKth.nIPKlucz = slk.nIPKlucz;
                        }


                        fkKth.nrKonta = "";

                        // Operator and timestamps are copied from the header, so all records of
                        // one document carry the same audit values.
                        fkKth.operZaloz = dokN.operZaloz;
                        fkKth.oper = dokN.oper;
                        fkKth.dataCzasZaloz = dokN.dataCzasZaloz;
                        fkKth.dataCzas = dokN.dataCzas;
                        try
                        {
                            fkKth.Dopisz();
                        }
                        catch (Exception exc)
                        {
                            tekst_ = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                            if (tekst_ != null)
                                plikLog.WriteLine(tekst_);
                        }

                        FKDokVat dokV = new FKDokVat();
                        obiekt = "FKDOKVat";
                        dokV.okresO = dokN.okresO;
                        dokV.rok = dokN.rok;
                        dokV.mies = dokN.mies;
                        dokV.dowodNr = dokN.dowodNr;
                        dokV.dokLp = dokN.dokLp;
                        dokV.statusVat = "";
                        // True for a type in the second list and false for one in the third. A
                        // type in neither list leaves the field unset.
                        if (_RejTyp2.Contains(dicRejSymb[symbRej])) dokV.obrotKrajowy = true;
                        else
                            if (_RejTyp3.Contains(dicRejSymb[symbRej])) dokV.obrotKrajowy = false;

                        dokV.zaplacona = false;

                        // With czySprzedaz, the Nalezny fields take header columns 27, 26, 7 and
                        // currency column 58, and the Naliczony fields are zeroed. Otherwise the
                        // same columns fill the Naliczony fields and the Nalezny fields are
                        // zeroed.
                        if (czySprzedaz)
                        {
                            dokV.rokVatNalezny = row_n.ColI(27);
                            dokV.miesiacVatNalezny = row_n.ColI(26);
                            dokV.dataObVatNalezny = row_n.ColDDNull(7);
                            if (wiersze_waluta != null)
                                dokV.dataGranicznaVatNalezny = wiersze_waluta[0].ColDDNull(58);
                            dokV.czyVatNalezny = true;

                            dokV.rokVatNaliczony = 0;
                            dokV.miesiacVatNaliczony = 0;
                            dokV.czyVatNaliczony = false;
                        }
                        else
                        {
                            dokV.rokVatNalezny = 0;
                            dokV.miesiacVatNalezny = 0;
                            dokV.czyVatNalezny = false;

                            dokV.rokVatNaliczony = row_n.ColI(27);
                            dokV.miesiacVatNaliczony = row_n.ColI(26);
                            dokV.dataObVatNaliczony = row_n.ColDDNull(7);
                            if (wiersze_waluta != null)
                                dokV.dataGranicznaVatNaliczony = wiersze_waluta[0].ColDDNull(58);
                            dokV.czyVatNaliczony = true;


                        }
                        // Without a VAT row, column 1 of the currency row serves as both register
                        // symbols. If both lookups are null, column 1 of the header is used.
                        dokV.syRejestru = (wiersze_dek_vat != null ? wiersze_dek_vat[0].ColS(7) : (wiersze_waluta != null ? wiersze_waluta[0].ColS(1) : row_n.ColS(1)));
                        dokV.syRejestruVat = (wiersze_dek_vat != null ? wiersze_dek_vat[0].ColS(8) : (wiersze_waluta != null ? wiersze_waluta[0].ColS(1) : row_n.ColS(1)));
                        // This is a substring test against "MT", so it is true for the types "M"
                        // and "T".
                        if ("MT".Contains(dicRejSymb[symbRej])) dokV.tranTrojstronna = true; else dokV.tranTrojstronna = false;
                        dokV.korDekMc = 0;
                        dokV.korDekRok = 0;
                        dokV.vatOpis = "";

                        dokV.oper = dokN.oper;
                        dokV.dataCzas = dokN.dataCzas;
                        try
                        {
                            dokV.Dopisz();
                        }
                        catch (Exception exc)
                        {
                            tekst_ = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                            if (tekst_ != null)
                                plikLog.WriteLine(tekst_);
                        }

                        FKDokNagWaluta fk_n_w = new FKDokNagWaluta();
                        obiekt = "FKDOKNAGWaluta";


                        // The currency header is written only when a currency row exists. fk_n_w
                        // is still built either way, and the item loop reads it only under the
                        // same condition.
                        if (wiersze_waluta != null)
                        {
                            fk_n_w.okresO = dokN.okresO;
                            fk_n_w.rok = dokN.rok;
                            fk_n_w.mies = dokN.mies;
                            fk_n_w.dowodNr = dokN.dowodNr;
                            fk_n_w.dokLp = dokN.dokLp;
                            fk_n_w.syWalTran = row_n.ColS(19);
                            fk_n_w.dokKwotaWalTran = row_n.ColN(21);


                            DSFKObslugaDowodu.FKDekretyWalutaRow row_dek_wal_wn = null;
                            DSFKObslugaDowodu.FKDekretyWalutaRow row_dek_wal_ma = null;
                            try
                            {
                                // Searches the loaded currency entries for a WN side whose
                                // currency equals header column 19, and the first match wins. Any
                                // exception is swallowed and leaves the result null.
                                row_dek_wal_wn = ds_dekrety.FKDekretyWaluta.Where(r_ => (!r_.IsSyWalWNNull()) && (r_.SyWalWN == row_n.ColS(19))).FirstOrDefault();
                            }
                            catch { }
                            try
                            {
                                row_dek_wal_ma = ds_dekrety.FKDekretyWaluta.Where(r_ => (!r_.IsSyWalMANull()) && (r_.SyWalMA == row_n.ColS(19))).FirstOrDefault();
                            }
                            catch { }


                            // A WN match is preferred, then an MA match, then the first currency
                            // row. Math.Max with (short)1 keeps the conversion unit at 1 or more,
                            // which the later divisions by kursJednPrzelTran rely on. Zero rates
                            // fall back to header column 20, and a zero settlement amount falls
                            // back to column 21.
                            if (row_dek_wal_wn != null)
                            {
                                 fk_n_w.kursJednPrzelTran = Math.Max((short)1, row_dek_wal_wn.KursJednPrzelWN);

                                if (!row_dek_wal_wn.IsDekretDataKursuWNNull())
                                    fk_n_w.dataKursTranKsiegi = row_dek_wal_wn.DekretDataKursuWN;
                                fk_n_w.kursTranKsiegi = (double)row_dek_wal_wn.KursWN;
                                if (fk_n_w.kursTranKsiegi == 0)
                                    fk_n_w.kursTranKsiegi = (double)row_n.ColN(20);
                                fk_n_w.syWalRozl = row_dek_wal_wn.IsSyWalRozlWNNull() ? row_n.ColS(19) : row_dek_wal_wn.SyWalRozlWN;
                                fk_n_w.kursTranRozl = (double)row_dek_wal_wn.KursRozlWN;
                                if (fk_n_w.kursTranRozl == 0)
                                    fk_n_w.kursTranRozl = (double)row_n.ColN(20);
                                fk_n_w.kursJednPrzelRozl = Math.Max((short)1, row_dek_wal_wn.KursJednPrzelRozlWN);
                                fk_n_w.dokKwotaWalRozl = row_dek_wal_wn.DekretKwotaWalRozlWN;
                                if (fk_n_w.dokKwotaWalRozl==0)
                                    fk_n_w.dokKwotaWalRozl = row_n.ColN(21);
                            }
                            else if (row_dek_wal_ma != null)
                            {
                                // Mirrors the WN branch field for field using the MA columns of
                                // the matched entry.
                                fk_n_w.kursJednPrzelTran = Math.Max((short)1, row_dek_wal_ma.KursJednPrzelMA);
                                if (!row_dek_wal_ma.IsDekretDataKursuMANull())
                                    fk_n_w.dataKursTranKsiegi = row_dek_wal_ma.DekretDataKursuMA;
                                fk_n_w.kursTranKsiegi = (double)row_dek_wal_ma.KursMA;

                                if (fk_n_w.kursTranKsiegi == 0)
                                    fk_n_w.kursTranKsiegi = (double)row_n.ColN(20);
                                fk_n_w.syWalRozl = row_dek_wal_ma.IsSyWalRozlMANull() ? row_n.ColS(19) : row_dek_wal_ma.SyWalRozlMA;
                                fk_n_w.kursTranRozl = (double)row_dek_wal_ma.KursRozlMA;
                                if (fk_n_w.kursTranRozl == 0)
                                    fk_n_w.kursTranRozl = (double)row_n.ColN(20);
                                fk_n_w.kursJednPrzelRozl = Math.Max((short)1, row_dek_wal_ma.KursJednPrzelRozlMA);
                                fk_n_w.dokKwotaWalRozl = row_dek_wal_ma.DekretKwotaWalRozlMA;
                                if (fk_n_w.dokKwotaWalRozl == 0)
                                    fk_n_w.dokKwotaWalRozl = row_n.ColN(21);
                            }
                            else
                            {
                                // Without a matching entry, both the book rate and the settlement
                                // rate come from currency column 15, the unit comes from column 16
                                // (at least 1), the settlement currency comes from column 14, the
                                // settlement amount is 0 and no rate date is set.
                                fk_n_w.kursJednPrzelTran = Math.Max((short)1, wiersze_waluta[0].ColI(16));
                                fk_n_w.dataKursTranKsiegi = null;
                                fk_n_w.kursTranKsiegi = (double)wiersze_waluta[0].ColN(15);
                                fk_n_w.syWalRozl = wiersze_waluta[0].ColS(14);
                                fk_n_w.kursTranRozl = (double)wiersze_waluta[0].ColN(15);
                                fk_n_w.kursJednPrzelRozl = Math.Max((short)1, wiersze_waluta[0].ColI(16));
                                fk_n_w.dokKwotaWalRozl = 0;
                            }
                            // The VAT rate and VAT PLN amount always come from header columns 20
                            // and 22, whichever branch filled the other rates.
                            fk_n_w.kursTranVAT = (double)row_n.ColN(20);
                            fk_n_w.dokKwotaTranVATPln = row_n.ColN(22);
                            fk_n_w.tKursuBankVAT = "";
                            fk_n_w.kursNzVAT = "";
                            fk_n_w.operZaloz = dokN.operZaloz;
                            fk_n_w.oper = dokN.oper;
                            fk_n_w.dataCzasZaloz = dokN.dataCzasZaloz;
                            fk_n_w.dataCzas = dokN.dataCzas;
                            try
                            {
                                fk_n_w.Dopisz();
                            }
                            catch (Exception exc)
                            {
                                string tekst = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                                if (tekst != null)
                                    plikLog.WriteLine(tekst);
                            }

                        }

                        // Items are numbered 1, 2, 3 and so on within each header. The count
                        // restarts for every written header row.
                        int lpoz = 1;

                        // A null wiersze_dekret is treated as an empty list, so the header is kept
                        // without items.
                        foreach (WierszTabeli roww in wiersze_dekret ?? new List<WierszTabeli>())
                        {
                            FKDokPoz poz = new FKDokPoz();
                            obiekt = "FKDOKPOZ";
                            poz.okresO = dokN.okresO;
                            poz.rok = dokN.rok;
                            poz.mies = dokN.mies;
                            poz.dowodNr = dokN.dowodNr;
                            poz.dokLp = dokN.dokLp;
                            poz.dokLpPoz = lpoz++;
                            // Netto is column 7 and VAT is column 8, so netto 100 with VAT 23
                            // gives brutto 123.
                            poz.kwotaPozBrutto = roww.ColN(8) + roww.ColN(7);
                            poz.kwotaPozNetto = roww.ColN(7);
                            poz.kwotaPozVat = roww.ColN(8);
                            string stvat = "";
                            XTabVat tv = null;
                            try
                            {
                                // The VAT rate is looked up by okres and item column 6. Any throw,
                                // including a null tv, leaves pozVat empty and procVat 0. A
                                // negative rate is clamped to 0.
                                tv = XTabVat.DajObiekt(okres, roww.ColI(6));
                                stvat = tv.pozVat;
                                poz.procVat = Math.Max(tv.procVat, 0);
                            }
                            catch
                            {
                                poz.procVat = 0;
                            }

                            poz.pozVat = stvat;
                            poz.pozEwVat = null;
                            poz.syKlasyfPoz = null;
                            poz.rdRejestru = null;

                            // With czySprzedaz, every R amount and the R percent are zero.
                            if (czySprzedaz)
                            {
                                poz.procentR =0 ;
                                poz.kwotaPozBruttoR = 0;
                                poz.kwotaPozNettoR = 0;
                                poz.kwotaPozVatR = 0;
                            }
                            else
                            {
                                // Exactly one case is true for each item, decided by column 9
                                // against column 7: column 9 is zero, column 9 differs from column
                                // 7, or the two are equal. niejawnosc picks which of each pair of
                                // codes is used. A symbRej missing from the dictionary throws and
                                // ends the run.
                                bool niejawnosc = dicRejNiejawne[symbRej];
                                bool nie = roww.ColN(9) == 0;
                                bool trzy_czesci = !nie && roww.ColN(9) != roww.ColN(7);
                                bool sa_dwie_czesci = !nie && roww.ColN(9) == roww.ColN(7);

                                if (!niejawnosc && nie) poz.pozEwVat = "10Z(P)";
                                if (niejawnosc && nie) poz.pozEwVat = "20Z(ST)";
                                if (!niejawnosc && trzy_czesci) poz.pozEwVat = "30Z(POPINIE)"; 
                                if (niejawnosc && trzy_czesci) poz.pozEwVat = "40Z(STOPINIE)";
                                if (!niejawnosc && sa_dwie_czesci) poz.pozEwVat = "50Z(PNIEOP)";
                                if (niejawnosc && sa_dwie_czesci) poz.pozEwVat = "60Z(STNIEOP)";
                                if (nie)
                                {
                                    // When column 9 is zero, the R percent is 100 and the R
                                    // amounts copy the full item amounts.
                                    poz.procentR = 100;
                                    poz.kwotaPozBruttoR = poz.kwotaPozBrutto;
                                    poz.kwotaPozNettoR = poz.kwotaPozNetto;
                                    poz.kwotaPozVatR = poz.kwotaPozVat;
                                }
                                if (trzy_czesci)
                                {
                                    // With column 7 at 200, column 9 at 150 and column 10 at 34.5,
                                    // procentR is 75, R netto is 150, R VAT is 34.5 and R brutto
                                    // is 184.5. A zero column 7 here makes the decimal division
                                    // throw DivideByZeroException, which only the outer catch
                                    // handles.
                                    poz.procentR = (double)Math.Round(roww.ColN(9) / roww.ColN(7) * 100, 0);
                                    poz.kwotaPozBruttoR = roww.ColN(9) + roww.ColN(10);
                                    poz.kwotaPozNettoR = roww.ColN(9);
                                    poz.kwotaPozVatR = roww.ColN(10);
                                }
                                if (sa_dwie_czesci)
                                {
                                    poz.procentR = 0;
                                    poz.kwotaPozBruttoR = 0;
                                    poz.kwotaPozNettoR = 0;
                                    poz.kwotaPozVatR = 0;
                                }


                            }

                            poz.trescPozycji = "";
                            poz.syFunKwVat = null;

                            // Copies the non-null VAT fields of the header's VAT record, so each
                            // item carries the same VAT side, year, month and date. The date
                            // values are unwrapped with .Value.
                            if (dokV.rokVatNalezny != null)
                                poz.rokVatNalezny = dokV.rokVatNalezny;
                            if (dokV.miesiacVatNalezny != null)
                                poz.miesiacVatNalezny = dokV.miesiacVatNalezny;
                            if (dokV.dataObVatNalezny != null)
                                poz.dataObVatNalezny = dokV.dataObVatNalezny.Value;
                            if (dokV.czyVatNalezny != null)
                                poz.czyVatNalezny = dokV.czyVatNalezny;
                            if (dokV.rokVatNaliczony != null)
                                poz.rokVatNaliczony = dokV.rokVatNaliczony;
                            if (dokV.miesiacVatNaliczony != null)
                                poz.miesiacVatNaliczony = dokV.miesiacVatNaliczony;
                            if (dokV.dataObVatNaliczony != null)
                                poz.dataObVatNaliczony = dokV.dataObVatNaliczony.Value;
                            if (dokV.czyVatNaliczony != null)
                                poz.czyVatNaliczony = dokV.czyVatNaliczony;

                            poz.dataCzas = dokN.dataCzas;
                            poz.oper = dokN.oper;

                            try
                            {
                                poz.Dopisz();
                            }
                            catch (Exception exc)
                            {
                                string tekst = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                                if (tekst != null)
                                    plikLog.WriteLine(tekst);
                            }

                            // Currency item records are written only when the document has a
                            // currency row.
                            if (wiersze_waluta != null)
                            {
                                if (fk_n_w != null)
                                {
                                    // For every line item, this writes one record for its own
                                    // entry in dicRVTab_DVWAPO, under this item's dokLpPoz.
                                    foreach (KeyValuePair<WierszTabeli, List<WierszTabeli>> wpis in dicRVTab_DVWAPO.Where(k => k.Key == roww))
                                    {

                                        obiekt = "FKDOKPozWaluta";
                                        FKDokPozWaluta pozW = new FKDokPozWaluta();
                                        pozW.okresO = dokN.okresO;
                                        pozW.rok = dokN.rok;
                                        pozW.mies = dokN.mies;
                                        pozW.dowodNr = dokN.dowodNr;
                                        pozW.dokLp = dokN.dokLp;
                                        pozW.dokLpPoz = poz.dokLpPoz;
                                        // The VAT currency is the transaction currency, or the
                                        // settlement currency when that is empty. The unit and
                                        // rates are taken from the currency header built above.
                                        pozW.syWalVAT = string.IsNullOrEmpty(fk_n_w.syWalTran) ? fk_n_w.syWalRozl : fk_n_w.syWalTran;
                                        pozW.kursJednPrzelVAT = fk_n_w.kursJednPrzelTran;
                                        pozW.dataKursVAT = fk_n_w.dataKursTranVAT;
                                        pozW.kursVAT = fk_n_w.kursTranVAT;

                                        WierszTabeli ww;
                                        // Only the first DEKVWAPO row of the item is used: its
                                        // column 8 is PLN netto and column 10 is PLN VAT. An empty
                                        // list makes the indexer throw, and only the outer catch
                                        // handles that.
                                        ww = wpis.Value[0];
                                        try
                                        {
                                            // Converts PLN to currency by dividing by the VAT rate
                                            // and multiplying by the unit. Column 8 at 400 and
                                            // column 10 at 92, with rate 4 and unit 1, give brutto
                                            // 123, netto 100 and VAT 23. A null rate, or a zero
                                            // rate whose result cannot be cast to decimal, ends in
                                            // the catch with 0.
                                            pozW.kwotaPozBruttoWal = Math.Round((decimal)(((double)(ww.ColN(8) + ww.ColN(10)) / fk_n_w.kursTranVAT.Value) * (double)fk_n_w.kursJednPrzelTran), 2);
                                        }
                                        catch { pozW.kwotaPozBruttoWal = 0; }

                                        try
                                        {
                                            pozW.kwotaPozNettoWal = Math.Round((decimal)(((double)ww.ColN(8) / fk_n_w.kursTranVAT.Value) * (double)fk_n_w.kursJednPrzelTran), 2);
                                        }
                                        catch { pozW.kwotaPozNettoWal = 0; }
                                        try
                                        {
                                            pozW.kwotaPozVATWal = Math.Round((decimal)(((double)ww.ColN(10) / fk_n_w.kursTranVAT.Value) * (double)fk_n_w.kursJednPrzelTran), 2);
                                        }
                                        catch { pozW.kwotaPozVATWal = 0; }
                                        // The deductible percent comes from the item's procentR
                                        // and is never below 0.
                                        int procentR = Math.Max((int)poz.procentR, 0);

                                        try
                                        {

                                            // For czySprzedaz false, each currency amount is
                                            // scaled by procentR / 100 and rounded to 2 places, so
                                            // 123 at 75 gives 92.25. A null amount throws on
                                            // .Value and the empty catch leaves the R fields
                                            // unset.
                                            pozW.kwotaPozBruttoRWal = czySprzedaz?0: Math.Round(pozW.kwotaPozBruttoWal.Value * procentR / 100, 2);
                                            pozW.kwotaPozNettoRWal = czySprzedaz ? 0 : Math.Round(pozW.kwotaPozNettoWal.Value * procentR / 100, 2);
                                            pozW.kwotaPozVATRWal = czySprzedaz ? 0 : Math.Round(pozW.kwotaPozVATWal.Value * procentR / 100, 2);
                                        }
                                        catch { }

                                        // The PLN VAT amounts are taken straight from the DEKVWAPO
                                        // row, not recomputed from the currency amounts.
                                        pozW.kwotaPozBruttoPlnVAT = ww.ColN(8) + ww.ColN(10);
                                        pozW.kwotaPozNettoPlnVAT = ww.ColN(8);
                                        pozW.kwotaPozPlnVAT = ww.ColN(10);
                                        try
                                        {


                                            // The deductible PLN amounts use the same procentR
                                            // scaling as the currency ones, and are zero for
                                            // czySprzedaz.
                                            pozW.kwotaPozBruttoRPlnVAT = czySprzedaz ? 0 : Math.Round(pozW.kwotaPozBruttoPlnVAT.Value * procentR / 100, 2);
                                            pozW.kwotaPozNettoRPlnVAT = czySprzedaz ? 0 : Math.Round(pozW.kwotaPozNettoPlnVAT.Value * procentR / 100, 2);
                                            pozW.kwotaPozRPlnVAT = czySprzedaz ? 0 : Math.Round(pozW.kwotaPozPlnVAT.Value * procentR / 100, 2); 
                                        }
                                        catch { }

                                        try
                                        {

                                            // Converts the currency amounts back to PLN at the
                                            // book rate and divides by the unit, so 100 at rate
                                            // 4.1 and unit 1 gives 410. A null value throws and
                                            // the empty catch leaves these fields unset.
                                            pozW.kwotaPozBruttoPlnKsiegi = Math.Round((decimal)((double)pozW.kwotaPozBruttoWal.Value * fk_n_w.kursTranKsiegi.Value / (double)fk_n_w.kursJednPrzelTran), 2);
                                            pozW.kwotaPozNettoPlnKsiegi = Math.Round((decimal)((double)pozW.kwotaPozNettoWal.Value * fk_n_w.kursTranKsiegi.Value / (double)fk_n_w.kursJednPrzelTran), 2);
                                            pozW.kwotaPozVATPlnKsiegi = Math.Round((decimal)((double)pozW.kwotaPozVATWal.Value * fk_n_w.kursTranKsiegi.Value / (double)fk_n_w.kursJednPrzelTran), 2);
                                        }
                                        catch
                                        { }
                                        pozW.tKursuBankVAT = "";
                                        pozW.kursNzVAT = "";
                                        pozW.oper = dokN.oper;
                                        pozW.dataCzas = dokN.dataCzas;
                                        try
                                        {
                                            pozW.Dopisz();
                                        }
                                        catch (Exception exc)
                                        {
                                            string tekst = DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2}", dowod, obiekt, exc.Message));
                                            if (tekst != null)
                                                plikLog.WriteLine(tekst);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                // Writes the error with the marker PRZERYWAM and shows a message, and the method
                // returns. Records written before the failure are not removed here.
                plikLog.WriteLine(DoBledu2(string.Format(" DOWÓD: {0} Tabela: {1} Błąd: {2} /n PRZERYWAM", dowod, obiekt, exc.Message)));
                MessageBox.Show("Wystąpił błąd (nieobsługiwany) - przerywam :(");
            }
        }
    }
}
