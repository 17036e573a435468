using Infra.Bezpieczenstwo;
using System;
using Infra.Formy;
using System.Windows.Forms;
using Infra.Standardy;

namespace Infra.XInfra.GrupyKontrahentow
{
    /// <summary>
    /// Grupy kontrahentów - obsługa słownika grup i przypisanych do nich kontrahentów
    /// </summary>
    [InfraExecutable("Infra", "Grupy kontrahentów")]
    [DbVersion(1, 26)]
    public class CntrlGrupyKontrahentow
    {
        FrmGrupyKontrahentow f = null;
        Uprawnienia upr = null;

        public CntrlGrupyKontrahentow(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Uchwyt do usługi
        /// </summary>
        /// <param name="upr">obiekt uprawnienie</param>
        /// <returns>CntrlGrupyKontrahentow</returns>
        public static CntrlGrupyKontrahentow DajUchwyt(Uprawnienia upr)
        {
            return new CntrlGrupyKontrahentow(upr);
        }

        /// <summary>
        /// Pokazuje slownik Grupy kontrahentów
        /// </summary>
        [InfraExecutable("Infra", "Grupy kontrahentów")]
        [InfraPerm("XX", "SLOW", "GRKTH")]
        public void PokazSlownik()
        {
            PokazSlownik(true, null);
        }

        /// <summary>
        /// Pokazuje slownik Grupy kontrahentów
        /// </summary>
        /// <param name="modal">czy modalnie</param>
        /// <param name="oknoRodzica">okno rodzica</param>
        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            // The permission is checked before any form is created. On denial a message is shown
            // and nothing opens.
            if (!upr.CzyUprawniony("XX", "SLOW", "GRKTH"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // Each call replaces f, so only the most recently opened form stays referenced.
            f = new FrmGrupyKontrahentow(this, upr);

            if (modal)
                f.ShowDialog(oknoRodzica);
            else
                f.Show(oknoRodzica);
        }

        /// <summary>
        /// Szuka grupy kontrahentów
        /// </summary>
        public XGrKthNag Szukaj()
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "GRKTH"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                // Returns null when permission is denied.
                return null;
            }
            f = new FrmGrupyKontrahentow(this, upr);
            return f.Szukaj();
        }

        /// <summary>
        /// Pobiera dane 
        /// </summary>
        /// <param name="ds">Dataset</param>
        internal void GetData(DSGrupyKontrahentow ds)
        {
            // Both tables are cleared first, so repeated calls refill them without duplicating
            // rows.
            ds.XGrKthNag.Clear();
            ds.XGrSyKth.Clear();
            XGrKthNag.GetAll(ds);
            XGrSyKth.DajWszystkoGrupyKontrahentow(ds);
        }

        /// <summary>
        /// Modyfikuje obiekt
        /// </summary>
        /// <param name="ent">obiekt który chcemy zmodyfikować</param>
        internal void ModyfikujGrInt(XGrKthNag ent)
        {
            ent.Update();
        }

        /// <summary>
        /// Dopisuje obiekt
        /// </summary>
        /// <param name="ent">obiekt do dopisania</param>
        internal void DopiszGrInt(XGrKthNag ent)
        {
            ent.Dopisz();
        }

        /// <summary>
        /// Usuwa obiekt
        /// </summary>
        /// <param name="ent">Obiekt do usunienia</param>
        internal void UsunGrInt(XGrKthNag ent)
        {
            // The && chain stops early, so the subgroup query runs only for a group's own header
            // row that is flagged two-level. Such a group deletes its subgroups too, but only
            // after a Yes. The default button is No.
            if (ent.GroupCode == ent.ContractorCode && ent.czy2PoziomyGr.Value && XGrKthNag.CzySaPodgrupy(ent.GroupCode))
            {
                if (System.Windows.Forms.MessageBox.Show("Grupa posiada podgrupy. Czy usunąć mimo to?", "Usunąć?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    ent.UsunZPodgrupami();
                }
                // Returns after either answer, so a No deletes nothing and the plain Usun below
                // never runs for this case.
                return;
            }
            ent.Usun();
        }

        /// <summary>
        /// Usuwa obiekt
        /// </summary>
        /// <param name="ent">Obiekt do usunienia</param>
        internal void UsunKthInt(XGrSyKth ent)
        {
            ent.Usun();
        }

        /// <summary>
        /// Pobiera dane 
        /// </summary>
        /// <param name="ds">Dataset</param>
        internal void GetDataDopisanieKontrahentaDoGrupy(DSGrupyKontrahentowDopisanieKontrahenta ds)
        {
            ds.XNagObEw.Clear();
            ds.XSlKth.Clear();
            XNagObEw.DajWszystkoSingleTableKategoria(ds, 'K');
            XSlKth.DajWszystko(ds);
        }

        /// <summary>
        /// Dopisuje kontrachenta do grupy
        /// </summary>
        /// <returns>dopisany kontrahent grupy</returns>
        internal XGrSyKth DopiszKontrahentaDoGrupy(XGrKthNag grupa, IWin32Window oknoRodzica)
        {
            XGrSyKth row = null;
            FrmGrupyKontrahentowDopisanieKontrahenta f = new FrmGrupyKontrahentowDopisanieKontrahenta(this, upr, grupa);

            row = f.Dopisz(oknoRodzica);

            return row;
        }

        /// <summary>
        /// Dopisuje obiekt
        /// </summary>
        /// <param name="ent">obiekt do dopisania</param>
        internal void DopiszKontrahentaDoGrupyInt(XGrSyKth ent)
        {
            ent.Dopisz();
        }

        internal bool CzyMozliwaPelnaEdycjaGrupy(string syGrKth1, string syGrKth2)
        {
            return XGrSyKth.CzySaWiersze(syGrKth1, syGrKth2);
        }

        internal void GetDataTlumacz(DSGrupyKontrahentow ds, String syJezyka)
        {
            ds.XGrKthNagJez.Clear();
            // A load failure is passed on to the caller, so the loop below runs only after a
            // complete load.
            try
            {
                XGrKthNagJez.DajWszystko(ds, syJezyka);
            }
            catch
            { throw; }
            // Relies on XGrKthNag already being filled, because an empty header table adds
            // nothing. Each header gets exactly one row for the language. A missing translation
            // gets the base name, an empty operator and "Brak".
            foreach (DSGrupyKontrahentow.XGrKthNagRow row in ds.XGrKthNag.Rows)
            {
                // The lookup uses the key (language, group, subgroup), so rows that already exist
                // are never added again.
                DSGrupyKontrahentow.XGrKthNagJezRow rowJez = ds.XGrKthNagJez.FindBySyJezykaSyGrKthSyGrKth2(syJezyka, row.SyGrKth, row.SyGrKth2);
                if (rowJez == null)
                {
                    ds.XGrKthNagJez.AddXGrKthNagJezRow(syJezyka, row.SyGrKth, row.SyGrKth2, row.NzGrKth, "", "Brak", DateTime.Now);
                }
            }
        }

        internal void GetDataJezyki(DSGrupyKontrahentow ds)
        {
            ds.XJezyki.Clear();
            XJezyki.DajWszystkoBezPL(ds);
        }

        /// <summary>
        /// Aktualizuje właściwość językową
        /// </summary>
        /// <param name="row">obiekt z właściwością języków</param>
        internal void AktualizacjaJezyk(DSGrupyKontrahentow.XGrKthNagJezRow row)
        {
            // Inserts the translation when none is stored. Otherwise it updates the name, operator
            // and timestamp.
            XGrKthNagJez jez = XGrKthNagJez.DajObiekt(row.SyJezyka, row.SyGrKth, row.SyGrKth2);
            if (jez == null)
            {
                jez = new XGrKthNagJez(row.SyJezyka, row.SyGrKth, row.SyGrKth2, row.NzGrKthJez, upr.Login, DateTime.Now);
                jez.Dopisz();
            }
            else
            {
                jez.oper = upr.Login;
                jez.dataCzas = DateTime.Now;
                jez.nzGrKthJez = row.NzGrKthJez;
                jez.Modyfikuj();
            }
        }
    }
}
