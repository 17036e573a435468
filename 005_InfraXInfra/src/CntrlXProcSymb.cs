/*
 * Drives the entry and checking of a symbol made of fixed-length members. ZbudujSymbol opens the
 * symbol form in add mode when no symbol is given and in edit mode otherwise, handing the form
 * this instance together with the permissions, the structure and the year. The internal helpers
 * check member values: a value must match its member's length, and SLOWNIK members must also exist
 * in the dictionary table named by the member row, reached through a per-table controller picked
 * by a switch.
 */
using System;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using Infra.XInfra.Refleksja;

using Infra.Bazy;

namespace Infra.XInfra {
    /// <summary>
    /// Przetwarzanie symboli
    /// </summary>
    public class CntrlXProcSymb {
        // nazwy klas do wczytywania
        public const string KlasaEMGrAsort = "Infra.NEM.EMGrAsort";
        public const string KlasaEMMagazyny = "Infra.NEM.EMMagazyny";
        public const string KlasaEmTypyAsort = "Infra.NEM.EMTypyAsort";
        public const string KlasaXStanKosz = "Infra.XInfra.XStanKosz";
        public const string KlasaXStruSymbSlow = "Infra.XInfra.XStruSymbSlow";
        public const string KlasaXSZlec = "Infra.XInfra.XSZlec";

        // nazwy dll do wczytywania
        public const string Ematdll = "Emat.dll";
        public const string XInfradll = "XInfra.dll";

        /// <summary>
        /// Permissions given at construction; passed to the form and to every controller created
        /// for dictionary checks and lookups.
        /// </summary>
        Uprawnienia upr = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CntrlXProcSymb(Uprawnienia upr) {
            this.upr = upr;
        }

        /// <summary>
        /// Funkcja statyczna zwracająca moduł
        /// </summary>
        public static CntrlXProcSymb DajUchwyt(Uprawnienia upr) {
            return new CntrlXProcSymb(upr);
        }

        /// <summary>
        /// Zbuduj symbol
        /// </summary>
        public string ZbudujSymbol(string symbol, XStruSymb struktura, int rok, IWin32Window oknoRodzica) {
            // A null or empty symbol starts a new one; any other text is loaded for modification,
            // and either way the form's result is returned.
            FrmXProcSymb frmProc = new FrmXProcSymb(upr, this, struktura, rok);
            if (string.IsNullOrEmpty(symbol)) {
                return frmProc.Dodaj(oknoRodzica);
            }
            else {
                return frmProc.Modyfikuj(symbol, oknoRodzica);
            }
        }

        /// <summary>
        /// Builds a mask of the given length: type N yields all 9s, any other type all Zs, so ('N',
        /// 3) gives "999" and ('A', 2) gives "ZZ"; a length of zero gives an empty mask.
        /// </summary>
        internal string DajMaske(char typ, int dlugosc) {
            string maska = "";
            if (typ == 'N') {
                maska = maska.PadLeft(dlugosc, '9');
            }
            else {
                maska = maska.PadRight(dlugosc, 'Z');
            }
            return maska;
        }

        /// <summary>
        /// Length is checked first, so for a member of length 4 the value "12" fails without any
        /// lookup; only exact-length values reach the dictionary check, and members with any
        /// function other than SLOWNIK accept every value of that length.
        /// </summary>
        internal bool CzyPoprawnaWartosc(DSXProcSymb.XStruSymbCzlRow cRow, string wartosc) {
            int l = wartosc.Length;
            int d = cRow.NrCzl;
            if (l != cRow.DlCzl) {
                return false;
            }
            else if (cRow.Funkcja == "SLOWNIK") {
                return CzyPoprawnaWartoscSlownik(cRow, wartosc);
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Checks that the value exists as a fragment of the member's dictionary table in the
        /// member's period, starting at its OdZnaku position; EM tables go through the reflection
        /// controller, the others through their own controllers, and an unlisted table throws
        /// ArgumentException.
        /// </summary>
        internal bool CzyPoprawnaWartoscSlownik(DSXProcSymb.XStruSymbCzlRow cRow, string wartosc) {
            CntrlRefleksja crefl = new CntrlRefleksja(upr);
            switch (cRow.TablicaCzl) {
                case "EMGrAsort":
                    return crefl.EMATCzyIstniejeFragmentEMGrAsort(wartosc, cRow.OkresO, cRow.OdZnaku);

                case "EMMagazyny":
                    return crefl.EMATCzyIstniejeFragmentEMMagazyny(wartosc, cRow.OkresO, cRow.OdZnaku);

                case "EMTypyAsort":
                    return crefl.EMATCzyIstniejeFragmentEMTypyAsort(wartosc, cRow.OkresO, cRow.OdZnaku);

                case "XStanKosz":
                    CntrlXStanKosz stanKosz = new CntrlXStanKosz(upr);
                    return stanKosz.CzyIstniejeFragmentXStanKosz(wartosc, cRow.OkresO, cRow.OdZnaku);

                case "XStruSymbSlow":
                    CntrlXStruSymbSlow slow= new CntrlXStruSymbSlow(upr);
                    return slow.CzyIstniejeFragmentXStruSymbSlow(wartosc, cRow.OkresO, cRow.OdZnaku);

                case "XSZlec":
                    CntrlXSZlec zl = new CntrlXSZlec(upr);
                    return zl.CzyIstniejeFragmentXSZlec(wartosc, cRow.OkresO, cRow.OdZnaku);

                default:
                    throw new ArgumentException("Nienzana tablica " + cRow.TablicaCzl + " dla członu");
            }
        }

        /// <summary>
        /// Opens a search in the member's dictionary table and returns the chosen symbol; for
        /// XStanKosz a cancelled search gives null.
        /// </summary>
        internal string WyszukajWartoscSlownik(DSXProcSymb.XStruSymbCzlRow cRow, IWin32Window oknoRodzica) {
            CntrlRefleksja crefl = new CntrlRefleksja(upr);
            switch (cRow.TablicaCzl) {
                case "EMGrAsort":
                    return crefl.EMATWyszukajSyGrAsort(oknoRodzica);
                case "EMMagazyny":
                    return crefl.EMATWyszukajSyMag(oknoRodzica);
                case "EMTypyAsort":
                    return crefl.EMATWyszukajSyTypAs(oknoRodzica);
                case "XStanKosz":
                    CntrlXStanKosz cStan = new CntrlXStanKosz(upr);
                    XStanKosz stan = cStan.Szukaj(oknoRodzica);
                    return stan == null ? null : stan.syStan;
                case "XStruSymbSlow":
                    CntrlXStruSymbSlow cSlow = new CntrlXStruSymbSlow(upr);
                    return null;
                case "XSZlec":
                    CntrlXSZlec cZlec = new CntrlXSZlec(upr);
                    return null;
                default:
                    throw new ArgumentException("Nienzana tablica " + cRow.TablicaCzl + " dla członu");
            }
        }

        /// <summary>
        /// True only when every member row holds a value of exactly its defined length; an empty
        /// member table passes.
        /// </summary>
        internal bool CzyPoprawneCzlony(DSXProcSymb ds) {
            foreach (DSXProcSymb.XStruSymbCzlRow row in ds.XStruSymbCzl) {
                if (row.Wartosc.Length != row.DlCzl) {
                    return false;
                }
            }
            return true;
        }
    }
}
