/*
 * Works out, for one employee and one payment month, how much of that month's deductions goes
 * beyond the free amounts and ceilings set per deduction order. It books that excess back as
 * negative correction rows on the current payroll list. It first builds a reference net minimum
 * wage from rate tables valid on the month's last day and the employee's job fraction, and derives
 * a minimum remainder for each order from it. It then estimates the employee's net pay from the
 * month's pay components. Finally it walks deduction orders 1 to 6, carrying the free amount each
 * order leaves into the next. Every correction is written through DopiszAutoLP or Modyfikuj and
 * logged through KPLPRaport_Zapisz.
 */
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
    /// <summary>
    /// Returns true when no order needed a correction, and false once any correction row was
    /// written or changed. Rate tables and sums are keyed on the month of pDataWyplaty, while
    /// correction rows go to the list identified by pOkres, pRejestr, pRokO, pMiesiacO and
    /// pNrListy.
    /// </summary>
    public bool KPLPEtap30_KwotyWolneOdPotr(char pRejestr, int pOkres, int pRokO, int pMiesiacO, int pNrListy, int pNrEwid, char pTypUmowy, char pPodstawowaDodatkowa, DateTime pDataWyplaty, string pNrUmowy)
{
int kursPLN = 1;
int rok = pDataWyplaty.Year;
int mca = pDataWyplaty.Month;
// Adding one month to the 1st and stepping back one day gives the last day of the month, whatever
// its length; every rate table is read as of that day.
DateTime pierwszyDzienNastepnegoMiesiaca = (new DateTime(rok, mca, 1)).AddMonths(1);

DateTime ostatniDzienMiesiaca = pierwszyDzienNastepnegoMiesiaca.AddDays(-1);
int nrTablicyPlacyMinimalnej = 17;
int nrTablicyKwotMinimalnych = 19;

XInfra.XKPSlowniki.KPLimityMc limitPlacyMinimalnej = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(nrTablicyPlacyMinimalnej, ostatniDzienMiesiaca);
Decimal placaMinimalna = limitPlacyMinimalnej.minMc;
// Takes this contract's last entry before month end; its etat string is parsed below into the job
// fraction.
KPKHP sKhpp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowy, ostatniDzienMiesiaca);
XInfra.XKP.StrukturyDanychKP.WymiarEtatu wmEtat = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu();
wmEtat = wmEtat.FromString00L00M(sKhpp.etat);
// Scales the minimum wage by the job fraction and rounds it to whole units, e.g. 4300 × 0.5 =
// 2150.
placaMinimalna = Math.Round(placaMinimalna * wmEtat.DecimalEtat);
// The type of each contribution definition picks which rate it fills, and a later definition of
// the same type overwrites an earlier one.
KPSlTytUZUSDef[] definicjeSkladek = KPSlTytUZUSDef.DajObiekty("011000");
Decimal stopaEmerytalna = 0, stopaEmerytalnaPlatnika = 0; string kodSkladkiEmerytalnej = "";
Decimal stopaRentowa = 0, stopaRentowaPlatnika = 0; string kodSkladkiRentowej = "";
Decimal stopaChorobowa = 0; string kodSkladkiChorobowej = "";
Decimal dlg5li = 0; string kluczSkladnikow = "";
Decimal stopaOdliczanaOdPodatku = 0;
Decimal dlg5ctemp = 0, dlg5wso = 0, kwotaZmniejszajacaPodatek = 0;
string kluczPodstawy = "";
Decimal dlgccs = 0, dlgtemp = 0, skladkiSpoleczne = 0, podatek = 0, placaMinimalnaNetto = 0, skladkaZdrowotna = 0, odliczenieOdPodatku = 0, skladkaZdrowotnaPlacyMinimalnej = 0;
Decimal[] kwotyMinimalne = new Decimal[7];
Decimal stopaPodatku = 0, wyplataMiesiaca = 0; string kodSkladnikaUlgi = "";
decimal kwotaNieoskladkowana = 0, kwotaOskladkowana = 0;

int i = 0;
XInfra.XSlSkPl sspl;
KPLimityMc limitKolejnosci;
Decimal stopaSkladekSpolecznych;

for (i = 0; i < definicjeSkladek.Length; i++)
{
    if (definicjeSkladek[i].typSkladki == "OE")
    {
        sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklUbezp);
        // Each rate is the maxMc of the table named by the percentage dictionary entry, valid at
        // month end; the payer rate is read the same way from the payer's code.
        stopaEmerytalna = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;

        sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklPlatnik);
        stopaEmerytalnaPlatnika = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
        kodSkladkiEmerytalnej = definicjeSkladek[i].kodSklUbezp;
        // When the employee and payer codes are the same, the employee rate is multiplied by the
        // weight of algorithm 14 for this contribution, if one exists; the payer rate is left as
        // read.
        if (definicjeSkladek[i].kodProcSklUbezp == definicjeSkladek[i].kodProcSklPlatnik)
        {
            KPAlgorytmy kpa = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSklKodSklPodstawy(14, definicjeSkladek[i].kodSklUbezp, definicjeSkladek[i].kodProcSklUbezp);
            if (kpa != null)
            {
                Decimal waga = KPObliczWyrazenie(kpa.wagaWyrazenie, null);

                stopaEmerytalna = stopaEmerytalna * waga;

            }
        }
    }
    else
    {
        if (definicjeSkladek[i].typSkladki == "OR")
        {
            sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklUbezp);
            stopaRentowa = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
            sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklPlatnik);
            stopaRentowaPlatnika = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
            kodSkladkiRentowej = definicjeSkladek[i].kodSklUbezp;
            if (definicjeSkladek[i].kodProcSklUbezp == definicjeSkladek[i].kodProcSklPlatnik)
            {
                KPAlgorytmy kpa = KPAlgorytmy.DajAlgorytmDlaNrAlgKodSklKodSklPodstawy(14, definicjeSkladek[i].kodSklUbezp, definicjeSkladek[i].kodProcSklUbezp);
                if (kpa != null)
                {
                    Decimal waga = KPObliczWyrazenie(kpa.wagaWyrazenie, null);
                    stopaRentowa = stopaRentowa * waga;
                }
            }
        }
        else
        {
            if (definicjeSkladek[i].typSkladki == "OC")
            {
                sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklUbezp);
                stopaChorobowa = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
                kodSkladkiChorobowej = definicjeSkladek[i].kodSklUbezp;
                // The sickness definition also supplies kluczPodstawy, the component group used
                // later as the contribution base and to split components into those that pay
                // contributions and those that do not.
                kluczPodstawy = definicjeSkladek[i].kluczPodstawy;

            }
            else
            {
                if (definicjeSkladek[i].typSkladki == "OZ")
                {
                    sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklUbezp);
                    // dlg5li holds the health rate until skladkaZdrowotna is computed; after that
                    // it is reused as a running deduction total.
                    dlg5li = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
                }
                else
                {
                    if (definicjeSkladek[i].typSkladki == "O3")
                    {
                        sspl = XInfra.XSlSkPl.DajObiekt(definicjeSkladek[i].kodProcSklUbezp);
                        // Rate of the part of the health contribution that is subtracted from the
                        // tax.
                        stopaOdliczanaOdPodatku = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(sspl.nrTablicyKP, ostatniDzienMiesiaca).maxMc;
                    }
                }
            }
        }
    }
}
KPStaleSkladniki stalySkladnik = null;
string[] skl5 = XInfra.XSlSkPl.DajSkladnikiDlaTypNrTablicy(2, "S");
for (i = 0; i < skl5.Length; i++)
{
    stalySkladnik = KPStaleSkladniki.DajSkladnikDlaNrEwidTypUmowyNrUmowyData(pNrEwid, pTypUmowy, pNrUmowy, skl5[i], ostatniDzienMiesiaca);
    if (stalySkladnik != null)
    {
        dlg5wso = XInfra.XKPSlowniki.KPLimityMc.DajObiekt(2, stalySkladnik.kategor, ostatniDzienMiesiaca).maxMc;
        // Pushing i past the end stops the loop at the first component found, so dlg5wso comes
        // from that component's category in table 2; if none is found, it stays 0.
        i = skl5.Length + 1;
    }
}
kodSkladnikaUlgi = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSULGA");
try
{
    // Any exception while reading table 3 leaves the tax reduction at 0.
    kwotaZmniejszajacaPodatek = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(3, ostatniDzienMiesiaca).maxMc;

}
catch
{
    kwotaZmniejszajacaPodatek = 0;
}
// Each contribution is rounded to cents separately, e.g. 4000 at 9.76, 1.5 and 2.45 gives 390.40 +
// 60.00 + 98.00 = 548.40.
dlgccs = Math.Round((placaMinimalna * stopaEmerytalna) / 100, 2) + Math.Round((placaMinimalna * stopaRentowa) / 100, 2) + Math.Round((placaMinimalna * stopaChorobowa) / 100, 2);
// The health contribution and its tax-deductible part are both taken on the minimum wage after
// social contributions.
skladkaZdrowotnaPlacyMinimalnej = Math.Round((placaMinimalna - dlgccs) * dlg5li / 100, 2);
dlg5ctemp = Math.Round((placaMinimalna - dlgccs) * stopaOdliczanaOdPodatku / 100, 2);


// The tax rate comes from yearly table 1 as of the first day of the payment year.
stopaPodatku = (XInfra.XKPSlowniki.KPLimityRok.DajObiektNajstarszyDoDaty(1, new DateTime(rok, 1, 1), 1)).stopa; //stopa opodatkowania 
// Estimated tax on the minimum wage after contributions, less the reduction kwotaZmniejszajacaPodatek and dlg5ctemp,
// never below zero.
dlgtemp = Math.Max((stopaPodatku * Math.Round(placaMinimalna - dlgccs - dlg5wso, 0)) / (100) - (kwotaZmniejszajacaPodatek) - dlg5ctemp, 0);

// This reference net minimum wage is the base for each per-order minimum below.
placaMinimalnaNetto = placaMinimalna - dlgccs - skladkaZdrowotnaPlacyMinimalnej - dlgtemp;
// Minimum remaining amount for each order 1 to 6, as a percentage from table nrTablicyKwotMinimalnych of the net
// minimum wage; an order with no entry gets zero.
for (i = 1; i <= 6; i++)
{
    // Table rows are keyed by the order number as text; slot 0 of kwotyMinimalne is never used.
    limitKolejnosci = XInfra.XKPSlowniki.KPLimityMc.DajObiekt(nrTablicyKwotMinimalnych, i.ToString(), ostatniDzienMiesiaca);
    if (limitKolejnosci == null)
        kwotyMinimalne[i] = 0;
    else
        kwotyMinimalne[i] = placaMinimalnaNetto * limitKolejnosci.maxMc / 100;
}

// The month total is the SK_MK sums for KluczBrutto and KluczDodatkow, less the SK3_MK amount for
// order 0; every ceiling below starts from it.
Decimal sumaBrutto = SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), KluczBrutto, 'B');
Decimal sumaDodatkow = SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), KluczDodatkow, 'B');
Decimal potraceniaBezKolejnosci = SK3_MK(pRejestr, pOkres, rok, mca, pNrEwid, 0, 'B');

wyplataMiesiaca = sumaBrutto + sumaDodatkow - potraceniaBezKolejnosci;
DateTime dataOd = new DateTime(rok, mca, 1);


// These arrays of eight are used at indexes 1 to 6 only.
Decimal[] kwotyWolne = new Decimal[8];
Decimal[] sumyPotracen = new Decimal[8];
Decimal[] podstawyPulapu = new Decimal[8];
Decimal udzialDoPotracenia = 0;
Decimal przekroczenie = 0;
Decimal wyplataNetto = 0;
bool bezKorekt = true;

try
{
    // The effective social rate is the three contributions summed over the kluczPodstawy base, as
    // a percentage rounded to two places. Any exception, including decimal division by a zero
    // base, leaves the rate at 0.
    stopaSkladekSpolecznych = Math.Round((SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), kodSkladkiChorobowej, 'B') + SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), kodSkladkiRentowej, 'B') + SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), kodSkladkiEmerytalnej, 'B')) * 100 / SK_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), kluczPodstawy, 'B'), 2);
}
catch
{
    stopaSkladekSpolecznych = 0;
}
kluczSkladnikow = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFKBEZLIMPOT");
string[] kodySkladnikow = KPOpisKlZal.DajKodySkladnikowDlaKlZal(kluczSkladnikow);
// Components in the group are split by whether they belong to the base group kluczPodstawy: those that do pay
// contributions (kwotaOskladkowana), those that do not (kwotaNieoskladkowana).
for (i = 0; i < kodySkladnikow.Length; i++)
{
    dlgtemp = SS_MK(pNrEwid, pRejestr, new RokMiesiac(rok, mca), kodySkladnikow[i], 'B');
    bool czyOskladkowany = KPOpisKlZal.CzyIstnieje(kluczPodstawy, kodySkladnikow[i]);
    if (czyOskladkowany)
        kwotaOskladkowana = kwotaOskladkowana + dlgtemp;
    else
        kwotaNieoskladkowana = kwotaNieoskladkowana + dlgtemp;
}
// The effective rate applies only to the amount that pays contributions.
skladkiSpoleczne = Math.Round((stopaSkladekSpolecznych * kwotaOskladkowana) / 100, 2);
skladkaZdrowotna = Math.Round(dlg5li * (kwotaOskladkowana - skladkiSpoleczne) / 100, 2);
odliczenieOdPodatku = Math.Round(stopaOdliczanaOdPodatku * (kwotaOskladkowana - skladkiSpoleczne) / 100, 2);
// Tax is taken on both amounts after social contributions. Unlike the minimum-wage estimate, it is
// neither rounded nor floored at zero.
podatek = (stopaPodatku * (kwotaOskladkowana + kwotaNieoskladkowana - skladkiSpoleczne)) / 100 - odliczenieOdPodatku;
// Net pay from those components after contributions, skladkaZdrowotna and tax; this is the starting free
// amount for order 1.
wyplataNetto = kwotaOskladkowana + kwotaNieoskladkowana - skladkiSpoleczne - skladkaZdrowotna - podatek;
string symbolWaluty;

DateTime dataDo = (pierwszyDzienNastepnegoMiesiaca).AddDays(-1);
DataTable listyPlac = new DataTable();
// These are the payroll lists of this register with payment dates from the first to the last day
// of the month.
listyPlac = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajListyPlacDlaRejestruDatWyplatyBezListy0(pRejestr, dataOd, dataDo);

// Orders run from 1 to 6 in turn, because each order's free amount depends on the order before it.
for (int kolejnosc = 1; kolejnosc < 7; kolejnosc++)
{
    DataTable dtSkl = new DataTable();
    foreach (DataRow dr in listyPlac.Rows)
    {

        KPWyplatyRejestr kpwr = KPWyplatyRejestr.DataRow2KPWyplatyRejestr(dr);
        // Collects this employee's rows for the order from each list into dtSkl. The first list
        // that returns rows supplies the table itself, and rows from later lists are copied into
        // it.
        DataTable kpws = Infra.KP.Dziedzinowa.KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyKolejnoscPotrac(kpwr.okresO.Value, pRejestr, kpwr.rokObrach.Value, kpwr.mcObrach.Value, pNrEwid, kpwr.nrListy.Value, kolejnosc);

        if (dtSkl.Rows.Count == 0)
            dtSkl = kpws;
        else
        {
            foreach (DataRow dr1 in kpws.Rows)
            {
                DataRow dn = dtSkl.NewRow();
                dn.ItemArray = dr1.ItemArray;
                // The insert position does not change the totals, and the correction walk reads a
                // sorted view.
                dtSkl.Rows.InsertAt(dn, dtSkl.Rows.Count - 1);
            }
        }
    }
    if (kolejnosc == 1)
        kwotyWolne[1] = wyplataNetto;
    else
    {
        // The free amount shrinks by what the previous order took, capped at what that order had.
        // For example, 3000 free with 1000 deducted leaves 2000, and 3000 free with 5000 deducted
        // leaves 0.
        kwotyWolne[kolejnosc] = kwotyWolne[kolejnosc - 1] - Math.Min(sumyPotracen[kolejnosc - 1], kwotyWolne[kolejnosc - 1]);

    }

    // An order with no rows still passes its free amount on, because its sum stays 0.
    if (dtSkl.Rows.Count <= 0) continue;

    // The share of the ceiling base is 0.6 for order 1 and 0.5 for order 2. Order 3 takes 0.6 or
    // 0.5 if order 1 or order 2 deducted anything, and 1 otherwise; orders 4 to 6 take 1.
    if (kolejnosc == 1) udzialDoPotracenia = 0.6m;
    else
    if (kolejnosc == 2) udzialDoPotracenia = 0.5m;
    else
    if (kolejnosc == 3)
    {
        if (sumyPotracen[1] > 0) udzialDoPotracenia = 0.6m;
        else
        if (sumyPotracen[2] > 0) udzialDoPotracenia = 0.5m;
        else udzialDoPotracenia = 1;
    }
    else udzialDoPotracenia = 1;



    foreach (DataRow dko in dtSkl.Rows)
    {

        KPWyplatySkladniki kpwss = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(dko);
        XInfra.XSlSkPl sks = XInfra.XSlSkPl.DajObiekt(kpwss.kodSkPl);
        // Only rows whose dictionary order equals the current order add to its sum, though every
        // row in dtSkl can receive a correction.
        if (sks.kolejnoscPotrac == kolejnosc) sumyPotracen[kolejnosc] = sumyPotracen[kolejnosc] + kpwss.wartoscBilansowa.Value;
    }

    if (kwotyWolne[kolejnosc] < sumyPotracen[kolejnosc])
    {
        // The excess is how far this order's deductions go beyond its free amount.
        przekroczenie = sumyPotracen[kolejnosc] - kwotyWolne[kolejnosc];
    }
    else
    {
        przekroczenie = 0;
    }
    // Ceiling for this order starts from the month's total pay (wyplataMiesiaca) minus the free amounts of
    // every order up to and including this one, then is scaled by udzialDoPotracenia.
    podstawyPulapu[kolejnosc] = wyplataMiesiaca;
    for (int j = 1; j <= kolejnosc; j++)
    { podstawyPulapu[kolejnosc] = podstawyPulapu[kolejnosc] - kwotyWolne[j]; }

    // For example, wyplataMiesiaca 5000 and free amount 4000 for order 1 give a base of 1000 and
    // pulap 600. Deductions of 4800 give an excess of 800, and min(4800, 800) = 800 is above 600,
    // so przekroczenie becomes 200.
    decimal pulap = podstawyPulapu[kolejnosc] * udzialDoPotracenia;
    // dlg5li is reused here as the total of deductions for orders 1 to kolejnosc.
    dlg5li = 0;
    for (int k = 1; k <= kolejnosc; k++) dlg5li = dlg5li + sumyPotracen[k];
    dlg5ctemp = Math.Min(dlg5li, przekroczenie);
    if (pulap >= dlg5ctemp)
        przekroczenie = 0;
    else
    {
        przekroczenie = dlg5ctemp - pulap;
    }
    // If what would remain after this order's deductions falls below the order's minimum (kwotyMinimalne),
    // the excess grows so the remainder reaches that minimum; the expression reduces to kwotyMinimalne[kolejnosc] -
    // wyplataMiesiaca + dlg5li.
    if (wyplataMiesiaca - dlg5li + przekroczenie < kwotyMinimalne[kolejnosc])
    {
        przekroczenie = przekroczenie + kwotyMinimalne[kolejnosc] - wyplataMiesiaca + dlg5li - przekroczenie;
    }

    // dlgccs is reused as the running total of corrections made for this order.
    dlgccs = 0;
    DataView sortLog = new DataView(dtSkl);
    // The sort is by component code, then list number, so the backward walk corrects the highest
    // codes first.
    sortLog.Sort = "KodSkPl,NrListy";
    // Walks the sorted components from the end, taking from each until the whole excess is
    // covered; each takes at most its own balance value, so the loop may finish with dlgccs still
    // below przekroczenie.
    for (Int32 p = sortLog.Count - 1; p >= 0 && dlgccs < przekroczenie; p--)
    {
        KPWyplatySkladniki skladnik = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(sortLog[p].Row);
        if (dlgccs < przekroczenie)
        {
            // Each correction is the smaller of the row's balance value and the part of the excess
            // not yet covered.
            Decimal kwotaKorekty = Math.Min(skladnik.wartoscBilansowa.Value, przekroczenie - dlgccs);
            // Looks for an existing row for this component on the current list; if there is none,
            // a new row is created, and if there is one, it is reduced.
            KPWyplatySkladniki korektaSkladnika = Infra.KP.Dziedzinowa.KPWyplatySkladniki.DajObiektDlaSkladnika(pOkres, pRejestr, new RokMiesiac(pRokO, pMiesiacO), pNrListy, pNrEwid, skladnik.kodSkPl, "");
            if (korektaSkladnika == null)
            {
                korektaSkladnika = new KPWyplatySkladniki();
                korektaSkladnika.dataCzas = DateTime.Today;

                korektaSkladnika.dniRobAbsencji = 0;
                korektaSkladnika.godzRobAbsencji = 0;
                korektaSkladnika.idPozycjiLP = 0;
                korektaSkladnika.iloscDniPracy = 0;
                korektaSkladnika.indeksK = SzukajXIndeksK(pRokO, pMiesiacO, pNrEwid, pTypUmowy, pNrUmowy);


                korektaSkladnika.kodSkPl = skladnik.kodSkPl;

                korektaSkladnika.kolejnoscObliczania = 0;
                korektaSkladnika.kolejnoscPotracania = kolejnosc;



                // A PLN component gets rate 1; any other currency gets the list's stored rate for
                // that currency.
                symbolWaluty = XInfra.XSlSkPl.DajObiekt(skladnik.kodSkPl).syWaluty;
                if (symbolWaluty == "PLN")
                    korektaSkladnika.kursDoWalutyBilansowej = kursPLN;
                else
                    korektaSkladnika.kursDoWalutyBilansowej = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkres, pRejestr, new RokMiesiac(pRokO, pMiesiacO), pNrListy, symbolWaluty);

                // The rate to the list currency is chosen the same way, using the currency of the
                // target list.
                symbolWaluty = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRokO, pMiesiacO, pNrListy).syWaluty;
                if (symbolWaluty == "PLN")
                    korektaSkladnika.kursDoWalutyLP = kursPLN;
                else
                    korektaSkladnika.kursDoWalutyLP = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkres, pRejestr, new RokMiesiac(pRokO, pMiesiacO), pNrListy, symbolWaluty);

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


                dlgccs = dlgccs + kwotaKorekty;
                // A new row carries the correction as a negative balance value.
                korektaSkladnika.wartoscBilansowa = -kwotaKorekty;


                // The list-currency values are the balance value divided by the rates set above.
                korektaSkladnika.wartoscWalutyLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyLP;

                korektaSkladnika.wartoscLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyBilansowej;

                korektaSkladnika.DopiszAutoLP();
            }
            else
            {
                dlgccs = dlgccs + kwotaKorekty;
                // An existing row is lowered by the correction, and its derived values are
                // recomputed with the rates it already holds.
                korektaSkladnika.wartoscBilansowa = korektaSkladnika.wartoscBilansowa - kwotaKorekty;
                korektaSkladnika.wartoscWalutyLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyLP;
                korektaSkladnika.wartoscLP = korektaSkladnika.wartoscBilansowa / korektaSkladnika.kursDoWalutyBilansowej;
                korektaSkladnika.Modyfikuj();
            }
            // Each correction is logged at stage 30 with its order, component code and amount.
            KPLPRaport_Zapisz(pRejestr, pRokO, pMiesiacO, pNrListy, 30, "Przekroczony limit potrąceń w kolejności=" + kolejnosc.ToString() + ", Korekta " + skladnik.kodSkPl + " o kwotę " , pNrEwid, kwotaKorekty);
            bezKorekt = false;
        }
    }
    // The order's sum is cut by the whole excess, even when the walk covered less, so the next
    // order's free amount is based on the capped total.
    sumyPotracen[kolejnosc] = sumyPotracen[kolejnosc] - przekroczenie;
}
return bezKorekt;
}
}
}
