/*
 * Runs a contractor dictionary and its searches. Each public entry point first checks the
 * XX/SLOW/KONTRAH permission, then sets the shared sySlows array and opens an FrmXSlKth form. That
 * form calls back into this controller to load data sets, save, modify and delete records and
 * addresses, and to report a chosen record through UstawZnaleziony. The data loaders filter by
 * sySlows and SyKraj, so sySlows must be filled before a form asks for data. The SzukajBIR path
 * fetches a contractor from the KontrahentBIR web service into a BIRKontrahent, and the full fetch
 * also adds missing XSlWoj, XSlPow, XSlGmin and XSlMiast rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infra.Formy;
using Infra.Standardy;
using Infra.Konwersje;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.XInfra.MDFWebServices;
using Infra.Automaty;

namespace Infra.XInfra
{
    /// <summary>
    /// Plain holder for contractor data from the web service. It is filled field by field from the
    /// MDFWebServices type of the same name, so a field added there must also be copied in both
    /// DajBIRKontrahenta methods.
    /// </summary>
    public class BIRKontrahent
    {
        /// <summary>
        /// The trailing numbers count the 26 string fields in order. Every string starts as ""
        /// rather than null, but the copy code overwrites each one with whatever the service object
        /// holds.
        /// </summary>
        public string nazwa = ""; //1
        public string nazwaSkrocona = "";//2
        public string adSiedzKraj_Symbol = "";//3
        public string adSiedzKraj_Nazwa = "";//4
        public string adSiedzWojewodztwo_Symbol = "";//5
        public string adSiedzWojewodztwo_Nazwa = "";//6
        public string adSiedzPowiat_Symbol = "";//7
        public string adSiedzPowiat_Nazwa = "";//8
        public string adSiedzGmina_Symbol = "";//9
        public string adSiedzGmina_Nazwa = "";//10
        public string adSiedzKodPocztowy = "";//11
        public string adSiedzMiejscowoscPoczty_Symbol = "";//12
        public string adSiedzMiejscowoscPoczty_Nazwa = "";//13
        public string adSiedzMiejscowosc_Symbol = "";//14
        public string adSiedzMiejscowosc_Nazwa = "";//15
        public string adSiedzUlica_Symbol = "";//16
        public string adSiedzUlica_Nazwa = "";//17
        public string adSiedzNumerNieruchomosci = "";//18
        public string adSiedzNumerLokalu = "";//19
        public string numerTelefonu = "";//20
        public string numerFaksu = "";//21
        public string adresEmail = "";//22
        public string adresStronyinternetowej = "";//23
        public string nip = "";//24
        public string regon = "";//25
        public string krs = "";//26
        /// <summary>
        /// Copied from the service result; it keeps false unless the service says otherwise.
        /// </summary>
        public bool fizyczna = false;
        /// <summary>
        /// Both numbers stay null unless DajBIRKontrahenta finds or creates the matching XSlMiast
        /// row. DajBIRKontrahentaUproszczony never sets them.
        /// </summary>
        public int? adSiedzMiejscowosc_Nr = null;
        public int? adSiedzMiejscowoscPoczty_Nr = null;
    }

    [InfraExecutable("Infra", "Słownik kontrahentów")]
    [DbVersion(1,21)]
    public class CntrlXSlKth
    {
        /// <summary>
        /// Country filter passed to the presentation queries. The constructor sets it to "", so it
        /// is never null unless a caller assigns null.
        /// </summary>
        public string SyKraj { get; set; }
        /// <summary>
        /// Write-only path into the same sySlows array that PokazSlownik and Szukaj overwrite. A
        /// later call to either of those replaces what was set here.
        /// </summary>
        public string[] SySlows { set { sySlows = value; } }

        // atrybuty
        Uprawnienia upr = null;
        /// <summary>
        /// Dictionary symbols that all data loaders filter by. It is shared state: the last
        /// PokazSlownik or Szukaj call decides what every open form of this controller loads next.
        /// </summary>
        string[] sySlows = null;
        public string vSySlow = null;
        public string vSyKth = null;
        /// <summary>
        /// Result slot for searches. Szukaj clears it before opening the form and reads it after
        /// the form returns.
        /// </summary>
        XSlKth znaleziony = null;
        /// <summary>
        /// Form from the last Szukaj call; Close acts on this instance.
        /// </summary>
        FrmXSlKth fSzuk = null;
        /// <summary>
        /// Menu given through SetMenu. Each edit form gets a copy made by MenuStripCopier rather
        /// than this instance.
        /// </summary>
        MenuStrip menu = null;

        // metody
        public CntrlXSlKth(Uprawnienia upr)
        {
            this.upr = upr;
            SyKraj = "";
        }

        /// <summary>
        /// Creates a new controller on every call; no instance is cached or shared.
        /// </summary>
        public static CntrlXSlKth DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSlKth(upr);
        }

        internal void SetMenu(MenuStrip menu)
        {
            this.menu = menu;
        }

        /// <summary>
        /// Reads the SySlow column of the first table that DajWszystkoSingleTableKategoria fills
        /// for category 'K'. With no rows it returns an empty array rather than null, and the order
        /// follows the table rows.
        /// </summary>
        string[] DajWszystkieSySlows()
        {
            DataSet dsSlowniki = new DataSet();
            XNagObEw.DajWszystkoSingleTableKategoria(dsSlowniki, 'K');
            string[] retslowniki = new string[dsSlowniki.Tables[0].Rows.Count];
            for (int i = 0; i < retslowniki.Length; i++) {
                retslowniki[i] = dsSlowniki.Tables[0].Rows[i]["SySlow"].ToString();
            }
            return retslowniki;
        }

        [InfraExecutable("Infra", "Słownik kontrahentów")]
        [InfraPerm("XX", "SLOW", "KONTRAH")]
        public void PokazSlownik()
        {
            // Opens the dictionary modally with no owner window and all dictionaries loaded.
            PokazSlownik(true, null);
        }

        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            // Without the permission the user sees the standard refusal dialog, and no data is
            // loaded and no form is opened.
            if (!upr.CzyUprawniony("XX", "SLOW", "KONTRAH")) {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // slowniki
            sySlows = DajWszystkieSySlows();
            // Guards against a null array before the form starts reading sySlows through
            // DajSySlows.
            if (sySlows == null) return;

            // okno
            FrmXSlKth frm = new FrmXSlKth(this, upr, false);
            
            // ShowDialog blocks until the form closes, while Show returns at once and leaves the
            // form running on this controller's shared state.
            if (modal) frm.ShowDialog(oknoRodzica);
            else frm.Show(oknoRodzica);
        }

        public void PokazSlownik(string[] sySlow, IWin32Window oknoRodzica)
        {
            PokazSlownik(sySlow, false, oknoRodzica);
        }

        /// <summary>
        /// Limits the form to the dictionaries the caller lists. A null array returns silently
        /// without any message, and the form is always shown modally in this overload.
        /// </summary>
        public void PokazSlownik(string[] sySlow, bool wymusOknoNaWierzch, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "KONTRAH")) {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // slowniki
            sySlows = sySlow;
            if (sySlows == null) return;

            // okno
            FrmXSlKth frm = new FrmXSlKth(this, upr, false);
            // Must be set before ShowDialog so the form can apply it as it opens.
            frm.WymusOknoNaWierzch = wymusOknoNaWierzch;
            frm.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Joins the six name parts in order and skips any part that is null, empty or only
        /// whitespace. For example, naKth1 "ABC", naKth2 "  " and naKth3 "Sp" give "ABC Sp". A null
        /// separator joins the parts with nothing between them, and a record with no parts gives
        /// "".
        /// </summary>
        public string DajNazweKth(XSlKth kth, string separator = " ")
        {
            List<string> parts = new List<string>();
            if (!string.IsNullOrWhiteSpace(kth.naKth1)) {
                parts.Add(kth.naKth1);
            }
            if (!string.IsNullOrWhiteSpace(kth.naKth2)) {
                parts.Add(kth.naKth2);
            }
            if (!string.IsNullOrWhiteSpace(kth.naKth3)) {
                parts.Add(kth.naKth3);
            }
            if (!string.IsNullOrWhiteSpace(kth.naKth4)) {
                parts.Add(kth.naKth4);
            }
            if (!string.IsNullOrWhiteSpace(kth.naKth5)) {
                parts.Add(kth.naKth5);
            }
            if (!string.IsNullOrWhiteSpace(kth.naKth6)) {
                parts.Add(kth.naKth6);
            }
            return string.Join(separator ?? "", parts);
        }

        /// <summary>
        /// Turns stored ids into names before formatting. A name stays null when its id is 0 or its
        /// lookup finds nothing, and Strings.DajAdres receives those nulls.
        /// </summary>
        public string DajAdresKth(XSlKth kth)
        {
            string nKraj = null;
            // The country name is looked up only for a non-null symbol other than PL. The
            // comparison ignores case, so "pl" also leaves nKraj null.
            if (kth.syKraj != null && !string.Equals(kth.syKraj, "PL", StringComparison.CurrentCultureIgnoreCase)) {
                XPanstwa kraj = XPanstwa.DajObiekt(kth.syKraj);
                if (kraj != null) nKraj = kraj.naPL;
            }

            string nMiasta = null;
            if (kth.idMiejscowosc != 0) {
                XSlMiast miasto = XSlMiast.DajObiekt(kth.idMiejscowosc);
                if (miasto != null) nMiasta = miasto.nMiasta;
            }

            string nPocztaMiejsc = null;
            if (kth.idPocztaMiejsc != 0) {
                XSlMiast miastoPoczty = XSlMiast.DajObiekt(kth.idPocztaMiejsc);
                if (miastoPoczty != null) nPocztaMiejsc = miastoPoczty.nMiasta;
            }

            return Strings.DajAdres(nMiasta, nPocztaMiejsc, kth.kodPoczt, kth.ulica, kth.nrDomu, kth.nrLokalu, kth.syKraj, nKraj);
        }

        /// <summary>
        /// A null vSySlows searches all dictionaries. The method returns the record the form passed
        /// to UstawZnaleziony, and null if the form passed none or the permission check failed.
        /// </summary>
        public XSlKth Szukaj(string[] vSySlows, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "KONTRAH")) {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }

            // przygotuj zmienne
            znaleziony = null;

            // slowniki
            if (vSySlows == null)
                sySlows = DajWszystkieSySlows();
            else
                sySlows = vSySlows;

            // Stops before a form is created if no dictionary list could be set.
            if (sySlows == null) return null;

            // The true argument opens the form in search mode. UstawSzukanie must run before
            // Szukaj shows it.
            fSzuk = new FrmXSlKth(this, upr, true);
            fSzuk.UstawSzukanie();
            fSzuk.Szukaj(oknoRodzica);

            // Read right after the form call returns, so the result depends on the form having set
            // znaleziony by then.
            return znaleziony;
        }

        /// <summary>
        /// Narrows the search to one dictionary and passes vSyKth on to the form. A null vSySlow
        /// becomes a one-element array holding null, so no null guard stops it.
        /// </summary>
        public XSlKth Szukaj(string vSySlow, string vSyKth, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "KONTRAH")) {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }

            // przygotuj zmienne
            znaleziony = null;

            // slow jeden
            sySlows = new string[] { vSySlow };

            fSzuk = new FrmXSlKth(this, upr, true);
            fSzuk.UstawSzukanie();
            fSzuk.Szukaj(vSySlow, vSyKth, oknoRodzica);

            return znaleziony;
        }

        /// <summary>
        /// Returns the shared array itself, so a change made by a form would also change what later
        /// loaders filter by.
        /// </summary>
        internal string[] DajSySlows()
        {
            return sySlows;
        }

        /// <summary>
        /// Closes the search form from the latest Szukaj call. It depends on Szukaj having run
        /// first, because fSzuk is set nowhere else.
        /// </summary>
        internal void Close()
        {
            fSzuk.CloseForm();
        }

        /// <summary>
        /// Clears the XNagObEw table first so that reloading replaces rows instead of appending
        /// duplicates.
        /// </summary>
        internal void GetDataSySlows(DSXSlKth ds)
        {
            ds.XNagObEw.Clear();
            XNagObEw.DajWszystkoSingleTableKategoria(ds, 'K');
        }

        /// <summary>
        /// The returned set reflects the sySlows and SyKraj values at the time of the call.
        /// </summary>
        public DSXSlKth DajDSXslkth()
        {
            DSXSlKth ds = new DSXSlKth();
            GetDataCechyOgolne(ds);
            return ds;
        }

        /// <summary>
        /// All three tables are cleared before any is refilled. The contractor and address queries
        /// use the same sySlows and SyKraj filter, so their rows match.
        /// </summary>
        internal void GetDataCechyOgolne(DSXSlKth ds)
        {
            ds.XFormyPrawne.Clear();
            ds.XSlKth.Clear();
            ds.XSlKthKoresp.Clear();
            XFormyPrawne.DajWszystko(ds);
            XSlKth.DajWszystkoPrezentacjaDlaSySlows(ds, sySlows, SyKraj);
            XSlKthKoresp.DajWszystkoDlaPrezentacji(ds, sySlows, SyKraj);
        }

        internal XSlKth Dopisz(string sySlow, DSXSlKth ds, IWin32Window oknoRodzica)
        {
            // The using block disposes the edit form once the add dialog returns its result,
            // whether or not a record was added.
            using (FrmXSlKthCechyOgolneDM frmDM = new FrmXSlKthCechyOgolneDM(this, upr, ds, MenuStripCopier.Copy(menu))) {
                return frmDM.Dopisz(sySlow, oknoRodzica);
            }
        }

        internal XSlKth Modyfikuj(XSlKth ent, DSXSlKth ds, IWin32Window oknoRodzica)
        {
            // Same pattern as Dopisz, but the form edits the given entity.
            using (FrmXSlKthCechyOgolneDM frmDM = new FrmXSlKthCechyOgolneDM(this, upr, ds, MenuStripCopier.Copy(menu))) {
                return frmDM.Modyfikuj(ent, oknoRodzica);
            }
        }

        internal void Usun(XSlKth ent)
        {
            // Deletes directly without a transaction or a reference check here. SprawdzReferencje
            // is a separate call.
            ent.Usun();
        }

        /// <summary>
        /// Saves a contractor and its optional first address in one transaction, so both are
        /// committed together or both are rolled back.
        /// </summary>
        internal void DopiszInt(XSlKth ent, XSlKthKoresp adr)
        {
            DostepBd dostep = upr.DajDostepBd();
            dostep.OtworzPolaczenie();
            dostep.OtworzTransakcje();
            try {
                // dopisz encje
                ent.Dopisz();
                if (adr != null) adr.Dopisz();
                // zamknij transakcje
                dostep.ZamknijTransakcje(true);
                dostep.ZamknijPolaczenie();
            } catch (Exception ex) {
                // On any failure, rolls back, closes the connection and passes the exception on to
                // the caller.
                dostep.ZamknijTransakcje(false);
                dostep.ZamknijPolaczenie();
                throw ex;
            }
        }

        internal void ModyfikujInt(XSlKth ent)
        {
            // Unlike DopiszInt, it opens no transaction here.
            ent.Modyfikuj();
        }

        /// <summary>
        /// Fills the edit form's data set: XNagObEw is restricted to the current sySlows, while
        /// forms and addresses are loaded without that filter.
        /// </summary>
        internal void GetdataDM(DSXSlKthDM ds)
        {
            ds.XFormyPrawne.Clear();
            ds.XNagObEw.Clear();
            ds.XSlKthKoresp.Clear();
            XFormyPrawne.DajWszystko(ds);
            XNagObEw.DajWszystkoDlaSySlows(ds, sySlows);
            XSlKthKoresp.DajWszystko(ds);
        }

        internal void UstawZnaleziony(XSlKth znaleziony)
        {
            // Called by the search form; Szukaj returns this value.
            this.znaleziony = znaleziony;
        }

        internal bool SprawdzReferencje(string sySlow, string syKth)
        {
            return XSlKth.SprawdzReferencje(sySlow, syKth);
        }

        internal FrmXSlKthAdresy GetFrmAdresy(string syKth, string sySlow, DSXSlKth ds, Form topForm, BindingSource bds)
        {
            // Builds the address form bound to the caller's BindingSource and top form; the caller
            // owns showing and disposing it.
            return new FrmXSlKthAdresy(this, upr, ds, syKth, syKth, sySlow, topForm, bds);
        }

        internal void GetDataAdresy(DSXSlKth ds)
        {
            // Reloads addresses with the same sySlows/SyKraj filter as GetDataCechyOgolne, so the
            // list matches the contractor grid.
            ds.XSlKthKoresp.Clear();
            XSlKthKoresp.DajWszystkoDlaPrezentacji(ds, sySlows, SyKraj);
        }

        internal void DopiszAdrInt(XSlKthKoresp adr)
        {
            // The next number is taken from existing addresses of the same sySlow and syKth just
            // before the insert.
            adr.nrKol = XSlKthKoresp.DajNrKolejny(adr.sySlow, adr.syKth);
            adr.Dopisz();
        }

        internal void ModyfikujAdrInt(XSlKthKoresp ent)
        {
            ent.Modyfikuj();
        }

        internal XSlKthKoresp DopiszAdr(XSlKth ent, IWin32Window oknoRodzica)
        {
            // Both address methods return what the FrmAdresDM dialog returns.
            FrmAdresDM frmDM = new FrmAdresDM(this, upr);
            return frmDM.DopiszAdres(ent, oknoRodzica);
        }

        internal XSlKthKoresp ModyfikujAdr(XSlKth ent, XSlKthKoresp adrEnt, IWin32Window oknoRodzica)
        {
            FrmAdresDM frmDM = new FrmAdresDM(this, upr);
            return frmDM.ModyfikujAdres(ent, adrEnt, oknoRodzica);
        }

        internal void Usun(XSlKthKoresp ent)
        {
            ent.Usun();
        }

        internal void UstawDomyslny(XSlKthKoresp ent)
        {
            // Which address becomes the default is decided inside the entity's UstawDomyslny.
            ent.UstawDomyslny();
        }

        /// <summary>
        /// Clears all six tables, then fills them for one contractor. The code reads XSlKth[0], so
        /// the contractor query must return at least one row or an exception follows.
        /// </summary>
        internal void GetDataMetryczka(DSCechyOgolneMetryczka ds, string sySlow, string syKth)
        {
            ds.XSlKth.Clear();
            ds.XSlKthKoresp.Clear();
            ds.XSlKthInfo.Clear();
            ds.XMedia.Clear();
            ds.XKontaBankowe.Clear();
            ds.XNotatnik.Clear();
            
            XSlKth.DajWszystkoMetryczka(ds, sySlow, syKth);
            XSlKthKoresp.DajWszystkoMetryczka(ds, sySlow, syKth);
            XSlKthInfo.DajWszystkoXSlKthMetryczka(ds, sySlow, syKth);
            XMedia.DajWszystkoXSlKthMetryczka(ds, sySlow, syKth);
            XKontaBankowe.DajWszystkoXSlKthMetryczka(ds, sySlow, syKth);
            XNotatnik.DajWszystkoXSlKthMetryczka(ds, sySlow, syKth);

            // Replaces the stored operator values with user descriptions for display; the data set
            // is for display only.
            ds.XSlKth[0].Oper = upr.DajOpisUzytkownika(ds.XSlKth[0].Oper);
            ds.XSlKth[0].OperOtw = upr.DajOpisUzytkownika(ds.XSlKth[0].OperOtw);

            // Hides confidential media from everyone except the operator named in OperPoufny. The
            // loop runs backwards so RemoveAt never shifts a row not yet checked. With rows 0 to
            // 2, removing row 2 leaves rows 0 and 1 in place.
            for (int i = ds.XMedia.Rows.Count - 1; i >= 0; i--) {
                if (ds.XMedia[i].Poufny && ds.XMedia[i].OperPoufny != upr.Login) {
                    ds.XMedia.Rows.RemoveAt(i);
                }
            }

            // Same backward filter for confidential notes, using the Poufna flag.
            for (int i = ds.XNotatnik.Rows.Count - 1; i >= 0; i--) {
                if (ds.XNotatnik[i].Poufna && ds.XNotatnik[i].OperPoufny != upr.Login) {
                    ds.XNotatnik.Rows.RemoveAt(i);
                }
            }
        }

        internal void PokazMetryczke(string sySlow, string syKth, IWin32Window oknoRodzica)
        {
            // Modal; the metryczka form loads its own data for the given sySlow and syKth.
            FrmXSlKthCechyOgolneMetryczka frm = new FrmXSlKthCechyOgolneMetryczka(this, upr, sySlow, syKth);
            frm.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Opens the registry search form and fetches data only when the user closes it with OK.
        /// Returns null on cancel, on a fetch error, or when the service finds nothing.
        /// </summary>
        public BIRKontrahent SzukajBIR(string pNip, string pRegon, string pKrs, IWin32Window oknoRodzica)
        {
            BIRKontrahent kth = null;
            // A local form, separate from the fSzuk field, so Close does not reach it.
            FrmXSlKthSzukajBIR fSzuk = new FrmXSlKthSzukajBIR(pNip,pRegon,pKrs,this,upr);
            // The handler runs while the form is closing. It writes the kth local captured by the
            // lambda, and the method returns that local after Szukaj.
            fSzuk.FormClosing += new FormClosingEventHandler((s, a) =>
            {
                // jezeli OK
                if (a.CloseReason == CloseReason.UserClosing && fSzuk.DialogResult == DialogResult.OK)
                {
                    //znalezione
                    String nip = fSzuk.vNIP;
                    // The identifiers are read from the form before the progress dialog starts.
                    String regon = fSzuk.vREGON;
                    String krs = fSzuk.vKRS;

                    using (RaportPostepuDialog d = new RaportPostepuDialog())
                    {
                        d.InformacjaPoczatkowa = "Pobieranie danych kontrahenta z bazy REGON";
                        // Runs the fetch inside the progress dialog; its return value becomes
                        // d.Wynik.
                        d.Logika = (reporter) =>
                        {
                            return DajBIRKontrahenta(nip, regon, krs);
                        };

                        // Owned by the search form, which is still open while FormClosing runs.
                        DialogResult result = d.ShowDialog(fSzuk);
                        // Abort marks a failed fetch, and the error from d.Blad is shown; kth
                        // stays null.
                        if (result == DialogResult.Abort) Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", d.Blad);
                        else
                        {
                            kth = (BIRKontrahent)d.Wynik;
                        }
                    }
                }
            });

            fSzuk.Szukaj(oknoRodzica);
            
            return kth;
        }

        /// <summary>
        /// Copies the service result into a local BIRKontrahent, then makes sure the XSlWoj,
        /// XSlPow, XSlGmin and XSlMiast rows for its address exist, creating missing ones in that
        /// order. Each level is looked up using the level above it, so a missing level skips all
        /// levels below.
        /// </summary>
        internal BIRKontrahent DajBIRKontrahenta(string pNIP, string pRegon, string pKRS)
        {
            WebService webService = new WebService();
            BIRKontrahent wynik = null;
            // The service takes REGON first and NIP second, which is the reverse of this method's
            // parameter order.
            MDFWebServices.BIRKontrahent wynikWebserwisu = webService.KontrahentBIR(pRegon, pNIP, pKRS);
            // A null service result returns null and writes nothing to the local tables.
            if (wynikWebserwisu != null)
            {
                #region Konwertuj
                wynik = new BIRKontrahent();
                wynik.adresEmail = wynikWebserwisu.adresEmail;
                wynik.adresStronyinternetowej = wynikWebserwisu.adresStronyinternetowej;
                wynik.adSiedzGmina_Nazwa = wynikWebserwisu.adSiedzGmina_Nazwa;
                wynik.adSiedzGmina_Symbol = wynikWebserwisu.adSiedzGmina_Symbol;
                wynik.adSiedzKodPocztowy = wynikWebserwisu.adSiedzKodPocztowy;
                wynik.adSiedzKraj_Nazwa = wynikWebserwisu.adSiedzKraj_Nazwa;
                wynik.adSiedzKraj_Symbol = wynikWebserwisu.adSiedzKraj_Symbol;
                wynik.adSiedzMiejscowoscPoczty_Nazwa = wynikWebserwisu.adSiedzMiejscowoscPoczty_Nazwa;
                wynik.adSiedzMiejscowoscPoczty_Symbol = wynikWebserwisu.adSiedzMiejscowoscPoczty_Symbol;
                wynik.adSiedzMiejscowosc_Nazwa = wynikWebserwisu.adSiedzMiejscowosc_Nazwa;
                wynik.adSiedzMiejscowosc_Symbol = wynikWebserwisu.adSiedzMiejscowosc_Symbol;
                wynik.adSiedzNumerLokalu = wynikWebserwisu.adSiedzNumerLokalu;
                wynik.adSiedzNumerNieruchomosci = wynikWebserwisu.adSiedzNumerNieruchomosci;
                wynik.adSiedzPowiat_Nazwa = wynikWebserwisu.adSiedzPowiat_Nazwa;
                wynik.adSiedzPowiat_Symbol = wynikWebserwisu.adSiedzPowiat_Symbol;
                wynik.adSiedzUlica_Nazwa = wynikWebserwisu.adSiedzUlica_Nazwa;
                wynik.adSiedzUlica_Symbol = wynikWebserwisu.adSiedzUlica_Symbol;
                wynik.adSiedzWojewodztwo_Nazwa = wynikWebserwisu.adSiedzWojewodztwo_Nazwa;
                wynik.adSiedzWojewodztwo_Symbol = wynikWebserwisu.adSiedzWojewodztwo_Symbol;
                wynik.fizyczna = wynikWebserwisu.fizyczna;
                wynik.krs = wynikWebserwisu.krs;
                wynik.nazwa = wynikWebserwisu.nazwa;
                wynik.nazwaSkrocona = wynikWebserwisu.nazwaSkrocona;
                wynik.nip = wynikWebserwisu.nip;
                wynik.numerFaksu = wynikWebserwisu.numerFaksu;
                wynik.numerTelefonu = wynikWebserwisu.numerTelefonu;
                wynik.regon = wynikWebserwisu.regon;
                #endregion
                #region Zawczasu dopisz wojewodztwo, powiat, gmine, miasto jezeli nie istnieja
                //Woj
                XSlWoj wojXT = XSlWoj.DajObiekt(wynik.adSiedzWojewodztwo_Symbol);
                // A missing entry is created with the service symbol in two positions. A save
                // failure only shows a toast, and processing continues.
                if (wojXT == null)
                {
                    //kreujemy wojewodztwo
                    try
                    {
                        wojXT = new XSlWoj(wynik.adSiedzWojewodztwo_Nazwa, "", wynik.adSiedzWojewodztwo_Symbol, wynik.adSiedzWojewodztwo_Symbol, upr.Login, DateTime.Now);
                        wojXT.Dopisz();
                        InfraToastNotifier.Informacja("Dopisano województwo " + wojXT.nWojew,"");
                    }
                    catch { InfraToastNotifier.Blad("Błąd przy zapisie województwa " + wojXT.nWojew + ". Proszę uzupełnić", ""); }
                }
                //Pow
                XSlPow powXT = XSlPow.DajObiekt(wynik.adSiedzWojewodztwo_Symbol, wynik.adSiedzPowiat_Nazwa);
                // The powiat is found by the wojewodztwo symbol and powiat name. It is created
                // only when the name is non-empty and a wojXT object exists.
                if (powXT == null && wynik.adSiedzPowiat_Nazwa != null && wynik.adSiedzPowiat_Nazwa != "" && wojXT != null)
                {
                    //kreujemy powiat
                    try
                    {
                        // The code string joins the syWoj and powiat symbols, e.g. "12" + "06"
                        // gives "1206".
                        powXT = new XSlPow(wynik.adSiedzPowiat_Nazwa, wojXT.syWoj, 0, "", wojXT.syWoj + wynik.adSiedzPowiat_Symbol, upr.Login, DateTime.Now);
                        // lpPow must be assigned before Dopisz, because the gmina lookup and
                        // creation below use it.
                        powXT.lpPow = powXT.DajNumerKolejny();
                        powXT.Dopisz();
                        InfraToastNotifier.Informacja("Dopisano powiat " + powXT.nPowiat,"");
                    }
                    catch { InfraToastNotifier.Blad("Błąd przy zapisie powiatu " + powXT.nPowiat + ". Proszę uzupełnić", ""); }
                }
                //Gmi
                XSlGmin gmiXT = null;
                // If no powiat was resolved, the gmina and town steps are skipped and both town
                // numbers stay null.
                if (powXT != null)
                {
                    gmiXT = XSlGmin.DajObiekt(powXT.lpPow, wynik.adSiedzGmina_Nazwa);
                    if (gmiXT == null && wynik.adSiedzGmina_Nazwa != null && wynik.adSiedzGmina_Nazwa != "" && powXT != null)
                    {
                        //kreujemy gmine
                        try
                        {
                            // The gmina code extends the powiat's kodGus with the gmina symbol, in
                            // the same way the powiat code extends syWoj.
                            gmiXT = new XSlGmin(wynik.adSiedzGmina_Nazwa, "", 0, powXT.lpPow, powXT.kodGus + wynik.adSiedzGmina_Symbol, upr.Login, DateTime.Now);
                            gmiXT.lpGmina = gmiXT.DajNumerKolejny();
                            gmiXT.Dopisz();
                            InfraToastNotifier.Informacja("Dopisano gminę " + gmiXT.nGmina,"");
                        }
                        catch { InfraToastNotifier.Blad("Błąd przy zapisie gminy " + gmiXT.nGmina + ". Proszę uzupełnić", ""); }
                    }
                }
                if (gmiXT != null)
                {
                    //Miasto
                    XSlMiast miastoXT = XSlMiast.DajObiekt(gmiXT.lpGmina, wynik.adSiedzMiejscowosc_Nazwa);
                    if (miastoXT == null && wynik.adSiedzMiejscowosc_Nazwa != null && wynik.adSiedzMiejscowosc_Nazwa != "" && gmiXT != null)
                    {
                        //kreujemy miasto
                        try
                        {
                            // New towns get a key from ObliczNazwaKlucz, the fixed values "PL" and
                            // 'M', and a number from DajNumerKolejny before they are saved.
                            miastoXT = new XSlMiast(0, wynik.adSiedzMiejscowosc_Nazwa, gmiXT.lpGmina, XSlMiast.ObliczNazwaKlucz(wynik.adSiedzMiejscowosc_Nazwa), "PL", "", "", 'M', upr.Login, DateTime.Now);
                            miastoXT.nrMiasta = miastoXT.DajNumerKolejny();
                            miastoXT.Dopisz();
                            InfraToastNotifier.Informacja("Dopisano miejscowość " + miastoXT.nMiasta,"");
                        }
                        catch { InfraToastNotifier.Blad("Błąd przy zapisie miejscowości " + miastoXT.nMiasta + ". Proszę uzupełnić",""); }
                    }
                    //Poczta Miasto
                    XSlMiast poczmiastoXT = XSlMiast.DajObiekt(gmiXT.lpGmina, wynik.adSiedzMiejscowoscPoczty_Nazwa);
                    if (poczmiastoXT == null && wynik.adSiedzMiejscowoscPoczty_Nazwa != null && wynik.adSiedzMiejscowoscPoczty_Nazwa != "" && gmiXT != null)
                    {
                        //kreujemy miasto
                        try
                        {
                            poczmiastoXT = new XSlMiast(0, wynik.adSiedzMiejscowoscPoczty_Nazwa, gmiXT.lpGmina, XSlMiast.ObliczNazwaKlucz(wynik.adSiedzMiejscowoscPoczty_Nazwa), "PL", "", "", 'M', upr.Login, DateTime.Now);
                            poczmiastoXT.nrMiasta = poczmiastoXT.DajNumerKolejny();
                            poczmiastoXT.Dopisz();
                            InfraToastNotifier.Informacja("Dopisano miejscowość " + poczmiastoXT.nMiasta,"");
                        }
                        catch { InfraToastNotifier.Blad("Błąd przy zapisie miejscowości " + poczmiastoXT.nMiasta + ". Proszę uzupełnić",""); }
                    }
                    // Only a found or created town supplies a number; otherwise the field stays
                    // null for the caller to handle.
                    if (miastoXT != null) wynik.adSiedzMiejscowosc_Nr = miastoXT.nrMiasta;
                    if (poczmiastoXT != null) wynik.adSiedzMiejscowoscPoczty_Nr = poczmiastoXT.nrMiasta;
                }
                #endregion
            }
            return wynik;
        }

        /// <summary>
        /// Same copy as DajBIRKontrahenta, but with no table lookups or writes, so both number
        /// fields stay null. Returns null when the service finds nothing.
        /// </summary>
        public BIRKontrahent DajBIRKontrahentaUproszczony(string pNIP, string pRegon, string pKRS)
        {
            WebService webService = new WebService();
            BIRKontrahent wynik = null;
            MDFWebServices.BIRKontrahent wynikWebserwisu = webService.KontrahentBIR(pRegon, pNIP, pKRS);
            if (wynikWebserwisu != null)
            {
                //znalezione
                wynik = new BIRKontrahent();
                wynik.adresEmail = wynikWebserwisu.adresEmail;
                wynik.adresStronyinternetowej = wynikWebserwisu.adresStronyinternetowej;
                wynik.adSiedzGmina_Nazwa = wynikWebserwisu.adSiedzGmina_Nazwa;
                wynik.adSiedzGmina_Symbol = wynikWebserwisu.adSiedzGmina_Symbol;
                wynik.adSiedzKodPocztowy = wynikWebserwisu.adSiedzKodPocztowy;
                wynik.adSiedzKraj_Nazwa = wynikWebserwisu.adSiedzKraj_Nazwa;
                wynik.adSiedzKraj_Symbol = wynikWebserwisu.adSiedzKraj_Symbol;
                wynik.adSiedzMiejscowoscPoczty_Nazwa = wynikWebserwisu.adSiedzMiejscowoscPoczty_Nazwa;
                wynik.adSiedzMiejscowoscPoczty_Symbol = wynikWebserwisu.adSiedzMiejscowoscPoczty_Symbol;
                wynik.adSiedzMiejscowosc_Nazwa = wynikWebserwisu.adSiedzMiejscowosc_Nazwa;
                wynik.adSiedzMiejscowosc_Symbol = wynikWebserwisu.adSiedzMiejscowosc_Symbol;
                wynik.adSiedzNumerLokalu = wynikWebserwisu.adSiedzNumerLokalu;
                wynik.adSiedzNumerNieruchomosci = wynikWebserwisu.adSiedzNumerNieruchomosci;
                wynik.adSiedzPowiat_Nazwa = wynikWebserwisu.adSiedzPowiat_Nazwa;
                wynik.adSiedzPowiat_Symbol = wynikWebserwisu.adSiedzPowiat_Symbol;
                wynik.adSiedzUlica_Nazwa = wynikWebserwisu.adSiedzUlica_Nazwa;
                wynik.adSiedzUlica_Symbol = wynikWebserwisu.adSiedzUlica_Symbol;
                wynik.adSiedzWojewodztwo_Nazwa = wynikWebserwisu.adSiedzWojewodztwo_Nazwa;
                wynik.adSiedzWojewodztwo_Symbol = wynikWebserwisu.adSiedzWojewodztwo_Symbol;
                wynik.fizyczna = wynikWebserwisu.fizyczna;
                wynik.krs = wynikWebserwisu.krs;
                wynik.nazwa = wynikWebserwisu.nazwa;
                wynik.nazwaSkrocona = wynikWebserwisu.nazwaSkrocona;
                wynik.nip = wynikWebserwisu.nip;
                wynik.numerFaksu = wynikWebserwisu.numerFaksu;
                wynik.numerTelefonu = wynikWebserwisu.numerTelefonu;
                wynik.regon = wynikWebserwisu.regon;
            }
            return wynik;

        }
    }
}
