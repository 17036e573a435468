/*
 * Builds the monthly PFRON INF-D-P version 8 forms, one for each aggregated payout row of an
 * employee with a disability record, and returns them as XML forms. Eksportuj first has
 * NaliczRobWyplaty fill a DSRobWyplaty table. That method sums gross pay and ZUS contributions for
 * each employee, disability code and payout month, and computes a time-weighted job share.
 * Eksportuj then fills one wniosek per row with identity, address, disability time shares and the
 * subsidy amount. WyliczEfektZachety and DajDateCiaglosciUmowy supply the employment fields. Each
 * wniosek is then serialized with a file name, an XSD validator and the computed subsidy amount.
 * Private helpers write and read back numbers as strings in the Polish culture, so the decimal
 * separator is a comma.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Konwersje;
using Infra.KP.Dziedzinowa;
using Infra.KP.Statystyki;
using Infra.KP.Statystyki.Dziedzinowa;
using Infra.Obliczenia;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Xml;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.ListaPlac.Rejestr;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.XSDSchematy.PFRON.Sodir;

namespace Infra.KP.PFRON.EksportSodir.InfDP_8
{
    /// <summary>
    /// Holds only the permissions object, which it passes to every controller it creates
    /// (employment, absence and statistics).
    /// </summary>
    public class CntrlFormularz
    {
        private Infra.Bezpieczenstwo.Uprawnienia upr;

        /// <summary>
        /// Key under which the subsidy amount, parsed back from the form's kwDofWyplata, is handed
        /// to each FormularzOgolny in its values dictionary.
        /// </summary>
        public const string KluczWartosciKWDOF = "KWDOF";

        public CntrlFormularz(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <param name="kluczBrutto">KPSkladniki.NrKlucza</param>
        /// <param name="kluczSkladki">KPSkladniki.NrKlucza</param>
        /// <param name="data">uwzględniane są tylko wypłaty z datą wcześniejszą niż ta data</param>
        /// <exception cref="InvalidOperationException"></exception>
		public IFormularz[] Eksportuj(RokMiesiac rokMiesiac, string kluczBrutto, string kluczSkladki, bool czyZPCHR, DateTime data, bool czy1raz)
        {
            // Empty strings are rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(kluczBrutto))
                throw new ArgumentNullException("kluczBrutto");
            if (string.IsNullOrEmpty(kluczSkladki))
                throw new ArgumentNullException("kluczSkladki");

            // A PFRON number that is missing or only whitespace stops the export before any
            // payroll data is read.
            string nrPFRON = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("SOD_NrPFRON");
            if (string.IsNullOrWhiteSpace(nrPFRON))
                throw new InvalidOperationException("Brak zdefiniowanego numeru PFRON " +
                    "w parametrach modułu kadry-płace (kod parametru: SOD_NrPFRON)");

            var cntrlZatrudnienie = new Infra.KP.Kadry.KPZATR.Logika.CntrlZatrudnienie(upr);

          

            // Disability records valid at any point in the month. NaliczRobWyplaty uses this array
            // to keep only payroll persons who have such a record, and the loop below looks up
            // each row's record in it again.
            KPKOPInwal[] kpkopInwal = Infra.Bazy.Narzedzia.DataTable2Obiekt(
               Infra.KP.Dziedzinowa.KPKOPInwal.DajWszystkoWazneWOkresie(
                    rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca, new DataSet()),
                    Infra.KP.Dziedzinowa.KPKOPInwal.DataRow2KPKOPInwal);

            // Filled by NaliczRobWyplaty; every row left in it produces exactly one form, in table
            // order.
            var ds = new DSRobWyplaty();
            NaliczRobWyplaty(rokMiesiac, kluczBrutto, kluczSkladki, data, kpkopInwal, ds);

            var formularze = new List<wniosek>();
            Infra.XInfra.Wspolne.SlownikMiastGminPowWoj gmPow = new Infra.XInfra.Wspolne.SlownikMiastGminPowWoj();
            XFirmaCechy xfc = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");

            foreach (DSRobWyplaty.RobWyplatyRow wRow in ds.RobWyplaty)
            {
                string okresSprawozdawczy = DajJakoOkresSprawozdawczy(rokMiesiac);
                wniosek wniosek = new wniosek();
                formularze.Add(wniosek);
                // The envelope fields are constants that do not depend on the row; of them only
                // okresSprawozdawczy varies, and it is the report month, not the payout month.
                wniosek.idWnioskuGlownego = "";
                wniosek.pytanie = new pytanie();
                wniosek.pytanie.kanal = "3";
                wniosek.pytanie.login = "";
                wniosek.pytanie.bilet = "";
                wniosek.pytanie.parametry = new Parametry();
                wniosek.pytanie.parametry.dokument = new Dokument();
                wniosek.pytanie.parametry.dokument.czyOdrzucic = "N";
                wniosek.pytanie.parametry.dokument.czyZmienicStan = "T";
                wniosek.pytanie.parametry.dokument.idStanu = "0";
                wniosek.pytanie.parametry.dokument.idTypu = "5";
                wniosek.pytanie.parametry.dokument.okresSprawozdawczy = okresSprawozdawczy;
                wniosek.pytanie.parametry.dokument.sposobWymiany = "E";
                wniosek.pytanie.parametry.dokument.wersjaTypu = "8";
                wniosek.pytanie.parametry.dokument.idPracodawcy = "";
                wniosek.pytanie.parametry.dokument.idOddzialu = "";
                wniosek.pytanie.parametry.dokument.idDokumentuTemp = "";
                wniosek.pytanie.parametry.dokument.idDokumentuGlownegoTemp = "";
                wniosek.pytanie.parametry.dokument.podpisy = new Podpisy();
                wniosek.pytanie.parametry.dokument.podpisy.podpis = new Podpis();
                wniosek.pytanie.parametry.dokument.podpisy.podpis.podpis = "";
                XKOP s;
                s = Infra.XInfra.XKP.XKOP.DajObiekt("XKP", wRow.NrEwid);

                var idDok = XKOPDokId.DajObiektOstatni(wRow.NrEwid, "XKP", "DO");
                // First throws InvalidOperationException when nothing matches. Each row's NrEwid
                // and KodInwal come from a join with this same array, so a matching record exists.
                var pracInwal = kpkopInwal.First(i => i.nrEwid == wRow.NrEwid && i.stopNiepelnospr == wRow.KodInwal);
                Tresc tresc = new Tresc();
                wniosek.pytanie.parametry.dokument.tresc = tresc;
                tresc.daneInformacji = new DaneInformacji();
                // The form is added to the list before this line, so numbering is 1-based: the
                // first row gets "1", the second "2".
                tresc.daneInformacji.nrKolejny = (formularze.Count).ToString();
                tresc.daneInformacji.nrPfron = nrPFRON;
                tresc.daneInformacji.okresSprawozdawczy = okresSprawozdawczy;
                tresc.daneInformacji.rodzajInformacji = "Z";
                // The payout month of the row can differ from the report month, so it is formatted
                // separately here.
                tresc.daneInformacji.okresSprawozdawczyWynagrodzenie = DajJakoOkresSprawozdawczy(new RokMiesiac(wRow.RokWyplaty, wRow.McWyplaty));
                tresc.metrykaPracownika = new MetrykaPracownika();
                tresc.metrykaPracownika.daneEwidencyjne = new DaneEwidencyjnePracownika();
                tresc.metrykaPracownika.daneEwidencyjne.imie1 = s.imie1.Trim();
                tresc.metrykaPracownika.daneEwidencyjne.imie2 = s.imie2.Trim();
                tresc.metrykaPracownika.daneEwidencyjne.nazwisko = s.nazwisko.Trim();
                tresc.metrykaPracownika.daneEwidencyjne.nip = Infra.Konwersje.Strings.DajNumerNIP(s.nIP, null, "PL", true, true, "");
                // Spaces are removed from the document number; when there is no document or no
                // number the field is an empty string.
                tresc.metrykaPracownika.daneEwidencyjne.nrDowodu = idDok?.nrDokum?.Replace(" ", "") ?? "";
                tresc.metrykaPracownika.daneEwidencyjne.pesel = s.pESEL.Trim();
                tresc.metrykaPracownika.adresPracownika = new MetrykaPracownikaAdresPracownika();
                tresc.metrykaPracownika.adresPracownika.adres = new AdresPracownika();

                // The city and post-office entries are looked up by numeric ids from the employee
                // record. When a lookup fails, gmina and wojewodztwo stay null, while the other
                // address fields fall back to an empty string.
                var daneMiasta = gmPow.DajDaneDlaMiasta((short)s.adStNrMiasta);
                var daneKodPoczt = gmPow.DajDaneDlaMiasta((short)s.adStNrPoczta);
                var daneWojewodztwa = (daneMiasta != null && !string.IsNullOrEmpty(daneMiasta.SyWoj)) ? gmPow.DajWojewodztwo(daneMiasta.SyWoj) : null;

                tresc.metrykaPracownika.adresPracownika.adres.gmina = daneMiasta?.NzGmina;
                tresc.metrykaPracownika.adresPracownika.adres.kodPocztowy = s.adStKod;
                tresc.metrykaPracownika.adresPracownika.adres.miejscowosc = daneMiasta?.NzMiasta ?? "";
                tresc.metrykaPracownika.adresPracownika.adres.nrDomu = s.adStNrDomu;
                tresc.metrykaPracownika.adresPracownika.adres.nrLokalu = s.adStNrMiesz;
                tresc.metrykaPracownika.adresPracownika.adres.poczta = daneKodPoczt?.NzMiasta ?? "";
                tresc.metrykaPracownika.adresPracownika.adres.powiat = daneMiasta?.NzPowiat ?? "";
                tresc.metrykaPracownika.adresPracownika.adres.ulica = s.adStUlica;
                tresc.metrykaPracownika.adresPracownika.adres.wojewodztwo = daneWojewodztwa?.kodGus;
                tresc.metrykaPracownika.infNiepelnospr = new InfNiepelnospr();

                // Of the twelve fields below, at most one gets WskGrupy and the rest get "0,000".
                // czyZPCHR chooses the chron or norm set, czyPsychiczne chooses the S variants,
                // and the first character of the code ("1", "2" or "3") chooses the level.
                // Example: czyZPCHR false, code "2…", not psychiczne, WskGrupy 0.5 gives
                // normUmiarkowany "0,500". A code starting with any other character leaves all
                // twelve at zero.
                string grupaInwalidztwa = wRow.KodInwal;
                bool czyPsychiczne = !wRow.IsCzyPsychiczneNull() && wRow.CzyPsychiczne;
                tresc.metrykaPracownika.infNiepelnospr.chronLekki = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("1") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.chronUmiarkowany = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("2") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.chronZnaczny = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("3") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.chronSLekki = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("1") && czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.chronSUmiarkowany = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("2") && czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.chronSZnaczny = DajJakoWymiarCzasuPracy(
                    czyZPCHR && grupaInwalidztwa.StartsWith("3") && czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normLekki = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("1") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normUmiarkowany = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("2") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normZnaczny = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("3") && !czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normSLekki = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("1") && czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normSUmiarkowany = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("2") && czyPsychiczne ? wRow.WskGrupy : 0);
                tresc.metrykaPracownika.infNiepelnospr.normSZnaczny = DajJakoWymiarCzasuPracy(
                    !czyZPCHR && grupaInwalidztwa.StartsWith("3") && czyPsychiczne ? wRow.WskGrupy : 0);
                // The Emeryt variants are always written as zero.
                tresc.metrykaPracownika.infNiepelnospr.chronLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.chronSLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.chronSUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.chronUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.chronSZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.chronZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normSLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normLekkiEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normSZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normZnacznyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normSUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.infNiepelnospr.normUmiarkowanyEmeryt = DajJakoWymiarCzasuPracy(0);
                tresc.metrykaPracownika.pomocPubliczna = new PomocPubliczna();
                // Public aid amount is always reported as zero.
                tresc.metrykaPracownika.pomocPubliczna.kwota = DajJakoKwoty(0);
                tresc.metrykaPracownika.zatrudnienie = new Zatrudnienie();
                // The start of the first contract in the continuity chain is both the reported
                // employment start and the date WyliczEfektZachety works from.
                DateTime dataZatrudnienia = DajDateCiaglosciUmowy(new UmowaIdentyfikator(wRow.NrEwid, wRow.TypUmowy[0], wRow.NrUmowy));
                DateTime dataZatrDoObl = dataZatrudnienia;

                tresc.metrykaPracownika.zatrudnienie.okresZatrOdDnia = dataZatrudnienia;
                tresc.metrykaPracownika.zatrudnienie.stanowiPomocPubliczna = "T";
                tresc.metrykaPracownika.zatrudnienie.pracWykDzG = "T";
                tresc.metrykaPracownika.zatrudnienie.efektZachety = WyliczEfektZachety(new UmowaIdentyfikator(wRow.NrEwid, wRow.TypUmowy[0], wRow.NrUmowy), dataZatrDoObl);
                tresc.metrykaPracownika.zatrudnienie.wynMinimalne = "";

                // The monthly base amount is taken from the first non-zero norm field, checked in
                // the order lekki, SLekki, umiarkowany, SUmiarkowany, znaczny, SZnaczny. The
                // values are read back from the formatted strings. Chron fields are not checked,
                // so with czyZPCHR true every norm field is zero, kwUstalona stays 0 and so does
                // kwDofWyplata.
                decimal kwUstalona = 0;

                // Report months after March 2020 use higher amounts for umiarkowany and znaczny
                // (1200/2100/1950/3150 instead of 1125/1725/1800/2400); the lekki amounts are the
                // same in both branches.
                if (rokMiesiac > new RokMiesiac(2020, 3))
                {
                    if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normLekki) > 0)
                        kwUstalona = 450;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSLekki) > 0)
                        kwUstalona = 1050;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normUmiarkowany) > 0)
                        kwUstalona = 1200;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSUmiarkowany) > 0)
                        kwUstalona = 2100;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normZnaczny) > 0)
                        kwUstalona = 1950;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSZnaczny) > 0)
                        kwUstalona = 3150;
                }
                else
                {
                    if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normLekki) > 0)
                        kwUstalona = 450;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSLekki) > 0)
                        kwUstalona = 1050;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normUmiarkowany) > 0)
                        kwUstalona = 1125;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSUmiarkowany) > 0)
                        kwUstalona = 1725;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normZnaczny) > 0)
                        kwUstalona = 1800;
                    else if (OdczytajWymiarCzasuPracy(tresc.metrykaPracownika.infNiepelnospr.normSZnaczny) > 0)
                        kwUstalona = 2400;
                }

                tresc.metrykaPracownika.zatrudnienie.kwUstalona = DajJakoKwoty(kwUstalona);
                // Labour cost is gross plus ZUS contributions; the limit is 75% of it rounded half
                // away from zero.
                var brutto = wRow.Brutto + wRow.SkladkiZUS;
                tresc.metrykaPracownika.zatrudnienie.kosztyPlacy = DajJakoKwoty(brutto);
                tresc.metrykaPracownika.zatrudnienie.pomniejszenia = DajJakoKwoty(0);
                decimal limitKosztowPlacy = Math.Round(brutto * 75 / 100, 2, MidpointRounding.AwayFromZero);
                tresc.metrykaPracownika.zatrudnienie.limitKosztowPlacy = DajJakoKwoty(limitKosztowPlacy);
                // The payout is the smaller of base times job share and the limit. Example: brutto
                // 3000 + ZUS 600 = 3600, so the limit is 2700,00. normUmiarkowany 0,500 after
                // March 2020 gives 1200 × 0.5 = 600,00. A full-time SZnaczny gives 3150 against
                // 2700 and pays 2700,00.
                decimal kwDofWyplata = Math.Min(Math.Round(kwUstalona * wRow.WskGrupy, 2, MidpointRounding.AwayFromZero), limitKosztowPlacy);
                tresc.metrykaPracownika.zatrudnienie.kwDofWyplata = DajJakoKwoty(kwDofWyplata);
            }


            // One serializer is reused for every form.
            Infra.Xml.XmlCreator<wniosek> xc = new Infra.Xml.XmlCreator<wniosek>(false);

            var formularzeFiz = new IFormularz[formularze.Count];
            var uzyteNazwyPlikow = new HashSet<string>();
            for (int i = 0; i < formularze.Count; i++)
            {
                var formularz = formularze[i];
                var daneEwid = formularz?.pytanie?.parametry?.dokument?.tresc?.metrykaPracownika?.daneEwidencyjne;
                // The name has the form infdp8_MM-yyyy_PESEL. If there is no PESEL, the list index
                // is used. A name already used gets the form's number appended after an underscore.
                string nazwaPliku = string.Format("infdp8_{0}-{1}_{2}", rokMiesiac.Miesiac.ToString("00"), rokMiesiac.Rok, daneEwid?.pesel ?? i.ToString());
                // The suffix i + 1 equals the form's nrKolejny. Example: a second row for the same
                // PESEL, such as another payout month, becomes infdp8_05-2021_<PESEL>_2.
                if (!uzyteNazwyPlikow.Add(nazwaPliku))
                    nazwaPliku += "_" + (i + 1).ToString();
                var kwDoFStr = formularz?.pytanie?.parametry?.dokument?.tresc?.metrykaPracownika?.zatrudnienie?.kwDofWyplata;
                // The amount is parsed back with the Polish culture it was written in; an empty or
                // missing value counts as 0.
                var kwdof = string.IsNullOrEmpty(kwDoFStr) ? 0 : OdczytajKwoty(kwDoFStr);
                Dictionary<string, decimal> wartosci = new Dictionary<string, decimal>() { { KluczWartosciKWDOF, kwdof } };
                // tworzenie walidator dla danych formularzy
                var xmlV = new XmlValidator(new ResourcesXmlResolver(typeof(Infra.KP.XSDSchematy.PFRON.Sodir.XSD)), "infdp8.xsd");

                // The serialized XML, file name, validator and values dictionary go into each
                // FormularzOgolny at the same index as its wniosek.
                formularzeFiz[i] = new FormularzOgolny(xc.Create(formularz), nazwaPliku, xmlV, wartosci);
            }

            return formularzeFiz;
        }

        /// <summary>
        /// Fills dsRob with one row per disability code, payout month, payout year and employee. It
        /// reads the month's registers paid before data, joins the persons on their payroll lists
        /// with kpkopInwal, and adds up gross pay and ZUS contributions. Rows whose total is zero
        /// are then removed.
        /// </summary>
        private void NaliczRobWyplaty(RokMiesiac rokMiesiac, string kluczBrutto, string kluczSkladki, DateTime data, KPKOPInwal[] kpkopInwal, DSRobWyplaty dsRob)
        {
            int okresO = Infra.XInfra.CntrlXOkresy.okresFirmy.okresO;
            CntrlAbsencje cntrlAbsencje = new CntrlAbsencje(upr);
            DSKPLpRejestr dsRejWyp = new DSKPLpRejestr();
            // Registers for the month are loaded with register type 'P'; a register whose payout
            // date is on or after data is skipped.
            KPWyplatyRejestr.DajWszystkoOkresRejestrRokMcMod(okresO, 'P', rokMiesiac, dsRejWyp);
            foreach (var rej in dsRejWyp.KPWyplatyRejestr)
            {
                if (rej.DataWyplaty >= data) 
                    continue;
                KPWyplatyOsoby.DajWszystkoDlaRejestru(rej.OkresO, rej.RejestrLP[0], rokMiesiac, rej.NrListy, false, dsRejWyp);
                // The join keeps only persons who have a disability record in kpkopInwal; a person
                // with two records in the month yields two pairs and so can end up in two rows.
                foreach (var osobaInwal in dsRejWyp.KPWyplatyOsoby.Join(kpkopInwal, o => (int?)o.NrEwid, i => i.nrEwid, (o, i) => new { Osoba = o, KPKOPInwal = i }).Distinct())
                {
                    KPKOP kpkop = KPKOP.DajObiekt("XKP", osobaInwal.Osoba.NrEwid);
                    // For a person marked 'E', the pair is skipped when the pension date is before
                    // 1900 or on or before the first day of the month. Only those whose pension
                    // starts later in the month are kept.
                    if (kpkop.emRen == 'E')
                    {
                        if (kpkop.dataEmRen < new DateTime(1900, 1, 1) || kpkop.dataEmRen.Date <= rokMiesiac.PoczatekMiesiaca)
                            continue;
                    }
                    string kodInwalidztwa = osobaInwal.KPKOPInwal.stopNiepelnospr;
                    // The disability period is clipped to the month. Example: for May, granted 10
                    // May with no expiry, the period is 10–31 May.
                    DateTime przyznInwal = Math2.Max(rokMiesiac.PoczatekMiesiaca, osobaInwal.KPKOPInwal.dataPrzyznania.Value);
                    DateTime wygINwal = Math2.Min(rokMiesiac.KoniecMiesiaca, osobaInwal.KPKOPInwal.dataWaznosci.GetValueOrDefault(DateTime.MaxValue));
                    // The work calendar is read at both ends of the clipped period; a missing
                    // calendar entry counts as zero job share.
                    DSAbsencje.KPKHPRow kphp = cntrlAbsencje.KPJakiKalPrac(osobaInwal.Osoba.NrEwid, osobaInwal.Osoba.TypUmowy, osobaInwal.Osoba.NrUmowyWyplaty, przyznInwal);
                    DSAbsencje.KPKHPRow kphpz = cntrlAbsencje.KPJakiKalPrac(osobaInwal.Osoba.NrEwid, osobaInwal.Osoba.TypUmowy, osobaInwal.Osoba.NrUmowyWyplaty, wygINwal);

                    WymiarEtatu wymEtatKalp = kphp != null ?
                           new WymiarEtatu(kphp.Etat) : WymiarEtatu.Zero;

                    WymiarEtatu wymEtatKalpz = kphpz != null ?
                           new WymiarEtatu(kphpz.Etat) : WymiarEtatu.Zero;
                    // Several lists paid in the same month add into one row, and the job share is
                    // computed only when the row is first created.
                    var row = dsRob.RobWyplaty.FindByKodInwalMcWyplatyRokWyplatyNrEwid(kodInwalidztwa,
                                rej.DataWyplaty.Month, rej.DataWyplaty.Year, osobaInwal.Osoba.NrEwid);
                    if (row == null)
                    {
                        decimal etatStopien;
                        // With equal job shares at both ends the share is scaled by days covered
                        // over days in the month. Example: full time, 10–31 May: 1 × 22 / 31 =
                        // 0.7096… → 0.710.
                        if (wymEtatKalp.DecimalEtat == wymEtatKalpz.DecimalEtat)
                        {
                            etatStopien = Math.Round(wymEtatKalp.DecimalEtat * ((wygINwal - przyznInwal).Days + 1) / (decimal)(rokMiesiac.KoniecMiesiaca.Day), 3, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            // Otherwise the period is split at the last calendar change before its
                            // end. Each part is rounded on its own: the days before the change
                            // day, then the days from it onward. Example: 0.5 then 1.0 from 16 May
                            // over 1–31 May: 0.5 × 15 / 31 → 0.242 plus 1 × 16 / 31 → 0.516,
                            // giving 0.758.
                            var pizimPoprzedzajacy = KPKHP.DajObiektOstatniPrzedDataTylkoUA(osobaInwal.Osoba.NrEwid, osobaInwal.Osoba.TypUmowy[0], osobaInwal.Osoba.NrUmowyWyplaty, wygINwal);
                            etatStopien = Math.Round(wymEtatKalp.DecimalEtat * (pizimPoprzedzajacy.dataZmiany - przyznInwal).Days / (decimal)(rokMiesiac.KoniecMiesiaca.Day), 3, MidpointRounding.AwayFromZero)
                                + Math.Round(wymEtatKalpz.DecimalEtat * ((wygINwal - pizimPoprzedzajacy.dataZmiany).Days + 1) / (decimal)(rokMiesiac.KoniecMiesiaca.Day), 3, MidpointRounding.AwayFromZero);
                        }
                        row = dsRob.RobWyplaty.NewRobWyplatyRow();
                        row.NrEwid = osobaInwal.Osoba.NrEwid;
                        row.RokWyplaty = rej.DataWyplaty.Year;
                        row.McWyplaty = rej.DataWyplaty.Month;
                        row.KodInwal = kodInwalidztwa;
                        row.WskGrupy = etatStopien;
                        row.Brutto = 0;
                        row.SkladkiZUS = 0;
                        row.TypUmowy = osobaInwal.Osoba.TypUmowy;
                        row.NrUmowy = osobaInwal.Osoba.NrUmowyWyplaty;
                        row.PodstDodat = osobaInwal.Osoba.PodsDodat;
                        row.CzyPsychiczne = osobaInwal.KPKOPInwal.czyPsychiczne.GetValueOrDefault(false);
                        dsRob.RobWyplaty.AddRobWyplatyRow(row);
                    }
                    // Amounts are summed for the list and the given key, using the register's
                    // calculation month (RokObrach/McObrach) rather than its payout month.
                    row.Brutto += KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(osobaInwal.Osoba.NrEwid, 'P',
                        new RokMiesiac((int)rej.RokObrach, (int)rej.McObrach), rej.NrListy, kluczBrutto, 'B', "");
                    row.SkladkiZUS += KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(
                        osobaInwal.Osoba.NrEwid, 'P', new RokMiesiac((int)rej.RokObrach, (int)rej.McObrach), rej.NrListy, kluczSkladki, 'B', "");
                }
            }
            // Iterating backwards keeps the indexes of rows not yet visited valid while rows are
            // removed; a row whose total is zero produces no form.
            for (int i = dsRob.RobWyplaty.Count - 1; i >= 0; i--)
            {
                var rw = dsRob.RobWyplaty[i];
                if (rw.Brutto + rw.SkladkiZUS == 0)
                    dsRob.RobWyplaty.RemoveRobWyplatyRow(rw);
            }
        }

        /// <summary>
        /// Returns "T" when employment started before 2009 or the contract is not the first in its
        /// chain. Returns "N" when the employee has no disability record in the hire month.
        /// Otherwise it compares headcounts: "T" only when the average over the 12 months before
        /// the hire month is below the headcount on the hire day.
        /// </summary>
        public string WyliczEfektZachety(UmowaIdentyfikator umowa, DateTime dataZatr)
        {
            if (dataZatr < new DateTime(2009, 1, 1))
                return "T";
            var cntrlZatrudnienie = new CntrlZatrudnienie(upr);

            var pierwszaUmowa = cntrlZatrudnienie.DajPierwszaUmoweWCiaglosci(umowa);
            if (!pierwszaUmowa.Equals(umowa))
                return "T";

            var dsInwal = new DataSet();
            var rokMiesiacZatr = new RokMiesiac(dataZatr);
            KPKOPInwal.DajWszystkoWazneWOkresieDlaPrac(umowa.NrEwid, rokMiesiacZatr.PoczatekMiesiaca, rokMiesiacZatr.KoniecMiesiaca, dsInwal);
            if (dsInwal.Tables[0].Rows.Count == 0)
                return "N";

            // The window is the 12 months before the hire month; e.g. hired March 2021, it runs
            // from March 2020 to February 2021.
            var dataOd = rokMiesiacZatr.DodajMiesiace(-12);
            var dataDo = rokMiesiacZatr.DodajMiesiace(-1);

            var cntrlStatystyki = new CntrlKPStatystyki(upr);
            // Missing or outdated monthly statistics are recalculated before the counts are read,
            // so the sum covers current data.
            for (var rm = dataOd; rm <= dataDo; rm = rm.DodajMiesiace(1))
            {
                if (!cntrlStatystyki.CzyIstniejeNaliczenieMiesieczne("XKP", rm) || !cntrlStatystyki.CzyNaliczenieMiesieczneJestAktualne("XKP", rm))
                    cntrlStatystyki.PrzeliczNaliczenieMiesieczne("XKP", rm);
            }

            int lpOd = CntrlKPStatystyki.DajLPNaliczeniaMiesieczne(dataOd);
            int lpDo = CntrlKPStatystyki.DajLPNaliczeniaMiesieczne(dataDo);
            var liczbyOsob = KPStZatrS.DajLiczbeOsobDlaPrzedzialuLpNaliczenia("XKP", lpOd, lpDo, '1', 'P', false);
            // średnia liczba zatrudnionych z 12 miesięcy poprzedzających zatrudnienie
            decimal sredniaLiczbaZatrudnionych = liczbyOsob.Sum(o => o.Item2) / 12;

            // The same recalculation is done for the daily statistics of the hire day.
            if (!cntrlStatystyki.CzyIstniejeNaliczenie("XKP", dataZatr) || !cntrlStatystyki.CzyNaliczenieJestAktualne("XKP", dataZatr))
                cntrlStatystyki.PrzeliczNaliczenieDzienne("XKP", dataZatr);
            int liczbaZatrudnionychWDniuZatr = KPStZatrD.DajLiczbeOsob(dataZatr, "P", false);

            if (sredniaLiczbaZatrudnionych < liczbaZatrudnionychWDniuZatr)
                return "T";

            return "N";
        }

        public DateTime DajDateCiaglosciUmowy(UmowaIdentyfikator umowaId)
        {
            // The start date of the first contract in the continuity chain of umowaId, read
            // through KPKUPiC.
            var pierwszaUmowa = KPKUPiC.DajPierwszaUmoweWCiaglosci(umowaId);
            var pierwszaUmowaDane = KPKUPiC.DajKrotkieDaneUmowy(pierwszaUmowa);
            return pierwszaUmowaDane.DataUmowyOd;

        }

        #region dodatkowe metody ułatwiające pracę

        /// <summary>
        /// Zwraca okres sprawozdawczy w postaci stringu
        /// </summary>
        private string DajJakoOkresSprawozdawczy(RokMiesiac rokMiesiac)
        {
            // Format MM-yyyy, e.g. May 2021 gives "05-2021".
            return rokMiesiac.Miesiac.ToString("00") + "-" + rokMiesiac.Rok.ToString("0000");
        }

        /// <summary>
        /// Zwraca wymiar czasu pracy w postaci stringu
        /// </summary>
        private string DajJakoWymiarCzasuPracy(decimal dec)
        {
            // Three decimals with a comma separator and no grouping, e.g. 0.5 gives "0,500";
            // OdczytajWymiarCzasuPracy reads it back with the same culture.
            return dec.ToString("0.000", System.Globalization.CultureInfo.GetCultureInfo("pl-pl"));
        }

        /// <summary>
        /// Zwraca wartość "Kwota" w postaci stringu
        /// </summary>
        private string DajJakoKwoty(decimal dec)
        {
            // Two decimals with a comma separator and no grouping, e.g. 2700 gives "2700,00".
            return dec.ToString("0.00", System.Globalization.CultureInfo.GetCultureInfo("pl-pl"));
        }

        /// <summary>
        /// Parsuje wymiar czasu pracy z stringu
        /// </summary>
        private decimal OdczytajWymiarCzasuPracy(string str)
        {
            // Parses with the Polish culture so strings from DajJakoWymiarCzasuPracy round-trip
            // exactly.
            return decimal.Parse(str, System.Globalization.CultureInfo.GetCultureInfo("pl-pl"));
        }

        /// <summary>
        /// Parsuje wartość "Kwota" z stringu
        /// </summary>
        private decimal OdczytajKwoty(string str)
        {
            // Parses with the Polish culture so strings from DajJakoKwoty round-trip exactly.
            return decimal.Parse(str, System.Globalization.CultureInfo.GetCultureInfo("pl-pl"));
        }

        #endregion
    }
}
