// Dane pomocnicze harmonogramów i absencji: dzień harmonogramu wyliczony z kalendarza
// (DaneHarmZKalen), okres rozliczeniowy z wymiarem (DaneOkresuR), identyfikator absencji.
// Brakowały w częściach; pola z wywołań (CntrlHarmonogramy, CntrlHarmonogramy.EwidencjaZamkniecie, CntrlAbsencje,
// CntrlFrmHarCzP, RptWariantZbiorczy, RptBilansGodzNadl).
using System;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP.Model
{
    /// <summary>Dzień harmonogramu umowy wyliczony z kalendarza czasu pracy i absencji.</summary>
    public class DaneHarmZKalen
    {
        public decimal GodzNom { get; set; }
        public DateTime? GRoz1Zm { get; set; }
        public decimal IlGodzPrzerw { get; set; }
        public int? NrAbsencji { get; set; }
        public decimal GodzAbsencji { get; set; }
        public int NrKalendarza { get; set; }
        public int OkresR { get; set; }
        public string RodzajDnia { get; set; }
    }

    /// <summary>Okres rozliczeniowy (R) kalendarza z wymiarem czasu pracy.</summary>
    public class DaneOkresuR
    {
        public int OkresR { get; set; }
        public int Rok { get; set; }
        public PrzedzialCzasu OkresCzasu { get; set; }
        public int IleDniOkresR { get; set; }
        public int IleTygodniOkresR { get; set; }
        public WymiarCzasuHMS WymiarOkresR { get; set; }
        public WymiarCzasuHMS WymiarReszty { get; set; }
    }

    /// <summary>Identyfikator absencji: osoba, typ umowy, numer absencji.</summary>
    public class AbsencjaIdentyfikator
    {
        public int NrEwid { get; set; }
        public TypUmowyEnum TypUmowy { get; set; }
        public int NrAbsencji { get; set; }
    }
}
