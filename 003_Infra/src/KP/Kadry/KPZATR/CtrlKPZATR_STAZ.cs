/*
 * Controller for the seniority (staż) edit window, and the code that computes seniority records
 * for one employment contract. WywolanieKPZATR_STAZ prepares the selected person and opens the
 * window, which is cached in a field and reused. WyliczStaze walks every seniority header and, for
 * each kind, builds day ranges through KPDodajUP, KPDodajPrzedzialy and KPDodajOP. It turns those
 * ranges into a continuity date, then updates or inserts the KPUPStaz record. KPSkladniki_Daj_Staz
 * later reads such a record back and turns it into a dimension for a pay component on a given
 * change date.
 */
using System;
using System.Windows.Forms;

using Infra.KP.Dziedzinowa;

using Infra.XInfra.XKP;

using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.Typy;

namespace Infra.KP.Kadry.KPZATR
{
    public class CtrlKPZATR_STAZ : CtrlOknoWybranaOsobaXKOP
    {
        #region === IDElementKolekcji, OPISMENUElementKolekcji ===


        /// <summary>
        /// The identifier and menu caption returned by the two overridden properties below.
        /// </summary>
        public const string idElementKolekcji = "KPZATR_STAZ";
        public const string opismenuElementKolekcji = "Staż pracy";
        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }
        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        #endregion



        #region === Zmienne prywatne i właściwości ===


        /// <summary>
        /// Cached edit window; OtwarcieOknaDoEdycji creates a new one only when this one can no
        /// longer be used.
        /// </summary>
        private FrmKPZATR_STAZ oknoEdycji = null;

        /// <summary>
        /// Pobiera referencję do kontrolera okna zbiorczego FrmKPZATR.
        /// </summary>
        public CtrlKPZATR CntrlKPZATR
        {
            get { return cntrlKPZATR; }
        }
        /// <summary>
        /// Parent controller given to the constructor; its selected person and operator login are
        /// used throughout.
        /// </summary>
        private CtrlKPZATR cntrlKPZATR = null;

        #endregion



        #region === Konstruktory ===


        /// <summary>
        /// Shares the parent's selected person with the base class, so both controllers work on the
        /// same person.
        /// </summary>
        public CtrlKPZATR_STAZ(CtrlKPZATR cntrlKPZATR)
            : base(cntrlKPZATR)
        {
            this.cntrlKPZATR = cntrlKPZATR;

            wybranaosobaXKOP = cntrlKPZATR.WybranaOsoba;
        }


        #endregion




        #region ================== Metody ============================================================



        #region === Wywołania okna ===


        /// <summary>
        /// Metoda wywołująca w trybie do edycji okno FrmKPZATR_STAZ.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące FrmKPZATR_STAZ, czyli FrmKPZATR.</param>
        public void WywolanieKPZATR_STAZ(Form oknowywolujace)
        {
            // Inicjowanie danych wybranej osoby na kartotece programu XKOP
            CntrlKPZATR.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(
                WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

            // Wywołanie okna
            OtwarcieOknaDoEdycji(oknowywolujace);
        }

        #endregion



        #region Przeciążanie metod kontrolera

        /// <summary>
        /// Reuses the existing window unless it is null, being disposed or unable to take focus;
        /// then a fresh FrmKPZATR_STAZ is bound to this controller.
        /// </summary>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmKPZATR_STAZ(this);

            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        /// <summary>
        /// Loads nothing and reports success, so the base flow goes on without a separate data load
        /// for this window.
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            return true;
        }
        #endregion

        #endregion



        



        #region Wyliczanie stazu

        /// <summary>
        /// Picks the seniority table number. With no contract the result is 0. An existing
        /// seniority record supplies its own number. Otherwise a worker-status contract gets 2 when
        /// it is a first job and rokstazu equals the contract's start year, else 1. Any other
        /// status gets 0. Example: no record, worker status, first job, contract starting in the
        /// same year as rokstazu gives 2.
        /// </summary>
        public static int Oblicz_NrTablicySt(int rokstazu, KPKUPiC kpkupic, KPUPStaz kpupstaz)
        {
            int result = 0;
            if (kpkupic == null)
            {
                result = 0;
            }
            else
            {
                if (kpupstaz == null)
                {
                    if (kpkupic.statusZatrudn == StatusZatrudnienia.StatusZatrudnieniaPracownik.Symbol)
                    {
                        if (kpkupic.pierwszaPraca == true && rokstazu == kpkupic.dataUmowyOd.Year)
                        {
                            result = 2;
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                }
                else
                {
                    result = kpupstaz.nrTablicySt;
                }
            }

            return result;
        }

        /// <summary>
        /// The header found for rodzstazu and kodskl only gates the lookup; when none exists the
        /// result is null. The dimension itself depends only on kind, table number and stazLM.
        /// </summary>
        public KPStazTWymiary Oblicz_WymiarDlaStazu(string kodskl, int rodzstazu, int nrtablicyst, decimal stazLM)
        {
            KPStazNaglowki kpstaznag = KPStazNaglowki.DajObiektDlaRodzStazuKodSkl(rodzstazu, kodskl);
            if (kpstaznag == null)
                return null;

            KPStazTWymiary kpstazt = KPStazTWymiary.DajObiekt(rodzstazu, nrtablicyst, stazLM);
            return kpstazt;
        }


        // Sprawdzanie czy mamy rekord stazu
        public KPUPStaz FindStazWgRodzStazu(KPKUPiC kpkupic, int rodzstazu)
        {
            return KPUPStaz.DajObiekt(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, rodzstazu);
        }
        #endregion



        #region Pomocnicze procedury

        /// <summary>
        /// Counts other employment for one kind of seniority up to dataStop. The rows are merged
        /// into ranges, and the parts already covered by listaPrzedzialowUP are removed. So is
        /// everything from the day before dataBazowaUP on. dniZatrudnienia sums what is left.
        /// Absences are then cut out, and the result goes to listaPrzedzialow and dniPracy. Any
        /// exception gives false, and the outputs may hold partly built values.
        /// </summary>
        public bool KPDodajOP(int nrEwid, int rodzStaz, DateTime dataStop, PrzedzialCzasu[] listaPrzedzialowUP, DateTime dataBazowaUP, out PrzedzialCzasu[] listaPrzedzialow, out int dniZatrudnienia, out int dniPracy)
        {
            bool result = true;
            listaPrzedzialow = null;
            dniZatrudnienia = 0;
            dniPracy = 0;

            try
            {
                DSKPAbsencStaz_Generuj dsKPAbsStaz = new DSKPAbsencStaz_Generuj();

                KPObcyPrac.DajWszystkoNrEwidDataOdRodzStazuKPObcyPracZaliczTrue(nrEwid, dataStop, rodzStaz, dsKPAbsStaz);
                PrzedzialCzasu[] pc1 = new PrzedzialCzasu[dsKPAbsStaz.KPObcyPrac.Rows.Count];
                for (int i = 0; i < dsKPAbsStaz.KPObcyPrac.Rows.Count; i++)
                {
                    var row = dsKPAbsStaz.KPObcyPrac[i];
                    pc1[i] = new PrzedzialCzasu(row.DzZatrOd, row.DzZatrDo);
                }

                // Merging before the subtractions keeps overlapping rows from being counted twice.
                pc1 = PrzedzialCzasu.Scal(pc1);
                pc1 = PrzedzialCzasu.Roznica(pc1, listaPrzedzialowUP);
                PrzedzialCzasu[] pc11 = pc1;
                // The second range starts the day before dataBazowaUP and is given the span from
                // dataBazowaUP to tomorrow, so nothing from there up to today stays counted.
                pc1 = PrzedzialCzasu.Roznica(pc1,
                    new PrzedzialCzasu[1]
                    { 
                        new PrzedzialCzasu(
                            dataBazowaUP.AddDays(-1), 
                            DateTime.Today.AddDays(1).Subtract(dataBazowaUP))
                    });

                // One is added to each range's day length. A range whose length is 9 days counts
                // as 10.
                foreach (PrzedzialCzasu pc in pc1)
                {
                    dniZatrudnienia = dniZatrudnienia + pc.WyliczDlugosc().Days + 1;
                }


                KPAbsencStaz.DajAbsencjeDlaNrEwidRodzStazDataOdOdliczTrue(nrEwid, rodzStaz, dataStop, dsKPAbsStaz);
                PrzedzialCzasu[] pc2 = new PrzedzialCzasu[dsKPAbsStaz.KPAbsencStaz.Count];
                for (int i = 0; i < pc2.Length; i++)
                {
                    var row = dsKPAbsStaz.KPAbsencStaz[i];
                    // An absence whose end year is before 1900 is treated as still open and runs
                    // up to today.
                    PrzedzialCzasu pc = 
                        new PrzedzialCzasu(row.OdlOkrOd, row.OdlOkrDo.Year < 1900 ? DateTime.Today : row.OdlOkrDo);
                    pc2[i] = pc;
                }
                pc2 = PrzedzialCzasu.Scal(pc2);
                // RoznicaBezBrzeguDni, not Roznica, takes the absences out of the employment
                // ranges. What remains is the worked time that dniPracy counts.
                listaPrzedzialow = PrzedzialCzasu.RoznicaBezBrzeguDni(pc1, pc2);

                foreach (PrzedzialCzasu pc in listaPrzedzialow)
                {
                    dniPracy = dniPracy + pc.WyliczDlugosc().Days + 1;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Joins two range lists and counts their merged days up to dataBazowa. A null list or any
        /// other exception makes the result false with listaPrzedzialowWynik null and dniPracy 0.
        /// </summary>
        public bool KPDodajPrzedzialy(DateTime dataBazowa,
                    PrzedzialCzasu[] listaPrzedzialow1, PrzedzialCzasu[] listaPrzedzialow2,
                    out PrzedzialCzasu[] listaPrzedzialowWynik, out int dniPracy)
        {
            bool result = true;
            listaPrzedzialowWynik = null;
            dniPracy = 0;

            try
            {
                // The first list is copied in first, followed by the second, so both sets of
                // ranges are clipped and merged together.
                PrzedzialCzasu[] listaPrzedzialow =
                    new PrzedzialCzasu[listaPrzedzialow1.Length + listaPrzedzialow2.Length];
                for (int i = 0; i < listaPrzedzialow1.Length; i++)
                {
                    listaPrzedzialow[i] = listaPrzedzialow1[i];
                }
                for (int i = 0; i < listaPrzedzialow2.Length; i++)
                {
                    listaPrzedzialow[i + listaPrzedzialow1.Length] = listaPrzedzialow2[i];
                }


                for (int i = 0; i < listaPrzedzialow.Length; i++)
                {
                    PrzedzialCzasu pc = listaPrzedzialow[i];
                    // A range starting after the base date is dropped; one that starts before it and
                    // ends after it is cut at the base date.
                    if (pc.DataOd > dataBazowa)
                    {
                        listaPrzedzialow[i] = null;
                    }
                    else if (pc.DataDo > dataBazowa)
                    {
                        listaPrzedzialow[i] = new PrzedzialCzasu(pc.DataOd, dataBazowa);
                    }
                }

                // Slots set to null by the clipping loop go into Scal together with the kept
                // ranges.
                listaPrzedzialowWynik = PrzedzialCzasu.Scal(listaPrzedzialow);

                foreach (PrzedzialCzasu pc in listaPrzedzialowWynik)
                {
                    dniPracy = dniPracy + pc.WyliczDlugosc().Days + 1;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }




        /// <summary>
        /// Counts one kind of seniority over the contracts of one type whose podstDod matches, up
        /// to dataStop. dniZatrudnienia sums the merged contract ranges before absences. przedzialy
        /// and dniPracy hold what remains after the matching absences are removed. WyliczStaze
        /// calls this once with 'P' and once with 'D'.
        /// </summary>
        public bool KPDodajUP(int nrEwid, char typUmowy, int rodzStaz, char podstDod, DateTime dataStop, out PrzedzialCzasu[] przedzialy, out int dniZatrudnienia, out int dniPracy)
        {
            bool result = true;
            dniZatrudnienia = 0;
            przedzialy = null;
            dniPracy = 0;

            try
            {
                DSKPAbsencStaz_Generuj dsKPAbsStaz = new DSKPAbsencStaz_Generuj();

                // Each row yields a range from DataUmowyOd to DataZakoncz.
                KPKUPiC.DajWszystko_PodstDodat_DataUmowyOd_DataZakonczNotNull_KpKupisStazZaliczTrue_TypUmowy_NrEwid(podstDod, nrEwid, typUmowy, dataStop, rodzStaz, dsKPAbsStaz);
                PrzedzialCzasu[] przedzialy1 = new PrzedzialCzasu[dsKPAbsStaz.KPKUPiC.Count];
                for (int i = 0; i < przedzialy1.Length; i++)
                {
                    var row = dsKPAbsStaz.KPKUPiC[i];
                    PrzedzialCzasu pc = new PrzedzialCzasu(row.DataUmowyOd, row.DataZakoncz);
                    przedzialy1[i] = pc;
                }

                // Merging first means a day covered by two contracts adds to dniZatrudnienia only
                // once.
                przedzialy1 = PrzedzialCzasu.Scal(przedzialy1);

                foreach (PrzedzialCzasu pc in przedzialy1)
                {
                    dniZatrudnienia = dniZatrudnienia + (pc.WyliczDlugosc().Days + 1);
                }

                // Absences are filtered by the same podstDod and typUmowy as the contracts, so
                // each call subtracts only its own absences.
                KPAbsencStaz.DajAbsencjeDlaNrEwidRodzStazDataOdPodstDodOdliczTrueTypUmowy(nrEwid, rodzStaz, dataStop, podstDod, typUmowy, dsKPAbsStaz);
                PrzedzialCzasu[] przedzialyAbs = new PrzedzialCzasu[dsKPAbsStaz.KPAbsencStaz.Count];
                for (int i = 0; i < przedzialyAbs.Length; i++)
                {
                    var row = dsKPAbsStaz.KPAbsencStaz[i];
                    PrzedzialCzasu pc = new PrzedzialCzasu(row.OdlOkrOd, row.OdlOkrDo.Year < 1900 ? DateTime.Today : row.OdlOkrDo);
                    przedzialyAbs[i] = pc;
                }

                przedzialyAbs = PrzedzialCzasu.Scal(przedzialyAbs);

                przedzialy = PrzedzialCzasu.RoznicaBezBrzeguDni(przedzialy1, przedzialyAbs);

                foreach (PrzedzialCzasu pc in przedzialy)
                {
                    dniPracy = dniPracy + pc.WyliczDlugosc().Days + 1;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }



        /// <summary>
        /// Aktualizacja Stażu
        /// </summary>
        /// <param name="nrEwid">Numer ewidencyjny</param>
        /// <param name="rodzStaz">Rodzaj stażu</param>
        /// <param name="typUmowy">Typ umowy</param>
        /// <param name="nrUmowy">Numer umowy</param>
        /// <returns>True - sukces <br/> False - bląd</returns>
        public bool KPUPStaz_Dopisz(int nrEwid, int rodzStaz, char typUmowy, string nrUmowy)
        {
            try
            {
                KPKUPiC kpkupic = KPKUPiC.DajObiekt(typUmowy, nrEwid, nrUmowy);
                KPUPStaz kpupstaz = KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, rodzStaz);

                // A record is inserted only when none exists for this contract and kind. An
                // existing record is left as it is, and the method still returns true.
                if (kpupstaz == null)
                {
                    bool zaliczac = false;
                    // The counting flag depends on kind and contract status. Kind 1 is never
                    // counted and kind 2 always is. Kinds above 2 other than 5 count for status
                    // "P" or "U", and kind 5 counts only for status "T". Kinds 0 and below keep
                    // false.
                    if (rodzStaz == 1)
                    {
                        zaliczac = false;
                    }
                    else if (rodzStaz == 2)
                    {
                        zaliczac = true;
                    }
                    else if (rodzStaz > 2 && rodzStaz != 5)
                    {
                        if (kpkupic.statusZatrudn == "P" ||
                            kpkupic.statusZatrudn == "U")
                        {
                            zaliczac = true;
                        }
                        else
                        {
                            zaliczac = false;
                        }
                    }

                    if (rodzStaz == 5)
                    {
                        if (kpkupic.statusZatrudn == "T")
                        {
                            zaliczac = true;
                        }
                        else
                        {
                            zaliczac = false;
                        }
                    }



                    // The new record starts with both contract-date fields set to the year-1 date,
                    // an all-zero LMD text, the contract start as continuity date and as the last
                    // date, zero day counts and table number, and the current operator and time. A
                    // missing contract throws here, so the method returns false.
                    kpupstaz = new KPUPStaz(nrEwid, typUmowy, nrUmowy,
                         rodzStaz, zaliczac ? 'T' : 'N', new DateTime(1, 1, 1), new DateTime(1, 1, 1), "00:00:00", kpkupic.dataUmowyOd,
                        0, 0, 0, 0, kpkupic.dataUmowyOd,
                        CntrlKPZATR.UprawnieniaOperatora.Login, DateTime.Now);
                    kpupstaz.Dopisz();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }




        /// <summary>
        /// Finds the header by pay-component code and hands off to the header-based overload below.
        /// </summary>
        public static void KPSkladniki_Daj_Staz(bool zeStazemPowiazanym, string kodSkl, int nrEwid, char typUmowy,
                                                string nrUmowy, DateTime dataZmiany, out decimal wymiarStazu)
        {
            KPStazNaglowki nag = KPStazNaglowki.DajObiektDlaKodSkl(kodSkl);
            KPSkladniki_Daj_Staz(zeStazemPowiazanym, nag, nrEwid, typUmowy, nrUmowy, dataZmiany, out wymiarStazu);
        }



        /// <summary>
        /// Returns the seniority dimension for one contract and header on dataZmiany, or zero when
        /// the contract has no record of the header's kind. Two values are built from the
        /// continuity date. One is measured to the end of the previous month, the other to the end
        /// of dataZmiany's month. The header's dzienObliczWymiaruPlace chooses between them.
        /// </summary>
        public static void KPSkladniki_Daj_Staz(bool zeStazemPowiazanym, KPStazNaglowki nag, int nrEwid, char typUmowy,
                                                string nrUmowy, DateTime dataZmiany, out decimal wymiarStazu)
        {
            KPUPStaz kpupstaz = KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, nag.rodzStazu);
            if (kpupstaz == null)
            {
                wymiarStazu = decimal.Zero;

            }
            else
            {


                decimal wymiarStazuWymiar = 0.00M;
                decimal wymiarStazuPolStaj = 0.00M;

                decimal kpUpStazLMWymiar = 0.00M;
                decimal kpUpStazLMPolStaj = 0.00M;
                decimal kpUpStazLMPStazLMPowWymiar = 0.00M;
                decimal kpUpStazLMPStazLMPowPolStaj = 0.00M;



                DateTime dataChciana;
                WymiarCzasuLMD wymiarLMD;
                KPStazTWymiary stazTWym;
                DateTime dataBazowa = new DateTime(dataZmiany.Year, dataZmiany.Month, 1); ;


                //----------------------------------------------------------------

                dataChciana = kpupstaz.dataCiagl;
                // The first of dataZmiany's month; the seniority is measured to the day before it,
                // which is the last day of the previous month.
                dataBazowa = new DateTime(dataZmiany.Year, dataZmiany.Month, 1);
                wymiarLMD = new WymiarCzasuLMD(dataChciana, dataBazowa.AddDays(-1));

                kpUpStazLMWymiar = wymiarLMD.DecimalLM;


                // Linked seniority is added only when the header names a linked kind and the
                // caller asks for it. Both operands are bool, so & evaluates both sides.
                if (nag.rodzStazPowiazany > 0 & zeStazemPowiazanym == true)
                {
                        kpUpStazLMPStazLMPowWymiar = KPUPStaz.LICZSTAZ(KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, nag.rodzStazPowiazany), new DateTime(dataZmiany.Year, dataZmiany.Month, 1)); ;
                }
                


                if (kpUpStazLMPStazLMPowWymiar > decimal.Zero)
                {
                    kpUpStazLMWymiar = kpUpStazLMWymiar + kpUpStazLMPStazLMPowWymiar;
                    // The sum keeps months in hundredths, and a fraction above .11 carries into a
                    // year. Example: 3.07 + 2.06 = 5.13, and 5.13 + 1 - 0.12 = 6.01.
                    if (kpUpStazLMWymiar % 1 > (0.11M))
                    {
                        kpUpStazLMWymiar = kpUpStazLMWymiar + 1;
                        kpUpStazLMWymiar = kpUpStazLMWymiar - 0.12M;
                    }
                }

                stazTWym = KPUPStaz.LICZWYMIARST(kpupstaz, kpUpStazLMWymiar);

                // A null dimension is caught here and leaves the value at 0.
                try
                {
                    wymiarStazuWymiar = stazTWym.wymiar;
                }
                catch
                {
                }


                //----------------------------------------------------------------


                dataChciana = kpupstaz.dataCiagl;
                dataBazowa = new DateTime(dataZmiany.Year, dataZmiany.Month, 1);
                // Moving to the next month's first day and stepping back one day measures the
                // second value to the last day of dataZmiany's month.
                dataBazowa = dataBazowa.AddMonths(1);
                wymiarLMD = new WymiarCzasuLMD(dataChciana, dataBazowa.AddDays(-1));

                kpUpStazLMPolStaj = wymiarLMD.DecimalLM;


                if (nag.rodzStazPowiazany > 0 & zeStazemPowiazanym == true)
                {
                    KPUPStaz kpupstaz1 = KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, nag.rodzStazPowiazany);
                    dataBazowa = new DateTime(dataZmiany.Year, dataZmiany.Month, 1);
                    dataBazowa = dataBazowa.AddMonths(1);
                        kpUpStazLMPStazLMPowPolStaj = KPUPStaz.LICZSTAZ(kpupstaz1, dataBazowa.AddDays(-1));
                }


                if (kpUpStazLMPStazLMPowPolStaj > decimal.Zero)
                {
                    kpUpStazLMPolStaj = kpUpStazLMPolStaj + kpUpStazLMPStazLMPowPolStaj;
                    if (kpUpStazLMPolStaj % 1 > (0.11M))
                    {
                        kpUpStazLMPolStaj = kpUpStazLMPolStaj + 1;
                        kpUpStazLMPolStaj = kpUpStazLMPolStaj - 0.12M;
                    }
                }

                stazTWym = KPUPStaz.LICZWYMIARST(kpupstaz, kpUpStazLMPolStaj);


                try
                {
                    wymiarStazuPolStaj = stazTWym.wymiar;
                }
                catch
                {
                }


                //----------------------------------------------------------------


                switch (nag.dzienObliczWymiaruPlace)
                {
                    // '1' uses the value at the end of the previous month and '2' the value at the
                    // end of the current month.
                    case '1':
                        wymiarStazu = wymiarStazuWymiar;
                        break;
                    case '2':
                        wymiarStazu = wymiarStazuPolStaj;
                        break;
                    case '3':
                        // In the anniversary month, the end-of-month value applies from the day
                        // before the anniversary day onward and the previous-month value before
                        // it. Example: anniversary on the 15th with dataZmiany on the 14th uses
                        // wymiarStazuPolStaj, and on the 10th uses wymiarStazuWymiar. In other
                        // months '3' behaves like '2'.
                        if (dataZmiany.Month == kpupstaz.dataCiagl.Month)
                        {
                            // An anniversary day that this month lacks (29 February in a non-leap
                            // year) falls on the last day of the month.
                            DateTime dataWylicz = new DateTime(dataZmiany.Year, dataZmiany.Month, Math.Min(kpupstaz.dataCiagl.Day, DateTime.DaysInMonth(dataZmiany.Year, dataZmiany.Month)));

                            if (dataZmiany >= dataWylicz.AddDays(-1))
                                wymiarStazu = wymiarStazuPolStaj;
                            else
                                wymiarStazu = wymiarStazuWymiar;
                        }
                        else
                            wymiarStazu = wymiarStazuPolStaj;

                        break;
                    // Any other setting gives a zero dimension.
                    default:
                        wymiarStazu = 0.00M;
                        break;

                }
            }

        }

        #endregion



        #region Wprowadzenie stażu do bazy


        /// <summary>
        /// Przeliczanie stażu
        /// </summary>
        public void WyliczStaze(DSFrmKPZATR_STAZ dsMain, char typUmowy, int nrEwid, string nrUmowy,
                                out DateTime dataNaDzien,
                                out DateTime dataBazowa)
        {

            // The header table is cleared before reloading, so each run works on a fresh list of
            // kinds.
            dsMain.KPStazNaglowkiWylicz.Clear();
            KPStazNaglowki.DajWszystko(dsMain, dsMain.KPStazNaglowkiWylicz.TableName);


            KPKUPiC kpkupic = null;

            DateTime tVDataUpr = DateTime.Today;
            DateTime tStatDat = DateTime.Today;


            kpkupic = KPKUPiC.DajObiekt(typUmowy, nrEwid, nrUmowy);
            
            tVDataUpr = kpkupic.dataUmowyOd;
            // tVDataUpr is the contract start. tStatDat is the contract end, or today while the
            // end still holds XKPConst.DataZerowa. A missing contract throws here, before any
            // record is touched.
            tStatDat = kpkupic.dataZakoncz == (DateTime)XKPConst.DataZerowa ? DateTime.Today : kpkupic.dataZakoncz;
            

            for (int i = 0; i < dsMain.KPStazNaglowkiWylicz.Rows.Count; i++)
            {
                try
                {
                    var row = (DSFrmKPZATR_STAZ.KPStazNaglowkiWyliczRow)dsMain.KPStazNaglowkiWylicz.Rows[i];


                    short wRodzStaz = row.RodzStazu;
                    DateTime tDataDo = tVDataUpr;

                    KPUPStaz kpupstaz = KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, wRodzStaz);
                    int wKorektaDni = 0;
                    // With no existing record the property access throws, and the catch leaves the
                    // correction at 0. The same applies to the flag below, whose default is 'T'
                    // for kind 2 and 'F' otherwise.
                    try
                    {
                        wKorektaDni = kpupstaz.korektaDni;
                    }
                    catch
                    {
                    }

                    char tZalicz = wRodzStaz == 2 ? 'T' : 'F';
                    try
                    {
                        tZalicz = kpupstaz.zalicz;
                    }
                    catch
                    {
                    }


                    int dniUmowPrac = 0;
                    int dniUmowObc = 0;
                    int dniUmowObcWew = 0;
                    int tDniZaliczSta = 0;
                    int tDniOdliczSta = 0;
                    int tDNIZatrudnienia = 0;
                    int tDNIPRACY = 0;

                    PrzedzialCzasu[] pcUP;
                    PrzedzialCzasu[] pcOb;
                    PrzedzialCzasu[] pcSum;
                    PrzedzialCzasu[] pcOP;
                    PrzedzialCzasu[] pcOdl;

                    // A failed step stops the calculation, so no continuity date is saved from its
                    // null or zero outputs.
                    if (!KPDodajUP(nrEwid, typUmowy, wRodzStaz, 'P', tStatDat, out pcUP, out dniUmowPrac, out tDNIPRACY))
                    {
                        throw new Exception("Błąd wyliczania stażu rodzaju " + wRodzStaz);
                    }

                    if (!KPDodajUP(nrEwid, typUmowy, wRodzStaz, 'D', tStatDat, out pcOb, out dniUmowObc, out tDNIPRACY))
                    {
                        throw new Exception("Błąd wyliczania stażu rodzaju " + wRodzStaz);
                    }

                    // pcSum holds the 'P' and 'D' ranges merged and clipped to tStatDat. Its day
                    // count is overwritten below.
                    if (!KPDodajPrzedzialy(tStatDat, pcUP, pcOb, out pcSum, out tDNIZatrudnienia))
                    {
                        throw new Exception("Błąd wyliczania stażu rodzaju " + wRodzStaz);
                    }


                    // Other employment is counted only where it does not overlap pcSum and lies
                    // before the contract start; dniUmowObcWew is its day count before absences.
                    if (!KPDodajOP(nrEwid, wRodzStaz, tStatDat, pcSum, tVDataUpr, out pcOP, out dniUmowObcWew, out tDNIPRACY))
                    {
                        throw new Exception("Błąd wyliczania stażu rodzaju " + wRodzStaz);
                    }

                    // The final day count for this kind comes from pcSum joined with the
                    // other-employment ranges, after absences.
                    if (!KPDodajPrzedzialy(tStatDat, pcSum, pcOP, out pcOdl, out tDNIPRACY))
                    {
                        throw new Exception("Błąd wyliczania stażu rodzaju " + wRodzStaz);
                    }


                    // Counted days are the three totals before absences, and deducted days are
                    // those minus worked days. Example: 700 + 200 + 100 = 1000 counted and 940
                    // worked gives 60 deducted.
                    tDNIZatrudnienia = tDNIPRACY;
                    tDniZaliczSta = dniUmowPrac + dniUmowObc + dniUmowObcWew;
                    tDniOdliczSta = tDniZaliczSta - tDNIPRACY;


                    // The continuity date is the reference date moved back by the counted days and
                    // forward by the deducted days and the correction. Example: 1000 counted, 60
                    // deducted and a correction of 5 put it 935 days before the reference date.
                    // The reference date is the contract start while the contract is open and
                    // tStatDat once it has ended.
                    if (kpkupic.dataZakoncz == (DateTime)XKPConst.DataZerowa)
                        tDataDo = tVDataUpr.AddDays(-tDniZaliczSta).AddDays(tDniOdliczSta).AddDays(wKorektaDni);
                    else
                        tDataDo = tStatDat.AddDays(-tDniZaliczSta).AddDays(tDniOdliczSta).AddDays(wKorektaDni);


                    //Sprawdzenie czy jest staż nauczyciela wymaga spradzenia wykształcenia
                    if (wRodzStaz == 5)
                    {
                        // The education record's years move the continuity date that many whole
                        // years earlier. Example: 8 years moves it back 8 years.
                        KPKOPWykszt kpkopwyksz = KPKOPWykszt.DajObiektPrzedDataMaxLataDoUrlopu(nrEwid, 'G', tStatDat);
                        if (kpkopwyksz != null)
                        {
                            tDataDo = tDataDo.AddYears(-1 * (int)kpkopwyksz.lataStazUrlop);
                        }
                    }


                    if (KPUPStaz.CzyIstnieje(nrEwid, typUmowy, nrUmowy, wRodzStaz))
                    {
                        KPUPStaz kpupstaz1 = KPUPStaz.DajObiekt(nrEwid, typUmowy, nrUmowy, wRodzStaz);

                        kpupstaz1.dataCiagl = tDataDo;
                        kpupstaz1.dataCzas = DateTime.Now;


                        // The LMD text runs from the continuity date to the day before the
                        // reference date chosen above. A continuity date equal to or later than
                        // that reference date gets the all-zero text.
                        if (kpkupic.dataZakoncz == (DateTime)XKPConst.DataZerowa)
                        {
                            if (tDataDo == tVDataUpr)
                            {
                                kpupstaz1.lLMMDD = "00:00:00";
                            }
                            else if (tDataDo <= tVDataUpr.AddDays(-1))
                            {
                                kpupstaz1.lLMMDD = new WymiarCzasuLMD(tDataDo, tVDataUpr.AddDays(-1)).ToString();
                            }
                            else
                            {
                                kpupstaz1.lLMMDD = "00:00:00";
                            }
                                
                        }
                        else
                        {
                            if (tDataDo == tStatDat)
                            {
                                kpupstaz1.lLMMDD = "00:00:00";

                            }
                            else if (tDataDo <= tStatDat.AddDays(-1))
                            {
                                kpupstaz1.lLMMDD = new WymiarCzasuLMD(tDataDo, tStatDat.AddDays(-1)).ToString();
                            }
                            else
                            {
                                kpupstaz1.lLMMDD = "00:00:00";
                            }
                        }


                        kpupstaz1.okresyOdliczDni = tDniOdliczSta;
                        kpupstaz1.okresyZaliczDni = tDniZaliczSta;
                        kpupstaz1.oper = CntrlKPZATR.UprawnieniaOperatora.Login;

                        // An unset payout date, with a year before 1900, takes the contract start.
                        if (kpupstaz1.dataUprWyplaty.Year < 1900)
                        {
                            kpupstaz1.dataUprWyplaty = tVDataUpr;
                        }

                        kpupstaz1.Modyfikuj();

                    }
                    else
                    {
                        KPUPStaz kpupstaz1 = null;
                        KPUPStaz kpupstaz2 = null;

                        int tNrTablicy = 0;

                        int tVNrStazu = 0;

                        // For a numeric contract number above 1, the record of the same kind for
                        // the previous number supplies the table number and counting flag.
                        // Convert.ToString rebuilds that number with no padding, so "12" looks up
                        // "11". A number that does not parse leaves the defaults in place.
                        try
                        {
                            tVNrStazu = Int32.Parse(nrUmowy);
                            if (tVNrStazu > 1)
                            {
                                kpupstaz2 = KPUPStaz.DajObiekt(nrEwid, typUmowy, Convert.ToString(tVNrStazu - 1), wRodzStaz);
                                if (kpupstaz2 != null)
                                {
                                    tNrTablicy = kpupstaz2.nrTablicySt;
                                    tZalicz = kpupstaz2.zalicz;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // The LMD text here always ends the day before the contract start, whether
                        // or not the contract has ended. The payout date is the contract start
                        // only when the flag is 'T'; otherwise it is the fixed fallback date also
                        // used for an unset contract end.
                        kpupstaz1 = new KPUPStaz(
                            nrEwid,
                            typUmowy,
                            nrUmowy,
                            wRodzStaz,
                            tZalicz,
                            kpkupic.dataUmowyOd,
                            kpkupic.dataUmowyDo.Year > 1900 ? kpkupic.dataUmowyDo : new DateTime(1753, 1, 1),
                            new WymiarCzasuLMD(tDataDo, tVDataUpr.AddDays(-1)).ToString(),
                            tDataDo,
                            tDniZaliczSta,
                            tDniOdliczSta,
                            wKorektaDni,
                            tNrTablicy,
                            tZalicz == 'T' ? kpkupic.dataUmowyOd : new DateTime(1753, 1, 1),
                            CntrlKPZATR.UprawnieniaOperatora.Login,
                            DateTime.Now);

                        kpupstaz1.Dopisz();
                    }
                }
                catch
                {
                    // The rethrow stops the loop at the first failing kind. Records already
                    // written for earlier kinds stay saved, and the out dates are not assigned.
                    throw;
                }
            }

            // The reference date and contract start used above are returned so the caller can
            // display what the calculation was based on.
            dataNaDzien = tStatDat;
            dataBazowa = tVDataUpr;
        }

        #endregion
    }
}
