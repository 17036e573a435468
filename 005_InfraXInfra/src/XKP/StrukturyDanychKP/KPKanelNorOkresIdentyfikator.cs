namespace Infra.XInfra.XKP.StrukturyDanychKP
{
    /// <summary>
    /// Klucz okresu normy kalendarza (KPKalenNorOkres: NrKal, Rok, OkresNormy).
    /// </summary>
    public class KPKanelNorOkresIdentyfikator
    {
        public short NrKal { get; set; }
        public short Rok { get; set; }
        public short OkresNormy { get; set; }
    }
}
