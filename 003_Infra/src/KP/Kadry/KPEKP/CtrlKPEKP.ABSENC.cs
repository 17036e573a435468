/*
 * Registers absences for the selected person. It opens the list and add/modify windows, validates
 * an absence's period, keeps the parent's KPEKPDataSet in step, writes records to the database and
 * raises a shared static event after changes. The dataset and the context control come from the
 * parent CtrlKPEKP passed to the constructor. The static database handle must be set through
 * SetBaza before ZapisanieDanychDoBazy runs with transaction handling. Sprawdz_Okres_Absenc
 * reports every failed rule in one OkresAbsencjiException: field messages go in the fields and the
 * main message can be replaced.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using Infra.Bazy;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.Standardy;

using Infra.Obliczenia;
using Infra.XInfra;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Dziedzinowa;

using Infra.KP.Kadry.KPEKP_ABSENC;

namespace Infra.KP.Kadry.KPEKP
{
    /// <summary>
    /// Collects the messages of a failed period check, so callers can show every broken rule at
    /// once rather than only the first.
    /// </summary>
    public class OkresAbsencjiException : Exception
    {
        /// <summary>
        /// Reads the public field on each call, so a message assigned after construction is still
        /// returned; the base Exception message is fixed when the object is built.
        /// </summary>
        public override string Message
        {
            get
            {
                return OkresAbsencjiExceptionMessage;
            }
        }

        public String FullMessage
        {
            get
            {
                // The newline is added only when details exist. With only DataDoMessage = "B",
                // DetailsMessage is "\nB", so FullMessage becomes Message + "\n\nB".
                return Message + (DetailsMessage.Length < 1 ? "" : "\n") + DetailsMessage;
            }
        }
          
        public String DetailsMessage
        {
            get
            {
                // Each non-empty part is prefixed with its own newline and empty parts add
                // nothing, so all four empty give "".
                return 
                 (DataOdMessage.Length < 1 ? "" : "\n") + DataOdMessage
                + (DataDoMessage.Length < 1 ? "" : "\n") + DataDoMessage
                + (GodzRozpoczMessage.Length < 1 ? "" : "\n") + GodzRozpoczMessage
                + (GodzZakonczMessage.Length < 1 ? "" : "\n") + GodzZakonczMessage;
            }
        }

        /// <summary>
        /// The default main message; Sprawdz_Okres_Absenc replaces it for null input, reversed day
        /// dates and collisions with other absences.
        /// </summary>
        public String OkresAbsencjiExceptionMessage = "Nieprawidłowy okres absencji.";
        public String DataOdMessage = "";
        public String DataDoMessage = "";
        public String GodzRozpoczMessage = "";
        public String GodzZakonczMessage = "";
    }

    /// <summary>
    /// Each instance belongs to one CtrlKPEKP and reads the context control and dataset through it
    /// on every access, with no copies kept.
    /// </summary>
    [InitDb]
public class CtrlKPEKP_ABSENC : CtrlOknoWybranaOsobaXKOP
    {


        #region Staticevents

        /// <summary>
        /// Static, so subscribers hear about changes made through any instance; it is raised after
        /// cancel, after delete and, on request, after a dataset update.
        /// </summary>
        public static event EventHandler Modyfikacja_KPAbsenc_StaticEvent;


        /// <summary>
        /// Returns false when a handler throws. The error is shown in a message box and a template
        /// dialog instead of being propagated, and handlers after the failing one in the invocation
        /// list are not called.
        /// </summary>
        public Boolean Run_Modyfikacja_KPAbsenc_StaticEvent()
        {
            try
            {
                // With no subscribers the event field is null, so it is invoked only when set.
                if (Modyfikacja_KPAbsenc_StaticEvent != null)
                    Modyfikacja_KPAbsenc_StaticEvent(this, new EventArgs());
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + " | " + e.StackTrace);
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSERWIS.XKPSERWIS002("Modyfikacja_KPAbsenc_StaticEvent"));
                return false;
            }; return true;
        }

        #endregion

        #region Fields
        private CtrlKPEKP refCtrlKPEKP = null;

        /// <summary>
        /// Shared by all instances and assigned only through SetBaza; ZapisanieDanychDoBazy uses it
        /// to open and close the connection and transaction when it owns them.
        /// </summary>
        static Bazy.DostepBd baza = null;
        /// <summary>
        /// Created on first use by Wywolanie_Dopisz or Wywolanie_Zmien and then reused in both add
        /// and modify mode.
        /// </summary>
        KPEKP_ABSENC_DopiszA okno_KPEKP_ABSENC_DopiszA = null;
        CtrlXSlSkPl ctrl_XSlSkPl = null;
        public static readonly string idElementKolekcji = "KPEKP_ABS";
        public static readonly string opismenuElementKolekcji = "Rejestracja absencji";

        #endregion

        #region Properties

        public override String IDElementKolekcji
        {
            get
            {
                return idElementKolekcji;
            }
        }

        public override String OPISMENUElementKolekcji
        {
            get
            {
                return opismenuElementKolekcji;
            }
        }

        #endregion

        #region PropertiesStatic

        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }

        #endregion

        #region Constructors

        public CtrlKPEKP_ABSENC(CtrlKPEKP ctrlkpekp)
            : base(ctrlkpekp.RefCtrlKontekstowa)
            
        {
            // Must come before the next line, because RefCtrlKontekstowa reads the context through
            // refCtrlKPEKP.
            refCtrlKPEKP = ctrlkpekp;
            wybranaosobaXKOP = RefCtrlKontekstowa.WybranaOsoba;
        }
        #endregion

        #region Properties

        public CtrlKPZATR RefCtrlKontekstowa
        {
            get
            {
                return RefCtrlKPEKP.RefCtrlKontekstowa;
            }
        }

        public CtrlKPZATR_LIMITYABS RefCtrlKPZATR_LIMITYABS
        {
            get
            {
                // Resolved through the parent on every call, so it follows whatever the context
                // control currently holds.
                return RefCtrlKPEKP.RefCtrlKontekstowa.RefCtrlKPZATR_LIMITYABS;
            }
        }

        public CtrlKPEKP RefCtrlKPEKP
        {
            get
            {
                return refCtrlKPEKP;
            }
        }

        public KPEKPDataSet RefKPEKPDataSet
        {
            get
            {
                return RefCtrlKPEKP.RefDataSet;
            }

        }

        public CtrlXSlSkPl Ctrl_XSlSkPl
        {
            get
            {
                // Created lazily with the operator's permissions. Its salary-component data is
                // loaded once, on first access.
                if (ctrl_XSlSkPl == null)
                {
                    ctrl_XSlSkPl = CtrlXSlSkPl.DajUchwyt(RefCtrlKontekstowa.UprawnieniaOperatora);
                    ctrl_XSlSkPl.WczytanieDanychKPSKLPLDataSet();
                }

                return ctrl_XSlSkPl;
            }
        }

        #endregion

        #region Methods

        public void Wywolanie_KPEKP_ABSENC(Form oknowywolujace)
        {
            Wywolanie_KPEKP_ABSENC(oknowywolujace, true);
        }

        public void Wywolanie_KPEKP_ABSENC(Form oknowywolujace, bool rekonstrukcjadanych)
        {
            // The selected person is read again from the context on every call, so the window
            // opens for the current choice.
            wybranaosobaXKOP = RefCtrlKontekstowa.WybranaOsoba;

            // True re-initialises the collection of selected persons from the selection dataset;
            // OtwarcieOknaDoEdycji passes false to skip this.
            if (rekonstrukcjadanych)
                wybranaosobaXKOP.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

            // An existing window is reused unless it is missing, being disposed, or cannot take
            // focus.
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
                oknoedycji = new KPEKP_ABSENC(this);

            oknoedycji.OtworzOknoDoEdycji(oknowywolujace);
        }

        public XKOP XKop
        {
            get
            {
                return xKop;
            }
            set
            {
                xKop = value;
            }
        }

        public void Wywolanie_Dopisz(Form oknowywolujace, int rok, string kodskladn, XInfra.XKP.StrukturyDanychKP.KPLimitAbsStan2 limitabsstan, KPKUPiC kpkupic, bool ponadLimit = false)
        {
            if (okno_KPEKP_ABSENC_DopiszA == null)
                okno_KPEKP_ABSENC_DopiszA = new KPEKP_ABSENC_DopiszA(this);

            // A new absence gets number 0 and takes its contract type from kpkupic, with nrUmowy
            // and podstDodat copied from the same contract.
            KPAbsenc absenc = new KPAbsenc(kpkupic.typUmowy, WybranaOsoba.NrEwid, 0, kodskladn);
            absenc.nrUmowy = kpkupic.nrUmowy;
            absenc.podstDodat = kpkupic.podstDodat;
            okno_KPEKP_ABSENC_DopiszA.OtworzDoEdycji(limitabsstan, rok, absenc, kpkupic, XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.dopisz, oknowywolujace, ponadLimit);
        }

        public void Wywolanie_Zmien(Form oknowywolujace, int rok, KPAbsenc kpabsenc, XInfra.XKP.StrukturyDanychKP.KPLimitAbsStan2 limitabsstan, KPKUPiC kpkupic)
        {
            if (okno_KPEKP_ABSENC_DopiszA == null)
                okno_KPEKP_ABSENC_DopiszA = new KPEKP_ABSENC_DopiszA(this);

            // Same dialog as adding, but in modify mode with the existing absence and without the
            // over-limit flag.
            okno_KPEKP_ABSENC_DopiszA.OtworzDoEdycji(limitabsstan, rok, kpabsenc, kpkupic, XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.modyfikuj, oknowywolujace);
        }
        
        public bool Wywolanie_Anuluj(Form oknowywolujace, KPAbsenc kpabsenc)
        {
            // Null input returns false without calling the logic layer or raising the event.
            if(kpabsenc == null)
                return false;


            Logika.ICntrlAbsencje cntrlAbs = Testy.IoC.DajObiekt<Logika.ICntrlAbsencje>();

            // Cancelling produces a second record. The original and the returned record are both
            // written to the dataset with the event suppressed, and the event is then raised once.
            KPAbsenc kpAbsAnulowany = cntrlAbs.AnulujAbsence(kpabsenc);

            ZapamietanieDanychDataSet(kpabsenc, false);
            ZapamietanieDanychDataSet(kpAbsAnulowany, false);

            Run_Modyfikacja_KPAbsenc_StaticEvent();
            return true;
        }

        public bool Wywolanie_Usun(Form oknowywolujace, KPAbsenc kpabsenc)
        {
            Logika.ICntrlAbsencje cntrlAbs = Testy.IoC.DajObiekt<Logika.ICntrlAbsencje>();
            cntrlAbs.UsunAbsencje(kpabsenc);
            // The record is removed through the logic layer first and then from the local KPAbsenc
            // table, so the in-memory data matches.
            KPAbsencInfraTable.UsunZapis(kpabsenc, RefKPEKPDataSet.KPAbsenc);
 
            Run_Modyfikacja_KPAbsenc_StaticEvent();
            return true;
        }
                
        /// <summary>
        /// Loads in a fixed order: contracts, absence limits, then the XKOP record of the selected
        /// person. Any failed step returns false and the later steps are skipped.
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            if (!RefCtrlKontekstowa.WczytanieDanychWybranejOsobyDataSet_Umowy())
                return false;

            if (!RefCtrlKontekstowa.RefCtrlKPZATR_LIMITYABS.WczytanieDanychWybranejOsobyDataSet())
                return false;


            KPZATRDataSet.XKOPRow row = RefCtrlKontekstowa.ZATRDataSet.XKOP.PobierzRekord(
                WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);

            if (row == null)
                return false;

            XKop = XKOP.DataRow2XKOP(row);

            if (XKop == null)
                return false;

            KPEKPDataSet.XKOPRow xkopekp = RefKPEKPDataSet.XKOP.FindByNrEwidSySlow(XKop.nrEwid, XKop.sySlow);

            // The first load for this person and dictionary symbol adds the person's row to the
            // local XKOP table.
            if (xkopekp == null)
            {
                xkopekp = RefKPEKPDataSet.XKOP.NewXKOPRow();
                xkopekp.NrEwid = XKop.nrEwid;
                xkopekp.Status = XKop.status;
                xkopekp.SySlow = XKop.sySlow;
                RefKPEKPDataSet.XKOP.Rows.Add(xkopekp);
            }

            // Reloads only rows not yet marked loaded. Each table is cleared for the person before
            // copying or reading, so records are replaced rather than duplicated.
            if (!xkopekp._Loaded)
            {
                RefKPEKPDataSet.KPKUPiC.UsunZapisyOsoby(xkopekp.NrEwid);
                RefKPEKPDataSet.KPKUPiC.KopiujZapisyOsoby(xkopekp.NrEwid, RefCtrlKontekstowa.ZATRDataSet.KPKUPiC);

                RefKPEKPDataSet.KPAbsenc.UsunZapisyOsoby(xkopekp.NrEwid);
                KPAbsenc.DajWszystkoNrEwid(xkopekp.NrEwid, RefKPEKPDataSet);
            }

            return true;
        }

        /// <summary>
        /// Updates the row and then accepts changes on the whole dataset, not only this table. Any
        /// exception gives false without raising the event.
        /// </summary>
        public Boolean ZapamietanieDanychDataSet(KPAbsenc kpabsenc, Boolean Run_Modyfikacja_KPAbsenc)
        {
            if (kpabsenc == null)
                return false;

            try
            {
                RefKPEKPDataSet.KPAbsenc.AktualizujRekord(kpabsenc);
                RefKPEKPDataSet.AcceptChanges();
            }
            catch
            {
                return false;
            }

            if (Run_Modyfikacja_KPAbsenc) Run_Modyfikacja_KPAbsenc_StaticEvent();

            return true;
        }

        /// <summary>
        /// With obslugatransakcji true the method opens and commits or rolls back its own
        /// connection and transaction, and it returns false on error. With false the caller owns
        /// the transaction and receives the exception.
        /// </summary>
        public bool ZapisanieDanychDoBazy(ref KPAbsenc kpabsenc, bool obslugatransakcji)
        {

            if (obslugatransakcji)
            {
                baza.OtworzPolaczenie();
                baza.OtworzTransakcje();
            }

            try
            {
                // The timestamp is always set; the operator login is set only when operator
                // permissions exist.
                kpabsenc.dataCzas = DateTime.Now;
                if (RefCtrlKontekstowa.UprawnieniaOperatora != null)
                    kpabsenc.oper = RefCtrlKontekstowa.UprawnieniaOperatora.Login;

                // An existing record is modified in place. Otherwise DopiszMod inserts it and
                // kpabsenc is replaced by the object built from the returned row, which is why it
                // is passed by ref.
                if (KPAbsenc.CzyIstnieje(kpabsenc))
                    kpabsenc.Modyfikuj();
                else
                {
                    // godzRobocze is read before the insert and put on the rebuilt object. If it
                    // has no value, the InvalidOperationException goes to the catch like any other
                    // failure.
                    decimal godzRobocze = kpabsenc.godzRobocze.Value;
                    kpabsenc = KPAbsenc.DataRow2KPAbsenc(kpabsenc.DopiszMod());
                    kpabsenc.godzRobocze = godzRobocze;
                }
            }
            catch (Exception e)
            {
                if (obslugatransakcji)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                else
                    throw e;
                return false;
            }

            if (obslugatransakcji)
            {
                // Commits only after the write succeeded; the catch path rolls back instead.
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }

            return true;
        }

        /// <summary>
        /// Opens the window without rebuilding the selected-person collection.
        /// </summary>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            Wywolanie_KPEKP_ABSENC(oknowywolania, false);
        }

        #endregion

        #region Various

        private OknoWybranaOsobaXKOP oknoedycji = null;
        /// <summary>
        /// Set by WczytanieDanychWybranejOsobyDataSet from the context's XKOP row.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Metoda której zadaniem jest weryfikacja okresu absencji(podanej jako agrument)
        /// </summary>
        /// <param name="kpabsenc">Zmienna reprezentująca absencję która ma zostać zweryfikowana</param>
        /// <returns>
        /// Jeśli przekazana do weryfikacji absencja zawiera sie w aktualnym okresie zatrudnienia zwrócony zostanie 'true'.
        /// W sytuacji nie spełniania tego warunku metoda rzuca wyjątek typu 'OkresAbsencjiException' zawierający
        /// informację o porzecze ważności danych podanych w absencji
        /// </returns>
        /// <exception >
        /// Przypadek przekazania pustej zmiennej jako argument do metody
        /// </exception>
        public bool Sprawdz_Okres_Absenc(int rok, KPKUPiC kpkupic, KPAbsenc kpabsenc, XSlSkPl xslskpl)
        {
            // A single exception object gathers the messages. The checks run in three stages
            // (field rules, overlap, settled dates), and each stage throws if any of its checks
            // failed, so later stages only see an absence that passed the earlier ones.
            OkresAbsencjiException okresAbsencjiException = new OkresAbsencjiException();

            okresAbsencjiException.DataOdMessage = "";
            okresAbsencjiException.DataDoMessage = "";
            okresAbsencjiException.GodzRozpoczMessage = "";
            okresAbsencjiException.GodzZakonczMessage = "";

            // Without a contract or an absence, the method throws at once with only the main
            // message replaced.
            if (kpkupic == null || kpabsenc == null)
            {
                okresAbsencjiException.OkresAbsencjiExceptionMessage = KomunikatyXINFRA.XKP.XKP003(
                    "dla procedury weryfikacji okresu absencji");
                throw okresAbsencjiException;
            }

            bool valid = true;

            // Hourly absence: the end must be after the start and at most 24 hours later. These
            // two conditions cannot both hold, so at most one message is set.
            if (kpabsenc.godzinowa.Value)
            {
                if (kpabsenc.godzRozpocz.Value.AddHours(24) < kpabsenc.godzZakoncz)
                {
                    okresAbsencjiException.GodzZakonczMessage = KomunikatyKP.KPEKP.KP003;
                    valid = false;
                }
                if (kpabsenc.godzZakoncz <= kpabsenc.godzRozpocz)
                {
                    okresAbsencjiException.GodzZakonczMessage = KomunikatyKP.KPEKP.KP002;
                    valid = false;
                }
            }
            else
            {
                // Day absence: the dates must not be reversed, and both must fall in rok. With rok
                // 2024, an absence that starts in 2023 sets only the start message.
                if (kpabsenc.dataDo < kpabsenc.dataOd)
                {
                    okresAbsencjiException.OkresAbsencjiExceptionMessage = KomunikatyXINFRA.XKP.XKP007;
                    valid = false;
                }

                if (!(kpabsenc.dataOd.Value).Year.Equals(rok))
                {
                    okresAbsencjiException.DataOdMessage = KomunikatyKP.KPEKP.KP004("rozpoczęcia");
                    valid = false;
                }

                if (!(kpabsenc.dataDo.Value).Year.Equals(rok))
                {
                    okresAbsencjiException.DataDoMessage = KomunikatyKP.KPEKP.KP004(("zakończenia"));
                    valid = false;
                }

                #region okres chorobowego nie mieści się w okresie stosunku pracy

                // For sick-leave component types, matched by prefix, only the start is checked
                // against the contract start, with its own message. Other types also check the end
                // and the contract end.
                if (xslskpl.typSkPl.StartsWith(XInfra.XKP.StrukturyDanychKP.TypySkladnikowPlac.SlownikA.Chorobowe.MaskaTypu))
                {
                    if (kpabsenc.dataOd < kpkupic.dataUmowyOd)
                    {
                        okresAbsencjiException.DataOdMessage = KomunikatyKP.KPEKP.KP008("Można rejestrować nieobecność dopiero " +
                            "od dnia rozpoczęcia umowy z nią powiązanej");
                        valid = false;
                    }
                }
                else
                {
                    if (kpabsenc.dataOd < kpkupic.dataUmowyOd)
                    {
                        okresAbsencjiException.DataOdMessage = KomunikatyKP.KPEKP.KP005(("rozpoczęcia"));
                        valid = false;
                    }

                    if (kpabsenc.dataDo < kpkupic.dataUmowyOd)
                    {
                        okresAbsencjiException.DataDoMessage = KomunikatyKP.KPEKP.KP005(("zakończenia"));
                        valid = false;
                    }

                    Model.DSAbsencje dsAbsencje = new Model.DSAbsencje();
                    var umowa = new XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(kpabsenc.nrEwid.Value, kpabsenc.typUmowy.Value, kpabsenc.nrUmowy);
                    DostepDoDanych.IDaneAbsencje daneAbsencji = Testy.IoC.DajObiekt<DostepDoDanych.IDaneAbsencje>();
                    daneAbsencji.DajKPEKPAbsValid(dsAbsencje.KPEKPAbsValid, umowa, kpabsenc.kodAbsencji);
                    // The contract end is checked only when exactly one row comes back; zero or
                    // several rows skip it.
                    if (dsAbsencje.KPEKPAbsValid.Count == 1)
                    {
                        var row = dsAbsencje.KPEKPAbsValid[0];
                        // This is an exact comparison with the mask, while the type check above
                        // uses a prefix match.
                        if (row.XSlSkPlTypSkPl != XInfra.XKP.StrukturyDanychKP.TypySkladnikowPlac.SlownikA.Chorobowe.MaskaTypu)
                        {
                            // The termination date takes precedence over the contract's end date.
                            // When both are null the contract is open-ended and no end limit
                            // applies.
                            if (!(row.IsKPKUPICDataZakonczNull() && row.IsKPKUPICDataUmowyDoNull()))
                            {
                                DateTime dataKoncaUmowy = !row.IsKPKUPICDataZakonczNull() ? row.KPKUPICDataZakoncz : row.KPKUPICDataUmowyDo;

                                if (kpabsenc.dataOd.Value > dataKoncaUmowy)
                                {
                                    okresAbsencjiException.DataOdMessage = KomunikatyKP.KPEKP.KP005(("rozpoczęcia"));
                                    valid = false;
                                }

                                if (kpabsenc.dataDo.Value > dataKoncaUmowy)
                                {
                                    okresAbsencjiException.DataDoMessage = KomunikatyKP.KPEKP.KP005(("zakończenia"));
                                    valid = false;
                                }
                            }
                        }
                    }
                }

                #endregion

            }

            if (!valid)
                throw okresAbsencjiException;

            //sprawdzenie czy okres nie koliduje z innymi absencjami
            KPAbsenc kpabsenc_okres = Find_KPAbsenc_Okres(kpkupic, kpabsenc);

            if (kpabsenc_okres != null)
            {
                // The message depends on whether the colliding absence is hourly or by days.
                if (kpabsenc_okres.godzinowa.Value)
                {
                    okresAbsencjiException.OkresAbsencjiExceptionMessage = KomunikatyKP.KPEKP.KP007(kpabsenc_okres);
                    valid = false;
                }
                else
                {
                    okresAbsencjiException.OkresAbsencjiExceptionMessage = KomunikatyKP.KPEKP.KP006(kpabsenc_okres);
                    valid = false;
                }
            }

            if (!valid)
                throw okresAbsencjiException;

            // The latest date already settled for this absence number, taken from payroll
            // components and from sick-benefit records.
            DateTime? dataLastActAbs = KPWyplatySkladniki.DajOstatniaDateRozliczonaDlaNrAbsencji(
                kpabsenc.typUmowy.Value, kpabsenc.nrEwid.Value, kpabsenc.nrAbsencji.Value);

            DateTime? dataLastActChor = KPZasChor.DajOstatniaDateRozliczonaDlaNrAbsencji(
                kpabsenc.typUmowy.Value, kpabsenc.nrEwid.Value, kpabsenc.nrAbsencji.Value);

            // Null counts as the smallest value, so the result is null only when neither source
            // has a settled date.
            DateTime? dataLastAct = Math2.Max(dataLastActAbs, dataLastActChor, PorownywanieDatyNullEnum.NullJakoNajmniejsza);

            if (dataLastAct.HasValue)
            {
                // A day absence is compared at midnight of its last day; an hourly one at its end
                // hour and minute. If settlement reaches midnight of that last day, the dates are
                // equal and the check passes.
                DateTime dataDo = kpabsenc.dataDo.Value.Date;

                if (kpabsenc.godzinowa.Value)
                    dataDo = new DateTime(kpabsenc.dataDo.Value.Year, kpabsenc.dataDo.Value.Month, kpabsenc.dataDo.Value.Day,
                        kpabsenc.godzZakoncz.Value.Hour, kpabsenc.godzZakoncz.Value.Minute, 0);

                if (dataDo < dataLastAct)
                {
                    valid = false;
                    // The message shows the date alone for day absences and the full date and time
                    // for hourly ones.
                    if (!kpabsenc.godzinowa.Value)
                        okresAbsencjiException.DataDoMessage = "Absencja została już rozliczona do daty: " + dataLastAct.Value.ToShortDateString();
                    else
                        okresAbsencjiException.DataDoMessage = "Absencja została już rozliczona do daty: " + dataLastAct.Value.ToString();
                }
            }

            if (!valid)
                throw okresAbsencjiException;

            return true;
        }


        /// <summary>
        /// Returns the first absence in the local dataset that collides with kpabsenc, or null.
        /// Both absences' start and end are built from the date plus the hour and minute of
        /// godzRozpocz and godzZakoncz, so those fields must have values even for day absences.
        /// </summary>
        public KPAbsenc Find_KPAbsenc_Okres(KPKUPiC kpkupic, KPAbsenc kpabsenc)
        {
            KPAbsenc kpabsenc_okres = null;

            DateTime newDataOd, newDataDO;

            newDataOd = kpabsenc.dataOd.Value.AddHours(kpabsenc.godzRozpocz.Value.Hour).AddMinutes(kpabsenc.godzRozpocz.Value.Minute);

            newDataDO = kpabsenc.dataDo.Value.AddHours(kpabsenc.godzZakoncz.Value.Hour).AddMinutes(kpabsenc.godzZakoncz.Value.Minute);

            KPEKPDataSet.KPAbsencRow[] kpabsenc_okresy = KPAbsencInfraTable.WybierzAbsencjeWOkresie(

                kpkupic.nrEwid, kpkupic.typUmowy.ToString(), kpkupic.podstDodat.ToString(), newDataOd, newDataDO, RefKPEKPDataSet.KPAbsenc) as KPEKPDataSet.KPAbsencRow[];


            foreach (KPEKPDataSet.KPAbsencRow KPAbsencRow in kpabsenc_okresy)
            {
                // Skips the record with the same number, so an absence being edited does not
                // collide with itself.
                if (KPAbsencRow.NrAbsencji != kpabsenc.nrAbsencji)
                {
                    if (kpabsenc.godzinowa.Value && KPAbsencRow.Godzinowa)
                    {
                        DateTime newDataOdNew, newDataDONew;

                        newDataOdNew = KPAbsencRow.DataOd.AddHours(KPAbsencRow.GodzRozpocz.Hour).AddMinutes(KPAbsencRow.GodzRozpocz.Minute);

                        newDataDONew = KPAbsencRow.DataDo.AddHours(KPAbsencRow.GodzZakoncz.Hour).AddMinutes(KPAbsencRow.GodzZakoncz.Minute);

                        // Strict comparison, so back-to-back periods pass: an existing 08:00–10:00
                        // and a new 10:00–12:00 give 08<12 true but 10>10 false, so there is no
                        // collision.
                        if ((newDataOdNew < newDataDO) && (newDataDONew > newDataOd))
                        {
                            kpabsenc_okres = KPAbsenc.DataRow2KPAbsenc(KPAbsencRow);
                            break;
                        }
                    }
                    else
                    {
                        // If either absence is not hourly, any row the period query returned
                        // counts as a collision.
                        kpabsenc_okres = KPAbsenc.DataRow2KPAbsenc(KPAbsencRow);
                        break;
                    }
                }
            }

            return kpabsenc_okres;
        }


        public Infra.KP.Kadry.KPEKP_ABSENC.Model.KPEKP_Absencje_Druk KP_EKP_Absencje_DrukDajDane(string sySlow, int nrEwid,
            DateTime pDataOd, DateTime pDataDo,
            Infra.KP.Kadry.KPEKP_ABSENC.Model.KPEKP_Absencje_Druk ds)
        {


            // Fills the caller's dataset with the person's absences for the date range.
            KPAbsenc.DajDaneDoWydrukuKPEKP_Absencje_Druk(sySlow, nrEwid, pDataOd, pDataDo, ds);

            // Then adds the company attributes for the active company period under "XFC"; the same
            // dataset object is returned.
            XFirmaCechy.DajDSAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC", ds);

            return ds;
        }
        #endregion
    }
}
