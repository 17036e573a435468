/*
 * Base for ZUS forms built on the KEDU 2.1 classes. The constructor creates the KEDU document with
 * a header stamped with the current time and reads the payer short name and the save directory
 * from global parameters. It stops with a message and DirectoryNotFoundException when that
 * directory does not exist. It also captures the firm's current period, which DIPL later uses to
 * read firm traits. OPL1 and OPLR copy dataDokumentu, so a caller sets it before building those
 * blocks. The remaining helpers reshape text codes into KEDU field forms; several return null for
 * blank input, so XmlSerializer omits the element.
 */
using System;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.ZUSKedu_2_1;

namespace Infra.KP.FormularzeZUS_2_1
{
    /// <summary>
    /// Baza formularzy ZUS (KEDU 2.1): skrót nazwy płatnika, data dokumentu, katalog zapisu
    /// (parametry NaSkrZUSPP i DIR_PP), nagłówek KEDU i wspólne bloki płatnika.
    /// </summary>
    public class FormularzZUS
    {
        public string nazwaSkr;
        public DateTime dataDokumentu;
        public string katalogZapisu;

        private int okresB;

        private t_KEDU kedu;
        public t_KEDU Kedu { get { return kedu; } }

        public FormularzZUS()
        {
            kedu = new t_KEDU();
            kedu.naglowekKEDU = new t_naglowek_KEDU
            {
                data_utworzenia_KEDU = DateTime.Now,
                program = new t_program { producent = "INFRA SA", symbol = "KP", wersja = "1.0" }
            };
            katalogZapisu = "";
            okresB = CntrlXOkresy.okresFirmy.okresO;
            // Any failure reading either parameter is rethrown unchanged, so no form is created
            // without a short name and a directory.
            try
            {
                nazwaSkr = KPParGlob.DajObiekt(0, "NaSkrZUSPP").tekstParam.Trim();
                katalogZapisu = KPParGlob.DajObiekt(0, "DIR_PP").tekstParam.Trim();
            }
            catch { throw; }
            // Guarantees a trailing backslash so a file name can be appended directly: "C:\ZUS"
            // becomes "C:\ZUS\".
            if (!katalogZapisu.EndsWith("\\")) katalogZapisu += "\\";
            if (!System.IO.Directory.Exists(katalogZapisu))
            {
                MessageBox.Show("Błędna ścieżka zapisu formularzy ZUS  - " + katalogZapisu, "Błąd ", MessageBoxButtons.OK);
                throw new System.IO.DirectoryNotFoundException();
            }
        }

        /// <summary>
        /// Payer block for the period captured at construction. NIP, REGON and the short name are
        /// always set. The personal fields p3, p7, p8 and p9 are set only when the legal form code
        /// is "F"; otherwise they stay unset and are not written.
        /// </summary>
        public t_DIPL DIPL()
        {
            t_DIPL dipl = new t_DIPL();
            XFirmaCechy xfc = XFirmaCechy.DajObiektAktywny(okresB, "XFC");
            dipl.p1 = xfc.nIP;
            dipl.p2 = xfc.regon;
            dipl.p6 = nazwaSkr;
            if (xfc.syFormyPraw == "F")
            {
                dipl.p3 = xfc.pESEL;
                dipl.p7 = xfc.naFirmy4;
                dipl.p8 = xfc.naFirmy3;
                dipl.p9 = xfc.dataRozpDzial.Date;
                // Without this flag XmlSerializer skips p9, because a DateTime can never be null.
                dipl.p9Specified = true;
            }
            return dipl;
        }

        public t_OPL1 OPL1()
        {
            return new t_OPL1 { p1 = dataDokumentu, p1Specified = true };
        }

        public t_OPLR OPLR()
        {
            return new t_OPLR { p1 = dataDokumentu, p1Specified = true };
        }

        /// <summary>Kod tytułu ubezpieczenia: znaki 0-3, 4 i 5.</summary>
        public static t_KodTytuluUbezpieczenia_6 KodTytuluUbezpieczenia(string kodTXT)
        {
            // Padding to ten keeps the substrings in range for short codes: "011000" gives "0110",
            // "0", "0", while "0110" gives "0110", "", "".
            string kod = kodTXT.PadRight(10);
            return new t_KodTytuluUbezpieczenia_6 { p1 = kod.Substring(0, 4).Trim(), p2 = kod.Substring(4, 1).Trim(), p3 = kod.Substring(5, 1).Trim() };
        }

        public static string KodSwiadczenia_Przerwy(string kodTXT)
        {
            // Trimmed and padded to three characters, so "2" becomes "2" followed by two spaces.
            // Longer codes are not cut.
            return kodTXT.Trim().PadRight(3);
        }

        /// <summary>Wymiar czasu pracy "n/d" albo w postaci stałej (znaki 0-2 i 3-5).</summary>
        public static t_WymiarCzasuPracy_6 WymiarCzasuPracy(string wymTXT)
        {
            t_WymiarCzasuPracy_6 resp = new t_WymiarCzasuPracy_6();
            // An empty string leaves both parts null, so nothing is serialised for them.
            if (wymTXT == "") return resp;
            string wym = wymTXT.PadRight(10);
            // With a slash, the text splits at its first slash ("1/2" gives "1" and "2").
            // Otherwise characters 0-2 and 3-5 are taken, so "001002" gives "001" and "002".
            if (wym.Contains("/"))
            {
                resp.p1 = wym.Substring(0, wym.IndexOf("/")).Trim();
                resp.p2 = wym.Substring(wym.IndexOf("/") + 1).Trim();
            }
            else
            {
                resp.p1 = wym.Substring(0, 3).Trim();
                resp.p2 = wym.Substring(3, 3).Trim();
            }
            return resp;
        }

        public static string PrzekroczenieRocznejPodstawyWymiaru(string kodPrzekroczenia)
        {
            string kod = kodPrzekroczenia.Trim();
            // Zero or blank means no value: "0" and "" give null, and " 1 " gives "1".
            return kod == "0" || kod.Length == 0 ? null : kod;
        }

        internal string KodStopniaPokrewienstwa(string kodPokrewienstwa)
        {
            return DajStr(kodPokrewienstwa);
        }

        internal string KodStopniaNiepelnosprawnosci(string kodNiepelnosprawnosci)
        {
            return DajStr(kodNiepelnosprawnosci);
        }

        /// <summary>Płeć M/K; inna wartość - z imienia (kończące się na "A" - K).</summary>
        internal string Plec(string plec, string imie)
        {
            string p = (plec ?? "").Trim().ToUpper();
            // An explicit M or K wins after trimming and upper-casing. Otherwise a name ending in
            // A, such as "Anna", gives K, and "Jan" gives M.
            if (p == "M" || p == "K") return p;
            return imie.ToUpper().Trim().EndsWith("A") ? "K" : "M";
        }

        internal string RodzDokum(string rodzDok)
        {
            // Only "DO" maps to "1", in any letter case and with any surrounding spaces.
            // Everything else, null included, gives an empty string.
            return (rodzDok ?? "").Trim().ToUpper() == "DO" ? "1" : "";
        }

        internal string DajStr(string wartosc)
        {
            return wartosc != null && wartosc.Trim() != "" ? wartosc.Trim() : null;
        }

        internal string DajStr(string wartosc, int maxDlugosc)
        {
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Replace("-", "").PadRight(maxDlugosc + 20).Substring(0, maxDlugosc).Trim();
            return null;
        }
    }
}
