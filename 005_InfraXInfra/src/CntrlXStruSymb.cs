/*
 * Manages symbol structure definitions, the split of a key column's symbol into members, for two
 * tables: EMKAIM with column SyMat and XSZlec with column SyZlec. PokazSlownik is the
 * permission-checked entry that opens the main form; the internal methods serve the forms by
 * translating between display names and codes, computing member length limits, validating a member
 * set, and saving or deleting a structure. Saving writes the header then the members, deleting
 * removes the members then the header, each in one transaction that is rolled back and rethrown on
 * failure.
 */
using System;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.XInfra.Refleksja;
using Infra.Standardy;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.Formy;

namespace Infra.XInfra {
    // XX-STRU-SYMB
    [InfraExecutable("Infra", "Definicja struktur symobli")]
    [DbVersion(1,43)]
    public class CntrlXStruSymb {
        public const int MaxDlugoscSymboluKAIM = 30;
        public const int MaxDlugoscSymboluZLEC = 20;
        public const int DomyslnaDlugoscSymbolu = 20;

        public const string TablicaEMKAIM = "EMKAIM";
        const string EMKAIMNazwa = "Kartoteka indeksów asortymentowych";
        const string KolumnaEMKAIM = "SyMat";
        const string EMKAIMKolumnaNazwa = "Symbol asortymentu";

        public const string TablicaXSZlec = "XSZlec";
        const string XSZlecNazwa = "Słownik zleceń-obiektów ewidencyjnych";
        const string KolumnaXSZlec = "SyZlec";
        const string XSZlecKolumnaNazwa = "Symbol zlecenia-obiektu ewidencyjnego";

        /// <summary>
        /// Display names in EMKAIM, XSZlec order; these private name constants are what
        /// DajKodTabeli and DajNazweKolumny match against.
        /// </summary>
        public static readonly string[] NazwyTabel = { EMKAIMNazwa, XSZlecNazwa };

        Uprawnienia upr = null;

        public CntrlXStruSymb(Uprawnienia upr) {
            this.upr = upr;
        }

        public static CntrlXStruSymb DajUchwyt(Uprawnienia upr) {
            return new CntrlXStruSymb(upr);
        }

        [InfraExecutable("Infra", "Definicja struktur symobli")]
        [InfraPerm("XX", "STRU", "SYMB")]
        public void PokazSlownik() {
            // Without permission XX/STRU/SYMB only the no-permission message is shown; the form
            // works on the company's current period and is disposed when its dialog closes.
            if (upr.CzyUprawniony("XX", "STRU", "SYMB")) {
                using (FrmXStruSymb f = new FrmXStruSymb(upr, this, CntrlXOkresy.okresFirmy))
                    f.ShowDialog();
            }
            else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Maps a table code to its stored structure for that table's fixed key column in the given
        /// period; any other code throws ArgumentException.
        /// </summary>
        public XStruSymb DajStruktureSymbolu(string tablica, int okresO) {
            if (tablica == TablicaEMKAIM) {
                return XStruSymb.DajObiekt(okresO, TablicaEMKAIM, KolumnaEMKAIM);
            }
            else if (tablica == TablicaXSZlec) {
                return XStruSymb.DajObiekt(okresO, TablicaXSZlec, KolumnaXSZlec);
            }
            else {
                throw new ArgumentException("Nieznana tablica dla struktury, dopuszczalne tablice to EMKAIM, XSZlec");
            }
        }

        #region Operacje wewnętrzne
        /// <summary>
        /// Both tables are cleared first so a reload replaces rows instead of appending; members
        /// come sorted by member number.
        /// </summary>
        internal DSXStruSymbMod GetData(DSXStruSymbMod ds,int okresO) {
            ds.XStruSymb.Clear();
            ds.XStruSymbCzl.Clear();

            XStruSymb.DajWszystkoDlaOkresu(ds, okresO);
            XStruSymbCzl.DajWszystkoDlaOkresuSortNrCzl(ds, okresO);
            return ds;
        }

        /// <summary>
        /// Builds a single header row from the entity, then loads that structure's members sorted
        /// by number; okresO, dlugKol, iloCzl and dataCzas must hold values, and the numeric ones
        /// are narrowed to short.
        /// </summary>
        internal DSXStruSymbMod GetDataMetryczka(DSXStruSymbMod ds,XStruSymb ent) {
            ds.XStruSymb.Clear();
            ds.XStruSymbCzl.Clear();

            
            DSXStruSymbMod.XStruSymbRow row = ds.XStruSymb.NewXStruSymbRow();
            row.OkresO = (short)ent.okresO.Value;
            row.Tablica = ent.tablica;
            row.Kolumna = ent.kolumna;
            row.NaKolumny = ent.naKolumny;
            row.DlugKol = (short)ent.dlugKol.Value;
            row.IloCzl = (short)ent.iloCzl.Value;
            row.OpisDef = ent.opisDef;
            row.Oper = ent.oper;
            row.DataCzas = ent.dataCzas.Value;
            ds.XStruSymb.AddXStruSymbRow(row);

            XStruSymbCzl.DajWszystkoDlaSymboluSortNrCzl(ds, ent.okresO.Value, ent.tablica, ent.kolumna);
            return ds;
        }

        /// <summary>
        /// Lists display names of tables with no structure yet in the company's current period, so
        /// each table is offered only while undefined; when both exist the array is empty.
        /// </summary>
        internal string[] DajDopuszczalneTablice() {
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            List<string> tab = new List<string>(2);
            XStruSymb ent = XStruSymb.DajObiekt(okresO, TablicaEMKAIM, KolumnaEMKAIM);
            if (ent == null) {
                tab.Add(EMKAIMNazwa);
            }
            ent = XStruSymb.DajObiekt(okresO, TablicaXSZlec, KolumnaXSZlec);
            if (ent == null) {
                tab.Add(XSZlecNazwa);
            }
            return tab.ToArray();
        }

        /// <summary>
        /// False only when both tables already have a structure in the current period, the same
        /// case in which DajDopuszczalneTablice returns an empty array.
        /// </summary>
        internal bool CzyDopisywanieSymboluMozliwe() {
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            XStruSymb ent = XStruSymb.DajObiekt(okresO, TablicaEMKAIM, KolumnaEMKAIM);
            if (ent != null) {
                ent = XStruSymb.DajObiekt(okresO, TablicaXSZlec, KolumnaXSZlec);
                    if (ent != null) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Expects a column display name as returned by DajNazweKolumny, not a column code; the
        /// empty string that DajNazweKolumny gives for an unknown table makes this throw.
        /// </summary>
        internal int DajMaxDlugoscSymbolu(string nazwaKolumny) {
            
            if (nazwaKolumny == EMKAIMKolumnaNazwa) {
                return MaxDlugoscSymboluKAIM;
            }
            else if (nazwaKolumny == XSZlecKolumnaNazwa) {
                return MaxDlugoscSymboluZLEC;
            }
            else {
                throw new ArgumentException("Nieznana nazwa kolumny.");
            }
        }

        /// <summary>
        /// Ceiling of half the length, the most members that fit with at least one character each
        /// and one separator between neighbours: for 21, 21 - 10 gives 11, and 11 characters plus
        /// 10 separators fill exactly 21.
        /// </summary>
        internal int WyliczMaxIloscCzlonow(int dlugKol) {
            int maxDl = dlugKol - dlugKol / 2;
            return maxDl;
        }

        /// <summary>
        /// Free length for the next member: symbol length minus defined member lengths, minus one
        /// separator per gap, minus one character reserved for each member still to come. For
        /// length 20, 4 members and rows of 5 and 4, pusteCzlony ends at 1, separators are 3, and
        /// 20 - 1 - 3 - 9 gives 7.
        /// </summary>
        internal int WyliczMaxDlugoscCzlonu(int dlugKol, int iloscCzlonow, DSXStruSymbCzl czlony) {
            int maxDl = 0;
            int pusteCzlony = iloscCzlonow - 1;
            int wypelnioneSpacjami = 0;
            foreach (DSXStruSymbCzl.XStruSymbCzlRow row in czlony.XStruSymbCzl.Rows) {
                maxDl = maxDl + row.DlCzl;
                pusteCzlony--;
            }
            wypelnioneSpacjami = iloscCzlonow - 1;
            maxDl = dlugKol - pusteCzlony - wypelnioneSpacjami - maxDl;
            return maxDl;
        }

        internal string DajKodKolumny(string kodTablicy) {
            switch (kodTablicy) {
                case TablicaEMKAIM:
                    return KolumnaEMKAIM;
                case TablicaXSZlec:
                    return KolumnaXSZlec;
                default:
                    throw new ArgumentException("Nieznana nazwa tablicy");
            }
        }

        /// <summary>
        /// Unlike the code lookups, an unknown table name returns an empty string instead of
        /// throwing.
        /// </summary>
        internal string DajNazweKolumny(string nazwaTabeli) {
            if (nazwaTabeli == EMKAIMNazwa) {
                return EMKAIMKolumnaNazwa;
            }
            else if (nazwaTabeli == XSZlecNazwa) {
                return XSZlecKolumnaNazwa;
            }
            return "";
        }

        /// <summary>
        /// Inverse of DajNazweTabeli; both throw ArgumentException for anything outside the two
        /// tables.
        /// </summary>
        internal string DajKodTabeli(string nazwaTablicy) {
            switch (nazwaTablicy) {
                case CntrlXStruSymb.EMKAIMNazwa:
                    return CntrlXStruSymb.TablicaEMKAIM;
                case CntrlXStruSymb.XSZlecNazwa:
                    return CntrlXStruSymb.TablicaXSZlec;
                default:
                    throw new ArgumentException("Nieznana nazwa tablicy");
            }
        }

        internal string DajNazweTabeli(string kodTabeli) {
            switch (kodTabeli) {
                case CntrlXStruSymb.TablicaEMKAIM:
                    return CntrlXStruSymb.EMKAIMNazwa;
                case CntrlXStruSymb.TablicaXSZlec:
                    return CntrlXStruSymb.XSZlecNazwa;
                default:
                    throw new ArgumentException("Nieznana nazwa tablicy");
            }
        }

        /// <summary>
        /// Accepted only when member lengths plus one separator per gap equal the symbol length and
        /// the row count equals the declared count: lengths 5, 4 and 7 give 16 + 2 = 18, so dlugKol
        /// must be 18 and iloCzl 3. An empty set gives -1 and never matches.
        /// </summary>
        internal bool CzyDanePoprawne(int dlugKol, int iloCzl, DSXStruSymbCzl ds) {
            int ilosZnakow = 0;
            int ilosCzlonow = 0;
            foreach (DSXStruSymbCzl.XStruSymbCzlRow row in ds.XStruSymbCzl.Rows) {
                ilosZnakow = ilosZnakow + row.DlCzl;
                ilosCzlonow++;
            }
            ilosZnakow = ilosZnakow + ilosCzlonow - 1;
            if (ilosZnakow != dlugKol) {
                return false;
            }
            if (ilosCzlonow != iloCzl) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports whether EMKAIM already holds rows in the period, counted through the reflection
        /// controller; the next method does the same for XSZlec.
        /// </summary>
        internal bool CzyKAIMMaWiersze(int okresO) {
            CntrlRefleksja crefl = new CntrlRefleksja(upr);
            return crefl.EMATIloscWierszyWKAIM(okresO) > 0;
        }

        internal bool CzyXSZlecMaWiersze(int okresO) {
            CntrlXSZlec zc = new CntrlXSZlec(upr);
            return zc.DajIloscWierszy(okresO) > 0;
        }

        internal void DajCzlonyDlaSymbolu(XStruSymb ent, DSXStruSymbCzl ds) {
            ds.XStruSymbCzl.Clear();
            CntrlXStruSymbCzl ctrl = new CntrlXStruSymbCzl(upr);
            ctrl.DajCzlonyDlaSymbolu(ent, ds);
        }

        /// <summary>
        /// Resolves the display name to a table code and then its key column, and opens the member
        /// dialog limited to maxDlCzlonu. A null result adds nothing; otherwise the entity is
        /// copied into a new row of the in-memory set only, with separator and picture characters
        /// stored as strings.
        /// </summary>
        internal void DodajCzlon(int maxDlCzlonu,int domyslnaDlugosc, string nazwaTablicy, int nrCzlo,  DSXStruSymbCzl ds, IWin32Window oknoRodzica) {
            CntrlXStruSymbCzl ctrl = new CntrlXStruSymbCzl(upr);
            string tab= DajKodTabeli(nazwaTablicy);
            string kol= DajKodKolumny(tab);
            XStruSymbCzl ent = ctrl.Dodaj(maxDlCzlonu, domyslnaDlugosc, tab, kol, nrCzlo, oknoRodzica);
            if (ent != null) {
                DSXStruSymbCzl.XStruSymbCzlRow row = ds.XStruSymbCzl.NewXStruSymbCzlRow();
                
                row.OkresO = (short)ent.okresO.Value;
                row.Tablica = ent.tablica;
                row.Kolumna = ent.kolumna;
                row.NrCzl = (short)ent.nrCzl.Value;
                row.DlCzl = (short)ent.dlCzl.Value;
                row.Funkcja = ent.funkcja;
                row.TablicaCzl = ent.tablicaCzl;
                row.KolumnaCzl = ent.kolumnaCzl;
                row.OdZnaku = (short)ent.odZnaku.Value;
                row.ZnakRozdz = ent.znakRozdz.Value.ToString();
                row.ObrazCzl = ent.obrazCzl.Value.ToString();
                row.DefKontr = ent.defKontr.Value;
                row.Oper = ent.oper;
                row.DataCzas = ent.dataCzas.Value;

                ds.XStruSymbCzl.Rows.Add(row);
            }
        }

        /// <summary>
        /// When the dialog returns null the row is left as it was; otherwise every column is
        /// overwritten from the returned member.
        /// </summary>
        internal XStruSymbCzl ModyfikujCzlon(DSXStruSymbCzl.XStruSymbCzlRow cRow, XStruSymbCzl czlon, int maxDlCzlonu,IWin32Window oknoRodzica) {
            CntrlXStruSymbCzl ctrl = new CntrlXStruSymbCzl(upr);
            czlon = ctrl.Modyfikuj(czlon, maxDlCzlonu, oknoRodzica);

            if (czlon != null) {
                cRow.OkresO = (short)czlon.okresO.Value;
                cRow.Tablica = czlon.tablica;
                cRow.Kolumna = czlon.kolumna;
                cRow.NrCzl = (short)czlon.nrCzl.Value;
                cRow.DlCzl = (short)czlon.dlCzl.Value;
                cRow.Funkcja = czlon.funkcja;
                cRow.TablicaCzl = czlon.tablicaCzl;
                cRow.KolumnaCzl = czlon.kolumnaCzl;
                cRow.OdZnaku = (short)czlon.odZnaku.Value;
                cRow.ZnakRozdz = czlon.znakRozdz.Value.ToString();
                cRow.ObrazCzl = czlon.obrazCzl.Value.ToString();
                cRow.DefKontr = czlon.defKontr.Value;
                cRow.Oper = czlon.oper;
                cRow.DataCzas = czlon.dataCzas.Value;
            }
            return czlon;
        }

        /// <summary>
        /// Header first, then the member set, in one transaction; any exception rolls both back,
        /// closes the connection and is rethrown, so no header is kept without its members.
        /// </summary>
        internal void DodajInt(XStruSymb ent, DSXStruSymbCzl ds) {
            DostepBd dd = upr.DajDostepBd();
            dd.OtworzPolaczenie();
            dd.OtworzTransakcje();
            try {
                ent.Dopisz();
                CntrlXStruSymbCzl ctrl = new CntrlXStruSymbCzl(upr);
                ctrl.DodajZbior(ds);
                dd.ZamknijTransakcje(true);
                dd.ZamknijPolaczenie();
            }
            catch (System.Exception exc) {
                dd.ZamknijTransakcje(false);
                dd.ZamknijPolaczenie();
                throw exc;
            }
        }
        
        /// <summary>
        /// Changes only the header row; members are untouched here.
        /// </summary>
        internal void ModyfikujInt(XStruSymb ent) {
            ent.Modyfikuj();
        }

        internal XStruSymb Dodaj(IWin32Window oknoRodzica) {
            FrmXStruSymbDM f = new FrmXStruSymbDM(upr, this);
            return f.Dodaj(oknoRodzica);
        }

        internal XStruSymb Modyfikuj(XStruSymb ent,IWin32Window oknoRodzica) {
            FrmXStruSymbDM f = new FrmXStruSymbDM(upr, this);
            return f.Modyfikuj(ent,oknoRodzica);
        }

        /// <summary>
        /// Members are deleted before the header in one transaction; on failure both deletions are
        /// rolled back and the exception is rethrown after the connection closes.
        /// </summary>
        internal void Usun(XStruSymb ent) {
            DostepBd dd = upr.DajDostepBd();
            dd.OtworzPolaczenie();
            dd.OtworzTransakcje();
            try {
                CntrlXStruSymbCzl ctrl = new CntrlXStruSymbCzl(upr);
                ctrl.UsunCzlonySymbolu(ent.okresO.Value, ent.tablica, ent.kolumna);
                ent.Usun();
                dd.ZamknijTransakcje(true);
                dd.ZamknijPolaczenie();
            }
            catch (System.Exception exc) {
                dd.ZamknijTransakcje(false);
                dd.ZamknijPolaczenie();
                throw exc;
            }

        }

        /// <summary>
        /// Shows the structure's details modally over the given window, in the company's current
        /// period.
        /// </summary>
        internal void Metryczka(XStruSymb ent, IWin32Window oknoRodzica) {
            using (FrmXStruSymbMetryczka frm = new FrmXStruSymbMetryczka(this,upr,ent,CntrlXOkresy.okresFirmy))
                frm.ShowDialog(oknoRodzica);
        }
        #endregion
    }
}
