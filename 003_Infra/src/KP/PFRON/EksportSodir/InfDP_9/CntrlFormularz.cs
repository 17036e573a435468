/*
 * Builds the INFDP9 forms for one reporting month and returns each one as serialized XML together
 * with a file name, an XSD validator and its kwDofWyplata amount. Eksportuj first calls
 * NaliczRobWyplaty to fill an in-memory DSRobWyplaty table. That table has one row per employee,
 * disability code and payment month, holding the employee's share of the month weighted by working
 * time and the summed gross pay and ZUS contributions. Each row then becomes one wniosek, and its
 * disability slots, fixed amount, cost limit and payout are all derived from that row.
 * WyliczEfektZachety and DajDateCiaglosciUmowy supply per-contract employment data. The format and
 * parse helpers use Polish culture, so numbers written into a form can be read back for later
 * calculations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Dynamic;
using System.Globalization;

using Infra.Bezpieczenstwo;
using Infra.Xml;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Statystyki;
using Infra.KP.XSDSchematy.PFRON.Sodir;
using Infra.XInfra.Wspolne;

using Infra.Konwersje;
using Infra.Obliczenia;
using Infra.XInfra;
using Infra.Typy;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Statystyki.Dziedzinowa;

namespace Infra.KP.PFRON.EksportSodir.InfDP_9
{
    /// <summary>
    /// Speninia przygotowanie wszystkich wniosków do plików xml tworzoncych na podstawie INFDP9
    /// </summary>
    public class CntrlFormularz
    {
        #region Pola prywatne i zmienne statyczne

        /// <summary>
        /// Poświadczenia z uprawnieniami 
        /// </summary>
        private Uprawnienia upr;

        /// <summary>
        /// Key under which each form's kwDofWyplata value, parsed back to a decimal, is passed to
        /// FormularzOgolny next to the XML.
        /// </summary>
        public const string KluczWartosciKWDOF = "KWDOF";

        #endregion

        #region Konstruktory
        /// <summary>
        /// Utworzenie nowej instancji klasy
        /// </summary>
        /// <param name="upr">Poświadczenia z uprawnieniami</param>
        public CntrlFormularz(Uprawnienia upr)
        {
            // These credentials are passed to every controller this class creates (absences,
            // employment, statistics).
            this.upr = upr;
        }
        #endregion

        #region Metody publiczne

        /// <summary>
        /// Zwraca listę wniosków INFDP9, wszystkie wnioski w okresie, dla wszystkich osób uprawnionych
        /// </summary>
        /// <param name="rokMiesiac"></param>
        /// <param name="kluczBrutto">Klucz brutto (musi zawierać wszystkie potrzebne rodzaje płac, ale cała paczka nie musi się mieścić w tabeli KPWyplatySkladniki)</param>
        /// <param name="kluczSkladki">Klucz sładek</param>
        /// <param name="czyZPCHR">Znacznik czy pracodawca jest zakładem pracy chronionej</param>
        /// <param name="data">Data do której uwzględniać niepełnosprawnych</param>
        /// <param name="czy1raz"></param>
        /// <returns></returns>
        public IFormularz[] Eksportuj(RokMiesiac rokMiesiac, string kluczBrutto, string kluczSkladki, bool czyZPCHR, DateTime data, bool czy1raz)
        {
            // Both keys are needed later to sum pay components, so an empty key is rejected before
            // any data is loaded.
            if (string.IsNullOrEmpty(kluczBrutto)) throw new ArgumentNullException("kluczBrutto");
            if (string.IsNullOrEmpty(kluczSkladki)) throw new ArgumentNullException("kluczSkladki");

            // The employer's PFRON number comes from a module parameter and is copied into every
            // form; a blank value stops the export.
            string nrPFRON = KPParGlob.DajWartosc("SOD_NrPFRON");
            if (string.IsNullOrWhiteSpace(nrPFRON))
            {
                throw new InvalidOperationException("Brak zdefiniowanego numeru PFRON w parametrach modułu kadry-płace (kod parametru: SOD_NrPFRON)");
            }

            var cntrlZatrud = new CntrlZatrudnienie(upr);

            // Loads the disability records valid at any point in the month as a KPKOPInwal array;
            // NaliczRobWyplaty joins payroll people against this array by NrEwid.
            var kopInwal = Infra.Bazy.Narzedzia.DataTable2Obiekt<KPKOPInwal>(KPKOPInwal.DajWszystkoWazneWOkresie(rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca, new System.Data.DataSet()), KPKOPInwal.DataRow2KPKOPInwal);
            var dsRob = new DSRobWyplaty();

            // After this call, dsRob holds only rows whose gross pay plus contributions is
            // nonzero; each remaining row yields exactly one form below.
            NaliczRobWyplaty(rokMiesiac, kluczBrutto, kluczSkladki, data, kopInwal, dsRob);

            List<wniosek> formularze = new List<wniosek>();

            SlownikMiastGminPowWoj slownikMiast = new SlownikMiastGminPowWoj();
            var czyOsobyCPS = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");

            foreach (var wRow in dsRob.RobWyplaty)
            {
                string okres = DajJakoOkresSprawozdawczy(rokMiesiac);

                //Konstruujemy wniosek
                wniosek w;
                // The form is added before it is filled, so formularze.Count already gives its
                // 1-based sequence number when nrKolejny is set.
                formularze.Add(w = new wniosek());

                // The header values set from here down to the signature are the same for every
                // form; only okresSprawozdawczy depends on the export month.
                w.idWnioskuGlownego = "";
                w.pytanie = new pytanie();
                w.pytanie.kanal = "3";
                w.pytanie.login = "";
                w.pytanie.bilet = "";
                w.pytanie.parametry = new Parametry();
                w.pytanie.parametry.dokument = new Dokument();
                w.pytanie.parametry.dokument.czyOdrzucic = "N";
                w.pytanie.parametry.dokument.czyZmienicStan = "T";
                w.pytanie.parametry.dokument.idStanu = "0";
                w.pytanie.parametry.dokument.idTypu = "5";
                w.pytanie.parametry.dokument.okresSprawozdawczy = okres;
                w.pytanie.parametry.dokument.sposobWymiany = "E";
                w.pytanie.parametry.dokument.wersjaTypu = "9";
                w.pytanie.parametry.dokument.idPracodawcy = "";
                w.pytanie.parametry.dokument.idOddzialu = "";
                w.pytanie.parametry.dokument.idDokumentuTemp = "";
                w.pytanie.parametry.dokument.idDokumentuGlownegoTemp = "";
                w.pytanie.parametry.dokument.podpisy = new Podpisy();
                w.pytanie.parametry.dokument.podpisy.podpis = new Podpis();
                w.pytanie.parametry.dokument.podpisy.podpis.podpis = "";

                // Personal data and the latest identity document of type DO are looked up by the
                // row's NrEwid.
                XKOP kop = XKOP.DajObiekt("XKP", wRow.NrEwid);
                XKOPDokId kopDok = XKOPDokId.DajObiektOstatni(wRow.NrEwid, "XKP", "DO");

                var kopInw = kopInwal.Where(i => i.nrEwid == wRow.NrEwid && i.stopNiepelnospr == wRow.KodInwal).First();

                Tresc t = new Tresc();
                w.pytanie.parametry.dokument.tresc = t;
                t.daneInformacji = new DaneInformacji();
                t.daneInformacji.nrKolejny = formularze.Count.ToString();
                t.daneInformacji.nrPfron = nrPFRON;
                t.daneInformacji.okresSprawozdawczy = okres;
                t.daneInformacji.rodzajInformacji = "Z";
                // The report period is the export month, while this field carries the row's
                // payment month, which NaliczRobWyplaty takes from the payroll register's payment
                // date.
                t.daneInformacji.okresSprawozdawczyWynagrodzenie = DajJakoOkresSprawozdawczy(new RokMiesiac(wRow.RokWyplaty, wRow.McWyplaty));
                t.metrykaPracownika = new MetrykaPracownika();
                t.metrykaPracownika.daneEwidencyjne = new DaneEwidencyjnePracownika();
                t.metrykaPracownika.daneEwidencyjne.imie1 = kop.imie1.Trim();
                t.metrykaPracownika.daneEwidencyjne.imie2 = kop.imie2.Trim();
                t.metrykaPracownika.daneEwidencyjne.nazwisko = kop.nazwisko.Trim();
                t.metrykaPracownika.daneEwidencyjne.nip = Strings.DajNumerNIP(kop.nIP);
                // Spaces are stripped from the document number; an employee with no document, or a
                // document with no number, gets an empty string.
                t.metrykaPracownika.daneEwidencyjne.nrDowodu = kopDok?.nrDokum?.Replace(" ", "") ?? "";
                t.metrykaPracownika.daneEwidencyjne.pesel = kop.pESEL.Trim();
                t.metrykaPracownika.adresPracownika = new MetrykaPracownikaAdresPracownika();
                t.metrykaPracownika.adresPracownika.adres = new AdresPracownika();
                // Town and post-office numbers are cast to short for the dictionary lookup. When a
                // lookup returns null, most address fields fall back to an empty string, but gmina
                // and wojewodztwo stay null.
                var Miasto = slownikMiast.DajDaneDlaMiasta((short)kop.adStNrMiasta);
                var Poczta = slownikMiast.DajDaneDlaMiasta((short)kop.adStNrPoczta);
                // The voivodeship is looked up only when the town record has a nonempty SyWoj
                // code.
                var Woj = Miasto?.SyWoj != null && !string.IsNullOrEmpty(Miasto.SyWoj) ? slownikMiast.DajWojewodztwo(Miasto.SyWoj) : null;
                t.metrykaPracownika.adresPracownika.adres.gmina = Miasto?.NzGmina;
                t.metrykaPracownika.adresPracownika.adres.kodPocztowy = kop.adStKod;
                t.metrykaPracownika.adresPracownika.adres.miejscowosc = Miasto?.NzMiasta ?? "";
                t.metrykaPracownika.adresPracownika.adres.nrDomu = kop.adStNrDomu;
                t.metrykaPracownika.adresPracownika.adres.nrLokalu = kop.adStNrMiesz;
                t.metrykaPracownika.adresPracownika.adres.poczta = Poczta?.NzMiasta ?? "";
                t.metrykaPracownika.adresPracownika.adres.powiat = Miasto?.NzPowiat ?? "";
                t.metrykaPracownika.adresPracownika.adres.ulica = kop.adStUlica;
                t.metrykaPracownika.adresPracownika.adres.wojewodztwo = Woj?.kodGus;
                t.metrykaPracownika.infNiepelnospr = new InfNiepelnospr();

                string niepGrupa = wRow.KodInwal;
                // A null CzyPsychiczne column counts as false.
                bool psychiczna = !wRow.IsCzyPsychiczneNull() && wRow.CzyPsychiczne;

                // Twelve slots split the row by employer type (czyZPCHR), by the first digit of
                // KodInwal (1, 2 or 3) and by the psychiczna flag. At most one slot gets WskGrupy
                // and the rest get 0,000. For example, a non-ZPCHR employer with KodInwal "2..."
                // and no psychiczna flag puts WskGrupy into normUmiarkowany only.
                t.metrykaPracownika.infNiepelnospr.chronLekki = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("1") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.chronUmiarkowany = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("2") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.chronZnaczny = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("3") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.chronSLekki = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("1") && psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.chronSUmiarkowany = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("2") && psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.chronSZnaczny = DajJakoWymiarCzasuPracy((czyZPCHR && niepGrupa.StartsWith("3") && psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normLekki = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("1") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normUmiarkowany = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("2") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normZnaczny = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("3") && !psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normSLekki = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("1") && psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normSUmiarkowany = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("2") && psychiczna) ? wRow.WskGrupy : 0);
                t.metrykaPracownika.infNiepelnospr.normSZnaczny = DajJakoWymiarCzasuPracy((!czyZPCHR && niepGrupa.StartsWith("3") && psychiczna) ? wRow.WskGrupy : 0);

                // Every retiree variant and the public-aid amount are always written as zero.
                t.metrykaPracownika.infNiepelnospr.chronLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.chronSLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.chronSUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.chronUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.chronSZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.chronZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normSLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normSZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normSUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.infNiepelnospr.normUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                t.metrykaPracownika.pomocPubliczna = new PomocPubliczna();
                t.metrykaPracownika.pomocPubliczna.kwota = DajJakoKwoty(0);
                t.metrykaPracownika.zatrudnienie = new Zatrudnienie();

                // TypUmowy[0] takes the first character as the contract type, so the column must
                // be non-empty. The date is the start of the first contract in the continuity
                // chain.
                var ciagloscOd = DajDateCiaglosciUmowy(new UmowaIdentyfikator(wRow.NrEwid, wRow.TypUmowy[0], wRow.NrUmowy));
                t.metrykaPracownika.zatrudnienie.okresZatrOdDnia = ciagloscOd;
                t.metrykaPracownika.zatrudnienie.stanowiPomocPubliczna = "T";
                t.metrykaPracownika.zatrudnienie.pracWykDzG = "T";
                t.metrykaPracownika.zatrudnienie.efektZachety = WyliczEfektZachety(new Infra.XInfra.XKP.StrukturyDanychKP.UmowaIdentyfikator(wRow.NrEwid, wRow.TypUmowy[0], wRow.NrUmowy), ciagloscOd);
                t.metrykaPracownika.zatrudnienie.wynMinimalne = "";

                decimal kwotaUst = 0;
                // Months after March 2020 use the first amount table; March 2020 and earlier use
                // the second, which differs only in the four middle amounts.
                if (rokMiesiac>new RokMiesiac(2020,3))
                {
                    // Only the norm* slots are read, so a czyZPCHR export, where all norm* slots
                    // are zero, leaves kwotaUst at 0. The values are parsed back from the strings
                    // written above, which is why the formatter and the parser must use the same
                    // culture.
                    if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normLekki) > 0) kwotaUst = 450;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSLekki) > 0) kwotaUst = 1050;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normUmiarkowany) > 0) kwotaUst = 1200;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSUmiarkowany) > 0) kwotaUst = 2100;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normZnaczny) > 0) kwotaUst = 1950;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSZnaczny) > 0) kwotaUst = 3150;
                }
                else
                {
                    if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normLekki) > 0) kwotaUst = 450;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSLekki) > 0) kwotaUst = 1050;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normUmiarkowany) > 0) kwotaUst = 1125;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSUmiarkowany) > 0) kwotaUst = 1725;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normZnaczny) > 0) kwotaUst = 1800;
                    else if (OdczytajWymiarCzasuPracy(t.metrykaPracownika.infNiepelnospr.normSZnaczny) > 0) kwotaUst = 2400;
                }
                t.metrykaPracownika.zatrudnienie.kwUstalona = DajJakoKwoty(kwotaUst);
                
                // Labour cost is the row's gross pay plus ZUS contributions, both summed across
                // all payroll lists paid in that payment month.
                decimal kosztyPracy = wRow.Brutto + wRow.SkladkiZUS;
                t.metrykaPracownika.zatrudnienie.kosztyPlacy = DajJakoKwoty(kosztyPracy);
                t.metrykaPracownika.zatrudnienie.pomniejszenia = DajJakoKwoty(0);

                // The cost limit is 75% of labour cost, rounded half away from zero to cents; for
                // example, 3000 + 600 = 3600 gives 2700.00.
                var kosztyLimit = Math.Round(kosztyPracy * 0.75m, 2, MidpointRounding.AwayFromZero);
                t.metrykaPracownika.zatrudnienie.limitKosztowPlacy = DajJakoKwoty(kosztyLimit);

                // The payout is kwotaUst scaled by WskGrupy and capped by the limit. For example,
                // 1200 × 0.5 = 600 stays under a 2700 limit, while 2100 × 1 = 2100 against a 1500
                // limit gives 1500.
                var kwDof = Math.Min(Math.Round(kwotaUst * wRow.WskGrupy, 2, MidpointRounding.AwayFromZero), kosztyLimit);
                t.metrykaPracownika.zatrudnienie.kwDofWyplata = DajJakoKwoty(kwDof);
            }
            XmlCreator<wniosek> xc = new XmlCreator<wniosek>(false);
            // This array has the same order and length as formularze, and each entry gets a unique
            // name through uzyteNazwy.
            var formularz = new IFormularz[formularze.Count];
            var uzyteNazwy = new HashSet<string>();

            for (int i = 0; i < formularze.Count; i++)
            {
                var w = formularze[i];
                var evidNr = w?.pytanie?.parametry?.dokument?.tresc?.metrykaPracownika?.daneEwidencyjne;

                // The file name is built as month-year followed by the PESEL, for example
                // infdp9_03-2021_<pesel>. It falls back to the list index if the PESEL is missing. A name
                // already used gets the form's number appended after an underscore.
                var nazwa = $"infdp9_{rokMiesiac.Miesiac.ToString("00")}-{rokMiesiac.Rok}_{evidNr?.pesel ?? i.ToString()}";
                // The name carrying the suffix is not added to uzyteNazwy.
                if (!uzyteNazwy.Add(nazwa))
                    nazwa += "_" + (i + 1).ToString();

                var kwDof = w?.pytanie?.parametry?.dokument?.tresc?.metrykaPracownika?.zatrudnienie?.kwDofWyplata;
                // The payout is read back from its formatted pl-PL text; a missing value counts as
                // 0.
                decimal kwDofWartosc = string.IsNullOrEmpty(kwDof) ? 0m : OdczytajKwoty(kwDof);
                var dodatkoweWartosci = new Dictionary<string, decimal> { { KluczWartosciKWDOF, kwDofWartosc } };

                // A separate validator for infdp9.xsd is created for each form, with the schema
                // resolved through ResourcesXmlResolver for the XSD type.
                var v = new XmlValidator(new ResourcesXmlResolver(typeof(Infra.KP.XSDSchematy.PFRON.Sodir.XSD)), "infdp9.xsd");

                formularz[i] = new FormularzOgolny(xc.Create(w), nazwa, v, dodatkoweWartosci);
            }
            return formularz;
        }
        #endregion

        #region Metody prywatne

        /// <summary>
        /// Tymczasowa klasa łącząca wypłatę osoby z danymi o jej niepełnosprawności
        /// </summary>
        class h<T1, T2>
        {
            /// <summary>
            /// Holds the payroll person row from a KPWyplatyOsoby record.
            /// </summary>
            public T1 Osoba { get; set; }
            /// <summary>
            /// Holds the disability record that the join in NaliczRobWyplaty paired with the
            /// person.
            /// </summary>
            public T2 KPKOPInwal { get; set; }
            public h(T1 osoba, T2 inwal)
            {
                Osoba = osoba;
                KPKOPInwal = inwal;
            }
        }

        /// <summary>
        /// Oblicza wszystkie potrzebne dane do eksportu, tworząc tymczasową tablicę w pamięci z wszystkimi odczytanymi danymi
        /// </summary>
        /// <param name="rokMiesiac">Okres naliczenia miesiecznego</param>
        /// <param name="kluczBrutto">Klucz brutto, który ma być uwzględniony (musi zawierać wszystko!)</param>
        /// <param name="kluczSkladki">Klucz składek ZUS</param>
        /// <param name="data">Data do której uwzględniać niepełnosprawnych</param>
        /// <param name="kpkopInwal">Lista pracowników niepełnosprawnych</param>
        /// <param name="dsRob"></param>
        private void NaliczRobWyplaty(RokMiesiac rokMiesiac, string kluczBrutto, string kluczSkladki, DateTime data, KPKOPInwal[] kpkopInwal, DSRobWyplaty dsRob)
        {
            // The absence controller supplies the work calendar, and through it the FTE, at the
            // start and end of each disability interval.
            var absencje = new CntrlAbsencje(upr);
            var dsKPLpRejestr = new DSKPLpRejestr();

            //pobieranie z bazy wypłat z inwalidami
            KPWyplatyRejestr.DajWszystkoOkresRejestrRokMcMod(CntrlXOkresy.okresFirmy.okresO, 'P', rokMiesiac, dsKPLpRejestr);

            foreach (var wRejestr in dsKPLpRejestr.KPWyplatyRejestr)
            {
                //Jeżeli wypłata z rejestru jest przed zadaną datą
                if (wRejestr.DataWyplaty < data)
                {
                    // Loads the people of this register's payroll list into the same dataset, so
                    // the join below sees them.
                    KPWyplatyOsoby.DajWszystkoDlaRejestru(wRejestr.OkresO, wRejestr.RejestrLP[0], rokMiesiac, wRejestr.NrListy, false, dsKPLpRejestr);

                    //grupowanie osób z rejestru wypłat, z osobami inwalidami - na tym etapie złączenie "INNER JOIN" po NrEwid
                    var query = dsKPLpRejestr.KPWyplatyOsoby.Join(kpkopInwal, o => o.NrEwid, i => i.nrEwid, (o, i) => new h<DSKPLpRejestr.KPWyplatyOsobyRow, KPKOPInwal>(o, i));
                    
                    //teraz będziemy obliczać wypłaty osób
                    foreach (var pracInw in query.Distinct())
                    {

                        var kop = KPKOP.DajObiekt("XKP", pracInw.Osoba.NrEwid);
                        // A dataEmRen before 1900 is treated as no date. A person marked 'E' with
                        // no date, or with a date on or before the first of the month, is skipped.
                        if (kop.emRen == 'E' && (kop.dataEmRen < new DateTime(1900, 1, 1) || kop.dataEmRen.Date <= rokMiesiac.PoczatekMiesiaca))
                        {
                            //Emeryt bez ustalonej daty emerytury lub z datą przed początkiem miesiąca eksportu nie jest brany pod uwagę
                            continue;
                        }

                        // The disability interval is clipped to the month. dataPrzyznania must
                        // have a value, and a null dataWaznosci means the interval has no end.
                        string stopNiep = pracInw.KPKOPInwal.stopNiepelnospr;
                        DateTime doZatrOd = Math2.Max(rokMiesiac.PoczatekMiesiaca, pracInw.KPKOPInwal.dataPrzyznania.Value);
                        DateTime doZatrDo = Math2.Min(rokMiesiac.KoniecMiesiaca, pracInw.KPKOPInwal.dataWaznosci ?? DateTime.MaxValue);

                        // The FTE is read at both ends of the clipped interval; when no calendar
                        // is found, that end counts as zero FTE.
                        var kalPracOd = absencje.KPJakiKalPrac(pracInw.Osoba.NrEwid, pracInw.Osoba.TypUmowy, pracInw.Osoba.NrUmowyWyplaty, doZatrOd);
                        var kalPracDo = absencje.KPJakiKalPrac(pracInw.Osoba.NrEwid, pracInw.Osoba.TypUmowy, pracInw.Osoba.NrUmowyWyplaty, doZatrDo);
                        var etatOd = kalPracOd != null ? new WymiarEtatu(kalPracOd.Etat) : WymiarEtatu.Zero;
                        var etatDo = kalPracDo != null ? new WymiarEtatu(kalPracDo.Etat) : WymiarEtatu.Zero;

                        // Rows are keyed by disability code, payment month, payment year and
                        // NrEwid. Later lists paid in the same month for the same key only add to
                        // Brutto and SkladkiZUS, and WskGrupy is computed only when the row is
                        // created.
                        var wRobWyp = dsRob.RobWyplaty.FindByKodInwalMcWyplatyRokWyplatyNrEwid(stopNiep, wRejestr.DataWyplaty.Month, wRejestr.DataWyplaty.Year, pracInw.Osoba.NrEwid);
                        if (wRobWyp == null)
                        {
                            decimal wsk;
                            if (etatOd.DecimalEtat == etatDo.DecimalEtat)
                            {
                                // With the same FTE at both ends, the share is FTE times the
                                // covered days (inclusive) divided by the days in the month. For
                                // example, FTE 1.0 from the 16th to the 30th of a 30-day month
                                // gives 15/30 = 0.500.
                                wsk = Math.Round(etatOd.DecimalEtat * (decimal)((doZatrDo - doZatrOd).Days + 1) / (decimal)rokMiesiac.KoniecMiesiaca.Day, 3, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                // When the FTE changes, the interval is split at the date of the
                                // last work-time change before its end. For example, FTE 1.0 from
                                // the 1st and 0.5 from the 16th in a 30-day month gives 15/30 +
                                // 0.5 × 15/30 = 0.500 + 0.250 = 0.750, each part rounded to three
                                // decimals.
                                var ostKHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pracInw.Osoba.NrEwid, pracInw.Osoba.TypUmowy[0], pracInw.Osoba.NrUmowyWyplaty, doZatrDo);
                                wsk =
                                    Math.Round(etatOd.DecimalEtat * (decimal)(ostKHP.dataZmiany - doZatrOd).Days / (decimal)rokMiesiac.KoniecMiesiaca.Day, 3, MidpointRounding.AwayFromZero) +
                                    Math.Round(etatDo.DecimalEtat * (decimal)((doZatrDo - ostKHP.dataZmiany).Days + 1) / (decimal)rokMiesiac.KoniecMiesiaca.Day, 3, MidpointRounding.AwayFromZero);
                            }

                            // A new row starts with zero sums, which the two lines after this
                            // block then increase.
                            wRobWyp = dsRob.RobWyplaty.NewRobWyplatyRow();

                            wRobWyp.NrEwid = pracInw.Osoba.NrEwid;
                            wRobWyp.RokWyplaty = wRejestr.DataWyplaty.Year;
                            wRobWyp.McWyplaty = wRejestr.DataWyplaty.Month;
                            wRobWyp.KodInwal = stopNiep;
                            wRobWyp.WskGrupy = wsk;
                            wRobWyp.Brutto = 0;
                            wRobWyp.SkladkiZUS = 0;
                            wRobWyp.TypUmowy = pracInw.Osoba.TypUmowy;
                            wRobWyp.NrUmowy = pracInw.Osoba.NrUmowyWyplaty;
                            wRobWyp.PodstDodat = pracInw.Osoba.PodsDodat;
                            wRobWyp.CzyPsychiczne = pracInw.KPKOPInwal.czyPsychiczne ?? false;
                            dsRob.RobWyplaty.AddRobWyplatyRow(wRobWyp);
                        }

                        // Components are summed for the register's settlement month
                        // (RokObrach/McObrach), which can differ from the payment month used in
                        // the row key.
                        wRobWyp.Brutto += KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(pracInw.Osoba.NrEwid, 'P', new RokMiesiac(wRejestr.RokObrach, wRejestr.McObrach), wRejestr.NrListy, kluczBrutto, 'B', "");
                        wRobWyp.SkladkiZUS += KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(pracInw.Osoba.NrEwid, 'P', new RokMiesiac(wRejestr.RokObrach, wRejestr.McObrach), wRejestr.NrListy, kluczSkladki, 'B', "");
                    }
                }
            }

            //Usuwamy wszystkie wiersze, dla których i Brutto i składki ZUS wychodzą zerowe
            for (int i = dsRob.RobWyplaty.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that removing a row does not shift the indexes still
                // to be visited.
                var wRow = dsRob.RobWyplaty[i];
                if ((wRow.Brutto + wRow.SkladkiZUS) == 0) dsRob.RobWyplaty.RemoveRobWyplatyRow(wRow);
            }
        }

        public string WyliczEfektZachety(UmowaIdentyfikator umowa, DateTime dataZatr)
        {
            // Employment that started before 2009 always gives "T".
            if (dataZatr < new DateTime(2009, 1, 1))
            {
                return "T";
            }

            CntrlZatrudnienie cntrlZatrud = new CntrlZatrudnienie(upr);
            var pierwszaUmowa = cntrlZatrud.DajPierwszaUmoweWCiaglosci(umowa);
            // A contract that continues an earlier one gives "T" without checking head counts.
            if (!pierwszaUmowa.Equals(umowa)) return "T";

            var ds = new System.Data.DataSet();
            var dr = new RokMiesiac(dataZatr);

            KPKOPInwal.DajWszystkoWazneWOkresieDlaPrac(umowa.NrEwid, dr.PoczatekMiesiaca, dr.KoniecMiesiaca, ds);
            // Gives "N" when the employee has no disability record valid in the month of dataZatr.
            if (ds.Tables[0].Rows.Count == 0) return "N";

            // The comparison window is the 12 months before the hiring month; for example, hiring
            // in May 2021 covers May 2020 to April 2021.
            var rmOd = dr.DodajMiesiace(-12);
            var rmDo = dr.DodajMiesiace(-1);
            var cntrlStats = new CntrlKPStatystyki(upr);
            for (var i = rmOd; i <= rmDo; i = i.DodajMiesiace(1))
            {
                // Any missing or out-of-date monthly statistics are recalculated first, so the
                // range query below counts all 12 months.
                if (!(cntrlStats.CzyIstniejeNaliczenieMiesieczne("XKP", i)
                    && cntrlStats.CzyNaliczenieMiesieczneJestAktualne("XKP", i)))
                {
                    cntrlStats.PrzeliczNaliczenieMiesieczne("XKP", i);
                }
            }

            // The run numbers of the first and last window months set the range passed to the
            // head-count query.
            int lpRej = CntrlKPStatystyki.DajLPNaliczeniaMiesieczne(rmOd);
            int lpRejDo = CntrlKPStatystyki.DajLPNaliczeniaMiesieczne(rmDo);

            var statRok = KPStZatrS.DajLiczbeOsobDlaPrzedzialuLpNaliczenia("XKP", lpRej, lpRejDo, '1', 'P', false);

            var suma = statRok.Sum(o => o.Item2);
            // The monthly counts are averaged over a fixed 12; for example, a sum of 120 gives an
            // average of 10.
            decimal sredniaArytm = suma / 12;

            // Daily statistics for the hiring date are recalculated when missing or out of date,
            // before the count is read.
            if (!(cntrlStats.CzyIstniejeNaliczenie("XKP", dataZatr) && cntrlStats.CzyNaliczenieJestAktualne("XKP", dataZatr)))
            {
                cntrlStats.PrzeliczNaliczenieDzienne("XKP", dataZatr);
            }

            var liczbaPrac = KPStZatrD.DajLiczbeOsob(dataZatr, "P", false);

            // Gives "T" only when the head count on the hiring date is above the 12-month average;
            // for example, an average of 10 against 11 people gives "T", and against 10 people
            // gives "N".
            if (sredniaArytm < liczbaPrac) return "T";

            return "N";
        }

        public DateTime DajDateCiaglosciUmowy(UmowaIdentyfikator umowaId)
        {
            // Follows the contract back to the first one in its continuity chain and returns that
            // contract's start date.
            var pierwszaUmowa = KPKUPiC.DajPierwszaUmoweWCiaglosci(umowaId);
            return KPKUPiC.DajKrotkieDaneUmowy(pierwszaUmowa).DataUmowyOd;
        }

        /// <summary>
        /// Zwraca okres jako miesiąc do dwóch cyfr, myślnik, rok do czterech cyfr 
        /// </summary>
        private string DajJakoOkresSprawozdawczy(RokMiesiac rokMiesiac)
        {
            // For example, March 2021 becomes "03-2021".
            return rokMiesiac.Miesiac.ToString("00") + "-" + rokMiesiac.Rok.ToString("0000");
        }

        /// <summary>
        /// Zwraca wymiar czasu pracy
        /// </summary>
        private string DajJakoWymiarCzasuPracy(decimal dec)
        {
            // Polish culture uses a comma as the decimal separator, so 0.75 is written as "0,750".
            return dec.ToString("0.000", CultureInfo.GetCultureInfo("pl-pl"));
        }

        /// <summary>
        /// Zwraca kwotę jako tekst z dwoma miejscami po przecinku
        /// </summary>
        private string DajJakoKwoty(decimal dec)
        {
            // There are no thousands separators, so 2700 is written as "2700,00".
            return dec.ToString("0.00", CultureInfo.GetCultureInfo("pl-pl"));
        }

        /// <summary>
        /// Parses with the same pl-PL culture used by DajJakoWymiarCzasuPracy, so "0,750" reads
        /// back as 0.75.
        /// </summary>
        private decimal OdczytajWymiarCzasuPracy(string str)
        {
            return decimal.Parse(str, CultureInfo.GetCultureInfo("pl-pl"));
        }

        private decimal OdczytajKwoty(string str)
        {
            // Mirrors DajJakoKwoty, so kwDofWyplata text such as "600,00" reads back as 600.
            return decimal.Parse(str, CultureInfo.GetCultureInfo("pl-pl"));
        }
        #endregion
    }
}
