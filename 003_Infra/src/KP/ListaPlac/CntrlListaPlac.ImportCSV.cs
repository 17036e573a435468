/*
 * Imports payroll components from semicolon-separated text files into an existing payroll list and
 * recalculates one balancing component per person. KPLPImportCSVStart opens a progress dialog
 * whose work delegate calls KPLPImport_CSV. KPLPImport_CSV parses and checks every file line into
 * a DSKPLpImportCSV table, marking each row valid or not, then passes the table to
 * KPLPWyplaty_Import. KPLPWyplaty_Import adds missing persons and then inserts or overwrites their
 * components inside one database transaction. AktualizujSkladnikX2GOsoby and
 * KPWyplatyUsunWszystkieSkl are separate per-person operations on the same component records.
 */
#region Using

using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.Formy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Testy;

#endregion

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Aktualizuje składnik 'X2G' x1n - suma wartoscBilansowa; y2g - suma wartoscBilansowa pozostałych X2G; z3p - suma wartoscBilansowa; wartoscBilansowaX2G = x1n - y2g - z3p;
        /// analogicznie dla wartoscLP
        /// </summary>
        public void AktualizujSkladnikX2GOsoby(int okresO, char rejestrLP, RokMiesiac rokMiesiac, int nrListy, int nrEwid, string nrUmowy = "")
        {
            // Record lookups by component code: the X1N and X3P lookups use an empty contract
            // number, and the X2G lookup uses nrUmowy. The Dajobiekty calls return every record of
            // a code for the person.
            var skladnikX2G = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X1N", "");
            var skladnikY2G = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X2G", nrUmowy);
            var skladnikZ3P = KPWyplatySkladniki.DajObiektDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X3P", "");
            var skladnikiX1N = KPWyplatySkladniki.DajObiektyDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X1N");
            var skladnikiy2G = KPWyplatySkladniki.DajObiektyDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X2G");
            var skladnikiZ3P = KPWyplatySkladniki.DajObiektyDlaSkladnika(okresO, rejestrLP, rokMiesiac, nrListy, nrEwid, "X3P");

            decimal? sumaWartosciBilansowaX1N = decimal.Zero;
            decimal? sumaWartosciBilansowaZ3P = decimal.Zero;
            // Nothing is recalculated unless both the X2G record for this contract and the X1N
            // record exist.
            if (skladnikY2G != null && skladnikX2G != null)
            {
                sumaWartosciBilansowaX1N = skladnikiX1N.Sum(r => r.wartoscBilansowa);
                // Sum over the X2G records minus this record's own value gives the total of the
                // person's other X2G records. Example: X1N total 1000, X2G total 700 with this
                // record at 300, X3P total 100, so 700 - 300 = 400 and the new value is 1000 - 400
                // - 100 = 500.
                var sumaModulow = (skladnikiy2G.Sum(r => r.wartoscBilansowa) - skladnikY2G.wartoscBilansowa);
                // The X3P total stays zero when the list is null, so the X3P term then drops out
                // of the result.
                if (skladnikiZ3P != null)
                    sumaWartosciBilansowaZ3P = skladnikiZ3P.Sum(r => r.wartoscBilansowa);
                // The values are nullable, so a null own value makes the difference and the stored
                // result null. Sum skips null entries.
                skladnikY2G.wartoscBilansowa = sumaWartosciBilansowaX1N - sumaModulow - sumaWartosciBilansowaZ3P;
                var sumaWartosciLPX1N = skladnikiX1N.Sum(r => r.wartoscLP);
                var sumaWartosciLPY2G = skladnikiy2G.Sum(r => r.wartoscLP);
                var nieprawidlowaWartoscLP = skladnikY2G.wartoscLP;

                sumaModulow = (sumaWartosciLPY2G - nieprawidlowaWartoscLP);
                if (skladnikiZ3P != null)
                    sumaWartosciBilansowaZ3P = skladnikiZ3P.Sum(r => r.wartoscLP);
                skladnikY2G.wartoscLP = sumaWartosciLPX1N - sumaModulow - sumaWartosciBilansowaZ3P;

                var sumaWartosciWalutyLPX1N = skladnikiX1N.Sum(r => r.wartoscWalutyLP);
                var sumaWartosciWalutyLPY2G = skladnikiy2G.Sum(r => r.wartoscWalutyLP);

                var nieprawidlowaWartoscWalutyLP = skladnikY2G.wartoscWalutyLP;
                sumaModulow = (sumaWartosciWalutyLPY2G - nieprawidlowaWartoscWalutyLP);

                if (skladnikiZ3P != null)
                    sumaWartosciBilansowaZ3P = skladnikiZ3P.Sum(r => r.wartoscWalutyLP);
                skladnikY2G.wartoscWalutyLP = sumaWartosciWalutyLPX1N - sumaModulow - sumaWartosciBilansowaZ3P;
                // Saves all three recalculated values in one update.
                skladnikY2G.Modyfikuj();
            }

        }

        /// <summary>
        /// Builds a progress dialog that can be cancelled. The import itself runs inside its Logika
        /// delegate, which receives the progress reporter.
        /// </summary>
        internal void KPLPImportCSVStart(List<string> par_lstPliki, Char par_rejestr, int par_okresO, short par_rok, short par_miesiac, short par_nrListy, string par_etap, Form oknoRodzica)
        {
            var dialogPostepu = new RaportPostepuDialog
                {
                    InformacjaFormat = "Pobranie do list płac (wykonano kroków: {1} z {2})",
                    Text = "Pobranie do list płac",
                    InformacjaPoczatkowa = "Import plików, proszę czekać...",
                    MoznaAnulowac = true,
                    Logika = (raporter) =>
                        {
                            KPLPImport_CSV(par_lstPliki, par_rejestr, par_okresO, par_rok, par_miesiac, par_nrListy, par_etap, oknoRodzica, raporter);
                            // The returned table is discarded here; the import writes to the
                            // database itself.
                            return null;
                        }
                };

            // Modal call. It returns once the delegate finishes, is cancelled or fails.
            dialogPostepu.ShowDialog(oknoRodzica);



            // Abort is checked as the failure result. The dialog's Blad value is passed into the
            // error template.
            if (dialogPostepu.DialogResult == DialogResult.Abort)
            {
                Standardy.OknaDialogowe.ErrorSzablon("Wystąpił bład podczas importu list płac.", "Import list płac", dialogPostepu.Blad);
            }
        }

        /// <summary>
        /// Returns the parsed table including invalid rows, or null when the list stage is past 30.
        /// Each data line needs at least six semicolon-separated fields: year, month, registration
        /// number, component code, amount and currency.
        /// </summary>
        internal DSKPLpImportCSV KPLPImport_CSV(List<string> par_lstPliki, Char par_rejestr, int par_okresO, short par_rok, short par_miesiac, short par_nrListy, string par_etap, Form oknoRodzica, IRaportPostepu raporter)
        {

            // Convert.ToInt32 throws on a non-numeric stage string. Stages above 30 mean the list
            // has already been paid, so the import stops before reading any file.
            if (Convert.ToInt32(par_etap) > 30)
            {
                Standardy.OknaDialogowe.ErrorSzablon("Lista zostala juz wypłacona");
                return null;
            }

            raporter.RaportPoczatekPracy(par_lstPliki.Count);

            var tabelaCSVLP = new DSKPLpImportCSV();
            var listaWierszyCSV = new List<String>();

            foreach (string nazwaPliku in par_lstPliki)
            {
                // Progress advances before the existence check, so missing files still count
                // toward the file total.
                raporter.RaportPostepEx(1);
                if (!File.Exists(nazwaPliku))
                    continue;
                var fstream = new FileStream(nazwaPliku, FileMode.Open, FileAccess.Read);
                var plikCSvLP = new StreamReader(fstream, Encoding.Default);
                listaWierszyCSV.Clear();
                // Splitting on both CRLF and LF handles either line ending, and RemoveEmptyEntries
                // drops blank lines. The whole file is read with the system default code page.
                listaWierszyCSV.AddRange(plikCSvLP.ReadToEnd().Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList());
                plikCSvLP.Close();
                fstream.Close();

                foreach (var wierszCSV in listaWierszyCSV)
                {
                    if (wierszCSV.StartsWith("rok", StringComparison.CurrentCultureIgnoreCase)) continue; //opuść wiersz nagłówka zaczynający się od słowa 'rok'
                    var arrWierszCSV = wierszCSV.Split(';');
                    DSKPLpImportCSV.RobKPWyplatySkladnikiRow wierszLP = tabelaCSVLP.RobKPWyplatySkladniki.NewRobKPWyplatySkladnikiRow();
                    // LP comes from the row count before the row is added. Skipped lines are never
                    // added, so numbers stay consecutive across all files.
                    wierszLP.LP = tabelaCSVLP.RobKPWyplatySkladniki.Count + 1;


                    var rokObrach = (short)0;
                    var mcObrach = (short)0;
                    Int16.TryParse(arrWierszCSV[0], out rokObrach);
                    Int16.TryParse(arrWierszCSV[1], out mcObrach);
                    // A year that fails to parse becomes 0, and the line is skipped silently.
                    if (rokObrach == 0)
                    {
                        continue;
                    }
                    // A line from another period stops the rest of this file only, after a message
                    // box. Lines already taken from the file are kept, and the next file is still
                    // read.
                    if (rokObrach != par_rok || mcObrach != par_miesiac)
                    {
                        // Invoke runs the message box on the parent window's thread.
                        oknoRodzica.Invoke(new MethodInvoker(
                       () => MessageBox.Show(oknoRodzica, String.Format("Plik zawiera dane z innego okresu niż: {0}/{1} ", par_rok, par_miesiac), "Wystapił błąd")));
                        break;
                    }
                    bool wierszPoprawny = true;
                    wierszLP.OkresO = par_okresO;
                    wierszLP.RejestrLP = par_rejestr.ToString();
                    wierszLP.NrListy = par_nrListy;
                    wierszLP.RokObrach = rokObrach;
                    wierszLP.McObrach = mcObrach;
                    // int.Parse throws on a non-numeric registration number, which ends the whole
                    // import.
                    wierszLP.NrEwid = int.Parse(arrWierszCSV[2]);

                    var wartoscLP = default(decimal);
                    decimal.TryParse(arrWierszCSV[4], out wartoscLP);
                    // An unparseable amount becomes zero, and zero amounts are skipped without
                    // adding a row.
                    if (Math.Abs(wartoscLP) == decimal.Zero)
                    {
                        continue;
                    }

                    wierszLP.WartoscLP = wartoscLP;
                    //sprawdź numer ewidencyjny
                    if (!XKOP.CzyIstnieje("XKP", wierszLP.NrEwid))
                    {
                        wierszLP.TrescBledu = "Błędny numer ewidencyjny " + wierszLP.NrEwid.ToString("0000000");
                        wierszPoprawny = false;
                    }
                    else
                    {
                        bool _InformujKlienta = true;
                        int _NrEwid = wierszLP.NrEwid;
                        KPKUPiC zatrScien;
                        // Start of the next month minus one day gives the last day of the
                        // accounting month: month 2 of a leap year gives the 29th. A month outside
                        // 1–12 makes the DateTime constructor throw.
                        var dataKoniec = new DateTime(rokObrach, mcObrach, 1);
                        dataKoniec = dataKoniec.AddMonths(1);
                        // The contract valid on that last day supplies the contract number and the
                        // base/additional flag for the person.
                        zatrScien = KPKUPiC.DajObiektDlaDatyNrEwid(_InformujKlienta, _NrEwid, dataKoniec.AddDays(-1));
                        if (zatrScien != null)
                        {
                            wierszLP.NrUmowy = zatrScien.nrUmowy;
                            wierszLP.PodstDodat = zatrScien.podstDodat.ToString();
                        }
                        else
                        {
                            wierszPoprawny = false;
                            // Later messages are appended with += and no separator, so a row can
                            // carry two error texts joined together.
                            wierszLP.TrescBledu = "Brak umowy - numer ewidencyjny " + wierszLP.NrEwid.ToString("0000000");
                        }
                    }
                    wierszLP.KodSkPl = arrWierszCSV[3].Trim();

                    // The component check runs even when the person check failed, so a row
                    // collects every error found.
                    if (!XSlSkPl.CzyIstnieje(wierszLP.KodSkPl))
                    {
                        wierszPoprawny = false;
                        wierszLP.TrescBledu += "Brak składnika " + wierszLP.KodSkPl + " w słowniku składników płac";
                    }

                    wierszLP.SyWaluty = arrWierszCSV[5];
                    wierszLP.TypUmowy = "1";
                    wierszLP.SymbDokPlac = "Import";
                    // Source document number is year/two-digit month, for example 2024/03.
                    wierszLP.NrdokumZrodlo = String.Format("{0}/{1}", rokObrach, mcObrach.ToString("00"));

                    //dopisz wiersz do tabeli
                    wierszLP.Poprawny = wierszPoprawny;
                    // Invalid rows are added too, with Poprawny false, so the returned table lists
                    // every error. The writing step skips these rows.
                    tabelaCSVLP.RobKPWyplatySkladniki.AddRobKPWyplatySkladnikiRow(wierszLP);
                }
                // Commits the in-memory table after each file so all rows are in Unchanged state.
                tabelaCSVLP.AcceptChanges();
            }
            // The list header is fetched once and used for the currency calculation of every
            // component.
            var wyplatyNaglowek = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajObiekt(par_okresO, par_rejestr, par_rok, par_miesiac, par_nrListy);
            KPLPWyplaty_Import(tabelaCSVLP, par_rok, par_miesiac, par_etap, wyplatyNaglowek, raporter);
            return tabelaCSVLP;
        }

        /// <summary>
        /// Runs in two passes in one transaction: first it creates missing person entries, then it
        /// writes the component rows.
        /// </summary>
        private void KPLPWyplaty_Import(DSKPLpImportCSV ds, short par_rok,
            short par_miesiac, string par_etap, KPWyplatyRejestr par_wyplatyRejestr, IRaportPostepu raporter)
        {
            using (var trans = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {

                // Distinct on the anonymous type compares all eight properties. Rows of one person
                // with different contract data or validity give separate entries.
                var osoby = from r in ds.RobKPWyplatySkladniki
                            select new { r.NrEwid, r.NrUmowy, r.OkresO, r.NrListy, r.PodstDodat, r.TypUmowy, r.Poprawny, r.RejestrLP };
                var unikalneOsoby = osoby.Distinct().ToList();
                var osobyBledne = new HashSet<string>();

                raporter.RaportWiadomoscEx("Zapis do list płac (osoby)");
                raporter.RaportPoczatekPracyEx(unikalneOsoby.Count());

                foreach (var item in unikalneOsoby)
                {
                    // Progress is reported only for valid persons, so the bar may not reach the
                    // count set above.
                    if (!item.Poprawny) continue;

                    raporter.RaportPostepEx(1);
                    try
                    {
                        if (!KPWyplatyOsoby.CzyIstnieje(item.OkresO, item.RejestrLP[0], par_rok, par_miesiac, item.NrListy, item.NrEwid, item.NrUmowy, item.TypUmowy[0]))
                        {
                            //Dopisuje osobę
                            this.KPWyplaty_Osoby_Dopisz(item.RejestrLP[0], item.OkresO, par_rok, par_miesiac, item.NrListy, item.NrEwid, item.TypUmowy[0], item.NrUmowy, item.PodstDodat[0], "0");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing person is recorded by registration/contract key so that all of
                        // their component rows are skipped in the second pass. The loop carries on
                        // with the next person.
                        MessageBox.Show(ex.Message);
                        osobyBledne.Add(item.NrEwid + "/" + item.NrUmowy);
                    }
                }

                raporter.RaportKoniecPracyEx();

                raporter.RaportWiadomoscEx("Zapis do list płac (składniki)");
                raporter.RaportPoczatekPracyEx(ds.RobKPWyplatySkladniki.Count());
                //Przetwarzam otrzymane dane i zapisuję je do bazy danych    
                foreach (DSKPLpImportCSV.RobKPWyplatySkladnikiRow wiersz in ds.RobKPWyplatySkladniki)
                {
                    // Progress is reported before the skips, so every row counts toward the total.
                    raporter.RaportPostep(1);
                    if (!wiersz.Poprawny) continue;
                    if (osobyBledne.Contains(wiersz.NrEwid + "/" + wiersz.NrUmowy)) continue;
                    KPWyplatySkladniki wKPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersz);
                    //pobierz składnik o danym kodzie
                    var skladnik = XSlSkPl.DajObiekt(wKPWyplatySkladniki.kodSkPl);

                    var nrEwid = wKPWyplatySkladniki.nrEwid.Value;
                    var typUmowy = wKPWyplatySkladniki.typUmowy.Value;
                    var numerUmowy = wKPWyplatySkladniki.nrUmowy;
                    DateTime dataKoniec = new DateTime(par_rok, par_miesiac, 1);
                    dataKoniec = dataKoniec.AddMonths(1);
                    // Cost data comes from the cost-rate record found up to the last day of the
                    // month. With no such record, indeksK falls back to 0.
                    KPKUPiCStKosz kupStopaKoszt = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(nrEwid, typUmowy, numerUmowy, dataKoniec.AddDays(-1));
                    XIndeksKosztow indKosztow = null;
                    if (kupStopaKoszt != null)
                        indKosztow = XIndeksKosztow.DajObiekt(kupStopaKoszt.syZak, kupStopaKoszt.syStan, kupStopaKoszt.kontoKosztow, kupStopaKoszt.syZlec);
                    // A blank currency from the file is replaced with the component's dictionary
                    // currency.
                    if (string.IsNullOrEmpty(wKPWyplatySkladniki.syWaluty))
                        wKPWyplatySkladniki.syWaluty = skladnik.syWaluty;
                    wKPWyplatySkladniki.rokNalezny = wKPWyplatySkladniki.rokObrach;
                    wKPWyplatySkladniki.mcNalezny = wKPWyplatySkladniki.mcObrach;
                    wKPWyplatySkladniki.pochodzenieEtap = "0";
                    wKPWyplatySkladniki.nrUmowyWyplaty = wKPWyplatySkladniki.nrUmowy;
                    if (indKosztow != null)
                        wKPWyplatySkladniki.indeksK = indKosztow.indeksK;
                    else
                        wKPWyplatySkladniki.indeksK = 0;
                    wKPWyplatySkladniki.opisPzycji = "";
                    wKPWyplatySkladniki.kwartalNalezny = 0;
                    // Rates and computed values are reset to zero before KPLPOblicz_WyplatyWaluty
                    // fills them from the currency and list header.
                    wKPWyplatySkladniki.kursDoWalutyBilansowej = 0.0m;
                    wKPWyplatySkladniki.kursDoWalutyLP = 0.0m;
                    wKPWyplatySkladniki.wartoscBilansowa = 0;
                    wKPWyplatySkladniki.wartoscWalutyLP = 0;
                    wKPWyplatySkladniki.kolejnoscObliczania = 0;
                    wKPWyplatySkladniki.kolejnoscPotracania = 0;
                    wKPWyplatySkladniki.iloscDniPracy = 0;
                    wKPWyplatySkladniki.dniRobAbsencji = 0.0m;
                    wKPWyplatySkladniki.godzRobAbsencji = 0.0m;

                    //Teraz obliczę wszystkie wartości
                    KPLPOblicz_WyplatyWaluty(wKPWyplatySkladniki.syWaluty, wKPWyplatySkladniki, par_wyplatyRejestr);
                    //1. Wpierw sprawdź, czy ten składnik istnieje jeżeli istnieje to go nadpisz
                    if (KPWyplatySkladniki.CzyIstnieje(wKPWyplatySkladniki.okresO.Value,
                        wKPWyplatySkladniki.rejestrLP.Value, wKPWyplatySkladniki.rokObrach.Value,
                        wKPWyplatySkladniki.mcObrach.Value, wKPWyplatySkladniki.nrListy.Value,
                        wKPWyplatySkladniki.nrEwid.Value, wKPWyplatySkladniki.nrUmowy, wKPWyplatySkladniki.kodSkPl))
                    {
                        KPWyplatySkladniki istniejacyWiersz = KPWyplatySkladniki.DajObiekt(
                            wKPWyplatySkladniki.okresO.Value, wKPWyplatySkladniki.rejestrLP.Value,
                            wKPWyplatySkladniki.rokObrach.Value, wKPWyplatySkladniki.mcObrach.Value,
                            wKPWyplatySkladniki.nrListy.Value, wKPWyplatySkladniki.nrEwid.Value,
                            wKPWyplatySkladniki.nrUmowy, wKPWyplatySkladniki.kodSkPl);
                        // Taking the existing position id makes Modyfikuj update that record in
                        // place.
                        wKPWyplatySkladniki.idPozycjiLP = istniejacyWiersz.idPozycjiLP;
                        wKPWyplatySkladniki.Modyfikuj();
                    }
                    else
                    {
                        wKPWyplatySkladniki.DopiszAutoLP();
                    }
                    // Cancellation is checked after each component is written. Rows written up to
                    // that point belong to the open transaction.
                    raporter.SprawdzAnulujEx();
                }

                // Commit is requested for the point where the using block disposes the
                // transaction.
                trans.ZatwierdzPrzyDispose();
            }
            raporter.RaportKoniecPracy();
        }
        /// <summary>
        /// Deletes every component of one person's payroll entry, matched on period, register,
        /// year, month, registration number, list, contract type and payout contract number, within
        /// a single transaction.
        /// </summary>
        public void KPWyplatyUsunWszystkieSkl(KPWyplatyOsoby listaPlacOsoby)
        {
            using (var trans = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                var tabela = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyTypUmowyNrUmowu(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value, listaPlacOsoby.nrEwid.Value, listaPlacOsoby.nrListy.Value, listaPlacOsoby.typUmowy.Value, listaPlacOsoby.nrUmowyWyplaty);
                foreach (DataRow wiersz in tabela.Rows)
                {
                    KPWyplatySkladniki wKPWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersz);
                    // Each row is converted to a domain object and deleted through
                    // KPWyplatyUsunSkl, one at a time.
                    this.KPWyplatyUsunSkl(wKPWyplatySkladniki);
                }

                trans.ZatwierdzPrzyDispose();
            }
        }
    }
}
