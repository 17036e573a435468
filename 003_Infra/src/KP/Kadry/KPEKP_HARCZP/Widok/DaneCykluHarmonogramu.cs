// Dane cyklu harmonogramu z okna FrmHarCzPCykle (CntrlFrmHarCzP.GenerujCykle): okres, w którym cykl się powtarza,
// liczba dni roboczych i wolnych cyklu, godziny pracy dnia roboczego i numery zmian (druga i trzecia - opcjonalne).
// Brakowało w częściach; pola z odczytów kontrolera.
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class DaneCykluHarmonogramu
    {
        public PrzedzialCzasu PrzedzialCzasu { get; set; }
        public int DniRobocze { get; set; }
        public int DniWolne { get; set; }
        public WymiarCzasuHMS WymianGodzinRob { get; set; }
        public int Zmiana1Cyklu { get; set; }
        public int? Zmiana2Cyklu { get; set; }
        public int? Zmiana3Cyklu { get; set; }
    }
}
