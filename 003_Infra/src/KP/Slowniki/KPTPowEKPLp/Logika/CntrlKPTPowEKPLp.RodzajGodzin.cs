// Część kontrolera CntrlKPTPowEKPLp dająca powiązanie dla rodzaju godzin podanego wyliczeniem
// (ICntrlKPTPowEKPLp); klucz tablicy to kod rodzaju godzin, jak w ewidencji czasu pracy.
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki.KPTPowEKPLp.Logika
{
    public partial class CntrlKPTPowEKPLp : ICntrlKPTPowEKPLp
    {
        public Dziedzinowa.KPTPowEKPLp DajKPTPowEKPLp(RodzajGodzinPracyEnum rodzajGodzin)
        {
            return DajKPTPowEKPLp(KPEnumRozszerzenia.DajKod(rodzajGodzin));
        }
    }
}
