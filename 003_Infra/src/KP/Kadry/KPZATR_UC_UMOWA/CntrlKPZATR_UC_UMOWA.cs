/*
 * Maintains per-contract pay templates (KPUCPlaceWzor rows) for KPKUPiC contracts and turns them
 * into bills. ZUS contribution rows come from an individual record or a template's flags,
 * income-type rows come from KPSlRodzPrzy, and PPK rows come from the person's active PPK record.
 * Bills (KPUCRachunki) are added by NowaRata or numbered by NowyRachunek.
 * KP_UC_RACH_SKLADNIKI_Generuj fills a bill from the latest effective template rows,
 * WyliczSkladnikiRachunku recomputes it through the payroll engine, and DoListy and ZListy move it
 * onto or off a payroll list. The only shared state is the Uprawnienia object, which gives
 * database access and the login stamped on written rows, and the same PPK eligibility test is
 * repeated before template generation, bill numbering and component generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.KP.Slowniki;
using Infra.KP.PPK;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.ListaPlac;
using Infra.Typy;
using Infra.KP.Kadry.KPPLA;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPZATR_UC_UMOWA
{
    /// <summary>
    /// Keeps no state between calls apart from upr. The methods work through static lookups and
    /// Dopisz/Modyfikuj/Usun calls on the domain classes, so the order in which a form calls them
    /// decides what is already in the database.
    /// </summary>
    public class CntrlKPZATR_UC_UMOWA
    {
        /// <summary>
        /// Source of the database access object used for transactions and of the login written as
        /// operator on created rows.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// The permissions object is stored as given; every database transaction and operator stamp
        /// below goes through it.
        /// </summary>
        public CntrlKPZATR_UC_UMOWA(Uprawnienia upr)
        {
            this.upr = upr;
        }
        /// <summary>
        /// Opens the contract form modally and passes this controller, so the form can call back
        /// into the internal methods below. Control returns only after the dialog closes.
        /// </summary>
        public void PokazSlownik(KPKUPiC umowa, Infra.XInfra.XKP.WybranaOsobaXKOP osoba, DateTime? dataZmiany, IWin32Window oknoRodzica)
        {
            FrmKPZATR_UC_UMOWA frm = new FrmKPZATR_UC_UMOWA(this, upr, umowa, osoba, dataZmiany);
            frm.ShowDialog(oknoRodzica);
        }
        //2019-06-19, limity dodatkowe
        internal bool CzyTabelaSkladnikaMaKategorie(int nrTablicyKP)
        {
            return XInfra.XKPSlowniki.KPLimityNaglowki.CzyTabelaMaKategorie(nrTablicyKP);
        }

        /// <summary>
        /// Fills ds in place with the monthly limit rows of table nrTabeliKP valid up to dataMax.
        /// Nothing is returned.
        /// </summary>
        internal void DajKPLimityMcDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, System.Data.DataSet ds)
        {
            Infra.XInfra.XKPSlowniki.KPLimityMc.DajWszystkoDlaTabeliIDaty(nrTabeliKP, dataMax, ds);
        }

        /// <summary>
        /// Yearly counterpart of the monthly limit loader. It fills ds in place in the same way.
        /// </summary>
        internal void DajKPLimityRokDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, System.Data.DataSet ds)
        {
            Infra.XInfra.XKPSlowniki.KPLimityRok.DajWszystkoDlaTabeliIDaty(nrTabeliKP, dataMax, ds);
        }

        /// <summary>
        /// Clears the template table before loading, so rows for an earlier contract or date do not
        /// mix with the new ones.
        /// </summary>
        internal void GetDataWzor(DSKPZATR_UC_UMOWA ds, int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            // Any exception while clearing or loading is swallowed. The table then holds whatever
            // rows were loaded before the failure, possibly none.
            try
            {
                ds.KPUCPlaceWzor.Clear();
                KPUCPlaceWzor.DajWszystkoFrmKPZATR_UC_UMOWA(ds, nrEwid, typUmowy, nrUmowy, dataZmiany);
            }
            catch
            { 

            }
        }

        /// <summary>
        /// Regenerates the ZUS contribution template rows for each contribution type of dictionary
        /// area "U". PPK rows are added afterwards only when the contract has OEOR rows and the
        /// person has an active PPK record. A failure for one type is ignored so the remaining
        /// types still run, and the method returns true on every path that finishes. When ds is
        /// null a new DataSet is created only to hold the type list.
        /// </summary>
        internal bool KPUCGenerujSkladkiZUS(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, DSKPZATR_UC_UMOWA ds = null)
        {

            #region 2022-12-18; Logika naliczenia PPK
            // Computes the last day of dataZmiany's month. A change on the 15th of February gives
            // the 1st of February, then the 1st of March, then the last day of February. The
            // insurance record is chosen for that month end, not for the change day.
            DateTime dataKoniecMc = new DateTime(dataZmiany.Year, dataZmiany.Month, 1);
            dataKoniecMc = dataKoniecMc.AddMonths(1);
            dataKoniecMc = dataKoniecMc.AddDays(-1);
            // Picks the newest "P" insurance record of the contract up to the month end. Its
            // kodUbZUS, statusUb and okresOd drive every contribution type below, and they are
            // read without a null check, so this record must exist.
            KPKUPiCUZUS umowaZUS_1st = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(typUmowy, nrEwid, nrUmowy, "P", dataKoniecMc, "");
            //2019-11-13, rodzaj ubezp wyznaczaj na m-c daty naliczenia, nie daty zmian
            string kodUbZUS = umowaZUS_1st.kodUbZUS;

            // KPUCGenerujSkladkiZUSTyp receives okresOd of the insurance record as its dataZmiany
            // and the requested change date as its dataUmowy.
            DateTime dataMaxDlaSkladnikow = dataZmiany;
            DateTime dataMinDlaSkladnikow = (DateTime)umowaZUS_1st.okresOd;
            #endregion

            // A caller that passes its own DataSet gets KPSlTypSkPl replaced there, because the
            // table is cleared and refilled.
            if (ds == null) ds = new DSKPZATR_UC_UMOWA();
            ds.KPSlTypSkPl.Clear();
            // Loads the contribution types of area "U". The loop below runs once per loaded row,
            // so an empty area writes no ZUS rows.
            Infra.XInfra.KPSlTypSkPl.DajObszarSlownika("U", ds);
            // The access object is fetched here, but no transaction is opened, so each row written
            // below is saved on its own.
            Infra.Bazy.DostepBd db = upr.DajDostepBd();
            bool czyJestCalkowityPPK = false;
            bool czyJestIndywidualnyPPK = false;
            //2022-12-13, nowa wersja PPK
            KPKOP_PPK kpkop_PPK = null;
            KPKOP_PPK kpkop_PPK_ost = null;
            CntrlPPK pPK = new CntrlPPK(upr);

            // Only the active company PPK configuration counts. Without one, no personal PPK
            // record is looked up and no PPK rows are generated.
            XFirmaCechyPPK firmaPPK = XFirmaCechyPPK.DajObiektAktywny();
            if (pPK != null && firmaPPK != null)
            {
                KPKOP_PPK kpkop_pPKFirma = null;//bieżący wpis                
                // kpkop_PPK_ost receives the person's current PPK record for dataZmiany. The
                // company-level out value is not used afterwards.
                pPK.DajAktualnyKPKOP_PPKOsobyNaDzien(firmaPPK.idPPK, nrEwid, dataZmiany, out kpkop_pPKFirma, out kpkop_PPK_ost);
                if (kpkop_PPK_ost != null)
                {
                    //2023-02-22, bieżący jest aktywny, i nie ma daty wystąpienia, ani tez posiada wyznaczoną datę wystąpienia, która jest przyszła w stosunku do chcących naliczyć
                    if (pPK.DajStatusWgZdarzenia(kpkop_PPK_ost.zdarzenie, true) == StatusPPKEnum.Aktywny &&
                        ((!kpkop_PPK_ost.dataWystapienia.HasValue) || kpkop_PPK_ost.dataWystapienia.Value > dataZmiany))
                    {
                        // The record is accepted only while the status derived from its event is
                        // Aktywny and it has either no exit date or one later than dataZmiany. An
                        // exit on or before the change day disqualifies it.
                        kpkop_PPK = kpkop_PPK_ost;
                    }
                }
            }
            // True when the contract has OEOR template rows at dataZmiany. PPK rows need this
            // together with an accepted PPK record.
            czyJestCalkowityPPK = KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(nrEwid, typUmowy, nrUmowy, dataZmiany);
            // Mirrors kpkop_PPK, so the later three-way test reduces to OEOR rows present plus an
            // accepted record.
            czyJestIndywidualnyPPK = kpkop_PPK != null;

            foreach (DSKPZATR_UC_UMOWA.KPSlTypSkPlRow rowTypSkladki in ds.KPSlTypSkPl.Rows)
            {
                try
                {
                    // statusUb.Value is read from the insurance record, so that record must carry
                    // a status for any type to be processed.
                    KPUCGenerujSkladkiZUSTyp(nrEwid, typUmowy, nrUmowy, dataMinDlaSkladnikow, rowTypSkladki.TypSkPl, kodUbZUS, umowaZUS_1st.statusUb.Value, ds, dataMaxDlaSkladnikow);
                }
                catch
                {
                }
            }
            if (czyJestCalkowityPPK && kpkop_PPK != null && czyJestIndywidualnyPPK)
            {
                // PPK rows are written only after all contribution types have been processed.
                KPUCGenerujPPK(nrEwid, typUmowy, nrUmowy, dataZmiany, kpkop_PPK);
            }
            return true;
        }

        #region 2022-12-18; Logika naliczenia PPK

        /// <summary>
        /// Inserts the PPK template rows of the contract dated dataWplaty. S0PPK1 is always
        /// written. S0PPK2 uses either the individual percentage or the limit table. S0PPK3 and
        /// S0PPK4 are written only for positive extra percentages. The tax-percentage component of
        /// S7PPK's income type is added when the contract's own income code differs. Rows that
        /// already exist under the same key are left unchanged, never updated, and the method
        /// returns false without writing when no start date can be chosen.
        /// </summary>
        internal bool KPUCGenerujPPK(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, KPKOP_PPK kpkop_ppk)
        {
            // The contract may be null here; the date choice below handles that case.
            KPKUPiC umowa = KPKUPiC.DajObiekt(typUmowy, nrEwid, nrUmowy);
            XSlSkPl skPPK1 = Infra.XInfra.XSlSkPl.DajObiekt("S0PPK1");
            // The minMc values of these monthly limits become the stored values of S0PPK1 and, for
            // non-individual contributions, of S0PPK2.
            KPLimityMc limit1 = KPLimityMc.DajObiektNajstarszyDoDaty(skPPK1.nrTablicyKP, dataZmiany, 1);
            XSlSkPl skPPK2 = Infra.XInfra.XSlSkPl.DajObiekt("S0PPK2");
            KPLimityMc limit2 = KPLimityMc.DajObiektNajstarszyDoDaty(skPPK2.nrTablicyKP, dataZmiany, 1);
            XSlSkPl skPPK7 = Infra.XInfra.XSlSkPl.DajObiekt("S7PPK");
            XSlSkPl skWynagDodatkowo = null;
            KPLimityMc limitWynagDodatkowo = null;
            // The extra component is added only when the contract's income code is not S7PPK's
            // own. Its code is the sklProcPodatku of S7PPK's income type, and its limit comes from
            // that component's table.
            if (umowa != null && skPPK7 != null && umowa.kodPrzych != skPPK7.kodPrzych)
            {
                KPSlRodzPrzy przychod = KPSlRodzPrzy.DajObiekt(skPPK7.kodPrzych);
                if (przychod != null)
                {
                    skWynagDodatkowo = Infra.XInfra.XSlSkPl.DajObiekt(przychod.sklProcPodatku);
                    limitWynagDodatkowo = KPLimityMc.DajObiektNajstarszyDoDaty(skWynagDodatkowo.nrTablicyKP, dataZmiany, 1);
                }
            }

            DateTime dataWplaty;
            // dataWplaty is the earlier of the contract start and the first PPK accrual date. A
            // contract starting on the 10th with first accrual on the 1st gives the 1st. Without a
            // contract the accrual date is used. When both are missing, or both exist but no
            // accrual date is set, the method returns false.
            if (umowa != null && kpkop_ppk != null && kpkop_ppk.data1Naliczenia.HasValue)
            {
                if (umowa.dataUmowyOd < kpkop_ppk.data1Naliczenia.Value)
                    dataWplaty = umowa.dataUmowyOd;
                else
                    dataWplaty = kpkop_ppk.data1Naliczenia.Value;
            }
            else if (umowa != null && kpkop_ppk == null)
                dataWplaty = umowa.dataUmowyOd;
            else if (umowa == null && kpkop_ppk != null)
                dataWplaty = kpkop_ppk.data1Naliczenia.Value;
            else
                return false;

            // The values from the limit and the table numbers are stored as given, and each row is
            // stamped with the caller's login and the current time.
            KPUCPlaceWzor pPK1 = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
                "S0PPK1", "", null, 0, 0, 0, limit1.minMc, 24, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            KPUCPlaceWzor pPK2 = null;
            KPUCPlaceWzor pPK3 = null;
            KPUCPlaceWzor pPK4 = null;
            KPUCPlaceWzor pWynagDodatkowo = null;
            // An individual contribution stores the person's own percentage with table 0.
            // Otherwise the rate is limit2.minMc with table 25.
            if (kpkop_ppk.czyIndywWplata.Value)
            {
                pPK2 = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
                "S0PPK2", "", null, 0, 0, 0, kpkop_ppk.indywWplataProcent, 0, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            }
            else
            {
                pPK2 = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
               "S0PPK2", "", null, 0, 0, 0, limit2.minMc, 25, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            }
            // The employer's extra contribution row exists only for a percentage above zero. A
            // zero percentage leaves pPK3 null, so it is skipped when saving.
            if (kpkop_ppk.firmaDodProcent.Value > 0)
            {
                pPK3 = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
                "S0PPK3", "", null, 0, 0, 0, kpkop_ppk.firmaDodProcent.Value, 0, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            }
            // The condition and the stored value both use indywWplataDodatProcent.
            if (kpkop_ppk.indywWplataDodatProcent.HasValue && kpkop_ppk.indywWplataDodatProcent.Value > 0)
            {
                pPK4 = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
               "S0PPK4", "", null, 0, 0, 0, kpkop_ppk.indywWplataDodatProcent.Value, 0, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            }
            // Both the component and its limit must have been found, which happens only when the
            // income-code test above passed.
            if (skWynagDodatkowo != null && limitWynagDodatkowo != null)
            {
                pWynagDodatkowo = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataWplaty,
               skWynagDodatkowo.kodSkl, "", null, 0, 0, 0, limitWynagDodatkowo.minMc, skWynagDodatkowo.nrTablicyKP, '\0', null, null, "", "", "", upr.Login, DateTime.Now);
            }

            // The existence check uses the contract, dataZmiany and the component code, so running
            // again with the same dates adds nothing and does not refresh the stored percentages.
            if (pPK1 != null && !KPUCPlaceWzor.CzyIstnieje(pPK1.nrEwid, pPK1.typUmowy, pPK1.nrUmowy, pPK1.dataZmiany, pPK1.kodSkladn))
                pPK1?.Dopisz();
            if (pPK2 != null && !KPUCPlaceWzor.CzyIstnieje(pPK2.nrEwid, pPK2.typUmowy, pPK2.nrUmowy, pPK2.dataZmiany, pPK2.kodSkladn))
                pPK2?.Dopisz();
            if (pPK3 != null && !KPUCPlaceWzor.CzyIstnieje(pPK3.nrEwid, pPK3.typUmowy, pPK3.nrUmowy, pPK3.dataZmiany, pPK3.kodSkladn))
                pPK3?.Dopisz();
            if (pPK4 != null && !KPUCPlaceWzor.CzyIstnieje(pPK4.nrEwid, pPK4.typUmowy, pPK4.nrUmowy, pPK4.dataZmiany, pPK4.kodSkladn))
                pPK4?.Dopisz();
            if (pWynagDodatkowo != null && !KPUCPlaceWzor.CzyIstnieje(pWynagDodatkowo.nrEwid, pWynagDodatkowo.typUmowy, pWynagDodatkowo.nrUmowy, pWynagDodatkowo.dataZmiany, pWynagDodatkowo.kodSkladn))
                pWynagDodatkowo?.Dopisz();

            return true;
        }
        #endregion;

        /// <summary>
        /// Creates, updates or ends the two template rows of one contribution type: the insured
        /// part (kodProcSklUbezp) and the payer part (kodProcSklPlatnik) of KPSlTytUZUSDef.
        /// dataZmiany is the date of the individual record or insurance period, and dataUmowy is
        /// the date under which existing rows are looked up. Throws when neither an individual
        /// record nor a template exists, and returns false after a message when the type has no
        /// component configuration. Otherwise it returns true, including when nothing had to be
        /// done.
        /// </summary>
        internal bool KPUCGenerujSkladkiZUSTyp(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany, string typSklZus, string kodUbZus, char statusUb, DSKPZATR_UC_UMOWA ds, DateTime dataUmowy)
        {
            //2019-11-18, Ilość składników zależy od typu składek: emerytalne, rentowe, chorobowe, wypadkowe, FP, FGSP 
            KPKUPiCSklZUS skZUSui = KPKUPiCSklZUS.DajObiekt(nrEwid, typUmowy, nrUmowy, dataZmiany, typSklZus);
            //2019-11-19, czy w szablonie jest cos wpisane dla danego typu składki
            KPSlSklZUS skZUStSz = KPSlSklZUS.DajObiektDataZmianyMax(kodUbZus, statusUb, typSklZus, dataZmiany);

            // Both lookups use dataZmiany. The individual record is specific to this person,
            // contract and type, while the template is chosen by kodUbZus, statusUb and type.
            if (skZUSui == null && skZUStSz == null)
                throw new Exception("Brak wpisów w tabelach KPKUPiCSklZUS lub KPSlSklZUS");
            //2019-11-19; (1) jeżeli jest wpis indywidualny dla osoby dla tego typu składki 
            //(1.1) i oba pola mają wartość 'T' - Pobierz proces automatycznego naliczenia składki z tabeli KPSlDefTypUZUS
            //(1.2) i przynajmniej jedno z pól ma wartość 'N' - Usunąć ten typ składki ze wzoru
            //(2) jeżeli nie ma wpisu indywidualnego for dla tego typu składki
            //(2.1) Jeżeli jest wpis w szablonie
            //(2.1.1) i oba pola mają wartość 'T' - Pobierz proces automatycznego naliczenia składki z tabeli KPSlDefTypUZUS
            //(2.1.2) i przynajmniej jedno z pól ma wartość 'N' - Usunąć ten typ składki ze wzoru

            if (((skZUSui != null) && (skZUSui.obowUbezp.Value != 'N' || skZUSui.obowPlatnik.Value != 'N')) ||
                ((skZUStSz != null) && !(skZUStSz.obowUbezp.Value == 'N' && skZUStSz.obowPlatnik.Value == 'N')))
            {
                // This block runs when either source has a flag other than 'N'. Inside it the
                // individual record, when present, decides which codes are active. An individual
                // record with both flags 'N' therefore leads to the ending branches even if the
                // template would keep the rows. When neither source has such a flag, existing rows
                // are not touched.
                KPSlTytUZUSDef tytUZusDef = KPSlTytUZUSDef.DajObiektDoDaty(kodUbZus, typSklZus, dataZmiany);
                if (tytUZusDef == null)
                {
                    Infra.Standardy.OknaDialogowe.AsteriskSzablon("Nie skonfigurowano składników płac dla ubezpieczenia typu " + typSklZus + " z kodem ubezpieczenia " + kodUbZus, "Błąd");
                    return false;
                }

                //Sprawdź czy sklwnik procentowy podstawy ubezpieczenia, (czy ubezpieczony obowiązkowy) lub sprawdź czy wpłata do zus (czy obowiązkowy płatnik)                
                string kodUbezp = "";
                // An active code stays "" when its flag is 'N'. The *DoAkcji codes always hold the
                // configured code, so a row left from an earlier run can still be found and ended.
                string kodNaliczSum = "";
                string kodUbezpDoAkcji = "";
                string kodNaliczSumDoAkcji = "";
                if (skZUSui != null)
                {
                    kodUbezp = skZUSui.obowUbezp.Value != 'N' ? tytUZusDef.kodProcSklUbezp : "";
                    kodNaliczSum = skZUSui.obowPlatnik.Value != 'N' ? tytUZusDef.kodProcSklPlatnik : "";

                    kodUbezpDoAkcji = tytUZusDef.kodProcSklUbezp;
                    kodNaliczSumDoAkcji = tytUZusDef.kodProcSklPlatnik;
                }
                else
                {
                    kodUbezp = skZUStSz.obowUbezp.Value != 'N' ? tytUZusDef.kodProcSklUbezp : "";
                    kodNaliczSum = skZUStSz.obowPlatnik.Value != 'N' ? tytUZusDef.kodProcSklPlatnik : "";

                    kodUbezpDoAkcji = tytUZusDef.kodProcSklUbezp;
                    kodNaliczSumDoAkcji = tytUZusDef.kodProcSklPlatnik;
                }
                //Generuj wpis składki - ubezpiczeniowa
                KPUCPlaceWzor plaWzor = KPUCPlaceWzor.DajObiekt(nrEwid, typUmowy, nrUmowy, dataUmowy, kodUbezp);
                // The existing row is looked up with dataUmowy as its date, while a new row may be
                // dated dataZmiany.
                if (kodUbezp != "")
                {
                    if (plaWzor == null)
                    {
                        //2022-08-30; lepiej na potrzeby wyliczenia kodu klucza brać najstarszy do końca umowy, a nie z kodu składnika
                        //bo jeżeli w czasie trwania umowy limit się zmieni, a wyznaczyłem na podstawie jego starej wartości to niema
                        //możliwości wymuszenia jego przeliczenia przy przenaliczeniu umowy
                        KPLimityMc limitMc = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(Infra.XInfra.XSlSkPl.DajObiekt(kodUbezp).nrTablicyKP, dataZmiany); //wyciąga min, wziąż pod uwagę minimalną wartość wskazaną w tabeli limitów
                        // Uses the oldest monthly limit up to dataZmiany with the lowest ordinal.
                        // Its minMc and kateg seed the new row, and they are read without a null
                        // check, so this limit must exist.
                        plaWzor = new KPUCPlaceWzor();
                        plaWzor.nrEwid = nrEwid;
                        plaWzor.typUmowy = typUmowy;
                        // After the key fields, the row date is set to dataZmiany when an
                        // individual record exists and to dataUmowy when only the template
                        // applies.
                        plaWzor.nrUmowy = nrUmowy;

                        //jak ZUS to dajemy dataZmiany, jak UOP to dataUmowy
                        if (skZUSui != null)
                            plaWzor.dataZmiany = dataZmiany;
                        else
                            plaWzor.dataZmiany = dataUmowy;

                        plaWzor.kodSkladn = kodUbezp;
                        // The key code is derived from the component code itself rather than taken
                        // from the limit.
                        plaWzor.kodKluczaWzor = XInfra.XKPSlowniki.KPOpisKlZal.DajKodKluczaDla12345(kodUbezp);
                        plaWzor.nrTabeliProc = 0;
                        plaWzor.wartosc = limitMc.minMc;
                        plaWzor.waluta = null;
                        plaWzor.kwotaBazowa = 0;
                        plaWzor.procPodstawy = 0;
                        plaWzor.ilosc = 0;
                        plaWzor.metoda = '\0';
                        plaWzor.kateg = limitMc.kateg;
                        plaWzor.waluta = "";
                        plaWzor.jMiary = "";
                        //2019-11-19, odpowiednio generować date do ktorej będę mieć ważność
                        //jeżeli składka zf jest nowsza niż data umowy to której ważność odcinam 
                        //to waznosc wygeneruj obowiazku do konca umowy, alternatywnie wygeneruj ważnosc do daty składki zus
                        if (dataZmiany != dataUmowy)
                        {
                            //pobierz szablon z datą najnowszą jeżeli isnieje to anuluj ewidencję składki
                            KPKUPiCSklZUS skUP = KPKUPiCSklZUS.DajObiektDataZmianyWiekszaOd(nrEwid, typUmowy, nrUmowy, dataZmiany, typSklZus);
                            // When the individual record returned by DajObiektDataZmianyWiekszaOd
                            // has both flags 'N', the row ends the day before that record's
                            // okresOd. An okresOd on the 1st gives validity up to the last day of
                            // the previous month. In every other case the row stays open (dataWazn
                            // null).
                            if ((skUP != null) && skUP.obowPlatnik.HasValue && skUP.obowPlatnik.Value == 'N' &&
                                skUP.obowUbezp.HasValue && skUP.obowUbezp.Value == 'N')
                            {
                                //2019-11-19; odjęcie 1 dnia powoduje tak naprawdę że anulowanie tej składki nastąpi ze skutkiem w dniu istnienia umowy dlatego odejmowanie
                                plaWzor.dataWazn = ((DateTime)skUP.okresOd).AddDays(-1);
                            }
                            else
                            {
                                plaWzor.dataWazn = null;
                            }
                        }
                        else
                        {
                            plaWzor.dataWazn = null;
                        }
                        // A failed insert is retried as an update of the same row.
                        try
                        {
                            plaWzor.Dopisz();
                        }
                        catch
                        {
                            plaWzor.Modyfikuj();
                        }
                    }
                    else // jest plaWzor - czyli modyfikuj o aktualne dane
                    {
                        //2019-11-19, odpowiednio generować date do ktorej będę mieć ważność
                        //jeżeli składka zf jest nowsza niż data umowy to której ważność odcinam 
                        //to waznosc wygeneruj obowiazku do konca umowy, alternatywnie wygeneruj ważnosc do daty składki zus
                        if (dataZmiany != dataUmowy)
                        {
                            //pobierz szablon z datą najnowszą jeżeli isnieje to anuluj ewidencję składki
                            KPKUPiCSklZUS skUP = KPKUPiCSklZUS.DajObiektDataZmianyWiekszaOd(nrEwid, typUmowy, nrUmowy, dataZmiany, typSklZus);
                            // This applies the same validity rule as for a new row. Only dataWazn
                            // changes here; value and category keep what is stored.
                            if ((skUP != null) && skUP.obowPlatnik.HasValue && skUP.obowPlatnik.Value == 'N' &&
                                skUP.obowUbezp.HasValue && skUP.obowUbezp.Value == 'N')
                            {
                                //2019-11-19; odjęcie 1 dnia powoduje tak naprawdę że anulowanie tej składki nastąpi ze skutkiem w dniu istnienia umowy dlatego odejmowanie
                                plaWzor.dataWazn = ((DateTime)skUP.okresOd).AddDays(-1);
                            }
                            else
                            {
                                plaWzor.dataWazn = null;
                            }
                        }
                        else
                        {
                            plaWzor.dataWazn = null;
                        }
                        plaWzor.Modyfikuj();
                    }
                }
                else //nie ma składnika kodUbezp - ale sprawdź czy mam go anulować ze zbioru
                {
                    // With the insured part inactive, the row stored under the configured code is
                    // ended the day before dataZmiany. dataZmiany on the 10th gives dataWazn on
                    // the 9th. When dataZmiany is not after dataUmowy the row is left as is.
                    plaWzor = KPUCPlaceWzor.DajObiekt(nrEwid, typUmowy, nrUmowy, dataUmowy, kodUbezpDoAkcji);
                    if (plaWzor != null)
                    {
                        //anuluj przez ustawienie obowiązywania do dnia poprzedniego w stosunku do składki nowszej
                        if (dataZmiany > dataUmowy)
                        {
                            plaWzor.dataWazn = dataZmiany.AddDays(-1);
                            plaWzor.Modyfikuj();
                        }
                    }
                }
                //Generuj wpis składki - sumaryczna
                plaWzor = KPUCPlaceWzor.DajObiekt(nrEwid, typUmowy, nrUmowy, dataUmowy, kodNaliczSum);
                // The payer part follows the same create, update or end flow as the insured part,
                // using kodNaliczSum.
                if (kodNaliczSum != "")
                {
                    if (plaWzor == null)
                    {
                        //2022-08-30; lepiej na potrzeby wyliczenia kodu klucza brać najstarszy do końca umowy, a nie z kodu składnika
                        //bo jeżeli w czasie trwania umowy limit się zmieni, a wyznaczyłem na podstawie jego starej wartości to niema
                        //możliwości wymuszenia jego przeliczenia przy przenaliczeniu umowy
                        KPLimityMc limitMc = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(Infra.XInfra.XSlSkPl.DajObiekt(kodNaliczSum).nrTablicyKP, dataZmiany); //wyciąga min, wziąż pod uwagę minimalną wartość wskazaną w tabeli limitów
                        plaWzor = new KPUCPlaceWzor();
                        plaWzor.nrEwid = nrEwid;
                        plaWzor.typUmowy = typUmowy;
                        plaWzor.nrUmowy = nrUmowy;
                        //jak ZUS to dajemy dataZmiany, jak UOP to dataUmowy
                        if (skZUSui != null)
                            plaWzor.dataZmiany = dataZmiany;
                        else
                            plaWzor.dataZmiany = dataUmowy;
                        plaWzor.kodSkladn = kodNaliczSum;
                        plaWzor.kodKluczaWzor = XInfra.XKPSlowniki.KPOpisKlZal.DajKodKluczaDla12345(kodNaliczSum);
                        plaWzor.nrTabeliProc = 0;
                        plaWzor.wartosc = limitMc?.minMc;
                        plaWzor.waluta = null;
                        plaWzor.kwotaBazowa = 0;
                        plaWzor.procPodstawy = 0;
                        plaWzor.ilosc = 0;
                        plaWzor.metoda = '\0';
                        plaWzor.kateg = limitMc?.kateg;
                        plaWzor.waluta = "";
                        plaWzor.jMiary = "";
                        //2019-11-19, odpowiednio generować date do ktorej będę mieć ważność
                        //jeżeli składka zf jest nowsza niż data umowy to której ważność odcinam 
                        //to waznosc wygeneruj obowiazku do konca umowy, alternatywnie wygeneruj ważnosc do daty składki zus
                        if (dataZmiany != dataUmowy)
                        {
                            //pobierz szablon z datą najnowszą jeżeli isnieje to anuluj ewidencję składki
                            KPKUPiCSklZUS skUP = KPKUPiCSklZUS.DajObiektDataZmianyWiekszaOd(nrEwid, typUmowy, nrUmowy, dataZmiany, typSklZus);
                            // This is the same validity test on the same contribution type as for
                            // the insured row, so both parts of a type end on the same day.
                            if ((skUP != null) && skUP.obowPlatnik.HasValue && skUP.obowPlatnik.Value == 'N' &&
                                skUP.obowUbezp.HasValue && skUP.obowUbezp.Value == 'N')
                            {
                                //2019-11-19; odjęcie 1 dnia powoduje tak naprawdę że anulowanie tej składki nastąpi ze skutkiem w dniu istnienia umowy dlatego odejmowanie
                                plaWzor.dataWazn = ((DateTime)skUP.okresOd).AddDays(-1);
                            }
                            else
                            {
                                plaWzor.dataWazn = null;
                            }
                        }
                        else
                        {
                            plaWzor.dataWazn = null;
                        }
                        try
                        {
                            // The insert-then-update fallback matches the insured part.
                            plaWzor.Dopisz();
                        }
                        catch
                        {
                            plaWzor.Modyfikuj();
                        }
                    }
                    else // jest plaWzor - czyli modyfikuj o aktualne dane
                    {
                        //2019-11-19, odpowiednio generować date do ktorej będę mieć ważność
                        //jeżeli składka zf jest nowsza niż data umowy to której ważność odcinam 
                        //to waznosc wygeneruj obowiazku do konca umowy, alternatywnie wygeneruj ważnosc do daty składki zus
                        if (dataZmiany != dataUmowy)
                        {
                            //pobierz szablon z datą najnowszą jeżeli isnieje to anuluj ewidencję składki
                            KPKUPiCSklZUS skUP = KPKUPiCSklZUS.DajObiektDataZmianyWiekszaOd(nrEwid, typUmowy, nrUmowy, dataZmiany, typSklZus);
                            // An existing payer row gets only its validity date recalculated
                            // before the update.
                            if ((skUP != null) && skUP.obowPlatnik.HasValue && skUP.obowPlatnik.Value == 'N' &&
                                skUP.obowUbezp.HasValue && skUP.obowUbezp.Value == 'N')
                            {
                                //2019-11-19; odjęcie 1 dnia powoduje tak naprawdę że anulowanie tej składki nastąpi ze skutkiem w dniu istnienia umowy dlatego odejmowanie
                                plaWzor.dataWazn = ((DateTime)skUP.okresOd).AddDays(-1);
                            }
                            else
                            {
                                plaWzor.dataWazn = null;
                            }
                        }
                        else
                        {
                            plaWzor.dataWazn = null;
                        }
                        plaWzor.Modyfikuj();
                    }
                }
                else //nie ma składnika kodSklSumaryczny - ale sprawdź czy mam go anulować ze zbioru
                {
                    // The row is ended only when the change date is later than dataUmowy, as for
                    // the insured part.
                    plaWzor = KPUCPlaceWzor.DajObiekt(nrEwid, typUmowy, nrUmowy, dataUmowy, kodNaliczSumDoAkcji);
                    if (plaWzor != null)
                    {
                        //anuluj przez ustawienie obowiązywania do dnia poprzedniego w stosunku do składki nowszej
                        if (dataZmiany > dataUmowy)
                        {
                            plaWzor.dataWazn = dataZmiany.AddDays(-1);
                            plaWzor.Modyfikuj();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes from the contract's templates the components belonging to income type kodPrzych.
        /// UsunSkladnikiRodzPrzy decides which rows those are from the loaded income type.
        /// </summary>
        public void KPUCUsunSkladnikiRodzPrzy(int nrEwid, char typUmowy, string nrUmowy, string kodPrzych)
        {
            //Pobierz rodzaju przychodu
            KPSlRodzPrzy rodzPrzy = KPSlRodzPrzy.DajObiekt(kodPrzych);
            //Usuń na usługę rodzaj przychodu infromację o składnikach
            KPUCPlaceWzor.UsunSkladnikiRodzPrzy(nrEwid, typUmowy, nrUmowy, rodzPrzy);
        }

        /// <summary>
        /// Upserts up to three template rows for income type kodPrzych dated dataZmiany:
        /// sklProcKUP, sklProcPodatku, and kodSklKUP as a summary component only when that
        /// component is of type "S" and no sklProcKUP row was built. It then inserts the income
        /// type's component package. Each of the three rows starts as a separate base object and is
        /// set to null when its code is not configured, so it is skipped when saving.
        /// </summary>
        public void KPUCGenerujSkladnikiRodzPrzy(int nrEwid, char typUmowy, string nrUmowy, string kodPrzych, DateTime dataZmiany)
        {
            KPSlRodzPrzy rodzPrzy = KPSlRodzPrzy.DajObiekt(kodPrzych);

            // Three separate instances are needed because each gets its own code and is saved
            // independently.
            KPUCPlaceWzor plaWzorSklPodstawowy = this.DajPodstawoweKPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataZmiany);
            KPUCPlaceWzor plaWzorSklProc = this.DajPodstawoweKPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataZmiany);
            KPUCPlaceWzor plaWzorSklProcSumaryczny = this.DajPodstawoweKPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataZmiany);
            if (rodzPrzy.sklProcKUP != null && rodzPrzy.sklProcKUP != "")
            {
                plaWzorSklPodstawowy.kodSkladn = rodzPrzy.sklProcKUP;
                XSlSkPl skl = XSlSkPl.DajObiekt(rodzPrzy.sklProcKUP);
                KPLimityNaglowki limitNagl = KPLimityNaglowki.DajObiekt(skl.nrTablicyKP);

                // Without a limit the value is 0. With one, the value is minMc, and the category
                // is copied only when the table header is split by category.
                KPLimityMc limit = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(skl.nrTablicyKP, dataZmiany);
                if (limit == null)
                    plaWzorSklPodstawowy.wartosc = 0;
                else
                {
                    plaWzorSklPodstawowy.wartosc = limit.minMc;
                    if (limitNagl.czyKategorie.Value)
                        plaWzorSklPodstawowy.kateg = limit.kateg;
                }
                // A currency is stored only for components measured as 'W'. Others get an empty
                // string, and a null currency symbol also becomes empty.
                if (skl.rodzajMiaryEw == 'W')
                    plaWzorSklPodstawowy.waluta = skl.syWaluty != null ? skl.syWaluty : "";
                else
                    plaWzorSklPodstawowy.waluta = "";
            }
            else
            {
                plaWzorSklPodstawowy = null;
            }


            if (rodzPrzy.sklProcPodatku != null && rodzPrzy.sklProcPodatku != "")
            {
                plaWzorSklProc.kodSkladn = rodzPrzy.sklProcPodatku;
                XSlSkPl skl = XSlSkPl.DajObiekt(rodzPrzy.sklProcPodatku);
                KPLimityNaglowki limitNagl = KPLimityNaglowki.DajObiekt(skl.nrTablicyKP);
                KPLimityMc limit = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(skl.nrTablicyKP, dataZmiany);
                if (limit == null)
                    plaWzorSklProc.wartosc = 0;
                else
                {
                    // For limit table 1 the rate (stopa) is stored instead of minMc.
                    if (skl.nrTablicyKP == 1)
                        plaWzorSklProc.wartosc = limit.stopa;
                    else
                        plaWzorSklProc.wartosc = limit.minMc;
                    if (limitNagl.czyKategorie.Value)
                        plaWzorSklProc.kateg = limit.kateg;
                }
                if (skl.rodzajMiaryEw == 'W')
                    plaWzorSklProc.waluta = skl.syWaluty != null ? skl.syWaluty : "";
                else
                    plaWzorSklProc.waluta = "";

            }
            else
            {
                plaWzorSklProc = null;
            }

            XSlSkPl skSum = XSlSkPl.DajObiekt(rodzPrzy.kodSklKUP);
            // The summary row is built only when there is no sklProcKUP row, so the two never
            // coexist from one call.
            if (skSum != null && skSum.typSkPl == "S" && plaWzorSklPodstawowy == null)
            {
                plaWzorSklProcSumaryczny.kodSkladn = rodzPrzy.kodSklKUP;
                KPLimityNaglowki limitNagl = KPLimityNaglowki.DajObiekt(skSum.nrTablicyKP);
                KPLimityMc limit = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(skSum.nrTablicyKP, dataZmiany);
                if (limit == null)
                    plaWzorSklProcSumaryczny.wartosc = 0;
                else
                {
                    plaWzorSklProcSumaryczny.wartosc = limit.minMc;
                    if (limitNagl.czyKategorie.Value)
                        plaWzorSklProcSumaryczny.kateg = limit.kateg;
                }
                if (skSum.rodzajMiaryEw == 'W')
                    plaWzorSklProcSumaryczny.waluta = skSum.syWaluty != null ? skSum.syWaluty : "";
                else
                    plaWzorSklProcSumaryczny.waluta = "";
            }
            else
            {
                plaWzorSklProcSumaryczny = null;
            }

            // Each prepared row is upserted: it is modified when a row with the same key exists
            // and inserted otherwise.
            if (plaWzorSklPodstawowy != null)
            {
                KPUCPlaceWzor temp = KPUCPlaceWzor.DajObiekt(plaWzorSklPodstawowy.nrEwid, plaWzorSklPodstawowy.typUmowy, plaWzorSklPodstawowy.nrUmowy,
                    plaWzorSklPodstawowy.dataZmiany, plaWzorSklPodstawowy.kodSkladn);
                if (temp != null)
                    plaWzorSklPodstawowy.Modyfikuj();
                else
                    plaWzorSklPodstawowy.Dopisz();
            }
            if (plaWzorSklProc != null)
            {
                KPUCPlaceWzor temp = KPUCPlaceWzor.DajObiekt(plaWzorSklProc.nrEwid, plaWzorSklProc.typUmowy, plaWzorSklProc.nrUmowy,
                     plaWzorSklProc.dataZmiany, plaWzorSklProc.kodSkladn);
                if (temp != null)
                    plaWzorSklProc.Modyfikuj();
                else
                    plaWzorSklProc.Dopisz();
            }
            if (plaWzorSklProcSumaryczny != null)
            {
                KPUCPlaceWzor temp = KPUCPlaceWzor.DajObiekt(plaWzorSklProcSumaryczny.nrEwid, plaWzorSklProcSumaryczny.typUmowy, plaWzorSklProcSumaryczny.nrUmowy,
                     plaWzorSklProcSumaryczny.dataZmiany, plaWzorSklProcSumaryczny.kodSkladn);
                if (temp != null)
                    plaWzorSklProcSumaryczny.Modyfikuj();
                else
                    plaWzorSklProcSumaryczny.Dopisz();
            }
            //2019-12-01, Pakiet składników
            System.Data.DataSet dsKodPrzych = new System.Data.DataSet();
            // Loads the component package linked to the income code into a fresh DataSet. When the
            // loader returns no table or no rows, nothing is added.
            XSlSkPl.DajKodPrzych(dsKodPrzych, kodPrzych);
            if (dsKodPrzych.Tables.Count > 0)
            {
                System.Data.DataTable tab = dsKodPrzych.Tables[0];
                if (tab.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in tab.Rows)
                    {
                        //2020-02-11; wykluczam tu generowanie PPK
                        if ((string)row["KodSkl"] == "S7PPK")
                            continue;
                        // S7PPK is skipped here, so PPK rows come only from KPUCGenerujPPK. Each
                        // package row is inserted with zero values and the package's currency, and
                        // a failed insert is ignored so the loop moves on.
                        string kodKlucza = XInfra.XKPSlowniki.KPOpisKlZal.DajKodKluczaDla12345(row["KodSkl"].ToString());
                        KPUCPlaceWzor skl = new KPUCPlaceWzor(nrEwid, typUmowy, nrUmowy, dataZmiany, row["KodSkl"].ToString(),kodKlucza, null, 0, 0, 0, 0, 0, '\0', null, null, "", row["SyWaluty"].ToString(), "", upr.Login, DateTime.Now);
                        try
                        {
                            skl.Dopisz();
                        }
                        catch
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a template row with the contract key, date and zeroed or empty secondary fields.
        /// kodSkladn, wartosc and waluta are left for the caller to fill.
        /// </summary>
        private KPUCPlaceWzor DajPodstawoweKPUCPlaceWzor(int nrEwid, char typUmowy, string nrUmowy, DateTime dataZmiany)
        {
            KPUCPlaceWzor plaWzorSkl = new KPUCPlaceWzor();
            plaWzorSkl.nrEwid = nrEwid;
            plaWzorSkl.typUmowy = typUmowy;
            plaWzorSkl.nrUmowy = nrUmowy;
            plaWzorSkl.dataZmiany = dataZmiany;
            plaWzorSkl.nrTabeliProc = 0;
            plaWzorSkl.kodKluczaWzor = "";
            plaWzorSkl.kwotaBazowa = 0;
            plaWzorSkl.procPodstawy = 0;
            plaWzorSkl.kateg = "";
            plaWzorSkl.ilosc = 0;
            plaWzorSkl.jMiary = "";
            plaWzorSkl.metoda = '\0';
            return plaWzorSkl;
        }

        /// <summary>
        /// Reloads the contract's bills into ds.Rachunki after clearing it, and returns the same
        /// DataSet for chaining.
        /// </summary>
        internal DSKPZATR_UC_UMOWA GetDataRachunkiDlaUmowy(int nrEwid, char typUmowy, string nrUmowy, DSKPZATR_UC_UMOWA ds)
        {
            ds.Rachunki.Clear();
            Infra.KP.Dziedzinowa.KPUCRachunki.DajTabRachunkiDlaUmowy(nrEwid, nrUmowy, typUmowy, ds);

            return ds;
        }

        /// <summary>
        /// Numbers a bill already stored at dataRach. First it adds PPK template rows if the person
        /// qualifies, then it gives the bill the next number, a document number and the person's
        /// bank account. nrUmowy "U12" with next number 7 gives "U12/007"; numbers above 999 are
        /// not cut. The old number and date are passed to Modyfikuj because they form the key being
        /// replaced. Returns the new number.
        /// </summary>
        internal int NowyRachunek(DateTime dataRach, KPKUPiC umowa)
        {
            #region 2022-12-18; Logika naliczenia PPK
            //2023-02-22, logika z metody KPUCGenerujSkladkiZUS -> KPUCGenerujSkladkiZUSTyp, dorzuciłem
            // sprawdzenie czy bieżący (najmłodszy) nie jest nieaktywny w kategorii "Deaktywowana", bo tak jak metoda
            // KPUCGenerujSkladkiZUS spradza czy nie ma daty wystąpienia przyszłej, która spowoduje wcześniejsze
            // wstrzymanie generowania

            bool czyJestCalkowityPPK = false;
            bool czyJestIndywidualnyPPK = false;

            //2022-12-13, nowa wersja PPK
            KPKOP_PPK kpkop_PPK = null;
            KPKOP_PPK kpkop_PPK_ost = null;
            CntrlPPK pPK = new CntrlPPK(upr);
            XFirmaCechyPPK firmaPPK = XFirmaCechyPPK.DajObiektAktywny();
            if (pPK != null && firmaPPK != null)
            {
                KPKOP_PPK kpkop_pPKFirma = null;//bieżący wpis                
                pPK.DajAktualnyKPKOP_PPKOsobyNaDzien(firmaPPK.idPPK, umowa.nrEwid, dataRach, out kpkop_pPKFirma, out kpkop_PPK_ost);
                if (kpkop_PPK_ost != null)
                {
                    //2023-02-22, bieżący jest aktywny, i nie ma daty wystąpienia, ani tez posiada wyznaczoną datę wystąpienia, która jest przyszła w stosunku do chcących naliczyć
                    if (pPK.DajStatusWgZdarzenia(kpkop_PPK_ost.zdarzenie, true) == StatusPPKEnum.Aktywny &&
                        ((!kpkop_PPK_ost.dataWystapienia.HasValue) || kpkop_PPK_ost.dataWystapienia.Value > dataRach))
                    {
                        kpkop_PPK = kpkop_PPK_ost;
                    }
                }
            }
            // This uses the same PPK eligibility rule as KPUCGenerujSkladkiZUS, applied to the
            // bill date.
            czyJestCalkowityPPK = KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRach);
            czyJestIndywidualnyPPK = kpkop_PPK != null;
            if (czyJestCalkowityPPK && kpkop_PPK != null && czyJestIndywidualnyPPK)
            {
                KPUCGenerujPPK(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRach, kpkop_PPK);
            }

            #endregion
            //2023-03-14, nowa logika nadawania numerów dokumentów
            int nrRach = Infra.KP.Dziedzinowa.KPUCRachunki.DajNastNrRach(umowa.nrEwid, umowa.nrUmowy, umowa.typUmowy);
            // The next number is taken before the bill is loaded, so both the number and the
            // document number come from the same value.
            string nrDokumZrodlo = umowa.nrUmowy + "/" + nrRach.ToString().PadLeft(3, '0');

            //2020-12-03, obecnie rachunek dodawany jako 1) 'nowy z rachunkage bieżącego' 2) rata wynikająca z kalendarza wpłat
            //dlatego teraz najpierw pobieram z bazy dane dotyczące właśnie dodawanego rachunku, 
            //w oczekiwaniu ze będę musiał odszukać dane z jego bieżącej wersji w bazie, by pobrać coś z niego co 
            //coś z niego, co nie jest "czyszczone" i generowane przy dodaniu/kopii rachunku
            Infra.KP.Dziedzinowa.KPUCRachunki rachunek = Infra.KP.Dziedzinowa.KPUCRachunki.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRach);

            //2020-12-03, uzupełnij dane bankowe
            int nrRachOld = (int)rachunek.nrRachunku;
            DateTime dataRachOld = (DateTime)rachunek.dataRachunku;
            rachunek.nrRachunku = nrRach;
            rachunek.nrDokumZrodlo = nrDokumZrodlo;
            // The account comes from the person's bank record found by this lookup. Without one,
            // the bill keeps its current account.
            XKOPBank naj = XKOPBank.DajObiekt_NrEwid_KodSklNull_PriorytetMin_DoDniaNull_OdDniaMax(umowa.nrEwid);
            if (naj != null)
                rachunek.kontoBank = naj.rachunek;
            rachunek.Modyfikuj(nrRachOld, dataRachOld);
            return nrRach;
        }

        /// <summary>
        /// Adds the next instalment bill. Its date is ilMcyPowt months after the last bill, or
        /// after the contract start when there is none, on dzienWypl capped to the month length.
        /// The date is moved back to a working day, pushed forward to keep the month gap, then
        /// moved forward past any unnumbered bill on that date. The bill is inserted with number 0
        /// and an empty document number.
        /// </summary>
        internal void NowaRata(KPKUPiC umowa)
        {
            KPUCRachunki rachOst = KPUCRachunki.DajOstatniRachunekDlaUmowy(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy);
            DateTime dataReferencyjna = rachOst == null ? umowa.dataUmowyOd : (DateTime)rachOst.dataRachunku;
            int ileRachBylo = KPUCRachunki.DajRachunkiDlaUmowy(umowa.nrEwid, umowa.nrUmowy, umowa.typUmowy).Length;
            //data teoretyczna przelewu (po dodaniu ilosci miesięcy - powtorzen np. 3), dzień wypłaty, może się okazać w weekend lub dniu wolnym dlatego inicjalizację tej daty przeniesiono poniżej
            DateTime dataRachunkuTeoretyczna = dataReferencyjna;
            int dzienWyplaty = umowa.dzienWypl;
            // The month and year are taken from the reference date shifted by the repetition
            // count, while the day is set separately below.
            int miesiacWyplaty = dataRachunkuTeoretyczna.AddMonths(umowa.ilMcyPowt).Month;
            int rokWyplaty = dataRachunkuTeoretyczna.AddMonths(umowa.ilMcyPowt).Year;

            //2020-10-01, można zostać w błedzie jeżeli dataW ypłaty wypada 31 jeżeli faktyczna liczba dni danego miesiąca ma 30 lub 28/29
            dzienWyplaty = Math.Min(dzienWyplaty, System.DateTime.DaysInMonth(rokWyplaty, miesiacWyplaty));
            dataRachunkuTeoretyczna = new DateTime(rokWyplaty, miesiacWyplaty, dzienWyplaty);


            // Moves the date back to the nearest day that is not a holiday, Saturday or Sunday. If
            // that crosses into an earlier month, the check below adds the missing months:
            // reference in September, ilMcyPowt 1, the 1st of October moved back to the 30th of
            // September gives a gap of 0, so one month is added.
            dataRachunkuTeoretyczna = XSwieta.DajDateBezSwiatSobotNiedzielWstecz(dataRachunkuTeoretyczna);

            #region 2021-07-01; Utrzymuj wskazaną liczbę powtórzeń, co spowoduje pomijanie m-cy swiat/sobót i niedziel
            /*
             Załóżmy że przyjąłem do wypisywania wyskoczyły 1-szy listopad /Wszystcy święci) i to na dodatek sobota, w tym przypadku
            posunąć data pracy do kolejnego dnia roboczego (wtorku ) i obliczyć czy nie styka się jednak liczba powtórzeń. Przykład:
            1. Data 15 paź 2021, wypłata z sobotę 30.10, po zmianie na wtorek 2.11 minie m-w - więc przesuń dalej do najbliższego miesiąca
            w którym występuje powtórzenia, bez tego nie zostanie wygenerowany kolejny rachunek interpretowany jako pominięcie wypłaty.
            */
            if (dataRachunkuTeoretyczna.Month + dataRachunkuTeoretyczna.Year * 12 - (dataReferencyjna.Month + dataReferencyjna.Year * 12) < umowa.ilMcyPowt)
                dataRachunkuTeoretyczna = dataRachunkuTeoretyczna.AddMonths(umowa.ilMcyPowt - (dataRachunkuTeoretyczna.Month + dataRachunkuTeoretyczna.Year * 12 - (dataReferencyjna.Month + dataReferencyjna.Year * 12)));
            #endregion

            // The bank account is resolved with the same lookup as in NowyRachunek and stays empty
            // when the person has none.
            string sklKonta = string.Empty;
            XKOPBank rekord = XKOPBank.DajObiekt_NrEwid_KodSklNull_PriorytetMin_DoDniaNull_OdDniaMax(umowa.nrEwid);
            if (rekord != null)
                sklKonta = rekord.rachunek;

            //2020-01-15; dbam by nie wypadala data na sobotę niedzielę czy dzień wolny, (np. dla daty 2020-02-14, f 13 lutego wypadł w czwartek, to przesunie na 17)
            DateTime dataRachunkuFaktyczna = dataRachunkuTeoretyczna;
            int nr = 0;
            // While a bill with number 0 exists on the candidate date, the date moves to the next
            // working day after it. The new bill therefore does not share a date with an existing
            // unnumbered bill.
            for (; KPUCRachunki.CzyIstnieje(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunkuFaktyczna, nr); dataRachunkuFaktyczna = XSwieta.DajDateBezSwiatSobotNiedzielDoPrzodu(dataRachunkuFaktyczna.AddDays(1)))
            {
            }


            // Saved with number 0, which NowyRachunek later replaces with a real number.
            KPUCRachunki rachunek = new KPUCRachunki(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataRachunkuFaktyczna, 0, "", false, 'G', sklKonta, upr.Login, DateTime.Now);
            rachunek.Dopisz();
        }

        /// <summary>
        /// Withdraws a numbered bill in one transaction. It deletes the bill's components, resets
        /// the number to 0 and the document number to empty, and saves under the old key. On any
        /// exception it rolls back, closes the connection and rethrows.
        /// </summary>
        internal void WycofajRachunek(KPUCRachunki rachunek)
        {
            upr.DajDostepBd().OtworzPolaczenie();
            upr.DajDostepBd().OtworzTransakcje();
            try
            {
                //Usuń składniki wyliczeniowe
                Infra.KP.Dziedzinowa.KPUCRachSkl.UsunSkladnikiRachunku(rachunek);
                //Anuluj nr wyplacanego rachunku
                int nrOld = (int)rachunek.nrRachunku;
                DateTime dataOld = (DateTime)rachunek.dataRachunku;
                rachunek.nrRachunku = 0;
                rachunek.nrDokumZrodlo = "";
                rachunek.Modyfikuj(nrOld, dataOld);
                upr.DajDostepBd().ZamknijTransakcje(true);
                upr.DajDostepBd().ZamknijPolaczenie();
            }
            catch (Exception ex)
            {
                upr.DajDostepBd().ZamknijTransakcje(false);
                upr.DajDostepBd().ZamknijPolaczenie();
                throw ex;
            }


        }

        /// <summary>
        /// Copies template rows into components of a bill and does nothing if the bill already has
        /// any components. For each code it takes the newest template row dated on or before the
        /// bill date, skipping expired rows, PPK rows when PPK is not due, and components already
        /// present. Values are clamped to the monthly limits. For typUmowy '2' it then upserts or
        /// deletes the SPIT0260 component.
        /// </summary>
        internal void KP_UC_RACH_SKLADNIKI_Generuj(KPUCRachunki rachunek, KPKUPiC umowa, KPKHP umowaKPKHP)
        {
            #region 2022-12-18; Logika naliczenia PPK
            // This value is written as the SPIT0260 component's value below.
            int cyfraBundleStSzablony = 1; //brak konfiguracji na ten moment potrzebnej 
            bool czyJestCalkowityPPK = false;
            bool czyJestIndywidualnyPPK = false;
            bool czyRobicPPK = false;

            //2022-12-13, nowa wersja PPK
            KPKOP_PPK kpkop_PPK = null;
            KPKOP_PPK kpkop_PPK_ost = null;
            CntrlPPK pPK = new CntrlPPK(upr);
            XFirmaCechyPPK firmaPPK = XFirmaCechyPPK.DajObiektAktywny();
            if (pPK != null && firmaPPK != null)
            {
                KPKOP_PPK kpkop_pPKFirma = null;
                pPK.DajAktualnyKPKOP_PPKOsobyNaDzien(firmaPPK.idPPK, umowa.nrEwid, (DateTime)rachunek.dataRachunku, out kpkop_pPKFirma, out kpkop_PPK_ost);
                if (kpkop_PPK_ost != null)
                {
                    //2023-02-22, bieżący jest aktywny, i nie ma daty wystąpienia, ani tez posiada wyznaczoną datę wystąpienia, która jest przyszła w stosunku do chcących naliczyć
                    if (pPK.DajStatusWgZdarzenia(kpkop_PPK_ost.zdarzenie, true) == StatusPPKEnum.Aktywny &&
                        ((!kpkop_PPK_ost.dataWystapienia.HasValue) || kpkop_PPK_ost.dataWystapienia.Value > rachunek.dataRachunku.Value))
                    {
                        kpkop_PPK = kpkop_PPK_ost;
                    }
                }
            }
            // PPK rows themselves come from the templates. The flag only lets S0PPK rows through
            // the filter in the loop.
            czyJestCalkowityPPK = KPUCPlaceWzor.CzySaWierszeOEORDlaUmowy(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, ((DateTime)rachunek.dataRachunku));
            czyJestIndywidualnyPPK = kpkop_PPK != null;
            if (czyJestCalkowityPPK && kpkop_PPK != null && czyJestIndywidualnyPPK)
            {
                //2023-02-22, właściwy Dopisz odbywa się w miejscu gdzie dane przepisywane są do tabeli KPUCRachSkl
                czyRobicPPK = true;
            }
            #endregion            
            #region Usuń składniki wyliczeniowe
            // Any existing component stops the method, so a bill is generated once. Removing the
            // components, as WycofajRachunek does, allows generating it again.
            if (Infra.KP.Dziedzinowa.KPUCRachSkl.DajRachSklDlaPozycjiKPUCRachunki(rachunek.nrEwid.Value, rachunek.typUmowy.Value, rachunek.nrUmowy, ((DateTime)rachunek.dataRachunku), rachunek.nrRachunku.Value).Length != 0)
                return;
            #endregion
            //2018-01-11 generowanie składników
            DSKP_UC_RACH_SKLADNIKI_Generuj ds = new DSKP_UC_RACH_SKLADNIKI_Generuj();
            // Loads all template rows and the distinct component codes of the contract. The
            // BindingSource filters them in memory for each code.
            Infra.KP.Dziedzinowa.KPUCPlaceWzor.DajWszystkoNrEwidTypUmowyNrUmowy(ds, umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy);
            Infra.KP.Dziedzinowa.KPUCPlaceWzor.DajKodSklNrEwidTypUmowyNrUmowy(ds, umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy);
            BindingSource bsKPUCPlaceWzor = new BindingSource(ds, "KPUCPlaceWzor");
            //Pobierz pobór kosztów dla umowy
            KPKUPiCStKosz pobKoszDoUmowy = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, (DateTime)rachunek.dataRachunku);
            int indeksKosztow = 0;
            if (pobKoszDoUmowy != null)
            {
                XIndeksKosztow obIndKoszt = XIndeksKosztow.DajObiekt(pobKoszDoUmowy.syZak, pobKoszDoUmowy.syStan, pobKoszDoUmowy.kontoKosztow, pobKoszDoUmowy.syZlec);

                if (obIndKoszt != null)
                {
                    indeksKosztow = obIndKoszt.indeksK.HasValue ? (int)obIndKoszt.indeksK : 0;
                }
            }

            foreach (DSKP_UC_RACH_SKLADNIKI_Generuj.KodySkladnikowRow row in ds.KodySkladnikow.Rows)
            {
                try
                {
                    // Single quotes in the code are doubled for the filter expression. Sorting by
                    // DataZmiany descending makes row 0 the newest row dated on or before the bill
                    // date.
                    bsKPUCPlaceWzor.Filter = "KodSkladn='" + row.KodSkladn.Replace("'", "''") + "' AND DataZmiany<='" + rachunek.dataRachunku.Value.ToShortDateString() + "'";
                    bsKPUCPlaceWzor.Sort = "DataZmiany desc";
                    DSKP_UC_RACH_SKLADNIKI_Generuj.KPUCPlaceWzorRow plWzorRow = null;
                    if (bsKPUCPlaceWzor.Count > 0)
                    {
                        plWzorRow = (DSKP_UC_RACH_SKLADNIKI_Generuj.KPUCPlaceWzorRow)((System.Data.DataRowView)bsKPUCPlaceWzor[0]).Row;
                    }
                    //2019-11-16, umowa jako umowa jako umowa nie ma ograniczeń żąd ZUS, musi mieś ważność składnika większą niż data rachunku
                    if (plWzorRow != null && (!plWzorRow.IsDataWaznNull()) && plWzorRow.DataWazn < rachunek.dataRachunku)
                    {
                        continue;
                    }
                    #region 2021-03-16; W umowie zleceniu nie dorzucaj składnika PPK, nie wykorzystywać widoków
                    //2023-02-22, zasady naliczenia składnika PPK w nowej wersji PPK (docelowo ZUSa)
                    if (plWzorRow != null && plWzorRow.KodSkladn.StartsWith("S0PPK") && !czyRobicPPK)
                        continue;
                    #endregion
                    // A row that expired before the bill date, an S0PPK row when PPK is not due,
                    // or a code with no row up to the bill date produces nothing.
                    if (plWzorRow == null)
                        continue;

                    // Key code for the component, derived the same way as for template rows.
                    string kodKlucza = XInfra.XKPSlowniki.KPOpisKlZal.DajKodKluczaDla12345(plWzorRow.KodSkladn);

                    //2021-07-13; gdy już składnik definiowany dla rachunku to nie generuj
                    if (Infra.KP.Dziedzinowa.KPUCRachSkl.CzyIstnieje(
                        rachunek.nrEwid,
                        rachunek.typUmowy,
                        rachunek.nrUmowy,
                        rachunek.dataRachunku,
                        rachunek.nrRachunku,
                        plWzorRow.DataZmiany,
                        plWzorRow.KodSkladn,
                        ""))
                        continue;

                    // The component takes the template row's date, values and validity, with
                    // origin stage "10" and the period of the bill date.
                    KPUCRachSkl kursor = new KPUCRachSkl(
                        rachunek.nrEwid,
                        rachunek.typUmowy,
                        rachunek.nrUmowy,
                        rachunek.dataRachunku,
                        rachunek.nrRachunku,
                        plWzorRow.DataZmiany,
                        plWzorRow.KodSkladn,
                        ""/*nrDokZlec*/,
                        kodKlucza,
                        plWzorRow.IsKodSklPodstawyNull() ? null : plWzorRow.KodSklPodstawy,
                        plWzorRow.KwotaBazowa,
                        plWzorRow.ProcPodstawy,
                        plWzorRow.Ilosc,
                        plWzorRow.Wartosc,
                        (int)plWzorRow.NrTabeliProc,
                        plWzorRow.Metoda[0],
                        plWzorRow.IsKodSklProgIloscNull() ? null : plWzorRow.KodSklProgIlosc,
                        plWzorRow.IsDataWaznNull() ? (DateTime?)null : plWzorRow.DataWazn,
                        plWzorRow.Kateg,
                        plWzorRow.Waluta,
                        "10",
                        XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO,
                        indeksKosztow,
                        upr.Login,
                        DateTime.Now);

                    XSlSkPl skl = Infra.XInfra.XSlSkPl.DajObiekt(plWzorRow.KodSkladn);
                    // A table number of 0 means the component has no limit check.
                    if (skl.nrTablicyKP != 0)
                    {
                        KPLimityNaglowki limitNagl = KPLimityNaglowki.DajObiekt(skl.nrTablicyKP);
                        KPLimityMc limitMc;

                        // For a category-split table the limit is sought for the component's
                        // category, otherwise the lowest-ordinal limit is used. A missing limit
                        // throws, and the catch below shows it, so that component is not written.
                        if (limitNagl.czyKategorie.Value)
                        {
                            limitMc = KPLimityMc.DajObiektNajstarszyDoDaty(limitNagl.nrTablicyKP.Value, rachunek.dataRachunku.Value, kursor.kateg);
                            //2019-10-17; w przypadku gdy put chybia a tylko jest kategoria to coś tu nie tak, 
                            //to takiej sytuacji nie powinienem mieć przed sobą co oznacza nie pasujący składnik
                            //z faktyczna wartością
                            if (limitMc == null)
                            {
                                throw new ApplicationException("Nie odnaleziono tablicy limitów miesięcznych dla daty: " + rachunek.dataRachunku.Value.ToShortDateString() + " oraz kategorii: " + kursor.kateg);
                            }
                        }
                        else//brak kategorii na limitach
                        {
                            limitMc = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(limitNagl.nrTablicyKP.Value, rachunek.dataRachunku.Value);
                            if (limitMc == null)
                            {
                                throw new ApplicationException("Nie odnaleziono tablicy limitów miesięcznych dla daty: " + rachunek.dataRachunku.Value.ToShortDateString());
                            }
                        }

                        decimal minimum;
                        decimal maximum;
                        // For components measured as 'W', the limits are multiplied by the
                        // repetition months, with a minimum of 1. minMc 100 with ilMcyPowt 3 gives
                        // 300, and ilMcyPowt 0 gives 100.
                        if (skl.rodzajMiaryEw == 'W')
                        {
                            minimum = limitMc.minMc * System.Math.Max(1, umowa.ilMcyPowt);
                            maximum = limitMc.maxMc * System.Math.Max(1, umowa.ilMcyPowt);
                        }
                        else
                        {
                            minimum = limitMc.minMc;
                            maximum = limitMc.maxMc;
                        }

                        // A value below the minimum is raised to it. A value above the maximum is
                        // lowered only if the user confirms, otherwise it stays above the maximum.
                        if (kursor.wartosc < minimum && kursor.wartosc <= maximum)
                            kursor.wartosc = minimum;
                        else if (kursor.wartosc > maximum)
                        {
                            if (Infra.Standardy.OknaDialogowe.QuestionSzablon("Wartość maksymalna dla składnika '" + skl.kodSkl + "' wynosi " + maximum.ToString("F2") + ". Czy skorygować wartość na rachunku?", "Uwaga") == System.Windows.Forms.DialogResult.Yes)
                            {
                                kursor.wartosc = maximum;
                            }
                        }
                    }

                    kursor.Dopisz();
                }
                catch (Exception ex)
                {
                    // A failure for one code is shown to the user and the loop continues with the
                    // next code.
                    Infra.Standardy.OknaDialogowe.ErrorSzablon("Nieudane dopisanie składnika " + row.KodSkladn + "\nPowód: " + ex.Message, ex);
                }
            }

            //2021-03-08, dorzuć składnik zmniejszający podstawę opodatkowania
            if (rachunek.typUmowy == '2')
            {
                decimal wartoscDoSkladnikaZmniejPodstOpod;
                // KP_SPR_CzyPIT0 decides whether SPIT0260 belongs on the bill. If it does, the
                // component is written dated on the bill date, with an update when the insert
                // fails. If not, an existing one is deleted with operator and time stamped first.
                bool jestTaka = Infra.KP.Kadry.KPPLA.CntrlKPPla.KP_SPR_CzyPIT0((int)rachunek.nrEwid, (char)rachunek.typUmowy, rachunek.nrUmowy, (DateTime)rachunek.dataRachunku, out wartoscDoSkladnikaZmniejPodstOpod);
                if (jestTaka)
                {
                    #region Zapis składnika zmniejszającego podstawę opodatkowania

                    Infra.KP.Dziedzinowa.KPUCRachSkl sklNew = new KPUCRachSkl(rachunek.nrEwid,
                                                                 rachunek.typUmowy,
                                                                 rachunek.nrUmowy,
                                                                 rachunek.dataRachunku,
                                                                 rachunek.nrRachunku,
                                                                 (DateTime)rachunek.dataRachunku.Value,
                                                                 "SPIT0260",
                                                                 ""/* nrDokZlec*/,
                                                                 "",
                                                                 null, 0, 0, 0, cyfraBundleStSzablony, 0, '\0', null, null, "",
                                                                 "",
                                                                 "10",
                                                                 (int)Infra.XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO,
                                                                 indeksKosztow,
                                                                 upr.Login,
                                                                 DateTime.Now);


                    try
                    {
                        sklNew.Dopisz();
                    }
                    catch (Exception)
                    {
                        sklNew.Modyfikuj();
                    }
                    #endregion
                }
                else
                {
                    #region Usuń składnik zmniejszający podstawę opodatkowania, jeżeli istniał
                    KPUCRachSkl sklUsun = Infra.KP.Dziedzinowa.KPUCRachSkl.DajObiekt(rachunek.nrEwid, (char)rachunek.typUmowy, rachunek.nrUmowy, (DateTime)rachunek.dataRachunku, (int)rachunek.nrRachunku, (DateTime)rachunek.dataRachunku, "SPIT0260", "");
                    if (sklUsun != null)
                    {
                        sklUsun.oper = upr.Login;
                        sklUsun.dataCzas = DateTime.Now;
                        sklUsun.Usun();
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Reloads a bill's components into ds.KPUCRachSkl after clearing it. The loader is given
        /// the contract and bill number but not the bill date.
        /// </summary>
        internal DSKPZATR_UC_UMOWA_Rachunki_Skladniki GetDataSkladnikiRachunku(DSKPZATR_UC_UMOWA_Rachunki_Skladniki ds, KPUCRachunki rachunek)
        {
            ds.KPUCRachSkl.Clear();
            Infra.KP.Dziedzinowa.KPUCRachSkl.DajWszystkoSkladnikiRachunku(ds, rachunek.nrEwid, rachunek.typUmowy, rachunek.nrUmowy, rachunek.nrRachunku);
            return ds;
        }

        /// <summary>
        /// Recomputes a bill's stage "20" components through the payroll engine and syncs
        /// KPUCRachSkl with the result. ds.KPUCRachSkl must already hold the bill's current
        /// components, for example from GetDataSkladnikiRachunku, because matching and deletions
        /// use it. Returns false if any write failed, and the other writes still go ahead.
        /// </summary>
        internal bool WyliczSkladnikiRachunku(KPUCRachunki rachunek, KPKUPiC umowa, DSKPZATR_UC_UMOWA_Rachunki_Skladniki ds, DateTime dataZmiany)
        {
            ds.KpWyplatySkladniki.Clear();
            bool wynik = true;

            //Pobierz składniki rachunku do wyliczeń
            System.Data.DataTable tabSkladniki = Infra.KP.Dziedzinowa.KPUCRachSkl.DajWszystkoSkladnikiRachunkuDoWyliczen(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, rachunek.nrRachunku.Value, 0, rachunek.dataRachunku.Value.Year, rachunek.dataRachunku.Value.Month);

            //Usuń składniki wyliczone poprzednio (etap 20)
            for (int i = tabSkladniki.Rows.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so removing a row does not shift the rows not yet
                // visited. Computed rows are deleted from the database and from the working table
                // before recomputing.
                System.Data.DataRow rowSkl = tabSkladniki.Rows[i];
                KPUCRachSkl sklWyliczony = Infra.KP.Dziedzinowa.KPUCRachSkl.DataRow2KPUCRachSkl(rowSkl);
                if (sklWyliczony.pochodzenieEtap == "20")
                {
                    sklWyliczony.Usun();
                    tabSkladniki.Rows.Remove(rowSkl);
                }
            }

            //Składniki walutowe - wartość bilansowa i wartość w walucie listy równe wartości, kurs 1
            for (int i = 0; i < tabSkladniki.Rows.Count; i++)
            {
                // Currency rows get their balance and list-currency values equal to WartoscLP,
                // with both rates set to 1.
                if (tabSkladniki.Rows[i]["SyWaluty"] != DBNull.Value && tabSkladniki.Rows[i]["SyWaluty"].ToString().Length > 0)
                {
                    tabSkladniki.Rows[i]["WartoscBilansowa"] = tabSkladniki.Rows[i]["WartoscLP"];
                    tabSkladniki.Rows[i]["KursDoWalutyBilansowej"] = 1;
                    tabSkladniki.Rows[i]["WartoscWalutyLP"] = tabSkladniki.Rows[i]["WartoscLP"];
                    tabSkladniki.Rows[i]["KursDoWalutyLP"] = 1;
                }
            }

            CntrlListaPlac listaPlac = new CntrlListaPlac(upr);
            System.Data.DataTable tabRob = listaPlac.ROBPotracenia();
            // The computation runs for stage "20" on tabSkladniki, and the loop below reads that
            // same table afterwards.
            listaPlac.KPOblicz_Proc('C', XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO, rachunek.dataRachunku.Value.Year, rachunek.dataRachunku.Value.Month, 1, umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, rachunek.dataRachunku.Value, 0, "20", tabRob, tabSkladniki);

            foreach (System.Data.DataRow row in tabSkladniki.Rows)
            {
                //pomiń zerowe składniki wyliczone (etap 20 i dalsze)
                if (decimal.Parse(row["WartoscLP"].ToString()) == 0 && int.Parse(row["PochodzenieEtap"].ToString()) >= 20)
                    continue;

                // Copies each kept row field by field, parsing the text values. Absence fields are
                // set only when not null.
                DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KpWyplatySkladnikiRow wyplataSklRow = ds.KpWyplatySkladniki.NewKpWyplatySkladnikiRow();
                wyplataSklRow.OkresO = short.Parse(row["OkresO"].ToString());
                wyplataSklRow.RejestrLP = row["RejestrLP"].ToString();
                wyplataSklRow.RokObrach = short.Parse(row["RokObrach"].ToString());
                wyplataSklRow.McObrach = short.Parse(row["McObrach"].ToString());
                wyplataSklRow.NrListy = short.Parse(row["NrListy"].ToString());
                wyplataSklRow.IdPozycjiLP = int.Parse(row["IdPozycjiLP"].ToString());
                wyplataSklRow.NrEwid = int.Parse(row["NrEwid"].ToString());
                wyplataSklRow.NrUmowyWyplaty = row["NrUmowyWyplaty"].ToString();
                wyplataSklRow.TypUmowy = row["TypUmowy"].ToString();
                wyplataSklRow.NrUmowy = row["NrUmowy"].ToString();
                wyplataSklRow.PodstDodat = row["PodstDodat"].ToString();
                wyplataSklRow.KodSkPl = row["KodSkPl"].ToString();
                wyplataSklRow.OpisPzycji = row["OpisPzycji"].ToString();
                wyplataSklRow.WartoscLP = decimal.Parse(row["WartoscLP"].ToString());
                if (!row.IsNull("NrAbsencji"))
                {
                    wyplataSklRow.NrAbsencji = int.Parse(row["NrAbsencji"].ToString());
                }
                if (!row.IsNull("NrZasilku"))
                {
                    wyplataSklRow.NrZasilku = int.Parse(row["NrZasilku"].ToString());
                }
                if (!row.IsNull("OkresAbsOd"))
                {
                    wyplataSklRow.OkresAbsOd = DateTime.Parse(row["OkresAbsOd"].ToString());
                }
                if (!row.IsNull("OkresAbsDo"))
                {
                    wyplataSklRow.OkresAbsDo = DateTime.Parse(row["OkresAbsDo"].ToString());
                }
                wyplataSklRow.RokNalezny = short.Parse(row["RokNalezny"].ToString());
                wyplataSklRow.McNalezny = short.Parse(row["McNalezny"].ToString());
                wyplataSklRow.KwartalNalezny = short.Parse(row["KwartalNalezny"].ToString());
                wyplataSklRow.SyWaluty = row["SyWaluty"].ToString();
                wyplataSklRow.KursDoWalutyBilansowej = decimal.Parse(row["KursDoWalutyBilansowej"].ToString());
                wyplataSklRow.WartoscBilansowa = decimal.Parse(row["WartoscBilansowa"].ToString());
                wyplataSklRow.KursDoWalutyLP = decimal.Parse(row["KursDoWalutyLP"].ToString());
                wyplataSklRow.WartoscWalutyLP = decimal.Parse(row["WartoscWalutyLP"].ToString());
                wyplataSklRow.SymbDokPlac = row["SymbDokPlac"].ToString();
                wyplataSklRow.NrDokumZrodlo = row["NrDokumZrodlo"].ToString();
                wyplataSklRow.PochodzenieEtap = row["PochodzenieEtap"].ToString();
                wyplataSklRow.KolejnoscObliczania = short.Parse(row["KolejnoscObliczania"].ToString());
                wyplataSklRow.KolejnoscPotracania = short.Parse(row["KolejnoscPotracania"].ToString());
                wyplataSklRow.IloscDniPracy = short.Parse(row["IloscDniPracy"].ToString());
                wyplataSklRow.DniRobAbsencji = decimal.Parse(row["DniRobAbsencji"].ToString());
                wyplataSklRow.GodzRobAbsencji = decimal.Parse(row["GodzRobAbsencji"].ToString());
                wyplataSklRow.IndeksK = int.Parse(row["IndeksK"].ToString());
                wyplataSklRow.Oper = row["Oper"].ToString();
                wyplataSklRow.DataCzas = DateTime.Parse(row["DataCzas"].ToString());

                ds.KpWyplatySkladniki.Rows.Add(wyplataSklRow);

            }
            foreach (DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KpWyplatySkladnikiRow srcRow in ds.KpWyplatySkladniki.Rows)
            {
                
                // Matches by contract, bill date, bill number and component code. The bill number
                // is parsed as short, so it must fit that range.
                DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KPUCRachSklRow detRow = ds.KPUCRachSkl.FindByNrEwidTypUmowyNrUmowyDataRachunkuNrRachunkuKodSkladn((int)umowa.nrEwid, umowa.typUmowy.ToString(), umowa.nrUmowy, (DateTime)rachunek.dataRachunku, short.Parse(((int)rachunek.nrRachunku).ToString()), srcRow.KodSkPl);
                if (detRow == null)
                {

                    KPUCRachSkl plRachSkl = new KPUCRachSkl(rachunek.nrEwid,
                                                             rachunek.typUmowy,
                                                             rachunek.nrUmowy,
                                                             rachunek.dataRachunku,
                                                             rachunek.nrRachunku,
                                                             dataZmiany,
                                                             srcRow.KodSkPl,
                                                             "",
                                                             "",
                                                             null, 0, 0, 0, srcRow.WartoscLP, 0, '\0', null, null,
                                                             srcRow.OpisPzycji.Length > 7 ? srcRow.OpisPzycji.Substring(0, 7) : srcRow.OpisPzycji,
                                                             srcRow.SyWaluty,
                                                             srcRow.PochodzenieEtap,
                                                             (int)Infra.XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO,
                                                             srcRow.IndeksK,
                                                             upr.Login,
                                                             DateTime.Now);

                    try
                    {
                        plRachSkl.Dopisz();
                    }
                    catch
                    {
                        wynik = false;
                    }
                }
                else
                {
                    // An existing component gets only its value and origin stage updated.
                    KPUCRachSkl kodSklOpisUp = Infra.KP.Dziedzinowa.KPUCRachSkl.DajObiekt(detRow.NrEwid, (char)detRow.TypUmowy[0], detRow.NrUmowy, (int)detRow.NrRachunku, detRow.KodSkladn);
                    kodSklOpisUp.wartosc = srcRow.WartoscLP;
                    kodSklOpisUp.pochodzenieEtap = srcRow.PochodzenieEtap;
                    try
                    {
                        kodSklOpisUp.Modyfikuj();
                    }
                    catch
                    {
                        wynik = false;
                    }
                }

            }
            // Any stored component with no counterpart in the computed rows is deleted. When
            // several computed rows share a code, the last one found is used.
            foreach (DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KPUCRachSklRow rowSrc in ds.KPUCRachSkl.Rows)
            {
                DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KpWyplatySkladnikiRow srcRow = null;
                foreach (DSKPZATR_UC_UMOWA_Rachunki_Skladniki.KpWyplatySkladnikiRow row in ds.KpWyplatySkladniki.Rows)
                {
                    if (row.KodSkPl == rowSrc.KodSkladn)
                    {
                        srcRow = row;
                    }
                }

                if (srcRow == null)
                {
                    KPUCRachSkl skl = Infra.KP.Dziedzinowa.KPUCRachSkl.DajObiekt((int)rowSrc.NrEwid, (char)rowSrc.TypUmowy[0], rowSrc.NrUmowy, (int)rowSrc.NrRachunku, rowSrc.KodSkladn);
                    try { skl.Usun(); }
                    catch
                    {
                        wynik = false;
                    }
                }
            }
            return wynik;

        }

        /// <summary>
        /// Posts a bill to a payroll list in one transaction. It adds the person to the list,
        /// copies the bill components with the cost index, marks the bill as paid out and
        /// recalculates the person on the list. The cost index lookup for kosz must find a record,
        /// since its index is read without a null check.
        /// </summary>
        public void DoListy(KPWyplatyRejestr listaPlac, KPUCRachunki rachunek, KPKUPiCStKosz kosz)
        {
            Infra.Bazy.DostepBd db = upr.DajDostepBd();
            db.OtworzPolaczenie();
            db.OtworzTransakcje();
            try
            {
                CntrlListaPlac _CntrlListaPlac = new CntrlListaPlac(upr);

                _CntrlListaPlac.KPWyplaty_Osoby_Dopisz('C',
                    XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO,
                    ((int)((DateTime)rachunek.dataRachunku).Year),
                    ((int)((DateTime)rachunek.dataRachunku).Month),
                    listaPlac.nrListy.Value,
                    ((int)rachunek.nrEwid),
                    rachunek.typUmowy.Value,
                    rachunek.nrUmowy,
                    'D',
                    "21");
                _CntrlListaPlac.KPLPEtap10_RachSkl('C',
                    XInfra.XOkresy.DajOkresDlaDaty((DateTime)rachunek.dataRachunku, true).okresO,
                    ((int)((DateTime)rachunek.dataRachunku).Year),
                    ((int)((DateTime)rachunek.dataRachunku).Month),
                    listaPlac.nrListy.Value,
                    ((int)rachunek.nrEwid),
                    rachunek.typUmowy.Value,
                    rachunek.nrUmowy,
                    'D',
                    Infra.XInfra.XIndeksKosztow.DajObiekt(kosz.syZak,kosz.syStan,kosz.kontoKosztow,kosz.syZlec).indeksK.Value,rachunek);

                //2019-12-02, Potwierdzaj wydruk
                rachunek.wskWyplaty = true;
                // The bill is saved under its unchanged number and date, so only the paid-out flag
                // changes.
                rachunek.Modyfikuj((int)rachunek.nrRachunku, (DateTime)rachunek.dataRachunku);

                //2019-10-31, zaczep listę płac o dalsze wyliczenia
                _CntrlListaPlac.KPLPRejestr_Osoba('C',
                    new RokMiesiac((DateTime)rachunek.dataRachunku),
                    listaPlac.nrListy.Value,
                    ((int)rachunek.nrEwid),
                    rachunek.nrUmowy);
                db.ZamknijTransakcje(true);
                db.ZamknijPolaczenie();
            }
            catch (Exception ex)
            {
                db.ZamknijTransakcje(false);
                db.ZamknijPolaczenie();
                throw ex;
            }


        }

        /// <summary>
        /// Removes a bill from every payroll list it is on, in one transaction. List numbers are
        /// read before the list rows are deleted, because afterwards nothing would be found. The
        /// bill's paid-out flag is then cleared and each of those lists is recalculated for the
        /// person.
        /// </summary>
        public void ZListy(KPUCRachunki rachunek)
        {
            Infra.Bazy.DostepBd db = upr.DajDostepBd();
            db.OtworzPolaczenie();
            db.OtworzTransakcje();
            try
            {
                int[] listyPlac = KPWyplatySkladniki.DajListyPlacDlaRachunku(rachunek);
                KPWyplatySkladniki.UsunObiektyDlaRachunku(rachunek);

                //2019-12-02, Za Potwierdzenie wydruku
                rachunek.wskWyplaty = false;
                rachunek.Modyfikuj((int)rachunek.nrRachunku, (DateTime)rachunek.dataRachunku);
                CntrlListaPlac _CntrlListaPlac = new CntrlListaPlac(upr);
                foreach (int nrListy in listyPlac)
                {
                    // Each list is recalculated for the bill's month, so the person's totals no
                    // longer include the removed rows.
                    _CntrlListaPlac.KPLPRejestr_Osoba('C',
                    new RokMiesiac((DateTime)rachunek.dataRachunku),
                    nrListy,
                    ((int)rachunek.nrEwid),
                    rachunek.nrUmowy);
                }
                
                db.ZamknijTransakcje(true);
                db.ZamknijPolaczenie();
            }
            catch (Exception ex)
            {
                db.ZamknijTransakcje(false);
                db.ZamknijPolaczenie();
                throw ex;
            }


        }

    }
}
