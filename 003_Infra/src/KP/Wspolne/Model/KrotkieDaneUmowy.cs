/*
 * Short contract data used in many places. It offers trimmed display texts, a conversion to
 * UmowaIdentyfikator (through a method or implicitly), equality over every property, and a clone
 * that copies every property.
 */
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP;

namespace Infra.KP.Wspolne.Model
{
    /// <summary>
    /// krótkie dane umowy wykorzystywane w różnych  miejscach
    /// </summary>
    public class KrotkieDaneUmowy : ICloneable
    {
        public char TypUmowy { get; set; }
        public int NrEwid { get; set; }
        public string NrUmowy { get; set; }
        public char PodstDodat { get; set; }
        public string KodUmowy { get; set; }
        public DateTime DataUmowyOd { get; set; }
        public DateTime? DataUmowyDo { get; set; }
        public DateTime? DataZakoncz { get; set; }
        public string KodZakoncz { get; set; }
        public string NazwaUmowy { get; set; }
        public string NazwaZakonczeniaUmowy { get; set; }

        /// <summary>
        /// Pobranie kodu i nazwy umowy, skrócone
        /// </summary>
        public string KodINazwaUmowy
        {
            get
            {
                // Trim drops the joining space when one part is empty or null. Example: "A1" with
                // a null name gives "A1 ", which becomes "A1".
                return (KodUmowy + " " + NazwaUmowy).Trim();
            }
        }

        /// <summary>
        /// Pobranie kodu i nazwy zakończenia umowy, skrócone
        /// </summary>
        public string KodINazwaZakonczenia
        {
            get
            {
                // A null end code gives an empty string even if an end name is set.
                if (KodZakoncz != null)
                {
                    return (KodZakoncz + " " + NazwaZakonczeniaUmowy).Trim();
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Only NrEwid, NrUmowy and TypUmowy go into the id, so two contracts that differ only in
        /// dates or names map to equal ids. The char type is parsed as a one-character string.
        /// </summary>
        public UmowaIdentyfikator DajIdentyfikator()
        {
            UmowaIdentyfikator id = new UmowaIdentyfikator()
            {
                NrEwid = this.NrEwid,
                NrUmowy = this.NrUmowy,
                TypUmowy = KPEnumParser.DajTypUmowy(this.TypUmowy.ToString())
            };
            return id;
        }

        public override bool Equals(object obj)
        {
            KrotkieDaneUmowy czynnik = obj as KrotkieDaneUmowy;
            // Compares all eleven properties. Nullable dates are compared with Nullable.Equals, so
            // two nulls count as equal, and strings are compared by value.
            return czynnik != null &&
                    czynnik.DataUmowyDo.Equals(DataUmowyDo) &&
                   czynnik.DataUmowyOd.Equals(DataUmowyOd) &&
                   czynnik.DataZakoncz.Equals(DataZakoncz) &&
                   czynnik.KodUmowy == KodUmowy &&
                   czynnik.KodZakoncz == KodZakoncz &&
                   czynnik.NazwaUmowy == NazwaUmowy &&
                   czynnik.NazwaZakonczeniaUmowy == NazwaZakonczeniaUmowy &&
                   czynnik.NrEwid == NrEwid &&
                   czynnik.NrUmowy == NrUmowy &&
                   czynnik.PodstDodat == PodstDodat &&
                   czynnik.TypUmowy == TypUmowy;
        }

        /// <summary>
        /// Lets a KrotkieDaneUmowy be passed wherever an UmowaIdentyfikator is expected; null
        /// converts to null instead of throwing.
        /// </summary>
        public static implicit operator UmowaIdentyfikator(KrotkieDaneUmowy dane)
        {
            UmowaIdentyfikator id;
            if (dane == null)
            {
                id = null;
            }
            else
            {
                id = dane.DajIdentyfikator();
            }
            return id;
        }

        public object Clone()
        {
            // Copies every one of the eleven properties into a new instance.
            KrotkieDaneUmowy dane = new KrotkieDaneUmowy()
            {
                NrEwid = this.NrEwid,
                DataUmowyDo = this.DataUmowyDo,
                DataUmowyOd = this.DataUmowyOd,
                DataZakoncz = this.DataZakoncz,
                KodUmowy = this.KodUmowy,
                KodZakoncz = this.KodZakoncz,
                NazwaUmowy = this.NazwaUmowy,
                NazwaZakonczeniaUmowy = this.NazwaZakonczeniaUmowy,
                NrUmowy = this.NrUmowy,
                PodstDodat = this.PodstDodat,
                TypUmowy = this.TypUmowy
            };

            return dane;
        }
    }
}
