/*
 * Copies one payroll component between two payroll lists, and gathers the settings and data used
 * to print payroll slips. The copy runs in one database transaction: it checks the component,
 * clears or rejects an existing copy on the target list, and reads the source rows. For each row
 * it finds the employee's contract in the target month, adds the person to the target list if
 * needed and appends the component with the next position number. The print helpers read global
 * parameters into logo and address settings. `DajDaneWydrukListyPlac` refreshes stale statistics,
 * fills the persons and components tables for the chosen print kind, filters them by payment
 * method and sets a grouping key on each person. The last methods pass register queries through
 * and build a display number for each list.
 */
using System;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using System.Drawing;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Statystyki;
using System.IO;
using System.Windows.Forms;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Kopiowanie wartości
        /// <summary>
        /// Preconditions: the component code must exist in the component dictionary and must not be
        /// of type "A" (absence). Otherwise an ArgumentException is thrown before anything is
        /// written. Contracts and positions are looked up for the target list's settlement month,
        /// not the source's. Source rows whose employee has no matching contract on the first or
        /// last day of that month are skipped without error.
        /// </summary>
        internal void KopiujSkladnikZListyDoListy(KPWyplatyRejestr listaPlac, KPWyplatyRejestr listaZrodlowa, string kodSkladnika, bool nadpisacSkladnik)
        {
            XSlSkPl xinfSkPl = XSlSkPl.DajObiekt(kodSkladnika);
            if (xinfSkPl == null) throw new ArgumentException("Nieodnaleziona składnika dla podanego kodu: " + kodSkladnika, "kodSkladnika");
            // sySlowSkPl is compared to "A" ignoring case. This rejection happens before the
            // transaction is opened, so nothing is read or written for an absence component.
            if (string.Equals("A", xinfSkPl.sySlowSkPl.ToString(), StringComparison.CurrentCultureIgnoreCase)) throw new ArgumentException("Nie można kopiować składników absencji", "kodSkladnika");
            using (ITransakcjaBD t = new TransakcjaBDDostepBd(upr.DajDostepBd()))
            {
                var rokMiesiacObracza = new RokMiesiac(listaPlac.rokObrach.Value,listaPlac.mcObrach.Value);
                // A component already on the target list is either removed first (when
                // overwriting) or makes the copy fail. So a copy never leaves two sets of the same
                // component on one list.
                if (KPWyplatySkladniki.CzyIstniejeWyplataSklanika(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, rokMiesiacObracza, listaPlac.nrListy.Value, kodSkladnika))
                {
                    if (nadpisacSkladnik)
                        KPWyplatySkladniki.UsunSkladnikZListyPlac(listaPlac.okresO.Value, listaPlac.rejestrLP.Value, rokMiesiacObracza, listaPlac.nrListy.Value, kodSkladnika);
                    else throw new ArgumentException("Kopiowany składnik istnieje już na docelowej liście płac.", "kodSkladnika");
                }                
                DSKPWyplatySkladniki ds = new DSKPWyplatySkladniki();
                // Source rows are read by period, settlement year/month, register and component
                // code; rows of the other lists of that month are skipped in the loop below.
                KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPKodSkl(ds,listaZrodlowa.okresO.Value, listaZrodlowa.rokObrach.Value, listaZrodlowa.mcObrach.Value, listaZrodlowa.rejestrLP.Value, kodSkladnika);
                CntrlZatrudnienie cntrlZatrudnienie = new CntrlZatrudnienie(upr);
                CntrlXSOUser cntrlxSOUser = new CntrlXSOUser(upr);
                CntrlXSODef cntrlxsodef=new CntrlXSODef(upr);
                // The module's basic model for the target period; it is used only to find an
                // organisational-structure node for persons newly added to the target list.
                int nrDefSoOsoby = cntrlxSOUser.DajPodstawowyModelModulu(listaPlac.okresO.Value, "NKP");
                foreach (DSKPWyplatySkladniki.KpWyplatySkladnikiRow rw in ds.KpWyplatySkladniki)
                {
                    if (rw.NrListy != listaZrodlowa.nrListy.Value)
                        continue;
                    // The contract is sought on the first day of the target month and, if none is
                    // valid then, on the last day. For example, a contract starting mid-month is
                    // missed by the first lookup but found by the second.
                    UmowaIdentyfikator umowaData = cntrlZatrudnienie.DajUmoweWaznaNaDzien(rw.NrEwid, KPEnumParser.DajTypUmowy(rw.TypUmowy), KPEnumParser.DajTypUmowyOPrace(rw.PodstDodat), rokMiesiacObracza.PoczatekMiesiaca);
                    if (umowaData == null)
                    {
                        umowaData = cntrlZatrudnienie.DajUmoweWaznaNaDzien(rw.NrEwid, KPEnumParser.DajTypUmowy(rw.TypUmowy), KPEnumParser.DajTypUmowyOPrace(rw.PodstDodat), rokMiesiacObracza.KoniecMiesiaca);
                    }
                    if (umowaData == null)
                        continue;
                    KrotkieDaneUmowy daneUmowyDoDodatku = cntrlZatrudnienie.DajUmoweKrotkieDane(umowaData);
                    //jeśli nie ma osoby na liście płac docelowej to ją dodajemy
                    if (!KPWyplatyOsoby.CzyIstnieje(listaPlac.okresO, listaPlac.rejestrLP, listaPlac.rokObrach, listaPlac.mcObrach,listaPlac.nrListy, umowaData.NrEwid, umowaData.NrUmowy,(char?)KPEnumRozszerzenia.DajKod(umowaData.TypUmowy)[0]))
                    {
                        // The latest record up to the month's end supplies the payment place,
                        // plant and cell for the new person row. The structure address is built
                        // only from its non-empty parts: position with prefix XSS, cell with XSK,
                        // plant with XSZ.
                        KPKHP kphpUA = KPKHP.DajObiektOstatniPrzedDataTylkoUA(daneUmowyDoDodatku.NrEwid, daneUmowyDoDodatku.TypUmowy, daneUmowyDoDodatku.NrUmowy,rokMiesiacObracza.KoniecMiesiaca);
                        List<string> adresSO=new List<string>();
                        if (!string.IsNullOrEmpty(kphpUA.stanowPr))
                            adresSO.Add("XSS"+kphpUA.stanowPr);
                        if (!string.IsNullOrEmpty(kphpUA.komorka))
                            adresSO.Add("XSK" + kphpUA.komorka);
                        if (!string.IsNullOrEmpty(kphpUA.zaklad))
                            adresSO.Add("XSZ" + kphpUA.zaklad);
                        // When no structure node matches the address, both the definition number
                        // and the position index passed to the new row fall back to 0.
                        var pwdef = cntrlxsodef.DajWezelZawierajacyWartosciWAdresie(nrDefSoOsoby, adresSO.ToArray());
                        new KPWyplatyOsoby(listaPlac.okresO, listaPlac.rejestrLP, listaPlac.rokObrach, listaPlac.mcObrach, listaPlac.nrListy, umowaData.NrEwid, umowaData.NrUmowy, daneUmowyDoDodatku.TypUmowy, daneUmowyDoDodatku.PodstDodat, kphpUA.miejsceWypl, kphpUA.zaklad, kphpUA.komorka, pwdef?.nrDef??0,pwdef?.lpPoz??0, "0", kphpUA.nzMiejsceWypl, XKOP.DajObiekt("XKP", kphpUA.nrEwid).nazwaSkr,upr.Login,DateTime.Now).Dopisz();
                    }
                    // The position id is the list's current maximum plus one, queried again for
                    // every row after the previous one is appended. For example, a maximum of 7
                    // gives 8, then 9 for the next copied row. Amounts, currency and counters come
                    // from the source row; contract number, type and kind come from the contract
                    // found for the target month.
                    var wyplSkl = new KPWyplatySkladniki(listaPlac.okresO, listaPlac.rejestrLP, listaPlac.rokObrach, listaPlac.mcObrach,listaPlac.nrListy, KPWyplatySkladniki.DajMaxIdPozycjiLP(listaPlac.okresO.Value,listaPlac.rejestrLP.Value,listaPlac.rokObrach.Value,listaPlac.mcObrach.Value,listaPlac.nrListy.Value)+1, 
                        rw.NrEwid, daneUmowyDoDodatku.NrUmowy, daneUmowyDoDodatku.TypUmowy, daneUmowyDoDodatku.NrUmowy, daneUmowyDoDodatku.PodstDodat, rw.KodSkPl, rw.OpisPzycji, rw.WartoscLP, null, null, null, null, listaPlac.rokObrach, 
                        listaPlac.mcObrach, 0, rw.IsSyWalutyNull() ? null : rw.SyWaluty, rw.KursDoWalutyBilansowej,rw.WartoscBilansowa,rw.KursDoWalutyLP,rw.WartoscWalutyLP,rw.SymbDokPlac,rw.NrDokumZrodlo,"0",rw.KolejnoscObliczania,rw.KolejnoscPotracania,rw.IloscDniPracy,rw.DniRobAbsencji,rw.GodzRobAbsencji,rw.IndeksK,upr.Login,DateTime.Now);
                    wyplSkl.Dopisz();
                }
                // Reached only after every source row has been appended; an exception anywhere in
                // the loop skips this call.
                t.ZatwierdzPrzyDispose();
            }
        }
        #endregion
        #region Wydruk listy płac

        /// <summary>
        /// True only for the single-slip print kind when GFLogoJak is "1" or "2", the same two
        /// values `DajDrukowaneLogoPrzyPaskuListyPlac` knows how to load. Any exception, including
        /// one from reading the parameter, yields false.
        /// </summary>
        public bool CzyDrukowacLogoPrzyPasku(WydrukListyPlacWarunki warunki)
        {
            bool ret = false;
            try
            {
                if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
                {
                    string str = KPParGlob.DajWartosc(0, "GFLogoJak");
                    if (!string.IsNullOrEmpty(str) && (str == "1" || str == "2"))
                    {
                        ret = true;
                    }
                }
            }
            catch { /* ignored */ }

            return ret;
        }

        /// <summary>
        /// Czy drukować adres firmy przy pasku listy płac
        /// </summary>
        public bool CzyDrukowacAdresPrzyPasku(WydrukListyPlacWarunki warunki)
        {
            // The result is false unless the print kind is single slips and GFLogoAdres holds
            // "true". Errors while reading also give false.
            bool ret = false;
            try
            {
                if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
                {
                    string bv = KPParGlob.DajWartosc(0, "GFLogoAdres");
                    // The match is exact against lower-case "true", so "True" or "TRUE" does not
                    // switch the address on.
                    if (!string.IsNullOrEmpty(bv) && bv == bool.TrueString.ToLower())
                    {
                        ret = true;
                    }
                }
            }
            catch { /* ignored */ }

            return ret;
        }

        /// <summary>
        /// The default is Left, which is also returned for every other print kind and when reading
        /// the parameter throws.
        /// </summary>
        public LeftRightAlignment DajStroneWydrukuLogo(WydrukListyPlacWarunki warunki)
        {
            LeftRightAlignment ret = LeftRightAlignment.Left;
            try
            {
                if (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski)
                {
                    /* P = prawej, cokolwiek innego to Lewa */
                    string str = KPParGlob.DajWartosc(0, "GFLogoStrona");
                    if (!string.IsNullOrEmpty(str) && str == "P")
                    {
                        ret = LeftRightAlignment.Right;
                    }
                }
            }
            catch { /* ignored */ }

            return ret;
        }

        /// <summary>
        /// GFLogoJak "1" loads the logo bytes stored with the active company features record; "2"
        /// loads a picture by the numeric index in GFLogoPlik. Any other value, a missing logo or
        /// any exception returns null. Unlike the flag methods above, this one does not check the
        /// print kind.
        /// </summary>
        public Image DajDrukowaneLogoPrzyPaskuListyPlac()
        {
            Image img = null;
            try
            {
                string drukujLogo = KPParGlob.DajWartosc(0, "GFLogoJak");
                if (!string.IsNullOrEmpty(drukujLogo))
                {
                    if (drukujLogo == "1")
                    {
                        XFirmaCechy firmaCechy = XFirmaCechy.DajObiektAktywny(XInfra.CntrlXOkresy.okresFirmy.okresO, "XFC");
                        XFirmaCechyLogo logo = XFirmaCechyLogo.DajObiekt(firmaCechy.okresO, firmaCechy.sySlow, firmaCechy.syPodm);
                        if (logo != null && logo.logo != null)
                        {
                            using (MemoryStream mem = new MemoryStream())
                            {
                                mem.Write(logo.logo, 0, logo.logo.Length);
                                // The stream is rewound before FromStream and the image is copied so it outlives the stream.
                                mem.Position = 0;
                                using (Image tmp = Image.FromStream(mem))
                                    img = new Bitmap(tmp);
                            }
                        }
                    }
                    else if (drukujLogo == "2")
                    {
                        string strIndeksObrazu = KPParGlob.DajWartosc(0, "GFLogoPlik");
                        if (!string.IsNullOrEmpty(strIndeksObrazu))
                        {
                            int nrGrafiki;
                            // A non-numeric index leaves the image null rather than failing.
                            if (int.TryParse(strIndeksObrazu, out nrGrafiki))
                            {
                                CntrlXPliki cntrlXPliki = new CntrlXPliki(upr);
                                img = cntrlXPliki.DajObraz(nrGrafiki);
                            }
                        }
                    }
                }
            }
            catch { /* ignored */ }

            return img;
        }

        /// <summary>
        /// Returns the fixed label "Miejsce wypłaty" unless GFNazwaXMW equals "True" (ignoring
        /// case) and the XMW dictionary header exists; then the header's name is used. Unlike the
        /// settings readers above, exceptions here are not caught.
        /// </summary>
        public string DajNazweKryteriumMiejsceWyplatyDoWydruku()
        {
            string ret = "Miejsce wypłaty";
            string str = KPParGlob.DajWartosc("GFNazwaXMW");
            if (str != null && string.Equals(str, bool.TrueString, StringComparison.CurrentCultureIgnoreCase))
            {
                XNagObEw nnbnO = XNagObEw.DajXNagObEw("XMW");
                if (nnbnO != null)
                {
                    ret = nnbnO.nzSlow;
                }
            }

            return ret;
        }

        /// <summary>
        /// Steps, in order: refresh stale statistics when grouping by a model, clear the dataset,
        /// and fill persons and components by print kind. Then drop persons without the selected
        /// payment method and set each person's grouping key and description. The four single-list
        /// kinds read one list from `warunki.ListaPlac`; the other kinds aggregate across lists of
        /// `warunki.RejestrLP` in the chosen currency.
        /// </summary>
        public void DajDaneWydrukListyPlac(WydrukListyPlacWarunki warunki, DSWydrukListyPlac ds)
        {
            bool czyWydrUKrotke = ((warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaKasowa) ||
                                    (warunki.RodzajWydruku == RodzajWydrukuEnum.Pojedyncza) || 
                                    (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa) ||
                                    (warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza));
            #region Obliczenie statestyk do wydruku
            // Statistics are needed only for the two criteria that group by a model node. The
            // dates to check come from the same selection (single list, monthly or cumulative)
            // that fills the dataset below.
            if (warunki.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg ||
                warunki.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia)
            {
                CntrlKPStatystyki cntrlKPStatystyki = new CntrlKPStatystyki(upr);
                DateTime[] datyNaliczStatystyk;
                if (czyWydrUKrotke)
                {
                    datyNaliczStatystyk = KPWyplatyOsoby.DajDatyNaliczeniaStatystykDoWydrukuPaskaListyPlac(CntrlXOkresy.okresFirmy.okresO, 
                        warunki.ListaPlac.rejestrLP.Value,
                        new RokMiesiac(warunki.ListaPlac.rokObrach.Value,warunki.ListaPlac.mcObrach.Value),
                        warunki.ListaPlac.nrListy.Value);

                }
                else
                {
                    if (warunki.RodzajWydruku == RodzajWydrukuEnum.ZbiorczoMiesiacPaski)
                    {
                        // The value of OkresSumowaniaJako is read without a null check; with
                        // monthly summed slips it must be set.
                        if (warunki.OkresSumowaniaJako.Value == OkresSumowaniaJakoEnum.MiesiacObrachunkowy)
                        {
                            datyNaliczStatystyk = KPWyplatyOsoby.DajDatyNaliczeniaStatystykDoWydrukuPaskaZbiorczegoZaMcObrach(
                                warunki.RejestrLP,
                                warunki.RokMiesiacObrachWyplaty.Value,
                                warunki.WalutaWydrukuBilansowa,
                                warunki.WalutaWydrukuSymbol);
                        }
                        else // OkresSumowaniaJakoEnum.MiesiacWyplaty
                        {
                            datyNaliczStatystyk =
                                KPWyplatyOsoby.DajDatyNaliczeniaStatystykDoWydrukuPaskaZbiorczegoZaMcWyplaty(
                                    warunki.RejestrLP,
                                    warunki.RokMiesiacObrachWyplaty.Value,
                                    warunki.WalutaWydrukuBilansowa,
                                    warunki.WalutaWydrukuSymbol);
                        }
                    }
                    else
                    {
                        datyNaliczStatystyk = KPWyplatyOsoby.DajDatyNaliczeniaStatystykDoWydrukuPaskaSkumulowanego(
                            warunki.RejestrLP,
                            warunki.DataWyplaty.Value,
                            warunki.WalutaWydrukuBilansowa,
                            warunki.WalutaWydrukuSymbol);
                    }
                }
                // Only dates whose daily calculation is not current are recalculated, so repeated
                // prints of unchanged data skip the recomputation.
                foreach (DateTime data in datyNaliczStatystyk)
                {
                    if (!cntrlKPStatystyki.CzyNaliczenieJestAktualne(XKPConst.SymbolXNagObEw, data))
                    {
                        cntrlKPStatystyki.PrzeliczNaliczenieDzienne(XKPConst.SymbolXNagObEw, data);
                    } 
                }
            }
            #endregion obliczenie statestyk
            // The dataset is cleared only after the statistics step, so every print starts from
            // empty tables.
            ds.Clear();
            // Criteria other than the two model-based ones pass -1 as the model number. For
            // example, Alfabetycznie gives -1 and `warunki.NrDefModelu` is ignored.
            int nrDefModelu = warunki.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg ||
                 warunki.KryteriumDodatkowe == DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia ?
                 warunki.NrDefModelu : -1;
            if (czyWydrUKrotke)
            {
                KPWyplatyRejestr listaPlac = warunki.ListaPlac;
                RokMiesiac rokMiesiacObracza = new RokMiesiac(listaPlac.rokObrach.Value, listaPlac.mcObrach.Value);
                KPWyplatyOsoby.DajOsobyDoWydrukuPaskaListyPlac(CntrlXOkresy.okresFirmy.okresO,
                    listaPlac.rejestrLP.Value,
                    rokMiesiacObracza,
                    listaPlac.nrListy.Value, nrDefModelu,
                    warunki.NrSegmentuDoPodzialuModelu,
                    ds.OsobyDoPaska);
                KPWyplatySkladniki.DajSkladnikiDoWydrukuPaskaListyPlac(CntrlXOkresy.okresFirmy.okresO,
                    listaPlac.rejestrLP.Value,
                    rokMiesiacObracza,
                    listaPlac.nrListy.Value,
                    ds.SkladnikiDoPaska);
            }
            else
            {
                // Every non-single kind except monthly summed slips is treated as cumulative by
                // payment date and uses `warunki.DataWyplaty`.
                if (warunki.RodzajWydruku != RodzajWydrukuEnum.ZbiorczoMiesiacPaski)
                {
                    KPWyplatyOsoby.DajOsobyDoWydrukuPaskaSkumulowanego(
                        warunki.RejestrLP,
                        warunki.DataWyplaty.Value,
                        warunki.WalutaWydrukuBilansowa,
                        warunki.WalutaWydrukuSymbol,
                        nrDefModelu,
                        warunki.NrSegmentuDoPodzialuModelu,
                        warunki.WybraneListyPlac,
                        ds.OsobyDoPaska);
                    KPWyplatySkladniki.DajSkladnikiDoWydrukuPaskaSkumulowanego(
                        warunki.RejestrLP,
                        warunki.DataWyplaty.Value,
                        warunki.WalutaWydrukuBilansowa,
                        warunki.WalutaWydrukuSymbol,
                        warunki.WybraneListyPlac,
                        ds.SkladnikiDoPaska);
                }
                else
                {
                    if (warunki.OkresSumowaniaJako.Value == OkresSumowaniaJakoEnum.MiesiacObrachunkowy)
                    {
                        KPWyplatyOsoby.DajOsobyDoWydrukuPaskaZbiorczoZaMiesiacObrach(
                            warunki.RejestrLP,
                            warunki.RokMiesiacObrachWyplaty.Value,
                            warunki.WalutaWydrukuBilansowa,
                            warunki.WalutaWydrukuSymbol,
                            nrDefModelu,
                            warunki.NrSegmentuDoPodzialuModelu,
                            warunki.WybraneListyPlac,
                            ds.OsobyDoPaska);
                        KPWyplatySkladniki.DajSkladnikiDoWydrukuPaskaZbiorcegoZaMcObrach(
                            warunki.RejestrLP,
                            warunki.RokMiesiacObrachWyplaty.Value,
                            warunki.WalutaWydrukuBilansowa,
                            warunki.WalutaWydrukuSymbol,
                            warunki.WybraneListyPlac,
                            ds.SkladnikiDoPaska);
                    }
                    else // OkresSumowaniaJakoEnum.MiesiacWyplaty
                    {
                        KPWyplatyOsoby.DajOsobyDoWydrukuPaskaZbiorczoZaMiesiacWyplaty(
                            warunki.RejestrLP,
                            warunki.RokMiesiacObrachWyplaty.Value,
                            warunki.WalutaWydrukuBilansowa,
                            warunki.WalutaWydrukuSymbol,
                            nrDefModelu,
                            warunki.NrSegmentuDoPodzialuModelu,
                            warunki.WybraneListyPlac,
                            ds.OsobyDoPaska);
                        KPWyplatySkladniki.DajSkladnikiDoWydrukuPaskaZbiorcegoZaMcWyplaty(
                            warunki.RejestrLP,
                            warunki.RokMiesiacObrachWyplaty.Value,
                            warunki.WalutaWydrukuBilansowa,
                            warunki.WalutaWydrukuSymbol,
                            warunki.WybraneListyPlac,
                            ds.SkladnikiDoPaska);
                    }
                }
            }

            #region Usuwanie wierszy późniejszych
            // usuń wiersze na których nie ma wypłaty gotówkowej/przelewem w zależności
            // checkboxa i usuń wierdze w składnikach tej samej osoby
            if ((warunki.RodzajWydruku == RodzajWydrukuEnum.Pojedyncza ||
                 warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPokwitowaniowa) &&
                 warunki.SposobWyplaty.HasValue &&
                 warunki.SposobWyplaty.Value != SposobWyplatyEnum.Oba)
            {
                // Iterating from the last index keeps the indices of rows not yet visited valid
                // even if a deletion removes a row from the table at once.
                for (int x = ds.OsobyDoPaska.Count - 1; x >= 0; x--)
                {
                    bool czyPrzelew = false;
                    bool czyGotowka = false;
                    DSWydrukListyPlac.OsobyDoPaskaRow oRow = ds.OsobyDoPaska[x];
                    // Components are reached through the dataset relation from each person, so a
                    // person and their component rows are deleted together.
                    DSWydrukListyPlac.SkladnikiDoPaskaRow[] skRows = oRow.GetSkladnikiDoPaskaRows();
                    foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skRow in skRows)
                    {
                        // A row counts only when its LP-currency value is non-zero. For example,
                        // X2G with 0 and X3P with 2500 under the Gotowka choice leave czyGotowka
                        // false, so that person is removed.
                        if (string.Equals(skRow.KodSkPl, "X2G", StringComparison.CurrentCultureIgnoreCase) &&
                            skRow.WartoscWalutyLP != decimal.Zero)
                        {
                            czyGotowka = true;
                        }
                        else if (string.Equals(skRow.KodSkPl, "X3P", StringComparison.CurrentCultureIgnoreCase) &&
                                 skRow.WartoscWalutyLP != decimal.Zero)
                        {
                            czyPrzelew = true;
                        }
                        // Once both flags are set, no later component can change the outcome, so
                        // the scan stops.
                        if (czyGotowka && czyPrzelew)
                            break;
                    }
                    // The two checks are independent; Oba never reaches this loop because the
                    // outer condition excludes it.
                    if (warunki.SposobWyplaty.Value == SposobWyplatyEnum.Gotowka && !czyGotowka)
                    {
                        foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skRow in skRows)
                        {
                            skRow.Delete();
                        }
                        oRow.Delete();
                    }
                    if (warunki.SposobWyplaty.Value == SposobWyplatyEnum.Przelew && !czyPrzelew)
                    {
                        foreach (DSWydrukListyPlac.SkladnikiDoPaskaRow skRow in skRows)
                        {
                            skRow.Delete();
                        }
                        oRow.Delete();
                    }

                }
                // This makes the deletions final before the loop below reads fields, which a row
                // still marked Deleted would not allow.
                ds.AcceptChanges();
            }
            #endregion
            #region uzupełnienie opisu kryterium
            CntrlXSODef cntrlxSODef = new CntrlXSODef(upr);
            // The cache is keyed by segment symbol and value, so DajOpisWezla is called once for
            // each distinct segment rather than once per person.
            Dictionary<string, string> opisyKluczy = new Dictionary<string, string>();
            foreach (DSWydrukListyPlac.OsobyDoPaskaRow row in ds.OsobyDoPaska)
            {
                // For any criterion not listed, the key and description stay unset.
                switch (warunki.KryteriumDodatkowe)
                {
                    case DodatkoweKryteriumPodzialuEnum.Alfabetycznie:
                        // Adding the char ' ' joins surname and first name with a single space.
                        row.KryteriumDodatkoweKlucz = row.Nazwisko + ' ' + row.Imie1;
                        break;
                    case DodatkoweKryteriumPodzialuEnum.WgStrukturyOrg:
                    case DodatkoweKryteriumPodzialuEnum.WgGrupZatrudnienia:
                        if (!row.IsSySlowSegmentuSONull())
                        {
                            row.KryteriumDodatkoweKlucz = row.SySlowSegmentuSO + ' ' + row.WartoscSegmentuSO;
                            if (!opisyKluczy.ContainsKey(row.KryteriumDodatkoweKlucz))
                            {
                                opisyKluczy.Add(row.KryteriumDodatkoweKlucz, cntrlxSODef.DajOpisWezla(row.SySlowSegmentuSO, row.WartoscSegmentuSO));
                            }
                            row.KryteriumDodatkoweOpisKlucza = row.NazwaSlowSegmentuSO + " - " + opisyKluczy[row.KryteriumDodatkoweKlucz];
                        }
                        else // komórki KP brak w strukturach organizacyjnego SO
                        {
                            // All persons without a structure segment share the key "(brak)".
                            // Their description still names their own cell.
                            row.KryteriumDodatkoweKlucz = "(brak)";
                            row.KryteriumDodatkoweOpisKlucza = "Komórka " + row.Komorka + " - Brak segmentu w strukturze organizacyjnej";
                        }
                        break;
                    case DodatkoweKryteriumPodzialuEnum.WgStanowiskKosztow:
                        row.KryteriumDodatkoweKlucz = row.SyStan;
                        row.KryteriumDodatkoweOpisKlucza = row.SyStan + " - " + row.NazwaSyStan;
                        break;
                }
            }
            #endregion
        }
        #endregion Wydruk listy płac

        #region wywołania bezpośrednio z warstwy bazodanowej
        public DateTime[] DajDatyWyplatyDlaRejestruIMcaBezListy0(char rejestrLP, RokMiesiac rokMiesiacObrach)
        {
            // The firm's current period is added here; the other query wrappers pass only the
            // register and a date or month.
            return KPWyplatyRejestr.DajDatyWyplatyDlaRejestruIMcaBezListy0(CntrlXOkresy.okresFirmy.okresO, rejestrLP, rokMiesiacObrach);
        }

        public string[] DajWalutyListPlacDlaRejestruIDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty)
        {
            return KPWyplatyRejestr.DajWalutyListPlacDlaRejestruIDatyWyplatyBezListy0(rejestrLP, dataWyplaty);
        }

        public string[] DajWalutyListPlacDlaRejestruIMcaObrachBezListy0(char rejestrLP, RokMiesiac rokMiesiacObrach)
        {
            return KPWyplatyRejestr.DajWalutyListPlacDlaRejestruIMcaObrachBezListy0(rejestrLP, rokMiesiacObrach);
        }

        public string[] DajWalutyListPlacDlaRejestruIMcaWyplatyBezListy0(char rejestrLP, RokMiesiac rokMiesiacWyplaty)
        {
            return KPWyplatyRejestr.DajWalutyListPlacDlaRejestruIMcaWyplatyBezListy0(rejestrLP, rokMiesiacWyplaty);
        }

        public void DajListyPlacDlaRejestruDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty,
            DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            // The table is cleared first so repeated calls replace the rows instead of adding to
            // them.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruDatyWyplatyBezListy0(rejestrLP, dataWyplaty, dt);
            foreach (var row in dt)
            {
                // The display number is the upper-cased register, a four-digit year, a two-digit
                // month and a four-digit list number. For example, register 'a', year 2021, month
                // 3 and list 12 give "A/2021/03/0012".
                row.CustNrListy = $"{row.RejestrLP.ToUpper()}/{row.RokObrach:0000}/{row.McObrach:00}/{row.NrListy:0000}";
            }
        }
        /// <summary>
        /// The register is nullable here and the payment dates form a range from dataWyplatyOd to
        /// dataWyplatyDo. Each returned row gets the same display number format as the single-date
        /// variant.
        /// </summary>
        public void DajListyPlacDlaRejestruDatWyplatyBezListy0(char? rejestrLP, DateTime dataWyplatyOd,DateTime dataWyplatyDo,
            DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruDatWyplatyBezListy0(rejestrLP, dataWyplatyOd, dataWyplatyDo, dt);
            foreach (var row in dt)
            {
                row.CustNrListy = $"{row.RejestrLP.ToUpper()}/{row.RokObrach:0000}/{row.McObrach:00}/{row.NrListy:0000}";
            }
        }

        /// <summary>
        /// Same as the single-date variant, but only lists in the currency walutaLp are returned.
        /// </summary>
        public void DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(char rejestrLP, DateTime dataWyplaty, string walutaLp,
            DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruWalutyDatyWyplatyBezListy0(rejestrLP, dataWyplaty, walutaLp, dt);
            foreach (var row in dt)
            {
                row.CustNrListy = $"{row.RejestrLP.ToUpper()}/{row.RokObrach:0000}/{row.McObrach:00}/{row.NrListy:0000}";
            }
        }

        /// <summary>
        /// Lists are chosen by settlement month instead of payment date; display numbers are built
        /// in the same way.
        /// </summary>
        public void DajListyPlacDlaRejestruMcaObrachBezListy0(char rejestrLP, RokMiesiac rokMiesiacObrach,
            DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruMcaObrachBezListy0(rejestrLP, rokMiesiacObrach, dt);
            foreach (var row in dt)
            {
                row.CustNrListy = $"{row.RejestrLP.ToUpper()}/{row.RokObrach:0000}/{row.McObrach:00}/{row.NrListy:0000}";
            }
        }
        #endregion

    }
}
