using Infra.Formy;
namespace Infra.KP.RaportyPlacowe
{
    /// <summary>
    /// Kolumna przechowująca wartości typu decimal lub tekstowe
    /// </summary>
    public class KolumnaWartosci : KolumnaRaportu
    {
        /// <summary>
        /// Konstruktor ustawiający parametry kolumny i wyrównanie pola zależne od typu kolumny
        /// </summary>
        /// <param name="nazwaKolumny"></param>
        /// <param name="indexWartosci">Indeks pozycji z rejestracjami w zwracanej listach</param>
        /// <param name="typKolumny">Typ kolumny: 'T' - tekst, pozostałe - wartość decimal</param>
        public KolumnaWartosci(string nazwaKolumny, int indexWartosci, char typKolumny)
            : base(nazwaKolumny)
        {
            this.indexWartosci = indexWartosci;
            this.typKolumny = typKolumny;
            // The field text is set directly in WypelnijWartosc for each row, so the field must
            // not be evaluated as a report expression.
            base.poleWartosci.Calculated = false;
            switch (typKolumny)
            {
                // Only 'T' gives a text column; any other character, including lowercase 't', is
                // treated as a decimal column.
                case 'T':
                    Wyrownanie = C1.Win.C1Report.FieldAlignEnum.LeftTop;
                    break;
                default:
                    Wyrownanie = C1.Win.C1Report.FieldAlignEnum.RightBottom;
                    break;
            }
        }
        //indeks tablicy w wierszu z wartościami do pobrania
        private int indexWartosci;
        private char typKolumny;
        /// <summary>
        /// The source must be a WierszWydrukuDane whose Wartosci holds an element at indexWartosci,
        /// otherwise the cast or the indexer throws.
        /// </summary>
        public override void WypelnijWartosc(object zrodloDanych)
        {
            //pobranie elementu rejestracji, który zawiera wszystkie wartości
            WierszWydrukuDane wiersz = (WierszWydrukuDane)zrodloDanych;
            //pobranie wartości z elementu o danym indeksie
            object wartosc = wiersz.Wartosci[indexWartosci];
            //jeżeli null to nie wyświetlamy
            if (wartosc == null)
                base.poleWartosci.Text = "";
            else
                switch (typKolumny)
                {
                    case 'T':
                        base.poleWartosci.Text = wartosc.ToString();
                        break;
                    default:
                        // A non-text column shows a decimal with "0.00" (two places, e.g. 1234.5
                        // becomes "1234.50", the digit separator following the current culture).
                        // In the monthly layout every column is a sum column, while a text or
                        // employment-fraction row holds a string: it is shown as it is.
                        base.poleWartosci.Text = wartosc is decimal ? ((decimal)wartosc).ToString("0.00") : wartosc.ToString();
                        break;
                }
        }
    }
}
