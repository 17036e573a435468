#region << Using >>
using System;
using System.Data;
using System.Windows.Forms;

using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Dziedzinowa;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;


using Infra.Narzedzia;
using CsvHelper;
#endregion



namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
{
    public bool KPLPEtap30_KwotyWolneOdPotr(char pRejestr, int pOkres, int pRokO, int pMiesiacO, int pNrListy, int pNrEwid, char pTypUmowy, char pPodstawowaDodatkowa, DateTime pDataWyplaty, string pNrUmowy)
{
int dck = 1;
int rok = pDataWyplaty.Year;
int mca = pDataWyplaty.Month;
// First day of the month after payment; one day back gives the last day of the payment month,
// which is the reference date for every limit lookup below.
DateTime dataDniaMiesiaca = (new DateTime(rok, mca, 1)).AddMonths(1);

DateTime dtd = dataDniaMiesiaca.AddDays(-1);
int sss = 17;
int ddd = 19;

XInfra.XKPSlowniki.KPLimityMc lmll = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sss, dtd);
Decimal Lkw = lmll.minMc;
KPKHP sKhpp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowy, dtd);
XInfra.XKP.StrukturyDanychKP.WymiarEtatu wmEtat = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu();
wmEtat = wmEtat.FromString00L00M(sKhpp.etat);
// Minimum wage scaled to the employment fraction and rounded to whole units; e.g. 4000 at half
// time gives 2000.
Lkw = Math.Round(Lkw * wmEtat.DecimalEtat);
KPSlTytUZUSDef[] sdefe = KPSlTytUZUSDef.DajObiekty("011000");
Decimal dlgoso = 0, dlgopr = 0; string suoso = "";
Decimal dlgrso = 0, dlgopu = 0; string suuso = "";
Decimal dlgwso = 0; string suhpso = "";
Decimal dlg5li = 0; string uptemp = "";
Decimal dlg5lp = 0;
Decimal dlg5ctemp = 0, dlg5wso = 0, dxg = 0;
string sp = "";
Decimal dlgccs = 0, dlgtemp = 0, dlgktemp = 0, dlgotemp = 0, dlgptemp = 0, dlgrtemp = 0, dlgstemp = 0, dlgc5 = 0;
Decimal[] dlgl = new Decimal[7];
Decimal dlgl1 = 0, wyplataMiesiaca = 0; string gtempd = "";
decimal kpo = 0, ccx = 0;

int i = 0;
XInfra.XSlSkPl sspl;
KPLimityMc tabti;
Decimal dlgtemp1;

for (i = 0; i < sdefe.Length; i++)
{
    if (sdefe[i].typSkladki == "OE")
    {
        sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklUbezp);
        dlgoso = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;

        sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklPlatnik);
        dlgopr = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
        suoso = sdefe[i].kodSklUbezp;
        // When employee and employer rates share one code, the employee rate is multiplied by the
        // weight from algorithm 14.
        if (sdefe[i].kodProcSklUbezp == sdefe[i].kodProcSklPlatnik)
        {
            KPAlgorytmy kpa = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSklKodSklPodstawy(14, sdefe[i].kodSklUbezp, sdefe[i].kodProcSklUbezp);
            if (kpa != null)
            {
                Decimal ch = KPObliczWyrazenie(kpa.wagaWyrazenie, null);

                dlgoso = dlgoso * ch;

            }
        }
    }
    else
    {
        if (sdefe[i].typSkladki == "OR")
        {
            sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklUbezp);
            dlgrso = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
            sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklPlatnik);
            dlgopu = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
            suuso = sdefe[i].kodSklUbezp;
            if (sdefe[i].kodProcSklUbezp == sdefe[i].kodProcSklPlatnik)
            {
                KPAlgorytmy kpa = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSklKodSklPodstawy(14, sdefe[i].kodSklUbezp, sdefe[i].kodProcSklUbezp);
                if (kpa != null)
                {
                    Decimal ch = KPObliczWyrazenie(kpa.wagaWyrazenie, null);
                    dlgrso = dlgrso * ch;
                }
            }
        }
        else
        {
            if (sdefe[i].typSkladki == "OC")
            {
                sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklUbezp);
                dlgwso = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
                suhpso = sdefe[i].kodSklUbezp;
                sp = sdefe[i].kluczPodstawy;

            }
            else
            {
                if (sdefe[i].typSkladki == "OZ")
                {
                    sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklUbezp);
                    dlg5li = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
                }
                else
                {
                    if (sdefe[i].typSkladki == "O3")
                    {
                        sspl = XInfra.XSlSkPl.DajObiekt(sdefe[i].kodProcSklUbezp);
                        dlg5lp = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, dtd).maxMc;
                    }
                }
            }
        }
    }
}
KPStaleSkladniki kpss = null;
string[] skl5 = XInfra.XSlSkPl.DajSkladnikiDlaTypNrTablicy(2, "S");
for (i = 0; i < skl5.Length; i++)
{
    kpss = KPStaleSkladniki.DajSkladnikDlaNrEwidTypUmowyNrUmowyData(pNrEwid, pTypUmowy, pNrUmowy, skl5[i], dtd);
    if (kpss != null)
    {
        dlg5wso = XInfra.XKPSlowniki.KPLimityMc.DajObiekt(2, kpss.kategor, dtd).maxMc;
        // Stops at the first component from the list that is set for this employee on the date;
        // later ones are ignored.
        i = skl5.Length + 1;
    }
}
gtempd = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSULGA");
// When the table-3 limit cannot be read, the tax reduction is taken as zero.
try
{
    dxg = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(3, dtd).maxMc;

}
catch
{
    dxg = 0;
}
// Contributions on the scaled minimum wage; each rate is a percentage and each part is rounded to
// 2 places before summing.
dlgccs = Math.Round((Lkw * dlgoso) / 100, 2) + Math.Round((Lkw * dlgrso) / 100, 2) + Math.Round((Lkw * dlgwso) / 100, 2);
dlgc5 = Math.Round((Lkw - dlgccs) * dlg5li / 100, 2);
dlg5ctemp = Math.Round((Lkw - dlgccs) * dlg5lp / 100, 2);


dlgl1 = (XInfra.XKPSlowniki.KPLimityRok.DajObiektNajstarszyDoDaty(1, new DateTime(rok, 1, 1), 1)).stopa; //stopa opodatkowania 
// Estimated tax on the minimum wage after contributions, less the reduction dxg and dlg5ctemp,
// never below zero.
dlgtemp = Math.Max((dlgl1 * Math.Round(Lkw - dlgccs - dlg5wso, 0)) / (100) - (dxg) - dlg5ctemp, 0);

dlgptemp = Lkw - dlgccs - dlgc5 - dlgtemp;
// Minimum remaining amount for each order 1 to 6, as a percentage from table ddd of the net
// minimum wage; an order with no entry gets zero.
for (i = 1; i <= 6; i++)
{
    tabti = XInfra.XKPSlowniki.KPLimityMc.DajObiekt(ddd, i.ToString(), dtd);
    if (tabti == null)
        dlgl[i] = 0;
    else
        dlgl[i] = dlgptemp * tabti.maxMc / 100;
}

Decimal skdpm1 = SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), "0000002", 'B');
Decimal skdpm2 = SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), "0000004", 'B');
Decimal wtsm2 = SK3_MK(pRejestr, pOkres, rok, mca, pNrEwid, 0, 'B');

// Total pay for the month before deductions for this employee.
wyplataMiesiaca = skdpm1 + skdpm2 - wtsm2;
char rejLP = pRejestr;
DateTime dataOd = new DateTime(rok, mca, 1);


Decimal[] wtpo = new Decimal[8];
Decimal[] skpoa = new Decimal[8];
Decimal[] potpoa = new Decimal[8];
Decimal wpo = 0;
Decimal potpo = 0;
Decimal potta = 0;
bool cpot = true;

// A zero or failing base total gives a contribution rate of zero instead of stopping the step.
try
{
    dlgtemp1 = Math.Round((SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), suhpso, 'B') + SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), suuso, 'B') + SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), suoso, 'B')) * 100 / SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), sp, 'B'), 2);
}
catch
{
    dlgtemp1 = 0;
}
uptemp = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKBEZLIMPOT");
string[] wkd = KPOpisKlZal.DajKodySkladnikowDlaKlZal(uptemp);
// Components in the group are split by whether they belong to the base group sp: those that do pay
// contributions (ccx), those that do not (kpo).
for (i = 0; i < wkd.Length; i++)
{
    dlgtemp = SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), wkd[i], 'B');
    bool dff1 = KPOpisKlZal.CzyIstnieje(sp, wkd[i]);
    if (dff1)
        ccx = ccx + dlgtemp;
    else
        kpo = kpo + dlgtemp;
}
dlgktemp = Math.Round((dlgtemp1 * ccx) / 100, 2);
dlgrtemp = Math.Round(dlg5li * (ccx - dlgktemp) / 100, 2);
dlgstemp = Math.Round(dlg5lp * (ccx - dlgktemp) / 100, 2);
dlgotemp = (dlgl1 * (ccx + kpo - dlgktemp)) / 100 - dlgstemp;
// Net pay from those components after contributions, dlgrtemp and tax; this is the starting free
// amount for order 1.
potta = ccx + kpo - dlgktemp - dlgrtemp - dlgotemp;
char wrlx = pRejestr; int wrx = pOkres; string symbolWaluty;

DateTime wpkedk = (dataDniaMiesiaca).AddDays(-1);
DataTable wrr = new DataTable();
wrr = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajListyPlacDlaRejestruDatWyplatyBezListy0(rejLP, dataOd, wpkedk);

for (int l1 = 1; l1 < 7; l1++)
{
    DataTable dtSkl = new DataTable();
    foreach (DataRow dr in wrr.Rows)
    {

        KPWyplatyRejestr kpwr = KPWyplatyRejestr.DataRow2KPWyplatyRejestr(dr);
        DataTable kpws = Infra.KP.Dziedzinowa.KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyKolejnoscPotrac(kpwr.okresO.Value, pRejestr, kpwr.rokObrach.Value, kpwr.mcObrach.Value, pNrEwid, kpwr.nrListy.Value, l1);

        if (dtSkl.Rows.Count == 0)
            dtSkl = kpws;
        else
        {
            foreach (DataRow dr1 in kpws.Rows)
            {
                DataRow dn = dtSkl.NewRow();
                dn.ItemArray = dr1.ItemArray;
                // InsertAt with Count - 1 puts each new row before the last existing row, not
                // after it; the order does not matter because the rows are re-sorted by the
                // DataView below.
                dtSkl.Rows.InsertAt(dn, dtSkl.Rows.Count - 1);
            }
        }
    }
    if (l1 == 1)
        wtpo[1] = potta;
    else
    {
        // Free amount left for this priority order is the previous order's free amount minus
        // whatever that order's deductions already took, never going below zero; e.g. 1000 free
        // and 400 taken leaves 600.
        wtpo[l1] = wtpo[l1 - 1] - Math.Min(skpoa[l1 - 1], wtpo[l1 - 1]);

    }

    // Orders with no deduction rows are skipped after their free amount is carried forward, so
    // later orders still see it.
    if (dtSkl.Rows.Count <= 0) continue;

    // Share of pay that may be deducted: 0.6 for order 1, 0.5 for order 2, and for order 3
    // whichever share applies to an earlier order that already had deductions, otherwise the full
    // amount.
    if (l1 == 1) wpo = 0.6m;
    else
    if (l1 == 2) wpo = 0.5m;
    else
    if (l1 == 3)
    {
        if (skpoa[1] > 0) wpo = 0.6m;
        else
        if (skpoa[2] > 0) wpo = 0.5m;
        else wpo = 1;
    }
    else wpo = 1;



    foreach (DataRow dko in dtSkl.Rows)
    {

        KPWyplatySkladniki kpwss = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(dko);
        XInfra.XSlSkPl sks = XInfra.XSlSkPl.DajObiekt(kpwss.kodSkPl);
        if (sks.kolejnoscPotrac == l1) skpoa[l1] = skpoa[l1] + kpwss.wartoscBilansowa.Value;
    }

    if (wtpo[l1] < skpoa[l1])
    {
        potpo = skpoa[l1] - wtpo[l1];
    }
    else
    {
        potpo = 0;
    }
    // Ceiling for this order starts from the month's total pay (wyplataMiesiaca) minus the free amounts of
    // every order up to and including this one, then is scaled by wpo.
    potpoa[l1] = wyplataMiesiaca;
    for (int j = 1; j <= l1; j++)
    { potpoa[l1] = potpoa[l1] - wtpo[j]; }

    decimal techpo = potpoa[l1] * wpo;
    dlg5li = 0;
    for (int k = 1; k <= l1; k++) dlg5li = dlg5li + skpoa[k];
    dlg5ctemp = Math.Min(dlg5li, potpo);
    if (techpo >= dlg5ctemp)
        potpo = 0;
    else
    {
        potpo = dlg5ctemp - techpo;
    }
    // If what would remain after this order's deductions falls below the order's minimum (dlgl),
    // the excess grows so the remainder reaches that minimum; the expression reduces to dlgl[l1] -
    // wyplataMiesiaca + dlg5li.
    if (wyplataMiesiaca - dlg5li + potpo < dlgl[l1])
    {
        potpo = potpo + dlgl[l1] - wyplataMiesiaca + dlg5li - potpo;
    }

    dlgccs = 0;
    DataView sortLog = new DataView(dtSkl);
    sortLog.Sort = "KodSkPl,NrListy";
    // Walks the sorted components from the end, taking from each until the whole excess is
    // covered; each takes at most its own balance value, so the loop may finish with dlgccs still
    // below potpo.
    for (Int32 p = sortLog.Count - 1; p >= 0 && dlgccs < potpo; p--)
    {
        KPWyplatySkladniki skladnik = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(sortLog[p].Row);
        if (dlgccs < potpo)
        {
            string sskl = skladnik.kodSkPl;
            Decimal kproc = Math.Min(skladnik.wartoscBilansowa.Value, potpo - dlgccs);
            KPWyplatySkladniki korektaSkladnika = Infra.KP.Dziedzinowa.KPWyplatySkladniki.DajObiektDlaSkladnika(wrx, pRejestr, new RokMiesiac(pRokO, pMiesiacO), pNrListy, pNrEwid, skladnik.kodSkPl, "");
            // With no component row on this list yet, a new negative correction row is written;
            // otherwise the existing row's value is reduced and its currency amounts are
            // recalculated at the stored rates.
            if (korektaSkladnika == null)
            {
                korektaSkladnika = new KPWyplatySkladniki();
                korektaSkladnika.dataCzas = DateTime.Today;

                korektaSkladnika.dniRobAbsencji = (Decimal)0;
                korektaSkladnika.godzRobAbsencji = (Decimal)0;
                korektaSkladnika.idPozycjiLP = 0;
                korektaSkladnika.iloscDniPracy = 0;
                korektaSkladnika.indeksK = SzukajXIndeksK(pRokO, pMiesiacO, pNrEwid, pTypUmowy, pNrUmowy);


                korektaSkladnika.kodSkPl = skladnik.kodSkPl;

                korektaSkladnika.kolejnoscObliczania = 0;
                korektaSkladnika.kolejnoscPotracania = l1;



                symbolWaluty = XInfra.XSlSkPl.DajObiekt(skladnik.kodSkPl).syWaluty;
                if (symbolWaluty == "PLN")
                    korektaSkladnika.kursDoWalutyBilansowej = dck;
                else
                    korektaSkladnika.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(wrx, wrlx, new RokMiesiac(pRokO, pMiesiacO), pNrListy, symbolWaluty);

                symbolWaluty = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRokO, pMiesiacO, pNrListy).syWaluty;
                if (symbolWaluty == "PLN")
                    korektaSkladnika.kursDoWalutyLP = dck;
                else
                    korektaSkladnika.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(wrx, wrlx, new RokMiesiac(pRokO, pMiesiacO), pNrListy, symbolWaluty);

                korektaSkladnika.kwartalNalezny = 0;
                korektaSkladnika.mcNalezny = pMiesiacO;
                korektaSkladnika.mcObrach = pMiesiacO;
                korektaSkladnika.nrAbsencji = null;
                korektaSkladnika.nrDokumZrodlo = "";

                korektaSkladnika.nrEwid = pNrEwid;
                korektaSkladnika.nrListy = pNrListy;
                korektaSkladnika.nrUmowy = pNrUmowy;

                korektaSkladnika.nrUmowyWyplaty = pNrUmowy;

                korektaSkladnika.nrZasilku = null;


                korektaSkladnika.okresAbsDo = null;
                korektaSkladnika.okresAbsOd = null;
                korektaSkladnika.okresO = pOkres;


                korektaSkladnika.opisPzycji = "";
                korektaSkladnika.pochodzenieEtap = "20";
                korektaSkladnika.podstDodat = pPodstawowaDodatkowa;
                korektaSkladnika.rejestrLP = pRejestr;
                korektaSkladnika.rokNalezny = pRokO;
                korektaSkladnika.rokObrach = pRokO;
                korektaSkladnika.symbDokPlac = "";
                korektaSkladnika.syWaluty = XInfra.XSlSkPl.DajObiekt(skladnik.kodSkPl).syWaluty;
                korektaSkladnika.typUmowy = pTypUmowy;


                dlgccs = dlgccs + kproc;
                korektaSkladnika.wartoscBilansowa = (Decimal)(-kproc);


                korektaSkladnika.wartoscWalutyLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyLP;

                korektaSkladnika.wartoscLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyBilansowej;

                korektaSkladnika.DopiszAutoLP();
            }
            else
            {
                dlgccs = dlgccs + kproc;
                korektaSkladnika.wartoscBilansowa = korektaSkladnika.wartoscBilansowa - kproc;
                korektaSkladnika.wartoscWalutyLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyLP;
                korektaSkladnika.wartoscLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyBilansowej;
                korektaSkladnika.Modyfikuj();
            }
            KPLPRaport_Zapisz(pRejestr, pRokO, pMiesiacO, pNrListy, 30, "Przekroczony limit potrąceń w kolejności=" + l1.ToString() + ", Korekta " + skladnik.kodSkPl + " o kwotę " , pNrEwid, kproc);
            // False is returned as soon as any correction is written, and it is never set back to
            // true.
            cpot = false;
        }
    }
    // The order's total is reduced by the whole excess, even if the loop above corrected less, so
    // the next order's free amount is based on the reduced figure.
    skpoa[l1] = skpoa[l1] - potpo;
}
return cpot;
}
}
}
