/*
 * Computes, for one seniority record and a reference date, the rounded seniority and the dimension
 * that applies to it. It also finds the lower and upper thresholds of the current table band and
 * the dates they fall on. The constructor does all the work through KPUPStaz.LICZSTAZ and
 * KPUPStaz.LICZWYMIARST and stores the results in public fields.
 */
using System;
using System.Data.SqlClient;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;



namespace Infra.KP.Kadry.KPDOKPRAC
{
    public class ROBDANESTAZ
    {
        public int rodzStazu;
        public decimal robStaz;
        public int robNrTStaz;
        public decimal robWymiarS;

        public decimal robStazNast;
        public decimal robStazPop;
        public DateTime robDataZm;
        public DateTime robDataOstZm;
        public decimal robWymiarNast;

        /// <summary>
        /// dataUpr must have a value, because .Value throws InvalidOperationException on null.
        /// </summary>
        public ROBDANESTAZ(KPUPStaz staz, DateTime? dataUpr)
        {
            // robStaz feeds the band lookup below, so it must be set before LICZWYMIARST is
            // called.
            var robzaokraglonystaz = KPUPStaz.LICZSTAZ(staz, dataUpr.Value);
            robStaz = robzaokraglonystaz;
            robNrTStaz = staz.nrTablicySt;
            rodzStazu = staz.rodzStazu;
            
            var stazT = KPUPStaz.LICZWYMIARST(staz, robStaz);
            robWymiarS = stazT.wymiar;
            robStazNast = stazT.stazMax;
            robStazPop = stazT.stazMin;

            // Each band threshold goes through WymiarCzasuLMD to split it into years and months,
            // which are added to dataCiagl; the same instance is reused for both thresholds.
            var widokWymiaru = new WymiarCzasuLMD();
            widokWymiaru.WymiarLM = stazT.stazMax;
            robDataZm = staz.dataCiagl.AddYears(widokWymiaru.Lata).AddMonths(widokWymiaru.Miesiace);
            widokWymiaru.WymiarLM = stazT.stazMin;
            robDataOstZm = staz.dataCiagl.AddYears(widokWymiaru.Lata).AddMonths(widokWymiaru.Miesiace);

            // The dimension for the next threshold is looked up separately; if that lookup throws,
            // the current dimension is kept instead.
            try
            {
                var stazTNast = KPUPStaz.LICZWYMIARST(staz, robStazNast);
                robWymiarNast = stazTNast.wymiar;
            }
            catch
            {
                robWymiarNast = robWymiarS;
            }
        }
    }
}
