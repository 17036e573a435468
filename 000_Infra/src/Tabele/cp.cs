// Para wartości klucza dwukolumnowego (Infra.Tabele.cp): brakowała w częściach; członkowie z wywołania
// (KPSlMPracy.JakoDomyslny: klucz miejsca pracy lub znacznika - IdRodzica, IdMPracy). Pary o równych wartościach
// są równe, więc Union zbioru par pomija powtórzenia.
using System.Collections.Generic;

namespace Infra.Tabele
{
    /// <summary>Para wartości klucza (rodzic, element).</summary>
    public class cp<T1, T2>
    {
        public cp(T1 idRodzica, T2 idMPracy)
        {
            IdRodzica = idRodzica;
            IdMPracy = idMPracy;
        }

        public T1 IdRodzica { get; private set; }
        public T2 IdMPracy { get; private set; }

        public override bool Equals(object obj)
        {
            cp<T1, T2> p = obj as cp<T1, T2>;
            return p != null && EqualityComparer<T1>.Default.Equals(IdRodzica, p.IdRodzica) && EqualityComparer<T2>.Default.Equals(IdMPracy, p.IdMPracy);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T1>.Default.GetHashCode(IdRodzica) * 397 ^ EqualityComparer<T2>.Default.GetHashCode(IdMPracy);
        }
    }
}
