/*
 * Manages payroll calculation algorithm definitions (KPAlgorytmy records, each tied by nrAlgorytmu
 * to a KPSlAlgorytm dictionary entry that declares up to eight typed parameter slots). The
 * controller finds, adds, changes and deletes definitions. Before a save it rejects definitions
 * whose input components lead back to their own result. After the save it raises the calculation
 * order of the result component, then recursively of the components that depend on it. It also
 * installs algorithm 14 definitions with their dictionary entries for one code, and computes and
 * stores the monthly, quarterly and yearly base amounts for algorithm 8 inside one transaction.
 * The permissions object given to the constructor is the only instance state; it is handed to
 * forms and its Login is stamped on stored amounts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.Obliczenia;
using Infra.KP.ListaPlac;
using Infra.Testy;

namespace Infra.KP.Slowniki
{

    /// <summary>
    /// The attribute registers the controller itself as an executable entry; every method below
    /// works through the upr instance field or the static record classes, so a fresh instance from
    /// DajUchwyt is all a caller needs.
    /// </summary>
    [InfraExecutable("Infra", "Algorytmy KP")]
    public class CntrlKPAlgorytmy
    {
        /// <summary>
        /// Permissions given at construction; passed on to the forms opened here, to CntrlListaPlac
        /// and to CntrlKPSlTytUZUSDef, and its Login is written as oper on every amount record
        /// saved by KPAlgorytm8_ObliczPodstawy.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// No validation: a null permissions object is accepted here and would only surface where
        /// upr.Login is read.
        /// </summary>
        public CntrlKPAlgorytmy(Uprawnienia upr) { this.upr = upr; }

        #region Statyczne uchwyty

        /// <summary>
        /// Daje obiekt tej klasy sterownika
        /// </summary>
        /// <param name="upr"></param>
        /// <returns></returns>
        public static CntrlKPAlgorytmy DajUchwyt(Uprawnienia upr) { return new CntrlKPAlgorytmy(upr); }

        /// <summary>
        /// Static, so one value is shared by all controller instances in the process; SetBaza
        /// replaces it for all of them at once.
        /// </summary>
        private static Bazy.DostepBd baza = null;
        public static void SetBaza(Bazy.DostepBd baza1) { baza = baza1; }

        #endregion

        /// <summary>
        /// Opens the definition entry window modally with this controller as its back reference and
        /// the literal "test" as its last argument.
        /// </summary>
        [InfraExecutable("Infra", "Algorytmy KP - test okna dopisywania")]
        public void TestOknaDM()
        {
            // Passing this lets the window call back into DopiszAlgorytm and the other internal
            // methods of the same controller.
            Infra.KP.Techniczne.FrmKPAlgorytmyDM f = new Infra.KP.Techniczne.FrmKPAlgorytmyDM(upr, this, "test");
            f.ShowDialog();
        }

        /// <summary>
        /// Pokazuje definicje słownika KPAlgorytmy.
        /// Cechy/komponenty: parametryzowane wyliczenia - FrmKPAlgorytmy
        /// </summary>        
        [InfraExecutable("NKP", "Algorytmy KP - Drzewo obliczeń. Definiowanie algorytmów.")]
        [InfraPerm("KP", "ALGORYTMY", "DEF")]
        public void PokazSlownik()
        {
            // The dictionary window gets this controller so that its grid, validation and saving
            // all go through the methods below.
            FrmKPAlgorytmy f = new FrmKPAlgorytmy(upr, this);
            f.ShowDialog();
        }

        /// <summary>
        /// Looks up the definition matching the four criteria and returns its number and the eight
        /// parameter values trimmed; when nothing matches the outputs keep the defaults set first,
        /// so a caller can test retNrAlg == 0 for "not found".
        /// </summary>
        public void KPAlgorytm_Szukaj(string parSklWynik, string parSklPocz, string parSyspl, string parWarunekAlg,
            out int retNrAlg, out string retWart_par1, out string retWart_par2, out string retWart_par3, out string retWart_par4,
            out string retWart_par5, out string retWart_par6, out string retWart_par7, out string retWart_par8)
        {
            // Out parameters must be assigned on every path, and these defaults are exactly what a
            // caller sees when no definition matches.
            retNrAlg = 0;
            retWart_par1 = null;
            retWart_par2 = null;
            retWart_par3 = null;
            retWart_par4 = null;
            retWart_par5 = null;
            retWart_par6 = null;
            retWart_par7 = null;
            retWart_par8 = null;

            // The four criteria are passed through unchanged; this method adds no matching rules
            // of its own.
            var alg = KPAlgorytmy.DajObiektDlaWarunkow(parSklWynik, parSklPocz, parSyspl, parWarunekAlg);
            if (alg != null)
            {
                // nrAlgorytmu is nullable; Value is read directly because a found definition is
                // expected to carry its number.
                retNrAlg = alg.nrAlgorytmu.Value;
                // Trim strips the padding stored with the values, so callers compare plain codes.
                retWart_par1 = alg.wart_Par1.Trim();
                retWart_par2 = alg.wart_Par2.Trim();
                retWart_par3 = alg.wart_Par3.Trim();
                retWart_par4 = alg.wart_Par4.Trim();
                retWart_par5 = alg.wart_Par5.Trim();
                retWart_par6 = alg.wart_Par6.Trim();
                retWart_par7 = alg.wart_Par7.Trim();
                retWart_par8 = alg.wart_Par8.Trim();
            }
        }

        /// <summary>
        /// Ensures dictionary entry 14 exists, then adds an algorithm 14 definition computing
        /// parSklWynik from parSklPods unless a definition for that pair already exists; an
        /// existing definition is left exactly as it is, so its days component, key and weights are
        /// not updated by a second call with other values.
        /// </summary>
        public void KPAlgorytm14_Dopisz(string parSklWynik, string parSklPods, string parSklDni, string parKluczPods,
            string parWagOpis, string parWaga)
        {
            // A blank result or base code makes the whole call a silent no-op, including the
            // dictionary entry creation below.
            if (parSklWynik.Trim() == "")
                return;

            if (parSklPods.Trim() == "")
                return;

            // The dictionary entry is created at most once; later calls see it and skip straight
            // to the definition.
            if (!KPSlAlgorytm.CzyIstnieje(14))
            {
                // Only slot 1 gets a type ('K', a key) and a description; slots 2 to 8 carry '\0'
                // types, so PrzygotujTabeleWartosciParametrow builds a single parameter row (Lp 1)
                // for algorithm 14 definitions.
                var sl = new KPSlAlgorytm(14,
                    "Wyliczenie składki ZUS dowolnego typu z kontrolą składek za miesiąc i kontrolą przekroczenia podstawy", 'K', "XXXXXXX", "Klucz podstawy wymiaru składki",
                    '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", "", DateTime.Now);
                sl.Dopisz();
            }

            // Searches by result and base component only; null system and condition leave those
            // criteria out of the match.
            KPAlgorytmy a = KPAlgorytmy.DajObiektDlaWarunkow(parSklWynik, parSklPods, null, null);
            int idAlg = 0;
            if (a != null)
                idAlg = a.idAlgorytmu.Value;
            else
            {
                a = new KPAlgorytmy();
                // Next free id is the current maximum plus one, the same rule as
                // DajNastepneIdAlgorytmu.
                idAlg = KPAlgorytmy.DajMaxWartoscIdAlg() + 1;
                a = new KPAlgorytmy();
                a.nrAlgorytmu = 14;
                a.idAlgorytmu = idAlg;
                a.sysWynagr = "";
                a.kodSkladn = parSklWynik;
                a.kodSklPodstawy = parSklPods;
                // The days component supplied by the caller goes into kodSklIlosc;
                // KPAlgorytm14_Tworz always passes the "S"+code+"_" component here.
                a.kodSklIlosc = parSklDni;
                // The key code goes into slot 1, the only slot typed in the dictionary entry
                // above; slots 2 to 8 stay empty strings.
                a.wart_Par1 = parKluczPods;
                a.wart_Par2 = "";
                a.wart_Par3 = "";
                a.wart_Par4 = "";
                a.wart_Par5 = "";
                a.wart_Par6 = "";
                a.wart_Par7 = "";
                a.wart_Par8 = "";
                a.wagaOpis = parWagOpis;
                a.wagaWyrazenie = parWaga;
                // With kontrolujWynik false, Spr_Algorytmy_Kolejnosc and
                // DajSkladnikiBazoweAlgorytmu never parse sklZakresuWyniku, so the blank range
                // below adds no inputs.
                a.kontrolujWynik = false;
                a.iloscMcyWstecz = 0;
                a.mcStartowyPrzesun = 0;
                a.okresKontrolny = '\0';
                // Two blank halves around ';'; if parsed, both halves would trim to empty strings.
                a.sklZakresuWyniku = "        ;        ";
                a.sklPodstawyJestMnoznikiem = true;
                // With sposobSumowania 'B', SprawdzPoprawnoscParametrow rejects the definition
                // when the key in slot 1 contains the result component itself.
                a.sposobSumowania = 'B';
                a.aktywny = true;
                // Marks the record as created by installation rather than by a logged-in operator.
                a.oper = "INSTALACJA";
                a.dataCzas = DateTime.Now;
                // DopiszAlgorytm checks for loops and for an existing definition with the same
                // component and empty system, then inserts and adjusts calculation order in one
                // transaction; its ArgumentException propagates out of this method unchanged.
                DopiszAlgorytm(a);
            }
        }

        /// <summary>
        /// Installs everything one insurance code needs: a days component, then five groups (UC,
        /// UW, UE, UR, UZ), each with rate ('U') and amount ('S') components, a key, algorithm 14
        /// definitions and a KPSlTytUZUSDef record. Every insert is guarded by an existence check,
        /// so a second run adds only what is missing. Example for parKodUB "X1": days "SX1_", UC
        /// pair "UX15"/"SX15", key "X1C".
        /// </summary>
        public void KPAlgorytm14_Tworz(string parKodUB, DateTime parDataOd, IWin32Window oknoRodzica)
        {
            // This days component is reused by every group below: it is the days argument of each
            // KPAlgorytm14_Dopisz call and the last code of each KPSlTytUZUSDef record.
            string kodPodstawy = "S" + parKodUB + "_";
            // The same variable s is replaced by a new object before each insert below, so no
            // field values carry over from one component to the next.
            XSlSkPl s = new XSlSkPl();
            if (!XSlSkPl.CzyIstnieje(kodPodstawy))
            {
                s.kodSkl = kodPodstawy;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Dni ubezpieczenia ZUS " + parKodUB;
                s.nazwaDoPaska = "DniUB" + parKodUB;
                s.rodzajMiaryEw = 'I';
                s.typSkPl = "Z";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 5;
                s.Dopisz();
            }

            #region UC

            // UC uses suffix 5 for the one-sided pair. Its key code (code + "C") is shared with
            // the UW group, which reassigns the same value below.
            string kodUDlaSkl = "U" + parKodUB + "5";
            string kodSDlaSkl = "S" + parKodUB + "5";
            string kodPodstaw = parKodUB + "C";

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UC dla " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "%UC" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OC";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 5;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UC " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "UC" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '3';
                s.nrTablicyKP = 0;
                s.Dopisz();
            }

            // One key per group; KPAlgorytm14_Dopisz puts it into slot 1 of the definitions below.
            if (!KPSlKlZal.CzyIstnieje(kodPodstaw))
            {
                KPSlKlZal kz = new KPSlKlZal(kodPodstaw, "Podstaw składek UC, UW dla " + parKodUB, false, 0,
                   "INSTALACJA", DateTime.Now);
                kz.Dopisz();
            }

            // Argument order is result, base, days, key: the amount component is computed from the
            // rate component.
            KPAlgorytm14_Dopisz(kodSDlaSkl, kodUDlaSkl, kodPodstawy, kodPodstaw, "", "");

            // Both variables are out arguments of KPSlTytUZUSDef_Zapisz, so the values given here
            // are overwritten by the call and never read.
            var sysWyn = "50";
            var oper = "50";
            // UC fills only the second rate slot and the second amount slot. The names show the
            // pattern kept by all five groups: the '-płatnik' pair goes in the first slots and the
            // '-ubezpieczony' pair in the second.
            var rec = new KPSlTytUZUSDef(parKodUB, "OC", parDataOd, "", kodUDlaSkl, kodPodstaw, "",
                kodSDlaSkl, kodPodstawy, "INSTALACJA", DateTime.Now);
            // One handle serves the saves of all five groups.
            var c = CntrlKPSlTytUZUSDef.DajUchwyt(upr);
            // The false flag and the parent window are passed unchanged to each of the five saves;
            // the two out values returned are not used afterwards.
            c.KPSlTytUZUSDef_Zapisz(rec, out sysWyn, out oper, false, oknoRodzica);

            #endregion

            #region UW
            // UW uses suffix 6 for its single pair, which is named as the '-płatnik' side.
            string kodUDlaSkl1 = "U" + parKodUB + "6";
            string kodSDlaSkl1 = "S" + parKodUB + "6";
            // Same key as UC, so the key created in the UC group serves both and no second key is
            // inserted here.
            kodPodstaw = parKodUB + "C";

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl1;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UW dla " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "%UW" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OW";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                // Each rate component gets its own nrTablicyKP value (UC 5, UW 10, UE 7 and 6, UR
                // 9 and 8, UZ 11); amount components all get 0.
                s.nrTablicyKP = 10;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl1;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UW " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "UW" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 0;
                s.Dopisz();
            }

            // Single definition for the one-sided UW pair, with the same days component and the
            // shared key.
            KPAlgorytm14_Dopisz(kodSDlaSkl1, kodUDlaSkl1, kodPodstawy, kodPodstaw, "", "");

            // Mirror of the UC record: the UW pair sits in the first slots and the second slots
            // are empty.
            rec = new KPSlTytUZUSDef(parKodUB, "OW", parDataOd, kodUDlaSkl1, "", kodPodstaw, kodSDlaSkl1,
                "", kodPodstawy, "INSTALACJA", DateTime.Now);
            c.KPSlTytUZUSDef_Zapisz(rec, out sysWyn, out oper, false, oknoRodzica);

            #endregion

            #region UE
            // UE has both sides: suffix 2 is the '-ubezpieczony' pair (kodUDlaSkl/kodSDlaSkl) and
            // suffix 1 the '-płatnik' pair (the variables ending in 1). The key switches to code +
            // "E".
            kodUDlaSkl = "U" + parKodUB + "2";
            kodSDlaSkl = "S" + parKodUB + "2";
            kodUDlaSkl1 = "U" + parKodUB + "1";
            kodSDlaSkl1 = "S" + parKodUB + "1";
            kodPodstaw = parKodUB + "E";

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl1;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UE dla " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "%UE" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OE";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 7;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl1;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UE " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "UE" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 0;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UE dla " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "%UE" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OE";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 6;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UE " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "UE" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '3';
                s.nrTablicyKP = 0;
                s.Dopisz();

            }
            // The key code + "E" is created here and reused by the UR group.
            if (!KPSlKlZal.CzyIstnieje(kodPodstaw))
            {
                KPSlKlZal kz = new KPSlKlZal(kodPodstaw, "Podstaw składek UE, UR dla " + parKodUB, false, 0,
                   "INSTALACJA", DateTime.Now);
                kz.Dopisz();
            }

            // One definition per side, both reading the same days component and the same key.
            KPAlgorytm14_Dopisz(kodSDlaSkl, kodUDlaSkl, kodPodstawy, kodPodstaw, "", "");
            KPAlgorytm14_Dopisz(kodSDlaSkl1, kodUDlaSkl1, kodPodstawy, kodPodstaw, "", "");

            // Both slots filled: the '-płatnik' codes first, the '-ubezpieczony' codes second.
            rec = new KPSlTytUZUSDef(parKodUB, "OE", parDataOd, kodUDlaSkl1, kodUDlaSkl, kodPodstaw,
                kodSDlaSkl1, kodSDlaSkl, kodPodstawy, "INSTALACJA", DateTime.Now);
            c.KPSlTytUZUSDef_Zapisz(rec, out sysWyn, out oper, false, oknoRodzica);

            #endregion

            #region UR

            // UR follows the UE layout with suffixes 4 ('-ubezpieczony') and 3 ('-płatnik').
            kodUDlaSkl = "U" + parKodUB + "4";
            kodSDlaSkl = "S" + parKodUB + "4";
            kodUDlaSkl1 = "U" + parKodUB + "3";
            kodSDlaSkl1 = "S" + parKodUB + "3";
            // Same key value as UE.
            kodPodstaw = parKodUB + "E";

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl1;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UR dla " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "%UR" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OR";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 9;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl1))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl1;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UR " + parKodUB + "-płatnik";
                s.nazwaDoPaska = "UR" + parKodUB + "Pł";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 0;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UR dla " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "%UR" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OR";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 8;
                s.Dopisz();
            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UR " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "UR" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '3';
                s.nrTablicyKP = 0;
                s.Dopisz();

            }
            // After the UE group has run, this key normally exists already, so this insert runs
            // only if that earlier insert did not happen.
            if (!KPSlKlZal.CzyIstnieje(kodPodstaw))
            {
                KPSlKlZal kz = new KPSlKlZal(kodPodstaw, "Podstaw składek UE, UR dla " + parKodUB, false, 0,
                   "INSTALACJA", DateTime.Now);                
                kz.Dopisz();
            }

            KPAlgorytm14_Dopisz(kodSDlaSkl, kodUDlaSkl, kodPodstawy, kodPodstaw, "", "");
            KPAlgorytm14_Dopisz(kodSDlaSkl1, kodUDlaSkl1, kodPodstawy, kodPodstaw, "", "");

            // Same slot layout as the UE record, with record type "OR".
            rec = new KPSlTytUZUSDef(parKodUB, "OR", parDataOd, kodUDlaSkl1, kodUDlaSkl, kodPodstaw,
                kodSDlaSkl1, kodSDlaSkl, kodPodstawy, "INSTALACJA", DateTime.Now);
            c.KPSlTytUZUSDef_Zapisz(rec, out sysWyn, out oper, false, oknoRodzica);

            #endregion

            #region UZ

            // UZ is one-sided like UC: suffix 7 on the '-ubezpieczony' side, with its own key code
            // + "Z".
            kodUDlaSkl = "U" + parKodUB + "7";
            kodSDlaSkl = "S" + parKodUB + "7";
            kodPodstaw = parKodUB + "Z";

            if (!XSlSkPl.CzyIstnieje(kodUDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodUDlaSkl;
                s.sySlowSkPl = 'U';
                s.nazwaSkr = "% skł. UZ dla " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "%UZ" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'P';
                s.typSkPl = "OZ";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '5';
                s.nrTablicyKP = 11;
                s.Dopisz();

            }

            if (!XSlSkPl.CzyIstnieje(kodSDlaSkl))
            {
                s = new XSlSkPl();
                s.kodSkl = kodSDlaSkl;
                s.sySlowSkPl = 'S';
                s.nazwaSkr = "Składka UZ " + parKodUB + "-ubezpieczony";
                s.nazwaDoPaska = "UZ" + parKodUB + "Ub";
                s.rodzajMiaryEw = 'W';
                s.typSkPl = "Z";
                s.syWaluty = "PLN";
                s.kod1 = '\0';
                s.kolejnoscOblicz = 0;
                s.kolumnaPaska = '3';
                s.nrTablicyKP = 0;
                s.Dopisz();


            }
            if (!KPSlKlZal.CzyIstnieje(kodPodstaw))
            {
                KPSlKlZal kz = new KPSlKlZal(kodPodstaw, "Podstaw składek UZ dla " + parKodUB, false, 0,
                   "INSTALACJA", DateTime.Now);
                kz.Dopisz();
            }

            KPAlgorytm14_Dopisz(kodSDlaSkl, kodUDlaSkl, kodPodstawy, kodPodstaw, "", "");

            // Filled the way UC is: empty first slots, UZ codes in the second slots.
            rec = new KPSlTytUZUSDef(parKodUB, "OZ", parDataOd, "", kodUDlaSkl, kodPodstaw,
                "", kodSDlaSkl, kodPodstawy, "INSTALACJA", DateTime.Now);
            c.KPSlTytUZUSDef_Zapisz(rec, out sysWyn, out oper, false, oknoRodzica);

            #endregion
        }

        /// <summary>
        /// Computes the algorithm 8 base for one person and contract kind. It picks the period
        /// start (first contract in continuity, or a change of etat inside the window) and counts
        /// the months back from the last month. Each month's record in KPPodstChorMc is kept,
        /// copied from popKodZas, or recomputed and saved. Quarterly and yearly totals are rebuilt
        /// where needed and spread over the months as /12 shares. Every database write runs in one
        /// transaction, and the accumulated totals come back in KPAlgorytm8Wyniki.
        /// </summary>
        public KPAlgorytm8Wyniki KPAlgorytm8_ObliczPodstawy(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, int idAlgorytmu,
            DateTime dataCiaglosci, DateTime dataCiaglosciAbsencji, string popKodZas, bool wymuszoneObliczenie, bool nadpiszUzytkownika)
        {
            // Accumulator for the counts and net totals returned to the caller; every loop below
            // adds into it.
            KPAlgorytm8Wyniki wyn = new KPAlgorytm8Wyniki();
            CntrlListaPlac clp = new CntrlListaPlac(upr);
            // Both services are resolved through IoC, so a test setup can provide its own
            // implementations.
            ICntrlZatrudnienie czat = Testy.IoC.DajObiekt<ICntrlZatrudnienie>();
            ICntrlAbsencje cabs = Testy.IoC.DajObiekt<ICntrlAbsencje>();
            bool nastapilaZmianaEtatu = false;
            bool zmiana24miesieczna = false;
            // list1 collects months whose record was first created in this call, and list2 months
            // copied from popKodZas; the final pass uses both lists to decide which records get
            // their quarterly and yearly shares rewritten.
            List<RokMiesiac> list1 = new List<RokMiesiac>();
            List<RokMiesiac> list2 = new List<RokMiesiac>();

            var alg = KPAlgorytmy.DajObiekt(idAlgorytmu);
            // Only definitions of algorithm 8 are accepted; any other number raises
            // ArgumentException before anything is read or written.
            if (!(alg.nrAlgorytmu == 8))
                throw new ArgumentException("Podany identyfikator algorytmu nie odnosi się do algorytmu 8");
            int procZas = 0;
            // TryParse leaves procZas at 0 when wart_Par6 is not an integer, so the result then
            // reports 0.
            Int32.TryParse(alg.wart_Par6, out procZas);
            wyn.ProcZas = procZas;
            string kodSkladUbezZD = KPParGlob.DajWartosc(0, "GFKZUSCW");
            // When this global parameter is an empty string, every contribution amount based on it
            // below is taken as 0.
            string kodSkladPracoZD = KPParGlob.DajWartosc(0, "GFKZUSODPP");

            var ds = new DSKPAlgorytmy();
            // Any contract type other than Zlecenie is treated as 'C'. Only 'C' loads a base key,
            // and only non-'P' runs the calendar check when no months are counted.
            char typUmowyC = typUmowy == TypUmowyEnum.Zlecenie ? 'P' : 'C';
            // First character of the code of podstDodat; used as the pd key part of every stored
            // record.
            char pd = KPEnumRozszerzenia.DajKod(podstDodat)[0];

            // The first contract in continuity as of dataCiaglosci; its start date is the earliest
            // date the period may use.
            var pierwUmowaWCia = czat.DajPierwszaUmoweWCiaglosci(nrEwid, typUmowy, podstDodat, dataCiaglosci);
            DateTime dataCiaNaDzien = dataCiaglosciAbsencji;
            DateTime dataOdUmowyPocz = pierwUmowaWCia.DataUmowyOd;
            // Lower bound for an etat change: day 1 of the month twelve months before the earlier
            // of the two continuity dates, or the first contract's start when that is later.
            // Example: an earlier date in month 5 of year Y gives day 1 of month 5 of Y-1.
            DateTime dataOdUmowy24M = Math2.Max(dataOdUmowyPocz, new RokMiesiac(Math2.Min(dataCiaglosci, dataCiaglosciAbsencji)).PoczatekMiesiaca.AddMonths(-12));
            // History of employment condition changes as of the absence reference day; after the
            // reverse, strkt[0] is used as the etat in force, so the array must hold at least one
            // entry.
            var strkt = KPKHP.DajZmianyWarunkowZatrudnienia(nrEwid, KPEnumRozszerzenia.DajKod(typUmowy)[0], KPEnumRozszerzenia.DajKod(podstDodat)[0], dataCiaNaDzien);
            Array.Reverse(strkt);
            var etatDataCiagAbs = new WymiarEtatu().FromString00L00M(strkt[0].Etat);
            // Finds the first entry, walking from strkt[0], whose etat differs from the current
            // one. Its index is never 0 because strkt[0] matches itself, so idx - 1 is always
            // valid.
            var zmianaEtPierw = strkt.Where(z =>
                {
                    var e = new WymiarEtatu().FromString00L00M(z.Etat);
                    return e.DecimalEtat != etatDataCiagAbs.DecimalEtat;
                }).FirstOrDefault();
            DateTime? dataZmiany = null;
            if (zmianaEtPierw != null)
            {
                int idx = Array.IndexOf(strkt, zmianaEtPierw);
                // The change date is taken from the entry just before the differing one in
                // reversed order, the first entry that already carries the current etat.
                dataZmiany = strkt[idx - 1].DataZmiany;
            }
            KrotkieDaneUmowy krDaneUmPocz;
            DateTime dataPocz;
            // A change counts only between the lower bound and the absence reference day; the
            // period then starts at the change date, not at the contract start.
            if (dataZmiany.HasValue && dataZmiany.Value >= dataOdUmowy24M && dataZmiany.Value <= dataCiaNaDzien)
            {
                nastapilaZmianaEtatu = true;
                dataPocz = dataZmiany.Value;
                krDaneUmPocz = czat.DajPierwszaUmoweWCiaglosci(nrEwid, typUmowy, podstDodat, dataPocz);

                // When the change falls after dataCiaglosci but not after the absence date,
                // dataCiaglosci is moved to the absence date. That shifts the end month, the
                // quarters and the year computed below.
                if (dataZmiany.Value > dataCiaglosci && dataZmiany.Value <= dataCiaglosciAbsencji)
                {
                    zmiana24miesieczna = true;
                    dataCiaglosci = dataCiaglosciAbsencji;
                }
            }
            else
            {
                // Without a qualifying change, the period starts at the first contract in
                // continuity.
                krDaneUmPocz = czat.DajPierwszaUmoweWCiaglosci(nrEwid, typUmowy, podstDodat, dataCiaglosci);
                dataPocz = krDaneUmPocz.DataUmowyOd;
            }

            RokMiesiac rmPocz = new RokMiesiac(dataPocz);
            string kluczPodstawyZUS = "";
            // For 'C' contracts the base key comes from the newest KPKUPiCUZUS entry for the
            // contract with "P" and the "OE" definition valid at dataCiaglosci. For other
            // contracts the key stays empty and the monthly base reads as 0.
            if (typUmowyC == 'C')
            {
                KPKUPiCUZUS obKupiCUzus = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(KPEnumRozszerzenia.DajKod(typUmowy)[0], nrEwid, krDaneUmPocz.NrUmowy, "P", dataCiaglosci, ""); // bo wliczana składka dotyczy tylko ubezpieczonego
                KPSlTytUZUSDef ob = KPSlTytUZUSDef.DajObiektDoDaty(obKupiCUzus.kodUbZUS, "OE", dataCiaglosci);
                kluczPodstawyZUS = ob.kluczPodstawy;
            }
            //Ostatni miesiąc wyliczenia, u zlecenia: miesiąc zwolnienia lub ostatni w którym faktycznie wypłacono dochód
            RokMiesiac rmZakonczenia = new RokMiesiac(dataCiaglosci);
            var ostMc = rmZakonczenia;
            // The end month is stepped back one month when more than one month separates start and
            // end. It is also stepped back when the end is the month right after the start and the
            // first contract began on day 1. Example: start month 5, end 6, contract began
            // mid-month 5: the end stays 6.
            if (ostMc != rmPocz)
            {
                if (rmPocz.DodajMiesiace(1) < ostMc || (rmPocz.DodajMiesiace(1) == ostMc && dataOdUmowyPocz == rmPocz.PoczatekMiesiaca))
                    ostMc = ostMc.DodajMiesiace(-1);
            }

            // Month distance between start and end. Example: start month 11 of year Y, end month 2
            // of Y+1: 1*12 + 2 - 11 = 3.
            int roznicaLat = ostMc.Rok - rmPocz.Rok;
            int iloscMcAktualnej = ((roznicaLat * 12) + ostMc.Miesiac) - rmPocz.Miesiac;//ost - pierwszy
            //uwzględniamy see za okres zwolnienia
            int iloscMcyDane = Math.Min(alg.iloscMcyWstecz.Value, iloscMcAktualnej);
            //w przypadku gdy jest tylko 1 miesiąc w ciągłości on dostaje normalne składki (nie zwolnienia)
            if (iloscMcyDane < alg.iloscMcyWstecz.Value && (nastapilaZmianaEtatu || (ostMc != rmPocz && dataOdUmowyPocz.Day == 1)))
                iloscMcyDane++;
            // The loop begins at ostMc and walks backwards, so this is the newest month of the
            // base.
            wyn.RokMcPierwszejPodstawy = ostMc;

            // When no month is counted, a non-'P' contract gets one month if it began on or before
            // the first working day of its start month, or if the calendar returns no such day. A
            // missing calendar or calendar dates raise ApplicationException.
            if (iloscMcyDane == 0 && !(typUmowyC == 'P')) // bo przy zleceniu i ciągłości gdy dojdzie miesiace wypłaty to jest liczony
            {
                DSAbsencje.KPKHPRow ob = cabs.KPJakiKalPrac(krDaneUmPocz.DajIdentyfikator(), dataOdUmowyPocz);

                if (ob == null)
                {
                    throw new ApplicationException("Brak kalendarza dla pierwszej umowy w ciągłości. Numer umowy: " +
                        krDaneUmPocz.NrUmowy + ", nr ewid.: " + krDaneUmPocz.NrEwid + ".");
                }

                DateTime? kalDz;
                if (!KPKalenDaty.DajPierwszyDzienRoboczyDlaKalIOkresu((int)ob.Kalendarz, rmPocz.PoczatekMiesiaca, rmPocz.KoniecMiesiaca, out kalDz))
                {
                    throw new ApplicationException("Brak dat w kalendarzu o numerze: " + ob.Kalendarz +
                        " w zakresie od " + rmPocz.PoczatekMiesiaca.ToShortDateString() + " do " + rmPocz.KoniecMiesiaca.ToShortDateString());
                }

                if ((!kalDz.HasValue || dataOdUmowyPocz <= kalDz.Value))
                    iloscMcyDane = 1;
            }
            // Everything from here is written in one transaction; ZatwierdzPrzyDispose is reached
            // only after all steps succeed, so an exception skips that call.
            using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
            {
                // After an etat change, each absence on the reference day gets that day as its
                // base continuity date. The change is then applied through the absence service,
                // and the result flag is set only when at least one absence actually changed.
                if (nastapilaZmianaEtatu)
                {
                    UmowaIdentyfikator up = czat.DajUmoweWaznaNaDzien(nrEwid, typUmowy, podstDodat, dataCiaNaDzien);
                    KPAbsenc[] absListaDlaDnia = cabs.DajAbsejceDlaDnia(up, dataCiaNaDzien);
                    foreach (KPAbsenc vv in absListaDlaDnia)
                    {
                        if (vv.dCiagPodstawy != dataCiaNaDzien)
                        {
                            vv.dCiagPodstawy = dataCiaNaDzien;
                            vv.Modyfikuj();
                            wyn.NastapilaZmianaEtatu = nastapilaZmianaEtatu;
                            cabs.ZastosujZmianeDatyCiaglosciAbsencji(vv);
                        }
                    }
                }

                // Still no month: a stored record for ostMc marked 'T' brings that one month into
                // the loop.
                if (iloscMcyDane == 0)
                {
                    KPPodstChorMc clo = KPPodstChorMc.DajObiekt(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, ostMc.Rok, ostMc.Miesiac);
                    if (clo != null && clo.zalicz == 'T')
                        iloscMcyDane++;
                }
                // Walks iloscMcyDane months backwards: ktoryMc 0 is ostMc, 1 is the month before
                // it, and so on.
                for (int ktoryMc = 0; ktoryMc < iloscMcyDane; ktoryMc++)
                {
                    RokMiesiac mc = ostMc.DodajMiesiace(-ktoryMc);
                    KPPodstChorMc kpAlg8McZral = KPPodstChorMc.DajObiekt(nrEwid, alg.kodSkladn,
                          KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, mc.Rok, mc.Miesiac);

                    // A month is (re)computed when it has no record, or when the calculation is
                    // forced and the record was not entered by a user; nadpiszUzytkownika forces
                    // it regardless. Otherwise the stored values are kept as they are.
                    if (kpAlg8McZral == null || (!kpAlg8McZral.obliczenieUzytkownika.Value && wymuszoneObliczenie) ||
                        nadpiszUzytkownika)
                    {
                        // Reference day in the month: dataCiaglosci or day 1 of the month,
                        // whichever is later. If no contract is valid then and that day is day 1,
                        // the next day that is not a holiday, Saturday or Sunday is tried; any
                        // other miss raises InvalidOperationException.
                        DateTime dataMcDanyOrVywPodst = Math2.Max(dataCiaglosci, mc.PoczatekMiesiaca);
                        UmowaIdentyfikator umowaId = czat.DajUmoweWaznaNaDzien(nrEwid, typUmowy, podstDodat, dataMcDanyOrVywPodst);
                        if (umowaId == null)
                        {
                            if (dataMcDanyOrVywPodst == mc.PoczatekMiesiaca)
                            {
                                dataMcDanyOrVywPodst = XSwieta.DajDateBezSwiatSobotNiedzielDoPrzodu(dataMcDanyOrVywPodst);
                                umowaId = czat.DajUmoweWaznaNaDzien(nrEwid, typUmowy, podstDodat, dataMcDanyOrVywPodst);
                            }
                            else
                                throw new InvalidOperationException("Błąd daty ciągłości");
                        }

                        KPPodstChorMc pozab = null;
                        // With popKodZas given, the same month's record of that other code, if
                        // present, is copied field by field instead of recomputing.
                        if (popKodZas != null)
                            pozab = KPPodstChorMc.DajObiekt(nrEwid, popKodZas, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, mc.Rok, mc.Miesiac);

                        decimal podBruMcy = 0;
                        decimal podDoZUSzaCzAbsenc = 0;
                        decimal kwZalMcyBrutto = 0;
                        decimal podZUSMcy = 0;
                        decimal skladZUSMcy = 0;
                        decimal podUzupBrutto = 0;
                        decimal podNettoMcy = 0;
                        int dniRoboAbs = 0;
                        int dniRoboNom = 0;
                        decimal podRoczOrVyw = 0;
                        decimal srProcZUS = 0;
                        bool zalicz;
                        bool obliczenieUzytkownika;
                        if (pozab != null)
                        {
                            // Copied months are remembered so the final pass does not overwrite
                            // their yearly and quarterly shares.
                            list2.Add(mc);
                            podBruMcy = pozab.podstawaBrutto.Value;
                            podDoZUSzaCzAbsenc = pozab.podstawaDoUzup.Value;
                            dniRoboNom = pozab.dniNomin.Value;
                            dniRoboAbs = pozab.dniAbsenc.Value;
                            podZUSMcy = pozab.podstawaZUSMcOgolem.Value;
                            skladZUSMcy = pozab.skladkiZUSMcOgolem.Value;
                            podUzupBrutto = pozab.podstawaUzupBrutto.Value;
                            podNettoMcy = pozab.podstawaNetto.Value;
                            kwZalMcyBrutto = pozab.inneWyplatyMcBrutto.Value;
                            podRoczOrVyw = pozab.podstawaRoczMcNetto.Value;
                            obliczenieUzytkownika = pozab.obliczenieUzytkownika.Value;
                            // zalicz is true when the stored flag reads 'T' in either case.
                            zalicz = String.Equals(pozab.zalicz.Value.ToString(), "T", StringComparison.CurrentCultureIgnoreCase) ? true : false;
                            srProcZUS = pozab.srProcZUS.Value;
                        }
                        else
                        {
                            DniGodzRobocze iloscPelnyRob;
                            // Working days of the full month under the contract's calendar become
                            // the nominal day count.
                            cabs.KPKalCzasRob(mc.PoczatekMiesiaca, mc.KoniecMiesiaca, umowaId, out iloscPelnyRob);

                            DniRoboczeKalendarzowe inneczasyRobZAbs;
                            // Absence working days in the month, counted through the key in
                            // wart_Par3.
                            cabs.DajCzasKluczAbs(nrEwid, typUmowy, podstDodat, alg.wart_Par3,
                                mc, out inneczasyRobZAbs);

                            // Monthly gross from the definition's wart_Par1, summed for this
                            // person, contract kind and month.
                            podBruMcy = clp.SK_MN(nrEwid, typUmowyC, mc, alg.wart_Par1, 'B', pd);
                            dniRoboNom = iloscPelnyRob.DniRobocze;
                            // zakończenie umowy w środku miesiaca
                            if (dataCiaglosci > mc.PoczatekMiesiaca)
                            {
                                DSAbsencje.KPKHPRow kalPrac = cabs.KPJakiKalPrac(umowaId, dataMcDanyOrVywPodst);
                                int ilNom = KPKalenDaty.DajSumeDniNomDlaKalIOkresu((int)kalPrac.Kalendarz, mc.PoczatekMiesiaca, mc.KoniecMiesiaca);
                                if (dniRoboNom != 0)
                                {
                                    podBruMcy = (podBruMcy * ilNom) / dniRoboNom;
                                    dniRoboNom = ilNom;
                                }
                            }
                            // Part of gross tied to absence time, from wart_Par2.
                            podDoZUSzaCzAbsenc = clp.SK_MN(nrEwid, typUmowyC, mc, alg.wart_Par2, 'B', pd);
                            dniRoboAbs = inneczasyRobZAbs.DniRobocze;
                            // Without a base key the contribution base is 0, which later makes
                            // srProcZUS 0 or the fallback rate.
                            podZUSMcy = kluczPodstawyZUS != "" ? clp.SK_MO(nrEwid, typUmowyC, mc, kluczPodstawyZUS, 'B', -1, pd) : 0;//wsp przecz
                            // The negation turns the component's value into a positive
                            // contribution amount.
                            skladZUSMcy = kodSkladPracoZD != "" ? -clp.SK_MO(nrEwid, typUmowyC, mc, kodSkladPracoZD, 'B', -1, pd) : 0;
                            //może nie zaokrąglamy przecież w kolejnym algorytmie
                            podUzupBrutto = dniRoboNom != dniRoboAbs ?
                                Decimal.Round(podBruMcy - podDoZUSzaCzAbsenc + (podDoZUSzaCzAbsenc * dniRoboNom) / (dniRoboNom - dniRoboAbs), 2, MidpointRounding.AwayFromZero) : podBruMcy;
                            // Contribution share of the base in percent, rounded to 2 places.
                            // Example: 411.24 / 3000 gives 13.708, rounded to 13.71.
                            srProcZUS = (podZUSMcy != 0) ? Decimal.Round(100 * (skladZUSMcy / podZUSMcy), 2, MidpointRounding.AwayFromZero) : 0;
                            //tylko dla przypadku 1871 2011
                            if (srProcZUS == 0 && podUzupBrutto != 0)
                            {
                                srProcZUS = 18.71M; //1871 2011
                            }
                            // Net = topped-up gross less the rate. Example: 3166.67 at 13.71 gives
                            // 3166.67 * 0.8629 = 2732.52.
                            podNettoMcy = Decimal.Round(podUzupBrutto * (1 - (srProcZUS / 100)), 2, MidpointRounding.AwayFromZero);

                            // Other payments in the month from wart_Par8; unlike the two calls
                            // above, 0 is passed as the sixth argument.
                            kwZalMcyBrutto = clp.SK_MO(nrEwid, typUmowyC, mc, alg.wart_Par8, 'B', 0, pd);
                            // A recomputed month keeps the yearly share stored earlier; a new
                            // record starts with 0 and gets its share in the final pass.
                            podRoczOrVyw = kpAlg8McZral == null ? 0 : kpAlg8McZral.podstawaRoczMcNetto.GetValueOrDefault();

                            obliczenieUzytkownika = false;

                            //jeśli inne zatrudnienie nad zasiłkiem w danym miesiącu nie miało wszystkich dni roboczych w M, to wyliczone z innych zatrudnień kwota zasiłku z M jest traktowana
                            // jako zapłata za niepełny miesiąc, co w konsekwencji może oznaczać, że ta cześć zasiłku nie jest brana do T bo jest to kwota za niepelny miesiac
                            zalicz = ((dniRoboNom - dniRoboAbs) >= (Decimal)dniRoboNom / 2);
                        }

                        // A new record gets its key fields and a zero quarterly share, and its
                        // month goes into list1.
                        var zapisano = kpAlg8McZral == null;
                        if (zapisano)
                        {
                            kpAlg8McZral = new KPPodstChorMc();
                            kpAlg8McZral.nrEwid = nrEwid;
                            kpAlg8McZral.kodZasilku = alg.kodSkladn;
                            kpAlg8McZral.typUmowy = KPEnumRozszerzenia.DajKod(typUmowy)[0];
                            kpAlg8McZral.podstDodat = pd;
                            kpAlg8McZral.rokNal = mc.Rok;
                            kpAlg8McZral.mcNal = mc.Miesiac;
                            kpAlg8McZral.podstawaKwartMcNetto = 0;
                            list1.Add(mc);
                        }
                        kpAlg8McZral.podstawaBrutto = podBruMcy;
                        kpAlg8McZral.podstawaDoUzup = podDoZUSzaCzAbsenc;
                        kpAlg8McZral.podstawaUzupBrutto = podUzupBrutto;
                        kpAlg8McZral.podstawaNetto = podNettoMcy;
                        kpAlg8McZral.dniNomin = dniRoboNom;
                        kpAlg8McZral.dniAbsenc = dniRoboAbs;
                        kpAlg8McZral.zalicz = zalicz ? 'T' : 'N';
                        kpAlg8McZral.podstawaZUSMcOgolem = podZUSMcy;
                        // Stored contributions are the difference between topped-up gross and net,
                        // so the stored pair always differs by exactly the rounded deduction.
                        kpAlg8McZral.skladkiZUSMcOgolem = podUzupBrutto - podNettoMcy;
                        kpAlg8McZral.inneWyplatyMcBrutto = kwZalMcyBrutto;
                        kpAlg8McZral.podstawaRoczMcNetto = podRoczOrVyw;
                        kpAlg8McZral.obliczenieUzytkownika = obliczenieUzytkownika;
                        kpAlg8McZral.srProcZUS = srProcZUS;
                        // dataPocz is the period start chosen above: the etat change date or the
                        // first contract's start.
                        kpAlg8McZral.dataCiaglosciUmowy = dataPocz;
                        kpAlg8McZral.oper = upr.Login;
                        kpAlg8McZral.dataCzas = DateTime.Now;
                        // Insert for a new record, update for an existing one, so there is one
                        // record per person, code, contract kind, pd and month.
                        if (zapisano)
                            kpAlg8McZral.Dopisz();
                        else
                            kpAlg8McZral.Modyfikuj();
                    }

                    // Kept, copied and recomputed months are all totalled here. A missing record
                    // always entered the branch above and was created there, so the record is set
                    // at this point.
                    if (kpAlg8McZral != null)
                    {
                        //zmiana w przypadku pozniejszego obliczenia
                        decimal podNettoMcy = kpAlg8McZral.podstawaNetto.Value;
                        // Other payments net of the stored rate; 0 when the month's stored base is
                        // 0. Example: 1000 at 13.71 gives 862.90.
                        decimal podNettoMcyZus = kpAlg8McZral.podstawaZUSMcOgolem.Value == 0 ? 0 :
                            Decimal.Round(kpAlg8McZral.inneWyplatyMcBrutto.Value * (1 - (kpAlg8McZral.srProcZUS.Value / 100.0M)), 2, MidpointRounding.AwayFromZero);
                        // Every month in the loop raises the "all" totals; only months marked 'T'
                        // raise the "counted" totals and counter.
                        wyn.IleMcyWszystkie++;
                        wyn.PodstawaNettoWszystkie += podNettoMcy;
                        wyn.PodstawaZUSPozaChorWszystkie += podNettoMcyZus;
                        if (kpAlg8McZral.zalicz == 'T')
                        {
                            wyn.PodstawaNettoZaliczone += podNettoMcy;
                            wyn.PodstawaZUSPozaChorZaliczone += podNettoMcyZus;
                            wyn.IleMcyZaliczone++;
                        }
                    }
                }
                // Quarterly base from the four quarters before the quarter of dataCiaglosci (kwNr
                // 1 is the nearest). A stored sum is reused unless the calculation is forced;
                // otherwise that quarter's rows are deleted and rebuilt from payment rows under
                // wart_Par4.
                decimal podKwart = 0;
                for (int kwNr = 1; kwNr <= 4; kwNr++)
                {
                    RokKwartal rk = (new RokKwartal(dataCiaglosci)).DodajKwartaly(-kwNr);
                    decimal? pod = KPPodstChorKwart.DajSumeBruttoMinusZus(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, rk);
                    if (pod.HasValue && !wymuszoneObliczenie)
                        podKwart += pod.Value;
                    else
                    {
                        KPPodstChorKwart.UsunWierszeDlaKwartalu(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, rk);
                        ds.KPWyplatySkladnikiAlg8.Clear();
                        KPWyplatySkladniki.DajWierszeKwartalDoAlg8(typUmowyC, nrEwid, alg.wart_Par4, rk, pd, ds.KPWyplatySkladnikiAlg8);

                        // Payment rows are grouped by accounting year and month. Rows whose year
                        // or month is 0 make the product 0 and are left out.
                        var grpPoMc = from s in ds.KPWyplatySkladnikiAlg8
                                      where s.RokObrach * s.McObrach != 0
                                      let zz = new { s, rokMcObrac = new RokMiesiac((int)s.RokObrach, (int)s.McObrach) }
                                      group zz.s by zz.rokMcObrac into grupa
                                      select new { grupa.Key, SumaWartoscBilansowa = grupa.Sum(s => s.WartoscBilansowa) };

                        foreach (var v in grpPoMc)
                        {
                            // A month with no stored rate is taken at 0, so its sum is counted
                            // without deduction.
                            decimal? proc = KPPodstChorMc.DajSrProcZUS(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, v.Key);
                            if (!proc.HasValue)
                                proc = 0;
                            decimal suma = v.SumaWartoscBilansowa;
                            // Example: a month sum of 2000 at 13.71 gives 274.20, adding 1725.80
                            // to the quarterly total.
                            decimal sumaZUS = Decimal.Round(proc.Value * suma / 100, 2, MidpointRounding.AwayFromZero);
                            KPPodstChorKwart p = new KPPodstChorKwart(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd,
                                rk.Rok, rk.Kwartal, v.Key.Rok, v.Key.Miesiac,
                                suma, sumaZUS, upr.Login, DateTime.Now);
                            p.Dopisz();
                            podKwart += suma - sumaZUS;
                        }
                    }
                }
                // The quarterly total is spread over 12 and multiplied by the month counts.
                // Example: 6000 with 3 counted months adds 3 * 6000 / 12 = 1500.00.
                wyn.PodstawaNettoZaliczone += System.Math.Round(System.Convert.ToDecimal(wyn.IleMcyZaliczone) * podKwart / 12, 2, System.MidpointRounding.AwayFromZero);
                wyn.PodstawaNettoWszystkie += System.Math.Round(System.Convert.ToDecimal(wyn.IleMcyWszystkie) * podKwart / 12, 2, System.MidpointRounding.AwayFromZero);

                // Yearly base: the year before dataCiaglosci's year is always rebuilt. Its stored
                // rows are deleted first, even when the calculation is not forced.
                decimal podRok = 0;
                int rokWyl = dataCiaglosci.Year - 1;
                KPPodstChorRok.UsunWierszeDlaRoku(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, rokWyl);
                HashSet<string> hsetKPWyplaty = new HashSet<string>();
                // Reads the previous year and then the one before it; every resulting row is
                // stored under rokWyl with its own accounting month.
                for (int r = rokWyl; r >= dataCiaglosci.Year - 2; r--)
                {
                    ds.KPWyplatySkladnikiAlg8.Clear();
                    KPWyplatySkladniki.DajWierszeRokNalDoAlg8(typUmowyC, nrEwid, alg.wart_Par5, r, pd, ds.KPWyplatySkladnikiAlg8);
                    // Drops rows whose component code already appeared in a later year read here,
                    // so each code is taken only from the most recent year that has it. The loop
                    // runs backwards so RemoveAt leaves the unvisited indexes unchanged.
                    for (int i = ds.KPWyplatySkladnikiAlg8.Count - 1; i >= 0; i--)
                    {
                        DSKPAlgorytmy.KPWyplatySkladnikiAlg8Row row = ds.KPWyplatySkladnikiAlg8[i];
                        if (hsetKPWyplaty.Contains(row.KodSkPl))
                            ds.KPWyplatySkladnikiAlg8.Rows.RemoveAt(i);
                    }
                    // Codes are recorded only after filtering, so a code repeated within one year
                    // is kept for that whole year.
                    if (ds.KPWyplatySkladnikiAlg8.Count > 0)
                    {
                        foreach (DSKPAlgorytmy.KPWyplatySkladnikiAlg8Row row in ds.KPWyplatySkladnikiAlg8)
                        {
                            hsetKPWyplaty.Add(row.KodSkPl);
                        }

                        var grpPoMc = from s in ds.KPWyplatySkladnikiAlg8
                                      where s.RokObrach * s.McObrach != 0
                                      let zz = new { s, rokMcObrac = new RokMiesiac((int)s.RokObrach, (int)s.McObrach) }
                                      group zz.s by zz.rokMcObrac into grupa
                                      select new { grupa.Key, SumaWartoscBilansowa = grupa.Sum(s => s.WartoscBilansowa) };

                        foreach (var v in grpPoMc)
                        {
                            // Without a stored monthly rate, the rate is computed from the base
                            // key and the contribution component as in the monthly step. Here the
                            // fixed 18.71 applies whenever the result is 0, even when the base is
                            // 0.
                            decimal? proc = KPPodstChorMc.DajSrProcZUS(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, v.Key);
                            if (!proc.HasValue)
                            {
                                decimal podDoChoroSzaZasadniczy = kluczPodstawyZUS != "" ? clp.SK_MO(nrEwid, typUmowyC, v.Key, kluczPodstawyZUS, 'B', -1, pd) : 0;//wsp przecz
                                decimal podDoChoroSzaCzAbsenc = kodSkladPracoZD != "" ? -clp.SK_MO(nrEwid, typUmowyC, v.Key, kodSkladPracoZD, 'B', -1, pd) : 0;
                                proc = podDoChoroSzaZasadniczy != 0 ? Decimal.Round(100 * (podDoChoroSzaCzAbsenc / podDoChoroSzaZasadniczy),
                                                    2, MidpointRounding.AwayFromZero) : 0;
                                if (proc == 0)
                                {
                                    proc = 18.71M; //1871 2011
                                }
                            }
                            decimal suma = v.SumaWartoscBilansowa;
                            decimal sumaZUS = Decimal.Round(proc.Value * suma / 100, 2, MidpointRounding.AwayFromZero);
                            // Two source years can yield the same accounting month, so an existing
                            // row for that month is increased instead of duplicated.
                            var kpPod = KPPodstChorRok.DajObiekt(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, rokWyl, v.Key.Rok, v.Key.Miesiac);
                            var podstawaRoczOrVyw = suma - sumaZUS;
                            if (kpPod != null)
                            {
                                kpPod.podstawaBrutto += suma;
                                kpPod.skladkiZUS += sumaZUS;
                                kpPod.Modyfikuj();
                            }
                            else
                            {
                                kpPod = new KPPodstChorRok(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, rokWyl,
                                    v.Key.Rok, v.Key.Miesiac, suma, sumaZUS,
                                    upr.Login, DateTime.Now);
                                kpPod.Dopisz();
                            }
                            podRok += podstawaRoczOrVyw;
                        }
                    }
                }

                // Second pass over the same months, run after the quarterly and yearly totals
                // exist. Months created in this call, or forced months not entered by a user, get
                // both /12 shares unless copied from popKodZas; nadpiszUzytkownika updates every
                // record.
                for (int ktoryMc = 0; ktoryMc < iloscMcyDane; ktoryMc++)
                {
                    RokMiesiac mc = ostMc.DodajMiesiace(-ktoryMc);
                    KPPodstChorMc clo = KPPodstChorMc.DajObiekt(nrEwid, alg.kodSkladn, KPEnumRozszerzenia.DajKod(typUmowy)[0], pd, mc.Rok, mc.Miesiac);
                    bool wybierz = list1.Contains(mc);
                    bool poprzednia = list2.Contains(mc);
                    if ((clo != null) && (!poprzednia && (wybierz || (wymuszoneObliczenie && !clo.obliczenieUzytkownika.Value))) || nadpiszUzytkownika)
                    {
                        // Example: a quarterly total of 6000 gives 500.00 per month, and a yearly
                        // total of 24000 gives 2000.00.
                        clo.podstawaKwartMcNetto = Decimal.Round(podKwart / 12, 2, System.MidpointRounding.AwayFromZero);
                        clo.podstawaRoczMcNetto = Decimal.Round(podRok / 12, 2, System.MidpointRounding.AwayFromZero);
                        //tylko przy aktualizacji
                        clo.Modyfikuj();
                    }
                    // The yearly share is added once per month to the "all" total and also to the
                    // "counted" total for months marked 'T'.
                    if (clo != null)
                    {
                        if (clo.zalicz == 'T')
                        {
                            wyn.PodstawaNettoZaliczone += clo.podstawaRoczMcNetto.Value;
                        }
                        wyn.PodstawaNettoWszystkie += clo.podstawaRoczMcNetto.Value;
                    }

                }

                // Commits the month, quarter and year records and the absence changes together.
                tran.ZatwierdzPrzyDispose();
            }
            return wyn;
        }

        /// <summary>
        /// Sprawdza czy wyrażenia wag równoważenia algorytmu zawierają prawidłowe słowa kluczowe
        /// i wykonuje próbny przebieg wykonania wyrażenia wartością 1.
        /// </summary>
        /// <param name="wyrazenieWagi"></param>
        /// <returns></returns>
        public bool SprawdzWyrazenieWagi(string wyrazenieWagi)
        {
            // Every keyword the weight expression may use is bound to 1 for a trial evaluation. An
            // exception raised by the check counts as invalid and returns false instead of
            // propagating.
            CntrlListaPlac cLP = new CntrlListaPlac(upr);
            Dictionary<string, decimal> sl = new Dictionary<string, decimal>();
            sl.Add("DKW", 1);
            sl.Add("DKO", 1);
            sl.Add("DKN", 1);
            sl.Add("DRW", 1);
            sl.Add("DRO", 1);
            sl.Add("DRN", 1);
            sl.Add("DAW", 1);
            sl.Add("DAO", 1);
            sl.Add("DNO", 1);
            sl.Add("DNW", 1);
            sl.Add("DNN", 1);
            sl.Add("GKW", 1);
            sl.Add("GKO", 1);
            sl.Add("GKN", 1);
            sl.Add("GRW", 1);
            sl.Add("GRO", 1);
            sl.Add("GRN", 1);
            sl.Add("GAW", 1);
            sl.Add("GAO", 1);
            sl.Add("GNO", 1);
            sl.Add("GNW", 1);
            sl.Add("GNN", 1);
            sl.Add("NGO", 1);
            sl.Add("WE", 1);

            bool wynik;
            try
            {
                wynik = cLP.KPSprawdzWyrazenie(wyrazenieWagi, sl);
            }
            catch
            {
                wynik = false;
            }
            return wynik;
        }

        #region Interfejs użytkownika

        /// <summary>
        /// Builds one parameter row per dictionary slot whose type is set and is neither a space
        /// nor '\0'. Lp keeps the slot number, so gaps remain (slots 1 and 3 give rows 1 and 3).
        /// Values start null and are filled by PrzepiszWartosciDoTabeliWartosciParametrow; a null
        /// entry leaves the table empty.
        /// </summary>
        internal void PrzygotujTabeleWartosciParametrow(KPSlAlgorytm wybranyAlgorytm, DSKPAlgorytmy ds)
        {
            ds.WartosciParametrow.Clear();
            if (wybranyAlgorytm == null) return;
            if (wybranyAlgorytm.par1_typ.HasValue && wybranyAlgorytm.par1_typ.Value != ' ' && wybranyAlgorytm.par1_typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(1, wybranyAlgorytm.par1_Opis, wybranyAlgorytm.par1_typ.Value.ToString(), wybranyAlgorytm.par1_Format, null);
            }
            if (wybranyAlgorytm.par2_Typ.HasValue && wybranyAlgorytm.par2_Typ.Value != ' ' && wybranyAlgorytm.par2_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(2, wybranyAlgorytm.par2_Opis, wybranyAlgorytm.par2_Typ.Value.ToString(), wybranyAlgorytm.par2_Format, null);
            }
            if (wybranyAlgorytm.par3_Typ.HasValue && wybranyAlgorytm.par3_Typ.Value != ' ' && wybranyAlgorytm.par3_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(3, wybranyAlgorytm.par3_Opis, wybranyAlgorytm.par3_Typ.Value.ToString(), wybranyAlgorytm.par3_Format, null);
            }
            if (wybranyAlgorytm.par4_Typ.HasValue && wybranyAlgorytm.par4_Typ.Value != ' ' && wybranyAlgorytm.par4_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(4, wybranyAlgorytm.par4_Opis, wybranyAlgorytm.par4_Typ.Value.ToString(), wybranyAlgorytm.par4_Format, null);
            }
            if (wybranyAlgorytm.par5_Typ.HasValue && wybranyAlgorytm.par5_Typ.Value != ' ' && wybranyAlgorytm.par5_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(5, wybranyAlgorytm.par5_Opis, wybranyAlgorytm.par5_Typ.Value.ToString(), wybranyAlgorytm.par5_Format, null);
            }
            if (wybranyAlgorytm.par6_Typ.HasValue && wybranyAlgorytm.par6_Typ.Value != ' ' && wybranyAlgorytm.par6_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(6, wybranyAlgorytm.par6_Opis, wybranyAlgorytm.par6_Typ.Value.ToString(), wybranyAlgorytm.par6_Format, null);
            }
            if (wybranyAlgorytm.par7_Typ.HasValue && wybranyAlgorytm.par7_Typ.Value != ' ' && wybranyAlgorytm.par7_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(7, wybranyAlgorytm.par7_Opis, wybranyAlgorytm.par7_Typ.Value.ToString(), wybranyAlgorytm.par7_Format, null);
            }
            if (wybranyAlgorytm.par8_Typ.HasValue && wybranyAlgorytm.par8_Typ.Value != ' ' && wybranyAlgorytm.par8_Typ.Value != 0)
            {
                ds.WartosciParametrow.AddWartosciParametrowRow(8, wybranyAlgorytm.par8_Opis, wybranyAlgorytm.par8_Typ.Value.ToString(), wybranyAlgorytm.par8_Format, null);
            }
        }

        /// <summary>
        /// Copies the definition's values into the rows built by PrzygotujTabeleWartosciParametrow,
        /// matched by Lp. It must run after that method, since rows missing from the table receive
        /// nothing.
        /// </summary>
        internal void PrzepiszWartosciDoTabeliWartosciParametrow(KPAlgorytmy algorytm, DSKPAlgorytmy ds)
        {
            foreach (var v in ds.WartosciParametrow)
            {
                switch (v.Lp)
                {
                    case 1: v.Wartosc = algorytm.wart_Par1; break;
                    case 2: v.Wartosc = algorytm.wart_Par2; break;
                    case 3: v.Wartosc = algorytm.wart_Par3; break;
                    case 4: v.Wartosc = algorytm.wart_Par4; break;
                    case 5: v.Wartosc = algorytm.wart_Par5; break;
                    case 6: v.Wartosc = algorytm.wart_Par6; break;
                    case 7: v.Wartosc = algorytm.wart_Par7; break;
                    case 8: v.Wartosc = algorytm.wart_Par8; break;
                }
            }
        }

#endregion

#region Wykonanie algorytmów

        /// <summary>
        /// Zwraca kolejny możliwy id. na podstawie największego id. w tabeli
        /// </summary>
        /// <returns></returns>
        public int DajNastepneIdAlgorytmu()
        {
            // The next id is the largest stored id plus one; on an empty table this depends on
            // what DajMaxWartoscIdAlg returns.
            return KPAlgorytmy.DajMaxWartoscIdAlg() + 1;
        }
        
        #endregion

        #region Walidacja poprawności parametrów

        /// <summary>
        /// Walidacja poprawności wpisanych argumentów.
        /// </summary>
        /// <param name="kodSklAlgorytmu">Żaden param. nie może odwoływać się do obliczanego algorytmu.</param>
        /// <param name="sposobSumowania">W przypadku B nie wymagane odniesienia do będących w ciągłości</param>
        /// <param name="iloscMcyWstecz"></param>
        /// <param name="parametry"></param>
        /// <returns></returns>
        public bool SprawdzPoprawnoscParametrow(string kodSklAlgorytmu, char? sposobSumowania, int iloscMcyWstecz,
            DSKPAlgorytmy.WartosciParametrowDataTable dtWartosci)
        {
            // Both sides are trimmed and upper-cased, so " ab" and "AB " compare equal.
            kodSklAlgorytmu = kodSklAlgorytmu.Trim().ToUpper();
            bool ok = true;
            foreach (var v in dtWartosci)
            {
                // Rule 1: with summing mode 'B', a component parameter ('S') naming the
                // algorithm's own component is rejected.
                if ((sposobSumowania.HasValue && sposobSumowania.Value == 'B'
                    && !v.IsTypNull() && v.Typ == "S" && !v.IsWartoscNull()
                    && v.Wartosc.Trim().ToUpper() == kodSklAlgorytmu))
                {
                    // The first failing row ends the check; later rows are not examined.
                    ok = false;
                    break;
                }
                else if (((sposobSumowania.HasValue && sposobSumowania.Value == 'B') || iloscMcyWstecz == 0) && !v.IsTypNull()
                    && v.Typ == "K" && !v.IsWartoscNull())
                {
                    if (KPOpisKlZal.CzyIstnieje(v.Wartosc, kodSklAlgorytmu))
                    {
                        ok = false;
                        break;
                    }
                }
            }
            return ok;
        }

        #endregion

        #region Dalsza obsługa algorytmów

        public bool CzyIstniejeAlgorytmDlaSkladnikaISysWynagr(string kodSkladnika, string sysWynagr)
        {
            // Matches on component and system only; used by DopiszAlgorytm to refuse a second
            // definition for the same pair.
            return KPAlgorytmy.CzyIstniejeAlgorytmDlaSkladnikaISysWynagr(kodSkladnika, sysWynagr);
        }

        /// <summary>
        /// Sprawdza czy w obrębie algorytmu odwołuje się do składnika o wyższej kolejności.
        /// Jeśli tak to dokonuje zmiany na składnikach zależnych.
        /// </summary>
        /// <param name="algorytm"></param>
        public void Spr_Algorytmy_Kolejnosc(KPAlgorytmy algorytm)
        {
            // Validates the parameters through the same table helpers as the window. It then sets
            // the result component's order one above the highest order among all inputs and
            // repeats the adjustment for each algorithm depending on that component. Parameter
            // errors raise ArgumentException before anything is written.
            KPSlAlgorytm slAlgorytmu = KPSlAlgorytm.DajObiekt(algorytm.nrAlgorytmu);
            XSlSkPl xsl = XSlSkPl.DajObiekt(algorytm.kodSkladn);
            DSKPAlgorytmy ds = new DSKPAlgorytmy();
            PrzygotujTabeleWartosciParametrow(slAlgorytmu, ds);
            PrzepiszWartosciDoTabeliWartosciParametrow(algorytm, ds);
            if (!SprawdzPoprawnoscParametrow(algorytm.kodSkladn, algorytm.sposobSumowania, algorytm.iloscMcyWstecz.Value, ds.WartosciParametrow))
            {
                throw new ArgumentException("Błąd definicji - w parametrze użyto składnika obliczanego.");
            }

            XSlSkPl xslWynikuKontrolowanego = null;
            XSlSkPl xslWynikuKontrolowanego1 = null;
            // The control range "A;B" yields up to two components: the left part if ';' is not
            // first, the right part if it is not last. Example: ";Y2" gives only Y2.
            if (algorytm.kontrolujWynik.Value)
            {
                int j = algorytm.sklZakresuWyniku.IndexOf(';');
                if (j >= 0)
                {
                    if (j > 0)
                        xslWynikuKontrolowanego = XSlSkPl.DajObiekt(algorytm.sklZakresuWyniku.Substring(0, j).Trim());
                    if (j < algorytm.sklZakresuWyniku.Length - 1)
                        xslWynikuKontrolowanego1 = XSlSkPl.DajObiekt(algorytm.sklZakresuWyniku.Substring(j + 1).Trim());
                }
            }

            int maxKolejnosc = 0;
            // 'S' slots add the order of the named component; a slot naming the algorithm's own
            // component is skipped.
            if (slAlgorytmu.par1_typ.HasValue && slAlgorytmu.par1_typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par1) 
                && algorytm.wart_Par1 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par1));
            }
            if (slAlgorytmu.par2_Typ.HasValue && slAlgorytmu.par2_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par2) 
                && algorytm.wart_Par2 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par2));
            }
            if (slAlgorytmu.par3_Typ.HasValue && slAlgorytmu.par3_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par3) 
                && algorytm.wart_Par3 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par3));
            }
            if (slAlgorytmu.par4_Typ.HasValue && slAlgorytmu.par4_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par4) 
                && algorytm.wart_Par4 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par4));
            }
            if (slAlgorytmu.par5_Typ.HasValue && slAlgorytmu.par5_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par5) 
                && algorytm.wart_Par5 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par5));
            }
            if (slAlgorytmu.par6_Typ.HasValue && slAlgorytmu.par6_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par6) 
                && algorytm.wart_Par6 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par6));
            }
            if (slAlgorytmu.par7_Typ.HasValue && slAlgorytmu.par7_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par7) 
                && algorytm.wart_Par7 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par7));
            }
            if (slAlgorytmu.par8_Typ.HasValue && slAlgorytmu.par8_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par8) 
                && algorytm.wart_Par8 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.wart_Par8));
            }

            // 'P' slots add the highest order among components under the named income code.
            if (slAlgorytmu.par1_typ.HasValue && slAlgorytmu.par1_typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par1) 
                && algorytm.wart_Par1 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par1));
            }
            if (slAlgorytmu.par2_Typ.HasValue && slAlgorytmu.par2_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par2) 
                && algorytm.wart_Par2 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par2));
            }
            if (slAlgorytmu.par3_Typ.HasValue && slAlgorytmu.par3_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par3) 
                && algorytm.wart_Par3 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par3));
            }
            if (slAlgorytmu.par4_Typ.HasValue && slAlgorytmu.par4_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par4) 
                && algorytm.wart_Par4 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par4));
            }
            if (slAlgorytmu.par5_Typ.HasValue && slAlgorytmu.par5_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par5) 
                && algorytm.wart_Par5 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par5));
            }
            if (slAlgorytmu.par6_Typ.HasValue && slAlgorytmu.par6_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par6) 
                && algorytm.wart_Par6 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par6));
            }
            if (slAlgorytmu.par7_Typ.HasValue && slAlgorytmu.par7_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par7) 
                && algorytm.wart_Par7 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par7));
            }
            if (slAlgorytmu.par8_Typ.HasValue && slAlgorytmu.par8_Typ.Value == 'P' && !string.IsNullOrWhiteSpace(algorytm.wart_Par8) 
                && algorytm.wart_Par8 != algorytm.kodSkladn)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKodPrzych(algorytm.wart_Par8));
            }

            // 'K' slots add the highest order within the key, excluding the algorithm's own
            // component in the lookup itself.
            if (slAlgorytmu.par1_typ.HasValue && slAlgorytmu.par1_typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par1))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par1, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par2_Typ.HasValue && slAlgorytmu.par2_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par2))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par2, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par3_Typ.HasValue && slAlgorytmu.par3_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par3))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par3, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par4_Typ.HasValue && slAlgorytmu.par4_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par4))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par4, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par5_Typ.HasValue && slAlgorytmu.par5_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par5))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par5, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par6_Typ.HasValue && slAlgorytmu.par6_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par6))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par6, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par7_Typ.HasValue && slAlgorytmu.par7_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par7))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par7, algorytm.kodSkladn));
            }
            if (slAlgorytmu.par8_Typ.HasValue && slAlgorytmu.par8_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par8))
            {
                maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajMaxKolejnoscObliczeniaDlaKlZalBezSkladnika(algorytm.wart_Par8, algorytm.kodSkladn));
            }

            if (xslWynikuKontrolowanego != null)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, xslWynikuKontrolowanego.kolejnoscOblicz);
            }
            if (xslWynikuKontrolowanego1 != null)
            {
                maxKolejnosc = Math.Max(maxKolejnosc, xslWynikuKontrolowanego1.kolejnoscOblicz);
            }

            // The base component is included too, and the result is one above the maximum.
            // Example: highest input order 3 and base order 5 give 6.
            maxKolejnosc = Math.Max(maxKolejnosc, XSlSkPl.DajKolejnoscObliczenia(algorytm.kodSklPodstawy)) + 1;

            // Order is only ever raised here, never lowered; an unchanged or higher current order
            // stops the cascade at this component.
            if (maxKolejnosc > xsl.kolejnoscOblicz)
            {
                using (ITransakcjaBD tran = Testy.IoC.DajObiekt<ITransakcjaBD>())
                {
                    xsl.kolejnoscOblicz = maxKolejnosc;
                    xsl.Modyfikuj();
                    // Algorithms depending on the changed component are re-checked, except this
                    // one, since its own order was just set.
                    int[] algTestowane = KPAlgorytmy.DajAlgorytmyZalezneOdSkladnika(xsl.kodSkl);
                    foreach (var v in algTestowane)
                    {
                        if (v != algorytm.idAlgorytmu.Value)
                        {
                            KPAlgorytmy w = KPAlgorytmy.DajObiekt(v);
                            Spr_Algorytmy_Kolejnosc(w);
                        }
                    }

                    // Commits the raised order together with all changes made by the nested calls.
                    tran.ZatwierdzPrzyDispose();
                }
            }
        }

        /// <summary>
        /// Sprawdza czy zależności między algorytmami nie tworzą petli (i tym samym wykonanie algorytmu mogłoby zawisnąć)
        /// </summary>
        /// <param name="algorytm"></param>
        /// <returns>null gdy algorytm jest prawidłowy. W przeciwnym wypadku wymienione są składniki wchodzące w skład pętli</returns>
        public string[] CzyAlgorytmTworzyPetle(KPAlgorytmy algorytm)
        {
            // Searches the input graph from this definition. A loop comes back as its component
            // codes in path order, and null means no loop. Example: A built from B and B built
            // from A gives "A -> B -> A"; a definition using its own component gives "A -> A".
            var skladnikiSprawdzone = new List<string>();
            var listaSkdladnikowTworzacychPetle = new List<string>();
            if (CzyAlgorytmTworzyPetle(algorytm, algorytm, skladnikiSprawdzone, listaSkdladnikowTworzacychPetle))
            {
                // The recursion appends codes from the deepest level outwards, so the reverse
                // restores the order from the start.
                listaSkdladnikowTworzacychPetle.Reverse();
                return listaSkdladnikowTworzacychPetle.ToArray();
            }
            else
                return null;
        }

        private bool CzyAlgorytmTworzyPetle(KPAlgorytmy algorytm, KPAlgorytmy algorytmPoczatkowy, List<string> skladnikiSprawdzone, List<string> petla)
        {
            List<string> skladnikiBazowe = DajSkladnikiBazoweAlgorytmu(algorytm);

            // An intermediate algorithm's reference to its own component is dropped so it is not
            // reported as a loop; only a path back to the starting component counts.
            if (algorytm.kodSkladn != algorytmPoczatkowy.kodSkladn)
                skladnikiBazowe.Remove(algorytm.kodSkladn);
            if (skladnikiBazowe.Contains(algorytmPoczatkowy.kodSkladn))
            {
                // Records the closing pair: the start component and the component whose inputs
                // lead back to it.
                petla.Add(algorytmPoczatkowy.kodSkladn);
                petla.Add(algorytm.kodSkladn);
                return true;
            }
            else
            {
                foreach (string kodSkladnika in skladnikiBazowe)
                {
                    // The visited list is shared across the whole search, so each component is
                    // expanded only once even when several paths reach it.
                    if (!skladnikiSprawdzone.Contains(kodSkladnika))
                    {
                        skladnikiSprawdzone.Add(kodSkladnika);
                        int[] algorytmyWyliczajaceSkladnikBazowy = KPAlgorytmy.DajAlgorytmyWyliczajaceSkladnik(kodSkladnika);
                        foreach (int alg in algorytmyWyliczajaceSkladnikBazowy)
                        {
                            KPAlgorytmy nowyAlgorytm = KPAlgorytmy.DajObiekt(alg);
                            if (CzyAlgorytmTworzyPetle(nowyAlgorytm, algorytmPoczatkowy, skladnikiSprawdzone, petla))
                            {
                                // Each level that led to the loop adds its own component while the
                                // recursion unwinds.
                                petla.Add(algorytm.kodSkladn);
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Collects the inputs used for the loop check: the base component, both control range
        /// components when the result is checked, 'S' slot values, and every component of each 'K'
        /// key. Unlike Spr_Algorytmy_Kolejnosc, 'P' slots are not included.
        /// </summary>
        public List<string> DajSkladnikiBazoweAlgorytmu(KPAlgorytmy algorytm)
        {
            List<string> wynik = new List<string>();

            if (!string.IsNullOrWhiteSpace(algorytm.kodSklPodstawy))
            {
                wynik.Add(algorytm.kodSklPodstawy);
            }

            if (algorytm.kontrolujWynik.Value)
            {
                int j = algorytm.sklZakresuWyniku.IndexOf(';');
                if (j >= 0)
                {
                    if (j > 0)
                        wynik.Add(algorytm.sklZakresuWyniku.Substring(0, j).Trim());
                    if (j < algorytm.sklZakresuWyniku.Length - 1)
                        wynik.Add(algorytm.sklZakresuWyniku.Substring(j + 1).Trim());
                }
            }
            KPSlAlgorytm slAlgorytmu = KPSlAlgorytm.DajObiekt(algorytm.nrAlgorytmu);

            if (slAlgorytmu.par1_typ.HasValue && slAlgorytmu.par1_typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par1))
            {
                wynik.Add(algorytm.wart_Par1);
            }
            if (slAlgorytmu.par2_Typ.HasValue && slAlgorytmu.par2_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par2))
            {
                wynik.Add(algorytm.wart_Par2);
            }
            if (slAlgorytmu.par3_Typ.HasValue && slAlgorytmu.par3_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par3))
            {
                wynik.Add(algorytm.wart_Par3);
            }
            if (slAlgorytmu.par4_Typ.HasValue && slAlgorytmu.par4_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par4))
            {
                wynik.Add(algorytm.wart_Par4);
            }
            if (slAlgorytmu.par5_Typ.HasValue && slAlgorytmu.par5_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par5))
            {
                wynik.Add(algorytm.wart_Par5);
            }
            if (slAlgorytmu.par6_Typ.HasValue && slAlgorytmu.par6_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par6))
            {
                wynik.Add(algorytm.wart_Par6);
            }
            if (slAlgorytmu.par7_Typ.HasValue && slAlgorytmu.par7_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par7))
            {
                wynik.Add(algorytm.wart_Par7);
            }
            if (slAlgorytmu.par8_Typ.HasValue && slAlgorytmu.par8_Typ.Value == 'S' && !string.IsNullOrWhiteSpace(algorytm.wart_Par8))
            {
                wynik.Add(algorytm.wart_Par8);
            }

            if (slAlgorytmu.par1_typ.HasValue && slAlgorytmu.par1_typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par1))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par1));
            }
            if (slAlgorytmu.par2_Typ.HasValue && slAlgorytmu.par2_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par2))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par2));
            }
            if (slAlgorytmu.par3_Typ.HasValue && slAlgorytmu.par3_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par3))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par3));
            }
            if (slAlgorytmu.par4_Typ.HasValue && slAlgorytmu.par4_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par4))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par4));
            }
            if (slAlgorytmu.par5_Typ.HasValue && slAlgorytmu.par5_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par5))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par5));
            }
            if (slAlgorytmu.par6_Typ.HasValue && slAlgorytmu.par6_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par6))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par6));
            }
            if (slAlgorytmu.par7_Typ.HasValue && slAlgorytmu.par7_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par7))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par7));
            }
            if (slAlgorytmu.par8_Typ.HasValue && slAlgorytmu.par8_Typ.Value == 'K' && !string.IsNullOrWhiteSpace(algorytm.wart_Par8))
            {
                wynik.AddRange(KPOpisKlZal.DajKodySkladnikowDlaKlZal(algorytm.wart_Par8));
            }

            // Distinct keeps the first occurrence of each code, so the list order follows the
            // order of collection above.
            return wynik.Distinct().ToList();
        }


        #endregion

        public KPAlgorytmy[] DajAlgorytmyDlaNrAlg(int nrAlgorytmu)
        {
            return KPAlgorytmy.DajAlgorytmyDlaNrAlg(nrAlgorytmu);
        }

        public KPAlgorytmy[] DajAlgorytmyDlaNrAlgKodPodstSysWynagr(int nrAlgorytmu, string kodSklPodstawy, string sysWynagr)
        {
            return KPAlgorytmy.DajAlgorytmyDlaNrAlgKodPodstSysWynagr(nrAlgorytmu, kodSklPodstawy, sysWynagr);
        }

        public KPAlgorytmy DajAlgorytmDlaNrAlgKodSkladnSysWynagr(int nrAlgorytmu, string kodSkladnika, string sysWynagr)
        {
            return KPAlgorytmy.DajAlgorytmDlaNrAlgKodSkladnikaSysWynagr(nrAlgorytmu, kodSkladnika, sysWynagr);
        }

        internal void DajDaneKPAlgorytmy(DSKPAlgorytmy ds)
        {
            // Both tables are emptied first, so repeated calls replace the window's data instead
            // of appending to it.
            ds.AlgorytmySkladnika.Clear();
            ds.XSlSkPl.Clear();
            //obie tab. z jednej bazy, można skorzystać z 2 wywołania przy stosowaniu TA
            XSlSkPl.DajSkladnikiDoOknaKPAlgorytmy(ds.XSlSkPl);

            KPAlgorytmy.DajWszystkoSiatka(ds.AlgorytmySkladnika);
        }

        internal void DopiszAlgorytm(KPAlgorytmy kPAlgorytmy)
        {
            // Order of checks: loop, then an existing definition for the same component and
            // system; either raises ArgumentException before anything is written.
            string[] pet = CzyAlgorytmTworzyPetle(kPAlgorytmy);
            if (pet != null && pet.Length != 0)
            {
                throw new ArgumentException("Algorytm tworzy martwą pętle, dopisanie niemożliwe! (" + string.Join(" -> ", pet) + ")");
            }
            if (CzyIstniejeAlgorytmDlaSkladnikaISysWynagr(kPAlgorytmy.kodSkladn, kPAlgorytmy.sysWynagr))
            {
                throw new ArgumentException("Istnieje już definicja algorytmu dla kodu składnika: " + 
                    kPAlgorytmy.kodSkladn + " oraz systemu wynagradzania: " + kPAlgorytmy.sysWynagr + ", dopisanie niemożliwe!");
            }
            using (ITransakcjaBD tran = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                // The insert and the order adjustment share one transaction. An ArgumentException
                // from Spr_Algorytmy_Kolejnosc comes after the insert, so the commit call is
                // skipped.
                kPAlgorytmy.Dopisz();
                Spr_Algorytmy_Kolejnosc(kPAlgorytmy);
                tran.ZatwierdzPrzyDispose();
            }
        }

        internal void ZmienAlgorytm(KPAlgorytmy kPAlgorytmy)
        {
            // A change gets the same loop check as an insert but no duplicate check, since the
            // record being changed is itself the existing definition.
            string[] pet = CzyAlgorytmTworzyPetle(kPAlgorytmy);
            if (pet != null && pet.Length != 0)
            {
                throw new ArgumentException("Algorytm towrzy martwą pętle, modyfikacja niemożliwa! (" + string.Join(" -> ", pet) + ")");
            }
            using (ITransakcjaBD tran = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                kPAlgorytmy.Modyfikuj();
                Spr_Algorytmy_Kolejnosc(kPAlgorytmy);
                tran.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// Sprawdza czy kod algorytmu nie pełni jakieś funcji dla słownika KPSlRodzPrzych
        /// (przy numerach algorytmu 10 i 11 odwołanie do składnika obl. recznie lub zaliczki)
        /// </summary>
        /// <param name="algorytm"></param>
        /// <returns></returns>
        internal bool CzyMoznaUsunacAlgorytm(KPAlgorytmy algorytm)
        {
            // Only algorithms 10 and 11 can be blocked. Their trimmed slot 1 value is looked up as
            // a KPSlRodzPrzy key, and deletion is refused when that record's tax or KUP component
            // is this algorithm's component.
            bool czyMoznaUsunac = true;
            if (algorytm.nrAlgorytmu == 10 || algorytm.nrAlgorytmu == 11)
            {
                string kodSkladnika = algorytm.wart_Par1.Trim();
                KPSlRodzPrzy slRodzPrzy = KPSlRodzPrzy.DajObiekt(kodSkladnika); // słowniki połączone kluczem głównym
                if (slRodzPrzy != null && (slRodzPrzy.kodSklPodatku == algorytm.kodSkladn || slRodzPrzy.kodSklKUP == algorytm.kodSkladn))
                    czyMoznaUsunac = false;
            }
            return czyMoznaUsunac;
        }

        internal void UsunAlgorytm(KPAlgorytmy kPAlgorytmy)
        {
            // Refusal raises ArgumentException before any transaction is opened.
            if (!CzyMoznaUsunacAlgorytm(kPAlgorytmy))
                throw new ArgumentException("Nie można usunąć algorytmu, gdyż algorytm ma powiązanie ze słownikiem rodzajów przychodów.");

            using (ITransakcjaBD tran = Testy.IoC.DajObiekt<ITransakcjaBD>())
            {
                kPAlgorytmy.Usun();
                // Once no algorithm computes the component any more, its calculation order is
                // reset to 0 in the same transaction as the delete.
                if (!KPAlgorytmy.CzyIstniejeAlgorytmDlaSkladnika(kPAlgorytmy.kodSkladn))
                {
                    XSlSkPl skl = XSlSkPl.DajObiekt(kPAlgorytmy.kodSkladn);
                    skl.kolejnoscOblicz = 0;
                    skl.Modyfikuj();
                }
                tran.ZatwierdzPrzyDispose();
            }
        }
    }
}
