/*
 * Controller for the bank dictionary. It opens the list form FrmXSlBank and the add/edit dialog
 * FrmXSlBankDM, handing each the shared permissions object and itself, and forwards single-record
 * operations to XSlBank. Two static helpers recognise a bank from an account number. One extracts
 * the bank digits at the positions a template marks with 'B'. The other tries each bank of a
 * country until that bank's own template yields its own bank number.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
    [InfraExecutable("Infra", "Obsługa słownika banków")]
    [DbVersion(1, 14)]
    public class CntrlXSlBank
    {
        /// <summary>
        /// Holds the form most recently opened by PokazSlownik; each call replaces it with a new
        /// instance.
        /// </summary>
        private FrmXSlBank frmMain = null;
        private Uprawnienia upr=null;

        public CntrlXSlBank(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlXSlBank DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSlBank(upr);
        }

        [InfraExecutable("Infra", "Saper - Słownik banków")]
        public void PokazSlownik()
        {
            PokazSlownik(true, null);
        }

        /// <summary>
        /// With modal set, ShowDialog blocks until the form closes; otherwise Show returns at once
        /// and the form stays open beside its parent.
        /// </summary>
        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            
            frmMain = new FrmXSlBank(upr, this);
            if (modal)
            {
                frmMain.ShowDialog(oknoRodzica);
            }
            else
            {
                frmMain.Show(oknoRodzica);
            }
        }

        /// <summary>
        /// The table is cleared before the fill so that a repeated call on the same DataSet does
        /// not pile up duplicate rows.
        /// </summary>
        internal DSXSlBank GetData(DSXSlBank ds)
        {
            ds.XSlBank.Clear();
            
            XSlBank.DajWszystkoMiasto(ds);
            return ds;
        }

        internal void IntModyfikuj(XSlBank ent)
        {
            ent.Modyfikuj();
        }

        internal void IntDodaj(XSlBank ent)
        {
            ent.Dopisz();
        }

        internal bool CzyIstnieje (string symbol)
        {
            return XSlBank.CzyIstnieje(symbol);
        }

        internal XSlBank DajObiekt(string symbol)
        {
            return XSlBank.DajObiekt(symbol);
        }

        internal void Usun(XSlBank ent)
        {
            ent.Usun();
        }

        public XSlBank Dodaj(IWin32Window oknoRodzica)
        {
            // Each Dodaj, Modyfikuj and Szukaj builds a fresh dialog, so no dialog state carries
            // over between calls.
            FrmXSlBankDM dlg = new FrmXSlBankDM(upr, this);
            return dlg.Dodaj(oknoRodzica);
        }

        public XSlBank Dodaj(string syKraju, IWin32Window oknoRodzica)
        {
            FrmXSlBankDM dlg = new FrmXSlBankDM(upr, this);
            return dlg.Dodaj(syKraju, oknoRodzica);
        }

        public XSlBank Modyfikuj(XSlBank ent, IWin32Window oknoRodzica)
        {
            FrmXSlBankDM dlg = new FrmXSlBankDM(upr, this);
            return dlg.Modyfikuj(ent, oknoRodzica);
        }

        public XSlBank Szukaj(IWin32Window oknoRodzica)
        {
            FrmXSlBank dlg = new FrmXSlBank(upr, this);
            return dlg.Szukaj(oknoRodzica);
        }

        public XSlBank Szukaj(string syKraju, IWin32Window oknoRodzica)
        {
            FrmXSlBank dlg = new FrmXSlBank(upr, this);
            return dlg.Szukaj(oknoRodzica);
        }

        public static string WyluskanieNrBankuWgWzoruKonta(string rachunek, string wzorkonta)
        {
            string nrBanku = "";

            if (rachunek == null)
                return nrBanku;
            // Spaces are removed first, so template positions are counted over the bare account
            // digits.
            string rach = rachunek.Replace(" ", "");
            if (rach.Length < 1)
                return nrBanku;

            // Example: account "12 3456 7890" with template "KKBBBBXXXX" becomes "1234567890", and
            // the 'B' positions 2 to 5 give "3456".
            for (int i = 0; i < wzorkonta.Length; i++)
            {
                if (wzorkonta[i] == 'B')
                {
                    // If the template is longer than the account, collection stops at the
                    // account's end and only the digits gathered so far are returned.
                    if (i >= rach.Length)
                        break;
                    else
                        nrBanku += rach[i];
                }
            }

            return nrBanku;
        }

        public static XSlBank WyszukanieBankuWgNrRach(string rachunek, string sykraj)
        {
            XSlBank xSlBank = null;
            string nrKonBanku = "";
            string nrBanku = "";

            // Returns the first bank of the country whose own WzorKonta, applied to the account,
            // gives exactly its NrBanku; null if none matches.
            foreach (DataRow row in XSlBank.FindBankNumbersByCountry(sykraj).Rows)
            {
                try
                {
                    nrBanku = row["NrBanku"].ToString();
                    nrKonBanku = row["WzorKonta"].ToString();
                }
                catch
                {
                    // A row whose columns cannot be read ends the whole search, not just that row.
                    break;
                }
                if (nrBanku == CntrlXSlBank.WyluskanieNrBankuWgWzoruKonta(rachunek, nrKonBanku))
                {
                    xSlBank = XSlBank.DataRow2XSlBank(row);
                    break;
                }
            }
            return xSlBank;
        }

    }
}
