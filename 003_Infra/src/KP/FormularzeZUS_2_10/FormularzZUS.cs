/*
 * Builds the shared parts of a ZUS KEDU form. The constructor creates the t_KEDU root with its
 * program header, reads the payer's short name and output folder from global parameters, and stops
 * with DirectoryNotFoundException when the folder does not exist. Form subclasses such as ZUS_RCA
 * then call DIPL and OPL1/OPLR for the payer and date blocks. They use the static and internal
 * helpers to turn stored text codes into the KEDU field layout. dataDokumentu must be set before
 * OPL1 or OPLR is called, because both copy it as it stands.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.KP.ZUSKedu_2_10;
using Infra.XInfra;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class FormularzZUS
    {
        public string nazwaSkr;
        public DateTime dataDokumentu;
        public string katalogZapisu;

        /// <summary>
        /// Period read once in the constructor; DIPL uses it to pick the active firm record.
        /// </summary>
        private int okresB;

        private t_KEDU kedu;
        public t_KEDU Kedu { get { return kedu; } }

        public FormularzZUS()
        {
            kedu = new t_KEDU();

            // The header is attached before the parameters are read, so every form built on this
            // class carries the same program block.
            kedu.naglowekKEDU = NaglowekKedu();

            // pobierz nazwę skróconą płatnika oraz ścieżkę do zapisu formularzy
            katalogZapisu = "";
            okresB = CntrlXOkresy.okresFirmy.okresO;

            // A failed parameter lookup stops construction, so nothing is built without a short
            // name or with a folder that was never read.
            try
            {
                nazwaSkr = KPParGlob.DajObiekt(0, "NaSkrZUSPP").tekstParam.Trim();
                katalogZapisu = KPParGlob.DajObiekt(0, "DIR_PP").tekstParam.Trim();
            }
            catch { throw; }
            // The trailing backslash lets subclasses append a bare file name to katalogZapisu.
            if (!(katalogZapisu.EndsWith("\\"))) katalogZapisu += "\\";
            if (!System.IO.Directory.Exists(katalogZapisu))
            {
                // The user sees the bad path before the exception ends construction, so no form
                // object exists that could save to it.
                MessageBox.Show("Błędna ścieżka zapisu formularzy ZUS  - " + katalogZapisu, "Błąd ", MessageBoxButtons.OK);
                throw new System.IO.DirectoryNotFoundException();
            }
        }

        private t_blad[] StopkaKedu()
        {
            return null;
        }

        private t_naglowek_KEDU NaglowekKedu()
        {
            t_naglowek_KEDU naglowekKedu = new t_naglowek_KEDU();
            // The program block is filled with the fixed identification values from ProgramKedu.
            naglowekKedu.program = ProgramKedu();
            return naglowekKedu;
        }

        /// <summary>
        /// wypisuje dane o programie wystawiającym formularz 
        /// TYTUŁ   WYSTAWCA   WERSJA
        /// </summary>
        /// <returns>zwraca wypełnioną daą strukturę</returns>
        private t_program ProgramKedu()
        {
            t_program program = new t_program();

            program.producent = "INFRA SA";
            program.symbol = "KP";
            program.wersja = "1.0";
            return program;
        }

        public t_DIPL DIPL()
        {
            t_DIPL dipl = new t_DIPL();
            // Firm data is taken for the period stored in okresB at construction.
            XFirmaCechy xfc= XFirmaCechy.DajObiektAktywny(okresB, "XFC");
            
            dipl.p1 = xfc.nIP;
            dipl.p2= xfc.regon;
            dipl.p6 = nazwaSkr;
            // PESEL, the two name parts and the start date are filled only for legal form "F";
            // other forms send only NIP, REGON and the short name.
            if (xfc.syFormyPraw == "F")
            {
                dipl.p3 = xfc.pESEL;
                dipl.p7 = xfc.naFirmy4;
                dipl.p8 = xfc.naFirmy3;
                dipl.p9 = xfc.dataRozpDzial.Date;
                dipl.p9Specified = (dipl.p9 != null);
            }
            return dipl;
        }

        public t_OPL1 OPL1()
        {
            t_OPL1 opl1 = new t_OPL1();
            opl1.p1 = dataDokumentu;
            opl1.p1Specified = (opl1.p1 != null);
            return opl1;
        }
        
        public t_OPLR OPLR()
        {
            t_OPLR oplr = new t_OPLR();
            oplr.p1 = dataDokumentu;
            oplr.p1Specified = (oplr.p1 != null);
            return oplr;
        }

        public static t_KodTytuluUbezpieczenia_6 KodTytuluUbezpieczenia(string kodTXT)
        {
            t_KodTytuluUbezpieczenia_6 kty = new t_KodTytuluUbezpieczenia_6();
            // Padding to 10 keeps every Substring in range for short codes: "ABCD12" gives p1
            // "ABCD", p2 "1", p3 "2", while "ABCD" gives "ABCD", "" and "".
            string kod = kodTXT.PadRight(10);
            kty.p1 = kod.Substring(0, 4).Trim();
            kty.p2 = kod.Substring(4, 1).Trim();
            kty.p3 = kod.Substring(5, 1).Trim();
            return kty;
        }

        /// <summary>
        /// Zwraca kod świadczenia wypłacanego w okresie zasileń lub w czasie przerwy w wypłacie - 3-cyfrowy i obowiązkowy element kodu 
        /// </summary>
        /// <param name="kodTXT">Kody w poleganiu typu Decimal</param>
        /// <returns>Kod w stringu</returns>
        public static string KodSwiadczenia_Przerwy(string kodTXT)
        {
            // The code is trimmed and right-padded to at least 3 characters, so "7" becomes "7  ";
            // longer codes are kept whole.
            string kod = kodTXT.Trim().PadRight(3);
            return kod;
        }
        
        public static t_WymiarCzasuPracy_6 WymiarCzasuPracy(string wymTXT)
        {
            t_WymiarCzasuPracy_6 resp = new t_WymiarCzasuPracy_6();
            // An empty string yields an object with p1 and p2 left unset.
            if (wymTXT == "")
                return resp;
            string wym = wymTXT.PadRight(10);
            // For "n/d" text the parts on either side of the first slash go to p1 and p2, so "1/2"
            // gives "1" and "2"; the padding spaces are trimmed off.
            if (wym.Contains("/"))
            {
                // fragment "w postaci n/d"
                resp.p1 = wym.Substring(0, wym.IndexOf("/")).Trim();
                resp.p2 = wym.Substring(wym.IndexOf("/") + 1).Trim();
                return resp;
            }
            else
            {
                // Without a slash, fixed three-character columns are read, so "001002" gives p1
                // "001" and p2 "002".
                resp.p1 = wym.Substring(0, 3).Trim();
                resp.p2 = wym.Substring(3, 3).Trim();
                return resp;
            }
        }

        /// <summary>
        /// Zwraca kod Przekroczenia standardowej rocznej podstawy wymiaru, 1-cyfrowy nieobowiązkowy element kodu tytułu ubezpieczenia
        /// </summary>
        /// <param name="kodPrzekroczenia">Kody w poleganiu typu Decimal (lub nieskasowane ' ' w KP)</param>
        /// <returns>Kod w stringu</returns>
        public static string PrzekroczenieRocznejPodstawyWymiaru(string kodPrzekroczenia)
        {
            // zwraca null jeżeli nie jest ustawiony ani nie ma błędnej wartości 
            string kod= kodPrzekroczenia.Trim();
            // Both "0" and blank text mean the code is not set and give null, so the optional
            // element is omitted.
            if (kod == "0") return null;
            else if(kod.Length>0) return kod;
            return null;
        }

        internal string KodStopniaPokrewienstwa(string kodPokrewienstwa)
        {
            string s= kodPokrewienstwa.Trim();
            if(s.Length>0) return s; else return null;
        }
        internal string KodStopniaNiepelnosprawnosci(string kodNiepelnosprawnosci)
        {
            string s = kodNiepelnosprawnosci.Trim();
            if (s.Length > 0) return s; else return null;
        }
        internal string Plec(string plec, string imie)
        {
            string p = plec.Trim().ToUpper();
            // Sex is taken as given only when it is "M" or "K", in any case; otherwise it is
            // inferred from the first name, where a name ending in "a" gives "K" and any other
            // gives "M".
            if (p == "M" || p == "K") return p;
            else 
                if(imie.ToUpper().Trim().EndsWith("A")) return "K";
                else return "M";
        }
        internal string RodzDokum(string rodzDok)
        {
            string s = rodzDok.Trim().ToUpper();
            // Only "DO", in any case, maps to "1"; any other kind gives an empty string.
            if (s == "DO") return "1"; else return "";
        }

        internal string DajStr(string wartosc)
        {
            // Null or blank text becomes null, so the serializer leaves the element out.
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Trim();
            else
                return null;
        }
        internal string DajStr(string wartosc, int maxDlugosc)
        {
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Replace("-", "").PadRight(maxDlugosc + 20).Substring(0, maxDlugosc).Trim();
            else
                return null;
        }
    }
}
