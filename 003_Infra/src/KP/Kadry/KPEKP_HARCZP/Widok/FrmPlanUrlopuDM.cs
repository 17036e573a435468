// Dopisanie planu urlopu osoby (przycisk "Dopisz" okna FrmPlanUrlopow; brakowało w częściach): okres od-do, kod absencji
// i umowa o pracę osoby, z której plan bierze typ, numer i znacznik podstawowa/dodatkowa (KPPlanUrlopu.Dopisz).
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Dialog that adds one leave plan for the person given by nrEwid; Zatwierdz validates the
    /// input and saves it.
    /// </summary>
    public class FrmPlanUrlopuDM : FrmXPolaEdycji
    {
        private readonly int nrEwid;
        private readonly ComboBox umowa;
        private readonly TextBox okresOd, okresDo, kodAbsencji;

        public FrmPlanUrlopuDM(int nrEwid) : base("Plan urlopu - dopisanie")
        {
            this.nrEwid = nrEwid;
            // The contract list is built for this person; its value and display member are both
            // NrUmowy, so SelectedValue is the contract number that Zatwierdz uses.
            umowa = Lista("Umowa o pracę", KPKUPiC.DajUmowy(nrEwid, '1', new DataSet()).Tables["KPKUPiC"], "NrUmowy", "NrUmowy");
            okresOd = Pole("Od dnia (rrrr-mm-dd)", 10);
            okresDo = Pole("Do dnia (rrrr-mm-dd)", 10);
            kodAbsencji = Pole("Kod absencji", 10);
        }

        protected override bool Zatwierdz()
        {
            DateTime od, @do;
            // A contract and both dates are required. Dates go through DateTime.TryParse in the
            // current culture, so formats other than the hinted rrrr-mm-dd can also pass.
            if (umowa.SelectedValue == null || !DateTime.TryParse(okresOd.Text.Trim(), out od) || !DateTime.TryParse(okresDo.Text.Trim(), out @do))
            {
                OknaDialogowe.AsteriskSzablon("Należy podać umowę i daty planu.", Text, this);
                return false;
            }
            // The contract is loaded again by its number to get its podstDodat flag, type and
            // number for the plan.
            KPKUPiC u = KPKUPiC.DajObiekt('1', nrEwid, (string)umowa.SelectedValue);
            try
            {
                // Both dates are cut to .Date; the absence code is trimmed but not checked, so it
                // may be empty.
                new KPPlanUrlopu(nrEwid, u.podstDodat, od.Date, @do.Date, kodAbsencji.Text.Trim(), u.typUmowy, u.nrUmowy, null, null, null).Dopisz();
            }
            catch (Exception exc)
            {
                // A failed insert is reported and false is returned; true comes only after Dopisz
                // has succeeded.
                OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
                return false;
            }
            return true;
        }
    }
}
