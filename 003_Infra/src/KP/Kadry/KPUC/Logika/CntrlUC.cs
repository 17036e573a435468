/*
 * Manages an employee's contract records. It reads them through UCDane, suggests start dates,
 * statuses and next contract numbers, and saves new, changed and terminated contracts. Each save
 * runs in one transaction on the DostepBd from Uprawnienia, which writes the contract row, its
 * KPKHP history entries, its KPUCRachunki instalments and the extra data together. A failure rolls
 * all of them back. Instalment dates are worked out before the connection opens, either generated
 * from scratch or adjusted from the stored rows. Zapisz and Modyfikuj rethrow failures, while
 * ZakonczUmowe shows an error dialog and returns false.
 */
using System;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP;
using Infra.XInfra;
using Infra.Standardy;
using Infra.KP.Kadry.KPUC.Ddd;
using Infra.Bezpieczenstwo;
using Infra.Bazy;

namespace Infra.KP.Kadry.KPUC.Logika
{
    public class CntrlUC
    {
        private Uprawnienia upr = null;

        private Kadry.KPUC.Ddd.UCDane baza = null;


        public CntrlUC(Uprawnienia u)
        {

            upr = u;
            baza = new Kadry.KPUC.Ddd.UCDane(upr.DajDostepBd());
        }



        /// <summary>
        /// Suggests the start of a new contract of code ru: the day after the end of the employee's
        /// newest such contract, e.g. an end on 31 March gives 1 April. It returns today's date
        /// when daj_max_dod returns null.
        /// </summary>
        public DateTime daj_data_roz(int nr_ewid, string ru)
        {
            DateTime return_data = DateTime.Now.Date;
            DateTime? data_max_dod = baza.daj_max_dod(nr_ewid, ru);
            if (data_max_dod != null) return_data = ((DateTime)data_max_dod).AddDays(1);
            return return_data;
        }


        /// <summary>
        /// Returns the status of the type '1' main contract in force on p_dataod. When that lookup
        /// gives null, it uses the dictionary status for p_typ and p_kod.
        /// </summary>
        public string daj_status(int p_nrewid, DateTime p_dataod, string p_kod, char p_typ)
        {
            string stat = baza.daj_stat(p_nrewid, p_dataod);
            if (stat == null) return KPSlUmowy.DajObiekt(p_typ, p_kod).statusZatrud;
            else return stat;
        }
        /// <summary>
        /// True only when the status lookup returns something other than an empty string; a null
        /// result counts as false here.
        /// </summary>
        public bool jest_etat(int p_nrewid, DateTime p_dataod)
        {
            string stat = baza.daj_stat(p_nrewid, p_dataod);
            return !string.IsNullOrEmpty(stat);
        }

        /// <summary>
        /// Only an empty result keeps the given KodUmowy; any other result replaces it with the
        /// code of the main contract in force on p_dataod.
        /// </summary>
        public string UstalKodUmowyStatus(int p_nrewid, DateTime p_dataod, string KodUmowy)
        {  
            string newKodUmowy = baza.daj_KodUmowy(p_nrewid, p_dataod);
            return (newKodUmowy == "")? KodUmowy : newKodUmowy;
        }
     
        
        
        
            #region *** rachunki ***
        
        /// <summary>
        /// Builds iloscRatUC unsaved instalments for a new contract, or returns null when the end
        /// date equals XKPConst.DataMinimalna. Instalment i falls (i + 1) * ilMcyPowt months after
        /// the start, on day dzienWypl. For example, start 15 Jan 2023, every 1 month, day 10 and
        /// three instalments give 10 Feb, 10 Mar and 10 Apr before
        /// XSwieta.DajDateBezSwiatSobotNiedzielWstecz is applied. A count of zero gives an empty
        /// array.
        /// </summary>
        private KPUCRachunki[] GenerujKPUCRachunki(KPKUPiC ent)
        {
            if (ent.dataUmowyDo == XKPConst.DataMinimalna) { return null; }
            else
            {

                string nrBanku = string.Empty;
                // The bank account is read once and shared by all instalments; when none is found
                // they carry an empty string.
                XKOPBank oB = XKOPBank.DajObiekt_NrEwid_KodSklNull_PriorytetMin_DoDniaNull_OdDniaMax(ent.nrEwid);
                if (oB != null)
                    nrBanku = oB.rachunek;
                KPUCRachunki[] r = new KPUCRachunki[ent.iloscRatUC];
                for (int i = 0; i < ent.iloscRatUC; i++)
                {
                    DateTime d;
                    int dzMies = ent.dzienWypl;
                    DateTime datKon = ent.dataUmowyOd;
                    int mies = (datKon.AddMonths((i + 1) * ent.ilMcyPowt)).Month;
                    int ro = (datKon.AddMonths((i + 1) * ent.ilMcyPowt)).Year;
                    DateTime dojdVChwili;

                    int c = dzMies;

                    // Payment days above 28 may not exist in every month; in such a month the last
                    // day is used instead. Example: day 30 in February 2023 becomes 28 February.
                    if (c > 28)
                    {
                        // The first day of the next month minus one day is this month's last day,
                        // which caps the payment day.
                        dojdVChwili = new DateTime(ro, mies, 1);
                        dojdVChwili = dojdVChwili.AddMonths(1);
                        d = new DateTime(ro, mies, Math.Min(c, dojdVChwili.AddDays(-1).Day));
                    }
                    else { d = new DateTime(ro, mies, dzMies); }

                    d = XSwieta.DajDateBezSwiatSobotNiedzielWstecz(d);
                    // Only the last instalment moves, and only when it falls before the contract
                    // end; it then moves forward to the end date. In the example above, an end of
                    // 30 Apr moves 10 Apr to 30 Apr.
                    if (d < ent.dataUmowyDo && i == (ent.iloscRatUC - 1)) { d = ent.dataUmowyDo; }

                    KPUCRachunki rachunki = new KPUCRachunki(ent.nrEwid, ent.typUmowy,
                                                             ent.nrUmowy,
                                                             d, 0, "",
                                                             false, '\0', nrBanku,
                                                             upr.Login, DateTime.Now);
                    r[i] = rachunki;
                }
                return r;

            }
        }

        /// <summary>
        /// Recomputes dates of the not yet numbered instalments after a change, and adds unsaved
        /// instalments past the stored ones when the instalment count grew. Returns null when
        /// there is no end date or no instalments are stored, and the caller then generates them
        /// anew.
        /// </summary>
        private KPUCRachunki[] ZmodyfikujKPUCRachunki(KPKUPiC ent)
        {
            if (ent.dataUmowyDo.Year < 1900) return null; 
            else
            {
                KPUCRachunki[] r = KPUCRachunki.DajRachunkiDlaUmowy(ent.nrEwid, ent.nrUmowy, ent.typUmowy);
                if (r.Length == 0) return null;
                else
                {
                    // Numbered instalments (nrRachunku not 0) keep their dates. je counts them,
                    // and dataZaplaty becomes their latest date, or the contract start when none
                    // is numbered. The later index i + je treats the first je rows as the numbered
                    // ones.
                    int je = 0;
                    DateTime dataZaplaty = ent.dataUmowyOd;
                    for (int i = 0; i < r.Length; i++)
                    {
                        if (r[i].nrRachunku != 0) { je++; if (r[i].dataRachunku.Value > dataZaplaty) dataZaplaty = (DateTime)r[i].dataRachunku; }
                    }
                    // A higher count adds null slots for the loop to fill. A lower count keeps the
                    // array length, so rows from index iloscRatUC on are returned unchanged.
                    if (r.Length < ent.iloscRatUC) Array.Resize(ref r, ent.iloscRatUC);
                    for (int i = 0; i < ent.iloscRatUC - je; i++)
                    {
                        // Each remaining instalment falls (i + 1) * ilMcyPowt months after
                        // dataZaplaty, on dzienWypl capped to the month length. No holiday shift
                        // is applied here, unlike in generation.
                        int ro = (dataZaplaty.AddMonths((i + 1) * ent.ilMcyPowt)).Year;
                        int mies = (dataZaplaty.AddMonths((i + 1) * ent.ilMcyPowt)).Month;
                        int dzMies = Math.Min(ent.dzienWypl, DateTime.DaysInMonth(ro, mies));
                        DateTime dataMoze = new DateTime(ro, mies, dzMies);
                        // i == iloscRatUC - (je + 1) marks the last slot overall; with 2 numbered
                        // of 5 instalments, that is i = 2, slot 4.
                        if (dataMoze < ent.dataUmowyDo && i == (ent.iloscRatUC - (je + 1))) { dataMoze = ent.dataUmowyDo; }
                        // Slots past the stored rows get new instalments, which the caller inserts.
                        if (r[i + je] == null)
                        {
                            XKOPBank oB = XKOPBank.DajObiekt_NrEwid_KodSklNull_PriorytetMin_DoDniaNull_OdDniaMax(ent.nrEwid);
                            r[i + je] = new KPUCRachunki(ent.nrEwid, ent.typUmowy, ent.nrUmowy, dataMoze, 0, "",
                                                         false, '\0', oB != null ? oB.rachunek : string.Empty,
                                                         upr.Login, DateTime.Now);
                        }
                        r[i + je].dataRachunku = dataMoze;
                    }
                    return r;
                }
            }
        }

#endregion 





        #region *** Edycja rekordów ***


        internal void Zapisz(KPKUPiC ent, KPKUPiCDaneUmowy dane)
        {
            // The 'U' history entry records the start. An end date before 1900 is stored as
            // XKPConst.DataMinimalna.
            KPKHP hist = new KPKHP(ent.nrEwid, ent.typUmowy,
                             ent.nrUmowy, ent.dataUmowyOd, 'U',
                             ent.kodUmowy, ent.dataUmowyOd,
                             ent.dataUmowyDo.Year < 1900 ? XKPConst.DataMinimalna : ent.dataUmowyDo,
                             ent.dataUmowyDo.Year < 1900 ? XKPConst.DataMinimalna : ent.dataUmowyDo,
                             "", "", "", "", 0, "", XKPConst.DataMinimalna , XKPConst.DataMinimalna, "", "", 
                             "", "", "", "", "", "", "", "",
                             upr.Login, DateTime.Now);
            // Instalments are built before the connection opens; null means none are written.
            KPUCRachunki[] rach = GenerujKPUCRachunki(ent);
            upr.DajDostepBd().OtworzPolaczenie();
            bool transakcja = upr.DajDostepBd().OtworzTransakcje();
            // The contract, history, instalments and extra data share one transaction. A failure
            // at any step rolls all of them back and is rethrown, and finally closes the
            // connection in both cases.
            try
            {
                ent.Dopisz();
                hist.Dopisz();
                if (rach != null) {
                    for (int i = 0; i < rach.Length; i++)
                    {
                        rach[i].Dopisz();
                    }
                }
                dane.Dopisz();
                upr.DajDostepBd().ZamknijTransakcje(true);
            }
            catch (Exception e)
            {
                upr.DajDostepBd().ZamknijTransakcje(false);
                throw e;
            }
            finally
            {
                upr.DajDostepBd().ZamknijPolaczenie();
            }
        }

        internal void Modyfikuj(KPKUPiC ent, KPKUPiC stary, KPKUPiCDaneUmowy dane)
        {
            Boolean jestDodatnie = false;

            // Instalments past the stored ones are inserted, the stored ones updated.
            int zapisane = KPUCRachunki.DajRachunkiDlaUmowy(ent.nrEwid, ent.nrUmowy, ent.typUmowy).Length;
            KPUCRachunki[] rac = ZmodyfikujKPUCRachunki(ent);

            // When ZmodyfikujKPUCRachunki returns null, all instalments are generated anew and
            // every one is inserted.
            if (rac == null)
            { jestDodatnie = true; rac = GenerujKPUCRachunki(ent); }
            upr.DajDostepBd().OtworzPolaczenie();
            bool transakcja = upr.DajDostepBd().OtworzTransakcje();
            try
            {
                
                
                
                
                
                KPKHP hist = KPKHP.DajObiekt(ent.nrEwid, ent.typUmowy,
                                ent.nrUmowy, "Z");
                DateTime dataModKHP = DateTime.Now;
                // If a termination entry ('Z') exists, its change date and end date both become
                // the contract's dataZakoncz. Its old change date is kept and passed to its
                // Modyfikuj, because that field is being changed.
                if (hist != null)
                {
                    dataModKHP = hist.dataZmiany;
                    hist.dataZmiany = ent.dataZakoncz;
                    hist.dataZakoncz = ent.dataZakoncz;

                }
                // The history entry at the old start date must exist, since a null here throws and
                // rolls the transaction back. It takes the new start date and code, and its former
                // change date is passed to its Modyfikuj.
                KPKHP zatPocz = KPKHP.DajObiekt(stary.nrEwid, stary.typUmowy,
                                  stary.nrUmowy, stary.dataUmowyOd);
                zatPocz.oper = upr.Login;
                zatPocz.dataCzas = DateTime.Now;
                DateTime oryginalDataHisZmianUmu = zatPocz.dataZmiany;
                zatPocz.dataZmiany = ent.dataUmowyOd;
                zatPocz.kodUmowy = ent.kodUmowy;
                zatPocz.dataUmowy = ent.dataUmowyOd;

                
                
                
                
                
                
                
                if (hist != null) hist.Modyfikuj(dataModKHP);
                zatPocz.Modyfikuj(oryginalDataHisZmianUmu);
                // The old type, employee and number are passed because these fields of ent may
                // differ from the stored ones.
                ent.Modyfikuj(stary.typUmowy, stary.nrEwid, stary.nrUmowy); //zmiana 
                
                
                
                
                
                
                
                if (rac != null)
                {
                    for (int i = 0; i < rac.Length; i++)
                    {
                        //Zapis do bazy
                        if (jestDodatnie || i >= zapisane) { rac[i].Dopisz(); }
                        else
                        {
                            rac[i].Modyfikuj((int)rac[i].nrRachunku,(DateTime) rac[i].dataRachunku);
                        }
                    }
                }
                // The extra data is first inserted; any failure there falls back to an update
                // within the same transaction.
                try
                {
                    dane.Dopisz();
                }
                catch
                {
                    dane.Modyfikuj();
                }

                // With no termination date, the newest 'P' insurance period of the contract has
                // its end date cleared.
                if (ent.dataZakoncz.Year < 1900)
                {
                    if (KPKUPiCUZUS.CzyIstniejeUbPodstDodatDlaUmowy(ent.typUmowy, ent.nrEwid, ent.nrUmowy, "P"))
                    {
                        KPKUPiCUZUS nowy = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(ent.typUmowy, ent.nrEwid, ent.nrUmowy, "P", DateTime.Now, "");
                        if (nowy != null)
                        {
                            nowy.okresDo = null; //umowa trwa, więc okres ubezpieczenia nie ma daty końca
                            nowy.Modyfikuj();
                        }
                    }
                }


                upr.DajDostepBd().ZamknijTransakcje(true);
            }
            catch (Exception e)
            {
                upr.DajDostepBd().ZamknijTransakcje(false);
                throw e;
            }
            finally
            {
                upr.DajDostepBd().ZamknijPolaczenie();
            }
        }

        internal void Dopisz_przedm_um(string p_opis)
        {
            CntrlXSlPrzedmUC c = new CntrlXSlPrzedmUC(upr);
            c.DodajOpis(p_opis);
        }

        #endregion


        public string Daj_Kol_NrUm(string ParSySlow,
           DateTime p_data_od, int pNrEwid, string pRodzajUmowy)
        {
            string nr_um = baza.daj_kol_nr_um(ParSySlow, p_data_od, pNrEwid, pRodzajUmowy);
            // With no number from the query, the result is year * 1000000 + 1, e.g. 2023000001.
            if (nr_um == null)
            {
                nr_um = (((decimal)((p_data_od.Year)) * 1000000m) + decimal.One).ToString();
            }
            else
            {
                // The counter from Right(5) is parsed, incremented and formatted as five digits,
                // then joined to Left(5). For example, 2023000041 gives 2023000042, and the seed
                // 2023000000 gives 2023000001. A non-numeric counter makes decimal.Parse throw.
                string licz = nr_um.Right(5);
                licz = (decimal.Parse(licz) + decimal.One).ToString("00000");
                nr_um = nr_um.Left(5) + licz;
            }
            // Results shorter than ten characters are padded with leading zeros.
            return nr_um.PadLeft(10, '0');
        }
        #region Implementacja wzorca Uchwyt
        internal void GetData(int nrEwid, Model.DSFrmUC ds)
        {
            Kadry.KPUC.Ddd.UCDane baz = new Kadry.KPUC.Ddd.UCDane(upr.DajDostepBd());
            // Clearing first makes repeated calls replace the rows instead of adding to them.
            ds.KPKUPiC.Clear();
            baz.DajWszystko(ds, nrEwid);
        }
        #endregion

        #region *** zakonczenia umowy ***


        /// <summary>
        /// Zamyka umowę podanym kodem i datą zakończenia
        /// </summary>
        /// <param name="umowa"></param>
        /// <param name="kodZakonczenia">kod zakonczenia umowy</param>
        /// <param name="dataZakonczenia">data zakonczenia umowy</param>
        /// <returns>true, gdy zapis się powiódł</returns>
        internal bool ZakonczUmowe(KPKUPiC umowa, string kodZakonczenia, DateTime dataZakonczenia)
        {
            DostepBd db = upr.DajDostepBd();


            // The termination entry is read, and the fields of umowa are set in memory, before the
            // transaction opens.
            KPKHP hp = KPKHP.DajObiekt(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, "Z");

            umowa.kodZakoncz = kodZakonczenia;
            umowa.dataZakoncz = dataZakonczenia;
            // Terminating clears skOkWyp and skOkWypPodst, and lLMMDD is recomputed from
            // WymiarCzasuLMD over the start and termination dates.
            umowa.skOkWyp = false;
            umowa.skOkWypPodst = "";
            umowa.oper = upr.Login;
            umowa.dataCzas = DateTime.Now;
            umowa.lLMMDD = new XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD(umowa.dataUmowyOd, dataZakonczenia).ToString();

            db.OtworzPolaczenie();
            db.OtworzTransakcje();
            DateTime d;
            try
            {

                umowa.Modyfikuj();
                //aktualizacja kadwyket
                if (hp == null)
                {
                    // Without a termination entry, a new one is added that copies zaklad, komorka,
                    // stanowPr, sysWynagr and their nz names from the last history entry before
                    // the end date. If no such entry exists, the resulting null takes the failure
                    // path.
                    KPKHP nowyOkr = KPKHP.DajObiektOstatniPrzedData(umowa.nrEwid, umowa.typUmowy,
                                              umowa.nrUmowy, dataZakonczenia);
                    hp = new KPKHP(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dataZakonczenia,
                                             'Z', "", DateTime.MinValue, DateTime.MinValue,
                                             dataZakonczenia, nowyOkr.zaklad, nowyOkr.komorka,
                                             nowyOkr.stanowPr, nowyOkr.sysWynagr, 0, "",
                                             DateTime.MinValue, DateTime.MinValue, kodZakonczenia, "", "", "",
                                             nowyOkr.nzZaklad, nowyOkr.nzKomorka,
                                             nowyOkr.nzStanowPr, nowyOkr.nzSysWynagr,
                                             "", "", upr.Login, DateTime.Now);
                    hp.Dopisz();
                }
                else
                {
                    // An existing entry moves to the termination date and code. Its former change
                    // date is passed to its Modyfikuj, because that field is being changed.
                    d = hp.dataZmiany;
                    hp.dataZmiany = dataZakonczenia;
                    hp.kodZwoln = kodZakonczenia;
                    hp.oper = upr.Login;
                    hp.dataCzas = DateTime.Now;

                    hp.Modyfikuj(d);
                }
                string podstDodat = "P"; // teraz pobieramy ZUS dla podst
                // The newest 'P' insurance period as of the termination date gets that date as
                // okresDo.
                if (KPKUPiCUZUS.CzyIstniejeUbPodstDodatDlaUmowy(umowa.typUmowy, umowa.nrEwid, umowa.nrUmowy, podstDodat))
                {
                    KPKUPiCUZUS nowy = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(umowa.typUmowy, umowa.nrEwid, umowa.nrUmowy, podstDodat, umowa.dataZakoncz, "");
                    if (nowy != null)
                    {
                        nowy.okresDo = dataZakonczenia;
                        nowy.Modyfikuj();
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are not rethrown: the transaction is rolled back, the connection
                // closed, an error dialog shown and false returned.
                db.ZamknijTransakcje(false);
                db.ZamknijPolaczenie();
                OknaDialogowe.ErrorSzablon("Zamknięcie umowy nie powiodło się", "Błąd", e);
                return false;
            }
            // This point is reached only when every write in the try block succeeded.
            db.ZamknijTransakcje(true);
            db.ZamknijPolaczenie();
            return true;
        }


        #endregion

    }
}
