/*
 * Entry point and back end for the dictionary identified by SySlow. The public methods check the
 * "XX/SLOW/ZLEC" permission before opening a form. Each form receives this controller and the
 * shared period CntrlXOkresy.okresFirmy. The internal methods load data, build symbols, decide
 * whether an order may be closed or deleted, and persist entities. Storage goes through XSZlec.
 * Executor counts and dates come from CntrlXSZlecWyk. Every helper controller created here
 * receives the same Uprawnienia instance.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.XInfra.Refleksja;

namespace Infra.XInfra
{
    [InfraExecutable("Infra", "Słownik zleceń")]
    [DbVersion(1, 45)]
    public class CntrlXSZlec
    {
        /// <summary>
        /// Key used both to fetch the dictionary header (XNagObEw) and to look up its translated
        /// name in LanguageTerm.
        /// </summary>
        public const String SySlow = "XZL";
        public const String KlasaXSlKth = "Infra.XInfra.XSlKth";
        public const String KlasaXStanKosz = "Infra.XInfra.XStanKosz";
        public const Char KategoriaKontrahentow = 'K';
        #region Konstruktor
        /// <summary>
        /// Set only by the constructor; a null value makes the permission checks throw
        /// NullReferenceException.
        /// </summary>
        Uprawnienia upr = null;
        public CntrlXSZlec(Uprawnienia upr)
        {
            this.upr = upr;
        }
        #endregion
        /// <summary>
        /// Builds a new instance on every call; nothing is cached between callers.
        /// </summary>
        public static CntrlXSZlec DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSZlec(upr);
        }
        #region Procedury

        [InfraExecutable("Infra", "Słownik zleceń")]
        [InfraPerm("XX","SLOW","ZLEC")]
        public void PokazSlownik()
        {
            // Without the permission, only a message is shown and no form opens.
            if (upr.CzyUprawniony("XX", "SLOW", "ZLEC"))
            {
                FrmXSZlec frm = new FrmXSZlec(upr, this, CntrlXOkresy.okresFirmy);
                frm.ShowDialog();
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        public XSZlec Szukaj(IWin32Window oknoRodzica)
        {
            // A null return can mean the permission was denied, so callers must handle null.
            if (upr.CzyUprawniony("XX", "SLOW", "ZLEC"))
            {
                FrmXSZlecCechyOgolne frm = new FrmXSZlecCechyOgolne(upr, this, CntrlXOkresy.okresFirmy);
                return frm.Szukaj(oknoRodzica);
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
        }

        public Boolean CzyIstniejeFragmentXSZlec(String syZlec, Int32 okresO, Int32 odZnaku)
        {
            return XSZlec.CzyIstniejeFragmentXSZlec(syZlec, okresO, odZnaku);
        }

        public Int32 DajIloscWierszy(Int32 okresO)
        {
            return XSZlec.IloscWierszy(okresO);
        }

        public XSZlec DajZlecenie(Int32 okresO, String syZlec)
        {
            return XSZlec.DajObiekt(okresO, syZlec);
        }
        #endregion
        #region EMAT

        internal DSXSZlecMod GetData(DSXSZlecMod ds, Int32 okresO)
        {
            // The table is cleared first so that repeated loads replace rows instead of adding to
            // them; the same dataset object is returned.
            ds.XSZlec.Clear();
            XSZlec.DajWszystkoOkresOMod(ds, okresO);
            return ds;
        }

        internal String NzSlow(String syJezyka)
        {
            XNagObEw nagObEw = XNagObEw.DajXNagObEw(CntrlXSZlec.SySlow);

            String wyrazPolski = nagObEw.nzSlow;
            // "PL" always gets the header's name. Any other code uses the translated WordName and
            // falls back to the header's name when WordName is empty. For example, "EN" with no
            // translation returns the header's name.
            if (syJezyka == "PL")
                wyrazPolski = nagObEw.nzSlow;
            else
            {
                LanguageTerm ewJez = LanguageTerm.DajObiekt(syJezyka, CntrlXSZlec.SySlow);
                if (ewJez.WordName != "")
                    wyrazPolski = ewJez.WordName;
                else
                    wyrazPolski = nagObEw.nzSlow;
            }
            return wyrazPolski;
        }

        internal Boolean CzyIstniejeStrukturaSymbolu()
        {
            CntrlXStruSymb contrXStruSymb = new CntrlXStruSymb(upr);
            // True when a symbol structure for "XSZlec" exists in the current company period.
            return contrXStruSymb.DajStruktureSymbolu("XSZlec", CntrlXOkresy.okresFirmy.okresO) != null;
        }

        internal String PobierzSymbol(String syZlec, IWin32Window oknoRodzica)
        {
            CntrlXProcSymb contrXProcSymb = new CntrlXProcSymb(upr);
            CntrlXStruSymb contrXStruSymb = new CntrlXStruSymb(upr);
            CntrlRefleksja contrRefleksja = new CntrlRefleksja(upr);
            XStruSymb xStruSymb = contrXStruSymb.DajStruktureSymbolu("XSZlec", CntrlXOkresy.okresFirmy.okresO);
            Int32? rok = contrRefleksja.EMATEMParGlobDajParametrRokStruSym(CntrlXOkresy.okresFirmy.okresO);
            // When no year is configured, the current calendar year is used and the user is told
            // which year was taken.
            if (!rok.HasValue)
            {
                rok = DateTime.Now.Year;
                OknaDialogowe.AsteriskSzablon("W parametrach globalnych aplikacji nie jest zdefiniowany rok dla struktury symbolu. Zostanie użyty rok = " + rok.ToString());
            }
            return contrXProcSymb.ZbudujSymbol(syZlec, xStruSymb, rok.Value, oknoRodzica);
        }

        internal bool CzyMoznaZamknacZlecenie(XSZlec zlec)
        {
            CntrlXSZlecWyk contrXSZlecWyk = new CntrlXSZlecWyk(upr);
            // An order can be closed only if it has at least one executor and all of them are
            // closed. For example, 3 executors with 1 still open gives false, and 0 executors also
            // gives false.
            return contrXSZlecWyk.DajLiczbeWykonawcow(zlec.okresO.Value, zlec.syZlec) > 0 &&
                       contrXSZlecWyk.DajLiczbeNiezamknietychWykonawcow(zlec.okresO.Value, zlec.syZlec) == 0;
        }

        internal bool CzyMoznaUsunacZlecenie(XSZlec ent)
        {
            CntrlXSZlecWyk contrXSZlecWyk = new CntrlXSZlecWyk(upr);
            Int32 liczbaWykonawcow = contrXSZlecWyk.DajLiczbeWykonawcow(ent.okresO.Value, ent.syZlec);
            // An order can be deleted only while it has no closed date and no executors. okresO
            // must be set, or .Value throws InvalidOperationException.
            return !ent.ClosedDay.HasValue && liczbaWykonawcow == 0;
        }

        internal DateTime DajDateZamkniecia(XSZlec zlec)
        {
            CntrlXSZlecWyk contrXSZlecWyk = new CntrlXSZlecWyk(upr);
            // Throws InvalidOperationException if no closing date is proposed.
            return contrXSZlecWyk.ZaproponujDateZamkniecia(zlec.okresO.Value, zlec.syZlec).Value;
        }

        internal DateTime? DajNajstarszaDateOtwWyk(int okresO, string syZlec)
        {
            CntrlXSZlecWyk contrXSZlecWyk = new CntrlXSZlecWyk(upr);
            return contrXSZlecWyk.DajNajstarszaDateOtwarciaWyk(okresO, syZlec);
        }

        internal XSZlec Dodaj(IWin32Window oknoRodzica)
		{
            XNagObEw xNagObEw = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(CntrlXSZlec.SySlow);
            FrmXSZlecDM frm = new FrmXSZlecDM(upr, this, CntrlXOkresy.okresFirmy, xNagObEw);
            return frm.Dodaj(oknoRodzica);
		}

        internal XSZlec DodajPrzezKreator(IWin32Window oknoRodzica)
        {
            XSZlec zlec = Dodaj(oknoRodzica);
            // Executors and then materials are added only after the order itself was created. A
            // cancelled add returns null and skips both steps.
            if (zlec != null)
            {
                CntrlXSZlecWyk contrXSZlecWyk = new CntrlXSZlecWyk(upr);
                contrXSZlecWyk.Dodaj(zlec, oknoRodzica);
                CntrlXSZlecMat contrXSZlecMat = new CntrlXSZlecMat(upr);
                contrXSZlecMat.Dodaj(zlec, oknoRodzica);
            }
            return zlec;
        }

        internal XSZlec Modyfikuj(XSZlec ent, IWin32Window oknoRodzica)
        {
            // Modification uses the same form class as adding, with the same dictionary header.
            XNagObEw xNagObEw = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(CntrlXSZlec.SySlow);
            FrmXSZlecDM frm = new FrmXSZlecDM(upr, this, CntrlXOkresy.okresFirmy, xNagObEw);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// These three methods delegate straight to the entity's own methods and perform no
        /// permission check of their own.
        /// </summary>
        internal void DodajInt(XSZlec ent)
        {
            ent.DopiszDataOtw();
        }

        internal void ModyfikujInt(XSZlec ent)
        {
            ent.Modyfikuj();
        }

        internal void Usun(XSZlec ent)
        {
            ent.Usun();
        }

        #endregion

    }
}
