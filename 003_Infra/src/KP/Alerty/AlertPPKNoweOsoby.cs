/*
 * Writes contract-control warnings for employees who have become eligible for PPK but have no PPK
 * status yet. Uruchom loads the default PPK institution and fills a new DSPPK with candidates for
 * today. It matches each candidate to a current type "1" contract from the DSKPAlerty passed to
 * the constructor. It then saves a message about how close or how far past the enrolment deadline
 * is, as a KPKUPiCKontrola entry with code 20.
 */
using System;
using Infra.KP.Dziedzinowa;
using Infra.Bazy;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.XKP;
using Infra.KP.PPK;
using Infra.Narzedzia;
using System.Linq;
using System.Data;
using Infra.Formy;

namespace Infra.KP.Alerty
{
    public class AlertPPKNoweOsoby : Alert
    {
        private readonly Infra.Bezpieczenstwo.Uprawnienia upr;
        private readonly DSKPAlerty ds;

        public AlertPPKNoweOsoby(Infra.Bezpieczenstwo.Uprawnienia upr, DSKPAlerty ds)
        {
            this.Nazwa = "PPK - nowe osoby do zgłoszenia";
            this.upr = upr;
            this.ds = ds;
        }

        public override void Uruchom()
        {
            // This local DSPPK holds the candidate list, and the contracts come from the field,
            // reached as this.ds.
            DSPPK ds = new DSPPK();
            CntrlPPK ctrl = new CntrlPPK(upr);
            DateTime data = DateTime.Today;
            var ins = ctrl.DajDomyslnaInstytucjePPK();
            // Without a default institution, or without data rows for it, there is nothing to
            // check.
            if (ins == null || KPKOP_PPK.DajWszystkoDlaIdPPK(ins.idPPK, new DataSet()).Tables[0].Rows.Count == 0) {
                return;
            }
            ctrl.DajPracownikowDoPPK(ins.idPPK, data, data, ds);

            for (int i = ds.PracDoAkcjiZbiorczej.Count - 1; i >= 0; i--)
            {
                var pp = ds.PracDoAkcjiZbiorczej[i];
                // Skips people whose PPK status is already set or who lack either date, since
                // every message needs both dates.
                if (pp.CzyStatusPPKOkreslony || pp.IsDataOtrzymaniaUprawnienDoPPKNull() || pp.IsDataWymaganegoZgloszeniaNull())
                    continue;

                var dataZgl = pp.DataWymaganegoZgloszenia;
                // znajdź aktualną umowę
                var umowa = this.ds.KPKUPiC.FirstOrDefault(k => k.TypUmowy == "1" && k.NrEwid == pp.NrEwid && k.DataUmowyOd <= dataZgl && k.IsDataZakonczNull() && (k.IsDataUmowyDoNull() || k.DataUmowyDo >= dataZgl));
                if (umowa != null)
                {
                    string txt = null;
                    // At most one branch applies: entitlement still ahead; entitlement passed with
                    // the deadline today or later; deadline passed. When the entitlement date
                    // equals today and the deadline has not passed, no message is written.
                    if (pp.DataOtrzymaniaUprawnienDoPPK > data)
                    {
                        txt = "Staż 3 miesięcy do PPK upływa w dniu " + pp.DataOtrzymaniaUprawnienDoPPK.ToShortDateString()
                            + ". Zapisz do PPK najpóźniej w dniu " + dataZgl.ToShortDateString();
                    }
                    else if (pp.DataOtrzymaniaUprawnienDoPPK < data && dataZgl >= data)
                    {
                        txt = "Staż 3 miesięcy do PPK upłynął w dniu " + pp.DataOtrzymaniaUprawnienDoPPK.ToShortDateString()
                            + ". Zapisz do PPK najpóźniej w dniu " + dataZgl.ToShortDateString();
                    }
                    else if (dataZgl < data)
                    {
                        txt = "Data obowiązku zgłoszenia do PPK upłynęła w dniu " + dataZgl.ToShortDateString();
                    }
                    if (txt != null)
                    {
                        // Days overdue, never negative: a deadline 5 days ago gives 5, and a
                        // future deadline gives 0.
                        int dni = Math.Max(0, (data - dataZgl).Days);

                        KPKUPiCKontrola wp = new KPKUPiCKontrola(DateTime.Today, pp.NrEwid, umowa.TypUmowy[0], umowa.NrUmowy, 20,
                            umowa.PodstDodat[0], txt, dni, "", "", upr.Login, DateTime.Now);
                        wp.Dopisz();
                    }
                }
            }            
        }
    }
}
