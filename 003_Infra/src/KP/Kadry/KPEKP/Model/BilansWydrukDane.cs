// Dane wydruków bilansu czasu pracy (BilCzPWydruk*) i bilansu godzin nadliczbowych za wolne
// (BilGodzNadlWydruk*): sumy okresu rozliczeniowego w miesiącu, grupowane wg komórki i osoby.
// Brakowały w częściach; pola z wywołań (CntrlHarmonogramy.WydrukBilansu, .WydrukNadgodzin, .WarunkiSzczegolne, RptWariantZbiorczy, RptBilansGodzNadl).
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP.Model
{
    /// <summary>Sumy bilansu czasu pracy miesiąca i okresu rozliczeniowego.</summary>
    public class BilCzPWydrukDane
    {
        public RokMiesiac RokMiesiac { get; set; }
        public int OkresR { get; set; }
        public PrzedzialCzasu OkresPracy { get; set; }
        public WymiarCzasuHMS GodzNomPrac { get; set; }
        public WymiarCzasuHMS GodzPrzepracOgolem { get; set; }
        public WymiarCzasuHMS GodzPrzepracNadlPlatne { get; set; }
        public WymiarCzasuHMS GodzAbsenc { get; set; }
        public WymiarCzasuHMS GodzNieuspr { get; set; }
        public WymiarCzasuHMS BilansOkresu { get; set; }
        public WymiarCzasuHMS BilansNormyTyg { get; set; }
        public WymiarCzasuHMS GodzNadlWnZak { get; set; }
        // Wartości w postaci godziny.minuty do pól wydruków.
        public decimal GodzNomPracHM { get { return GodzNomPrac.InfraSqlHM; } }
        public decimal GodzPrzepracOgolemHM { get { return GodzPrzepracOgolem.InfraSqlHM; } }
        public decimal GodzPrzepracNadlPlatneHM { get { return GodzPrzepracNadlPlatne.InfraSqlHM; } }
        public decimal GodzAbsencHM { get { return GodzAbsenc.InfraSqlHM; } }
        public decimal BilansOkresuHM { get { return BilansOkresu.InfraSqlHM; } }
        public decimal BilansNormyTygHM { get { return BilansNormyTyg.InfraSqlHM; } }
        public decimal GodzNadlWnZakHM { get { return GodzNadlWnZak.InfraSqlHM; } }
    }

    /// <summary>Bilans czasu pracy osoby wg miesięcy.</summary>
    public class BilCzPWydrukPracDane
    {
        public int NrEwid { get; set; }
        public string NazwiskoImie { get; set; }
        public BilCzPWydrukDane[] DaneDlaPracownika { get; set; }
    }

    /// <summary>Bilans czasu pracy komórki wg miesięcy.</summary>
    public class BilCzPWydrukKomorkaDane
    {
        public SymbolOpis Komorka { get; set; }
        public BilCzPWydrukDane[] DaneWKomorce { get; set; }
    }

    /// <summary>Bilans czasu pracy osób komórki.</summary>
    public class BilCzPWydrukKomorkaPracDane
    {
        public SymbolOpis Komorka { get; set; }
        public BilCzPWydrukPracDane[] DanePracWKomorce { get; set; }
    }

    /// <summary>Sumy godzin nadliczbowych za wolne w miesiącu i okresie rozliczeniowym (osoby, gdy NrEwid podany).</summary>
    public class BilGodzNadlWydrukDane
    {
        public RokMiesiac RokMiesiac { get; set; }
        public int OkresR { get; set; }
        public string OkresRStatus { get; set; }
        public int NrEwid { get; set; }
        public string NazwiskoImie { get; set; }
        public WymiarCzasuHMS GodzNadlZaWolneWnPrac { get; set; }
        public WymiarCzasuHMS GodzNadlZaWolneWnZak { get; set; }
        public WymiarCzasuHMS GodzWolneZaNadl { get; set; }
        public WymiarCzasuHMS Bilans { get; set; }
        // Wartości w postaci godziny.minuty do pól wydruków.
        public decimal GodzNadlZaWolneWnPracHM { get { return GodzNadlZaWolneWnPrac.InfraSqlHM; } }
        public decimal GodzNadlZaWolneWnZakHM { get { return GodzNadlZaWolneWnZak.InfraSqlHM; } }
        public decimal GodzWolneZaNadlHM { get { return GodzWolneZaNadl.InfraSqlHM; } }
        public decimal BilansHM { get { return Bilans.InfraSqlHM; } }
    }

    /// <summary>Godziny nadliczbowe za wolne w komórce.</summary>
    public class BilGodzNadlWydrukKomorkaDane
    {
        public SymbolOpis Komorka { get; set; }
        public BilGodzNadlWydrukDane[] DaneWKomorce { get; set; }
    }
}
