/*
 * Corrects stored tax records of type 'Z' that carry a positive sumaOdliczOdPrzych, so that
 * kosztyUzyskania never exceeds what remains after that deduction; any amount removed is written
 * to kosztyKorekta as a negative number. The 2019 method covers August to December and compares
 * the deduction with przychod, and with przychod less a configured list of components. The 2020
 * method covers the whole year and only clears kosztyUzyskania. Each row becomes a KPPodatki
 * object, is adjusted in place and is passed to Modyfikuj.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.Kadry.KPPLA
{
    internal class KPPodatkiOblicz
    {
        internal static void KPPodatki_Korekta_Koszty_Ulga_PIT0_2019()
        {
            // Component codes fetched once before the loop; their amounts are summed per record in
            // the partial-deduction branch.
            List<Infra.Typy.KodOpis> ListaSkladnikow = (XInfra.XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", "0000004")).ToList();

            System.Data.DataSet dsPodatki = new System.Data.DataSet();
            // Both ends of the range are fixed, so running this again loads the same records.
            KP.Dziedzinowa.KPPodatki.DajWszystkoTypPodatkuOkresOdOkresDo(dsPodatki, 'Z', new DateTime(2019, 8, 1), new DateTime(2019, 12, 31));
            decimal sumaOdliczOdPrzychKK = 0;
            foreach ( System.Data.DataRow dRPodatki in dsPodatki.Tables[0].Rows)
            {
                KP.Dziedzinowa.KPPodatki pod = KP.Dziedzinowa.KPPodatki.DataRow2KPPodatki(dRPodatki);
                // A null deduction counts as zero, so such records are skipped and Modyfikuj is
                // not called for them.
                sumaOdliczOdPrzychKK = pod.sumaOdliczOdPrzych.GetValueOrDefault();
                if (sumaOdliczOdPrzychKK <= 0)
                    continue;

                Infra.Typy.RokMiesiac rm = new Infra.Typy.RokMiesiac((int)pod.rokObrach,(int) pod.mcObrach);
                // When the deduction equals all of przychod, kosztyUzyskania and ulga are cleared,
                // but only when podatekPobrany is null or zero.
                if (sumaOdliczOdPrzychKK == pod.przychod.Value)
                {
                    //Koszty i ulga
                    if (pod.podatekPobrany.GetValueOrDefault() == 0)
                    {
                        // Nullable comparison: a null kosztyUzyskania is not greater than zero and
                        // is left untouched.
                        if (pod.kosztyUzyskania > 0)
                        {
                            pod.kosztyKorekta = -pod.kosztyUzyskania;
                            pod.kosztyUzyskania = 0;
                        }
                        if (pod.ulga > 0)
                            pod.ulga = 0;
                    }
                }
                else
                {
                    string kod = "";
                    decimal skladnikiKosztowe = 0;
                    decimal okrKosztyWyplaty;
                    foreach (Infra.Typy.KodOpis ko in ListaSkladnikow)
                    {
                        kod = ko.Kod;
                        // Accumulates the component sums for this record's nrEwid, rejestrLp and
                        // month across every listed code.
                        skladnikiKosztowe += KP.Dziedzinowa.KPWyplatySkladniki.SumujSkladnikZMcaObrach_SS_MO(pod.nrEwid.Value, pod.rejestrLp.Value, rm, kod, 'B', -1);
                    }

                    // Base for the comparisons below; for example, przychod 6000 and components
                    // 1000 give 5000.
                    okrKosztyWyplaty = pod.przychod.Value - skladnikiKosztowe;
                    if (sumaOdliczOdPrzychKK == okrKosztyWyplaty)
                    {
                        if (pod.kosztyUzyskania > 0)
                        {
                            pod.kosztyKorekta = -pod.kosztyUzyskania;
                            pod.kosztyUzyskania = 0;
                        }
                    }
                    else
                    {
                        // Caps kosztyUzyskania at the base minus the deduction. For example, base
                        // 5000, deduction 4000 and kosztyUzyskania 1500 give a cap of 1000, so
                        // kosztyKorekta = 1000 - 1500 = -500 and kosztyUzyskania = 1000.
                        if (pod.kosztyUzyskania > okrKosztyWyplaty - sumaOdliczOdPrzychKK)
                        {
                            pod.kosztyKorekta = okrKosztyWyplaty - sumaOdliczOdPrzychKK - pod.kosztyUzyskania.Value;
                            pod.kosztyUzyskania = okrKosztyWyplaty - sumaOdliczOdPrzychKK;
                        }
                    }
                }
                // Reached for every record with a positive deduction, even when no field was
                // changed.
                pod.Modyfikuj();
            }

        }

        internal static void KPPodatki_Korekta_Koszty_PIT0_2020()
        {
            List<Infra.Typy.KodOpis> ListaSkladnikow = (XInfra.XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", "0000004")).ToList();

            System.Data.DataSet dsPodatki = new System.Data.DataSet();
            KP.Dziedzinowa.KPPodatki.DajWszystkoTypPodatkuOkresOdOkresDo(dsPodatki, 'Z', new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));
            decimal sumaOdliczOdPrzychKK = 0;
            foreach (System.Data.DataRow dRPodatki in dsPodatki.Tables[0].Rows)
            {
                KP.Dziedzinowa.KPPodatki pod = KP.Dziedzinowa.KPPodatki.DataRow2KPPodatki(dRPodatki);
                sumaOdliczOdPrzychKK = pod.sumaOdliczOdPrzych.GetValueOrDefault();
                if (sumaOdliczOdPrzychKK <= 0)
                    continue;

                // Unlike the 2019 method, a null podatekPobrany does not equal zero here, so those
                // records keep their kosztyUzyskania.
                if ((pod.kosztyUzyskania > 0) && (pod.podatekPobrany == 0))
                {
                    pod.kosztyKorekta = -pod.kosztyUzyskania;
                    pod.kosztyUzyskania = 0;
                }
                pod.Modyfikuj();
            }

        }
    }

}
