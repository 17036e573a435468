// Identyfikator listy płac (okres, rejestr, rok i miesiąc obrachunku, numer listy) - wybór list
// do wydruków i sprawdzanie uprawnień operatora do listy (CntrlListaPlac.CzyOperatorUprawnionyDoListy).
// Brakował w częściach; członkowie z wywołań.
using System;
using Infra.KP.Dziedzinowa;
using Infra.Typy;

namespace Infra.KP.ListaPlac.Rejestr
{
    public class ListaPlacId
    {
        public int OkresO { get; set; }
        public char RejestrLP { get; set; }
        public int RokObrach { get; set; }
        public int McObrach { get; set; }
        public int NrListy { get; set; }

        public ListaPlacId() { }

        /// <summary>Identyfikator listy płac rejestru.</summary>
        public ListaPlacId(KPWyplatyRejestr lista)
        {
            OkresO = lista.okresO.Value;
            RejestrLP = lista.rejestrLP.Value;
            RokObrach = lista.rokObrach.Value;
            McObrach = lista.mcObrach.Value;
            NrListy = lista.nrListy.Value;
        }

        /// <summary>Rok i miesiąc obrachunku listy.</summary>
        public RokMiesiac RokMcObrach { get { return new RokMiesiac(RokObrach, McObrach); } }

        /// <summary>Numer listy jak w rejestrze: rejestr/rok/miesiąc/numer (np. P/2024/03/0007).</summary>
        public override string ToString()
        {
            return string.Format("{0}/{1:0000}/{2:00}/{3:0000}", char.ToUpper(RejestrLP), RokObrach, McObrach, NrListy);
        }
    }
}
