// Stand-in for the Sodir XML classes of the PFRON e-reporting system (the INF-D-P information and the
// subsidy application WnD, schema versions 8 and 9), which no registry serves: the classes that the
// PFRON export (003 KP/PFRON/EksportSodir/InfDP_8|9) builds and that Infra.Xml.XmlCreator serialises
// to XML, with only the members the callers set, and XSD, the marker type whose assembly would hold the
// schemas infdp8.xsd / infdp9.xsd (not here: validation against them reports the missing schema).
using System;
using System.Xml.Serialization;

namespace Infra.KP.XSDSchematy.PFRON.Sodir
{
    /// <summary>Znacznik zasobów schematów infdp8.xsd i infdp9.xsd.</summary>
    public static class XSD
    {
    }

    /// <summary>Wniosek (dokument wysyłany do systemu): pytanie z parametrami i treścią dokumentu.</summary>
    [XmlRoot("wniosek")]
    public class wniosek
    {
        public string idWnioskuGlownego { get; set; }
        public pytanie pytanie { get; set; }
    }

    public class pytanie
    {
        public string kanal { get; set; }
        public string login { get; set; }
        public string bilet { get; set; }
        public Parametry parametry { get; set; }
    }

    public class Parametry
    {
        public Dokument dokument { get; set; }
    }

    public class Dokument
    {
        public string czyOdrzucic { get; set; }
        public string czyZmienicStan { get; set; }
        public string idStanu { get; set; }
        public string idTypu { get; set; }
        public string wersjaTypu { get; set; }
        public string okresSprawozdawczy { get; set; }
        public string sposobWymiany { get; set; }
        public string idPracodawcy { get; set; }
        public string idOddzialu { get; set; }
        public string idDokumentuTemp { get; set; }
        public string idDokumentuGlownegoTemp { get; set; }
        public Podpisy podpisy { get; set; }
        public Tresc tresc { get; set; }
    }

    public class Podpisy
    {
        public Podpis podpis { get; set; }
    }

    public class Podpis
    {
        public string podpis { get; set; }
    }

    /// <summary>Treść informacji: dane informacji i metryka pracownika.</summary>
    public class Tresc
    {
        public DaneInformacji daneInformacji { get; set; }
        public MetrykaPracownika metrykaPracownika { get; set; }
    }

    public class DaneInformacji
    {
        public string nrKolejny { get; set; }
        public string nrPfron { get; set; }
        public string okresSprawozdawczy { get; set; }
        public string rodzajInformacji { get; set; }
        public string okresSprawozdawczyWynagrodzenie { get; set; }
    }

    public class MetrykaPracownika
    {
        public DaneEwidencyjnePracownika daneEwidencyjne { get; set; }
        public MetrykaPracownikaAdresPracownika adresPracownika { get; set; }
        public InfNiepelnospr infNiepelnospr { get; set; }
        public PomocPubliczna pomocPubliczna { get; set; }
        public Zatrudnienie zatrudnienie { get; set; }
    }

    public class DaneEwidencyjnePracownika
    {
        public string imie1 { get; set; }
        public string imie2 { get; set; }
        public string nazwisko { get; set; }
        public string nip { get; set; }
        public string nrDowodu { get; set; }
        public string pesel { get; set; }
    }

    public class MetrykaPracownikaAdresPracownika
    {
        public AdresPracownika adres { get; set; }
    }

    public class AdresPracownika
    {
        public string wojewodztwo { get; set; }
        public string powiat { get; set; }
        public string gmina { get; set; }
        public string miejscowosc { get; set; }
        public string ulica { get; set; }
        public string nrDomu { get; set; }
        public string nrLokalu { get; set; }
        public string kodPocztowy { get; set; }
        public string poczta { get; set; }
    }

    /// <summary>Wymiar czasu pracy wg stopnia niepełnosprawności (chron/norm, S - schorzenia szczególne, Emeryt).</summary>
    public class InfNiepelnospr
    {
        public string chronLekki { get; set; }
        public string chronUmiarkowany { get; set; }
        public string chronZnaczny { get; set; }
        public string chronSLekki { get; set; }
        public string chronSUmiarkowany { get; set; }
        public string chronSZnaczny { get; set; }
        public string chronLekkiEmeryt { get; set; }
        public string chronUmiarkowanyEmeryt { get; set; }
        public string chronZnacznyEmeryt { get; set; }
        public string chronSLekkiEmeryt { get; set; }
        public string chronSUmiarkowanyEmeryt { get; set; }
        public string chronSZnacznyEmeryt { get; set; }
        public string normLekki { get; set; }
        public string normUmiarkowany { get; set; }
        public string normZnaczny { get; set; }
        public string normSLekki { get; set; }
        public string normSUmiarkowany { get; set; }
        public string normSZnaczny { get; set; }
        public string normLekkiEmeryt { get; set; }
        public string normUmiarkowanyEmeryt { get; set; }
        public string normZnacznyEmeryt { get; set; }
        public string normSLekkiEmeryt { get; set; }
        public string normSUmiarkowanyEmeryt { get; set; }
        public string normSZnacznyEmeryt { get; set; }
    }

    public class PomocPubliczna
    {
        public string kwota { get; set; }
    }

    public class Zatrudnienie
    {
        [XmlElement(DataType = "date")]
        public DateTime okresZatrOdDnia { get; set; }
        public string stanowiPomocPubliczna { get; set; }
        public string pracWykDzG { get; set; }
        public string efektZachety { get; set; }
        public string wynMinimalne { get; set; }
        public string kwUstalona { get; set; }
        public string kosztyPlacy { get; set; }
        public string pomniejszenia { get; set; }
        public string limitKosztowPlacy { get; set; }
        public string kwDofWyplata { get; set; }
    }
}
