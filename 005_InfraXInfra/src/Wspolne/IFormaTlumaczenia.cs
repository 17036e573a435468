// IFormaTlumaczenia: a translation editor embedded as a tab of a translation window (the employment-report
// translation window FrmTlumaczRaportyOZatrudnionych reads the language chosen on the tab that raised the
// change). Missing from the first commit; written from that caller. Implemented by the tabs FrmTlumaczTeksty,
// FrmTlumaczTytuly, FrmTlumaczKolumny and FrmTlumaczPytania, which the window creates.
namespace Infra.XInfra.Wspolne
{
    /// <summary>Okno (zakładka) tłumaczenia tekstów na wybrany język.</summary>
    public interface IFormaTlumaczenia
    {
        /// <summary>Symbol języka tłumaczenia wybranego w oknie.</summary>
        string Jezyk { get; }
    }
}
