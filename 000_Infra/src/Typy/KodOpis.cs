// Framework type (missing from the given parts): a code with its description, as listed in
// combo boxes (DisplayMember "Opis", ValueMember "Kod") and sorted/searched by code.
using System;

namespace Infra.Typy
{
    /// <summary>
    /// Para: kod i jego opis. Porównanie (sortowanie, wyszukiwanie binarne) wg kodu.
    /// </summary>
    [Serializable]
    public class KodOpis : IComparable<KodOpis>, IComparable
    {
        /// <summary>Pusta para (kod i opis do ustawienia).</summary>
        public KodOpis()
        {
        }

        /// <summary>Para kod - opis.</summary>
        public KodOpis(string kod, string opis)
        {
            Kod = kod;
            Opis = opis;
        }

        /// <summary>Kod.</summary>
        public string Kod { get; set; }

        /// <summary>Opis kodu.</summary>
        public string Opis { get; set; }

        /// <summary>Porządek wg kodu (porównanie tekstów jak string.Compare).</summary>
        public int CompareTo(KodOpis other)
        {
            if (other == null)
                return 1;
            return string.Compare(Kod, other.Kod);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as KodOpis);
        }

        /// <summary>Postać "kod - opis" (sam kod, gdy opisu brak).</summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Opis) ? Kod : Kod + " - " + Opis;
        }
    }
}
