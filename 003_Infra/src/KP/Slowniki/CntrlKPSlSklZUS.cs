/*
 * Manages entries of the KPSlSklZUS dictionary, which pair a code and a status with a contribution
 * type, a change date and two obligation flags. The add, modify and delete actions each check a
 * permission, show a dialog or a confirmation, save through KPSLSKLZUS_GenTyp, and then reload the
 * shared dataset. KPSLSKLZUS_Gen fills in a fixed set of seven types for a new code and status
 * from preset flag pairs. The dataset must be assigned through dsKPSLTYTUZUS, and a non-null
 * permission object passed to the constructor, before any action that reloads data.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Infra.Formy;
using Infra.Bazy;
using Infra.KP.Slowniki;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class CntrlKPSlSklZUS
    {
        static DostepBd baza = null;
        /// <summary>
        /// Holds the bound dataset; OdswiezDS clears and refills it in place, so it must be set
        /// before any add, modify or delete completes.
        /// </summary>
        KPSLTYTUZUSDataSet ds;
        Infra.Bezpieczenstwo.Uprawnienia upr = null;

        public CntrlKPSlSklZUS(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlKPSlSklZUS DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            return new CntrlKPSlSklZUS(upr);
        }

        /// <summary>
        /// Przypisuje statycznie obiekt DostepBd.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public KPSLTYTUZUSDataSet dsKPSLTYTUZUS
        {
            get { return ds; }
            set { ds = value; }
        }

        /// <summary>
        /// Generates nothing if entries for this code and status already exist. Each call below
        /// passes the insured flag first and then the payer flag, so "OC", 'O', 'N' means the
        /// insured flag is set to 'O' and the payer flag to 'N'.
        /// </summary>
        public void KPSLSKLZUS_Gen(string parKodU, char parStatus, DateTime parOdDnia)
        {
            if (KPSlSklZUS.CzyIstnieje(parKodU, parStatus) == true) return;
            if (parStatus == 'P')
            {
                // Branch order matters: "0" is tested before "12", so code "0110" with status 'P'
                // takes this branch. Code "1210" takes the next branch, and code "3000" falls to
                // the last one.
                if (parKodU.StartsWith("0"))
                {
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OE", 'O', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OR", 'O', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OC", 'O', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OW", 'N', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OZ", 'O', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O1", 'O', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O2", 'O', 'O');
                }
                else if (parKodU.StartsWith("12"))
                {
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OE", 'N', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OR", 'N', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OC", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OW", 'N', 'N');
                    // Inside this branch the condition always holds, so the payer flag for "OZ" is
                    // always 'N' here.
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OZ", 'N', parKodU.StartsWith("12") ? 'N' : 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O1", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O2", 'N', 'N');
                }
                else
                {
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OE", 'D', 'D');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OR", 'D', 'D');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OC", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OW", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OZ", 'O', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O1", 'O', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O2", 'O', 'O');
                }
            }
            else if (parStatus == 'O')
            {
                // Codes starting with "01" get no entries for status 'O'.
                if(parKodU.StartsWith("01")==false)
                {
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OE", 'D', 'D');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OR", 'D', 'D');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OC", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OW", 'N', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "OZ", 'O', 'N');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O1", 'O', 'O');
                    KPSLSKLZUS_GenTyp(parKodU, parStatus, parOdDnia, "O2", 'O', 'O');
                }
            }
        }

        /// <summary>
        /// Upserts one entry keyed by code, status, type and date. A new entry records the user's
        /// login and today's date. An existing entry gets only its two flags changed. The
        /// constructor takes the payer flag before the insured flag, the reverse of this method's
        /// parameter order.
        /// </summary>
        void KPSLSKLZUS_GenTyp(string parKodU, char parStatus, DateTime parOdDnia, string parTyp, char parObU, char parObPl)
        {
            KPSlSklZUS a = KPSlSklZUS.DajObiekt(parKodU, parStatus, parTyp, parOdDnia);
            if (a == null)
            {
                a = new KPSlSklZUS(parKodU, parStatus, parTyp, parOdDnia, parObPl, parObU, upr.Login, DateTime.Today);
                a.Dopisz();
            }
            else
            {
                a.obowUbezp = parObU;
                a.obowPlatnik = parObPl;
                a.Modyfikuj();
            }
        }

        /// <summary>
        /// Requires the NOWY right. Only the code is prefilled before the dialog opens.
        /// </summary>
        public void CntrlDopisz(string kodUB, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLSKLZUS", "NOWY"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            KPSlSklZUS a = new KPSlSklZUS();
            a.kodUbZUS = kodUB;
            using (SLSklZUSDopisz d = new SLSklZUSDopisz(this, Infra.XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Dopisz, a))
            if(d.ShowDialog(oknoRodzica)==DialogResult.OK)
            {
                a = d.Kpslsklzus;
                // The entry is saved through the upsert, so if an entry with the same key already
                // exists, it is modified rather than duplicated. The nullable fields must be
                // filled by the dialog, otherwise .Value throws.
                KPSLSKLZUS_GenTyp(a.kodUbZUS, a.statusUb.Value, a.dataZmiany.Value, a.typSkladki, a.obowUbezp.Value, a.obowPlatnik.Value);
                OdswiezDS();
            }
        }

        /// <summary>
        /// Requires the ZMIANA right. The lookup in the upsert uses the key values returned by the
        /// dialog, not the values the entry had before editing.
        /// </summary>
        public void CntrlZmien(KPSlSklZUS kpslsklzus, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLSKLZUS", "ZMIANA"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            using (SLSklZUSDopisz d = new SLSklZUSDopisz(this, Infra.XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Modyfikuj, kpslsklzus))
            if (d.ShowDialog(oknoRodzica) == DialogResult.OK)
            {
                kpslsklzus = d.Kpslsklzus;
                KPSLSKLZUS_GenTyp(kpslsklzus.kodUbZUS, kpslsklzus.statusUb.Value, kpslsklzus.dataZmiany.Value, kpslsklzus.typSkladki, kpslsklzus.obowUbezp.Value, kpslsklzus.obowPlatnik.Value);
                OdswiezDS();
            }
        }

        /// <summary>
        /// Requires the USUN right. The sender is cast with as, so a sender that is not a Form
        /// reaches the confirmation as null.
        /// </summary>
        public void CntrlUsun(KPSlSklZUS kpslsklzus, object sender)
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLSKLZUS", "USUN"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            if ((OknaDialogowe.Usunac(sender as System.Windows.Forms.Form) == DialogResult.Yes))
            {
                kpslsklzus.Usun();
                OdswiezDS();
            }
        }
        #region 2011 05 10
        public DateTime DajMaxDate_Kod_Status(string kodUB, char statusUB)
        {
            DateTime wynik = KPSlSklZUS.DajMaxData(kodUB, statusUB);
            return wynik;
        }
        #endregion


        /// <summary>
        /// Passes 'U' as the first argument, together with the code, status and date, to get the
        /// table of missing types.
        /// </summary>
        public DataTable DajTypyUb(string kodUB, char statusUB, DateTime dtZmiany)
        {
            DataTable ret = Infra.XInfra.KPSlTypSkPl.DajTabeleBrakujacych('U', kodUB, statusUB, dtZmiany);
            return ret;
        }

        /// <summary>
        /// Clears the table first so the reload does not add rows on top of the old ones. Throws if
        /// ds was never assigned.
        /// </summary>
        void OdswiezDS()
        {
            ds.KPSlSklZUS.Clear();
            ds = (KPSLTYTUZUSDataSet)KPSlSklZUS.DajWszystko(ds);
        }

        #region 2011 03 31
        public KPSlSklZUS ZnajdzObiekt(string kodUbZus, string typSkladki, DateTime dataZmiany)
        {
            KPSlSklZUS wynik = KPSlSklZUS.DajDowolnyObiekt(kodUbZus, typSkladki, dataZmiany);
            return wynik;
        }
        #endregion
        #region 2011 06 16
        /// <summary>
        /// Resolves the two obligation flags for an agreement. A matching KPKUPiCSklZUS record,
        /// looked up through DajObiekt_EksportZus, takes precedence. Otherwise the dictionary entry
        /// with the latest change date for the given date is used. Both flags default to 'N' when
        /// nothing matches. Only the first character of parTypUmowy and parStatusUb is used, so an
        /// empty string throws.
        /// </summary>
        public static bool KPSLSklZUS_JakiObUb(int parNrEwid, string parTypUmowy, string parNrUmowy, string parKodUbZus, DateTime parOkresOd, string parStatusUb, string parTypSkl, DateTime parData, out char retObU, out char retObPl)
        {
            retObU = 'N';
            retObPl = 'N';
            //najpierw w juz wykorzystane
            KPKUPiCSklZUS kupiczsklem = KPKUPiCSklZUS.DajObiekt_EksportZus(parNrEwid, parTypUmowy[0], parNrUmowy, parKodUbZus, parOkresOd, parTypSkl, parData);
            if (kupiczsklem != null)
            {
                retObU = kupiczsklem.obowUbezp.Value;
                retObPl = kupiczsklem.obowPlatnik.Value;
            }
            else
            {
                KPSlSklZUS kpslsklzus = KPSlSklZUS.DajObiektDataZmianyMax(parKodUbZus, parStatusUb[0], parTypSkl, parData);
                if (kpslsklzus != null)
                {
                    retObU = kpslsklzus.obowUbezp.Value;
                    retObPl = kpslsklzus.obowPlatnik.Value;
                }
            }
            // Returns true if either flag differs from 'N'. For example, 'O','N' gives true and
            // 'N','N' gives false.
            if (retObU != 'N' || retObPl != 'N') return true;
            else return false;
        }

        #endregion
    }

}
