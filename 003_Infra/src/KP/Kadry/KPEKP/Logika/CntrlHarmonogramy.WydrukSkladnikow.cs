/*
 * Builds a per-pay-component summary of hours for a working-time printout from an array of daily
 * work records. A first pass groups the records by hour code and matches each code against three
 * component dictionaries loaded through `IDaneHarmonogramy`: absence, working-time register and
 * readiness. Absence rows go to the absence list, readiness rows to the readiness list and the
 * other register rows to the work list. A second pass groups records by hour type. It uses the
 * component codes held in each type's `KPTPowEKPLp` link to add shift, night, Sunday/holiday and
 * days-off hours into the same work list, creating entries as needed. Each list is then sorted by
 * code and returned with its running total.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Slowniki.KPTPowEKPLp.Logika;
using Infra.Testy;

namespace Infra.KP.Kadry.KPEKP.Logika
{
   /// <summary>
   /// Kontroler harmonogramów
   /// </summary>
   public partial class CntrlHarmonogramy : ICntrlHarmonogramy
   {
      /// <summary>
      /// Wylicza zestawienia wg składników dla wydruku z ewidencji czasu pracy.
      /// </summary>
      /// <param name="danePracy">Ewidencja czasu pracy.</param>
      /// <returns>Zestawienie wg składników.</returns>
      public KPCzPEwidWydrukZestawienieWgSklanikow WyliczGodzinyPracySkladnikowKPCzpEwidWydruk(KPCzPEwidWydrukDanePracy[] danePracy)
      {
         // Three lists and three totals are built up in step: each record added to a list also
         // adds its hours to that list's total. The totals therefore equal the sums of the listed
         // entries.
         KPCzPEwidWydrukZestawienieWgSklanikow zestawienie = new KPCzPEwidWydrukZestawienieWgSklanikow();
         List<KPCzPEwidWydrukGodzinySkladnika> skladnikiAbs = new List<KPCzPEwidWydrukGodzinySkladnika>();
         List<KPCzPEwidWydrukGodzinySkladnika> skladnikiPrac = new List<KPCzPEwidWydrukGodzinySkladnika>();
         List<KPCzPEwidWydrukGodzinySkladnika> skladnikiGoto = new List<KPCzPEwidWydrukGodzinySkladnika>();
         WymiarCzasuHMS sumaAbs = WymiarCzasuHMS.Zero;
         WymiarCzasuHMS sumaPrac = WymiarCzasuHMS.Zero;
         WymiarCzasuHMS sumaGoto = WymiarCzasuHMS.Zero;
         // Both services come from the IoC container on each call rather than being held as
         // fields, so the method keeps no state between calls.
         ICntrlKPTPowEKPLp cntrlLp = IoC.DajObiekt<ICntrlKPTPowEKPLp>();
         IDaneHarmonogramy daneHarm = IoC.DajObiekt<IDaneHarmonogramy>();

         // skladniki absencji
         SymbolOpis[] so = daneHarm.DajSkladnikiPlac(TypySkladnikowPlac.SlownikA.Absencja);
         // składnik ewidencji czasu pracy
         SymbolOpis[] ewidPrac = daneHarm.DajSkladnikiPlac(TypySkladnikowPlac.SlownikE.EwidCzasuPracy);
         // The readiness dictionary is requested with a type built by hand from the "E"/"E3" pair
         // instead of a predefined `TypySkladnikowPlac` constant.
         TypSkladnikaPlacy ec3 = new TypSkladnikaPlacy("E", "E3");
         // składnik gotowości
         SymbolOpis[] gotSkl = daneHarm.DajSkladnikiPlac(ec3);
         // słownik powiązań EKP i LP
         Dictionary<string, KPTPowEKPLp> lps = new Dictionary<string, KPTPowEKPLp>();
         // The link dictionary is keyed by the enum's code from `DajKod`, the same form that
         // `RodzajGodzin` holds in the records. This lets the second pass look up a group key
         // directly. Only the four hour types NHP, SHP, OHP and OHPP are registered.
         KPTPowEKPLp nhp = cntrlLp.DajKPTPowEKPLp(RodzajGodzinPracyEnum.NHP);
         lps.Add(KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.NHP), nhp);
         KPTPowEKPLp shp = cntrlLp.DajKPTPowEKPLp(RodzajGodzinPracyEnum.SHP);
         lps.Add(KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.SHP), shp);
         KPTPowEKPLp ohp = cntrlLp.DajKPTPowEKPLp(RodzajGodzinPracyEnum.OHP);
         lps.Add(KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.OHP), ohp);
         KPTPowEKPLp ohpp = cntrlLp.DajKPTPowEKPLp(RodzajGodzinPracyEnum.OHPP);
         lps.Add(KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.OHPP), ohpp);

         // Records with a null or empty hour code are left out here. They can still take part in
         // the second pass, which groups on `RodzajGodzin` instead.
         var skladniki =
            from dp in danePracy
            where !string.IsNullOrEmpty(dp.KodGodzin)
            group dp by dp.KodGodzin into grupaDanych
            select new { 
               skladnik = grupaDanych.Key,
               DanePracy = grupaDanych.AsEnumerable()
            };
         // Each distinct hour code is handled once, so a code found on many days gives a single
         // summary entry. A code found in none of the three dictionaries produces no entry and
         // adds nothing to any total.
         foreach (var skladnik in skladniki)
         {
            // absencja
            SymbolOpis symb = so.FirstOrDefault(s => s.Symbol == skladnik.skladnik);
            // The absence dictionary is checked first and the loop continues on a match. A code
            // present in both the absence and register dictionaries is therefore counted only as
            // absence.
            if (symb != null)
            {
               // Only `CzasAbsencji` is summed for absence codes. Each value is converted to
               // `DecimalHM` before summing, and the sum is converted back once. An empty
               // selection sums to 0.
               decimal godzAb = skladnik.DanePracy.Where(dp => dp.CzasAbsencji != null).Sum(
                  dp => WymiarCzasuHMS.FromInfraSqlHM(dp.CzasAbsencji.Value).DecimalHM);
               WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godzAb);

               // utworzenie rekordu godzin składnika
               KPCzPEwidWydrukGodzinySkladnika gs = new KPCzPEwidWydrukGodzinySkladnika()
               { KodSkladnika = symb.Symbol, NazwaSkladnika = symb.Opis, Godziny = hms.InfraSqlHM };
               skladnikiAbs.Add(gs);
               // dodanie godzin do sumy godzin absencji
               sumaAbs += hms;
               // Skipping the register lookup here keeps an absence code from also landing in the
               // work list.
               continue;
            }
            // ewidencja czasu pracy
            symb = ewidPrac.FirstOrDefault(s => s.Symbol == skladnik.skladnik);
            // Inside the register dictionary, a code that also appears in the readiness dictionary
            // is routed to the readiness list. All other register codes go to the work list.
            if (symb != null)
            {
               // sprawdzenie czy to składnik gotowości
               bool jestGotSkl = gotSkl.Any(s => s.Symbol == skladnik.skladnik);
               // sumowanie wszystkich godzin
               if (jestGotSkl)
               {
                  // Readiness entries take their hours only from `GodzGotowosci`;
                  // `DefaultIfEmpty(0)` makes the sum 0 when no row in the group has readiness
                  // hours.
                  decimal godzGot = skladnik.DanePracy.Where(dp => dp.GodzGotowosci != null).Select(
                     dp => WymiarCzasuHMS.FromInfraSqlHM(dp.GodzGotowosci.Value).DecimalHM).DefaultIfEmpty(0).Sum();
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godzGot);

                  // utworzenie rekordu składnika
                  KPCzPEwidWydrukGodzinySkladnika gs = new KPCzPEwidWydrukGodzinySkladnika()
                  { KodSkladnika = symb.Symbol, NazwaSkladnika = symb.Opis, Godziny = hms.InfraSqlHM };
                  skladnikiGoto.Add(gs);
                  // dodanie godzin do sumy godzin gotowości
                  sumaGoto += hms;
               }
               else
               {
                  // dodane zamiast sumowania decymalnego
                  decimal wartSkl = skladnik.DanePracy.Where(dp => dp.GodzPracyHarm != null || dp.GodzPracyNadl != null)
                     .Select(dp => new
                     {
                        dp,
                        godzPracy = WymiarCzasuHMS.FromInfraSqlHM(dp.GodzPracyHarm.GetValueOrDefault(0))
                            + WymiarCzasuHMS.FromInfraSqlHM(dp.GodzPracyNadl.GetValueOrDefault(0))
                     }).Sum(a => a.godzPracy.DecimalHM);
                  // For a work entry, each row's scheduled and overtime hours are first added as
                  // `WymiarCzasuHMS` values, with a missing side counted as 0. Only the per-row
                  // result is then summed as `DecimalHM`. For example, a row with only overtime
                  // still contributes its overtime.
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(wartSkl);

                  // utworzenie rekordu składnika
                  KPCzPEwidWydrukGodzinySkladnika gs = new KPCzPEwidWydrukGodzinySkladnika()
                  { KodSkladnika = symb.Symbol, NazwaSkladnika = symb.Opis, Godziny = hms.InfraSqlHM };
                  skladnikiPrac.Add(gs);
                  // dodanie godzin do sumy godzin pracy
                  sumaPrac += hms;
               }
               // The first pass must run before the second: the second pass looks for existing
               // work entries by code. It adds into an entry made here instead of creating a
               // duplicate with the same code.
               continue;
            }
         }

         // wyliczanie składników podliczeniowych
         var rodzajeGodzin =
            from dp in danePracy
            where dp.RodzajGodzin != KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.OHPP) &&
            (dp.Godz2ZmBezNocy != null || dp.Godz3ZmBezNocy != null || dp.GodzNocne != null || dp.GodzSWiN != null || dp.GodzDniWolne != null)
            group dp by dp.RodzajGodzin into grupaRodzGodz
            select new { RodzajGodzin = grupaRodzGodz.Key, DanePracy = grupaRodzGodz.AsEnumerable() };
         // Records of hour type OHPP are excluded by the query above, even though OHPP has a link
         // entry, as are records with none of the five extra hour fields set. For example, two NHP
         // rows, one with second-shift hours and one with Sunday hours, form one NHP group.
         foreach (var dane in rodzajeGodzin)
         {
            // dostają typy lp dla składnika
            KPTPowEKPLp lp = lps[dane.RodzajGodzin];
            // A type whose link lookup returned null has no component codes, so its extra hours
            // are not added anywhere.
            if (lp == null)
               continue;

            // The same variable is reused for each block. The lambdas in each block read it at the
            // point `FirstOrDefault` runs, which happens before the next assignment.
            string kodSkl;

            // 2ZM
            kodSkl = lp.KodGodz2ZM;
            // An empty component code in the link means that category of hours is not reported for
            // this hour type.
            if (!string.IsNullOrEmpty(kodSkl))
            {
               decimal godz2Zm = dane.DanePracy.Where(dp => dp.Godz2ZmBezNocy != null).Select(dp => new
               {
                  dp,
                  godz2Zm = WymiarCzasuHMS.FromInfraSqlHM(dp.Godz2ZmBezNocy.Value)
               }).Sum(a => a.godz2Zm.DecimalHM);
               // A zero sum creates no entry, so the printout lists no empty components produced
               // by this pass.
               if (godz2Zm > 0)
               {
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godz2Zm);

                  // składnik z sumy
                  KPCzPEwidWydrukGodzinySkladnika gs = skladnikiPrac.FirstOrDefault(gs2 => gs2.KodSkladnika == kodSkl);
                  // When no work entry with this code exists yet, one is created with the symbol
                  // and description from `DajSkladnikPlacSkrot`. It is added to the work list so
                  // that later blocks and later hour-type groups add into it.
                  if (gs == null)
                  {
                     SymbolOpis sko = daneHarm.DajSkladnikPlacSkrot(kodSkl);
                     gs = new KPCzPEwidWydrukGodzinySkladnika();
                     gs.KodSkladnika = sko.Symbol;
                     gs.NazwaSkladnika = sko.Opis;
                     skladnikiPrac.Add(gs);
                  }

                  // dodanie godzin do sumy godzin pracy
                  gs.Godziny = (WymiarCzasuHMS.FromInfraSqlHM(gs.Godziny) + hms).InfraSqlHM;
                  sumaPrac += hms;
               }
            }

            // 3ZM
            kodSkl = lp.KodGodz3Zm;
            if (!string.IsNullOrEmpty(kodSkl))
            {
               decimal godz3Zm = dane.DanePracy.Where(dp => dp.Godz3ZmBezNocy != null).Select(dp => new
               {
                  dp,
                  godz3Zm = WymiarCzasuHMS.FromInfraSqlHM(dp.Godz3ZmBezNocy.Value)
               }).Sum(a => a.godz3Zm.DecimalHM);
               if (godz3Zm > 0)
               {
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godz3Zm);

                  // składnik z sumy
                  KPCzPEwidWydrukGodzinySkladnika gs = skladnikiPrac.FirstOrDefault(gs2 => gs2.KodSkladnika == kodSkl);
                  if (gs == null)
                  {
                     SymbolOpis sko = daneHarm.DajSkladnikPlacSkrot(kodSkl);
                     gs = new KPCzPEwidWydrukGodzinySkladnika();
                     gs.KodSkladnika = sko.Symbol;
                     gs.NazwaSkladnika = sko.Opis;
                     skladnikiPrac.Add(gs);
                  }

                  // dodanie godzin do sumy godzin pracy
                  gs.Godziny = (WymiarCzasuHMS.FromInfraSqlHM(gs.Godziny) + hms).InfraSqlHM;
                  sumaPrac += hms;
               }
            }

            // 3ZM
            kodSkl = lp.KodGodz3Zm;
            if (!string.IsNullOrEmpty(kodSkl))
            {
               decimal godzNoc = dane.DanePracy.Where(dp => dp.GodzNocne != null).Select(dp => new
               {
                  dp,
                  godzNoc = WymiarCzasuHMS.FromInfraSqlHM(dp.GodzNocne.Value)
               }).Sum(a => a.godzNoc.DecimalHM);
               if (godzNoc > 0)
               {
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godzNoc);

                  // składnik z sumy
                  KPCzPEwidWydrukGodzinySkladnika gs = skladnikiPrac.FirstOrDefault(gs2 => gs2.KodSkladnika == kodSkl);
                  if (gs == null)
                  {
                     SymbolOpis sko = daneHarm.DajSkladnikPlacSkrot(kodSkl);
                     gs = new KPCzPEwidWydrukGodzinySkladnika();
                     gs.KodSkladnika = sko.Symbol;
                     gs.NazwaSkladnika = sko.Opis;
                     skladnikiPrac.Add(gs);
                  }

                  // dodanie godzin do sumy godzin pracy
                  gs.Godziny = (WymiarCzasuHMS.FromInfraSqlHM(gs.Godziny) + hms).InfraSqlHM;
                  sumaPrac += hms;
               }
            }

            // sin
            kodSkl = lp.KodGodzSIN;
            // Sunday/holiday hours follow the same pattern as the blocks above, under the link's
            // `KodGodzSIN` code.
            if (!string.IsNullOrEmpty(kodSkl))
            {
               var godzSWiN = dane.DanePracy.Where(dp => dp.GodzSWiN != null).Select(dp => new
               {
                  dp,
                  godzSWiN = WymiarCzasuHMS.FromInfraSqlHM(dp.GodzSWiN.Value)
               });
               // Unlike the other blocks, the projection is kept in a variable and summed in a
               // separate statement. The result is the same `DecimalHM` sum.
               decimal godz = godzSWiN.Sum(a => a.godzSWiN.DecimalHM);
               if (godz > 0)
               {
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godz);

                  // składnik z sumy
                  KPCzPEwidWydrukGodzinySkladnika gs = skladnikiPrac.FirstOrDefault(gs2 => gs2.KodSkladnika == kodSkl);
                  if (gs == null)
                  {
                     SymbolOpis sko = daneHarm.DajSkladnikPlacSkrot(kodSkl);
                     gs = new KPCzPEwidWydrukGodzinySkladnika();
                     gs.KodSkladnika = sko.Symbol;
                     gs.NazwaSkladnika = sko.Opis;
                     skladnikiPrac.Add(gs);
                  }

                  // dodanie godzin do sumy godzin pracy
                  gs.Godziny = (WymiarCzasuHMS.FromInfraSqlHM(gs.Godziny) + hms).InfraSqlHM;
                  sumaPrac += hms;
               }
            }

            // kodGodzWolne
            kodSkl = lp.KodGodzWolne;
            // Days-off hours come from `GodzDniWolne` and are added under the link's
            // `KodGodzWolne` code in the same way.
            if (!string.IsNullOrEmpty(kodSkl))
            {
               decimal godzWolne = dane.DanePracy.Where(dp => dp.GodzDniWolne != null).Select(dp => new
               {
                  dp,
                  godzWolne = WymiarCzasuHMS.FromInfraSqlHM(dp.GodzDniWolne.Value)
               }).Sum(a => a.godzWolne.DecimalHM);
               if (godzWolne > 0)
               {
                  WymiarCzasuHMS hms = WymiarCzasuHMS.FromDecimalHM(godzWolne);

                  // składnik z sumy
                  KPCzPEwidWydrukGodzinySkladnika gs = skladnikiPrac.FirstOrDefault(gs2 => gs2.KodSkladnika == kodSkl);
                  if (gs == null)
                  {
                     SymbolOpis sko = daneHarm.DajSkladnikPlacSkrot(kodSkl);
                     gs = new KPCzPEwidWydrukGodzinySkladnika();
                     gs.KodSkladnika = sko.Symbol;
                     gs.NazwaSkladnika = sko.Opis;
                     skladnikiPrac.Add(gs);
                  }

                  // dodanie godzin do sumy godzin pracy
                  gs.Godziny = (WymiarCzasuHMS.FromInfraSqlHM(gs.Godziny) + hms).InfraSqlHM;
                  sumaPrac += hms;
               }
            }
         }

         // Each list is sorted by component code only at the end. Entries added during the second
         // pass therefore appear in code order, not in the order they were created.
         zestawienie.SkladnikiAbsencji = skladnikiAbs.OrderBy(s => s.KodSkladnika).ToArray();
         zestawienie.SumaGodzinAbsencji = sumaAbs.InfraSqlHM;
         zestawienie.SkladnikiPracy = skladnikiPrac.OrderBy(s => s.KodSkladnika).ToArray();
         zestawienie.SumaGodzinPracy = sumaPrac.InfraSqlHM;
         zestawienie.SkladnikiGotowosci = skladnikiGoto.OrderBy(s => s.KodSkladnika).ToArray();
         zestawienie.SumaGodzinGotowosci = sumaGoto.InfraSqlHM;

         // The summary is a new object on every call and holds arrays copied out of the local
         // lists.
         return zestawienie;
      }
   }
}
