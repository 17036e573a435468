/*
 * Provides parameterless entry points that take their inputs from the static fields
 * poZalogowaniuUruchomArg1, poZalogowaniuUruchomArg2 and poZalogowaniuUruchomArg3 on
 * CntrlXOkresyRefleksja and return their outputs in that class's poZalogowaniuStringResult or
 * poZalogowaniuBoolResult. A caller must therefore set the arguments before a call and read the
 * result field afterwards. Each entry point first calls Diagnostyka, which can show the current
 * argument values. An instance holds only the Uprawnienia it was built with, and passes it on to
 * the account dialog and to CntrlXSlKth.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bazy;

namespace Infra.XInfra.InterfejsyZewnetrzne
{
    [InfraExecutable("Infra", "Interfejs zewnętrzny")]
    public class CntrlInterfejsyZewnetrzne
    {
        /// <summary>
        /// Formats one argument for the diagnostic message. A null argument becomes the bare word
        /// null, and any other value is wrapped in quotes, so an empty string shows as two quotes
        /// and can be told apart from null.
        /// </summary>
        private String DajTekstArg(String arg)
        {
            if (arg == null)
            {
                return "null";
            }
            else
            {
                return "\"" + arg + "\"";
            }
        }
        private void Diagnostyka()
        {
            // Diagnostics stay off when the global parameter with key "000Diag" does not exist.
            XParGlob parD = XParGlob.DajObiekt(-1, "000Diag");
            // bool.Parse accepts only true or false in any letter case and throws FormatException
            // for any other text, so the stored parameter value must be one of these.
            if (parD == null || bool.Parse(parD.tekstParam) == false)
            {
                return;
            }
            else
            {
                String komunikat = "";
                komunikat += "arg1 = " + DajTekstArg(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1) + Environment.NewLine;
                komunikat += "arg2 = " + DajTekstArg(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2) + Environment.NewLine;
                komunikat += "arg3 = " + DajTekstArg(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg3);
                OknaDialogowe.AsteriskSzablon(komunikat, "Wartości parametrów");
            }
        }
        private Uprawnienia upr = null;
        public CntrlInterfejsyZewnetrzne(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlInterfejsyZewnetrzne DajUchwyt(Uprawnienia upr)
        {
            return new CntrlInterfejsyZewnetrzne(upr);
        }

        /// <summary>
        /// Wczytaj konto
        /// </summary>
        [InfraExecutable("Infra", "Interfejs zewnętrzny - wczytaj konto")]
        public void WczytajKonto()
        {
            Diagnostyka();
            // These checks only warn the user and do not stop the method. The null values still
            // reach the dialog, and the dialog's constructor parses Arg3 as a bool, so Arg3 must
            // hold true or false.
            if (CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1 == null)
            {
                System.Windows.Forms.MessageBox.Show("Tytul null");
            }
            if (CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2 == null)
            {
                System.Windows.Forms.MessageBox.Show("Konto null");
            }
            if (CntrlXOkresyRefleksja.poZalogowaniuUruchomArg3 == null)
            {
                System.Windows.Forms.MessageBox.Show("TylkoKoncowe null");
            }
            // The result starts as an empty string, so a cancelled dialog returns "" in place of
            // any earlier result.
            string konto = "";
            using (FrmWczytajKonto okno = new FrmWczytajKonto(upr, CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1, CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2))
            {
                // When this flag is set, the dialog's Shown handler brings its window to the
                // front.
                okno.WymusOknoNaWierzch = true;
                if (okno.ShowDialog() == DialogResult.OK)
                {
                    konto = okno.KontoWczytane;
                }
            }

            CntrlXOkresyRefleksja.poZalogowaniuStringResult = konto;
        }
        /// <summary>
        /// Czy ostatnie konto
        /// </summary>
        [InfraExecutable("Infra", "Interfejs zewnętrzny - czy ostatnie konto")]
        public void CzyOstatnieKonto()
        {
            Diagnostyka();
            // Arg1 is checked against the company's current period okresO.
            CntrlXOkresyRefleksja.poZalogowaniuBoolResult =
                XTPKOpis.CzyOstatnieKonto(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1, CntrlXOkresy.okresFirmy.okresO);
        }
        /// <summary>
        /// Czy poprawne konto
        /// </summary>
        [InfraExecutable("Infra", "Interfejs zewnętrzny - czy poprawne konto")]
        public void CzyPoprawneKonto()
        {
            Diagnostyka();
            // Arg2 can override the period. If Arg2 is null or empty, okresO is used. If Arg2 is
            // "abc", TryParse fails and sets okres to 0, so the next line restores okresO.
            int okres = CntrlXOkresy.okresFirmy.okresO;
            if (string.IsNullOrEmpty(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2) == false)
                if (int.TryParse(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2, out okres) == false)
                    okres = CntrlXOkresy.okresFirmy.okresO;

            CntrlXOkresyRefleksja.poZalogowaniuBoolResult =
                XTPKOpis.CzyPoprawneKonto(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1, okres);
        }


        /// <summary>
        /// Wybierz kontrahenta
        /// </summary>
        [InfraExecutable("Infra", "Interfejs zewnętrzny - Wybierz kontrahenta")]
        public void WybierzKontrahenta()
        {
            Diagnostyka();
            int okres = CntrlXOkresy.okresFirmy.okresO;
            XSlKth kontrahent = null;
            // A search runs only when Arg1 is non-empty. Arg1 and Arg2 are passed as the criteria,
            // with null as the third argument. The result is the found contractor's syKth, or ""
            // when no search runs or nothing is found.
            if (string.IsNullOrEmpty(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1) == false)
            {
                CntrlXSlKth cntrlXSlKth = CntrlXSlKth.DajUchwyt(upr);
                kontrahent = cntrlXSlKth.Szukaj(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1, CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2, null);
            }

            if (kontrahent == null)
            {
                CntrlXOkresyRefleksja.poZalogowaniuStringResult = "";
            }
            else
            {
                CntrlXOkresyRefleksja.poZalogowaniuStringResult = kontrahent.syKth;
            }
        }
        /// <summary>
        /// Słownik kontrahentów
        /// </summary>
        [InfraExecutable("Infra", "Interfejs zewnętrzny - Slownik kontrahentów")]
        public void SlownikKontrahentow()
        {
            Diagnostyka();
            int okres = CntrlXOkresy.okresFirmy.okresO;
            XSlKth kontrahent = null;
            // The dictionary opens only when Arg1 is non-empty, with Arg1 as the only element of
            // the array. No result field is written, so any earlier result is left unchanged.
            if (string.IsNullOrEmpty(CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1) == false)
            {
                CntrlXSlKth cntrlXSlKth = CntrlXSlKth.DajUchwyt(upr);
                cntrlXSlKth.PokazSlownik(new String[] { CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1 }, true, null);
            }
        }
    }

}
