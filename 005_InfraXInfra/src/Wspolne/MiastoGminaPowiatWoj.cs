using System;

namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Klasa za³atwiaj¹ca zwracanie informacji o mieœcie, zawieraj¹ce te¿ dane innych obiektów unktu powi¹zania
    /// jak Gmina, Powiat, Województwo.
    /// </summary>
    public class MiastoGminaPowiatWoj
    {
        /// <summary>
        /// Numer miasta
        /// </summary>
        public Int16 NrMiasta { get; set; }

        /// <summary>
        /// Numer gminy
        /// </summary>
        public Int16 LpGmina { get; set; }

        /// <summary>
        /// Numer powiatu
        /// </summary>
        public Int16 LpPowiat { get; set; }

        /// <summary>
        /// Kod województwa
        /// </summary>
        public String SyWoj { get; set; }

        /// <summary>
        /// Nazwa miasta
        /// </summary>
        public String NzMiasta { get; set; }

        /// <summary>
        /// Nazwa gminy
        /// </summary>
        public String NzGmina { get; set; }

        /// <summary>
        /// Nazwa powiatu
        /// </summary>
        public String NzPowiat { get; set; }

        /// <summary>
        /// Nazwa województwa
        /// </summary>
        public String NzWojewodztwo { get; set; }

        /// <summary>
        /// Domyœlny konstruktor.
        /// </summary>
        public MiastoGminaPowiatWoj()
        {
        }
    }
}
