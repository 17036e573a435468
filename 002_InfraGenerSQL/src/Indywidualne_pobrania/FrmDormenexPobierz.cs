/*
 * Copies personnel data from a source SQL Server database into the Infra domain tables through
 * their domain classes. The Wczytaj handler pulls whole source tables into the typed data set
 * dsZrodlo and binds the grid to it. The Zapisz handler then hands the shared database and
 * permission objects to every domain class used here, reads person numbers from a text file and,
 * for each person, runs the writer methods in a fixed order. Each writer first asks the target
 * whether its record already exists; the absence writer then modifies it, and the others skip it,
 * so a rerun adds only what is missing. Most failures are shown in a message box and processing
 * moves on to the next record, and Wczytaj must run before Zapisz because every writer reads
 * dsZrodlo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infra.KP.Dziedzinowa;
using Infra.KP.Dziedzinowa;

using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;

namespace Infra.GenerSQL.Indywidualne_pobrania
{
    public partial class FrmDormenexPobierz : Form
    {
        /// <summary>
        /// Target database access object from the caller; ZapiszDoInfraSQL passes it to each domain
        /// class through its static SetBaza before any writer runs.
        /// </summary>
        private Infra.Bazy.DostepBd baza;
        /// <summary>
        /// Permission object from the caller; it is handed to the domain classes through their
        /// static SetUprawnienia together with baza.
        /// </summary>
        private Infra.Bezpieczenstwo.Uprawnienia upr;

        /// <summary>
        /// Only stores the two objects; nothing touches the target until the Zapisz button is
        /// clicked.
        /// </summary>
        public FrmDormenexPobierz(Bazy.DostepBd pbaza, Bezpieczenstwo.Uprawnienia pupr)
        {
            baza = pbaza;
            upr = pupr;
            InitializeComponent();
        }

        //Dormenex_NoweOs
        // The source server is the setting INFRA_DORMENEX (environment: the Data Source, "host,port"), else the one given here.
        static string connstrZrodlo { get { return "Password=<password>;Persist Security Info=True;User ID=sa;Initial Catalog=Veritum_Dormenex_NoweOs;Data Source=" + (Environment.GetEnvironmentVariable("INFRA_DORMENEX") ?? "sqlserver.example\\sqle2017"); } }

        /// <summary>
        /// Working copy of the source data, separate from the designer's dstmp. button1_Click fills
        /// it, and every writer below reads its rows. Because rows are added through
        /// DataTable.Merge, a second click adds to what is already there; tables that have a
        /// primary key get matching rows updated instead of added twice.
        /// </summary>
        private DSVeritum dsZrodlo = new DSVeritum();

        /// <summary>
        /// Loads eleven source tables in full into dsZrodlo. Per-person filtering happens later in
        /// memory, so this step must finish before saving.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            // An empty filter and sort produce a plain "select * from OSOBY"; if ImportSQLTable
            // fails it returns an empty table, so Merge simply adds nothing for that table.
            dsZrodlo.OSOBY.Merge(ImportSQLTable("OSOBY", connstrZrodlo, "", ""));
            dsZrodlo.OSOBYADRESY.Merge(ImportSQLTable("OSOBYADRESY", connstrZrodlo, "", ""));
            dsZrodlo.OSOBYKONTA.Merge(ImportSQLTable("OSOBYKONTA", connstrZrodlo, "", ""));
            dsZrodlo.RODZINA.Merge(ImportSQLTable("RODZINA", connstrZrodlo, "", ""));
            dsZrodlo.UMOWY.Merge(ImportSQLTable("UMOWY", connstrZrodlo, "", ""));
            dsZrodlo.UMOWYZMIANY.Merge(ImportSQLTable("UMOWYZMIANY", connstrZrodlo, "", ""));
            dsZrodlo.UMOWYSTAWKI.Merge(ImportSQLTable("UMOWYSTAWKI", connstrZrodlo, "", ""));
            dsZrodlo.NIEOBECNOSCI.Merge(ImportSQLTable("NIEOBECNOSCI", connstrZrodlo, "", ""));
            // The three base tables are restricted to one settlement year and sorted by person and
            // period; both fragments go into the SQL text as written.
            dsZrodlo.PODSTAWYCHMCAKT.Merge(ImportSQLTable("PODSTAWYCHMCAKT", connstrZrodlo, "OKRESROK = 2018", "OSOBA, OKRESROK, OKRESMC"));
            dsZrodlo.PODSTAWYUWDNI.Merge(ImportSQLTable("PODSTAWYUWDNI", connstrZrodlo, "OKRESROKSKL = 2018", "OSOBA, OKRESROKSKL, OKRESMCSKL"));
            dsZrodlo.PODSTAWYUWSKL.Merge(ImportSQLTable("PODSTAWYUWSKL", connstrZrodlo, "OKRESROKSKL = 2018", "OSOBA, OKRESROKSKL, OKRESMCSKL"));

            // Rebinds the grid from the designer's dstmp to the loaded data. DataMember is set
            // after DataSource so the grid resolves the OSOBY table in the new source.
            dataGridView1.DataSource = dsZrodlo;
            dataGridView1.DataMember = "OSOBY";
        }
        /// <summary>
        /// Builds "select * from &lt;table&gt;", adds " where &lt;filtr&gt;" and " order by
        /// &lt;sort&gt;" only when those are non-empty, and fills a DataTable named after the
        /// table. For example, ("PODSTAWYCHMCAKT", conn, "OKRESROK = 2018", "OSOBA, OKRESROK,
        /// OKRESMC") runs "select * from PODSTAWYCHMCAKT where OKRESROK = 2018 order by OSOBA,
        /// OKRESROK, OKRESMC". Errors are shown in a message box and a table is still returned, so
        /// callers never get null.
        /// </summary>
        public static DataTable ImportSQLTable(string tableName, string connStr, string filtr = "", string sort = "")
        {
            // Created before the try so the catch branch has a table to return.
            DataTable rtv = new DataTable(tableName);




            try
            {
                // filtr and sort are pasted in unchanged, so callers must pass valid SQL fragments
                // with column names that exist in the source table.
                string selectStmt = "select * from " + tableName;
                if (!String.IsNullOrEmpty(filtr))
                    selectStmt = selectStmt + " where " + filtr;
                if (!String.IsNullOrEmpty(sort))
                    selectStmt = selectStmt + " order by " + sort;
                // SqlDataAdapter.Fill opens and closes the connection itself; the using block
                // disposes the adapter even when Fill throws.
                using (System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(selectStmt, connStr))
                {

                    rtv = new DataTable(tableName);
                    dataAdapter.Fill(rtv);
                }
            }
            catch (Exception ex)
            {
                // Shows the error and returns the table built so far, so the caller's Merge
                // continues instead of stopping the load.
                MessageBox.Show(connStr + Environment.NewLine + ex.Message, "Błąd ");
                return rtv;
            }

            return rtv;
        }

        /// <summary>
        /// Starts the save; it depends on dsZrodlo having been filled by button1_Click in the same
        /// form instance.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ZapiszDoInfraSQL();
            return;
        }

        /// <summary>
        /// Configures all domain classes, then processes one person per line of a fixed text file.
        /// The person card (ZapiszXKop) is written before the bank writer, which reads its short
        /// name. Contracts come before their ZUS insurance and employment history, because those
        /// writers return early when the contract is missing in the target. The history entries are
        /// needed in turn by ZapiszPodstCH, which looks up the latest entry to fill the payroll
        /// record. When all lines are done the form closes, discarding the loaded data.
        /// </summary>
        void ZapiszDoInfraSQL()
        {
            // Every domain class a writer uses receives the database and, where it takes one, the
            // permission object through static setters. A class added to a writer later needs the
            // same calls here, or it has no database to work with.
            Infra.Standardy.KlasaDziedzinowa.SetBaza(baza);
            Infra.XInfra.XKP.XKOP.SetUprawnienia(upr);
            Infra.XInfra.XSlMiast.SetBaza(baza);
            Infra.XInfra.XSlMiast.SetUprawnienia(upr);

            Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.SetBaza(baza);
            Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.SetUprawnienia(upr);
            Infra.XInfra.XKP.KPKOP.SetBaza(baza);

            Infra.XInfra.XKP.XKOPBank.SetBaza(baza);
            Infra.XInfra.XSlBank.SetBaza(baza);
            Infra.XInfra.XSlBank.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPKOPUprZawod.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPKOPUprZawod.SetBaza(baza);
            Infra.KP.Dziedzinowa.XKOPRodzina.SetBaza(baza);
            Infra.KP.Dziedzinowa.XKOPRodzina.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPKUPiC.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPKUPiC.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPKUPiCUZUS.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPKUPiCUZUS.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPKHP.SetBaza(baza);

            Infra.KP.Slowniki.KPSlUmowy.SetBaza(baza);
            Infra.KP.Slowniki.KPSlKOrg.SetBaza(baza);
            Infra.KP.Slowniki.KPSlKOrg.SetUprawnienia(upr);
            Infra.KP.Slowniki.KPSlStPr.SetBaza(baza);
            Infra.KP.Slowniki.KPSlStPr.SetUprawnienia(upr);
            Infra.KP.Slowniki.KPSlSysPl.SetBaza(baza);
            Infra.KP.Slowniki.KPSlSysPl.SetUprawnienia(upr);
            Infra.KP.Slowniki.KPSlMWyp.SetBaza(baza);
            Infra.KP.Slowniki.KPSlMWyp.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPKUPlace.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPKUPlace.SetUprawnienia(upr);
            Infra.XInfra.XSlSkPl.SetBaza(baza);
            Infra.XInfra.XSlSkPl.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPAbsenc.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPAbsenc.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPKOPBadania.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPKOPBadania.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPKOPKursBHP.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPKOPKursBHP.SetUprawnienia(upr);

            Infra.KP.Dziedzinowa.KPWyplatyRejestr.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPWyplatyRejestr.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPWyplatyOsoby.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPWyplatyOsoby.SetUprawnienia(upr);
            Infra.KP.Dziedzinowa.KPWyplatySkladniki.SetBaza(baza);
            Infra.KP.Dziedzinowa.KPWyplatySkladniki.SetUprawnienia(upr);

            Infra.XInfra.XSOUser.SetBaza(baza);
            Infra.XInfra.XSOUser.SetUprawnienia(upr);
            Infra.XInfra.XSOModel.SetBaza(baza);
            Infra.XInfra.XSOModel.SetUprawnienia(upr);
            Infra.XInfra.XSODef.SetBaza(baza);
            Infra.XInfra.XSODef.SetUprawnienia(upr);

            // Each line is taken as written, without trimming, and must equal a trimmed OSOBA
            // value from the source.
            string[] slines = System.IO.File.ReadAllLines(@"e:\danefirm\dormenex\newnumeryosoby.txt");
            foreach (string okqd in slines)
            {
                string okd = okqd;
                {
                    string bleden = "";
                    // A file line such as "123" matches an OSOBA stored as "123" followed by
                    // padding, because only the row value is trimmed.
                    var osoba = dsZrodlo.OSOBY.Where(oa => oa.OSOBA.Trim() == okd).First();
                    if (osoba == null)
                        bleden += "X";

                    // The addresses and every later per-person filter compare against the
                    // untrimmed OSOBA of the found row, so they match exactly how the source
                    // stores the key.
                    var osobaadresy = dsZrodlo.OSOBYADRESY.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();

                    // Each writer below converts OSOBA with int.Parse to get the evidence number
                    // used as the target key.
                    ZapiszXKop(osoba, osobaadresy);
                    ZapiszKPKop(osoba);
                    ZapiszXKopDokID(osoba);
                    ZapiszKPKopUprZaw(osoba);
                    ZapiszKPKopKursBHP(osoba);
                    ZapiszKPKopBadania(osoba);

                    // Each source account row becomes a separate bank account; duplicates are
                    // handled inside ZapiszXKopBank.
                    DSVeritum.OSOBYKONTARow[] osobykonto = dsZrodlo.OSOBYKONTA.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    foreach (DSVeritum.OSOBYKONTARow osobakonto in osobykonto)
                    {
                        ZapiszXKopBank(osobakonto);
                    }
                    // Family members are written one per source row, keyed by their own sequence
                    // number.
                    DSVeritum.RODZINARow[] rodzinyzgl = dsZrodlo.RODZINA.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    foreach (DSVeritum.RODZINARow rodzina in rodzinyzgl)
                    {
                        ZapiszXKopRodzina(rodzina);
                    }




                    // For each contract, only the change rows with the same person and contract
                    // code are passed on to the history writer.
                    DSVeritum.UMOWYRow[] umowy = dsZrodlo.UMOWY.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    foreach (DSVeritum.UMOWYRow umowa in umowy)
                    {
                        DSVeritum.UMOWYZMIANYRow[] umowyzm = dsZrodlo.UMOWYZMIANY.Where(uz => uz.OSOBA == umowa.OSOBA && uz.UMOWA == umowa.UMOWA).ToArray();

                        // The order matters: ZapiszKPKUPiCuZUS and ZapiszKPKHP return early when
                        // the contract is not yet in the target, so ZapiszKPKUPiC must come first.
                        // Both ZapiszKPKUPiC and the two that follow it may also rewrite fields of
                        // the source row, and the later writers then see the changed values.
                        ZapiszKPKUPiC(umowa);
                        ZapiszKPKUPiCuZUS(umowa);
                        ZapiszKPKHP(umowa, umowyzm);

                    }


                    // Pay rates are added one per source row; rows that are not PRA contracts are
                    // filtered out inside ZapiszKPKUPlace.
                    DSVeritum.UMOWYSTAWKIRow[] umowystawki = dsZrodlo.UMOWYSTAWKI.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    foreach (DSVeritum.UMOWYSTAWKIRow umowastaw in umowystawki)
                    {
                        ZapiszKPKUPlace(umowastaw);
                    }

                    // Copies this person's absences into a fresh table with ImportRow.
                    // ZapiszKPAbsenc deletes rows and calls AcceptChanges, and working on the copy
                    // leaves dsZrodlo unchanged for other persons and for a rerun.
                    DSVeritum.NIEOBECNOSCIRow[] nieobecnosci = dsZrodlo.NIEOBECNOSCI.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    DSVeritum.NIEOBECNOSCIDataTable tNIEOBECNOSCI = new DSVeritum.NIEOBECNOSCIDataTable();
                    foreach (DSVeritum.NIEOBECNOSCIRow wierszNIEOBECNOSCI in nieobecnosci)
                        tNIEOBECNOSCI.ImportRow(wierszNIEOBECNOSCI);

                    ZapiszKPAbsenc(tNIEOBECNOSCI);


                    // The monthly bases go through the same copy into a new typed table before
                    // they are written.
                    DSVeritum.PODSTAWYCHMCAKTRow[] podstCH = dsZrodlo.PODSTAWYCHMCAKT.Where(oa => oa.OSOBA == osoba.OSOBA).ToArray();
                    DSVeritum.PODSTAWYCHMCAKTDataTable tPODSTCH = new DSVeritum.PODSTAWYCHMCAKTDataTable();
                    foreach (DSVeritum.PODSTAWYCHMCAKTRow wierszPODSTCH in podstCH)
                        tPODSTCH.ImportRow(wierszPODSTCH);
                    ZapiszPodstCH(tPODSTCH);

                }
            }
            // Runs once after the last file line; closing the form drops dsZrodlo, so a new save
            // needs a new load.
            MessageBox.Show("Koniec");
            Close();
        }

        /// <summary>
        /// For each monthly base row of a PRA contract, it finds the contract, makes sure a payroll
        /// person record exists for list 1 of register 'P' in that month, and adds one component of
        /// stage "02" with code S510 carrying PODSTAWAMC. If a component of that stage already
        /// exists it is left unchanged, so a second run never changes an amount.
        /// </summary>
        private void ZapiszPodstCH(DSVeritum.PODSTAWYCHMCAKTDataTable dtPodstCH)
        {
            // The currency is PLN at rate 1, so the list value and the balance value are both
            // PODSTAWAMC without conversion.
            int kursWal = 1;
            foreach (DSVeritum.PODSTAWYCHMCAKTRow wiersz in dtPodstCH)
            {
                // Rows whose contract code does not begin with PRA are skipped.
                if (wiersz.UMOWA.Left(3) != "PRA")
                    continue;
                // Each row has its own try, so a failing row is reported and the loop goes on with
                // the next one.
                try
                {
                    int osoba = int.Parse(wiersz.OSOBA);
                    // The contract number is the trailing character of the trimmed code. A letter
                    // there is replaced by "1", so a code ending in a digit keeps that digit and
                    // any other code maps to contract 1.
                    string nrdef = wiersz.UMOWA.Trim().Right(1);
                    if (Char.IsLetter(nrdef[0]))
                        nrdef = "1";
                    // The short contract data supplies the target contract number and the main or
                    // additional flag used below.
                    Infra.KP.Wspolne.Model.KrotkieDaneUmowy kdUm = Infra.KP.Dziedzinowa.KPKUPiC.DajKrotkieDaneUmowy(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(osoba, '1', nrdef));
                    int okrRok = Convert.ToInt32(wiersz.OKRESROK);
                    int okrMc = Convert.ToInt32(wiersz.OKRESMC);

                    // Asks for the last history entry relative to the first day of the period
                    // month, and if none comes back, relative to two months later. For period
                    // 2018-03 the dates tried are 2018-03-01 and then 2018-05-01.
                    KPKHP kphp = KPKHP.DajObiektOstatniPrzedData(osoba, '1', kdUm.NrUmowy, new DateTime(okrRok, okrMc, 1));

                    if (kphp == null)
                        kphp = KPKHP.DajObiektOstatniPrzedData(osoba, '1', kdUm.NrUmowy, new DateTime(okrRok, okrMc, 1).AddMonths(2));

                    // The lookup key is period 0, register 'P', the period's year and month, list
                    // 1, person, contract number and type '1'. A record found here is reused, and
                    // only a missing one is created.
                    KPWyplatyOsoby pWyplOs = KPWyplatyOsoby.DajObiekt(0, 'P', okrRok, okrMc, 1, osoba, kdUm.NrUmowy, '1');
                    if (pWyplOs == null)
                    {
                        pWyplOs = new KPWyplatyOsoby();
                        pWyplOs.okresO = 0;
                        pWyplOs.rejestrLP = 'P';
                        pWyplOs.rokObrach = okrRok;
                        pWyplOs.mcObrach = okrMc;
                        pWyplOs.nrListy = 1;
                        pWyplOs.nrEwid = osoba;
                        pWyplOs.nrUmowyWyplaty = kdUm.NrUmowy;
                        pWyplOs.typUmowy = '1';
                        pWyplOs.podsDodat = kdUm.PodstDodat;
                        // If neither history lookup found an entry, kphp is null here; the member
                        // access throws and the catch below reports that row.
                        pWyplOs.miejsceWypl = kphp.miejsceWypl;
                        pWyplOs.zaklad = kphp.zaklad;
                        pWyplOs.komorka = kphp.komorka;
                        pWyplOs.nrDefSO = 1;
                        // Last day of the period month: for 2018-02, the first of the month plus
                        // one month is 2018-03-01, and one day less gives 2018-02-28.
                        DateTime eom = (new DateTime(okrRok, okrMc, 1)).AddMonths(1).AddDays(-1);
                        // The organisational position comes from the plant, unit and job stored on
                        // the history entry.
                        pWyplOs.lpPozSO = DajLPPozSO(eom, kphp);
                        pWyplOs.etap = "";
                        pWyplOs.nazwiskoImie = Infra.XInfra.XKP.XKOP.DajNazwiskoIImie1("XKP", osoba);
                        pWyplOs.oper = "POBRANIE2";
                        pWyplOs.dataCzas = DateTime.Now;
                        pWyplOs.Dopisz();
                    }

                    // Looks for an existing component of stage "02" under the same key as the
                    // payroll person record.
                    KPWyplatySkladniki pWyplSkl = KPWyplatySkladniki.DajObiektEtap(pWyplOs.okresO, pWyplOs.rejestrLP, pWyplOs.rokObrach, pWyplOs.mcObrach, pWyplOs.nrListy, pWyplOs.nrEwid, pWyplOs.nrUmowyWyplaty, "02");

                    if (pWyplSkl == null)
                    {
                        pWyplSkl = new KPWyplatySkladniki();

                        pWyplSkl.okresO = pWyplOs.okresO;
                        pWyplSkl.rejestrLP = pWyplOs.rejestrLP;
                        pWyplSkl.rokObrach = pWyplOs.rokObrach;
                        pWyplSkl.mcObrach = pWyplOs.mcObrach;
                        pWyplSkl.nrListy = pWyplOs.nrListy;
                        pWyplSkl.nrEwid = pWyplOs.nrEwid;
                        pWyplSkl.nrUmowyWyplaty = pWyplOs.nrUmowyWyplaty;
                        pWyplSkl.pochodzenieEtap = "02";

                        pWyplSkl.typUmowy = '1';
                        pWyplSkl.nrUmowy = pWyplOs.nrUmowyWyplaty;
                        pWyplSkl.podstDodat = pWyplOs.podsDodat;
                        pWyplSkl.kodSkPl = "S510";
                        pWyplSkl.opisPzycji = "";
                        pWyplSkl.wartoscLP = wiersz.PODSTAWAMC;
                        pWyplSkl.rokNalezny = pWyplOs.rokObrach;
                        pWyplSkl.mcNalezny = pWyplOs.mcObrach;
                        pWyplSkl.kwartalNalezny = 0;
                        pWyplSkl.syWaluty = "PLN";
                        pWyplSkl.kursDoWalutyBilansowej = kursWal;
                        pWyplSkl.wartoscBilansowa = wiersz.PODSTAWAMC;
                        pWyplSkl.kursDoWalutyLP = kursWal;
                        pWyplSkl.wartoscWalutyLP = wiersz.PODSTAWAMC;
                        pWyplSkl.symbDokPlac = "";
                        pWyplSkl.nrDokumZrodlo = "";
                        pWyplSkl.kolejnoscObliczania = 0;
                        pWyplSkl.kolejnoscPotracania = 0;
                        pWyplSkl.iloscDniPracy = 0;
                        pWyplSkl.dniRobAbsencji = 0;
                        pWyplSkl.godzRobAbsencji = 0;
                        pWyplSkl.indeksK = 0;

                        pWyplSkl.oper = pWyplOs.oper;
                        pWyplSkl.dataCzas = DateTime.Now;
                        pWyplSkl.DopiszAutoLP();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Passes the month-end year and month along with the plant, unit and job of the history
        /// entry, using period 0.
        /// </summary>
        private int DajLPPozSO(DateTime eom, KPKHP hp)
        {
            return Daj_LpPozSO(0, eom.Year, eom.Month, hp.zaklad, hp.komorka, hp.stanowPr);
        }

        /// <summary>
        /// Gets the definition number for "NKP", then walks positions 1 up to one below the next
        /// sequence number. For each existing position it joins adresPop, sySlowSegm and kodElem
        /// into one string. A segment model (XSS for job, XSK for unit, XSZ for plant) that is not
        /// defined needs no check; a defined one requires its prefix plus the code inside that
        /// string. For example, unit "05" needs "XSK05". The first position that passes all three
        /// checks is returned, and 0 if none does.
        /// </summary>
        private int Daj_LpPozSO(int pOkresO, int pRok, int pMc, string pZaklad, string pKomorka, string pStanowisko)
        {
            int ndef = Infra.XInfra.XSOUser.DajNrDef(pOkresO, "NKP", '0');
            int nrdefkolejny = Infra.XInfra.XSODef.DajNumerKolejny(ndef, pOkresO);
            Infra.XInfra.XSODef def = null;
            for (int i = 1; i < nrdefkolejny; i++)
            {
                def = Infra.XInfra.XSODef.DajObiekt(pOkresO, ndef, i);
                if (def != null)
                {
                    string def1 = def.adresPop + def.sySlowSegm + def.kodElem;
                    Infra.XInfra.XSOModel md;
                    // A null model means that segment is not used in the definition, so it counts
                    // as matched.
                    md = Infra.XInfra.XSOModel.DajObiekt(ndef, pOkresO, "XSS");
                    bool okgrstn = md == null || def1.Contains("XSS" + pStanowisko);
                    md = Infra.XInfra.XSOModel.DajObiekt(ndef, pOkresO, "XSK");
                    bool okgrkom = md == null || def1.Contains("XSK" + pKomorka);
                    md = Infra.XInfra.XSOModel.DajObiekt(ndef, pOkresO, "XSZ");
                    bool okgrzakl = md == null || def1.Contains("XSZ" + pZaklad);

                    if (okgrstn && okgrkom && okgrzakl)
                        return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Writes up to four examinations. The entry exam (kind "W") comes from DATABADWSTEP, and a
        /// periodic "O1" follows from DATABADOKR. A further "O1" with its next date comes from
        /// BADANIALEKOST, and an "O2" from BADANIAPSYCHOST. Each examination looks up the contract
        /// valid on its own date and is added only when no record with the same person, type,
        /// contract, date and kind exists.
        /// </summary>
        private void ZapiszKPKopBadania(DSVeritum.OSOBYRow prac)
        {
            char typ = '1';
            int nrewid = int.Parse(prac.OSOBA);
            string nrumowy = "";
            string rodzaj = "W";
            try
            {
                Infra.KP.Dziedzinowa.KPKOPBadania bad;
                if (!prac.IsDATABADWSTEPNull())
                {
                    var data = prac.DATABADWSTEP;
                    DateTime? dataOkr = null;
                    if (!prac.IsDATABADOKRNull())
                        dataOkr = prac.DATABADOKR;
                    // An entry date with a year below 1000 is replaced by the periodic date. If
                    // that date is null, .Value throws and the catch reports the error.
                    if (data.Year < 1000)
                        data = dataOkr.Value;

                    bool typ2;
                    nrumowy = DajNrUmowy(nrewid, data, out typ2);
                    // When no contract is found for the entry date the method returns, so the
                    // later examinations for this person are not written either.
                    if (nrumowy == "")
                        return;
                    if (typ2)
                        typ = '2';
                    if (KPKOPBadania.CzyIstnieje(nrewid, typ, nrumowy, data, rodzaj) == false)
                    {
                        bad = new KPKOPBadania(nrewid, typ, nrumowy, data, rodzaj, "",
                            null, "", "POBRANIE2", DateTime.Now);
                        bad.Dopisz();
                    }


                    // The periodic exam gets its own contract lookup because its date may fall
                    // under a different contract than the entry exam.
                    if (dataOkr != null)
                    {
                        nrumowy = DajNrUmowy(nrewid, dataOkr.Value, out typ2);
                        if (typ2)
                            typ = '2';
                        else
                            typ = '1';
                        rodzaj = "O1";
                        if (KPKOPBadania.CzyIstnieje(nrewid, typ, nrumowy, dataOkr, rodzaj) == false)
                        {
                            bad = new KPKOPBadania(nrewid, typ, nrumowy, dataOkr, rodzaj, "",
                                null, "", "POBRANIE2", DateTime.Now);
                            bad.Dopisz();
                        }
                    }
                }

                // This block does not depend on the entry exam. The next date is stored, and the
                // same kind is passed again as the kind of the next exam.
                if (!prac.IsBADANIALEKOSTNull())
                {
                    var dataost = prac.BADANIALEKOST;
                    DateTime? datanast = null;
                    if (!prac.IsBADANIALEKNASTNull())
                        datanast = prac.BADANIALEKNAST;
                    bool typ2;
                    nrumowy = DajNrUmowy(nrewid, dataost, out typ2);
                    if (typ2)
                        typ = '2';
                    else
                        typ = '1';
                    rodzaj = "O1";
                    if (KPKOPBadania.CzyIstnieje(nrewid, typ, nrumowy, dataost, rodzaj) == false)
                    {
                        bad = new KPKOPBadania(nrewid, typ, nrumowy, dataost, rodzaj, "",
                            datanast, rodzaj, "POBRANIE2", DateTime.Now);
                        bad.Dopisz();
                    }
                }
                // Same steps as the block above, but with kind "O2" and the psych columns.
                if (!prac.IsBADANIAPSYCHOSTNull())
                {
                    var dataost = prac.BADANIAPSYCHOST;
                    DateTime? datanast = null;
                    if (!prac.IsBADANIAPSYCHNASNull())
                        datanast = prac.BADANIAPSYCHNAS;
                    bool typ2;
                    nrumowy = DajNrUmowy(nrewid, dataost, out typ2);
                    if (typ2)
                        typ = '2';
                    else
                        typ = '1';
                    rodzaj = "O2";
                    if (KPKOPBadania.CzyIstnieje(nrewid, typ, nrumowy, dataost, rodzaj) == false)
                    {
                        bad = new KPKOPBadania(nrewid, typ, nrumowy, dataost, rodzaj, "",
                            datanast, rodzaj, "POBRANIE2", DateTime.Now);
                        bad.Dopisz();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds one course of kind "2OK" dated DATASZKOLBHP. A date in the future is stored as the
        /// validity date, the course itself is dated today, and the note is set to "2OK". For
        /// example, a source date of 2030-01-01 gives dataWaz 2030-01-01 and dataK equal to the
        /// current time.
        /// </summary>
        private void ZapiszKPKopKursBHP(DSVeritum.OSOBYRow prac)
        {
            if (prac.IsDATASZKOLBHPNull())
                return;
            try
            {
                char typ = '1';
                int nrewid = int.Parse(prac.OSOBA);
                var dataK = prac.DATASZKOLBHP;
                DateTime? dataWaz = null;
                string uwaga = "";
                if (dataK > DateTime.Now)
                {
                    dataWaz = dataK;
                    dataK = DateTime.Now;
                    uwaga = "2OK";
                }
                bool typ2;
                // With no contract for the course date, nothing is written.
                string nrumowy = DajNrUmowy(nrewid, dataK, out typ2);
                if (nrumowy == "")
                    return;
                if (typ2)
                    typ = '2';
                else
                    typ = '1';

                string rodzaj = "2OK";
                // Duplicate check on person, type, contract, course date and kind.
                if (KPKOPKursBHP.CzyIstnieje(nrewid, typ, nrumowy, dataK, rodzaj))
                    return;
                KPKOPKursBHP kurs = new KPKOPKursBHP(nrewid, typ, nrumowy, dataK, rodzaj, dataWaz, uwaga, "", "",
                    "POBRANIE2", DateTime.Now);
                kurs.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns the number of the contract in force for nrEwid on the given date. If there is
        /// none, it returns the person's default contract, and if that is missing too, an empty
        /// string. typ2 reports whether the contract found has type '2'; it stays false when
        /// nothing is found.
        /// </summary>
        private string DajNrUmowy(int nrEwid, DateTime dataKursu, out bool typ2)
        {
            typ2 = false;
            Infra.KP.Dziedzinowa.KPKUPiC u = Infra.KP.Dziedzinowa.KPKUPiC.DajObiektDlaDatyNrEwid(true, nrEwid, dataKursu);
            if (u != null)
            {
                typ2 = u.typUmowy == '2';
                return u.nrUmowy;
            }
            else
            {

                Infra.KP.Wspolne.Model.KrotkieDaneUmowy kdUm = Infra.KP.Dziedzinowa.KPKUPiC.DajDomyslnaUmowe(nrEwid);
                if (kdUm != null)
                {
                    typ2 = kdUm.TypUmowy == '2';
                    return kdUm.NrUmowy;
                }
                return "";
            }

        }

        /// <summary>
        /// First cancels correction pairs: each row marked CZYZWROT "T" deletes itself together
        /// with every "N" row of the same person with the same from and to dates. Example: rows N
        /// 1–5 Mar, T 1–5 Mar and N 10 Mar leave only N 10 Mar. The remaining rows are then
        /// numbered per person from 1, matched to a contract, given a mapped code, and inserted, or
        /// modified when they already exist.
        /// </summary>
        private void ZapiszKPAbsenc(DSVeritum.NIEOBECNOSCIDataTable tNIEOBECNOSCI)
        {
            List<DSVeritum.NIEOBECNOSCIRow> dodatkoweRekordy = tNIEOBECNOSCI.Where(r => r.CZYZWROT == "T").ToList();

            int ilerek = tNIEOBECNOSCI.Count();

            foreach (DSVeritum.NIEOBECNOSCIRow rek in dodatkoweRekordy)
            {
                tNIEOBECNOSCI.Where(r =>
                    r.RowState != DataRowState.Deleted &&
                    r.CZYZWROT == "N" &&
                    r.OSOBA == rek.OSOBA &&
                    r.OKRESOD == rek.OKRESOD &&
                    r.OKRESDO == rek.OKRESDO).ToList().ForEach(r => r.Delete());
                rek.Delete();
            }
            // AcceptChanges removes the rows marked Deleted from the table. Without it the loop
            // below would also visit them, and reading fields of a deleted row throws.
            tNIEOBECNOSCI.AcceptChanges();
            int ilerekpo = tNIEOBECNOSCI.Count();
            ilerekpo++;

            int osobaost = 0;
            int nrodb = 1;
            // The numbering restarts at 1 whenever the parsed person number changes. The caller
            // passes one person's rows, so they get numbers 1, 2, 3… in OSOBA order.
            foreach (DSVeritum.NIEOBECNOSCIRow wiersz in tNIEOBECNOSCI.OrderBy(c => c.OSOBA))
            {
                try
                {
                    char typ = '1';
                    var nroso = int.Parse(wiersz.OSOBA);
                    if (nroso != osobaost)
                    {
                        osobaost = nroso;
                        nrodb = 1;
                    }
                    DataSet ds = new DataSet();
                    // Loads the person's type '1' contracts; the first table of the returned data
                    // set is turned into KPKUPiC objects.
                    ds = Infra.KP.Dziedzinowa.KPKUPiC.DajUmowy(nroso, '1', ds);
                    DateTime dataak = wiersz.OKRESOD;

                    var lstUmowy = new List<KPKUPiC>();
                    KPKUPiC ObUma = null;
                    ds.Tables[0].AsEnumerable().ToList().ForEach(kp => lstUmowy.Add(KPKUPiC.DataRow2KPKUPiC(kp)));

                    // A person without contracts gets no absences.
                    if (lstUmowy.Count == 0)
                    {
                        continue;
                    }
                    lstUmowy = lstUmowy.OrderBy(c => c.dataUmowyOd).ToList();

                    int d;
                    // Scans the contracts, sorted by start date, from the latest backward and
                    // takes the first that starts on or before the absence start. If none does,
                    // the latest contract is used. Example: contracts starting 2015-01-01 and
                    // 2017-06-01 with an absence on 2016-03-01 give the 2015 contract; an absence
                    // on 2014-05-01 gives the 2017 one.
                    for (d = lstUmowy.Count() - 1; d >= 0; d--)
                    {
                        if (lstUmowy[d].dataUmowyOd <= dataak)
                        {
                            ObUma = lstUmowy[d];
                            break;
                        }
                    }
                    if (ObUma == null)
                        ObUma = lstUmowy[lstUmowy.Count() - 1];

                    KPAbsenc absenc = new KPAbsenc();
                    absenc.nrEwid = nroso;
                    absenc.typUmowy = '1';
                    // The number is taken before the code check below, so a row skipped for an
                    // unknown code still uses up a number.
                    absenc.nrAbsencji = nrodb++;
                    absenc.nrUmowy = ObUma.nrUmowy;
                    absenc.podstDodat = ObUma.podstDodat;
                    string kodabsenc = wiersz.KODNIEOBECN.Trim();
                    // UWZ becomes AUW with mode 'T' and the fixed description. Any other code gets
                    // an "A" prefix ("CH" becomes "ACH") and is kept only if the pay-component
                    // dictionary holds it with type 'A'.
                    if (kodabsenc == "UWZ")
                    {
                        kodabsenc = "AUW";
                        absenc.trybUdzielenia = 'T';
                        absenc.opis10 = "żądanie";
                    }
                    else
                    {
                        kodabsenc = "A" + kodabsenc;
                        Infra.XInfra.XSlSkPl sk = Infra.XInfra.XSlSkPl.DajObiekt(kodabsenc);
                        if (sk == null || sk.sySlowSkPl != 'A')
                        {
                            continue;
                        }
                        absenc.trybUdzielenia = ' ';
                        absenc.opis10 = wiersz.KODCHOROBYZUS.Trim();
                    }
                    absenc.kodAbsencji = kodabsenc;
                    absenc.dataOd = wiersz.OKRESOD;
                    absenc.dataDo = wiersz.OKRESDO;
                    absenc.godzinowa = false;
                    absenc.godzRozpocz = wiersz.OKRESOD;
                    absenc.godzZakoncz = wiersz.OKRESDO;
                    absenc.wyPrywatne = false;
                    // Calendar days are the whole-day difference of the two dates, not an
                    // inclusive count: 1 Mar to 5 Mar gives 4.
                    TimeSpan? raznica = absenc.dataDo - absenc.dataOd;
                    absenc.dniKalend = raznica.Value.Days;
                    int kodzus = 0;
                    // TryParse leaves 0 for a blank or non-numeric code. A code above 310, such as
                    // "313", sets working days to 0; otherwise ILOSCDNI is used.
                    try
                    {
                        int.TryParse(wiersz.KODSWADZUS.Trim(), out kodzus);
                    }
                    catch { }
                    if (kodzus > 310)
                        absenc.dniRobocze = 0;
                    else
                        absenc.dniRobocze = Convert.ToInt32(wiersz.ILOSCDNI);
                    absenc.godzRobocze = wiersz.ILOSCGODZ;
                    absenc.zawiesza = 'N';
                    // lLMMDD holds the text form of the span between the start and end dates.
                    Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD lmtemp = new Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD(absenc.dataOd.Value, absenc.dataDo.Value);
                    absenc.lLMMDD = lmtemp.ToString();
                    absenc.anulowanie = false;
                    absenc.nrDokumentu = absenc.syDokumentu = "";
                    absenc.wniosekAkceptacja = false;
                    absenc.wniosekOperAkcept = "";
                    if (!wiersz.IsDATACIAGLOSCINull())
                        absenc.dCiagAbsencji = wiersz.DATACIAGLOSCI;
                    absenc.oper = "POBRANIE2";
                    absenc.dataCzas = DateTime.Now;
                    // This is the only writer that updates a record it finds; which fields
                    // identify the record is decided by KPAbsenc.CzyIstnieje.
                    if (!KPAbsenc.CzyIstnieje(absenc))
                        absenc.Dopisz();
                    else
                        absenc.Modyfikuj();

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds one pay rate for a PRA contract, dated DATAOD. Rate "01" maps to SW051 and "02" to
        /// SW058; any other code gets an "S" prefix, so "15" becomes "S15". The currency comes from
        /// the dictionary entry for that code. If the code is missing from the dictionary, skpla is
        /// null, the access throws and the catch reports it.
        /// </summary>
        private void ZapiszKPKUPlace(DSVeritum.UMOWYSTAWKIRow u)
        {
            try
            {
                char typ = '1';
                int nrewid = int.Parse(u.OSOBA);
                if (!u.UMOWA.Trim().StartsWith("PRA"))
                    return;
                // Same contract-number rule as in ZapiszPodstCH: the trailing character, with a
                // letter mapped to "1".
                string nrumowy = u.UMOWA.Trim().Right(1);
                if (Char.IsLetter(nrumowy[0]))
                    nrumowy = "1";

                DateTime dataod = u.DATAOD;
                string skpl = u.STAWKAPLAC.Trim() == "01" ? "SW051" : (u.STAWKAPLAC.Trim() == "02" ? "SW058" : ("S" + u.STAWKAPLAC.Trim()));
                if (KPKUPlace.CzyIstnieje(nrewid, typ, nrumowy, dataod, skpl))
                    return;

                Infra.KP.Dziedzinowa.KPKUPlace pl = new KPKUPlace(nrewid, typ, nrumowy, dataod, skpl);
                pl.kodSklPodstawy = null;
                pl.kwotaBazowa = 0;
                pl.procPodstawy = 0;
                // The validity end is set only when the source has an end date.
                if (!u.IsDATADONull())
                    pl.dataWazn = u.DATADO;
                pl.kateg = "";
                Infra.XInfra.XSlSkPl skpla = Infra.XInfra.XSlSkPl.DajObiekt(skpl);
                pl.waluta = skpla.syWaluty;
                pl.wartosc = u.WARTOSC;
                pl.oper = "POBRANIE2";
                pl.dataCzas = DateTime.Now;
                pl.Dopisz();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes one employment history entry per contract change and, when the contract carries a
        /// dismissal form, a closing entry of type 'Z'. Nothing is written for non-PRA contracts,
        /// for contracts without change rows, or when the contract is not yet in the target.
        /// </summary>
        private void ZapiszKPKHP(DSVeritum.UMOWYRow u, DSVeritum.UMOWYZMIANYRow[] uzm)
        {

            if (u.RODZAJUMOWY.Trim() != "PRA") return;
            if (uzm.Length == 0) return;
            // This compares the untrimmed field, so '1' results only when it holds exactly "PRA";
            // the same applies to the contract number on the next lines.
            char typ = u.RODZAJUMOWY == "PRA" ? '1' : '2';
            int nrewid = int.Parse(u.OSOBA);
            // This writes the new code back into the source row, so later writers for this
            // contract read the rewritten code.
            if (u.UMOWA.Trim() == "UMB1")
                u.UMOWA = "UMB02";
            string nrumowy = u.RODZAJUMOWY == "PRA" ? u.UMOWA.Trim().Right(1) : (u.UMOWAPOCZ.Year.ToString() + "0000" + u.RODZAJUMOWY.Trim() == "139" ? "01" : u.UMOWA.Trim().Right(2));
            if (!KPKUPiC.CzyIstnieje(typ, nrewid, nrumowy))
                return;


            // Declared outside the loop so the closing entry below can reuse the last change's
            // object, including its nrEwid and typUmowy.
            KPKHP a = new KPKHP();
            foreach (DSVeritum.UMOWYZMIANYRow umz in uzm)
            {
                DateTime dataz = umz.DATAZMIANY;
                a = new KPKHP(nrewid, typ, nrumowy, dataz);
                // A change dated on the contract start gets type 'U'; every other change gets type
                // 'A'.
                a.typZmiany = dataz == u.UMOWAPOCZ ? 'U' : 'A';

                if (!u.IsFORMAZATRUDNNull())
                    a.kodUmowy = u.FORMAZATRUDN.Trim();
                a.dataUmowy = u.UMOWAPOCZ;
                if (!u.IsUMOWAKONNull())
                    a.dataWazn = u.UMOWAKON;
                a.zaklad = "01";
                if (!umz.IsDZIALNull())
                    a.komorka = umz.DZIAL.Trim();
                if (!umz.IsSTANOWISKONull())
                    a.stanowPr = umz.STANOWISKO.Trim();
                string sysWynagr = "";
                // Maps source pay-system codes to target codes ("APM" to "A1", "RPM" to "RM", and
                // so on). Unknown codes are passed through trimmed.
                if (!umz.IsSYSTEMWYNNull())
                    switch (umz.SYSTEMWYN.Trim())
                    {
                        case ("APM"):
                            sysWynagr = "A1";
                            break;
                        case ("CPM"):
                            sysWynagr = "CP";
                            break;
                        case ("R"):
                            sysWynagr = "R1";
                            break;
                        case ("RPM"):
                            sysWynagr = "RM";
                            break;
                        case ("RZK"):
                            sysWynagr = "RZ";
                            break;
                        default:
                            sysWynagr = umz.SYSTEMWYN.Trim();
                            break;
                    }

                a.sysWynagr = sysWynagr;
                if (!u.IsPOCZPRACYNull())
                {
                    // Only the hour of the work start is used: hour 6 gives calendar 2, hour 8
                    // gives 3, and any other value, such as 07:30 (hour 7), gives 1.
                    int st = u.POCZPRACY.Hours;
                    a.kalendarz =
                        st == 6 ? 2 :
                        st == 8 ? 3 : 1;
                }


                a.kodZawiesz = "";
                a.kodZwoln = "";
                Infra.XInfra.XKP.StrukturyDanychKP.WymiarEtatu w = new Infra.XInfra.XKP.StrukturyDanychKP.WymiarEtatu();
                // WYMZATR is a decimal fraction of full time; its WymiarEtatu text form is what
                // gets stored.
                w.DecimalEtat = umz.WYMZATR;
                a.etat = w.ToString();
                // The payment place is the last two characters of the trimmed payroll list code.
                if (!umz.IsLISTAPLACNull())
                    a.miejsceWypl = umz.LISTAPLAC.Trim().Right(2);
                // The workplace and plant name are fixed literals for every entry.
                a.miejscePracy = "Przykładowo, ul.Testowa 1";
                a.nzZaklad = "DORMENEX";
                Infra.KP.Slowniki.KPSlKOrg ko;
                // The dictionary names are optional. Unit and job names are cut to 40 characters,
                // and pay-system and payment-place names to 30.
                ko = Infra.KP.Slowniki.KPSlKOrg.DajObiekt("XSK", a.komorka);
                if (ko != null)
                    a.nzKomorka = ko.nazwa.Left(40);

                if (!umz.IsSTANOWISKONull())
                {
                    Infra.KP.Slowniki.KPSlStPr s = Infra.KP.Slowniki.KPSlStPr.DajObiekt("XSS", umz.STANOWISKO.Trim());
                    if (s != null)
                        a.nzStanowPr = s.nazwa.Left(40);

                }
                Infra.KP.Slowniki.KPSlSysPl sp = Infra.KP.Slowniki.KPSlSysPl.DajObiekt("XSW", a.sysWynagr);
                if (sp != null)
                    a.nzSysWynagr = sp.nazwaSkr.Left(30);
                Infra.KP.Slowniki.KPSlMWyp mw = Infra.KP.Slowniki.KPSlMWyp.DajObiekt(a.miejsceWypl);
                if (mw != null)
                    a.nzMiejsceWypl = mw.nazwaSkr.Left(30);
                a.oper = "POBRANIE2";
                a.dataCzas = DateTime.Now;
                try
                {
                    // The duplicate check is on the change date, so an existing entry for that
                    // date is kept and not updated.
                    if (!KPKHP.CzyIstnieje(nrewid, typ, nrumowy, dataz))
                        a.Dopisz();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // The closing entry is dated UMOWAKON. Its contract number is recomputed from the
            // trailing character, and every descriptive field is blanked or set to the year-1
            // date.
            if (!u.IsFORMAZWOLNNull())
            {
                a.nrUmowy = u.UMOWA.Trim().Right(1);
                a.dataZmiany = u.UMOWAKON;
                a.typZmiany = 'Z';
                a.kodUmowy = "";
                a.dataUmowy = new DateTime(1, 1, 1);
                a.dataWazn = new DateTime(1, 1, 1);
                a.dataZakoncz = u.UMOWAKON;
                a.zaklad = "";
                a.komorka = "";
                a.stanowPr = "";
                a.sysWynagr = "";
                a.kalendarz = 0;
                a.dZawieszOd = new DateTime(1, 1, 1);
                a.dZawieszDo = new DateTime(1, 1, 1);
                a.kodZwoln = u.FORMAZWOLN;
                a.etat = "";
                a.miejsceWypl = "";
                a.miejscePracy = "";
                a.nzZaklad = a.nzMiejsceWypl = a.nzKomorka = a.nzStanowPr = a.nzSysWynagr = a.nzKalendarz = "";
                try
                {
                    if (!KPKHP.CzyIstnieje(a.nrEwid, a.typUmowy, a.nrUmowy, a.dataZmiany))
                        a.Dopisz();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds the ZUS insurance record of a PRA contract starting at the contract start. The code
        /// is TYTULUBEZP followed by "00", so "0110" gives "011000". Nothing is written when a
        /// record with the same code and start already exists, or when the contract is not in the
        /// target yet.
        /// </summary>
        private void ZapiszKPKUPiCuZUS(DSVeritum.UMOWYRow u)
        {
            if (u.IsTYTULUBEZPNull()) return;
            if (u.RODZAJUMOWY.Trim() != "PRA") return;


            char typ = u.RODZAJUMOWY == "PRA" ? '1' : '2';
            int nrewid = int.Parse(u.OSOBA);
            if (u.UMOWA.Trim() == "UMB1")
                u.UMOWA = "UMB02";
            string nrumowy = u.RODZAJUMOWY == "PRA" ? u.UMOWA.Trim().Right(1) : (u.UMOWAPOCZ.Year.ToString() + "0000" + u.RODZAJUMOWY.Trim() == "139" ? "01" : u.UMOWA.Trim().Right(2));
            string kodubzus = u.TYTULUBEZP + "00";
            DateTime okresod = u.UMOWAPOCZ;
            if (Infra.KP.Dziedzinowa.KPKUPiCUZUS.CzyIstnieje(typ, nrewid, nrumowy, kodubzus, okresod))
                return;
            if (!Infra.KP.Dziedzinowa.KPKUPiC.CzyIstnieje(typ, nrewid, nrumowy))
                return;

            Infra.KP.Dziedzinowa.KPKUPiCUZUS u1 = new KPKUPiCUZUS();
            u1.typUmowy = typ;
            u1.nrEwid = nrewid;
            u1.nrUmowy = nrumowy;
            u1.kodUbZUS = kodubzus;
            u1.okresOd = okresod;
            if (!u.IsUMOWAKONNull())
                u1.okresDo = u.UMOWAKON;
            if (!u.IsTYTULUBEZPNull())
                u1.statusUb = u.TYTULUBEZP.Left(2) == "01" ? 'P' : 'O';
            else
                u1.statusUb = 'O';
            u1.kodNFZ = "02R";
            u1.ubPodstDodat = 'P';
            u1.ubezpieczPrzerwa = '0';
            u1.dataDokZglosz = okresod;
            // The deregistration date is set only when the contract has both a dismissal form and
            // an end date.
            if (!u.IsFORMAZWOLNNull() & !u.IsUMOWAKONNull())
            {
                u1.dataDokWyrej = u.UMOWAKON;
            }
            u1.kodZUSPrzerwy = "";
            u1.kodAbsUbDodat = "";
            u1.opisPrzyczynyUbDod = "";
            u1.oper = "POBRANIE2";
            u1.dataCzas = DateTime.Now;
            try
            {
                u1.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Adds the contract header for a PRA contract unless it already exists. A missing
        /// FORMAZATRUDN is written back into the source row as "03", so ZapiszKPKHP, which runs
        /// later, also takes "03" as the contract code.
        /// </summary>
        private void ZapiszKPKUPiC(DSVeritum.UMOWYRow u)
        {
            if (u.RODZAJUMOWY.Trim() != "PRA") return;


            char typ = u.RODZAJUMOWY == "PRA" ? '1' : '2';
            int nrewid = int.Parse(u.OSOBA);
            if (u.UMOWA.Trim() == "UMB1")
                u.UMOWA = "UMB02";
            string nrumowy = u.RODZAJUMOWY == "PRA" ? u.UMOWA.Trim().Right(1) : (u.UMOWAPOCZ.Year.ToString() + "0000" + u.RODZAJUMOWY.Trim() == "139" ? "01" : u.UMOWA.Trim().Right(2));

            if (Infra.KP.Dziedzinowa.KPKUPiC.CzyIstnieje(typ, nrewid, nrumowy))
                return;
            Infra.KP.Dziedzinowa.KPKUPiC um = new KPKUPiC(typ, nrewid, nrumowy);
            um.podstDodat = u.RODZAJUMOWY == "PRA" ? 'P' : 'D';
            string kodk = "";
            if (u.RODZAJUMOWY.Trim() == "138" || u.RODZAJUMOWY.Trim() == "139")
                kodk = u.RODZAJUMOWY.Trim();
            if (u.IsFORMAZATRUDNNull())
                u.FORMAZATRUDN = "03";
            um.kodUmowy = u.RODZAJUMOWY == "PRA" ? u.FORMAZATRUDN.Trim() : kodk;
            // A contract with an empty code is not written.
            if (um.kodUmowy == "")
                return;
            um.dataUmowyOd = u.UMOWAPOCZ;
            // Form "04" keeps no end date. In other cases the try absorbs the exception that a
            // typed row throws when a null UMOWAKON is read.
            if (u.FORMAZATRUDN.Trim() != "04")
                try
                {
                    um.dataUmowyDo = u.UMOWAKON;
                }
                catch { }

            // With a dismissal form, the end date and code are set, and lLMMDD holds the span from
            // the contract start to that end.
            if (!u.IsFORMAZWOLNNull())
            {
                um.dataZakoncz = u.UMOWAKON;
                um.kodZakoncz = u.FORMAZWOLN.Trim();
                Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD lm = new Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD(um.dataUmowyOd, um.dataZakoncz);
                um.lLMMDD = lm.ToString();
            }
            um.pierwszaPraca = false;
            um.kierunPrzyj = "";
            // Status "P" when the insurance title starts with "01", otherwise "O"; "O" is also
            // used when there is no title.
            if (!u.IsTYTULUBEZPNull())
                um.statusZatrudn = (u.TYTULUBEZP.Left(2) == "01" ? "P" : "O");
            else
                um.statusZatrudn = "O";
            um.przedmUC = "";
            um.nrUmSwiadPr = "0";
            um.skOkWyp = false;
            um.skOkWypPodst = "";
            um.dzienWypl = 0;
            um.iloscRatUC = 0;
            um.ilMcyPowt = 0;
            um.kodPrzych = "";
            um.oper = "POBRANIE2";
            um.dataCzas = DateTime.Now;
            try
            {

                um.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }






        }


        /// <summary>
        /// Adds a family member keyed by person and NRKOL, and skips it if that key already exists.
        /// The town number is looked up only when the locality is not blank. A missing birth date
        /// becomes XKPConst.DataMinimalna. The audit fields copy the source's last change, or its
        /// entry when there was no change, instead of the import marker used elsewhere.
        /// </summary>
        private void ZapiszXKopRodzina(DSVeritum.RODZINARow p)
        {
            XKOPRodzina zgl = new XKOPRodzina();
            zgl.sySlow = "XKP";
            zgl.nrEwid = int.Parse(p.OSOBA);
            zgl.lpCzR = (int)Convert.ToInt16(p.NRKOL);
            if (XKOPRodzina.CzyIstnieje(zgl.sySlow, zgl.nrEwid, zgl.lpCzR))
                return;

            zgl.nazwisko = p.NAZWISKO;
            zgl.imie1 = p.IMIE1;
            zgl.imie2 = "";
            zgl.kodPokrew = p.STOPIENPOKREW;
            zgl.pesel = p.PESEL;
            zgl.nIP = p.NIP;
            if (!String.IsNullOrEmpty(p.DOWODOSOBISTY))
            {
                zgl.typDokum = "DO";
                zgl.nrDokum = p.DOWODOSOBISTY;
            }
            zgl.adStKod = p.KODPOCZTOWY.Trim();
            zgl.adStUlica = p.ULICA;
            zgl.adStNrDomu = p.NUMERDOMU.Trim();
            zgl.adStNrMiesz = p.NUMERLOKALU.Trim();

            zgl.innyAdresZam = p.CZYINNYADRES == "T";
            zgl.czyUbezpZUS = p.CZYUBEZPZDROW == "T";
            zgl.czyUtrzymOsUbezp = '0';
            // Appending a space before taking character 0 turns an empty flag into ' ' instead of
            // throwing; "T" stays 'T'.
            zgl.czyWspGospDom = (p.CZYWSPGOSPDOM + " ")[0];
            zgl.adStNrPoczta = null;
            if (!String.IsNullOrEmpty(p.MIEJSCOWOSC.Trim()))
                zgl.adStNrMiasta = DajMiasto(p.GMINA, p.MIEJSCOWOSC, p.KODPOCZTOWY);

            if (!p.IsDATAURODZNull())
                zgl.dataUrodz = p.DATAURODZ;
            else
                zgl.dataUrodz = Infra.XInfra.XKP.XKPConst.DataMinimalna;
            if (!p.IsTYTULUBEZPNIEPNull())
                zgl.kodStNiepelnospr = p.TYTULUBEZPNIEP[0];
            else
                zgl.kodStNiepelnospr = '0';
            zgl.dataOdNiepelnospr = null;
            zgl.dataDoNiepelnospr = null;
            zgl.dataOdZUS = null;
            zgl.dataDoZUS = null;
            zgl.dataDokZglosz = null;
            zgl.dataDokWyrej = null;
            zgl.dataCzas = p.IsDATAOSTATZMNull() ? p.DATAWPROW : p.DATAOSTATZM;
            zgl.oper = p.IsZMIENILNull() ? p.WPROWADZIL : p.ZMIENIL;
            try
            {
                zgl.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }


        /// <summary>
        /// Adds a driving licence entitlement of kind "PJ" only when both the number and the issue
        /// date are present. The duplicate check is on person, kind and date, and the licence
        /// categories go into the comment.
        /// </summary>
        private void ZapiszKPKopUprZaw(DSVeritum.OSOBYRow prac)
        {
            if (String.IsNullOrEmpty(prac.PRAWOJAZDYNR))
                return;
            KPKOPUprZawod uz = new KPKOPUprZawod();
            //prawko na auto
            if (prac.IsPRAWOJAZDYDWNull())
                return;
            DateTime data = prac.PRAWOJAZDYDW;
            uz.nrEwid = int.Parse(prac.OSOBA);
            string kodprawka = "PJ";
            if (KPKOPUprZawod.CzyIstnieje(uz.nrEwid, kodprawka, data))
                return;
            uz.dataNabycia = data;
            uz.dataDokum = data;
            uz.kodUprZawod = kodprawka;
            uz.nrDokumentu = prac.PRAWOJAZDYNR;
            uz.nazwaPodmiotu = prac.PRAWOJAZDYPRZEZ;
            uz.komentarz = prac.PRAWOJAZDYKAT;
            try
            {
                uz.Dopisz();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds the identity card as document type "DO". A blank number writes nothing, and the
        /// duplicate check is on person, type and number.
        /// </summary>
        private void ZapiszXKopDokID(DSVeritum.OSOBYRow prac)
        {
            Infra.XInfra.XKP.Dziedzinowa.XKOPDokId doki = new Infra.XInfra.XKP.Dziedzinowa.XKOPDokId();
            string doid = "DO";
            string nrdokum = prac.DOWODOSOBISTY;
            if (String.IsNullOrWhiteSpace(nrdokum))
                return;
            doki.sySlow = "XKP";
            doki.nrEwid = int.Parse(prac.OSOBA);
            if (Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.CzyIstnieje(doki.nrEwid, doki.sySlow, doid, nrdokum))
                return;
            doki.typDokum = doid;
            doki.nrDokum = nrdokum;
            if (!prac.IsDATAWYDDOWODUNull())
                doki.dataWyd = prac.DATAWYDDOWODU;
            doki.organWyd = prac.WYDAWCADOWODU;
            doki.miejsceWyd = "";
            doki.doUrzSkarbowego = false;
            doki.oper = "POBRANIE2";
            doki.dataCzas = DateTime.Now;
            try
            {
                doki.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }




        /// <summary>
        /// Adds one account with all whitespace removed from its number; the same person and number
        /// is not written twice. Priority is 1 for the account flagged as default, otherwise 0. The
        /// account name is the short name from the person card, which ZapiszXKop wrote earlier. A
        /// bank code missing from the dictionary is first added with fixed default fields.
        /// </summary>
        private void ZapiszXKopBank(DSVeritum.OSOBYKONTARow prack)
        {
            XKOPBank kontoban = new XKOPBank();
            string nrrach = prack.KONTO.RemoveWhiteSpace();
            kontoban.sySlow = "XKP";
            kontoban.nrEwid = int.Parse(prack.OSOBA);
            if (XKOPBank.CzyIstnieje(kontoban.nrEwid, kontoban.sySlow, nrrach))
                return;
            kontoban.rachunek = nrrach;
            kontoban.nrBanku = prack.BANKKOD;
            kontoban.odDnia = prack.DATAWPROW;
            kontoban.syWaluty = "PLN";
            kontoban.syKraj = "PL";
            kontoban.priorytet = prack.CZYDOMYSLNE == "T" ? 1 : 0;
            kontoban.zlStProc = 100;
            kontoban.kodSklad = null;
            var xx = Infra.XInfra.XKP.XKOP.DajObiekt("XKP", kontoban.nrEwid);
            if (xx != null)
                kontoban.nazwaRach = xx.nazwaSkr;
            kontoban.oper = "POBRANIE2";
            kontoban.dataCzas = DateTime.Now;
            if (!Infra.XInfra.XSlBank.CzyIstnieje(kontoban.nrBanku))
            {
                Infra.XInfra.XSlBank bank = new Infra.XInfra.XSlBank(kontoban.nrBanku, "PL", "", "", "", "99BBBBBBBB9999999999999999", "", "", 0, "", "", "POBRANIE2", DateTime.Now);
                try
                {
                    bank.Dopisz();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            try
            {
                // Checked again right before the insert; the earlier check used the same key.
                if (!Infra.XInfra.XKP.XKOPBank.CzyIstnieje(kontoban.nrEwid, kontoban.sySlow, nrrach))
                    kontoban.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates the person card unless one exists. An empty sex is derived from the first name:
        /// a name ending in "A" gives "K", any other gives "M". A birth date is kept only after
        /// 1900. Addresses are sorted into sets by RODZAJADRESU: "0" fills the adSt fields, "1" and
        /// "2" the adT fields, "3" the adK fields. A later row of the same kind overwrites an
        /// earlier one, and other kinds are ignored.
        /// </summary>
        private void ZapiszXKop(DSVeritum.OSOBYRow prac, DSVeritum.OSOBYADRESYRow[] adresyprac)
        {
            Infra.XInfra.XKP.XKOP kop = new Infra.XInfra.XKP.XKOP();
            Infra.XInfra.XKP.Dziedzinowa.XKOPDokId kopd = new Infra.XInfra.XKP.Dziedzinowa.XKOPDokId();
            kop.sySlow = "XKP";
            kop.nrEwid = int.Parse(prac.OSOBA);
            if (Infra.XInfra.XKP.XKOP.CzyIstnieje(kop.sySlow, kop.nrEwid))
                return;
            kop.status = "O";
            kop.nazwisko = prac.NAZWISKO;
            kop.imie1 = prac.IMIE1;
            kop.imie2 = prac.IMIE2;
            kop.nazwaSkr = prac.NAZWISKOIMIONA;
            kop.plec = prac.PLEC;
            if (kop.plec == "")
                kop.plec = kop.imie1.Trim().ToUpper().EndsWith("A") ? "K" : "M";
            if (!prac.IsDATAURODZNull() && prac.DATAURODZ.Year > 1900)
                kop.dataUrodz = prac.DATAURODZ;
            kop.pESEL = prac.PESEL;
            kop.nIP = prac.NIP;
            kop.nrUS = "001";
            kop.nrAkt = prac.AKTAOSOBOWE;
            kop.zrodloInfor = "Od osoby, której dotyczą";

            kop.zgodaNaPrzetw = 'T';

            if (adresyprac != null)
            {
                foreach (DSVeritum.OSOBYADRESYRow adres in adresyprac)
                {
                    int nrmiasta = 0;
                    int nrpoczta = 0;
                    nrmiasta = DajMiasto(adres);
                    Infra.XInfra.DaneMiejscowosci miasto1 = Infra.XInfra.XSlMiast.DajDaneMiejscowosci(nrmiasta);

                    nrpoczta = DajMiasto(adres, true);
                    Infra.XInfra.DaneMiejscowosci miasto2 = Infra.XInfra.XSlMiast.DajDaneMiejscowosci(nrpoczta);
                    // When the locality's voivodeship is known and differs from the post office's,
                    // the post office number is used for both, so the two numbers never point to
                    // different voivodeships.
                    if (!String.IsNullOrEmpty(miasto1.Wojewodztwo) && miasto1.Wojewodztwo != miasto2.Wojewodztwo)
                        nrmiasta = nrpoczta;
                    switch (adres.RODZAJADRESU)
                    {
                        case "0":
                            kop.adStNrMiasta = nrmiasta;
                            kop.adStNrPoczta = nrpoczta;
                            kop.adStKod = adres.KODPOCZTOWY;
                            kop.adStKraj = "PL";
                            kop.adStUlica = adres.ULICA;
                            kop.adStNrDomu = adres.NUMERDOMU.Trim();
                            kop.adStNrMiesz = adres.NUMERLOKALU.Trim();
                            break;
                        case "1":
                        case "2":
                            kop.adTNrMiasta = nrmiasta;
                            kop.adTNrPoczta = nrpoczta;
                            kop.adTKod = adres.KODPOCZTOWY;
                            kop.adTKraj = "PL";
                            kop.adTUlica = adres.ULICA;
                            kop.adTNrDomu = adres.NUMERDOMU.Trim();
                            kop.adTNrMiesz = adres.NUMERLOKALU.Trim();
                            break;
                        case "3":
                            kop.adKNrMiasta = nrmiasta;
                            kop.adNrKPoczta = nrpoczta;
                            kop.adKKod = adres.KODPOCZTOWY;
                            kop.adKKraj = "PL";
                            kop.adKUlica = adres.ULICA;
                            kop.adKNrDomu = adres.NUMERDOMU.Trim();
                            kop.adKNrMiesz = adres.NUMERLOKALU.Trim();
                            break;
                    }
                }
            }
            kop.operZaloz = prac.WPROWADZIL;
            kop.dataZaloz = prac.DATAWPROW;
            kop.oper = "POBRANIE2";
            // Only the date part of the current time is stored.
            kop.dataCzas = DateTime.Now.Date;



            try
            {
                if (!Infra.XInfra.XKP.XKOP.CzyIstnieje(kop.sySlow, kop.nrEwid))
                    kop.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates the personnel details record unless it exists. The pension or disability flag is
        /// the first character of RODZAJSWIADZUS when its upper-case form is part of "ER": "r"
        /// gives 'R', "ER" gives 'E', and "X" gives ' '. The benefit date is copied only for "R".
        /// Marital codes 1–4 map to text and anything else to empty. Citizenship "POLSKIE" becomes
        /// "PL", other values become empty.
        /// </summary>
        private void ZapiszKPKop(DSVeritum.OSOBYRow prac)
        {
            Infra.XInfra.XKP.KPKOP kop = new Infra.XInfra.XKP.KPKOP();
            Infra.XInfra.XKP.Dziedzinowa.XKOPDokId kopd = new Infra.XInfra.XKP.Dziedzinowa.XKOPDokId();
            kop.sySlow = "XKP";
            kop.nrEwid = int.Parse(prac.OSOBA);
            if (Infra.XInfra.XKP.KPKOP.CzyIstnieje(kop.sySlow, kop.nrEwid))
                return;
            kop.statusUm = ' ';
            kop.imieOjca = prac.IMIEOJCA;
            kop.imieMatki = prac.IMIEMATKI;
            kop.nazRodMatki = prac.NAZWPANMATKI;
            kop.nazRodowe = prac.NAZWISKORODOWE;
            kop.miejsceUrodz = prac.MIEJSCEURODZ;
            // The space appended before indexing turns an empty sex into ' ' instead of throwing.
            kop.plec = (prac.PLEC + " ")[0];
            kop.kodWykszt = prac.IsWYKSZTALCENIENull() ? "" : prac.WYKSZTALCENIE;
            kop.tytulNauk = "";
            kop.emRen = !String.IsNullOrEmpty(prac.RODZAJSWIADZUS) && "ER".Contains(prac.RODZAJSWIADZUS.ToUpper()) ? prac.RODZAJSWIADZUS.ToUpper()[0] : ' ';
            if (prac.RODZAJSWIADZUS.ToUpper() == "R" && !prac.IsDATAWAZNRENTYNull())
                kop.dataEmRen = prac.DATAWAZNRENTY;
            if (!prac.IsDATAOSTATZMNull())
                kop.dataAtual = prac.DATAOSTATZM;
            else
                kop.dataAtual = DateTime.Now;
            kop.operAkual = prac.IsZMIENILNull() ? "" : prac.ZMIENIL;
            kop.operKadr = "";
            kop.operPlac = "";
            string stancyw = "";
            if (!prac.IsSTANCYWILNYNull())
                switch (prac.STANCYWILNY)
                {
                    case "1":
                        stancyw = "kawaler/panna";
                        break;
                    case "2":
                        stancyw = "żonaty/zamężna";
                        break;
                    case "3":
                        stancyw = "stan wolny";
                        break;
                    case "4":
                        stancyw = "wdowiec/wdowa";
                        break;
                    default:
                        stancyw = "";
                        break;
                }

            kop.stanCyw = stancyw;
            kop.narodowosc = "";
            kop.obywKraj = (prac.OBYWATELSTWO.ToUpper() == "POLSKIE" ? "PL" : "");
            kop.kodZawoduWyucz = "";
            kop.kodZawoduWykon = prac.IsZAWODWYKONYWANYNull() ? "" : prac.ZAWODWYKONYWANY;

            kop.oper = "POBRANIE2";
            kop.dataCzas = DateTime.Now.Date;

            try
            {
                if (!Infra.XInfra.XKP.KPKOP.CzyIstnieje(kop.sySlow, kop.nrEwid))
                    kop.Dopisz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Resolves a town number for an address. The commune number comes from a dictionary search
        /// on GMINA; a failed search is ignored and leaves 0, and a negative result is raised to 0.
        /// The text used is POCZTA when czypoczta is set and MIEJSCOWOSC otherwise, and if it is
        /// empty the other field is used. Three searches then run in order until one returns 1 or
        /// more: ImportMagic.DajMiasto with the postal code and commune, a name search within PL,
        /// and a key search. If all three fail, the value returned is below 1.
        /// </summary>
        private int DajMiasto(DSVeritum.OSOBYADRESYRow adres, bool czypoczta = false)
        {
            int nrmiasta = 0;


            int nrgminy = 0;
            string tekstdokw;
            //Miejscowość
            try
            {
                var gm = Infra.XInfra.XSlMiast.DajObiekt(Infra.XInfra.XSlMiast.SzukajNMiastaWKraj(adres.GMINA, "PL"));
                nrgminy = gm.lpGmina;
            }
            catch
            {
            }
            if (nrgminy < 0)
                nrgminy = 0;


            tekstdokw = czypoczta ? adres.POCZTA : adres.MIEJSCOWOSC;
            if (tekstdokw == "")
                tekstdokw = adres.MIEJSCOWOSC;
            if (tekstdokw == "")
                tekstdokw = adres.POCZTA;

            nrmiasta = ImportMagic.DajMiasto(tekstdokw, adres.KODPOCZTOWY, "PL", nrgminy, null);
            if (nrmiasta < 1)
                nrmiasta = Infra.XInfra.XSlMiast.SzukajNMiastaWKraj(tekstdokw, "PL");
            if (nrmiasta < 1)
                nrmiasta = Infra.XInfra.XSlMiast.SzukajNMiastaPLpoKluczu(tekstdokw);


            return nrmiasta;
        }

        /// <summary>
        /// Same three searches as the address version, but for plain strings, as used by the family
        /// writer. The locality name is used as given, without falling back to a post office name.
        /// </summary>
        private int DajMiasto(string sgmina, string smiasto, string skod)
        {
            int nrmiasta = 0;


            int nrgminy = 0;
            //Miejscowość
            try
            {
                var gm = Infra.XInfra.XSlMiast.DajObiekt(Infra.XInfra.XSlMiast.SzukajNMiastaWKraj(sgmina, "PL"));
                nrgminy = gm.lpGmina;
            }
            catch
            {
            }
            if (nrgminy < 0)
                nrgminy = 0;





            nrmiasta = ImportMagic.DajMiasto(smiasto, skod, "PL", nrgminy, null);
            if (nrmiasta < 1)
                nrmiasta = Infra.XInfra.XSlMiast.SzukajNMiastaWKraj(smiasto, "PL");
            if (nrmiasta < 1)
                nrmiasta = Infra.XInfra.XSlMiast.SzukajNMiastaPLpoKluczu(smiasto);


            return nrmiasta;
        }


        private void button3_Click(object sender, EventArgs e)
        {
        }
    }
}
