namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Różne stałe symboliczne używane w programach. Służą do uniezależniania się od
    /// konkretnych wartości parametrów, słowników itd. przy umieszczeniu w programie
    /// tego rodzaju wartości w postaci jawnego kodu.
    /// Do uzupełniania w miarę potrzeby.
    /// </summary>
    public class Stale
    {
        /// <summary>
        /// Określenia typów mediów, na jakie rzutuje grupa parametrów "Media"
        /// </summary>
        /// <remarks>
        /// Tę stałą wykorzystuje rozszerzenie metody ReadLine w aspekcie sprawdzenia
        /// czy nie linia nagłówka dwuwierszowego.
        /// </remarks>
        public const string GrMediaTelStac = "10TelStacj";
        /// <summary>
        /// Określenia typu faks dla grupy parametrów "Media" -
        /// wykorzystywane w tabelce sl_Tryby
        /// </summary>
        public const string GrMediaFax = "20Fax";
        /// <summary>
        /// Określenia typu TelKom dla grupy parametrów "Media" -
        /// wykorzystywane w tabelce sl_Tryby 
        /// </summary>
        public const string GrMediaTelKom = "30TelKom";
        /// <summary>
        /// Określenia typu EMail dla grupy parametrów "Media" -
        /// wykorzystywane w tabelce sl_Tryby 
        /// </summary>
        public const string GrMediaEMail = "40EMAIL";
        /// <summary>
        /// Określenia typu WWW dla grupy parametrów "Media" -
        /// wykorzystywane w tabelce sl_Tryby 
        /// </summary>
        public const string GrMediaWWW = "41WWW";
        /// <summary>
        /// Określenia typu Tel. Sat. dla grupy parametrów "Media" 
        /// wykorzystywane w tabelce sl_Tryby 
        /// </summary>
        public const string GrMediaTelSat = "50TelSat";
    }
}
