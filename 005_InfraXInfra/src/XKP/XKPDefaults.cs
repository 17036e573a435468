// Wartości domyślne kontrolek i komunikatów KP (XKPMaskTextBox, PresentationYMD, okna 003): brakowały w części.
using System.Drawing;
using Infra.XInfra.XKP.Kontrolki;

namespace Infra.XInfra.XKP
{
    public static class XKPDefaults
    {
        /// <summary>Wymiar czasu pokazywany w latach, miesiącach i dniach.</summary>
        public static readonly FigureYMD DefaultFigureYMD = new FigureYMD(true, true, true);

        /// <summary>Prezentacja wymiaru bez opisu (same liczby) z domyślnym układem lat, miesięcy i dni.</summary>
        public static readonly PresentationYMD DefaultPresentationYMD = new PresentationYMD(YMD_DescriptionEnum.empty, DefaultFigureYMD);

        /// <summary>Tytuł okna komunikatu błędu.</summary>
        public const string ErrorMessageTitle = "Błąd";

        /// <summary>Kolor komunikatu, na który użytkownik ma zwrócić uwagę.</summary>
        public static readonly Color PayAttentionMessageColor = Color.Red;
    }
}
