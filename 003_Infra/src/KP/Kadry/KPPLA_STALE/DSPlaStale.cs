// Typed DataSet DSPlaStale (DSPlaStale.xsd): dopisanie wiersza tabeli wyboru kategorii bez kolumny wyrażenia
// ExprPrezentacja (xsd podaje ją w AddKPLimityWyborRow; wywołujący - CntrlKPPla, FrmPlaPodatkiEdycja - jej nie podają).
namespace Infra.KP.Kadry.KPPLA_STALE
{
    public partial class DSPlaStale
    {
        public partial class KPLimityWyborDataTable
        {
            public KPLimityWyborRow AddKPLimityWyborRow(short NrTablicyKP, System.DateTime DataZmiany, short Lp, bool CzyPrzedzial, string Kateg, decimal Stopa,
                decimal Min, decimal Max, decimal StalaKorektaWyniku, string Oper, System.DateTime DataCzas)
            {
                KPLimityWyborRow r = NewKPLimityWyborRow();
                r.NrTablicyKP = NrTablicyKP;
                r.DataZmiany = DataZmiany;
                r.Lp = Lp;
                r.CzyPrzedzial = CzyPrzedzial;
                r.Kateg = Kateg;
                r.Stopa = Stopa;
                r.Min = Min;
                r.Max = Max;
                r.StalaKorektaWyniku = StalaKorektaWyniku;
                r.Oper = Oper;
                r.DataCzas = DataCzas;
                Rows.Add(r);
                return r;
            }
        }
    }
}
