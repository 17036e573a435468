/*
 * Builds ZUS registration forms (ZUA, ZZA, ZIUA, ZWUA, ZCNA) for people picked from staff and
 * contract data. KPEXPZUS_Zgloszenia_Wybor runs a dialog loop: each pass fills the shared DataSet
 * ds with candidate rows, drops rows whose insurance flags or contract continuity rule them out,
 * and shows the rest for the user to tick. GenerujFormularzeZgloszeniowe then sends control to one
 * per-form generator, which reads only the ticked rows of ds. Each generated form takes the next
 * value of the shared counter nrKolejny.
 */
using Infra.KP.Dziedzinowa;
using System;
using System.Windows.Forms;
using Infra.Konwersje;
using Infra.KP.FormularzeZUS_2_1;
using Infra.KP.Slowniki;
using Infra.KP.FormularzeZUS_2_10;
using ZUS_ZUA = Infra.KP.FormularzeZUS_2_10.ZUS_ZUA;
using ZUS_ZUA_Item = Infra.KP.FormularzeZUS_2_10.ZUS_ZUA_Item;
using ZUS_ZZA = Infra.KP.FormularzeZUS_2_10.ZUS_ZZA;
using ZUS_ZZA_Item = Infra.KP.FormularzeZUS_2_10.ZUS_ZZA_Item;
using Infra.XInfra.Wspolne;
using Infra.XInfra;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.Formy;

namespace Infra.KP.ExportZUS
{
    [InfraExecutable("Infra", "Eksport dokumentów ZUS")]

    partial class CntrlExpZus
    {
        /// <summary>
        /// Person list for the current pass. It is replaced on every pass of the selection loop,
        /// and the generators read it, so it must be filled before GenerujFormularzeZgloszeniowe
        /// runs.
        /// </summary>
        private DSExportZus ds;
        /// <summary>
        /// Sequence number for the generated forms. It is set to zero once, before the selection
        /// loop starts, and is pre-incremented for each form. Numbering therefore continues across
        /// every pass and form type in one session.
        /// </summary>
        private int nrKolejny;
        /// <summary>
        /// Set in the constructor and in the selection method, then set again from the document
        /// year in GenerujFormularzeZgloszeniowe. The generators run after that last assignment.
        /// </summary>
        private int wersja_Kedu;
        private string kodZusUMZAK;

        /// <summary>
        /// Static, so every instance shares it; only SetBaza assigns it.
        /// </summary>
        static DostepBd baza;

        private Uprawnienia upr = null;
        /// <summary>
        /// Private, so instances come only from DajUchwyt.
        /// </summary>
        private CntrlExpZus(Uprawnienia upr, int wersjaKEDU)
        {
            this.upr = upr;
            this.wersja_Kedu = wersjaKEDU;
            this.kodZusUMZAK = "300000";
        }

        public static CntrlExpZus DajUchwyt(Uprawnienia upr)
        {
            // Each call returns a new instance, with its own ds and counter, starting at version
            // 3.
            return new CntrlExpZus(upr, 3);
        }

        public static void SetBaza(DostepBd baza1)
        {
            CntrlExpZus.baza = baza1;
        }

        [InfraExecutable("NKP", "Eksport dokumentów zgłoszeniowych ZUS")]
        [InfraPerm("ZUS", "EKSPORT", "ZGLOSZENIA")]
        public void KPEXPZUS_Zgloszenia_Wybor()
        {
            // Version 3 is used unless the global parameter WZOR_RCA_2014 starts with "T" or "t".
            // A null or empty value keeps 3.
            wersja_Kedu = 3;

            string WzorRCA2014 = (string)XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "WZOR_RCA_2014"); ;
            if (!string.IsNullOrEmpty(WzorRCA2014) && WzorRCA2014.ToUpper().StartsWith("T"))
                wersja_Kedu = 4;

            Boolean gener = false;
            // Reset only here, outside the loop, so later passes continue the numbering.
            nrKolejny = 0;
            FrmKPEXPZUS_Zgloszenia_Wybor frmKPZUS_Zgloszenia = new FrmKPEXPZUS_Zgloszenia_Wybor(this.upr);
            // After each pass, with or without generated forms, the selection dialog opens again.
            // The method returns once that dialog is closed with anything other than OK.
            while (frmKPZUS_Zgloszenia.OtworzKPEXPZUS_Zgloszenia_Wybor(null) == DialogResult.OK)
            {
                // A fresh DataSet for each pass, so rows from an earlier selection never carry
                // over.
                ds = new DSExportZus();

                String parKodFormularza = frmKPZUS_Zgloszenia.KodFormularza;
                Char parTypUmowy = frmKPZUS_Zgloszenia.TypUmowy;
                String parCelZlozenia = frmKPZUS_Zgloszenia.CelZlozenia;
                String parCelZlozeniaOpis = frmKPZUS_Zgloszenia.CelZlozeniaOpis;

                Int32 rodzajUbezp = 0;
                // Read only for ZUA; any other form code leaves it at 0.
                if (parKodFormularza == "ZUA")
                    rodzajUbezp = frmKPZUS_Zgloszenia.RodzajUbezpieczen;
                DateTime dateUmOd, dateUmDo, dateZakOd, dateZakDo;

                DateTime parDataDok = frmKPZUS_Zgloszenia.DataDok;

                Boolean obowOE = false;
                Boolean obowOR = false;
                Boolean obowOC = false;
                Boolean obowOW = false;
                Boolean obowOZ = false;

                // ZUA, ZZA, ZIUA and any other code except ZCNA and ZWUA take this branch.
                if (parKodFormularza != "ZCNA" && parKodFormularza != "ZWUA")
                {
                    if (parCelZlozenia == "0")
                    {
                        // Only the start date is cut to midnight; the end date keeps its time
                        // part.
                        dateUmOd = frmKPZUS_Zgloszenia.DataUmOd.Date;
                        // The fetch below takes the end date before the start date.
                        dateUmDo = frmKPZUS_Zgloszenia.DataUmDo;
                        //DS Umow na dzien
                        ds = KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZus111(ds, dateUmDo, dateUmOd, parTypUmowy);

                        // Rows removed here are only marked with Delete. AcceptChanges commits
                        // them after all branches have run.
                        foreach (DSExportZus.RetListaOsobRow retrow in ds.RetListaOsob)
                        {
                            Char x;
                            Char y;

                            // For each insurance code, the char kept is x unless x is 'N', in
                            // which case y is kept. For example, x='N' and y='D' store "D", while
                            // x='O' stores "O". The date checked is the row's OkresOd.
                            obowOE = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OE", retrow.OkresOd, out x, out y);
                            retrow.ObowOE = (x != 'N' ? x : y).ToString();

                            obowOR = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OR", retrow.OkresOd, out x, out y);
                            retrow.ObowOR = (x != 'N' ? x : y).ToString();

                            obowOC = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OC", retrow.OkresOd, out x, out y);
                            retrow.ObowOC = (x != 'N' ? x : y).ToString();

                            obowOW = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OW", retrow.OkresOd, out x, out y);
                            retrow.ObowOW = (x != 'N' ? x : y).ToString();

                            obowOZ = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OZ", retrow.OkresOd, out x, out y);
                            retrow.ObowOZ = (x != 'N' ? x : y).ToString();

                            // OZ is left out of this test. Its flag is only stored for use by the
                            // generators.
                            Boolean checkNext = obowOE || obowOR || obowOC || obowOW;
                            if (parKodFormularza == "ZUA")
                            {
                                // The continue is needed because a row marked deleted can no
                                // longer be read, and the continuity check reads it.
                                if (!checkNext)
                                {
                                    retrow.Delete();
                                    continue;
                                }
                                // Backward check: if a contract of the same kind ends on the day
                                // before this row starts, coverage is continuous and no new ZUA is
                                // produced.
                                if (SprawdzCzyCiaglosc(retrow, true))
                                { 
                                    retrow.Delete();
                                    continue; 
                                }
                            }
                            // ZZA keeps only rows where none of OE, OR, OC or OW is set. The
                            // non-short-circuit & evaluates both operands, and the result is the
                            // same.
                            if (parKodFormularza == "ZZA" & checkNext) //оставляем только тех, у кого не страхов - хоть оной
                            {
                                retrow.Delete();
                            }
                        }//Конец foreach (DSExportZus.RetListaOsobRow retrow in ds.RetListaOsob)
                    }

                    // Any purpose other than "0" takes data up to the end date only, and these
                    // rows get no flag filtering.
                    if (parCelZlozenia != "0")
                    {
                        dateUmDo = frmKPZUS_Zgloszenia.DataUmDo;
                        // DS Umow na przedokresie
                        ds = KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZus112(ds, dateUmDo, parTypUmowy);
                    }
                }

                // Формирование формуляров ZCNA и ZWUA
                if (parKodFormularza == "ZCNA")
                {
                    // Purpose "1" takes family members to register in the chosen period; every
                    // other purpose takes members to deregister in the closing period.
                    if (parCelZlozenia == "1")
                    {
                        dateUmOd = frmKPZUS_Zgloszenia.DataUmOd.Date;
                        dateUmDo = frmKPZUS_Zgloszenia.DataUmDo;
                        ds = XKOPRodzina.DajRodzineDoZarejestrowania_ExportZus121(ds, dateUmOd, dateUmDo);
                    }
                    else
                    {
                        dateZakOd = frmKPZUS_Zgloszenia.DataZakOd.Date;
                        dateZakDo = frmKPZUS_Zgloszenia.DataZakDo;
                        ds = XKOPRodzina.DajRodzineDoWyrejestrowania_ExportZus122(ds, dateZakOd, dateZakDo);
                    }
                }
                // ZWUA always works on the closing period dates.
                if (parKodFormularza == "ZWUA")
                {
                    dateZakOd = frmKPZUS_Zgloszenia.DataZakOd.Date;
                    dateZakDo = frmKPZUS_Zgloszenia.DataZakDo;

                    // Purposes other than "2" use the filtered path below.
                    if (parCelZlozenia != "2")
                    {
                        ds = KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZus131(ds, dateZakOd, dateZakDo, parTypUmowy);

                        foreach (DSExportZus.RetListaOsobRow retrow in ds.RetListaOsob)
                        {
                            Char x;
                            Char y;

                            // Flags are evaluated at the row's OkresDo, or at the end of the
                            // chosen period when OkresDo is null.
                            obowOE = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OE", (retrow.IsOkresDoNull() ? dateZakDo : retrow.OkresDo), out x, out y);
                            retrow.ObowOE = (x != 'N' ? x : y).ToString();

                            obowOR = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OR", (retrow.IsOkresDoNull() ? dateZakDo : retrow.OkresDo), out x, out y);
                            retrow.ObowOR = (x != 'N' ? x : y).ToString();

                            obowOC = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OC", (retrow.IsOkresDoNull() ? dateZakDo : retrow.OkresDo), out x, out y);
                            retrow.ObowOC = (x != 'N' ? x : y).ToString();

                            obowOW = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OW", (retrow.IsOkresDoNull() ? dateZakDo : retrow.OkresDo), out x, out y);
                            retrow.ObowOW = (x != 'N' ? x : y).ToString();

                            obowOZ = CntrlKPSlSklZUS.KPSLSklZUS_JakiObUb(retrow.NrEwid, retrow.TypUmowy, retrow.NrUmowy, retrow.KodUbZUS, retrow.OkresOd, retrow.StatusUb, "OZ", (retrow.IsOkresDoNull() ? dateZakDo : retrow.OkresDo), out x, out y);
                            retrow.ObowOZ = (x != 'N' ? x : y).ToString();

                            // Unlike the ZUA test, OZ counts here. The flags matter only for
                            // purpose "1"; for any purpose other than "1" and "2", CheckNext is
                            // false and every row of this branch is deleted.
                            Boolean CheckNext = ((parCelZlozenia == "1" && (obowOE || obowOR || obowOC || obowOW || obowOZ)));

                            if (!CheckNext)
                            {
                                retrow.Delete();
                            }
                            else
                            {
                                // Проеверка. Если по предыдущей строке окрес закваивается на начало нашей, то вообще удаляем 
                                if (SprawdzCzyCiaglosc(retrow, false))
                                {
                                    // Forward check: if a contract of the same kind starts on the
                                    // day after this one ends, coverage continues and the row is
                                    // dropped.
                                    retrow.Delete();
                                }
                            }
                        }
                    }

                    // Purpose "2" rows are taken as fetched, with no flag or continuity filtering.
                    if (parCelZlozenia == "2")
                    {
                        ds = KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZus132(ds, dateZakOd, dateZakDo, parTypUmowy);
                    }
                }
                // Commits the deletions, so Count below counts only the rows that were kept.
                ds.RetListaOsob.AcceptChanges();

                if (ds.RetListaOsob.Count > 0)
                {
                    FrmKPEXPZUS_Zgloszenia_Osoby frmKPEXPZUS_Zgloszenia = new FrmKPEXPZUS_Zgloszenia_Osoby(this.upr);
                    frmKPEXPZUS_Zgloszenia.KodFormularza = parKodFormularza;
                    frmKPEXPZUS_Zgloszenia.CelZlozeniaTxt = parCelZlozeniaOpis;
                    frmKPEXPZUS_Zgloszenia.DsExportZUS = ds;
                    // Forms are generated only when the person dialog returns OK. The generators
                    // use only rows whose Zaznaczenie is set.
                    if (frmKPEXPZUS_Zgloszenia.OtworzKPEXPZUS_Zgloszenia_Osoby(null) == DialogResult.OK)
                    {
                        GenerujFormularzeZgloszeniowe(parKodFormularza, parDataDok, parCelZlozenia, parTypUmowy);
                        gener = true;

                    }
                }
                else
                    MessageBox.Show("Brak osób spełniających warunki");
            }
        }//Конец KPEXPZUS_Zgloszenia_Wybor()

        /// <summary>
        /// Reports whether a contract with the same insurance code and contract type adjoins the
        /// latest record of retRow's contract. With wstecz true it looks for one ending on the day
        /// before that record's OkresOd; with wstecz false, for one starting on the day after its
        /// OkresDo. For example, a record starting on the 1st of a month matches backward a
        /// contract ending on the last day of the previous month.
        /// </summary>
        private Boolean SprawdzCzyCiaglosc(DSExportZus.RetListaOsobRow retRow, Boolean wstecz)
        {
            // Latest record of this contract, looked up with the fixed "P" argument. Its kodUbZUS
            // and dates drive the search below.
            KPKUPiCUZUS umOneRow = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(new Nullable<Char>(retRow.TypUmowy[0]), new Nullable<Int32>(retRow.NrEwid), retRow.NrUmowy, "P", null, "");
            string UbNaZUS = "";
            // Far-past default, left in place when the record or the needed date is missing, so
            // that no real contract date matches it.
            DateTime dataPocz = new DateTime(1900, 1, 1);
            if (umOneRow != null)
            {
                UbNaZUS = umOneRow.kodUbZUS;

                if (!wstecz)
                    if (umOneRow.okresDo.HasValue) dataPocz = umOneRow.okresDo.Value.AddDays(1);
                if (wstecz)
                    if (umOneRow.okresOd.HasValue) dataPocz = umOneRow.okresOd.Value.AddDays(-1);
            }


            // All contracts of the person with the same insurance code; the loop below narrows
            // them to the record's contract type.
            KPKUPiCUZUS[] UmoweNaUb = KPKUPiCUZUS.DajUmowyNrEwidTytUbZUS(retRow.NrEwid, UbNaZUS);

            Boolean czyCiaglosc = false;

            foreach (KPKUPiCUZUS row in UmoweNaUb)
            {
                if (row.typUmowy.Value != umOneRow.typUmowy.Value)
                {
                    continue;
                }

                // The forward test compares start dates; the backward test below also needs a
                // non-null OkresDo.
                if (!wstecz && row.okresOd.Value == dataPocz) czyCiaglosc = true;
                if (wstecz && row.okresDo.HasValue && row.okresDo.Value == dataPocz) czyCiaglosc = true;
            }

            // The loop does not stop at the first match, but the result is the same: true if any
            // contract matches.
            return (czyCiaglosc);
        }

        /// <summary>
        /// Chooses the form version from the document year, then calls the generator for the form
        /// code. An unknown code produces nothing.
        /// </summary>
        private void GenerujFormularzeZgloszeniowe(string parKodFormularza, DateTime parDataDok, string parCelDokumentu, char parTypUmowy)
        {
            // The dictionary class gets the caller's permissions and database before the
            // generators read it.
            KPSlRozne.SetUprawnienia(this.upr);
            KPSlRozne.SetBaza(this.upr.DajDostepBd());

            // This overrides the value chosen in the selection method. A document dated in 2014
            // gives 4, one dated in 2013 gives 3.
            wersja_Kedu = (parDataDok.Year > 2013 ? 4 : 3);

            switch (parKodFormularza)
            {
                case "ZUA":
                    KPEkspZUS_Form_ZUA(parDataDok, parCelDokumentu, parTypUmowy);
                    break;
                case "ZZA":
                    KPEkspZUS_Form_ZZA(parDataDok, parCelDokumentu);
                    break;
                case "ZIUA":
                    KPEkspZUS_Form_ZIUA(parDataDok, parCelDokumentu);
                    break;
                case "ZWUA":
                    KPEkspZUS_Form_ZWUA(parDataDok, parCelDokumentu, parTypUmowy);
                    break;
                case "ZCNA":
                    KPEkspZUS_Form_ZCNA(parDataDok, parCelDokumentu);
                    break;

            }
        }

        /// <summary>
        /// Builds one ZUA per ticked row of ds, from the person, identity document, staff record
        /// and the contract record the row points to. When the purpose is "0", it also stamps the
        /// contract with the document date.
        /// </summary>
        private void KPEkspZUS_Form_ZUA(DateTime parDataDok, string parCelDokumentu, char parTypUmowy)
        {
            try
            {
                ZUS_ZUA formularz = null;
                ZUS_ZUA_Item zus_ZUA_Item = null;
                XKOP xOsoba = null;
                XKOPDokId docOsoba = null;
                KPKOP kpkopRow = null;
                KPKUPiCUZUS uprOsoba = null;

                SlownikMiastGminPowWoj sl1 = new SlownikMiastGminPowWoj();

                foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
                {
                    // Rows the user did not tick in the person dialog are skipped.
                    if (!dsRow.Zaznaczenie) continue;

                    xOsoba = XKOP.DajObiekt("XKP", dsRow.NrEwid);
                    docOsoba = DajDokument(dsRow.NrEwid, "XKP");
                    kpkopRow = KPKOP.DajObiekt("XKP", dsRow.NrEwid);

                    String KodGusZmur = "";
                    String KodGusMiejRej = "";
                    String KodGusMiejZam = "";

                    String strakRegon = "";
                    String kodZawWykon = "";
                    String nazGusZmur = "";
                    String nazGusMiejRej = "";
                    String nazGusMiejZam = "";

                    // The contract record is found by contract type (first char), person, contract
                    // number, insurance code and start date taken from the row.
                    uprOsoba = KPKUPiCUZUS.DajObiekt(new Nullable<Char>(dsRow.TypUmowy[0]), new Nullable<Int32>(dsRow.NrEwid), dsRow.NrUmowy, dsRow.KodUbZUS, new Nullable<DateTime>(dsRow.OkresOd));

                    // A missing record only shows a message here. The row is skipped further down,
                    // after the dictionary lookups.
                    if (uprOsoba == null)
                        MessageBox.Show(" zly rekord..... ");

                    // Dictionary "101", keyed by the citizenship country, supplies the name passed
                    // as KodGusZmur.
                    KPSlRozne slOneRow = KPSlRozne.DajObiekt("101", kpkopRow.obywKraj);
                    if (slOneRow != null) KodGusZmur = slOneRow.nazwa;

                    // Each of the three address city numbers (adSt, adT, adK) is looked up
                    // separately. A city that is not found leaves its strings empty.
                    MiastoGminaPowiatWoj xmias = sl1.DajDaneDlaMiasta((short)xOsoba.adStNrMiasta);
                    if (xmias != null)
                    {
                        KodGusMiejRej = xmias.NzMiasta;
                        nazGusMiejRej = xmias.NzGmina;
                    }

                    MiastoGminaPowiatWoj xmias1 = sl1.DajDaneDlaMiasta((short)xOsoba.adTNrMiasta);
                    if (xmias1 != null)
                    {
                        KodGusMiejZam = xmias1.NzMiasta;
                        nazGusMiejZam = xmias1.NzGmina;
                    }

                    MiastoGminaPowiatWoj xmias2 = sl1.DajDaneDlaMiasta((short)xOsoba.adKNrMiasta);
                    if (xmias2 != null)
                    {
                        nazGusZmur = xmias2.NzMiasta;
                    }

                    string zawod = null;
                    KPSlRozne slRekordZaw = KPSlRozne.DajObiekt("103", kpkopRow.kodZawoduWykon);
                    // The GUS occupation code from dictionary "103" is used only when its trimmed
                    // form has at least six characters. It goes through Strings.LimitLength with
                    // 6, and "000000" becomes null, so short or all-zero codes leave the
                    // occupation empty.
                    if (slRekordZaw != null && !String.IsNullOrWhiteSpace(slRekordZaw.kodGUS) && !(slRekordZaw.kodGUS.Trim().Length < 6))
                    {
                        zawod = Strings.LimitLength(slRekordZaw.kodGUS.Trim(), 6);
                        if (zawod == "000000")
                        {
                            zawod = null;
                        }
                    }


                    // Rows with no contract record are skipped here; none of the dictionary
                    // results above are used for them.
                    if (uprOsoba == null) continue;

                    formularz = new ZUS_ZUA();

                    // Arguments are positional, so their order must match the ZUS_ZUA_Item
                    // constructor. For contract type 'P', the four main insurance flags are always
                    // true. Otherwise a flag is true when its stored char is "O". "D" chars set
                    // the separate flags and dates, which use the row's OkresOd.
                    zus_ZUA_Item = new ZUS_ZUA_Item
                        (
                            xOsoba.pESEL,
                            xOsoba.nIP,
                            docOsoba.typDokum,
                            docOsoba.nrDokum,
                            xOsoba.nazwisko.ToUpper(),
                            xOsoba.imie1.ToUpper(),
                            xOsoba.dataUrodz,
                            xOsoba.imie2.ToUpper(),
                            kpkopRow.nazRodowe,
                            KodGusZmur,
                            xOsoba.plec,
                            dsRow.KodUbZUS,
                            dsRow.OkresOd,
                            (parTypUmowy == 'P' || dsRow.ObowOE == "O"),
                            (parTypUmowy == 'P' || dsRow.ObowOR == "O"),
                            (parTypUmowy == 'P' || dsRow.ObowOC == "O"),
                            (parTypUmowy == 'P' || dsRow.ObowOW == "O"),
                            (dsRow.ObowOE == "O" ? (DateTime?)dsRow.OkresOd : null),
                            uprOsoba.kodNFZ,
                            dsRow.ObowOE == "D",
                            (dsRow.ObowOE == "D" ? (DateTime?)dsRow.OkresOd : null),
                            dsRow.ObowOR == "D",
                            (dsRow.ObowOR == "D" ? (DateTime?)dsRow.OkresOd : null),
                            dsRow.ObowOC == "D",
                            (dsRow.ObowOC == "D" ? (DateTime?)dsRow.OkresOd : null),
                            (dsRow.ObowOZ == "D" ? (DateTime?)dsRow.OkresOd : null),


                            // !!!!!!!!! Добавлено в ZUA для ver.4
                            uprOsoba.kodNFZ,
                            zawod,
                            "",
                            null,
                            null,


                            xOsoba.adStKod,
                            KodGusMiejRej,
                            nazGusMiejRej,
                            xOsoba.adStUlica,
                            xOsoba.adStNrDomu,
                            xOsoba.adStNrMiesz,
                            XMedia.DajNumerTelefonuDom("XKP", dsRow.NrEwid),
                            xOsoba.adStKraj,
                            xOsoba.adTKod,
                            KodGusMiejZam,
                            nazGusMiejZam,
                            xOsoba.adTUlica,
                            xOsoba.adTNrDomu,
                            xOsoba.adTNrMiesz,
                            "",
                            xOsoba.adTKraj,
                            xOsoba.adKKod,
                            nazGusZmur,
                            xOsoba.adKUlica,
                            xOsoba.adKNrDomu,
                            xOsoba.adKNrMiesz,
                            "",
                            xOsoba.adKKraj,
                            XMedia.DajAdresEmail("XKP", dsRow.NrEwid)
                        );

                    // The person number goes to the form as a plain integer string.
                    String strNrEwid = ((int)dsRow.NrEwid).ToString();

                    // Purpose "0" passes true with a null purpose code; any other purpose passes
                    // false with the code itself. The pre-increment gives the first form number 1.
                    formularz.TworzFormularz(zus_ZUA_Item, strNrEwid, (parCelDokumentu == "0"), (parCelDokumentu != "0" ? (String)parCelDokumentu : null), ++nrKolejny, parDataDok);

                    // Called once for each generated ZUA, with the form code and the document
                    // date.
                    KPZUSDOK_Zglosz("ZUA", dsRow.NrEwid, 0, parDataDok, xOsoba );

                    // Only purpose "0" writes the document date back to the contract record.
                    if (parCelDokumentu == "0")
                    {
                        uprOsoba.dataDokZglosz = new Nullable<DateTime>(parDataDok);
                        uprOsoba.Modyfikuj();
                    }

                }//Конец foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
            }
            catch
            {
                // Rethrows unchanged, so the caller sees the original exception and stack trace.
                throw;
            }


        }//Конец KPEkspZUS_Form_ZUA

        /// <summary>
        /// Same flow as the ZUA generator, but the item carries no insurance flags. It takes the
        /// occupation code and the dates for OZ instead.
        /// </summary>
        private void KPEkspZUS_Form_ZZA(DateTime parDataDok, string parCelDokumentu)
        {
            try
            {
                ZUS_ZZA formularz = null;

                ZUS_ZZA_Item zus_ZZA_Item = null;
                XKOP xOsoba = null;
                XKOPDokId docOsoba = null;
                KPKOP kpkopRow = null;
                KPKUPiCUZUS uprOsoba = null;

                SlownikMiastGminPowWoj sl1 = new SlownikMiastGminPowWoj();

                foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
                {
                    // Unticked rows are skipped.
                    if (!dsRow.Zaznaczenie) continue;

                    xOsoba = XKOP.DajObiekt("XKP", dsRow.NrEwid);
                    docOsoba = DajDokument(dsRow.NrEwid, "XKP");
                    kpkopRow = KPKOP.DajObiekt("XKP", dsRow.NrEwid);

                    String KodGusZmur = "";
                    String KodGusMiejRej = "";
                    String KodGusMiejZam = "";

                    String strakRegon = "";
                    String kodZawWykon = "";
                    String nazGusZmur = "";
                    String nazGusMiejRej = "";
                    String nazGusMiejZam = "";

                    uprOsoba = KPKUPiCUZUS.DajObiekt(new Nullable<Char>(dsRow.TypUmowy[0]), new Nullable<Int32>(dsRow.NrEwid), dsRow.NrUmowy, dsRow.KodUbZUS, new Nullable<DateTime>(dsRow.OkresOd));

                    if (uprOsoba == null)
                        MessageBox.Show(" zly rekord..... ");

                    KPSlRozne slOneRow = KPSlRozne.DajObiekt("101", kpkopRow.obywKraj);
                    if (slOneRow != null) KodGusZmur = slOneRow.nazwa;

                    MiastoGminaPowiatWoj xmias = sl1.DajDaneDlaMiasta((short)xOsoba.adStNrMiasta);
                    if (xmias != null)
                    {
                        KodGusMiejRej = xmias.NzMiasta;
                        nazGusMiejRej = xmias.NzGmina;
                    }

                    MiastoGminaPowiatWoj xmias1 = sl1.DajDaneDlaMiasta((short)xOsoba.adTNrMiasta);
                    if (xmias1 != null)
                    {
                        KodGusMiejZam = xmias1.NzMiasta;
                        nazGusMiejZam = xmias1.NzGmina;
                    }

                    MiastoGminaPowiatWoj xmias2 = sl1.DajDaneDlaMiasta((short)xOsoba.adKNrMiasta);
                    if (xmias2 != null)
                    {
                        nazGusZmur = xmias2.NzMiasta;
                    }

                    string zawod = null;
                    KPSlRozne slRekordZaw = KPSlRozne.DajObiekt("103", kpkopRow.kodZawoduWykon);
                    if (slRekordZaw != null && !String.IsNullOrWhiteSpace(slRekordZaw.kodGUS) && !(slRekordZaw.kodGUS.Trim().Length < 6))
                    {
                        zawod = Strings.LimitLength(slRekordZaw.kodGUS.Trim(), 6);
                        if (zawod == "000000")
                        {
                            zawod = null;
                        }
                    }

                    // Rows without a contract record are skipped after the lookups, as in ZUA.
                    if (uprOsoba == null) continue;

                    formularz = new ZUS_ZZA();

                    // Both dates are wrapped in Nullable but are never null. When ObowOZ is not
                    // "O", the default DateTime, year 1, is passed instead of OkresOd.
                    zus_ZZA_Item = new ZUS_ZZA_Item
                        (
                            xOsoba.pESEL,
                            xOsoba.nIP,
                            docOsoba.typDokum,
                            docOsoba.nrDokum,
                            xOsoba.nazwisko.ToUpper(),
                            xOsoba.imie1.ToUpper(),
                            xOsoba.dataUrodz,
                            xOsoba.imie2.ToUpper(),
                            kpkopRow.nazRodowe,
                            KodGusZmur,
                            xOsoba.plec,
                            dsRow.KodUbZUS,
                            zawod,
                            new Nullable<DateTime>((dsRow.ObowOZ == "O" ? dsRow.OkresOd : new DateTime() )),
                            uprOsoba.kodNFZ,
                            new Nullable<DateTime>((dsRow.ObowOZ == "O" ? dsRow.OkresOd : new DateTime())),
                            uprOsoba.kodNFZ,
                            xOsoba.adStKod,
                            KodGusMiejRej,
                            nazGusMiejRej,
                            xOsoba.adStUlica,
                            xOsoba.adStNrDomu,
                            xOsoba.adStNrMiesz,
                            XMedia.DajNumerTelefonuDom("XKP", dsRow.NrEwid),
                            xOsoba.adStKraj,
                            xOsoba.adTKod,
                            KodGusMiejZam,
                            nazGusMiejZam,
                            xOsoba.adTUlica,
                            xOsoba.adTNrDomu,
                            xOsoba.adTNrMiesz,
                            "",
                            xOsoba.adTKraj,
                            xOsoba.adKKod,
                            nazGusZmur,
                            xOsoba.adKUlica,
                            xOsoba.adKNrDomu,
                            xOsoba.adKNrMiesz,
                            "",
                            xOsoba.adKKraj,
                            XMedia.DajAdresEmail("XKP", dsRow.NrEwid)
                        );

                    String strNrEwid = ((int)dsRow.NrEwid).ToString();

                    // Same purpose handling and numbering as for ZUA.
                    formularz.TworzFormularz(zus_ZZA_Item, strNrEwid, (parCelDokumentu == "0"), (parCelDokumentu != "0" ? (String)parCelDokumentu : null), ++nrKolejny, parDataDok);

                    KPZUSDOK_Zglosz("ZZA", dsRow.NrEwid, 0, parDataDok, xOsoba );

                    // As for ZUA, only purpose "0" stamps the contract with the document date.
                    if (parCelDokumentu == "0")
                    {
                        uprOsoba.dataDokZglosz = new Nullable<DateTime>(parDataDok);
                        uprOsoba.Modyfikuj();
                    }

                }//Конец foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
            }
            catch
            {
                throw;
            }


        }//Конец KPEkspZUS_Form_ZZA

        /// <summary>
        /// Builds a ZIUA for each ticked row. The data already held in the person's stored
        /// registration record is paired with the person's current data. Unlike ZUA and ZZA, no
        /// contract record is read or changed.
        /// </summary>
        private void KPEkspZUS_Form_ZIUA(DateTime parDataDok, string parCelDokumentu)
        {
            try
            {
                ZUS_ZIUA formularz = null;
                ZUS_ZIUA_Item zus_ZIUA_Item = null;
                XKOP xOsoba = null;
                XKOPDokId docOsoba = null;

                foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
                {
                    if (!dsRow.Zaznaczenie)
                        continue;

                    xOsoba = XKOP.DajObiekt("XKP", dsRow.NrEwid);
                    docOsoba = DajDokument(dsRow.NrEwid, "XKP");

                    formularz = new ZUS_ZIUA();

                    // The stored record gives the older identity data placed first in the item.
                    KPZUSDokZglosz daneZUSFromKP = KPZUSDokZglosz.DajObiektMaxDataBezZCNA(dsRow.NrEwid);
                    if (daneZUSFromKP == null)
                    {
                        // With no stored record, one is written for ZIUA and the lookup is
                        // repeated. Such a person then gets a second write below, after the form
                        // is made.
                        KPZUSDOK_Zglosz("ZIUA", dsRow.NrEwid, 0, parDataDok, xOsoba );
                        daneZUSFromKP = KPZUSDokZglosz.DajObiektMaxDataBezZCNA(dsRow.NrEwid);
                    }

                    // If the lookup still finds nothing, no form is made for the row and nrKolejny
                    // is not advanced.
                    if (daneZUSFromKP != null)
                    {
                        // Stored data comes first, with empty document type and number, then the
                        // person's current data. dataUrodz.Value requires the stored birth date to
                        // be set.
                        zus_ZIUA_Item = new ZUS_ZIUA_Item
                            (
                                daneZUSFromKP.pesel,
                                daneZUSFromKP.nIPZUS,
                                "",
                                "",
                                daneZUSFromKP.nazwiskoZUS.ToUpper(),
                                daneZUSFromKP.imie1ZUS.ToUpper(),
                                daneZUSFromKP.dataUrodz.Value,
                                xOsoba.pESEL,
                                xOsoba.nIP,
                                docOsoba.typDokum,
                                docOsoba.nrDokum,
                                xOsoba.nazwisko.ToUpper(),
                                xOsoba.imie1.ToUpper(),
                                xOsoba.dataUrodz
                            );

                        // The purpose code is passed as given, with no "0" special case, and takes
                        // the next sequence number.
                        formularz.TworzFormularz(zus_ZIUA_Item, parCelDokumentu, ++nrKolejny, parDataDok);

                        KPZUSDOK_Zglosz("ZIUA", dsRow.NrEwid, 0, parDataDok, xOsoba );

                    }

                }//Конец foreach (DSExportZus.RetListaOsobRow dsRow in ds.RetListaOsob)
            }
            catch
            {
                // Rethrows unchanged, as in the other generators.
                throw;
            }
        }//Конец KPEkspZUS_Form_ZIUA
    }
}
