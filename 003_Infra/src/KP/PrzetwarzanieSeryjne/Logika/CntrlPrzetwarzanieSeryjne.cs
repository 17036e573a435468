/*
 * Selects and batch-prints employee contract and seniority documents for a period, and supports
 * bulk acceptance of generated documents. Query methods build typed DataSets in one of two ways:
 * from the data-access service, merging several contract types when both are requested, or, for
 * seniority, by computing milestone dates from employment contracts and seniority tables. Each
 * batch print method walks the rows of such a DataSet and either creates a new document or prints
 * an existing one through the shared document controller. It reports progress to an optional
 * reporter and stops early when that reporter signals cancellation. All methods share the
 * permissions, data-access service and document controller fixed in the constructors.
 */
using System;
using System.Collections.Generic;
using Infra.KP.PrzetwarzanieSeryjne.DostepDoDanych;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Model;
using Infra.KP.Kadry.KPDOKPRAC;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.Standardy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.Dziedzinowa;
using System.Data.SqlClient;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;
using ObInfDOK;
using Infra.Typy.Wyjatki;
using Infra.Bezpieczenstwo;
using Infra.Typy;

namespace Infra.KP.PrzetwarzanieSeryjne.Logika
{
    /// <summary>
    /// Konterler  ogólny ds. przetwarzania seryjnego
    /// </summary>
    public class CntrlPrzetwarzanieSeryjne
    {
        /// <summary>
        /// Permission context. Its login is stamped onto saved parameters, and it is passed to the
        /// employment controller built for seniority queries.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// Data-access service behind the DataSet queries, the dictionary lookup and the global
        /// parameter reads and writes.
        /// </summary>
        private IPrzetwarzanieSeryjneDane bazaDanych = null;
        /// <summary>
        /// Document controller that creates, prints, previews and accepts employee documents for
        /// the batch operations.
        /// </summary>
        private ICntrlKPDOKPRAC cntrlKPDokPrac = null;


        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        /// <param name="upr">Informacje o uprawnieniach użytkownika</param>
        public CntrlPrzetwarzanieSeryjne(Uprawnienia upr)
        {
            // Default wiring: the data-access service gets the database access taken from upr, and
            // the document controller is built from upr itself.
            this.upr = upr;
            bazaDanych = new PrzetwarzanieSeryjneDane(upr.DajDostepBd());
            cntrlKPDokPrac = new CntrlKPDOKPRAC(upr);
        }

        /// <summary>
        /// Konstruktor, podstawienie usług innych modułów (w celu wystwiania usług dla startu faksów itp.)
        /// </summary>
        /// <param name="upr">Informacje o uprawnieniach</param>
        /// <param name="bazaDanych">Usługi do przetwarzania seryjnego</param>
        /// <param name="cntrlKPDokPrac"></param>
        public CntrlPrzetwarzanieSeryjne(Uprawnienia upr, IPrzetwarzanieSeryjneDane bazaDanych, ICntrlKPDOKPRAC cntrlKPDokPrac)
        {
            // Alternative wiring: the caller supplies both services, so no database access is
            // obtained here and the fields are stored as passed.
            this.upr = upr;
            this.bazaDanych = bazaDanych;
            this.cntrlKPDokPrac = cntrlKPDokPrac;
        }

        /// <summary>
        /// Pobiera tabelę danych wypełnionych na podstawie parametrów wyszukiwania
        /// - nowe umowy
        /// - nie ma już jeszcze umów w module KADRY
        /// </summary>
        /// <param name="parametry"></param>
        /// <returns></returns>
        public DSNowyDokumentUmowy DajNoweDokumentyUmowyDoDruku(ParametryWydrukuUmowy parametry)
        {
            // Contract-end documents are not produced as new documents here. Null is returned, and
            // the two-argument print overload turns that into an empty DataSet.
            if (parametry.TypDokumentu == TypZmianyHistoriaPracyEnum.ZakonczenieUmowy)
                return null;

            DSNowyDokumentUmowy ret;
            // Oba queries the NPK, UD and TCH types one by one, with the same document type and
            // period, and merges the results into the first; UoP is not among them.
            if (parametry.TypUmowy == TypUmowyEnum.Oba)
            {
                ret = bazaDanych.DajDSNowyDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.NPK), parametry.OkresOd, parametry.OkresDo);

                ret.Merge(bazaDanych.DajDSNowyDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.UD), parametry.OkresOd, parametry.OkresDo));

                ret.Merge(bazaDanych.DajDSNowyDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.TCH), parametry.OkresOd, parametry.OkresDo));
            }
            else
            {
                // A single contract type is passed through as its code.
                ret = bazaDanych.DajDSNowyDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(parametry.TypUmowy), parametry.OkresOd, parametry.OkresDo);
            }
            return ret;
        }

        /// <summary>
        /// Pobiera tabelę danych wypełnionych na podstawie parametrów wyszukiwania - nowe dokumenty stażu
        /// </summary>
        /// <param name="parametry"></param>
        /// <returns></returns>
        public DSNowyDokumentStaz DajNoweDokumentyDoDrukuStaz(ParametryWydrukuUmowyStaz parametry)
        {
            // Rows are computed here rather than read: each row is one seniority milestone that
            // falls inside the requested period.
            DSNowyDokumentStaz ret = new DSNowyDokumentStaz();
            PrzedzialCzasu przedzial = new PrzedzialCzasu(parametry.OkresOd, parametry.OkresDo);
            // Cache of seniority tables keyed by table number, so each table is loaded once per
            // call even when many contracts share it. The seniority kind is fixed for the whole
            // call, so the number alone is enough as a key.
            Dictionary<int, DSKPStazWymiary> wymiaryTabel = new Dictionary<int, DSKPStazWymiary>();
            ICntrlZatrudnienie cntrlZatrudnienie = new CntrlZatrudnienie(upr);
            // Only employment contracts (UoP) matching the period and the PodstDodat setting are
            // considered.
            KrotkieDaneUmowy[] umowy = cntrlZatrudnienie.DajWykazUmowKrotkieDane(
                przedzial, parametry.PodstDodat, TypUmowyEnum.UoP);

            foreach (KrotkieDaneUmowy u in umowy)
            {
                // Effective end of the contract: the actual termination date wins over the planned
                // end date. An open-ended contract gets DateTime.MaxValue, so its end never cuts a
                // milestone off.
                DateTime dataKoncaUmowy = u.DataZakoncz ?? u.DataUmowyDo ?? DateTime.MaxValue;
                KPUPStaz[] stosunki = KPUPStaz.DajStazeDlaUmowy(u.NrEwid, u.TypUmowy, u.NrUmowy);
                foreach (KPUPStaz stosunek in stosunki)
                {
                    // Only seniority records of the requested kind count. RodzajStazu has to be
                    // set, since its Value is read here and when loading the table below.
                    if (stosunek.rodzStazu == parametry.RodzajStazu.Value)
                    {
                        // Milestones are counted from the record's continuity start date.
                        DateTime poczatekStazu = stosunek.dataCiagl;
                        int numerTablicy = stosunek.nrTablicySt;

                        DSKPStazWymiary wymiar;
                        if (!wymiaryTabel.TryGetValue(numerTablicy, out wymiar))
                        {
                            wymiar = new DSKPStazWymiary();
                            KPStazTWymiary.DajWymiaryDlaStazuTabeli((int)parametry.RodzajStazu.Value, numerTablicy, wymiar);
                            wymiaryTabel.Add(numerTablicy, wymiar);
                        }

                        // Each table row is one threshold together with its entitlement (Wymiar).
                        foreach (DSKPStazWymiary.KPStazTWymiaryRow wiersz in wymiar.KPStazTWymiary)
                        {
                            // StazMin packs years and months as years.months: the integer part is
                            // years and the two decimal digits are months. For 5.06, lata = 5 and
                            // miesiace = (0.06 * 100) = 6, so the milestone is the start date plus
                            // 5 years and then 6 months.
                            int lata = (int)wiersz.StazMin;
                            int miesiace = (int)((wiersz.StazMin - lata) * 100);
                            DateTime kiedyStaz = poczatekStazu.AddYears(lata).AddMonths(miesiace);
                            // A milestone is reported only if it falls in the requested period and
                            // not after the contract's effective end. A contract terminated before
                            // the milestone yields no row for it.
                            if (przedzial.Zawiera(kiedyStaz) && kiedyStaz <= dataKoncaUmowy)
                            {
                                // The row stores the contract key, the milestone date, the raw
                                // threshold and its entitlement. The milestone date later becomes
                                // the change date of the created document.
                                ret.KPUPStaz.AddKPUPStazRow(u.NrEwid, u.TypUmowy.ToString(), u.NrUmowy, kiedyStaz, wiersz.StazMin, wiersz.Wymiar);
                            }
                        }
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// Pobiera tabelę danych wypełnionych na podstawie parametrów wyszukiwania
        /// - istniejące już dokumenty (które mają już typy umów)
        /// </summary>
        /// <param name="parametry"></param>
        /// <returns></returns>
        public DSDokumentUmowy DajDokumentyDoDruku(ParametryWydrukuUmowy parametry)
        {
            // Only the Zaakceptowane print option requests accepted documents; every other option
            // passes false.
            bool zaakceptowane = (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.Zaakceptowane);
            DSDokumentUmowy ret;
            // Same fan-out as for new documents: NPK, UD and TCH are queried separately and
            // merged. Unlike DajNoweDokumentyUmowyDoDruku, there is no early return for
            // contract-end documents.
            if (parametry.TypUmowy == TypUmowyEnum.Oba)
            {
                ret = bazaDanych.DajDSDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.NPK),
                    parametry.OkresOd, parametry.OkresDo,
                    zaakceptowane);

                ret.Merge(bazaDanych.DajDSDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.UD),
                    parametry.OkresOd, parametry.OkresDo,
                    zaakceptowane));

                ret.Merge(bazaDanych.DajDSDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(TypUmowyEnum.TCH),
                    parametry.OkresOd, parametry.OkresDo,
                    zaakceptowane));
            }
            else
            {
                ret = bazaDanych.DajDSDokumentUmowy(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    KPEnumRozszerzenia.DajKod(parametry.TypUmowy),
                    parametry.OkresOd, parametry.OkresDo,
                    zaakceptowane);
            }
            return ret;
        }

        /// <summary>
        /// Pobiera tabelę danych wypełnionych na podstawie parametrów wyszukiwania
        /// - istniejące już dokumenty (które mają już typy umów)
        /// </summary>
        /// <param name="parametry"></param>
        /// <returns></returns>
        public DSDokumentStazu DajDokumentyDoDrukuStaz(ParametryWydrukuUmowyStaz parametry)
        {
            // Same acceptance flag rule as for contract documents.
            bool zaakceptowane = (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.Zaakceptowane);
            // Existing seniority documents come straight from the data-access service, filtered by
            // PodstDodat code, seniority kind, period and acceptance flag.
            DSDokumentStazu ret = bazaDanych.DajDSDokumentStazu(
                KPEnumRozszerzenia.DajKod(parametry.PodstDodat), parametry.RodzajStazu.Value,
                parametry.OkresOd, parametry.OkresDo,
                zaakceptowane);

            return ret;
        }

        /// <summary>
        /// Drukuje seryjnie umowy tworząc nowe dokumenty
        /// </summary>
        /// <param name="parametry">Parametry wyszukiwania umów</param>
        /// <param name="reporter">Raportowanie postępu</param>
        public void DrukujSeryjnieUmowyNoweDokumenty(ParametryWydrukuUmowy parametry, IRaportPostepu reporter)
        {
            // A null result, returned for contract-end documents, is replaced with an empty
            // DataSet. The loop then runs zero times while the reporter still gets its start and
            // end calls.
            DrukujSeryjnieUmowyNoweDokumenty(parametry, reporter, DajNoweDokumentyUmowyDoDruku(parametry) ?? new DSNowyDokumentUmowy());
        }

        /// <summary>
        /// Drukuje seryjnie umowy tworząc nowe dokumenty
        /// </summary>
        /// <param name="parametry">Parametry wyszukiwania umów</param>
        /// <param name="reporter">Raportowanie postępu</param>
        /// <param name="ds">Dokumenty umów</param>
        public void DrukujSeryjnieUmowyNoweDokumenty(ParametryWydrukuUmowy parametry, IRaportPostepu reporter, DSNowyDokumentUmowy ds)
        {
            // The reporter is optional. When it is given, it receives the total row count up front
            // and one step per processed row.
            if (reporter != null)
            {
                reporter.RaportPoczatekPracy(ds.KPKHP.Count);
            }
            foreach (DSNowyDokumentUmowy.KPKHPRow wiersz in ds.KPKHP)
            {
                // Cancellation is checked before each row. Documents already created stay created,
                // and the end report below still runs after the break.
                if (reporter != null && reporter.CzyAnulowano())
                {
                    break;
                }

                // A template symbol stored on the row overrides the template chosen in the
                // parameters; an empty or null symbol falls back to WzorDokumentu.
                string szablon = parametry.WzorDokumentu;
                if (!string.IsNullOrEmpty(wiersz.KPZDokUSymbolDok))
                {
                    szablon = wiersz.KPZDokUSymbolDok;
                }

                // The document is created for the row's contract, change type and change date,
                // using the journal symbol and printer from the parameters.
                cntrlKPDokPrac.TworzNowyDokument(
                    wiersz.NrEwid, wiersz.TypUmowy, wiersz.NrUmowy, wiersz.TypZmiany, wiersz.DataZmiany,
                    XKPConst.SymbolXNagObEw, szablon, parametry.SymbolDziennika,
                    true, false, true, parametry.WybranaDrukarka, null);

                if (reporter != null)
                {
                    reporter.RaportPostep(1);
                }
            }
            if (reporter != null)
            {
                reporter.RaportKoniecPracy();
            }
        }

        /// <summary>
        /// Drukuje istniejące umowy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="reporter"></param>
        public void DrukujSeryjnieUmowyIstniejaceDokumenty(ParametryWydrukuUmowy parametry, IRaportPostepu reporter)
        {
            // Queries the existing documents for the parameters and prints them with the overload
            // below.
            DrukujSeryjnieUmowyIstniejaceDokumenty(parametry, reporter, DajDokumentyDoDruku(parametry));
        }

        /// <summary>
        /// Drukuje istniejące umowy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="reporter"></param>
        /// <param name="ds">Dokumenty do druku</param>
        public void DrukujSeryjnieUmowyIstniejaceDokumenty(ParametryWydrukuUmowy parametry, IRaportPostepu reporter, DSDokumentUmowy ds)
        {
            // Same optional-reporter and cancellation pattern as the new-document loop: start with
            // the row count, one step per row, end report even after a break.
            if (reporter != null)
            {
                reporter.RaportPoczatekPracy(ds.KPKHP.Count);
            }
            foreach (DSDokumentUmowy.KPKHPRow wiersz in ds.KPKHP)
            {
                if (reporter != null && reporter.CzyAnulowano())
                {
                    break;
                }
                // Each existing document is printed by its type and name from the row. The
                // category is derived from the row's contract type: UoP maps to NKPDOK, anything
                // else to NKCDOK.
                cntrlKPDokPrac.DrukujDokument(
                    wiersz.KPDokPracTypDok,
                    DajKategorie(wiersz.TypUmowy),
                    wiersz.KPDokPracNazwaDok,
                    parametry.WybranaDrukarka);

                if (reporter != null)
                {
                    reporter.RaportPostep(1);
                }
            }

            if (reporter != null)
            {
                reporter.RaportKoniecPracy();
            }
        }

        /// <summary>
        /// Drukuje seryjnie umowy tworząc nowe dokumenty
        /// </summary>
        /// <param name="parametry">Parametry wyszukiwania umów</param>
        /// <param name="reporter">Raportowanie postępu</param>
        public void DrukujSeryjnieStazNoweDokumenty(ParametryWydrukuUmowyStaz parametry, IRaportPostepu reporter)
        {
            // Milestones are computed first by DajNoweDokumentyDoDrukuStaz, and each one then
            // becomes a new document.
            DrukujSeryjnieStazNoweDokumenty(parametry, reporter, DajNoweDokumentyDoDrukuStaz(parametry));
        }

        /// <summary>
        /// Drukuje seryjnie umowy tworząc nowe dokumenty
        /// </summary>
        /// <param name="parametry">Parametry wyszukiwania umów</param>
        /// <param name="reporter">Raportowanie postępu</param>
        /// <param name="ds">Dokumenty umów</param>
        public void DrukujSeryjnieStazNoweDokumenty(ParametryWydrukuUmowyStaz parametry, IRaportPostepu reporter, DSNowyDokumentStaz ds)
        {
            // Progress and cancellation follow the same pattern as the contract loops, counted
            // over milestone rows.
            if (reporter != null)
            {
                reporter.RaportPoczatekPracy(ds.KPUPStaz.Count);
            }
            foreach (DSNowyDokumentStaz.KPUPStazRow wiersz in ds.KPUPStaz)
            {
                if (reporter != null && reporter.CzyAnulowano())
                {
                    break;
                }

                // Unlike contract documents, the document type and template come from the
                // parameters for every row, with no per-row template override. The change date is
                // the computed milestone date.
                cntrlKPDokPrac.TworzNowyDokument(
                    wiersz.NrEwid, wiersz.TypUmowy, wiersz.NrUmowy, KPEnumRozszerzenia.DajKod(parametry.TypDokumentu), wiersz.DataZmianyStaz,
                    XKPConst.SymbolXNagObEw, parametry.WzorDokumentu, parametry.SymbolDziennika,
                    true, false, true, parametry.WybranaDrukarka, null);

                if (reporter != null)
                {
                    reporter.RaportPostep(1);
                }
            }
            if (reporter != null)
            {
                reporter.RaportKoniecPracy();
            }
        }


        /// <summary>
        /// Drukuje istniejące umowy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="reporter"></param>
        public void DrukujSeryjnieStazIstniejaceDokumenty(ParametryWydrukuUmowyStaz parametry, IRaportPostepu reporter)
        {
            // Queries the existing seniority documents for the parameters and prints them with the
            // overload below.
            DrukujSeryjnieStazIstniejaceDokumenty(parametry, reporter, DajDokumentyDoDrukuStaz(parametry));
        }

        /// <summary>
        /// Drukuje istniejące umowy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="reporter"></param>
        /// <param name="ds">Dokumenty do druku</param>
        public void DrukujSeryjnieStazIstniejaceDokumenty(ParametryWydrukuUmowyStaz parametry, IRaportPostepu reporter, DSDokumentStazu ds)
        {
            // Progress and cancellation follow the same pattern as the other batch loops.
            if (reporter != null)
            {
                reporter.RaportPoczatekPracy(ds.KPDokPrac.Count);
            }
            foreach (DSDokumentStazu.KPDokPracRow wiersz in ds.KPDokPrac)
            {
                if (reporter != null && reporter.CzyAnulowano())
                {
                    break;
                }
                // The document type code comes from the parameters rather than the row; only the
                // name and contract type vary per row.
                cntrlKPDokPrac.DrukujDokument(
                    KPEnumRozszerzenia.DajKod(parametry.TypDokumentu),
                    DajKategorie(wiersz.TypUmowy),
                    wiersz.NazwaDok,
                    parametry.WybranaDrukarka);

                if (reporter != null)
                {
                    reporter.RaportPostep(1);
                }
            }

            if (reporter != null)
            {
                reporter.RaportKoniecPracy();
            }
        }

        /// <summary>
        /// Zwraca symbol dziennika
        /// </summary>
        /// <returns></returns>
        public string DajSymbolDziennika()
        {
            // Reads the journal symbol from the same global parameter key that
            // ZapiszSymbolDziennika writes.
            return bazaDanych.DajParametrKP(XKPConst.KPParGlobSyParamSymbolDziennika);
        }

        /// <summary>
        /// Zapisuje symbol dziennika
        /// </summary>
        /// <param name="symbolDziennika"></param>
        public void ZapiszSymbolDziennika(string symbolDziennika)
        {
            // The parameter record is rebuilt in full on every save. It holds a fixed period, key,
            // type 'C', the descriptions and group, the new value, the current user's login and
            // the current local time.
            KPParGlob parametr = new KPParGlob(
                XKPConst.KPParGlobOkresO,
                XKPConst.KPParGlobSyParamSymbolDziennika,
                'C',
                "Symbol dzi. pism działu KADR",
                XKPConst.KPParGlobSyGrupyDokumenty,
                "Dokumenty działu KADR",
                symbolDziennika,
                string.Empty,
                string.Empty,
                string.Empty,
                true,
                upr.Login,
                DateTime.Now);
            bazaDanych.ZapiszParametrKP(parametr);
        }



        /// <summary>
        /// Zwraca wzory dokumentów
        /// </summary>
        /// <param name="okresO"></param>
        /// <param name="kategoria"></param>
        /// <param name="typZmiany"></param>
        /// <param name="dsWzorce"></param>
        public void DajWzorceDokumentow(int okresO, string kategoria, Infra.XInfra.XKP.StrukturyDanychKP.TypZmianyHistoriaPracyEnum typZmiany, DSWzorce dsWzorce)
        {
            // The document database connection string is read from global parameters for the given
            // period.
            string infraDOK = bazaDanych.DajParametrGlob(okresO, XKPConst.XParGlobSyParamConnStrInfraDOK);
            // A missing or empty connection string stops the call with BrakParametruException
            // before any environment setup.
            if (string.IsNullOrEmpty(infraDOK))
            {
                throw new BrakParametruException("Brak parametru " + XKPConst.XParGlobSyParamConnStrInfraDOK + " definiującego połączenie z bazą dokumentów.");
            }
            // The document environment is set up with that connection and the application's
            // startup folder before templates are queried, so this call has to come first.
            Start.UstawSrodowisko(infraDOK, Application.StartupPath);
            // The NKCDOK category encodes the change type with DajKodNKCDOK; every other category
            // uses the ordinary DajKod code.
            if (kategoria == "NKCDOK")
            {
                Wzorce.DajWszystkoKategoriaTyp(dsWzorce, kategoria, Infra.XInfra.XKP.StrukturyDanychKP.KPEnumRozszerzenia.DajKodNKCDOK(typZmiany));
            }
            else
            {
                Wzorce.DajWszystkoKategoriaTyp(dsWzorce, kategoria, Infra.XInfra.XKP.StrukturyDanychKP.KPEnumRozszerzenia.DajKod(typZmiany));
            }
        }

        /// <summary>
        /// Zwraca tabele danych z dokumentami umów do akceptacji na podstawie parametrów wyszukiwania
        /// </summary>
        /// <param name="parametry">Parametry wyszukiwania</param>
        /// <returns>Dokumenty umów do akceptacji</returns>
        public DSAkceptacjaDokumentow DajDokumentyDoAkceptacji(ParametryAkceptacjaDokumentow parametry)
        {
            // Acceptance candidates are filtered by contract type code, organisational unit and
            // date range.
            return bazaDanych.DajDSAkceptacjaDokumentow(
                KPEnumRozszerzenia.DajKod(parametry.TypUmowy),
                parametry.Komorka, parametry.DataOd, parametry.DataDo);
        }

        /// <summary>
        /// Gromadnie akceptuje zaznaczone dokumenty
        /// </summary>
        /// <param name="ds">Dokumenty do akceptacji</param>
        public void ZaakceptujDokumenty(DSAkceptacjaDokumentow ds)
        {
            // Only rows whose BlokadaEdycji flag is true are converted back into document objects
            // and accepted; other rows are left untouched.
            foreach (DSAkceptacjaDokumentow.KPDokPracRow wiersz in ds.KPDokPrac)
            {
                if (wiersz.BlokadaEdycji)
                {
                    KPDokPrac dokPrac = KPDokPrac.DataRow2KPDokPrac(wiersz);
                    cntrlKPDokPrac.Akceptacja(dokPrac);
                }
            }
        }

        /// <summary>
        /// Zwraca wszystkie komórki aktywne organizacyjne
        /// </summary>
        /// <returns></returns>
        public KPSlKOrg[] DajKomorkiDoAkceptacji()
        {
            // Units come from the organisational dictionary identified by SymbolSlKOrg.
            return bazaDanych.DajKomorkiOrganizacyjne(XKPConst.SymbolSlKOrg);
        }

        /// <summary>
        /// Wyświetla podgląd dokumentu
        /// </summary>
        /// <param name="dokPrac">Dokument pracy</param>
        /// <param name="oknoRodzica">Okno rodzica</param>
        public void PokazPogladDokumentu(Infra.KP.Dziedzinowa.KPDokPrac dokPrac, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Delegates the preview to the document controller, passing the parent window along.
            cntrlKPDokPrac.Podglad(dokPrac, oknoRodzica);
        }


        /// <summary>
        /// Zwraca kategorię na podstawie typu umowy
        /// </summary>
        /// <param name="typUmowy"></param>
        /// <returns></returns>
        public string DajKategorie(TypUmowyEnum typUmowy)
        {
            // Converts the enum to its code and reuses the string overload, so both forms map the
            // same way.
            return DajKategorie(KPEnumRozszerzenia.DajKod(typUmowy));
        }

        /// <summary>
        /// Zwraca kategorię na podstawie typu umowy
        /// </summary>
        /// <param name="typUmowy"></param>
        /// <returns></returns>
        public string DajKategorie(string typUmowy)
        {
            // Only the UoP code maps to the NKPDOK category. Every other value, including null or
            // an unknown code, maps to NKCDOK.
            if (typUmowy == KPEnumRozszerzenia.DajKod(TypUmowyEnum.UoP))
            {
                return XKPConst.KPDokPracKategoriaNKPDOK;
            }
            else
            {
                return XKPConst.KPDokPracKategoriaNKCDOK;
            }
        }
    }
}
