/*
 * Builds the rows for an overtime-hours balance printout from a KPCzPBilans table in four layouts:
 * overall or split by organisational unit, and in each case either summed over all people or
 * listed per person. Every method runs the same filter chain first. It keeps only rows whose NrKal
 * matches the parameters, optionally narrows them by employment status code and by unit symbol,
 * and drops rows with nothing to show. It then groups the rows by year, month and OkresR and
 * passes each row of a group to SumujDaneBilGodzNadlWydruk together with that group's output
 * record. The filters are deferred LINQ queries, so nothing is evaluated until GroupBy is
 * enumerated in the foreach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.XInfra;
using Infra.XInfra.XKP;
using System.Data;
using Infra.Testy;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Logika;
using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;

namespace Infra.KP.Kadry.KPEKP.Logika
{
  public partial class CntrlHarmonogramy : ICntrlHarmonogramy
  {

    /// <summary>
    /// Returns one record per distinct (Rok, Miesiac, OkresR) across all people who pass the
    /// filters, or an empty array when no row matches.
    /// </summary>
    public BilGodzNadlWydrukDane[] WyliczDaneOBilansieGodzNadlWydrukOgolemStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
    {

      var wynik = new List<BilGodzNadlWydrukDane>();

      var daneFiltrWstepny = from row in dane.Cast<KPCzPBilansRow>()
                             where row.NrKal == parametry.NrKal
                             select row;


      // The status filter compares the row's status code with DajKod() of the chosen enum value,
      // and Wszystkie skips the filter entirely.
      if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod() select d;

      // A null Komorka means every unit is kept, and otherwise rows must match its Symbol exactly.
      if (parametry.Komorka != null)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKHPKomorka == parametry.Komorka.Symbol select d;


      //pomijaj osoby u których żadna z ponizszych wielkosci nie przekracza zera
      //      GodzNadlZaWolneWnPrac != 0
      //           OR GodzNadlZaWolneWnZak != 0
      //           OR GodzNadlZaWolnePrzel != 0
      //           OR GodzWolneZaNadl != 0
      daneFiltrWstepny = from d in daneFiltrWstepny where !(d.GodzNadlZaWolneWnPrac == 0m && d.GodzNadlZaWolneWnZak == 0m && d.GodzNadlZaWolnePrzel == 0m) || d.GodzWolneZaNadl != 0m select d;


      // The anonymous-type key compares by value, so rows with equal year, month and OkresR fall
      // into one group. The filter just above keeps a row when any of the four hour values is
      // non-zero, negatives included, and drops it only when all four are exactly 0.
      var daneFiltr = daneFiltrWstepny.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

      foreach (var grupa in daneFiltr)
      {
        var dane1 = new BilGodzNadlWydrukDane();
        dane1.RokMiesiac = new RokMiesiac()
        {
          Rok = grupa.Key.Rok,
          Miesiac = grupa.Key.Miesiac
        };
        dane1.OkresR = grupa.Key.OkresR;
        // The period is shown as open if even one row in it is not closed. For example, three
        // closed rows and one open row give "Otw.", and only when all rows are closed does it give
        // "Zamkn.".
        dane1.OkresRStatus = grupa.Any(r => !r.Zamkniety) ? "Otw." : "Zamkn.";

        foreach (var d in grupa)
        {
          SumujDaneBilGodzNadlWydruk(dane1, d);
        }

        wynik.Add(dane1);
      }

      // GroupBy keeps groups in the order their keys first appear in the input, and nothing here
      // sorts them, so the print order follows the table's row order.
      return wynik.ToArray();

    }

    /// <summary>
    /// Same filtering as the overall variant, but it produces one block per unit, each holding
    /// per-period records for that unit only.
    /// </summary>
    public BilGodzNadlWydrukKomorkaDane[] WyliczDaneOBilansieGodzNadlWydrukWgKomStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
    {

      var wynik = new List<BilGodzNadlWydrukKomorkaDane>();

      var daneFiltrWstepny = from row in dane.Cast<KPCzPBilansRow>()
                             where row.NrKal == parametry.NrKal
                             select row;


      if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod() select d;

      if (parametry.Komorka != null)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKHPKomorka == parametry.Komorka.Symbol select d;


      //pomijaj osoby u których żadna z ponizszych wielkosci nie przekracza zera
      //      GodzNadlZaWolneWnPrac != 0
      //           OR GodzNadlZaWolneWnZak != 0
      //           OR GodzNadlZaWolnePrzel != 0
      //           OR GodzWolneZaNadl != 0
      daneFiltrWstepny = from d in daneFiltrWstepny where !(d.GodzNadlZaWolneWnPrac == 0m && d.GodzNadlZaWolneWnZak == 0m && d.GodzNadlZaWolnePrzel == 0m) || d.GodzWolneZaNadl != 0m select d;


      // The shared controller is resolved from the container on every call.
      ICntrlKPWspolne cntrlKpW = Testy.IoC.DajObiekt<ICntrlKPWspolne>();


      // Maps unit code to a code/short-name pair. ToDictionary throws if the dictionary returns
      // the same kod twice.
      var komorki = cntrlKpW.DajKomorkiOrganizacyjne(XKPConst.SymbolSlKOrg).ToDictionary(k => k.kod, k => new SymbolOpis(k.kod, k.nazwaSkr));

      var daneFiltr = daneFiltrWstepny.GroupBy(d => d.KPKHPKomorka);

      foreach (var grupaKom in daneFiltr)
      {
        var komorkaDane = new BilGodzNadlWydrukKomorkaDane();
        // The indexer throws KeyNotFoundException when a row's KPKHPKomorka is not among the codes
        // in the dictionary, so every unit present in the data must exist there.
        komorkaDane.Komorka = komorki[grupaKom.Key];

        var wynikDaneWKomorce = new List<BilGodzNadlWydrukDane>();

        var grupaDaty = grupaKom.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

        foreach (var grupa in grupaDaty)
        {
          var dane1 = new BilGodzNadlWydrukDane();
          dane1.RokMiesiac = new RokMiesiac()
          {
            Rok = grupa.Key.Rok,
            Miesiac = grupa.Key.Miesiac
          };
          dane1.OkresR = grupa.Key.OkresR;
          dane1.OkresRStatus = grupa.Any(r => !r.Zamkniety) ? "Otw." : "Zamkn.";

          foreach (var d in grupa)
          {
            SumujDaneBilGodzNadlWydruk(dane1, d);
          }

          wynikDaneWKomorce.Add(dane1);
        }

        komorkaDane.DaneWKomorce = wynikDaneWKomorce.ToArray();

        wynik.Add(komorkaDane);
      }

      return wynik.ToArray();

    }


    /// <summary>
    /// Returns a flat list of per-person, per-period records. Each person's periods come together
    /// in the list because of the nested grouping.
    /// </summary>
    public BilGodzNadlWydrukDane[] WyliczDaneOBilansieGodzNadlWydrukOgolemImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
    {

      var wynik = new List<BilGodzNadlWydrukDane>();

      var daneFiltrWstepny = from row in dane.Cast<KPCzPBilansRow>()
                             where row.NrKal == parametry.NrKal
                             select row;




      if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod() select d;

      if (parametry.Komorka != null)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKHPKomorka == parametry.Komorka.Symbol select d;


      // This is the same non-zero filter as in the other variants: a row stays if any of the three
      // overtime columns or GodzWolneZaNadl is non-zero.
      daneFiltrWstepny = from d in daneFiltrWstepny where !(d.GodzNadlZaWolneWnPrac == 0m && d.GodzNadlZaWolneWnZak == 0m && d.GodzNadlZaWolnePrzel == 0m) || d.GodzWolneZaNadl != 0m select d;


      // NrEwid is part of the key, so two people with identical names but different NrEwid form
      // separate groups. Rows of one NrEwid with differing name spellings would also split.
      var daneFiltr = daneFiltrWstepny.GroupBy(d => new { d.XKOPNazwisko, d.XKOPImie1, d.XKOPImie2, d.NrEwid });

      foreach (var grupaOs in daneFiltr)
      {
        // Trim only strips the outer spaces. An empty second first name leaves a trailing space,
        // which is removed, but an empty first name still leaves a double space inside the text.
        var nazwaOsoby = (grupaOs.Key.XKOPNazwisko + " " + grupaOs.Key.XKOPImie1 + " " + grupaOs.Key.XKOPImie2).Trim();
        var nrEwid = grupaOs.Key.NrEwid;


        var grupaDaty = grupaOs.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

        foreach (var grupa in grupaDaty)
        {
          var dane1 = new BilGodzNadlWydrukDane();
          dane1.RokMiesiac = new RokMiesiac()
          {
            Rok = grupa.Key.Rok,
            Miesiac = grupa.Key.Miesiac
          };
          dane1.OkresR = grupa.Key.OkresR;
          dane1.OkresRStatus = grupa.Any(r => !r.Zamkniety) ? "Otw." : "Zamkn.";
          // The person's identifiers are copied onto every period record, because the flat result
          // array has no other way to tell the people apart.
          dane1.NrEwid = nrEwid;
          dane1.NazwiskoImie = nazwaOsoby;

          foreach (var d in grupa)
          {
            SumujDaneBilGodzNadlWydruk(dane1, d);
          }

          wynik.Add(dane1);
        }
      }

      return wynik.ToArray();

    }

    /// <summary>
    /// Combines both splits: the data is grouped by unit, then by person within the unit, then by
    /// period. The output is one block per unit whose DaneWKomorce holds the person-period records
    /// in that order.
    /// </summary>
    public BilGodzNadlWydrukKomorkaDane[] WyliczDaneOBilansieGodzNadlWydrukWgKomImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
    {

      var wynik = new List<BilGodzNadlWydrukKomorkaDane>();

      var daneFiltrWstepny = from row in dane.Cast<KPCzPBilansRow>()
                             where row.NrKal == parametry.NrKal
                             select row;


      if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod() select d;

      if (parametry.Komorka != null)
        daneFiltrWstepny = from d in daneFiltrWstepny where d.KPKHPKomorka == parametry.Komorka.Symbol select d;


      daneFiltrWstepny = from d in daneFiltrWstepny where !(d.GodzNadlZaWolneWnPrac == 0m && d.GodzNadlZaWolneWnZak == 0m && d.GodzNadlZaWolnePrzel == 0m) || d.GodzWolneZaNadl != 0m select d;


      ICntrlKPWspolne cntrlKpW = Testy.IoC.DajObiekt<ICntrlKPWspolne>();


      var komorki = cntrlKpW.DajKomorkiOrganizacyjne(XKPConst.SymbolSlKOrg).ToDictionary(k => k.kod, k => new SymbolOpis(k.kod, k.nazwaSkr));

      var daneFiltr = daneFiltrWstepny.GroupBy(d => d.KPKHPKomorka);

      foreach (var grupaKom in daneFiltr)
      {
        var komorkaDane = new BilGodzNadlWydrukKomorkaDane();
        // The same dictionary lookup as the statistical unit variant applies here, and it throws
        // for a unit code the dictionary does not contain.
        komorkaDane.Komorka = komorki[grupaKom.Key];

        var wynikDaneWKomorce = new List<BilGodzNadlWydrukDane>();

        //zgrupuj w komórce po osobach
        var grupaOs = grupaKom.GroupBy(d =>
          new
          {
            d.XKOPNazwisko,
            d.XKOPImie1,
            d.XKOPImie2,
            d.NrEwid
          });

        foreach (var grupaOsoby in grupaOs)
        {
          var nazwaOsoby = (grupaOsoby.Key.XKOPNazwisko + " " + grupaOsoby.Key.XKOPImie1 + " " + grupaOsoby.Key.XKOPImie2).Trim();
          var nrEwid = grupaOsoby.Key.NrEwid;

          // Periods are grouped per person inside the unit, so one person's period can appear in
          // two unit blocks if their rows carry different unit symbols.
          var grupaDaty = grupaOsoby.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

          foreach (var grupa in grupaDaty)
          {
            var dane1 = new BilGodzNadlWydrukDane();
            dane1.RokMiesiac = new RokMiesiac()
            {
              Rok = grupa.Key.Rok,
              Miesiac = grupa.Key.Miesiac
            };
            dane1.OkresR = grupa.Key.OkresR;
            dane1.OkresRStatus = grupa.Any(r => !r.Zamkniety) ? "Otw." : "Zamkn.";
            dane1.NrEwid = nrEwid;
            dane1.NazwiskoImie = nazwaOsoby;

            foreach (var d in grupa)
            {
              SumujDaneBilGodzNadlWydruk(dane1, d);
            }

            wynikDaneWKomorce.Add(dane1);
          }


        }

        // The unit's records are materialised only after all its people have been processed, so a
        // block is never added partly filled.
        komorkaDane.DaneWKomorce = wynikDaneWKomorce.ToArray();

        wynik.Add(komorkaDane);
      }

      return wynik.ToArray();

    }
  }


}
