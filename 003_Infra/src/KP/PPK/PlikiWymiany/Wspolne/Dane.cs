/*
 * Loads PPK data once per PPK identifier and then serves it by employee NrEwid. The constructor
 * caches every KPKOP_PPKInfo row, and the REJESTRACJA rows for idPPK, in two dictionaries keyed by
 * NrEwid; repeated registrations are dropped with a warning. DajPPKInfo returns cached info, or
 * builds it from the person's records, calls Dopisz and caches it. DajIdEPPKiRachunek reads the
 * participant id and account from the registration cache.
 */
using System.Linq;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP.Dziedzinowa;
using System;
using System.Collections.Generic;

namespace Infra.KP.PPK.PlikiWymiany.Wspolne
{
    public class Dane
    {
        /// <summary>
        /// Collects warnings raised while loading, such as repeated registrations, for derived
        /// classes to report.
        /// </summary>
        protected List<string> bledyIUwagi;
        /// <summary>
        /// Shared city dictionary used to turn the city and post office numbers into names.
        /// </summary>
        protected XInfra.Wspolne.SlownikMiastGminPowWoj slMiast = null;
        private Dictionary<int, KPKOP_PPKInfo> ppkInfoDict = null;
        private Dictionary<int,KPKOP_PPK> ppkIdDict = null;

        public Dane(string idPPK)
        {
            bledyIUwagi = new List<string>();
            DSPPK dsPPKInfo = new DSPPK();
            KPKOP_PPKInfo.DajWszystko(dsPPKInfo);

            // ToDictionary needs each NrEwid once; a repeated key makes it throw.
            ppkInfoDict = dsPPKInfo.KPKOP_PPKInfo.ToDictionary(kpkopl => kpkopl.NrEwid, kpkopl => KPKOP_PPKInfo.DataRow2KPKOP_PPKInfo(kpkopl));
            DSPPK ds = new DSPPK();
            KPKOP_PPK.DajWszystkoDlaZdarzenia(idPPK, "REJESTRACJA", ds);
            // Only adjacent rows are compared, so repeats are found only when rows for one person
            // sit next to each other.
            int lastNrEwidOsoby = -1;
            // Walking backwards keeps the indexes of rows not yet visited valid after RemoveAt. It
            // keeps the last row of each run: for NrEwid 5,7,7 the row at index 1 is removed.
            for (int j = ds.KPKOP_PPK.Count - 1; j >= 0; j--)
            {
                DSPPK.KPKOP_PPKRow row = ds.KPKOP_PPK[j];
                int nrEwidOsoby = row.NrEwid;
                if (nrEwidOsoby == lastNrEwidOsoby)
                {
                    ds.KPKOP_PPK.Rows.RemoveAt(j);
                    bledyIUwagi.Add("UWAGA: osoba o numerze " + nrEwidOsoby.ToString() + " ma dwa zapisy typu \"REJESTRACJA\". Może to spowodować błędny przekaz danych!");
                }
                lastNrEwidOsoby = nrEwidOsoby;
            }
            ppkIdDict = ds.KPKOP_PPK.ToDictionary(kpkopl => kpkopl.NrEwid, kpkopl => KPKOP_PPK.DataRow2KPKOP_PPK(kpkopl));

            slMiast = new XInfra.Wspolne.SlownikMiastGminPowWoj();
        }

        public KPKOP_PPKInfo WyznaczPPKInfoWgDanychZKOP(int nrEwid)
        {
            XKOP xOP = XKOP.DajObiekt(XKPConst.SymbolXNagObEw, nrEwid);
            KPKOP kpOp = KPKOP.DajObiekt(xOP.sySlow, xOP.nrEwid);
            XKOPDokId idOku = null;
            // A missing person record or citizenship counts as Polish.
            string kraj = kpOp?.obywKraj;
            if (kraj == null)
                kraj = "PL";
            // The comparison ignores case, so "pl" is treated as Polish and needs no document
            // lookup.
            if (!string.Equals(kraj, "PL", StringComparison.CurrentCultureIgnoreCase))
            {

                // Foreign citizens get their latest identity document, tried in the order DO,
                // PASS, KSP; if none is found, the document fields become "".
                idOku = XKOPDokId.DajObiektOstatni(xOP.nrEwid, xOP.sySlow, "DO");
                if (idOku == null)
                    idOku = XKOPDokId.DajObiektOstatni(xOP.nrEwid, xOP.sySlow, "PASS");
                if (idOku == null)
                    idOku = XKOPDokId.DajObiektOstatni(xOP.nrEwid, xOP.sySlow, "KSP");
            }
            // The stored numbers are cast to short before the dictionary lookup; a null result
            // becomes "" in the fields below.
            XSlMiast korMiast = slMiast.DajMiast((short)xOP.adKNrMiasta);
            XSlMiast stMiast = slMiast.DajMiast((short)xOP.adStNrMiasta);
            XSlMiast korPoczta = slMiast.DajMiast((short)xOP.adNrKPoczta);
            XSlMiast stPoczta = slMiast.DajMiast((short)xOP.adStNrPoczta);
            DateTime? dUrodz = null;
            // Dates on or before 1 January 1900 give a null birth date; for example, 1900-01-01
            // itself is dropped.
            if (xOP.dataUrodz > new DateTime(1900, 1, 1))
                dUrodz = xOP.dataUrodz;
            // The correspondence country is filled only when at least one of city, post office,
            // street or house number is present; otherwise it is "", even if adKKraj is set.
            bool adKoreWypeten = !(korMiast == null && korPoczta == null && string.IsNullOrWhiteSpace(xOP.adKUlica) && string.IsNullOrWhiteSpace(xOP.adKNrDomu));
            KPKOP_PPKInfo kpkNew = new KPKOP_PPKInfo()
            {
                adkoresNrMieszkania = xOP.adKNrMiesz,
                adKorespNrDomu = xOP.adKNrDomu,
                adKorespUlica = xOP.adKUlica,
                adSKorespKodPocztowy = xOP.adKKod,
                adSKorespKraj = adKoreWypeten ? (xOP.adKKraj ?? "") : "",
                adSKorespMiejscowosc = korMiast?.nMiasta ?? "",
                adKorespPoczta = korPoczta?.nMiasta ?? "",
                adStalyKodPocztowy = xOP.adStKod,
                adStalyKraj = xOP.adStKraj ?? "",
                adStalyMiejscowosc = stMiast?.nMiasta ?? "",
                adStalyNrDomu = xOP.adStNrDomu,
                adStalyNrMieszkania = xOP.adStNrMiesz,
                adStalyUlica = xOP.adStUlica,
                adStalyPoczta = stPoczta?.nMiasta ?? "",

                imie = xOP.imie1,
                imie2 = xOP.imie2,
                nazwisko = xOP.nazwisko,
                nrEwid = xOP.nrEwid,
                pESEL = xOP.pESEL,
                plec = (xOP.plec ?? " ")[0],
                nrKadrowy = xOP.nrEwid.ToString(),
                nrDokTozsamosci = idOku?.nrDokum ?? "",
                typDokTozsamosciXkop = idOku?.typDokum ?? "",
                obywatelstwo = kraj,
                inneInformacje = "",
                dataUrodzenia = dUrodz
            };
            return kpkNew;
        }

        /// <summary>
        /// Caches each new entry after Dopisz, so later calls for the same nrEwid return that
        /// object without building it again.
        /// </summary>
        public KPKOP_PPKInfo DajPPKInfo(int nrEwid)
        {
            KPKOP_PPKInfo kpOpPPKInfo;
            if (!ppkInfoDict.TryGetValue(nrEwid, out kpOpPPKInfo))
            {
                kpOpPPKInfo = WyznaczPPKInfoWgDanychZKOP(nrEwid);
                kpOpPPKInfo.Dopisz();
                ppkInfoDict.Add(nrEwid, kpOpPPKInfo);
            }
            return kpOpPPKInfo;
        }

        /// <summary>
        /// Returns false with both outputs null when no REJESTRACJA row exists for nrEwid.
        /// </summary>
        public bool DajIdEPPKiRachunek(int nrEwid, out string idPPK, out string rachPPK)
        {
            bool zwrot = false;
            idPPK = null;
            rachPPK = null;
            KPKOP_PPK kpPPK;
            if (ppkIdDict.TryGetValue(nrEwid,out kpPPK))
            {
                idPPK = kpPPK.idEPPK;
                rachPPK = kpPPK.rachunekPPK;
                zwrot = true;
            }
            return zwrot;
        }
    }
}
