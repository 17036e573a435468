// Przyciski paska okna kartoteki osobowej (OknoWyborOsobXKOPEWOS), po jednym na zakładkę kartoteki: brakowały w
// częściach; zbudowane jak przyciski okna zatrudnienia (Infra.KP.Komponent.KPZATR.UmowyOPraceToolStripButton): ikona
// 48x48 nad dwuwierszowym podpisem.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra.XKP.Komponent
{
    /// <summary>Przycisk zakładki kartoteki osobowej: ikona nad podpisem.</summary>
    public abstract class KartotekaOsobowaToolStripButton : ToolStripButton
    {
        /// <summary>
        /// Shared setup for every button below: each subclass only passes its item name, caption
        /// and icon resource, so any change to how the buttons look belongs here.
        /// </summary>
        protected KartotekaOsobowaToolStripButton(string nazwa, string podpis, Image ikona)
        {
            // Each subclass passes its own class name here, so a ToolStrip's Items collection can
            // be indexed by that string to reach the button.
            Name = nazwa;
            // In the captions an ampersand marks the next letter as the access key, and a newline
            // splits the caption onto two lines under the icon.
            Text = podpis;
            Image = ikona;
            // Pixels of exactly magenta in the icon are not drawn, so that color acts as the
            // icon's background.
            ImageTransparentColor = Color.Magenta;
            // Places the icon above the caption instead of beside it.
            TextImageRelation = TextImageRelation.ImageAboveText;
        }
    }

    public class NowaOsobaToolStripButton : KartotekaOsobowaToolStripButton
    {
        /// <summary>
        /// The caption shows as Nowa over osoba, with N as its access key.
        /// </summary>
        public NowaOsobaToolStripButton() : base("NowaOsobaToolStripButton", "&Nowa\nosoba", Infra.KP.Properties.Resources.Nowa_osoba_48) { }
    }

    public class PersonalneToolStripButton : KartotekaOsobowaToolStripButton
    {
        public PersonalneToolStripButton() : base("PersonalneToolStripButton", "&Dane\npersonalne", Infra.KP.Properties.Resources.Dane_personalne_48) { }
    }

    public class KontaBToolStripButton : KartotekaOsobowaToolStripButton
    {
        public KontaBToolStripButton() : base("KontaBToolStripButton", "&Konta\nbankowe", Infra.KP.Properties.Resources.Konta_bankowe_48) { }
    }

    public class KontaktyToolStripButton : KartotekaOsobowaToolStripButton
    {
        /// <summary>
        /// A single-line caption with o as its access key, since K already belongs to the bank
        /// accounts button.
        /// </summary>
        public KontaktyToolStripButton() : base("KontaktyToolStripButton", "K&ontakty", Infra.KP.Properties.Resources.Kontakty_48) { }
    }

    public class JezykiToolStripButton : KartotekaOsobowaToolStripButton
    {
        public JezykiToolStripButton() : base("JezykiToolStripButton", "&Języki\nobce", Infra.KP.Properties.Resources.Jezyki_obce_48) { }
    }

    public class KPKOPInwalToolStripButton : KartotekaOsobowaToolStripButton
    {
        /// <summary>
        /// The word is hyphenated across the two lines, Niepełno- over sprawność, with i as its
        /// access key.
        /// </summary>
        public KPKOPInwalToolStripButton() : base("KPKOPInwalToolStripButton", "N&iepełno-\nsprawność", Infra.KP.Properties.Resources.Niepelnosprawnosc_48) { }
    }

    public class KursyToolStripButton : KartotekaOsobowaToolStripButton
    {
        public KursyToolStripButton() : base("KursyToolStripButton", "K&ursy,\nszkolenia", Infra.KP.Properties.Resources.Kursy_48) { }
    }

    public class UprZawodToolStripButton : KartotekaOsobowaToolStripButton
    {
        public UprZawodToolStripButton() : base("UprZawodToolStripButton", "U&prawnienia\nzawodowe", Infra.KP.Properties.Resources.Uprawnienia_zawodowe_48) { }
    }

    public class WyksztToolStripButton : KartotekaOsobowaToolStripButton
    {
        /// <summary>
        /// The same hyphenated split, Wykształ- over cenie, with W as its access key.
        /// </summary>
        public WyksztToolStripButton() : base("WyksztToolStripButton", "&Wykształ-\ncenie", Infra.KP.Properties.Resources.Wyksztalcenie_48) { }
    }

    public class OsobisteToolStripButton : KartotekaOsobowaToolStripButton
    {
        public OsobisteToolStripButton() : base("OsobisteToolStripButton", "&Sprawy\nosobiste", Infra.KP.Properties.Resources.Sprawy_osobiste_48) { }
    }

    public class RodzinaToolStripButton : KartotekaOsobowaToolStripButton
    {
        public RodzinaToolStripButton() : base("RodzinaToolStripButton", "&Rodzina", Infra.KP.Properties.Resources.Rodzina_48) { }
    }

    public class ObcyPracToolStripButton : KartotekaOsobowaToolStripButton
    {
        /// <summary>
        /// Access key I, the same letter as the i of the disability button.
        /// </summary>
        public ObcyPracToolStripButton() : base("ObcyPracToolStripButton", "&Inni\npracodawcy", Infra.KP.Properties.Resources.Inni_pracodawcy_48) { }
    }
}
