// Wybory warunków wydruku list płac (WydrukListyPlacWarunki, FrmWydrukWarunki, wydruki pasków,
// list kasowych i pokwitowaniowych). Brakowały w częściach; wartości z wywołań.
namespace Infra.KP.ListaPlac.Wydruki
{
    /// <summary>Rodzaj wydruku: jednej listy, list skumulowanych albo pasków zbiorczo za miesiąc.</summary>
    public enum RodzajWydrukuEnum
    {
        Pojedyncza,
        PojedynczaZbiorcza,
        PojedynczaKasowa,
        PojedynczaPokwitowaniowa,
        SkumulowanaPaski,
        SkumulowanaKasowa,
        SkumulowanaPokwitowaniowa,
        ZbiorczoMiesiacPaski,
        /// <summary>Paski jednej listy: ten sam rodzaj co Pojedyncza (pod tą nazwą ustawiają go warunki wydruku i pasek osoby,
        /// pod nazwą Pojedyncza czytają go wydruki pasków i dane wydruku).</summary>
        PojedynczaPaski = Pojedyncza,
    }

    /// <summary>Dodatkowy podział osób na wydruku.</summary>
    public enum DodatkoweKryteriumPodzialuEnum
    {
        _bez,
        Alfabetycznie,
        WgStrukturyOrg,
        WgGrupZatrudnienia,
        WgStanowiskKosztow,
    }

    /// <summary>Miesiąc, wg którego sumuje się listy: obrachunkowy albo wypłaty.</summary>
    public enum OkresSumowaniaJakoEnum
    {
        MiesiacObrachunkowy,
        MiesiacWyplaty,
    }

    /// <summary>Sposób wypłaty osób ujętych na wydruku.</summary>
    public enum SposobWyplatyEnum
    {
        Dowolny,
        Wszystkie,
        Gotowka,
        Przelew,
        Oba,
    }
}
