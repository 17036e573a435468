/*
 * Sums pay-slip component rows per code and lays them out as four-slot rows of a pay-slip table.
 * DodajSkladnik is called for every input row first and fills the shared dictionary;
 * DajJakoWierszeTabeliPaska then reads it. It splits off transfer (X3P) and cash (X2G) entries per
 * currency and puts the rest into sector lists 1–5, each sorted. The output is sector 1 packed
 * four per row, then sectors 2–5 as side-by-side columns, then summary rows with totals, net
 * amounts and per-currency transfer and cash lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.XInfra.XKP.Dziedzinowa;

namespace Infra.KP.ListaPlac.Wydruki
{
    public class WierszTabeliPaska
    {
        public WierszTabeliPaska()
        {
            // Every table row has exactly four slots. The Sektor entry of each slot records which
            // sector's component the slot shows, even when the slot is left empty.
            NazwaSkladnika = new string[4];
            Wartosc = new decimal[4];
            Sektor = new int[4];
        }

        public string[] NazwaSkladnika { get; set; }
        public decimal[] Wartosc { get; set; }
        public int[] Sektor { get; set; }
    }

    public class SumaSkladnikowDoPaska
    {
        /// <summary>
        /// Keyed by component code, or by code + "\0" + currency symbol for X3P/X2G rows that carry
        /// a currency. This key shape is why the reading side splits on '\0'.
        /// </summary>
        private Dictionary<string, WartosciSkladnika> sumySkladnikow = new Dictionary<string, WartosciSkladnika>();

        /// <summary>
        /// Repeated codes are summed into one entry (transfer and cash codes one entry per currency);
        /// name, sector, deduction order and currency are taken from the first row seen for that entry.
        /// </summary>
        public void DodajSkladnik(DSWydrukListyPlac.SkladnikiDoPaskaRow skladnik)
        {
            WartosciSkladnika wSkladnika;
            // The '\0' separator keeps the code part recoverable. Example: an X3P row in EUR gets
            // the key "X3P\0EUR", which Split('\0')[0] turns back into "X3P".
            string klucz = skladnik.KodSkPl;
            if (!skladnik.IsSyWalutyNull()
                && (String.Equals(klucz, "X3P", StringComparison.CurrentCultureIgnoreCase)
                    || String.Equals(klucz, "X2G", StringComparison.CurrentCultureIgnoreCase)))
                klucz += "\0" + skladnik.SyWaluty;
            if (!sumySkladnikow.TryGetValue(klucz, out wSkladnika))
            {
                wSkladnika = new WartosciSkladnika();
                wSkladnika.KolejnoscPotracania = skladnik.KolejnoscPotrac;
                wSkladnika.NazwaDoPaska = skladnik.NazwaDoPaska;
                wSkladnika.RodzajMiaryEw = skladnik.RodzajMiaryEw[0];
                wSkladnika.Sektor = skladnik.Sektor;
                if (!skladnik.IsSyWalutyNull())
                    wSkladnika.SyWaluty = skladnik.SyWaluty;
            }
            wSkladnika.WartosbBilansowa += skladnik.WartoscBilansowa;
            wSkladnika.WartoscLP += skladnik.WartoscLP;
            wSkladnika.WartoscWalutaLP += skladnik.WartoscWalutyLP;
            // Stores a newly created entry. For an existing key it stores the same object again.
            sumySkladnikow[klucz] = wSkladnika;
        }

        /// <summary>
        /// uzyjWalutyBilansowej picks WartosbBilansowa instead of WartoscWalutaLP as the printed
        /// amount. The exception is sector 1 components with no currency symbol, which print
        /// WartoscLP.
        /// </summary>
        public WierszTabeliPaska[] DajJakoWierszeTabeliPaska(bool uzyjWalutyBilansowej)
        {
            const int ILOSC_SEKTOROW_KOLUMNOWYCH = 5;
            const int ILOSC_SKLADNIKOW_NA_WIERSZ = 4;
            // SortedList keys are currency symbols, so the transfer and cash lines come out
            // ordered by currency. A second dictionary entry with the same currency is merged into
            // the first.
            SortedList<string, WartosciSkladnika> skladnikiPrzelewy = new SortedList<string, WartosciSkladnika>();
            SortedList<string, WartosciSkladnika> skladnikiGotowka = new SortedList<string, WartosciSkladnika>();

            List<WierszTabeliPaska> wiersze = new List<WierszTabeliPaska>();

            List<WartosciSkladnika>[] posortowaneSkladnikiTabeliPaska = new List<WartosciSkladnika>[ILOSC_SEKTOROW_KOLUMNOWYCH];
            for (int i = 0; i < posortowaneSkladnikiTabeliPaska.Length; i++)
            {
                posortowaneSkladnikiTabeliPaska[i] = new List<WartosciSkladnika>();
            }

            foreach (string kod in sumySkladnikow.Keys)
            {
                var w = sumySkladnikow[kod];
                // Strips the currency suffix added by DodajSkladnik. Keys without '\0' come back
                // unchanged.
                string kodSkl = kod.Split('\0')[0];
                if (String.Equals(kodSkl, "X3P", StringComparison.CurrentCultureIgnoreCase)) //RŚD
                {
                    if (skladnikiPrzelewy.ContainsKey(w.SyWaluty))
                    {
                        var sk = skladnikiPrzelewy[w.SyWaluty];                        
                        sk.WartosbBilansowa += w.WartosbBilansowa;
                        sk.WartoscLP += w.WartoscLP;
                        sk.WartoscWalutaLP += w.WartoscWalutaLP;
                    }
                    else
                    {
                        // The dictionary's own object is stored here, so later merges for the same
                        // currency add into that object.
                        skladnikiPrzelewy.Add(w.SyWaluty, w);
                    }
                    continue;
                }
                if (String.Equals(kodSkl, "X2G", StringComparison.CurrentCultureIgnoreCase)) //Gotówka
                {
                    if (skladnikiGotowka.ContainsKey(w.SyWaluty))
                    {
                        var sk = skladnikiGotowka[w.SyWaluty];                        
                        sk.WartosbBilansowa += w.WartosbBilansowa;
                        sk.WartoscLP += w.WartoscLP;
                        sk.WartoscWalutaLP += w.WartoscWalutaLP;
                    }
                    else
                    {
                        skladnikiGotowka.Add(w.SyWaluty, w);
                    }
                    continue;
                }

                // Sektor is used as a 1-based index: values 1–5 go to lists 0–4, and any other
                // value throws. Each list therefore holds only one sector's components.
                posortowaneSkladnikiTabeliPaska[w.Sektor - 1].Add(w);
            }

            for (int i = 0; i < posortowaneSkladnikiTabeliPaska.Length; i++)
            {
                var skl = posortowaneSkladnikiTabeliPaska[i];
                // Every list holds one sector, so testing w1.Sektor is enough. Deductions (sector
                // 3) are ordered by KolejnoscPotracania, then by name ignoring case; all other
                // sectors are ordered by name ignoring case.
                skl.Sort((WartosciSkladnika w1, WartosciSkladnika w2) =>
                    {
                        int r = 0;
                        if (w1.Sektor == 3)
                        {
                            r = w1.KolejnoscPotracania.CompareTo(w2.KolejnoscPotracania);
                            if (r == 0)
                            {
                                r = String.Compare(w1.NazwaDoPaska, w2.NazwaDoPaska, true);
                            }
                        }
                        else
                        {
                            r = String.Compare(w1.NazwaDoPaska, w2.NazwaDoPaska, true);
                        }
                        return r;
                    });
            }

            #region Skladniki sektor 1

            List<WartosciSkladnika> sektor1 = posortowaneSkladnikiTabeliPaska[0];
            int ileWierszyDlaSektora1 = 0;
            if (sektor1.Count > 0)
            {
                // Ceiling division. Example: 9 components give 9 / 4 = 2 plus 1 for the remainder,
                // so 3 rows, with one filled slot in the last row.
                ileWierszyDlaSektora1 = (sektor1.Count / ILOSC_SKLADNIKOW_NA_WIERSZ)
                                        + (sektor1.Count % ILOSC_SKLADNIKOW_NA_WIERSZ == 0 ? 0 : 1);
            }
            for (int iWiersz = 0; iWiersz < ileWierszyDlaSektora1; iWiersz++)
            {
                WierszTabeliPaska w = new WierszTabeliPaska();
                wiersze.Add(w);
                for (int iSkladnikWWierszu = 0; iSkladnikWWierszu < ILOSC_SKLADNIKOW_NA_WIERSZ; iSkladnikWWierszu++)
                {
                    w.Sektor[iSkladnikWWierszu] = 1;
                    // Reads sector 1 left to right across rows. Row 1, slot 2 shows component 1 *
                    // 4 + 2 = 6.
                    int indeksSkladnikaDoDrukowania = iWiersz * ILOSC_SKLADNIKOW_NA_WIERSZ + iSkladnikWWierszu;
                    if (indeksSkladnikaDoDrukowania < sektor1.Count)
                    {
                        WartosciSkladnika skl = sektor1[indeksSkladnikaDoDrukowania];
                        w.NazwaSkladnika[iSkladnikWWierszu] = skl.NazwaDoPaska;
                        // Only sector 1 checks for a currency symbol. Sectors 2–5 below always
                        // print the balance or currency value.
                        if (!String.IsNullOrWhiteSpace(skl.SyWaluty))
                        {
                            if (uzyjWalutyBilansowej)
                            {
                                w.Wartosc[iSkladnikWWierszu] = skl.WartosbBilansowa;
                            }
                            else
                            {
                                w.Wartosc[iSkladnikWWierszu] = skl.WartoscWalutaLP;
                            }
                        }
                        else
                        {
                            w.Wartosc[iSkladnikWWierszu] = skl.WartoscLP;
                        }
                    }
                }
            }

            #endregion

            #region Skladniki sektor 2:5

            // Each column k shows sector k + 2, and the row count is the length of the longest of
            // those four lists. Example: 3 gross, 5 deductions, 0 additions and 1 sector-5
            // component give 5 rows; shorter columns leave their remaining slots empty.
            int ileWierszyDlaSektorow2do5 = posortowaneSkladnikiTabeliPaska.Skip(1).Max(s => s.Count);
            for (int iWiersz = 0; iWiersz < ileWierszyDlaSektorow2do5; iWiersz++)
            {
                WierszTabeliPaska w = new WierszTabeliPaska();
                wiersze.Add(w);
                for (int sektor = 0; sektor < ILOSC_SKLADNIKOW_NA_WIERSZ; sektor++)
                {
                    w.Sektor[sektor] = sektor + 2;
                    var skladnikiSektora = posortowaneSkladnikiTabeliPaska[sektor + 1];
                    if (iWiersz < skladnikiSektora.Count)
                    {
                        WartosciSkladnika skl = skladnikiSektora[iWiersz];
                        w.NazwaSkladnika[sektor] = skl.NazwaDoPaska;
                        if (uzyjWalutyBilansowej)
                        {
                            w.Wartosc[sektor] = skl.WartosbBilansowa;
                        }
                        else
                        {
                            w.Wartosc[sektor] = skl.WartoscWalutaLP;
                        }
                    }
                }
            }

            #endregion

            #region Skladniki sektor 6

            int ileSkarnikowWSektorze6 = skladnikiPrzelewy.Count + skladnikiGotowka.Count;
            // At least three rows, so the Brutto, Netto1 and Netto2 lines always have a place.
            // There are more rows when the transfer and cash currencies together exceed three.
            int iloscWierszySektor6 = Math.Max(3, ileSkarnikowWSektorze6);
            WierszTabeliPaska[] wierszeSektor6 = new WierszTabeliPaska[iloscWierszySektor6];
            // Gross is the sum of sector 2 (list index 1). Row 0 then shows sums of sectors 2, 3
            // and 4; sector 5 is not totalled.
            decimal brutto = posortowaneSkladnikiTabeliPaska[1].Sum(s => uzyjWalutyBilansowej ? s.WartosbBilansowa : s.WartoscWalutaLP);

            for (int i = 0; i < wierszeSektor6.Length; i++)
            {
                WierszTabeliPaska w = new WierszTabeliPaska();
                wierszeSektor6[i] = w;
                if (i == 0)
                {
                    w.NazwaSkladnika[0] = "Brutto:";
                    w.Wartosc[0] = brutto;
                    w.NazwaSkladnika[1] = "Potrącenia:";
                    w.Wartosc[1] = posortowaneSkladnikiTabeliPaska[2].Sum
                        (s => uzyjWalutyBilansowej ? s.WartosbBilansowa : s.WartoscWalutaLP);
                    w.NazwaSkladnika[2] = "Dodatki:";
                    w.Wartosc[2] = posortowaneSkladnikiTabeliPaska[3].Sum
                        (s => uzyjWalutyBilansowej ? s.WartosbBilansowa : s.WartoscWalutaLP);
                }
                else if (i == 1 && 
                         KPParGlob.DajObiekt(0, "GFCzyNetto1").tekstParam == "TAK") //nie ma znaczenia jaznak czasu - brany 1. obiekt
                {
                    // Netto1 subtracts only deductions whose KolejnoscPotracania is 0, while
                    // Netto2 below subtracts all deductions. Each appears only when its global
                    // parameter's text is "TAK". Example: gross 5000, deductions 800 (order 0) and
                    // 300 (order 2) give Netto1 4200 and Netto2 3900.
                    w.NazwaSkladnika[1] = "Netto1:";
                    w.Wartosc[1] = brutto - posortowaneSkladnikiTabeliPaska[2]
                        .Where(s => s.KolejnoscPotracania == 0)
                        .Sum(s => uzyjWalutyBilansowej ? s.WartosbBilansowa : s.WartoscWalutaLP);
                }
                else if (i == 2 &&
                         KPParGlob.DajObiekt(0, "GFCzyNetto2").tekstParam == "TAK") //nie ma znaczenia jaznak czasu - brany 1. obiekt
                {
                    w.NazwaSkladnika[1] = "Netto2:";
                    w.Wartosc[1] = brutto - posortowaneSkladnikiTabeliPaska[2]
                        .Sum(s => uzyjWalutyBilansowej ? s.WartosbBilansowa : s.WartoscWalutaLP);
                }

                // Slot 3 of the summary rows lists transfer currencies first, then cash
                // currencies. An empty group still reserves one row, with a zero placeholder line.
                // Example: 2 transfer currencies and 1 cash currency fill rows 0, 1 and 2.
                int iloscPrzelewow = Math.Max(1, skladnikiPrzelewy.Count);
                int iloscGotowki = Math.Max(1, skladnikiGotowka.Count);
                if (i < iloscPrzelewow)
                {
                    // The continue skips nothing further, because this is the last step for the
                    // row.
                    if (skladnikiPrzelewy.Count == 0)
                    {
                        w.NazwaSkladnika[3] = "Przelew:";
                        w.Wartosc[3] = 0.0M;
                        continue;
                    }
                    WartosciSkladnika skl = skladnikiPrzelewy.Values[i];
                    w.NazwaSkladnika[3] = "Przelew " + skl.SyWaluty.ToUpper() + ":";
                    w.Wartosc[3] = skl.WartoscWalutaLP;
                }
                else if (i < iloscPrzelewow + iloscGotowki)
                {
                    if (skladnikiGotowka.Count == 0)
                    {
                        w.NazwaSkladnika[3] = "Gotówka:";
                        w.Wartosc[3] = 0.0M;
                        continue;
                    }
                    int ind = i - iloscPrzelewow;
                    // Rows added only to reach the three-row minimum fall past the cash entries
                    // and leave slot 3 empty.
                    if (ind < skladnikiGotowka.Count)
                    {
                        WartosciSkladnika skl = skladnikiGotowka.Values[ind];
                        w.NazwaSkladnika[3] = "Gotówka " + skl.SyWaluty.ToUpper() + ":";
                        w.Wartosc[3] = skl.WartoscWalutaLP;
                    }                    
                }
            }
            // Summary rows always come last, after sector 1 and after sectors 2–5.
            wiersze.AddRange(wierszeSektor6);

            #endregion

            return wiersze.ToArray();
        }
    }
}
