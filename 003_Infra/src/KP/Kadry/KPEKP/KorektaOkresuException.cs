namespace Infra.KP.Kadry.KPEKP
{
    using System;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.StrukturyDanychKP;

    /// <summary>
    /// Raised when a limit forces a shorter absence period; the caller reads the corrected dates
    /// and working days/hours from the public fields.
    /// </summary>
    public class KorektaOkresuException : Exception
    {
        /// <summary>
        /// Nowy obszar danych absencji.
        /// MinValue, gdy nie ustawiony.
        /// </summary>
        public DateTime NowaDataOd = XKPConst.DataMinimalna;

        /// <summary>
        /// Nowy obszar danych absencji.
        /// MinValue, gdy nie ustawiony.
        /// </summary>
        public DateTime NowaDataDo = XKPConst.DataMinimalna;

        /// <summary>
        /// Wszystkie pola ustawione w 0.
        /// </summary>
        public DniGodzRobocze DniGodzRoboczeOkresu = new DniGodzRobocze();

        public string KorektaOkresuExceptionMessage = "Przekroczony limit. Skorygowany został okres absencji.";

        /// <summary>
        /// Pusty, gdy nie ustawiony.
        /// </summary>
        public string LimitDniMessage = "";

        /// <summary>
        /// Pusty, gdy nie ustawiony.
        /// </summary>
        public string LimitGodzinMessage = "";

        /// <summary>
        /// Pusty, gdy nie ustawiony.
        /// </summary>
        public string LimitDniZadanieMessage = "";

        /// <summary>
        /// Message always returns the fixed text, so callers that only show Message never see the
        /// limit details.
        /// </summary>
        public override string Message
        {
            get { return KorektaOkresuExceptionMessage; }
        }

        public string DetailsMessage
        {
            get 
            { 
                // Each non-empty limit text gets a leading newline, so with only
                // LimitGodzinMessage set the result is "\n" followed by that text; with all three
                // empty it is "".
                return  (LimitDniMessage.Length<1 ? "" : "\n")+ LimitDniMessage +
                        (LimitGodzinMessage.Length < 1 ? "" : "\n") + LimitGodzinMessage +
                        (LimitDniZadanieMessage.Length < 1 ? "" : "\n") + LimitDniZadanieMessage; 
            }
        }
    }
}
