// Zapamiętany zestaw warunków zatrudnienia aneksu (KPZATR_ANEKS_DATA: "Zapamiętaj zestaw" / "Powtórz zestaw"),
// trzymany przez kontroler zatrudnienia (CtrlKPZATR.WarZatrud_KPZATRANEKS). Brakował w częściach; pola z wywołań.
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class WarZatrudKPZATRANEKS
    {
        /// <summary>Czy zestaw został zapamiętany (ustawiane na końcu zapamiętania).</summary>
        public bool DaneReady = false;
        public short Kalendarz;
        public string Komorka = "";
        public string MiejscePracy = "";
        public string MiejsceWypl = "";
        public string StanowPr = "";
        public string SystemWynagr = "";
        public WymiarEtatu WymEtatu;
        public string Zaklad = "";
    }
}
