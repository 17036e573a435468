// Okres, za który sumuje się statystyki zatrudnienia (stan dnia, stan średni miesiąca, stany
// punktowe z wielu dni). Brakowało w częściach; wartości z wywołań FrmWarunkiPrezentacji.
namespace Infra.KP.Statystyki.KlasyUlotne
{
    public enum OkresSumowaniaEnum { Dzienne, Miesieczne, Punktowe }
}
